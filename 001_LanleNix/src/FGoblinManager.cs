/*
 * Spawns goblin units in timed waves from drop data sent through the event dispatcher. A drop-info
 * event assigns each dropped item to a random spawn entry's list. A wave-start event advances the
 * wave counter and queues every entry whose WaveIndex matches. Update works only on the head of
 * the queue: it starts that entry, spawns one goblin per SpawnDeltaTime seconds at its spawn
 * point, and removes it once its list is exhausted, so queued entries run one after another.
 */
using System.Collections.Generic;
using UnityEngine;

public class FGoblinManager : MonoBehaviour, IEventListener
{
    [System.Serializable]
    public class GoblinSpawnWaveInfo
    {
        public int WaveIndex;
        public GameObject spawnPoint;
        public float SpawnDeltaTime = 5.0f;
        [HideInInspector]
        public List<protocol.DropItem> WillSpawnGoblinList = new List<protocol.DropItem>();

        private int spawnItemIndex;
        private float startTime;
        private bool isActive;

        public bool CheckCanSpawn()
        {
            // True when the entry is idle, so Update starts it once before spawning begins.
            return !isActive;
        }

        public void StartSpawn()
        {
            spawnItemIndex = 0;
            startTime = Time.time;
            isActive = true;
        }

        public bool UpdateSpawn()
        {
            // Reaching the end finishes the entry and tells the caller to dequeue it; an empty
            // list finishes on the first call.
            if (spawnItemIndex >= WillSpawnGoblinList.Count)
            {
                EndSpawn();
                return true;
            }

            // Because StartSpawn stamps the start time, the first goblin waits a full interval.
            // With 3 items and SpawnDeltaTime 5 they spawn about 5, 10 and 15 seconds after the
            // start, and the entry ends on the frame after the third.
            if (Time.time - startTime >= SpawnDeltaTime)
            {
                startTime = Time.time;
                FTLSpawnItem spawnItem = new FTLSpawnItem();
                spawnItem.npcResId = WillSpawnGoblinList[spawnItemIndex].iID;
                spawnItem.spawnPos = spawnPoint;
                spawnItem.type = FTLSpawnItem.eUnitType.Goblin;
                FTaskLevel.Spawn(spawnItem);
                spawnItemIndex++;
            }
            return false;
        }

        public void EndSpawn()
        {
            spawnItemIndex = 0;
            startTime = Time.time;
            isActive = false;
        }
    }

    private const uint GoblinDropInfoEventKey = 2769;
    private const uint GoblinWaveStartEventKey = 2770;

    public GoblinSpawnWaveInfo[] goblins;

    /// <summary>
    /// Starts at -1 so the first wave-start event selects WaveIndex 0.
    /// </summary>
    private int CurrentWaveIndex = -1;
    private List<GoblinSpawnWaveInfo> goblinSpawnWaves = new List<GoblinSpawnWaveInfo>();

    /********************
     * Event
     *******************/
    uint[] eventKeyArray = { 
                             GoblinDropInfoEventKey,
                             GoblinWaveStartEventKey
                           };

    void Start()
    {
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    void Update()
    {
        if (goblinSpawnWaves.Count > 0)
        {
            if (goblinSpawnWaves[0].CheckCanSpawn())
            {
                goblinSpawnWaves[0].StartSpawn();
            }
            if (goblinSpawnWaves[0].UpdateSpawn())
            {
                goblinSpawnWaves.RemoveAt(0);
            }
        }
    }

    private void OnGoblinDropItemsInfo(protocol.ChlgGoblinDrop goblinDrop)
    {
        for (int i = 0; i < goblinDrop.wCnt; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so any entry in goblins can
            // be picked.
            int index = Random.Range(0, goblins.Length);
            goblins[index].WillSpawnGoblinList.Add(goblinDrop.astGoblinDrop[i]);
        }
    }

    private void OnWaveStart()
    {
        CurrentWaveIndex++;
        for (int i = 0; i < goblins.Length; i++)
        {
            if (goblins[i].WaveIndex == CurrentWaveIndex)
            {
                // An entry matching the wave is queued even if its list is empty; it is then
                // removed on its first update.
                goblinSpawnWaves.Add(goblins[i]);
            }
        }
    }

    #region IEventListener implementation
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GoblinDropInfoEventKey:
                protocol.ChlgGoblinDrop goblinDrop = param1 as protocol.ChlgGoblinDrop;
                if (goblinDrop != null)
                {
                    OnGoblinDropItemsInfo(goblinDrop);
                }
                break;
            case GoblinWaveStartEventKey:
                OnWaveStart();
                break;
        }
        return true;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    #endregion
}
