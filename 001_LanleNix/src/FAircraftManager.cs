/*
 * Spawns supporting aircraft for the player's side or the enemy side when an ICreateUnitMonitor
 * asks for one. The spawn item and spawn point are picked by curSchedule, the current stage index.
 * Each spawned FAircraftPawn stays in aliveAircrafts until its onDestroy fires, and the size of
 * that list drives both CreatedUnitNum and the CanSpawn limit. A PATH_MOVE_EVENT advances
 * curSchedule and kills all tracked aircraft; any in-level event whose ID is in gameEndEventIDs
 * kills them too. Listening starts in Awake and stops in OnDestroy.
 */
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

public class FAircraftManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    /// <summary>
    /// Indexed by curSchedule, one entry per stage; CallAircraft returns without spawning once
    /// curSchedule passes the last entry.
    /// </summary>
    public FTLSpawnItem[] aircraft4Role = new FTLSpawnItem[3];

    public FTLSpawnItem[] aircraft4Enemy = new FTLSpawnItem[3];

    /// <summary>
    /// In-level event IDs that make OnFireEvent kill all tracked aircraft.
    /// </summary>
    public int[] gameEndEventIDs;

    /// <summary>
    /// Spawn points for player-side aircraft, also indexed by curSchedule; a missing entry leaves
    /// the spawn item's own spawnPos in use.
    /// </summary>
    public GameObject[] sps4player;

    public GameObject[] sps4Enemy;

    /// <summary>
    /// Stage index shared by all four arrays; it starts at 0 and only grows, one step per
    /// PATH_MOVE_EVENT.
    /// </summary>
    private int curSchedule;

    /// <summary>
    /// Maximum number of alive aircraft; -1 means unlimited and stays so unless Start finds a level
    /// record.
    /// </summary>
    private int _limitAircraft = -1;

    private List<FAircraftPawn> aliveAircrafts = new List<FAircraftPawn>();

    private uint[] eventKeyArray = new uint[2]
    {
			GameLogicEventDefs.PATH_MOVE_EVENT,
			GameLogicEventDefs.TaskLevel_InLevelEvent
    };

    /// <summary>
    /// The setter discards the value, so increments made through ICreateUnitMonitor change nothing;
    /// the count always follows aliveAircrafts.
    /// </summary>
    public int CreatedUnitNum
    {
        get
        {
            return aliveAircrafts.Count;
        }
        set
        {
        }
    }

    /// <summary>
    /// Returns null for a null or empty array, and also (with an error log) for a curSchedule
    /// outside its range. A null result makes SpawnAircraft keep the item's own spawnPos.
    /// </summary>
    private GameObject GetCurLevelSpawnPoint(GameObject[] sps)
    {
        if (sps == null || sps.Length == 0)
        {
            return null;
        }
        if (curSchedule >= sps.Length)
        {
            FFileLogger.LogError($"FAircraftManager::GetCurLevelSpawnPoint\tcurSchedule >= sps.Length, curSchedule={curSchedule}, sps.Length={sps.Length}");
            return null;
        }
        if (curSchedule < 0)
        {
            FFileLogger.LogError($"FAircraftManager::GetCurLevelSpawnPoint\tcurSchedule < 0, curSchedule={curSchedule}");
            return null;
        }
        return sps[curSchedule];
    }

    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    private void Awake()
    {
        AttachEvent();
    }

    private void Start()
    {
        // Takes the current level's iEnemyMaxWuRenJi as the limit; with no record the limit stays
        // -1.
        ResSubLevelDesc resSubLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (resSubLevelDesc != null)
        {
            _limitAircraft = resSubLevelDesc.iEnemyMaxWuRenJi;
        }
    }

    public bool CanSpawn()
    {
        // Example: with a limit of 3, CanSpawn is true for 0 to 2 alive aircraft and false at 3; a
        // limit of 0 always refuses.
        if (_limitAircraft < 0)
        {
            return true;
        }
        return CreatedUnitNum < _limitAircraft;
    }

    private void OnDestroy()
    {
        DetachEvent();
    }

    /// <summary>
    /// Writes spawnPos into the item only when one is given, then spawns the item and hands the
    /// aircraft AI its lifetime. Returns null if spawning fails or the object has no
    /// FAIController_Aircraft child.
    /// </summary>
    private FPawn SpawnAircraft(GameObject spawnPos, FTLSpawnItem spawnItem, float aliveDuration = 5f)
    {
        if (spawnPos != null)
        {
            spawnItem.spawnPos = spawnPos;
        }
        GameObject aircraftObject = FTaskLevel.Spawn(spawnItem);
        if (aircraftObject == null)
        {
            return null;
        }
        FAIController_Aircraft aircraftAI = aircraftObject.GetComponentInChildren<FAIController_Aircraft>();
        if (aircraftAI == null)
        {
            return null;
        }
        aircraftAI.aliveDuration = aliveDuration;
        return aircraftObject.GetComponentInChildren<FPawn>();
    }

    /// <summary>
    /// Spawns one aircraft for the given side and registers it with both the caller and this
    /// manager. An aircraftType other than ROLE or ENEMY spawns nothing, and a null caller returns
    /// before anything is spawned.
    /// </summary>
    public void CallAircraft(FPawn callerPawn, ICreateUnitMonitor caller, AircraftType aircraftType, float aliveDuration = 5f, int npcResId = 0)
    {
        if (caller == null)
        {
            return;
        }
        FPawn fPawn = null;
        FAircraftPawn fAircraftPawn = null;
        GameObject spawnPos = null;
        switch (aircraftType)
        {
            case AircraftType.ROLE:
                if (aircraft4Role == null)
                {
                    return;
                }
                if (curSchedule < 0 || curSchedule >= aircraft4Role.Length)
                {
                    return;
                }
                spawnPos = GetCurLevelSpawnPoint(sps4player);
                // A non-zero npcResId overrides the table's NPC for this spawn only; the saved
                // value is written back right after, so later calls see the configured one.
                int npcResId4 = aircraft4Role[curSchedule].npcResId;
                if (npcResId != 0)
                {
                    aircraft4Role[curSchedule].npcResId = npcResId;
                }
                fPawn = SpawnAircraft(spawnPos, aircraft4Role[curSchedule], aliveDuration);
                aircraft4Role[curSchedule].npcResId = npcResId4;
                FPlayerController instance = FPlayerController.Instance;
                // Player-side aircraft take the player controller's team number.
                if (fPawn != null && instance != null)
                {
                    fPawn.teamNum = instance.teamNum;
                }
                break;
            case AircraftType.ENEMY:
                if (aircraft4Enemy == null)
                {
                    return;
                }
                if (curSchedule < 0 || curSchedule >= aircraft4Enemy.Length)
                {
                    return;
                }
                // Enemy aircraft use the enemy spawn points.
                spawnPos = GetCurLevelSpawnPoint(sps4Enemy);
                int npcResId2 = aircraft4Enemy[curSchedule].npcResId;
                if (npcResId != 0)
                {
                    aircraft4Enemy[curSchedule].npcResId = npcResId;
                }
                fPawn = SpawnAircraft(spawnPos, aircraft4Enemy[curSchedule], aliveDuration);
                aircraft4Enemy[curSchedule].npcResId = npcResId2;
                break;
        }
        // Only FAircraftPawn results are tracked. Both the caller and this manager are told when
        // one is destroyed, so each can drop it from its own count.
        fAircraftPawn = (fPawn as FAircraftPawn);
        if (fAircraftPawn != null)
        {
            aliveAircrafts.Add(fAircraftPawn);
            caller.CreatedUnitNum++;
            fAircraftPawn.onDestroy += caller.OnUnitDied;
            fAircraftPawn.onDestroy += OnUnitDied;
        }
        FSkillRoutine fSkillRoutine = caller as FSkillRoutine;
        // When the caller is a skill owned by a bot, the aircraft is reinitialized at the bot's
        // level.
        if (fSkillRoutine != null && fAircraftPawn != null && fSkillRoutine.ownerPawn is FBotPawn)
        {
            fAircraftPawn.ReInitWithLevel(fSkillRoutine.ownerPawn.level);
        }
    }

    /// <summary>
    /// Makes each tracked aircraft suicide with the in-game-end reason, then empties the list so
    /// the count returns to zero.
    /// </summary>
    private void ClearAircraft()
    {
        if (aliveAircrafts.Count > 0)
        {
            int i = 0;
            for (int count = aliveAircrafts.Count; i < count; i++)
            {
                aliveAircrafts[i].Suicide(protocol.SuicideReason.SuicideReason_InGameEnd);
            }
            aliveAircrafts.Clear();
        }
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == GameLogicEventDefs.PATH_MOVE_EVENT)
        {
            // Moving to the next path stage selects the next entries in all arrays and removes the
            // aircraft of the previous stage.
            curSchedule++;
            ClearAircraft();
        }
        else if (key == GameLogicEventDefs.TaskLevel_InLevelEvent)
        {
            InLevelEvent inLevelEvent = param1 as InLevelEvent;
            if (inLevelEvent == null)
            {
                return false;
            }
            int i = 0;
            // The first matching ID clears the aircraft; any later matches are not checked.
            for (int eventCount = gameEndEventIDs.Length; i < eventCount; i++)
            {
                if (inLevelEvent.eventID == gameEndEventIDs[i])
                {
                    ClearAircraft();
                    break;
                }
            }
        }
        // Returns false for every key.
        return false;
    }

    /// <summary>
    /// Removing a destroyed aircraft lowers CreatedUnitNum and frees a slot for CanSpawn.
    /// </summary>
    public void OnUnitDied(FPawn aircraftPawn)
    {
        if (aircraftPawn is FAircraftPawn)
        {
            aliveAircrafts.Remove((FAircraftPawn)aircraftPawn);
        }
    }
}
