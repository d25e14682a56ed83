// Stand-in for PoolManager's SpawnPool: spawns instances of prefabs, reusing despawned ones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public enum PoolChangedType
        {
            New,
            Spawn,
            Despawn,
            Destroy
        }

        public string poolName;
        public System.Action<PoolChangedType, Transform> OnPoolChanged;
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        /// <summary>
        /// This stub never adds itself to PoolManager.Pools, so only a pool placed there by other
        /// code is removed here; PoolManager's SpawnPool registers itself in Awake.
        /// </summary>
        void OnDestroy()
        {
            SpawnPool registered;
            if (poolName != null && PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
                PoolManager.Pools.Remove(poolName);
        }

        private void Changed(PoolChangedType type, Transform inst)
        {
            if (OnPoolChanged != null)
                OnPoolChanged(type, inst);
        }

        public PrefabPool GetPrefabPool(GameObject prefab)
        {
            PrefabPool prefabPool;
            return prefab != null && prefabPools.TryGetValue(prefab.name, out prefabPool) ? prefabPool : null;
        }

        // Registers the prefab and fills it with preloadAmount despawned instances.
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPool.spawnPool = this;
            prefabPools[prefabPool.prefab.name] = prefabPool;
            prefabs[prefabPool.prefab.name] = prefabPool.prefab;
            while (prefabPool.despawned.Count + prefabPool.spawned.Count < prefabPool.preloadAmount)
            {
                Transform inst = NewInstance(prefabPool);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
        }

        private Transform NewInstance(PrefabPool prefabPool)
        {
            Transform inst = Object.Instantiate(prefabPool.prefab);
            inst.parent = transform;
            Changed(PoolChangedType.New, inst);
            return inst;
        }

        private PrefabPool PoolOf(Transform inst)
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
                if (prefabPool.spawned.Contains(inst) || prefabPool.despawned.Contains(inst))
                    return prefabPool;
            return null;
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            // Position and rotation are set only after OnSpawned has been broadcast. PoolManager's
            // SpawnPool places the instance before that.
            Transform inst = Spawn(prefab, null);
            inst.position = pos;
            inst.rotation = rot;
            return inst;
        }

        // A despawned instance is reused, else a new one is made; it is placed under parent, or the pool.
        public Transform Spawn(Transform prefab, Transform parent)
        {
            PrefabPool prefabPool = GetPrefabPool(prefab.gameObject);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab);
                prefabPool.preloadAmount = 0;
                _perPrefabPoolOptions.Add(prefabPool);
                CreatePrefabPool(prefabPool);
            }
            prefabPool.despawned.RemoveAll(t => t == null);
            Transform inst;
            // limitInstances and limitFIFO are ignored here, so a new instance is always made when
            // none is despawned. PoolManager's SpawnPool honours those limits.
            if (prefabPool.despawned.Count > 0)
            {
                inst = prefabPool.despawned[0];
                prefabPool.despawned.RemoveAt(0);
            }
            else
            {
                inst = NewInstance(prefabPool);
            }
            inst.parent = parent != null ? parent : transform;
            prefabPool.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            Changed(PoolChangedType.Spawn, inst);
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, null);
        }

        private void Despawn(Transform instance, Transform parent)
        {
            PrefabPool prefabPool = PoolOf(instance);
            // An instance that this pool does not hold as spawned is skipped silently.
            // PoolManager's SpawnPool logs an error.
            if (prefabPool == null || !prefabPool.spawned.Remove(instance))
                return;
            prefabPool.despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.parent = parent != null ? parent : transform;
            Changed(PoolChangedType.Despawn, instance);
        }

        public Coroutine Despawn(Transform instance, float seconds)
        {
            return StartCoroutine(DespawnLater(instance, seconds, null));
        }

        public Coroutine Despawn(Transform instance, float seconds, Transform parent)
        {
            return StartCoroutine(DespawnLater(instance, seconds, parent));
        }

        private IEnumerator DespawnLater(Transform instance, float seconds, Transform parent)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null)
                Despawn(instance, parent);
        }

        // Spawned plus despawned instances of the instance's prefab.
        public int GetTotalInstanceCount(Transform instance)
        {
            PrefabPool prefabPool = PoolOf(instance);
            return prefabPool == null ? 0 : prefabPool.spawned.Count + prefabPool.despawned.Count;
        }

        public int GetTotalDespawnedCount(Transform instance)
        {
            PrefabPool prefabPool = PoolOf(instance);
            return prefabPool == null ? 0 : prefabPool.despawned.Count;
        }

        // The pool forgets the instance; the caller destroys it.
        public void RemoveFromPoolList(Transform instance)
        {
            PrefabPool prefabPool = PoolOf(instance);
            if (prefabPool != null)
            {
                prefabPool.spawned.Remove(instance);
                prefabPool.despawned.Remove(instance);
            }
        }

        public void RemoveAll()
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
                foreach (Transform inst in prefabPool.spawned.ToArray())
                    if (inst != null)
                        Despawn(inst);
        }

        // Destroys every despawned instance; spawned ones stay.
        public void ReleaseInactive()
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
                prefabPool.DestroyUnusedImmediate(0);
        }

        // Destroys the prefab's instances and forgets the prefab.
        public void ReleasePrefabPool(PrefabPool prefabPool)
        {
            foreach (Transform inst in prefabPool.spawned.ToArray())
                if (inst != null)
                    DestroyInstance(inst);
            prefabPool.spawned.Clear();
            prefabPool.DestroyUnusedImmediate(0);
            prefabPools.Remove(prefabPool.prefab.name);
            prefabs.Remove(prefabPool.prefab.name);
            _perPrefabPoolOptions.Remove(prefabPool);
        }

        internal void DestroyInstance(Transform inst)
        {
            Changed(PoolChangedType.Destroy, inst);
            Object.DestroyImmediate(inst.gameObject);
        }
    }
}
