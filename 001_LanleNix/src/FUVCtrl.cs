/*
 * Scrolls the main texture offset of a "belt" material on the object named Tank each frame, at set
 * U and V rates.
 */
using UnityEngine;

public class FUVCtrl : MonoBehaviour
{
    private Material desiredMaterial;

    public float UOffsetRate = 0.0f;
    public float VOffsetRate = 0.0f;


    void Start()
    {
        GameObject desired = GameObject.Find("Tank");
        if (desired == null)
        {
            return;
        }

        SkinnedMeshRenderer[] renderers = desired.GetComponentsInChildren<SkinnedMeshRenderer>();

        if (renderers.Length <= 0)
        {
            return;   
        }

        for ( int i = 0; i < renderers.Length; ++i )
        {
            // The break leaves only the inner loop, so a belt material on a later renderer
            // replaces an earlier one. Renderer.materials returns per-renderer instances, so only
            // this tank's copy scrolls.
            for (int j = 0; j < renderers[i].materials.Length; j++)
            {
                if (renderers[i].materials[j].name.Contains("belt"))
                {
                    desiredMaterial = renderers[i].materials[j];
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (desiredMaterial == null)
        {
            return;
        }

        Vector2 offsetOri = desiredMaterial.GetTextureOffset("_MainTex");

        offsetOri.x += Time.deltaTime * UOffsetRate;
        // Example: an offset of 0.99 plus a step of 0.03 gives 1.02, which wraps to 0.02. Negative
        // rates are not wrapped and drift below zero.
        if (offsetOri.x > 1.0f)
        {
            offsetOri.x -= 1.0f;
        }

        offsetOri.y += Time.deltaTime * VOffsetRate;

        if (offsetOri.y > 1.0f)
        {
            offsetOri.y -= 1.0f;
        }

        desiredMaterial.SetTextureOffset("_MainTex", offsetOri);
    }

    void OnDestroy()
    {
        desiredMaterial = null;
    }
}
