/*
 * Keeps each child renderer's material render queue equal to the render queue of this object's
 * UITexture draw call, updating only when that queue changes.
 */
using UnityEngine;

public class UIEffectQueuer : MonoBehaviour
{
    public Material material;

    private UITexture texture;

    /// <summary>
    /// Because this starts at 3000, a draw call already at queue 3000 leaves the renderers
    /// untouched until the queue changes.
    /// </summary>
    private int lastRenderQ = 3000;

    void Awake()
    {
        texture = GetComponent<UITexture>();
        if (texture == null)
        {
            FDebug.LogWarning("Need an UITexture to queue.");
            return;
        }
    }

    void Update()
    {
        if (texture == null)
        {
            return;
        }

        if (texture.drawCall == null)
        {
            return;
        }

        if (lastRenderQ == texture.drawCall.renderQueue)
        {
            return;
        }

        lastRenderQ = texture.drawCall.renderQueue;

        Renderer[] r = GetComponentsInChildren<Renderer>();
        foreach (Renderer comp in r)
        {
            comp.material.renderQueue = texture.drawCall.renderQueue;
        }
    }
}
