/*
 * Spawns summoned units for a calling pawn. The spawn point is taken from either the player array
 * or the enemy array at the index of the current wave. The manager tracks every spawned bot until
 * it dies and keeps per-level caps for two unit types. Start reads the caps from the sub-level
 * table, and CanSpawn compares them with live counts. CreateUnit spawns a unit, sets its team, and
 * hooks each bot's onDestroy to the counters. A passed wave advances the spawn index, and the wave
 * event and configured game-end events both make every tracked bot suicide.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;


/// <summary>
/// 召唤单位管理器
/// </summary>
public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    /// <summary>
    /// 召唤单位类型
    /// </summary>
    public enum CreateUnitType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        Unknown,
        WuRenJi,
        ZiBaoGou,
        LeiSheQiu
    }

    #region fields 以下字段有引擎工具拖动
    /// <summary>
    /// Compared against InLevelEvent.eventID in OnFireEvent; any match clears all tracked bots.
    /// </summary>
    public int[] gameEndEventIDs;

    /// <summary>
    /// Both arrays are indexed by curSchedule, so element n is used after n waves have passed.
    /// </summary>
    [Tooltip("玩家召唤单位出生点")]
    public GameObject[] sps4player;
    [Tooltip("敌人召唤单位出生点")]
    public GameObject[] sps4Enemy;
    #endregion

    /// <summary>
    /// Counts received EID_WAVE_PASSED events; it only increases and selects the spawn point.
    /// </summary>
    private int curSchedule = 0;

    /// <summary>
    /// Returns null for a null or empty array or an out-of-range index, for example index 3 with 3
    /// points. SpawnUnit then keeps the spawn position already in the item.
    /// </summary>
    private GameObject GetCurLevelSpawnPoint(GameObject[] sps)
    {
        if(sps==null || sps.Length == 0)
        {
            return null;
        }
        if (curSchedule >= sps.Length)
        {
            FFileLogger.LogError(string.Format("FCreateUnitManager::GetCurLevelSpawnPoint\tcurSchedule >= sps.Length, curSchedule={0}, sps.Length={1}", curSchedule, sps.Length));
            return null;
        }
        if (curSchedule < 0)
        {
            FFileLogger.LogError(string.Format("FCreateUnitManager::GetCurLevelSpawnPoint\tcurSchedule < 0, curSchedule={0}", curSchedule));
            return null;
        }
        return sps[curSchedule];
    }

    /// <summary>
    /// Incremented in CreateUnit and decremented by the onDestroy handler subscribed at the same
    /// time.
    /// </summary>
    public int CurZiBaoGouNum { get; set; }
    public int CurLeiSheQiNum { get; set; }
}

public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    #region attach/deattach event
    /// <summary>
    /// The keys attached in Awake and detached in OnDestroy.
    /// </summary>
    uint[] eventKeyArray = new uint[]
        {
            FEventDefine.EID_WAVE_PASSED,    // 波数通过
            GameLogicEventDefs.TaskLevel_InLevelEvent   // 事件关卡开始
        };

    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Every key gets the same priority.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion
}

public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    #region GameObject routines
    void Awake()
    {
        AttachEvent();
    }

    #region limit Num
    /// <summary>
    /// -1 means no cap; the value stays -1 when the current level has no sub-level record.
    /// </summary>
    private int _limitZiBaoGou = -1;
    private int _limitLeiSheQi = -1;
    #endregion

    void Start()
    {
        // Looks up the caps by the current level ID, after Awake has attached events.
        tdrStruct.ResSubLevelDesc subleveldesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (subleveldesc != null)
        {
            this._limitZiBaoGou = subleveldesc.iEnemyMaxZiBaoDog;
            this._limitLeiSheQi = subleveldesc.iEnemyMaxLeiSheQiu;
        }
    }

    void OnDestroy()
    {
        DetachEvent();
    }
    #endregion
}


/// <summary>
/// create unit
/// </summary>
public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    /// <summary>
    /// Unknown and unlisted types are always allowed. Example: with a cap of 2 and CurZiBaoGouNum
    /// at 2 this returns false; at 1 it returns true.
    /// </summary>
    public bool CanSpawn(CreateUnitType unityType)
    {
        switch (unityType)
        {
            case CreateUnitType.Unknown:
                return true;
            case CreateUnitType.ZiBaoGou:
                if (this._limitZiBaoGou < 0)
                {
                    return true;
                }
                // Only alive ZiBaoGou count; drones and other summons do not.
                return this.CurZiBaoGouNum < this._limitZiBaoGou;
            case CreateUnitType.LeiSheQiu:
                if (this._limitLeiSheQi < 0)
                {
                    return true;
                }
                return this.CurLeiSheQiNum < this._limitLeiSheQi;
            default:
                return true;
        }
    }


    /// <summary>
    /// A non-null spawn point overwrites spawnItem.spawnPos, so the caller's item is changed. The
    /// result is the FPawn found under the spawned object, or null.
    /// </summary>
    private FPawn SpawnUnit(GameObject spawnPos, FTLSpawnItem spawnItem)
    {
        if (spawnPos != null)
        {
            spawnItem.spawnPos = spawnPos;
        }
        GameObject taskUnit = FTaskLevel.Spawn(spawnItem);
        return taskUnit == null ? null : taskUnit.GetComponentInChildren<FPawn>();
    }

    /// <summary>
    /// A null monitor returns silently and a null item is logged. Spawn failure is logged without
    /// touching any counter.
    /// </summary>
    public void CreateUnit(FPawn callerPawn, ICreateUnitMonitor monitor, FTLSpawnItem spawnItem)
    {
        if(monitor == null)
        {
            return;
        }

        if(spawnItem == null)
        {
            FFileLogger.LogError(string.Format("FCreateUnitManager::CreateUnit\tnull == FTLSpawnItem"));
            return;
        }

        // A player caller uses player spawn points and the player controller's team. Any other
        // caller uses enemy points and its own team.
        bool isPlayerUint = callerPawn is FPlayerPawn; 

        GameObject spawnPos = GetCurLevelSpawnPoint(isPlayerUint ? this.sps4player : this.sps4Enemy);
        
        FPawn pawn = SpawnUnit(spawnPos, spawnItem);
        if (null == pawn)
        {
            FFileLogger.LogError("FCreateUnitManager::CreateUnit\tnull == pawn, SpawnUnit failed");
            return;
        }

        pawn.teamNum = isPlayerUint ? FPlayerController.Instance.teamNum : callerPawn.teamNum;

        // Only FBotPawn units are tracked and counted; other pawns are spawned but never followed.
        FBotPawn bot = pawn as FBotPawn;
        if (null != bot)
        {
            this.aliveCreatedBotPawnList.Add(pawn);
            // When the monitor is this manager, its setter discards the write and the count comes
            // from the list instead.
            monitor.CreatedUnitNum++;

            // 1 is remove from monitor
            bot.onDestroy += monitor.OnUnitDied;
            // Two handlers are attached: the monitor's own, and this manager's, which drops the
            // bot from the alive list.
            bot.onDestroy += OnUnitDied;

            // ZiBaoGou and LeiSheQiu are also counted by type, for their level caps in CanSpawn.
            FCallUnitRoutione callRoutine = monitor as FCallUnitRoutione;
            if (null != callRoutine && callRoutine.UnitType == CreateUnitType.ZiBaoGou)
            {
                this.CurZiBaoGouNum++;
                // The decrement handler is attached in the same branch as the increment, so each
                // counted unit is uncounted once it is destroyed.
                bot.onDestroy += OnZiBaoGouUnitDied;
            }
            else if (null != callRoutine && callRoutine.UnitType == CreateUnitType.LeiSheQiu)
            {
                this.CurLeiSheQiNum++;
                bot.onDestroy += OnLeiSheQiuUnitDied;
            }
        }

        // A skill-created bot is re-initialised at its skill owner's level.
        FSkillRoutine skillRoutine = monitor as FSkillRoutine;
        if(skillRoutine != null)
        {
            // 生成的单位继承召唤单位技能的等级
            if (pawn is FBotPawn)
            {
                ((FBotPawn)pawn).ReInitWithLevel(skillRoutine.ownerPawn.level);
            }
        }
    }
}

/// <summary>
/// 追踪管理生成的单位
/// </summary>
public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    /// <summary>
    /// Holds bots from CreateUnit until their onDestroy fires or ClearAircraft empties the list.
    /// </summary>
    private List<FPawn> aliveCreatedBotPawnList = new List<FPawn>();

    /// <summary>
    /// Makes every tracked bot suicide with SR_LevelTotalEnd, using the count taken before the
    /// loop, then clears the list.
    /// </summary>
    private void ClearAircraft()
    {
        if (aliveCreatedBotPawnList.Count > 0)
        {
            for(int i = 0, max = aliveCreatedBotPawnList.Count; i < max; ++i)
            {
                aliveCreatedBotPawnList[i].Suicide(SuicideReason.SR_LevelTotalEnd);
            }
            this.aliveCreatedBotPawnList.Clear();
        }
    }
}


#region IEventListener, ICreateUnitMonitor
public partial class FCreateUnitManager : MonoBehaviour, IEventListener, ICreateUnitMonitor
{
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EID_WAVE_PASSED:
                #region 波数进度推进，过期AI
                // The index advances before clearing, so the next CreateUnit uses the next wave's
                // spawn point.
                this.curSchedule += 1;
                this.ClearAircraft();
                #endregion
                break;
            case GameLogicEventDefs.TaskLevel_InLevelEvent:
                #region 过期AI
                InLevelEvent curEvent = param1 as InLevelEvent;
                if(curEvent == null)
                {
                    break;
                }
                // One match is enough; the loop breaks after clearing.
                for (int i = 0, max = this.gameEndEventIDs.Length; i < max; ++i)
                {
                    if (curEvent.eventID != this.gameEndEventIDs[i])
                    {
                        continue;
                    }
                    this.ClearAircraft();
                    break;
                }
                #endregion
                break;
            default:
                break;
        }
        // Every key returns false.
        return false;
    }

    /// <summary>
    /// Reads the live count of the alive list; writes are ignored.
    /// </summary>
    public int CreatedUnitNum
    {
        get
        {
            return this.aliveCreatedBotPawnList.Count;
        }
        set
        {
        }
    }

    public void OnUnitDied(FPawn createdPawn)
    {
        // Nothing happens if the pawn was already removed, for example after ClearAircraft.
        this.aliveCreatedBotPawnList.Remove(createdPawn);
    }

    public void OnZiBaoGouUnitDied(FPawn createdPawn)
    {
        this.CurZiBaoGouNum--;
    }

    public void OnLeiSheQiuUnitDied(FPawn createdPawn)
    {
        this.CurLeiSheQiNum--;
    }
}
#endregion
