/*
 * Wraps PoolManager spawn pools behind the EPoolType enum so callers can spawn, despawn, preload
 * and cap pooled GameObjects by pool type. Every public method first gets its pool through
 * GetPool, which finds the pool by a fixed name and creates it on first use, so no pool has to be
 * set up beforehand. The string-path Spawn overloads go through LoadPrefab. LoadPrefab reuses a
 * prefab already registered in the pool or loads it through FResourceMgr, then registers it with
 * PreLoadPrefab before any instance is spawned. Failures at any step give null or do nothing
 * rather than throwing.
 */
using System;
using System.IO;
using UnityEngine;
using PathologicalGames;

public class FPoolUtils
{
    /// <summary>
    /// Maps the enum to a pool name and returns that pool, creating it when PoolManager has none
    /// under that name. An enum value outside the four cases keeps the initial "_Default" name, so
    /// it shares the default pool.
    /// </summary>
    public static SpawnPool GetPool(EPoolType poolType)
    {
        SpawnPool npool;
        string poolName = "_Default";
        switch (poolType)
        {
            case EPoolType.Default:
                poolName = "_Default";
                break;
            case EPoolType.Effect:
                poolName = "_Effect";
                break;
            case EPoolType.Unit:
                poolName = "_Unit";
                break;
            case EPoolType.Projectile:
                poolName = "_Projectile";
                break;
        }

        if (!PoolManager.Pools.TryGetValue(poolName, out npool))
        {
            npool = PoolManager.Pools.Create(poolName);
        }

        return npool;
    }

    //实体化 GameObject
    public static GameObject Spawn(GameObject prefab, EPoolType poolType = EPoolType.Default)
    {
        // Unlike the string-path overloads, this one skips LoadPrefab and PreLoadPrefab and passes
        // the prefab's transform straight to the pool. A null prefab, or a null instance from the
        // pool, gives null.
        SpawnPool npool = GetPool(poolType);

        if (npool && prefab)
        {
            Transform ninstance = npool.Spawn(prefab.transform);

            if (ninstance)
            {
                return ninstance.gameObject;
            }
        }

        return null;
    }

    //实体化 GameObject，需要设置父节点
    public static GameObject Spawn(GameObject prefab, Transform parent, EPoolType poolType)
    {
        SpawnPool npool = GetPool(poolType);

        if (npool && prefab)
        {
            Transform ninstance = npool.Spawn(prefab.transform, parent);

            if (ninstance)
            {
                return ninstance.gameObject;
            }
        }

        return null;
    }

    //实体化 GameObject
    public static GameObject Spawn(string prefabPath, EPoolType poolType = EPoolType.Default)
    {
        // LoadPrefab also registers the prefab in this pool with a preload amount of 1 before the
        // instance is spawned, so the first string-path spawn of a prefab sets up its prefab pool.
        GameObject prefab = LoadPrefab(prefabPath, poolType);

        if (null != prefab)
        {
            return Spawn(prefab, poolType);
        }

        return null;
    }

    //实体化 GameObject，需要设置父节点
    public static GameObject Spawn(string prefabPath, Transform parent, EPoolType poolType = EPoolType.Default)
    {
        GameObject prefab = LoadPrefab(prefabPath, poolType);

        if (null != prefab)
        {
            // Repeats the spawn-with-parent steps inline instead of calling the GameObject
            // overload; the result is the same.
            SpawnPool npool = GetPool(poolType);

            if (npool && prefab)
            {
                Transform ninstance = npool.Spawn(prefab.transform, parent);

                if (ninstance)
                {
                    return ninstance.gameObject;
                }
            }
        }

        return null;
    }

    //实体化 GameObject,指定位置和旋转
    public static GameObject Spawn(string prefabPath, Vector3 pos, Quaternion rot, EPoolType poolType = EPoolType.Default)
    {
        GameObject prefab = LoadPrefab(prefabPath, poolType);

        if (null != prefab)
        {
            return Spawn(prefab, pos, rot, poolType);
        }

        return null;
    }

    //实体化 GameObject,指定位置和旋转
    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot, EPoolType poolType)
    {
        SpawnPool npool = GetPool(poolType);

        if (npool && prefab)
        {
            Transform ninstance = npool.Spawn(prefab.transform, pos, rot);

            if (ninstance)
            {
                return ninstance.gameObject;
            }
        }

        return null;
    }

    //回收 GameObject
    public static void Despawn(GameObject instance, EPoolType poolType = EPoolType.Default)
    {
        // The pool is chosen by poolType, so the caller must pass the same type that was used to
        // spawn the instance; the default is EPoolType.Default.
        SpawnPool npool = GetPool(poolType);

        if (npool && instance)
        {
            npool.Despawn(instance.transform);
        }
    }

    //回收 GameObject 延时
    public static Coroutine Despawn(GameObject instance, float seconds, EPoolType poolType = EPoolType.Default)
    {

        SpawnPool npool = GetPool(poolType);

        if (npool && instance)
        {
            // Returns the pool's coroutine for the delayed despawn. It is null when the pool or
            // the instance is missing, so callers must check it before using it.
            return npool.Despawn(instance.transform, seconds);
        }

        return null;
    }

    public static Coroutine Despawn(GameObject instance, float seconds, Transform parent, EPoolType poolType)
    {

        SpawnPool npool = GetPool(poolType);

        if (npool && instance)
        {
            // Same as the overload above, with parent forwarded to the pool's delayed despawn
            // call.
            return npool.Despawn(instance.transform, seconds, parent);
        }

        return null;
    }

    //从池中获取预制
    public static GameObject TryGetPrefabInPool(string prefabname, EPoolType poolType)
    {
        SpawnPool npool = GetPool(poolType);

        if (npool)
        {
            Transform tempObj = null;

            // Looks up the pool's prefab table by name. A missing entry leaves tempObj null, and
            // the method returns null.
            npool.prefabs.TryGetValue(prefabname, out tempObj);

            if (null != tempObj)
            {
                return tempObj.gameObject;
            }
        }

        return null;
    }

    //清空默认池中的所有缓存的 GameObject(只针对缓存池，激活中对象不会被清除)
    public static void ReleaseInactive()
    {
        //释放场景资源
        SpawnPool npool = GetPool(EPoolType.Default);

        // Releases cached inactive instances from the Default, Effect and Unit pools in turn; the
        // Projectile pool is not released here.
        if (npool != null)
        {
            npool.ReleaseInactive();
        }
        //释放特效资源
        npool = GetPool(EPoolType.Effect);

        if (npool != null)
        {
            npool.ReleaseInactive();
        }

        //释放场景单位资源
        npool = GetPool(EPoolType.Unit);

        if (npool != null)
        {
            npool.ReleaseInactive();
        }
    }

    //加载 Prefab
    public static GameObject LoadPrefab(string prefabPath, EPoolType poolType, int preloadAmount = 1)
    {
        // The lookup key is the last path segment, so for "Units/Hero" the key is "Hero". The
        // asset is loaded through FResourceMgr only when that lookup misses.
        GameObject prefab = TryGetPrefabInPool(Path.GetFileName(prefabPath), poolType);
        if (null == prefab)
        {
            FLoadReq req = FResourceMgr.CreateLoadReq(prefabPath, ELoadResType.Default);

            if (req == null)
            {
                FDebug.LogWarning("FPoolUtils FResourceMgr.CreateLoadReq failed " + prefabPath);
                return null;
            }

            // req.asset is read right after this call returns, so the request must have finished
            // loading by then.
            FResourceMgr.Instance.Load(req, true);

            if (req.asset == null)
            {
                FDebug.LogWarning("FPoolUtils.LoadPrefab loadReq.asset == null!");
                return null;
            }

            // An asset that is not a GameObject becomes null here. PreLoadPrefab then logs an
            // error and LoadPrefab returns that null.
            prefab = req.asset as GameObject;
        }

        // Runs even for a prefab found in the pool; PreLoadPrefab then finds its existing
        // PrefabPool and does nothing.
        PreLoadPrefab(prefab, poolType, preloadAmount);

        return prefab;
    }

    //预加载 Prefab
    public static void PreLoadPrefab(GameObject prefab, EPoolType poolType, int preloadAmount = 1)
    {
        if (null == prefab)
        {
            FFileLogger.LogError("FPoolUtils::PreLoadPrefab\tnull == prefab");
            return;
        }

        SpawnPool npool = GetPool(poolType);

        // A prefab is registered only once per pool. A later call for the same prefab finds its
        // PrefabPool and keeps the earlier preloadAmount.
        if (npool != null && npool.GetPrefabPool(prefab) == null)
        {
            PrefabPool prefabPool = new PrefabPool(prefab.transform);

            prefabPool.preloadAmount = preloadAmount;

            // Adds the settings to the pool's per-prefab option list before creating the prefab
            // pool from them.
            npool._perPrefabPoolOptions.Add(prefabPool);

            npool.CreatePrefabPool(prefabPool);
        }
    }

    // 做多有多少个实例，多的直接销毁.
    public static void LimitMaxNumDespawn(GameObject instance, EPoolType poolType, int maxCount)
    {
        SpawnPool npool = GetPool(poolType);

        if (npool && instance)
        {
            //工程中使用 totalCount = SpawnedCount + DespawnedCount 
            int totalCount = npool.GetTotalInstanceCount(instance.transform);

            // The total includes this instance. With maxCount 5 and a total of 6, the instance is
            // taken off the pool's list and destroyed after 0.01 seconds; with a total of 5 it is
            // despawned normally.
            if (totalCount > maxCount)
            {
                npool.RemoveFromPoolList(instance.transform);

                UnityEngine.Object.Destroy(instance.gameObject, 0.01f);
            }
            else
            {
                npool.Despawn(instance.transform);
            }
        }
    }

    // 最多有多少个未激活实例，多的直接销毁.
    public static void LimitMaxInactiveDespawn(GameObject instance, EPoolType poolType, int maxInactiveCount)
    {
        SpawnPool npool = GetPool(poolType);

        if (npool && instance)
        {
            int totalCount = npool.GetTotalDespawnedCount(instance.transform);

            // Counts the inactive instances before this one is added, hence >=. With
            // maxInactiveCount 3 and 3 already despawned, this instance is destroyed rather than
            // becoming the fourth.
            if (totalCount >= maxInactiveCount)
            {
                npool.RemoveFromPoolList(instance.transform);

                UnityEngine.Object.Destroy(instance, 0.01f);
            }
            else
            {
                npool.Despawn(instance.transform);
            }
        }
    }
}
