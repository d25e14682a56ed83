/*
 * Shows and hides buff visuals on a pawn or a weapon, and keeps track of the effect objects it
 * spawns. dicEffect is created in Awake and maps an effect path to one spawned object, so the
 * Do*Effect methods depend on Awake having run. DoPawnEffect and DoWeaponEffect walk a buff's
 * effect list, handle each entry by its resource type, and then apply the buff's material change
 * through the matching private method. Particle objects come from the effect pool through
 * OnLoadEffect. DespawnBuffEffect returns every tracked object to that pool and empties the map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 并行附件.
/// </summary>
public class FParallelAttachment : MonoBehaviour
{
    public enum AttachmentPosType
    {
        None = 0,
        Body = 1,
        Weapon = 2,
    }

    /// <summary>
    /// DoPawnEffect compares wPosType against 3, the Head value here, to decide whether a particle
    /// is attached to the head.
    /// </summary>
    public enum EffectPosType
    {
        Foot = 1,
        Chrunk = 2,
        Head = 3,
        None = 4,
    }

    public AttachmentPosType PosType = AttachmentPosType.Body;
    /// <summary>
    /// 特效游戏对象列表
    /// </summary>
    protected Dictionary<string,GameObject> dicEffect;

    /// <summary>
    /// 获取特效游戏对象列表.
    /// </summary>
    /// <value>特效游戏对象列表.</value>
    public Dictionary<string, GameObject> DicEffect
    {
        get { return dicEffect; }
    }

    void Awake()
    {
        dicEffect = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// 对pawn时间显示
    /// </summary>
    /// <param name="bShow"></param>    
    /// <param name="effects"></param>
    /// <param name="pawn"></param>
    public void DoPawnEffect(bool bShow, tdrStruct.BuffEffect effects, FPawn pawn)
    {
        // A missing or empty effect list, or a missing pawn, does nothing at all, including the
        // material change at the end.
        if (effects == null || effects.iNum <= 0 || pawn == null)
        {
            return;
        }

        string path = string.Empty;
        int type = -1;
        string rgba = string.Empty;
        GameObject effectObj = null;
        for (int i = 0; i < effects.iNum; i++)
        {
            type = effects.astEffects[i].iEffectType;
            // ART_EFF entries only toggle objects already in dicEffect; they never spawn one, so a
            // path not yet in the map is skipped.
            if (type == (int)TResType.ART_EFF)  
            {
                path = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                if (!dicEffect.ContainsKey(path))
                {
                    continue;
                }
                dicEffect.TryGetValue(path, out effectObj);
                if (effectObj == null)
                {
                    continue;
                }
                effectObj.SetActive(bShow);
            }
            else if (type == (int)TResType.ART_SOUND)
            {
                //限制声音式样
                if (false == FGlobalMiscData.IsPlaySound)
                {
                    continue;
                }

                // Sound plays only when showing and only if the pawn has an AudioSource; hiding
                // does not stop a clip that is already playing.
                if (bShow)
                {
                    AudioSource audioSource = pawn.GetComponent<AudioSource>();
                    if (audioSource == null)
                    {
                        continue;
                    }
                    path = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                    FLoadReq req = FResourceMgr.CreateLoadReq(path);
                    FResourceMgr.Instance.Load(req, true);
                    if (req != null && req.asset != null)
                    {
                        AudioClip clip = req.asset as AudioClip;
                        if (clip != null)
                        {
                            audioSource.PlayOneShot(clip);
                        }
                    }
                }                
            }
            else if (type == (int)TResType.ART_SCRIPT)
            {
                if (bShow)
                {
                    // For script entries the path field holds a colour string, which is sent with
                    // the pawn in a Buff_AddPawnEffect event; hiding sends nothing.
                    rgba = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Buff_AddPawnEffect, pawn, rgba);
                }
            }
            else if (type == (int)TResType.ART_PARTICLE)
            {
                path = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                if (bShow)
                {
                    // On the first show of a path, the object is spawned from the pool and
                    // parented to the head when wPosType is 3, or to the pawn root otherwise. It
                    // is then given a zero local position and the pawn's local rotation, and
                    // registered in dicEffect.
                    if (!dicEffect.ContainsKey(path))
                    {
                        effectObj = OnLoadEffect(path);
                        if (effectObj)
                        {
                            if (pawn && pawn.gameObject)
                            {
                                //如果是挂在头顶的特效
                                if (effects.astEffects[i].wPosType == 3)
                                {
                                    effectObj.transform.parent = pawn.GetHeadTransform();
                                }
                                else
                                {
                                    effectObj.transform.parent = pawn.gameObject.transform;
                                }
                            }
                            effectObj.transform.localPosition = Vector3.zero;
                            effectObj.transform.localRotation = pawn.gameObject.transform.localRotation;
                            dicEffect.Add(path, effectObj);
                            effectObj.SetActive(true);
                        }
                    }
                    else
                    {
                        // A path seen before is reused by reactivating its object rather than
                        // spawning a second copy.
                        dicEffect.TryGetValue(path, out effectObj);
                        if (effectObj)
                        {
                            effectObj.SetActive(true);
                        }
                        else
                        {
                            // The path is still registered but its object is gone, so a new one is
                            // spawned and registered in its place.
                            effectObj = OnLoadEffect(path);
                            if (effectObj && pawn != null)
                            {
                                //如果是挂在头顶的特效
                                if (effects.astEffects[i].wPosType == 3)
                                {
                                    effectObj.transform.parent = pawn.GetHeadTransform();
                                }
                                else
                                {
                                    effectObj.transform.parent = pawn.gameObject.transform;
                                }
                                effectObj.transform.localPosition = Vector3.zero;
                                effectObj.transform.localRotation = pawn.gameObject.transform.localRotation;
                                dicEffect[path] = effectObj;
                                effectObj.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    // On hide, PVP mode despawns the object and drops it from dicEffect, so the
                    // next show spawns a fresh one; other modes only deactivate it and keep it for
                    // reuse.
                    if (dicEffect.ContainsKey(path))
                    {
                        dicEffect.TryGetValue(path, out effectObj);
                        if (effectObj)
                        {
                            //PVP模式直接销毁对象
                            if (FGlobalMiscData.Instance.IsPVPMode())
                            {
                                PathologicalGames.SpawnPool pool = FPoolUtils.GetPool(EPoolType.Effect);
                                if (pool != null)
                                {
                                    // The object is moved back under the pool transform before
                                    // despawning, so it no longer follows the pawn.
                                    effectObj.transform.parent = pool.transform;
                                }
                                FPoolUtils.Despawn(effectObj, EPoolType.Effect);
                                dicEffect.Remove(path);
                            }
                            else
                            {
                                effectObj.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        
        // The pawn material changes only when the buff carries material info.
        if (effects.stMaterail ==null)
        {
            return;
        }
        ChangePawnMaterialColor(bShow, pawn, effects.stMaterail);	
    }


    protected GameObject OnLoadEffect(string path)
    {
        // Returns null for a null or empty path; otherwise spawns from the effect pool, and
        // callers check the result before using it.
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        GameObject go = FPoolUtils.Spawn(path, EPoolType.Effect);
        return go;
    }

    /// <summary>
    /// 并行附件绘制
    /// </summary>
    /// <param name="bShow"></param>
    /// <param name="effects"></param>
    public void DoWeaponEffect(bool bShow, tdrStruct.BuffEffect effects, FWeapon weapon, bool bChangeState = false)
    {
        // Same guard as the pawn version: nothing happens, including the material change, without
        // effects or a weapon.
        if (effects == null || effects.iNum <= 0 || weapon == null)
        {
            return;
        }

        string path = string.Empty;
        int type = -1;
        string rgba = string.Empty;
        GameObject effectObj = null;
        for (int i = 0; i < effects.iNum; i++)
        {
            type = effects.astEffects[i].iEffectType;
            if (type == (int)TResType.ART_EFF)  
            {
                path = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                if (!dicEffect.ContainsKey(path))
                {
                    continue;
                }
                
                dicEffect.TryGetValue(path, out effectObj);
                if (effectObj == null)
                {
                    continue;
                }
                effectObj.SetActive(bShow);
            }
            else if (type == (int)TResType.ART_SOUND)
            {
                //武器上不存在声音
            }
            else if (type == (int)TResType.ART_SCRIPT)
            {
                // Unlike the pawn version, this event fires on both show and hide, with the weapon
                // as the sender.
                rgba = FTableMgr.BytesToString(ref effects.astEffects[i].szEffectPath);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Buff_AddPawnEffect, weapon, rgba);
            }
        }
        // This is called even when stMaterail is null; ChangeWeaponMaterialColor returns early in
        // that case, and bChangeState decides whether the tint is applied.
        ChangeWeaponMaterialColor(bShow, weapon, effects.stMaterail, bChangeState);
    }

    private void ChangePawnMaterialColor(bool bShow, FPawn pawn, tdrStruct.MaterailInfo matInfo)
    {
        if (pawn == null || matInfo == null)
        {
            return;
        }
        if (matInfo.nHasMatChange == 0)
        {
            return;
        }

        SkinnedMeshRenderer mesh = null;
        SkinnedMeshRenderer[] meshList = pawn.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        // The loop stops at the first null renderer or at the one named Soldier_Model; if neither
        // occurs, mesh ends as the last renderer. For renderers A, Soldier_Model, C the result is
        // Soldier_Model; for A, B it is B.
        for (int i = 0; i < meshList.Length; i++)
        {
            mesh = meshList[i];
            if (mesh == null || mesh.gameObject.name == "Soldier_Model")
            {
                break;
            }
        }
        if (mesh == null || mesh.material == null)
        {
            return;
        }

        string matPath = string.Empty;
        if (bShow)
        {
            
            matPath = FTableMgr.BytesToString(ref matInfo.szMatPathFX);
            FLoadReq req = FResourceMgr.CreateLoadReq(matPath);
            FResourceMgr.Instance.Load(req, false);
            if (req != null && req.asset != null && req.asset is Material)
            {
                // Showing sets the material list to the current material plus the loaded FX
                // material as a second layer, but only when the load yields a Material.
                Material[] mats = new Material[2];
                mats[0] = mesh.material;
                mats[1] = req.asset as Material;
                mesh.materials = mats;
            }
        }
        else 
        {
            // Hiding cuts the list back to the first material, which drops any overlay.
            Material[] mats = new Material[1];
            mats[0] = mesh.material;
            mesh.materials = mats;
        }
        // The tint runs when matPath is empty, which happens on every hide and on a show whose
        // decoded FX path is empty. Colour bytes are scaled from 0–255 to 0–1, so R 255, G 128, B
        // 0 gives about (1, 0.5, 0), and hiding sets white.
        if (string.IsNullOrEmpty(matPath))
        {
            Color color; ;
            if (bShow)
            {
                color = new Color(matInfo.stMColor.R / 255.0f, matInfo.stMColor.G / 255.0f, matInfo.stMColor.B / 255.0f);
            }
            else
            {
                color = new Color(1.0f, 1.0f, 1.0f);
            }
            mesh.material.SetColor("_MainColor", color);
        }
    }

    private void ChangeWeaponMaterialColor(bool bShow, FWeapon weapon, tdrStruct.MaterailInfo matInfo, bool bChangeState=false)
    {
        if (weapon == null || matInfo == null)
        {
            return;
        }
        if (matInfo.nHasMatChange == 0)
        {
            return;
        }
        if ( weapon.weaponAttachment == null)
        {
            return;
        }

        string matPath = string.Empty;
        if (bShow)
        {
            matPath = FTableMgr.BytesToString(ref matInfo.szMatPathFX);
        }
        else
        {
            matPath = FTableMgr.BytesToString(ref matInfo.szMatPath);
        }
        // One material is loaded for either direction; if the load gives no asset, nothing
        // changes.
        FLoadReq req = FResourceMgr.CreateLoadReq(matPath);
        FResourceMgr.Instance.Load(req, false);
        if (req == null || req.asset == null)
        {
            return;
        }
        // Inactive children are included. The first MeshRenderer gets the material, and the first
        // SkinnedMeshRenderer is used only when no MeshRenderer exists.
        MeshRenderer[] meshs = weapon.weaponAttachment.GetComponentsInChildren<MeshRenderer>(true);
        if (meshs != null && meshs.Length > 0 && meshs[0] != null)
        {
            if (meshs[0].material != null)
            {
                meshs[0].material = req.asset as Material;
                // The tint is applied only when bChangeState is set, the effect is being shown and
                // the table colour has alpha above 0; otherwise the loaded material keeps its own
                // colour.
                if (bChangeState)
                {
                    if (bShow && matInfo.stMColor.A > 0)
                    {//白色表示能够重置武器状态
                        Color color = new Color(matInfo.stMColor.R / 255.0f, matInfo.stMColor.G / 255.0f, matInfo.stMColor.B / 255.0f);
                        meshs[0].material.SetColor("_LightTexTintAndIntensity", color);
                    }
                }                
            }
        }
        else
        {
            SkinnedMeshRenderer[] smRes = weapon.weaponAttachment.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            if (smRes != null && smRes.Length > 0 && smRes[0] != null &&smRes[0].material)
            {
                smRes[0].material = req.asset as Material;
                if (bChangeState)
                {
                    Color color = Color.white;
                    if (bShow && matInfo.stMColor.A > 0)
                    {
                        color = new Color(matInfo.stMColor.R / 255.0f, matInfo.stMColor.G / 255.0f, matInfo.stMColor.B / 255.0f);
                        smRes[0].material.SetColor("_LightTexTintAndIntensity", color);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 回收释放特效
    /// </summary>
    public void DespawnBuffEffect()
    {
        GameObject effectObj;
        // Each tracked object is moved under the pool transform and despawned, then the map is
        // cleared so that later shows spawn new objects.
        foreach (KeyValuePair<string, GameObject> pair in dicEffect)
        {
           effectObj = pair.Value;
            if (effectObj != null)
            {
                PathologicalGames.SpawnPool pool = FPoolUtils.GetPool(EPoolType.Effect);
                if (pool != null)
                {
                    effectObj.transform.parent = pool.transform;
                }
                FPoolUtils.Despawn(effectObj, EPoolType.Effect);
            }
        }
        dicEffect.Clear();
    }


}
