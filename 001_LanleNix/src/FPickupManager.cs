/*
 * Singleton registry of live pickups keyed by pickupId, plus the factory that spawns them from
 * table rows. CreatePickup loads the row's prefab from the pool. It fills pickup fields, or barrel
 * stats for barrel prefabs, and returns the object; registration is done separately through
 * AddToPickupMapping. RemovePickup unregisters, notifies the PVP notify center and despawns into
 * the pool. RemoveAllPickups destroys every registered object instead.
 */
using System.Collections.Generic;
using UnityEngine;



using protocol;
using tdrStruct;

/// <summary>
/// 存储FPickup
/// </summary>
public class FPickupManager
{
    //store a map of pickupMapping
    //key:pickupId, value:fpickup instance
    private Dictionary<int, FPickup> pickupMapping = new Dictionary<int, FPickup>();

    public FPickupManager()
    {
        
    }

    /// <summary>
    /// Created when the type is first used; Instance always returns this one object.
    /// </summary>
    private static FPickupManager pickupMgr = new FPickupManager();
    public static FPickupManager Instance
    {
        get { return pickupMgr; }
    }

    /// <summary>
    /// Returns the registry itself, not a copy, so changes through it alter the manager's state.
    /// </summary>
    public Dictionary<int, FPickup> GetPickupMapping()
    {
        return this.pickupMapping;
    }

    /// <summary>
    /// Same effect as RemoveAllPickups.
    /// </summary>
    public void ClearAll()
    {
        RemoveAllPickups();
    }

    public void AddToPickupMapping(int pickupId, FPickup pickup)
    {
        if (pickup == null)
        {
            FDebug.Log("pickup is null, pickupId=" + pickupId);
            return;
        }
        // A duplicate id is logged and the old pickup removed with a 0.01-second despawn. Without
        // this, Dictionary.Add would throw ArgumentException.
        if (pickupMapping.ContainsKey(pickupId))
        {
            FDebug.LogError("pickupMapping has Exits same pickupId=" + pickupId);
            this.RemovePickup(pickupId, 0.01f);
        }
        pickupMapping.Add(pickupId, pickup);
    }

    /// <summary>
    /// Missing ids are logged and return null.
    /// </summary>
    public FPickup GetPickup(int pickupId)
    {
        if (pickupMapping.ContainsKey(pickupId))
        {
            return pickupMapping[pickupId];
        }
        FDebug.Log("pickup Not Exits, pickupId=" + pickupId);
        return null;
    }

    /// <summary>
    /// Returns true only when the id was registered. The entry is removed and the notification sent
    /// even when the stored value is null.
    /// </summary>
    public bool RemovePickup(int pickupId, float despawnDelay)
    {
        if (pickupMapping.ContainsKey(pickupId))
        {
            FPickup pi = pickupMapping[pickupId];
            pickupMapping.Remove(pickupId);
            FGameManager.Instance.PVPNotifyCenter.PickupRemoved(pi);
            if (pi != null)
            {
                FPoolUtils.Despawn(pi.gameObject, despawnDelay, EPoolType.Default);
            }
            return true;
        }
        FDebug.Log("pickup Not Exits, pickupId=" + pickupId);
        return false;
    }

    public GameObject CreatePickup(int pickupResId, int teamNum, int spawnPointWidgetId, FMatchWidget widget)
    {
        ResPickupInfo pickupInfo = FTableMgr.Instance.pickupInfoTable.FindRecord(pickupResId);
        if (pickupInfo == null)
        {
            FDebug.LogError("Create Pickup failed, pickupResId=" + pickupResId);
            return null;
        }
        string pickupPrefabPath = FTableMgr.BytesToString(ref pickupInfo.szPrefabPath);
        // Pool choice depends on the resource id: 5 loads into the Default pool, 120 into the
        // Story pool.
        GameObject prefabObject = FPoolUtils.LoadPrefab(pickupPrefabPath, pickupResId<100 ? EPoolType.Default : EPoolType.Story);

        if (prefabObject == null)
        {
            FDebug.LogError("pickupInfo.szPrefabPath=" + pickupInfo.szPrefabPath + " is not a GameObject, pickupResId=" + pickupResId);
            return null;
        }

        GameObject go = null;
        // The prefab's components decide the branch: FPickup gives a normal pickup, FBarrelPawn a
        // barrel, anything else is logged and returns null.
        if (prefabObject.GetComponent<FPickup>() != null)     //生成普通拾取物
        {
            go = FPoolUtils.Spawn(prefabObject);
            if (go != null)
            {
                FPickup pickUp = go.GetComponent<FPickup>();
                if (pickUp != null)
                {
                    // Table values are copied onto the pooled instance each spawn, overwriting
                    // what a previous use left there.
                    pickUp.pickupName = FTableMgr.BytesToString(ref pickupInfo.szName);
                    pickUp.addItemResId = pickupInfo.iAddItemResId;
                    pickUp.pickupResId = pickupResId;
                    pickUp.addHealth = pickupInfo.iAddHealth;
                    pickUp.buffId = pickupInfo.iBuffId;
                }
            }
        }
        else if (prefabObject.GetComponent<FBarrelPawn>() != null)      //生成木桶
        {
            // Only one barrel per spawn point widget id; an existing one makes this return null
            // without spawning.
            if (FMatchMsgDispatcher.GetBarrel(spawnPointWidgetId) != null)    //木桶已经存在
            {
                go = null;
            }
            else           //生成木桶
            {
                go = FPoolUtils.Spawn(prefabObject, EPoolType.Unit);
                if (go != null)
                {
                    FMatchWidget mw = go.GetComponent<FMatchWidget>();
                    if (mw != null)
                    {
                        // Tags the barrel with its spawn point's widget id.
                        mw.SetWidgetId(spawnPointWidgetId);
                        FPVPBarrelPawn barrelPawn = go.GetComponent<FPVPBarrelPawn>();
                        if (barrelPawn != null)
                        {
                            // Barrel health, explosion damage and skill come from the same table
                            // row.
                            barrelPawn.maxHealth = pickupInfo.iHealth;
                            barrelPawn.damage = pickupInfo.iExplodeDamage;
                            barrelPawn.skillId = pickupInfo.iSkillId;
                            barrelPawn.skillValue = pickupInfo.iSkillValue;
                            if (widget != null)
                            {
                                barrelPawn.SetSpawnPointTransform(widget.transform);
                            }
                            else
                            {
                                barrelPawn.SetSpawnPointTransform(null);
                            }
                        }
                        else
                        {
                            FFileLogger.LogError("prefabObject=" + prefabObject + ", has no FPVPBarrelPawn!");
                        }
                    }
                    else
                    {
                        FFileLogger.LogError("prefabObject=" + prefabObject + ", has no FMatchWidget!");
                    }
                }
            }

        }
        else
        {
            FDebug.LogError("Invalid CreatePickup prefab, prefabPath=" + FTableMgr.BytesToString(ref pickupInfo.szPrefabPath));
        }

        // Null means failure or an existing barrel; a non-null object is not yet in pickupMapping.
        return go;
    }

    public void RemoveAllPickups()
    {
        // Destroy is deferred to the end of the frame, so the loop completes before Clear. Unlike
        // RemovePickup, no PickupRemoved notification is sent and the pool is bypassed.
        foreach (KeyValuePair<int, FPickup> item in pickupMapping)
        {
            FPickup pickup = item.Value;
            if (pickup != null)
            {
                UnityEngine.Object.Destroy(pickup.gameObject);
            }
        }
        pickupMapping.Clear();
    }

}
