/*
 * Scrolls a tank track's belt texture in proportion to the vehicle's speed. Awake picks the belt
 * material from the child skinned meshes, and UpdatePart shifts that material's main texture
 * offset each frame.
 */
using System;

using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 坦克履带
/// </summary>
public class FVehicleTrack : FVehiclePart
{
    Material desiredMaterial;
    public float UOffsetRate;
    public float VOffsetRate;
    protected override void Awake()
    {
        SkinnedMeshRenderer[] skinmeshes = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (skinmeshes.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < skinmeshes.Length; ++i)
        {
            for (int j = 0; j < skinmeshes[i].materials.Length; ++j)
            {
                if (skinmeshes[i].materials[j].name.Contains("belt"))
                {
                    desiredMaterial = skinmeshes[i].materials[j];
                    // break leaves only the inner loop, so when several meshes have a belt
                    // material the last of them wins.
                    break;
                }
            }
        }
    }
    public override void UpdatePart()
    {
        if (desiredMaterial == null)
        {
            return;
        }
        Vector2 tex = desiredMaterial.GetTextureOffset("_MainTex");
        // The step grows with both the frame time and the vehicle's speed, so a stopped vehicle's
        // track does not move.
        tex.x += Time.deltaTime * UOffsetRate * myVehicle.velocity.magnitude;
        // Wraps the offset back into range: 0.95 plus a step of 0.1 gives 0.05.
        if (tex.x > 1)
        {
            tex.x -= 1;
        }

        tex.y += Time.deltaTime * VOffsetRate * myVehicle.velocity.magnitude;
        if (tex.y > 1)
        {
            tex.y -= 1;
        }
        desiredMaterial.SetTextureOffset("_MainTex", tex);
    }
}
