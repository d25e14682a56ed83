/*
 * Holds an impacted object and point; Clear resets both.
 */
using UnityEngine;

public class ImpactInfo
{
    public GameObject impactOb;
    public Vector3 impactPos = Vector3.zero;

    public void Clear()
    {
        impactOb = null;
        impactPos = Vector3.zero;
    }
}
