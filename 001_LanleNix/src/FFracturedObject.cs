/*
 * Represents a breakable object made of an intact model plus chunk children. Start hides the chunk
 * renderers and binds every FFracturedChunk below it as owned, scaling their damage thresholds by
 * healthFactor. When a chunk breaks it calls HideIntactModel, which swaps the intact model for the
 * chunk renderers once. It also calls OnChunkBroken, which records the id and updates the left,
 * middle and right flags from the id lists set in the inspector. bAll...Broken is true when every
 * id in that group has been recorded. b...HasBroken latches once any id of the group breaks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FFracturedObject : MonoBehaviour
{
    public int teamNum = 1;

    public GameObject intactModel;           // 完整模型的引用

    public float healthFactor = 1.0f;        // 把碎块的破坏能力乘上这个系数

    [HideInInspector]
    public bool bAllLeftBroken;
    [HideInInspector]
    public bool bLeftHasBroken;
    [HideInInspector]
    public bool bAllRightBroken;
    [HideInInspector]
    public bool bRightHasBroken;
    [HideInInspector]
    public bool bAllMiddleBroken;
    [HideInInspector]
    public bool bMiddleHasBroken;

    public int[] leftBrokenChunkIds;
    public int[] middleBrokenChunkIds;
    public int[] rightBrokenChunkIds;

    private System.Collections.Generic.List<int> brokenChunkIds = new System.Collections.Generic.List<int>();

    private bool bHideIntactMode = false;

    void Start()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            // Start needs intactModel assigned, since its transform is compared against each
            // direct child; only direct children have their renderers disabled here.
            if (child != intactModel.transform)
            {
                MeshRenderer meshRenderer = child.GetComponent<MeshRenderer>();
                if ( meshRenderer )
                {
                    meshRenderer.enabled = false;
                }
            }
        }

        // This reaches chunks at any depth, not only direct children.
        FFracturedChunk[] chunkScripts = GetComponentsInChildren<FFracturedChunk>();
        for (int j = 0; j < chunkScripts.Length; ++j)
        {
            chunkScripts[j].SetOwner(this, healthFactor);
        }
    }

    // 隐藏完整模型，显示碎块
    public void HideIntactModel()
    {
        // Latches on the first call, so later chunk breaks do not repeat the swap.
        if (bHideIntactMode) return;
        bHideIntactMode = true;
        
        if (intactModel != null)
        {
            intactModel.SetActive(false);
        }

        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child != intactModel.transform)
            {
                MeshRenderer meshRenderer = child.GetComponent<MeshRenderer>();
                if (meshRenderer)
                {
                    meshRenderer.enabled = true;
                }
            }
        }
    }

    public void OnChunkBroken(int chunkId)
    {
        // Ids accumulate for the object's lifetime. A repeated id is added again but changes no
        // result, since the groups only use Contains.
        brokenChunkIds.Add(chunkId);

        // update middle state
        if (middleBrokenChunkIds.Length > 0)
        {
            // For example, with middle ids {1,2}: breaking 2 leaves bAllMiddleBroken false and
            // sets bMiddleHasBroken. Breaking 1 next makes both true. A group with no ids keeps
            // its flags untouched.
            bAllMiddleBroken = true;
            for (int i = 0; i < middleBrokenChunkIds.Length; ++i)
            {
                if ( !brokenChunkIds.Contains(middleBrokenChunkIds[i]) )
                {
                    bAllMiddleBroken = false;
                    break;
                }
            }

            // This class only ever sets HasBroken to true, never back to false.
            if (!bMiddleHasBroken)
            {
                for (int i = 0; i < middleBrokenChunkIds.Length; ++i)
                {
                    if (middleBrokenChunkIds[i] == chunkId)
                    {
                        bMiddleHasBroken = true;
                        break;
                    }
                }
            }
        }

        // update left state
        if (leftBrokenChunkIds.Length > 0)
        {
            // Same rule as the middle group.
            bAllLeftBroken = true;
            for (int i = 0; i < leftBrokenChunkIds.Length; ++i)
            {
                if (!brokenChunkIds.Contains(leftBrokenChunkIds[i]))
                {
                    bAllLeftBroken = false;
                    break;
                }
            }

            if (!bLeftHasBroken)
            {
                for (int i = 0; i < leftBrokenChunkIds.Length; ++i)
                {
                    if (leftBrokenChunkIds[i] == chunkId)
                    {
                        bLeftHasBroken = true;
                        break;
                    }
                }
            }
        }
        
        // update right state
        if (rightBrokenChunkIds.Length > 0)
        {
            // Same rule as the middle group.
            bAllRightBroken = true;
            for (int i = 0; i < rightBrokenChunkIds.Length; ++i)
            {
                if (!brokenChunkIds.Contains(rightBrokenChunkIds[i]))
                {
                    bAllRightBroken = false;
                    break;
                }
            }

            if (!bRightHasBroken)
            {
                for (int i = 0; i < rightBrokenChunkIds.Length; ++i)
                {
                    if (rightBrokenChunkIds[i] == chunkId)
                    {
                        bRightHasBroken = true;
                        break;
                    }
                }
            }
        }
    }
}
