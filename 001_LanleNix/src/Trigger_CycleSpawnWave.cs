/*
 * Periodically fires a level spawn event while fewer than maxAliveBotCount bots are alive, waiting
 * at least spawnWaveIntervel seconds between events.
 */
using UnityEngine;

public class Trigger_CycleSpawnWave : MonoBehaviour
{
    private float timeDelta;

    [Tooltip("刷兵的时间间隔")]
    public float spawnWaveIntervel = 10f;

    [Tooltip("刷兵的事件id")]
    public int spawnWaveEventId = -1;

    [Tooltip("刷兵前场上最大兵的数目")]
    public int maxAliveBotCount = 10;

    void Start()
    {
        this.timeDelta = 0f;
    }

    void Update()
    {
        // The timer only advances while no spawn fires. When the bot count is at the cap, it keeps
        // growing, so a spawn fires as soon as the count drops below the cap.
        if (FBotPawn.BotList.Count < maxAliveBotCount && this.timeDelta >= spawnWaveIntervel)
        {
            FGameManager.Instance.GameLevel.SendInLevelEvent(spawnWaveEventId, 0);
            this.timeDelta = 0f;
        } else {
            this.timeDelta += Time.deltaTime;
        }
    }
}
