// Stand-in for PoolManager's PrefabPool: the spawned and despawned instances of one prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool limitInstances;
        public bool limitFIFO;
        public readonly List<Transform> spawned = new List<Transform>();
        public readonly List<Transform> despawned = new List<Transform>();
        internal SpawnPool spawnPool;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        // Destroys despawned instances until at most keepAmount are left.
        public void DestroyUnusedImmediate(int keepAmount)
        {
            despawned.RemoveAll(t => t == null);
            while (despawned.Count > keepAmount)
            {
                Transform inst = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
                spawnPool.DestroyInstance(inst);
            }
        }
    }
}
