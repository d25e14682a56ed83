/*
 * Sets the render queue of each child renderer's own material instance to the queue field, once,
 * in Awake.
 */
using UnityEngine;

public class ParticleQueuer : MonoBehaviour
{
    public int queue = 3100;

    void Awake()
    {
        Renderer[] r = GetComponentsInChildren<Renderer>();
        foreach (Renderer comp in r)
        {
            comp.material.renderQueue = queue;
        }
    }
}
