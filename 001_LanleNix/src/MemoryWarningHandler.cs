/*
 * Trims the unit spawn pool to free memory, either on a numeric memory-warning level or on the
 * RELEASE_UNIT_POOL event. Start caches whether the device counts as low-memory and subscribes to
 * that event, and OnDestroy unsubscribes. OnReceiveMemoryWarning acts only on low-memory devices
 * with the optimize flag set, and only inside a game in a PVE mode. There it does a shallow
 * release on Warning and a deep release on Urgent or Critical, then forces a garbage collection.
 * The event path calls ReleaseUnitPool directly with the bool it carries. That call trims every
 * eligible prefab pool; a deep release also drops empty pools and unloads unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

public class MemoryWarningHandler : MonoBehaviour, IEventListener {

    /// <summary>
    /// Read once in Start. When it is false, OnReceiveMemoryWarning does nothing, but the event
    /// path still trims the pool because it never checks this flag.
    /// </summary>
    bool _isLowMem = false;

    void Start()
    {
        _isLowMem = FSystemSetting.IsLowMemory();
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }


    #region IEventListener

    /// <summary>
    /// param1 must be a boxed bool, the deepRelease flag, or the cast throws InvalidCastException.
    /// Other keys are ignored, and every call returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch(key)
        {
            case DataPoolEventDefs.RELEASE_UNIT_POOL:
                ReleaseUnitPool((bool)param1);
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, DataPoolEventDefs.RELEASE_UNIT_POOL);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, DataPoolEventDefs.RELEASE_UNIT_POOL);
    }

    #endregion

    /// <summary>
    /// levelStr is the level as decimal text, e.g. "2". Both guards and a failed parse return
    /// before the forced collection at the end, so GC runs only once the text has parsed.
    /// </summary>
    public void OnReceiveMemoryWarning(string levelStr)
    {
        if (!_isLowMem || !FGlobalMiscData.Instance.IsLowMemUnitPoolOptimize)
        {
            return;
        }
        int level;
        bool parseOK = Int32.TryParse(levelStr, out level);
        if(!parseOK)
        {
            FFileLogger.LogError(string.Format("MemoryWarningHandler::OnReceiveMemoryWarning\tcannot parse levelStr,levelStr:{0}", levelStr));
            return;
        }

        // Casting an int never fails, so an unlisted level falls to the default branch and only
        // the GC below runs.
        MemoryWarningLevel warningLevel = (MemoryWarningLevel)level;       
        // Dividing by 1048576 (1024*1024) logs mebibytes; e.g. 314572800 bytes is logged as 300.
        FFileLogger.Log(string.Format("MemoryWarningHandler::OnReceiveMemoryWarning\tMemoryWarningLevel:{0}, UsedMemory:{1}", warningLevel,Utility.GetUsedMemory()/1048576f));
        switch(warningLevel)
        {
            case MemoryWarningLevel.MemoryWarningLevelAny:
            case MemoryWarningLevel.MemoryWarningLevelNormal:
                break;
            // Warning passes false, the shallow release that keeps a remainder in each pool.
            // Urgent and Critical pass true, which also removes emptied pools.
            case MemoryWarningLevel.MemoryWarningLevelWarning:
                if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
                {
                    if (FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsStandalonePVEMode())
                    {
                        ReleaseUnitPool(false);
                    }
                }
                break;
            case MemoryWarningLevel.MemoryWarningLevelUrgent:          
            case MemoryWarningLevel.MemoryWarningLevelCritical:
                if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
                {
                    if (FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsStandalonePVEMode())
                    {
                        ReleaseUnitPool(true);
                    }
                }
                break;
            default:
                break;
        }

        // Runs for every level that parsed, Normal included. Optimized mode lets the runtime skip
        // the collection if it judges it not worthwhile.
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);     
    }

    public void ReleaseUnitPool(bool deepRelease)
    {
        // Nothing is trimmed unless a task level exists and its InstDespawnBotList has entries.
        // The unit pool is fetched only after this check passes.
        if(FTaskLevel.Instance == null || FTaskLevel.Instance.InstDespawnBotList.Count == 0)
        {
            return;
        }
        bool needReleaseAssets = false;
        SpawnPool pool = FPoolUtils.GetPool(EPoolType.Unit);       
        Dictionary<string, PrefabPool> prefabPoolDict = pool.prefabPools;
        if(null == prefabPoolDict || prefabPoolDict.Count == 0)
        {
            FFileLogger.Log("MemoryWarningHandler::ReleaseUnitPool\tnull == prefabPoolDict");
            return;
        }

        List<PrefabPool> unitNeedRemove = null;
        // Passed to DestroyUnusedImmediate for each eligible pool: 2 in the shallow pass, 0 in the
        // deep pass.
        int preloadAmount = deepRelease? 0 : 2; // IOS 下ASSETBUNDLE 卸载有上限

        foreach(var item in prefabPoolDict)
        {
            PrefabPool prefabPool = item.Value;
            // Null pools, null prefabs and prefabs carrying FLansquenetController are skipped in
            // both modes.
            if(prefabPool == null || null == prefabPool.prefab || null != prefabPool.prefab.GetComponent<FLansquenetController>())
            {
                continue;
            }
            prefabPool.DestroyUnusedImmediate(preloadAmount);
            // Only the deep pass marks pools, and only those left with no spawned instances. The
            // list is allocated on the first hit, so a pass with no candidates allocates nothing.
            if(deepRelease && prefabPool.spawned.Count == 0)
            {
                if(null == unitNeedRemove)
                {
                   unitNeedRemove = new List<PrefabPool>();
                }
                unitNeedRemove.Add(prefabPool);
            }
        }

        // Pools are released only after the foreach has finished, so prefabPoolDict is not changed
        // while it is being enumerated.
        if(unitNeedRemove != null)
        {
            needReleaseAssets = true;
            for(int i = 0; i < unitNeedRemove.Count; ++i)
            {
                PrefabPool prefabPool = unitNeedRemove[i];
                pool.ReleasePrefabPool(prefabPool);
            }
            unitNeedRemove.Clear();
        }

        // needReleaseAssets is set only after at least one pool was released, so
        // UnloadUnusedAssets runs only on a deep pass that removed something.
        if(needReleaseAssets)
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
