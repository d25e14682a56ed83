/*
 * Drives enemy spawning for a single-target level: it holds the configured spawn waves, feeds them
 * through three queues each frame, and decides when spawning and the level are finished. Start
 * prepares the waves and then calls Init on every wave. In challenge modes it auto-generates
 * soldiers, super soldiers and drops; in expedition mode it may instead load stored waves keyed by
 * a level version. When the level is not entered through the normal load path, Start also preloads
 * unit, vehicle, effect and drop prefabs into pools. Update gates on mode and pause flags, lets
 * the event-auto queue block everything else, then handles replenish items, the head of the wave
 * queue and wave activation. Deaths flow back through OnAIDied to the owning wave, and CanGameOver
 * ends the game once all waves are finished and nothing is alive.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PathologicalGames;
using BehaviorDesigner.Runtime;

/// <summary>
/// 单个任务组成的目标地图
/// 给定路点出兵，目标出现，刷怪，玩家攻击，结束
/// </summary>
public class FTaskLevel : FGameLevelBase
{
    /// <summary>
    /// 动态出兵开关，目前只有组队PVE使用
    /// </summary>
    public bool dynamicSpawnOnTeamPVE;

    /// <summary>
    /// 强制半蹲开关
    /// </summary>
    public bool forceLansquenetCrouch;

    /// <summary>
    /// Resource ID of the unit spawned once by ProcessBehaviorTreeConfuse; Spawn looks it up in the
    /// soldier table like any other npcResId.
    /// </summary>
    public static int Empty_Unit_Res_ID = 8031025;

    /// <summary>
    /// 作战地图设置的默认的关卡等级
    /// </summary>
    public int defaultLevelId = 0;
    /// <summary>
    /// 下一条子关卡目标设置的关卡等级 0 ，配配置表等 1，自动模式 2
    /// </summary>
    public int enterLevelType = 0;

    /// <summary>
    /// Every FAttackPointID found under this object, filled in Start; null until Start runs.
    /// </summary>
    public FAttackPointID[] AttackPointIDs { get; set; }
    /// <summary>
    /// Only read by IsFinishSpawn in this class: while true, the level never reports spawning as
    /// finished, whatever the waves say.
    /// </summary>
    public bool HasNextSubLevel
    {
        get
        {
            return hasNextSubLevel;
        }
        set
        {
            hasNextSubLevel = value;
        }
    }
    /// <summary>
    /// While this is true and isGameStart is false, Update returns before any spawning; Start
    /// clears it itself when the level was not entered through the normal load path.
    /// </summary>
    public bool IsWaitStartGame
    {
        get
        {
            return isWaitStartGame;
        }
        set
        {
            isWaitStartGame = value;
        }
    }

    /// <summary>
    /// The level's wave list. Its order fixes the index passed to each wave's Init, the flat
    /// soldier numbering used for fixed challenge drops, and which wave claims a death first in
    /// OnAIDied. AutoGenSpawnItems can replace the whole array in expedition mode before Start
    /// initializes the waves.
    /// </summary>
    public FTLSpawnWaveItem[] spawnWaves;
    protected bool hasNextSubLevel;
    protected bool isWaitStartGame = true;
    /// <summary>
    /// Time.time taken near the end of Start; timer waves are enqueued once Time.time - startTime
    /// exceeds their waveDelay.
    /// </summary>
    protected float startTime = 0f;
    /// <summary>
    /// Cached result of the last CheckIsAllWavesFinished; IsFinishSpawn and CanGameOver read it
    /// without recomputing, so they see the state as of the last check.
    /// </summary>
    protected bool isAllWaveSpawnFinish = false;
    /// <summary>
    /// Waves waiting to spawn; only the head is updated each frame, so waves run strictly one after
    /// another in enqueue order.
    /// </summary>
    protected Queue<FTLSpawnWaveItem> waveQueue = new Queue<FTLSpawnWaveItem>();
    /// <summary>
    /// Spawn items waiting to respawn; drained by ProcessReplenishQueue before the wave queue is
    /// touched in the same frame.
    /// </summary>
    protected Queue<FTLSpawnItem> replenishQueue = new Queue<FTLSpawnItem>();
    /// <summary>
    /// SWAT_EventAuto waves queued by OnInLevelEvent; while its head is active and running, Update
    /// does nothing else.
    /// </summary>
    protected Queue<FTLSpawnWaveItem> eventAutoQueue = new Queue<FTLSpawnWaveItem>();
    /// <summary>
    /// Set the first time CanGameOver sees all waves finished with no bots alive, so EndGame is
    /// called at most once per level.
    /// </summary>
    private bool bIsGameOver = false;

    protected FTacticalOrderManager orderManager = null;
    protected FAircraftManager aircraftManager = null;
    protected FCreateUnitManager _createUnitManager = null;
    /// <summary>
    /// Looks up the child FAircraftManager on first use and caches it; Start also assigns it, and
    /// OnDestroy clears it so a later read would search again.
    /// </summary>
    public FAircraftManager AircraftManager
    {
        get
        {
            if (aircraftManager == null)
            {
                aircraftManager = gameObject.GetComponentInChildren<FAircraftManager>();
            }
            return aircraftManager;
        }
    }

    /// <summary>
    /// Same lazy lookup as AircraftManager, but nothing in this class resets the cached value.
    /// </summary>
    public FCreateUnitManager CreateUnitManager
    {
        get
        {
            if (_createUnitManager == null)
            {
                _createUnitManager = gameObject.GetComponentInChildren<FCreateUnitManager>();
            }
            return _createUnitManager;
        }
    }

    /// <summary>
    /// Optional template found on this object in Start and handed to each wave's
    /// RandomSpawnGroupItem when that wave starts; may stay null.
    /// </summary>
    protected FRandomSpawnWaveTempleate randSpawnWaveTmpl = null;

    /// <summary>
    /// One-shot level-wide trigger armed by StartAllDiedChecker: when a death leaves TotalAliveBots
    /// at 0, OnAIDied runs the reactions stored in the next fields and clears this flag.
    /// </summary>
    protected bool isCheckAllDied = false;
    protected int eventIDOnAllDied = 0;
    protected bool notifyShowStageResultOnAllDied = false;
    protected bool notifyShowAwardTimeOnAllDied = false;
    protected bool notifyPlayerMoveOnAllDied = false;
    protected float notifyPlayerMoveOnAllDiedDeleyTime = 0.0f;

    /// <summary>
    /// Zeroed by ResetCheckLockSpawnTimer after each death and each CanGameOver call.
    /// </summary>
    protected float checkLockSpawnTimer = 0.0f;

    /// <summary>
    /// Incremented each time ProceedToNextStage runs past its new-challenge check.
    /// </summary>
    protected int currentStage = 0;

    protected bool _pauseToSpawn = false;
    /// <summary>
    /// Checked near the top of Update; set by ProceedToNextStage and ShowAwardTime and cleared by
    /// their delayed follow-ups, so spawning stops for the length of a stage transition or award
    /// display.
    /// </summary>
    public bool pauseToSpawn
    {
        get { return _pauseToSpawn; }
        set { _pauseToSpawn = value; }
    }

    /// <summary>
    /// Unit-pool instances with an FAIController that are currently despawned; only maintained when
    /// the low-memory pool option hooks OnUnitPoolChanged.
    /// </summary>
    public List<Transform> InstDespawnBotList = new List<Transform>();

    /// <summary>
    /// Route stored by ProceedToNextStage and used one second later by ProceedToNextStage_Traslate
    /// to place the player; null means the player is not moved.
    /// </summary>
    protected FRoute nextStageEntryRoute = null;

    public bool IsSinperLevel = false;

    public int CurrentStage { get { return currentStage; } }

    /// <summary>
    /// Filled in Awake only in standalone PVE mode; otherwise both arrays stay null and the
    /// widget-ID lookups below return null.
    /// </summary>
    private FSpawnPoint[] spawnPoints;
    private FRoute[] routes;
    /// <summary>
    /// Returns -1 for a null object or one without FSpawnPoint, so -1 doubles as "no spawn point".
    /// </summary>
    public int SpawnPoint2WidgetID(GameObject spawnPointGO)
    {
        if (spawnPointGO == null)
            return -1;

        FSpawnPoint fSpawnPoint = spawnPointGO.GetComponent<FSpawnPoint>();

        if (fSpawnPoint == null)
            return -1;

        return fSpawnPoint.widgetID;
    }
    /// <summary>
    /// Linear search through the cached spawn points; the first match wins if two share a widget
    /// ID.
    /// </summary>
    public GameObject WidgetID2SpawnPoint(int widgetID)
    {
        if (spawnPoints == null)
            return null;

        for (int i = 0; i < spawnPoints.Length; ++i)
        {
            if (spawnPoints[i].widgetID == widgetID)
                return spawnPoints[i].gameObject;
        }

        return null;
    }

    /// <summary>
    /// Route counterpart of SpawnPoint2WidgetID, with the same -1 result for a null or non-route
    /// object.
    /// </summary>
    public int Route2WidgetID(GameObject routeGO)
    {
        if (routeGO == null)
            return -1;

        FRoute aRoute = routeGO.GetComponent<FRoute>();

        if (aRoute == null)
            return -1;

        return aRoute.widgetID;
    }
    /// <summary>
    /// Linear search over the cached routes, first match wins; null when routes were never
    /// collected.
    /// </summary>
    public GameObject WidgetID2Route(int widgetID)
    {
        if (routes == null)
            return null;

        for (int i = 0; i < routes.Length; ++i)
        {
            if (routes[i].widgetID == widgetID)
                return routes[i].gameObject;
        }

        return null;
    }

    /// <summary>
    /// Computed once in Awake; passed to the expedition wave lookup and sent with the spawn-waves
    /// event so stored waves can be matched to this layout.
    /// </summary>
    private uint levelVersion = 0;
    /// <summary>
    /// Adds every spawn point's and route's hash code into one uint, so the result does not depend
    /// on child order: hashes 10, 20 and 5 give 35 in any order. Either array may be null and then
    /// contributes nothing, so when Awake passes two null arrays (outside standalone PVE) the
    /// version is 0.
    /// </summary>
    public uint CalcTaskLevelVersion(FSpawnPoint[] spawnPoints, FRoute[] routes)
    {
        uint versionCode = 0;
        if (spawnPoints != null)
        {
            for (int i = 0; i < spawnPoints.Length; ++i)
            {
                versionCode += spawnPoints[i].CalcHashCode();
            }
        }

        if (routes != null)
        {
            for (int i = 0; i < routes.Length; ++i)
            {
                versionCode += routes[i].CalcHashCode();
            }
        }

        return versionCode;
    }

    /// <summary>
    /// Last FTaskLevel to run Awake; cleared in OnDestroy.
    /// </summary>
    static FTaskLevel mInstance;
    public static FTaskLevel Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Registers as the singleton and as the game manager's level right away, so lookups made
    /// before Start already find it. Then, in standalone PVE only, it collects spawn points and
    /// routes and derives levelVersion from them.
    /// </summary>
    protected void Awake()
    {
        mInstance = this;

        if (FGameManager.GetGameManagerSlow() != null)
        {
            FGameManager.GetGameManagerSlow().GameLevel = this;
        }

        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            spawnPoints = gameObject.GetComponentsInChildren<FSpawnPoint>();
            routes = gameObject.GetComponentsInChildren<FRoute>();
        }

        levelVersion = CalcTaskLevelVersion(spawnPoints, routes);
    }

    /// <summary>
    /// Clears the singleton and cached managers before the base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        mInstance = null;
        aircraftManager = null;
        orderManager = null;
        base.OnDestroy();
    }

	/// <summary>
	/// Order matters here. When the level was not entered normally, spawn items are generated and
	/// pools filled before the waves are initialized, so each Init sees the final spawnWaves array
	/// (possibly replaced by expedition data). startTime is taken after Init, and the ready
	/// notification and load-finished event fire last.
	/// </summary>
	protected override void Start()
	{
        base.Start();

        AttackPointIDs = gameObject.GetComponentsInChildren<FAttackPointID>();

        // Bypass path, as the log line says: generates waves for defaultLevelId, preloads pools
        // and marks the game started so Update spawns without waiting.
        if (!FGameManager.Instance.IsLoadTaskLevelNormal)
        {
            FDebug.Log("不是走正常流程进入游戏的，需要初始化自动出兵和兵池");
            AutoGenSpawnItems(defaultLevelId);
            InitSpawnPool();

            IsGameStart = true;
            IsWaitStartGame = false;
        }

        FGameManager.GetGameManagerSlow().GameLevel = this;
        orderManager = gameObject.GetComponentInChildren<FTacticalOrderManager>();
        aircraftManager = gameObject.GetComponentInChildren<FAircraftManager>();

        // Each wave gets this level and its array index.
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            spawnWaves[i].Init(this, i);                  
        }

        startTime = Time.time;
        randSpawnWaveTmpl = gameObject.GetComponent<FRandomSpawnWaveTempleate>();

        FTaskManager.NotifyLevelReady();
        InitFracturedChunkAndBarrel();
        ProcessBehaviorTreeConfuse();

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnTaskLevelLoadFinish, null);
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.IsTaskLevelLoadFinish = true;
        }
    }

    /// <summary>
    /// Spawns one unit of Empty_Unit_Res_ID at the origin and enables a random leading run of its
    /// BehaviorTree components. With 10 components, Random.Range(4, 10) yields 4 to 9, so trees
    /// 0..3 are always enabled and some of the rest follow. With 7 or fewer components only an
    /// error is logged.
    /// </summary>
    private void ProcessBehaviorTreeConfuse()
    {
        GameObject instObj = Spawn(
            Empty_Unit_Res_ID,
            Vector3.zero,
            Quaternion.identity,
            0,
            EPoolType.Unit);
            
        if (instObj != null)
        {
            BehaviorTree[] bts = instObj.GetComponents<BehaviorTree>();
            if (bts.Length > 7)
            {
                int iOpen = UnityEngine.Random.Range(4, bts.Length);
                for (int i = 0; i < iOpen; i++)
                {
                    bts[i].enabled = true;
                }
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("ProcessBehaviorTreeConfuse, bts {0} num <= 7", bts.Length));
            }
        }
        else
        {
            UnityEngine.Debug.LogError(string.Format("ProcessBehaviorTreeConfuse, Spawn {0} failed!", Empty_Unit_Res_ID));
        }
    }

    public bool AutoGenSpawnItems(int defaultLevelId = 0)
    {
        bool bOldLevelModel = true;
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            FTLSpawnWaveItem[] loadLevelSpawnWaves = FGameRoot.Instance.expeditionMgr.TryGetSpawnWaves(FGlobalMiscData.ProgressInfo.CurLevelID, levelVersion);
            if (loadLevelSpawnWaves != null)
            {
                bOldLevelModel = false;
                spawnWaves = loadLevelSpawnWaves;
            }
        }

        if (bOldLevelModel)
        {
            for (int i = 0; i < spawnWaves.Length; ++i)
            {
                // Only waves flagged isAutoGenSpawnWave are generated; the rest keep their
                // authored items.
                if (spawnWaves[i].isAutoGenSpawnWave)
                {
                    spawnWaves[i].PreAutoGenSpawnItems(false, defaultLevelId);
                    spawnWaves[i].PreAutoGenVehicleSpawnItems(false, defaultLevelId);
                }
            }

            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                // Level-wide super-soldier budget, spent across the eligible waves in random
                // order.
                int iChlgLevelSuperSoldierNum = FChallengeNewManager.Instance.GetLevelSuperSoldierNum();
                if (iChlgLevelSuperSoldierNum > 0)
                {
                    List<int> superSoldierSpawnIndexList = new List<int>();
                    for (int i = 0; i < spawnWaves.Length; ++i)
                    {
                        if (spawnWaves[i].isAutoGenSpawnWave
                            && spawnWaves[i].randomSpawnSuperSoldierNum > 0)
                        {
                            superSoldierSpawnIndexList.Add(i);
                        }
                    }

                    // 打乱顺序(使用 Fisher-Yates shuffle)
                    int iSSSILength = superSoldierSpawnIndexList.Count;
                    for (int i = 0; i < iSSSILength; ++i)
                    {
                        // Picks from the not-yet-placed tail i..n-1; Random.Range with ints
                        // excludes n, so every remaining position has an equal chance.
                        int iR = UnityEngine.Random.Range(0, iSSSILength - i) + i;
                        if (iR != i)
                        {
                            int iTemp = superSoldierSpawnIndexList[i];
                            superSoldierSpawnIndexList[i] = superSoldierSpawnIndexList[iR];
                            superSoldierSpawnIndexList[iR] = iTemp;
                        }
                    }

                    // Spends the budget wave by wave. Example: budget 5 and shuffled waves
                    // allowing 3 then 4. The first gets min(3,5)=3 and leaves 2; the second gets
                    // min(4,2)=2, the remainder becomes -2 and the loop stops.
                    for (int i = 0; i < superSoldierSpawnIndexList.Count; ++i)
                    {
                        int iWaveIndex = superSoldierSpawnIndexList[i];
                        int iRestChlgLevelSuperSoldierNum = iChlgLevelSuperSoldierNum - spawnWaves[iWaveIndex].randomSpawnSuperSoldierNum;
                        spawnWaves[iWaveIndex].AutoGenSuperSoldier(Mathf.Min(spawnWaves[iWaveIndex].randomSpawnSuperSoldierNum, iChlgLevelSuperSoldierNum));
                        if (iRestChlgLevelSuperSoldierNum <= 0)
                        {
                            break;
                        }
                        else
                        {
                            iChlgLevelSuperSoldierNum = iRestChlgLevelSuperSoldierNum;
                        }
                    }
                }
            }

			if (FGlobalMiscData.Instance.IsChallengeNewMode())
			{
                // 准备全局固定掉落表。将掉落道具自动插入全局随机参数中
                protocol.ChlgDropUnit dropUnit = FChallengeNewManager.Instance.GetLevelDropItems(
                    FChallengeNewManager.Instance.CurrentLevelIndex,
                    FChallengeNewManager.eDropItemsType.Level);
                // Null means this level has no fixed drops. Drops are placed only when all waves
                // together hold at least wCnt soldiers; otherwise none are assigned.
                if (dropUnit != null)
                {
                    int iAllSoldierNum = GetTotalSoldierNum();
                    if (iAllSoldierNum >= dropUnit.wCnt)
                    {
                        // Indexes are in the flat numbering of GetSpawnItemByIndex, 0 to total-1;
                        // the i-th index receives the i-th item and quality from the drop unit.
                        List<int> lIndexes = FTLSpawnWaveItem.GetRandomIndex(0, iAllSoldierNum - 1, dropUnit.wCnt);
                        for (int i = 0; i < lIndexes.Count; ++i)
                        {
                            FTLSpawnItem spawnItem = GetSpawnItemByIndex(lIndexes[i]);
                            if (spawnItem != null)
                            {
                                spawnItem.levelDropItem = dropUnit.astItem[i];
                                spawnItem.levelDropQuality = dropUnit.szQuality[i];
                            }
                        }
                    }
                }
			}

			// Random drops are not generated on award levels.
			if (FGlobalMiscData.Instance.IsChallengeNewMode() && !FChallengeNewManager.Instance.IsCurrentAwardLevel())
			{
				GenNewChlgRandomDrop();
			}

            // Fired synchronously, so listeners see the final waves before AutoGenSpawnItems
            // returns.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Level_Spawn_Waves, new LevelSpawnWaveEvent(
                    FGlobalMiscData.ProgressInfo.CurLevelID, levelVersion, spawnWaves));
		}
		return true;
	}

    // 随机产生模式下随机掉落道具
    private void GenNewChlgRandomDrop()
    {
        // Groups every non-boss spawn item by its soldier strength tag, while bosses are marked to
        // drop unconditionally and kept out of the draw. Items with a null wave, a null item or a
        // missing soldier record are logged and skipped. Tags other than min, excellent and chief
        // are grouped, but no roll can select them.
        Dictionary<tdrStruct.SoliderStrengthTag, List<FTLSpawnItem>> dicStrengTagSoldier = new Dictionary<tdrStruct.SoliderStrengthTag, List<FTLSpawnItem>>();

		int curLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
		// Without a drop config for the current level nothing is marked, not even bosses, because
		// this return comes before the grouping loop.
		tdrStruct.ResLevelDropItemCfg levelDropItemCfg = FTableMgr.Instance.levelDropItemCfg.FindRecord(curLevelID);
		if (levelDropItemCfg == null)
		{
			FFileLogger.LogError(string.Format("FTaskLevel::GenNewChlgRandomDrop\tgen drop props error! null == LevelDropItemCfg, curLevelID:{0}", curLevelID));
			return;
		}

        for (int i = 0, iLen = spawnWaves.Length; i < iLen; ++i)
        {
            FTLSpawnWaveItem waveItem = spawnWaves[i];
            if (waveItem == null)
            {
				FFileLogger.LogError(string.Format("FTaskLevel::GenNewChlgRandomDrop\tgen drop props error! null == waveItem, i:{0} curLevelID:{1}", i, curLevelID));
                continue;
            }

            for (int j = 0, iWaveSpwanItemLen = waveItem.spawnItems.Length; j < iWaveSpwanItemLen; ++j)
            {
                FTLSpawnItem spawnItem = waveItem.spawnItems[j];
                if (spawnItem == null)
                {
					FFileLogger.LogError(string.Format("FTaskLevel::GenNewChlgRandomDrop\tgen drop props error! null == spawnItem, n:{0} curLevelID:{1}", j, curLevelID));
                    continue;
                }

                tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(spawnItem.npcResId);
                if (soldierBase == null)
                {
					FFileLogger.LogError(string.Format("FTaskLevel::GenNewChlgRandomDrop\tgen drop props error! null == soldierBase, npcResId:{0} curLevelID:{1}", spawnItem.npcResId, curLevelID));
                    continue;
                }

                tdrStruct.SoliderStrengthTag eTag = (tdrStruct.SoliderStrengthTag)soldierBase.iStrengthTag;
                // 首领不参与随机掉落
                if (eTag == tdrStruct.SoliderStrengthTag.TAG_BOSS)
                {
                    spawnItem.IsDropProps = true;
                    continue;
                }

                List<FTLSpawnItem> itemList;
                if (!dicStrengTagSoldier.ContainsKey(eTag))
                {
                    itemList = new List<FTLSpawnItem>();
                    dicStrengTagSoldier.Add(eTag, itemList);
                }
                else
                {
                    itemList = dicStrengTagSoldier[eTag];
                }

                itemList.Add(spawnItem);
            }
        }

		// Zero drops ends here, after grouping, so bosses are still marked to drop.
		if (levelDropItemCfg.iDropCount == 0)
		{
			return;
		}

		// Remaining random drops; each successful draw marks one soldier and removes that entry
		// from its tag list, so the same entry is not drawn twice.
		int iCanDropCount = levelDropItemCfg.iDropCount;

		// Each pass adds up the weights of only the tags that still have soldiers. The running
		// sums act as upper bounds. Example: with min, excellent and chief weights of 60, 30 and
		// 10, the bounds are 60, 90 and 100, and the roll is in 0..99. 0-59 picks min,
		// 60-89 excellent, and 90-99 chief. A missing tag keeps its bound at -1, so no roll can
		// land on it.
		do 
		{
			int iSumWeight = 0;
			int iIdxMax = -1;
			int iIdxMin = -1;
			int iIdxBoss = -1;
            if (dicStrengTagSoldier.ContainsKey(tdrStruct.SoliderStrengthTag.TAG_MIN))
            {
                iSumWeight += levelDropItemCfg.iZaBingWeight;
				iIdxMax = iSumWeight;
            }

            if (dicStrengTagSoldier.ContainsKey(tdrStruct.SoliderStrengthTag.TAG_EXCELLENT))
            {
                iSumWeight += levelDropItemCfg.iJingYingWeight;
				iIdxMin = iSumWeight;
            }

            if (dicStrengTagSoldier.ContainsKey(tdrStruct.SoliderStrengthTag.TAG_CHIEF))
            {
                iSumWeight += levelDropItemCfg.iTouMuWeight;
				iIdxBoss = iSumWeight;
            }

            // TAG_BOSS is only a placeholder; if the roll matches no bound, dropItemList stays
            // null and the loop ends.
            tdrStruct.SoliderStrengthTag selectStrengTag = tdrStruct.SoliderStrengthTag.TAG_BOSS;
            List<FTLSpawnItem> dropItemList = null;
            // Range with int arguments excludes the upper bound, so the roll stays below
            // iSumWeight and every test uses <.
            int iRandomSum = UnityEngine.Random.Range(0, iSumWeight);
            if (iRandomSum < iIdxMax)
            {
                selectStrengTag = tdrStruct.SoliderStrengthTag.TAG_MIN;
				dropItemList = dicStrengTagSoldier[tdrStruct.SoliderStrengthTag.TAG_MIN];
            }
            else if (iRandomSum < iIdxMin)
            {
                selectStrengTag = tdrStruct.SoliderStrengthTag.TAG_EXCELLENT;
				dropItemList = dicStrengTagSoldier[tdrStruct.SoliderStrengthTag.TAG_EXCELLENT];
            }
            else if (iRandomSum < iIdxBoss)
            {
                selectStrengTag = tdrStruct.SoliderStrengthTag.TAG_CHIEF;
				dropItemList = dicStrengTagSoldier[tdrStruct.SoliderStrengthTag.TAG_CHIEF];
            }

			if (dropItemList != null)
			{
				iCanDropCount -= 1;
				int iSelectIdx = UnityEngine.Random.Range(0, dropItemList.Count);
                FTLSpawnItem spawnItem = dropItemList[iSelectIdx];
				spawnItem.IsDropProps = true;
				dropItemList.Remove(spawnItem);

				// Removing an emptied tag drops its weight from the next pass. Example: 3 drops
				// wanted but only two min soldiers. Both are marked, the dictionary empties, the
				// sum becomes 0, and the roll 0 is not below any -1 bound, so the loop breaks with
				// one drop unused.
				if (dropItemList.Count == 0)
				{
					dicStrengTagSoldier.Remove(selectStrengTag);
				}
			}
			else
			{
				break;
			}
		} while (iCanDropCount > 0);
	}

 	/// <summary>
 	/// Counts spawn items across all waves, which is the size of the flat index space used for
 	/// fixed challenge drops; vehicle crew are not included.
 	/// </summary>
 	private int GetTotalSoldierNum()
    {
        int iTotalSoldierNum = 0;
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            iTotalSoldierNum += spawnWaves[i].spawnItems.Length;
        }

        return iTotalSoldierNum;
    }

	/// <summary>
	/// Maps a flat index to a wave item by walking cumulative lengths. Example: waves with 3 and 2
	/// items give ranges 0-2 and 3-4, so index 4 falls in the second range and becomes item 1
	/// there. Indexes outside 0..total-1 return null.
	/// </summary>
	private FTLSpawnItem GetSpawnItemByIndex(int index)
    {
        int iSection1 = 0;
        int iSection2 = 0;

        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            iSection2 += spawnWaves[i].spawnItems.Length;
            if (index >= iSection1 && index < iSection2)
            {
                index -= iSection1;
                if (index < spawnWaves[i].spawnItems.Length)
                {
                    return spawnWaves[i].spawnItems[index];
                }
                else
                {
                    return spawnWaves[i].spawnItems[0];
                }
            }

            iSection1 = iSection2;
        }

        return null;
    }

    /// <summary>
    /// Loads the prefab, then either updates the preload count of an existing prefab pool or
    /// creates an unlimited, non-FIFO pool with that count. A null request, a missing asset or a
    /// non-GameObject asset is logged and leaves the pool unchanged.
    /// </summary>
    void AddToPool(SpawnPool spawnPool, FLoadReq loadReq, int num)
    {
        if (loadReq == null)
        {
            FDebug.LogError("FTaskLevel.AddToPool loadReq == null");
            return;
        }

        FResourceMgr.Instance.Load(loadReq, true);
        if (loadReq.asset == null)
        {
            FDebug.LogError("FTaskLevel.AddToPool loadReq.asset == null");
            return;
        }

        GameObject prefabObj = loadReq.asset as GameObject;
        if (prefabObj == null)
        {
            FDebug.LogError("FTaskLevel.AddToPool prefabObj == null");
            return;
        }

        PrefabPool _prefabPool = spawnPool.GetPrefabPool(prefabObj);
        if (_prefabPool != null)
        {
            // An existing pool keeps its other settings; only its preload amount is overwritten
            // with the new count, which can lower it.
            _prefabPool.preloadAmount = num;
            return;
        }

        _prefabPool = new PrefabPool(prefabObj.transform);
        if (_prefabPool == null)
        {
            return;
        }
        _prefabPool.preloadAmount = num;
        _prefabPool.limitInstances = false;
        _prefabPool.limitFIFO = false;
        // Registered in the pool's per-prefab option list as well as created.
        spawnPool._perPrefabPoolOptions.Add(_prefabPool);
        spawnPool.CreatePrefabPool(_prefabPool);
    }

    /// <summary>
    /// Accumulates a per-wave demand count for a prefab path; empty paths are ignored. A count of 0
    /// still creates the key, so that path gets pooled.
    /// </summary>
    void AddWavePrefabDict(string prefabPath, Dictionary<string, int> wavePrefab2Count, int addPrefabCount = 1)
    {
        if (prefabPath == string.Empty)
        {
            return;
        }

        if (!wavePrefab2Count.ContainsKey(prefabPath))
            wavePrefab2Count.Add(prefabPath, addPrefabCount);
        else
            wavePrefab2Count[prefabPath] += addPrefabCount;
    }

    /// <summary>
    /// Adds the soldier's body, skill, main-weapon and AI-event prefabs to the wave's demand.
    /// Bosses add 0 per use, so their prefabs are keyed but preloaded only at the +1 added by
    /// AddSoldierToPool. Non-positive IDs and missing records add nothing.
    /// </summary>
    void AddSoldierPrefabDict(int npcResId, Dictionary<string, int> wavePrefab2Count)
    {
        if (npcResId <= 0)
        {
            return;
        }

        tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId);
        if (soldierBase == null)
        {
            FDebug.LogWarning("FTaskLevel.AddWavePrefabDict soldierBase == null, npcResId=" + npcResId);
            return;
        }

        int iAddNum = soldierBase.iStrengthTag == (int)tdrStruct.SoliderStrengthTag.TAG_BOSS ? 0 : 1; // BOSS只有一个，不用担心内存

        // SoldierBase的prefab路径
        AddWavePrefabDict(FTableMgr.Instance.ResourcePathIDToString(soldierBase.iPrefabPathID), wavePrefab2Count, iAddNum);

        // skill对应Object路径
        for (int i = 0; i < soldierBase.astSkills.Length; i++)
        {
            tdrStruct.ResSkillBase skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(soldierBase.astSkills[i].iSkillID);
            if (skillBase == null)
                continue;

            // The new prefab path takes priority; the older one is used only when the new one is
            // empty.
            string newEmmiter = FTableMgr.BytesToString(ref skillBase.szPrefabPathNew);
            if (newEmmiter.Length > 0)
            {
                AddWavePrefabDict(newEmmiter, wavePrefab2Count, iAddNum);
            }
            else
            {
                string skillPrefab = FTableMgr.BytesToString(ref skillBase.szPrefabPath);
                if (skillPrefab.Length > 0)
                {
                    AddWavePrefabDict(skillPrefab, wavePrefab2Count, iAddNum);
                }
            }
        }

        // SoldierBase的MainWeapon的结果Prefab路径
        tdrStruct.ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(soldierBase.iMainWeaponResId);
        if (weaponType != null)
        {
            string MainWeapon = FTableMgr.BytesToString(ref weaponType.szPrefabTemplatePath);
            if (MainWeapon.Length > 0)
            {
                AddWavePrefabDict(MainWeapon, wavePrefab2Count, iAddNum);
            }
        }

        string aiEventPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iAIEventPrefabPathID);
        if (aiEventPath.Length > 0)
        {
            AddWavePrefabDict(aiEventPath, wavePrefab2Count, iAddNum);
        }
    }

    // 兵池添加
    void AddSoldierToPool(SpawnPool spawnPool)
    {
        // Demand is counted per wave, then merged by taking each prefab's largest single-wave
        // count, so the pool covers the busiest wave rather than the level total. Example: a
        // prefab used 3 times in one wave and 5 in another is preloaded 5+1=6 times.
        if (spawnPool == null)
            return;

        Dictionary<string, int> mergedWavePrefab2Count = new Dictionary<string, int>();

        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            Dictionary<string, int> wavePrefab2Count = new Dictionary<string, int>();

            FTLSpawnItem[] items = spawnWaves[i].spawnItems;
            if (items != null)
            {
                for (int j = 0; j < items.Length; ++j)
                {
                    AddSoldierPrefabDict(items[j].npcResId, wavePrefab2Count);
                }
            }
            // Vehicle crew count toward their wave only when that wave starts vehicles.
            if (spawnWaves[i].startVehicle && spawnWaves[i].vehicleSpawns != null)
            {
                for (int j = 0; j < spawnWaves[i].vehicleSpawns.Length; j++)
                {
                    if (spawnWaves[i].vehicleSpawns[j] == null)
                        continue;
                    if (spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems == null)
                        continue;

                    for (int k = 0; k < spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems.Length; k++)
                    {
                        int npcResId = spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems[k].npcResId;
                        AddSoldierPrefabDict(npcResId, wavePrefab2Count);
                    }
                }
            }

            // Merge by maximum, not by sum.
            foreach(var keyValue in wavePrefab2Count)
            {
                if (!mergedWavePrefab2Count.ContainsKey(keyValue.Key))
                {
                    mergedWavePrefab2Count.Add(keyValue.Key, keyValue.Value);
                }
                else if (mergedWavePrefab2Count[keyValue.Key] < keyValue.Value)
                {
                    mergedWavePrefab2Count[keyValue.Key] = keyValue.Value;
                }
            }
        }

        foreach(var keyValue in mergedWavePrefab2Count)
        {
            FLoadReq loadPrefab = FResourceMgr.CreateLoadReq(keyValue.Key);
            AddToPool(spawnPool, loadPrefab, keyValue.Value + 1); // 多一个以上，可以用来模拟死亡
        }
    }

    /// <summary>
    /// Counts vehicle prefabs per wave for waves with startVehicle, merges them by maximum as for
    /// soldiers, and preloads that count with no extra instance.
    /// </summary>
    void AddVehicleToPool(SpawnPool spawnPool)
    {
        if (spawnPool == null)
            return;

        Dictionary<string, int> mergedWavePrefab2Count = new Dictionary<string, int>();

        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            if (!spawnWaves[i].startVehicle)
                continue;

            Dictionary<string, int> wavePrefab2Count = new Dictionary<string, int>();

            for (int j = 0; j < spawnWaves[i].vehicleSpawns.Length; j++)
            {
                int vehicleResID = spawnWaves[i].vehicleSpawns[j].vehicleResID;
                if (vehicleResID <= 0)
                    continue;

                tdrStruct.ResVehicleBase vehicleBase = FTableMgr.Instance.vehicleBaseTable.FindRecord(vehicleResID);
                if (vehicleBase == null)
                    continue;

                AddWavePrefabDict(
                    FTableMgr.BytesToString(ref vehicleBase.szPrefabPath),
                    wavePrefab2Count);
            }

            foreach (var keyValue in wavePrefab2Count)
            {
                if (!mergedWavePrefab2Count.ContainsKey(keyValue.Key))
                {
                    mergedWavePrefab2Count.Add(keyValue.Key, keyValue.Value);
                }
                else if (mergedWavePrefab2Count[keyValue.Key] < keyValue.Value)
                {
                    mergedWavePrefab2Count[keyValue.Key] = keyValue.Value;
                }
            }
        }

        foreach(var keyValue in mergedWavePrefab2Count)
        {
            FLoadReq loadPrefab = FResourceMgr.CreateLoadReq(keyValue.Key);
            AddToPool(spawnPool, loadPrefab, keyValue.Value);
        }
    }

    /// <summary>
    /// Preloads one instance of each normal drop prefab, plus each special drop's model and UI
    /// effect prefab, from every record of the two tables; failed loads are logged by AddToPool.
    /// </summary>
    private void AddDropItemToPool(SpawnPool spawnPool)
    {
        // 加普通掉落（Unit相关的）
        for (int i = 0; i < FTableMgr.Instance.inGameDropItemMappingCfg.Count; i++)
        {
            var turmoilPrefabInfo = FTableMgr.Instance.inGameDropItemMappingCfg.GetRecord(i);
            if (turmoilPrefabInfo != null)
            {
                string TurmoilPrefabPath = FTableMgr.BytesToString(ref turmoilPrefabInfo.szPrefabPath);
                FLoadReq loadTurmoilPrefabInfo = FResourceMgr.CreateLoadReq(TurmoilPrefabPath);
                AddToPool(spawnPool, loadTurmoilPrefabInfo, 1);
            }
        }

        // 加特殊掉落（与修复工具绑定的UI相关特效）
        for (int i = 0; i < FTableMgr.Instance.specialDropItemResCfg.Count; i++)
        {
            var desc = FTableMgr.Instance.specialDropItemResCfg.GetRecord(i);
            if (desc != null)
            {
                FLoadReq modelPathLoadReq = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref desc.szModelPrefabPath));
                AddToPool(spawnPool, modelPathLoadReq, 1);

                FLoadReq uiPathLoadReq = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref desc.szUIEffectPrefabPath));
                AddToPool(spawnPool, uiPathLoadReq, 1);
            }
        }
    }

    /// <summary>
    /// Collects the seven main-weapon effect templates of each soldier and vehicle crew member,
    /// counting one use per soldier. It merges the counts by largest single-wave count and preloads
    /// that many into the effect pool.
    /// </summary>
    void AddEffectToPool(SpawnPool spawnPool)
    {
        if (spawnPool == null)
            return;

        Dictionary<string, int> mergedWavePrefab2Count = new Dictionary<string, int>();

        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            Dictionary<string, int> wavePrefab2Count = new Dictionary<string, int>();

            FTLSpawnItem[] items = spawnWaves[i].spawnItems;
            if (items != null)
            {
                for (int j = 0; j < items.Length; ++j)
                {
                    if (items[j].npcResId <= 0)
                    {
                        continue;
                    }

                    tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(items[j].npcResId);
                    if (soldierBase == null)
                    {
                        FDebug.LogWarning("FTaskLevel.AddSoldierToPool soldierBase == null, npcResId=" + items[j].npcResId);
                        continue;
                    }

                    tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(soldierBase.iMainWeaponResId);
                    if (resWeaponType == null)
                        continue;

                    // 射击特效  
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szShotEmitTemplatePath), wavePrefab2Count);
                    // 弹道（炮弹）特效
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szBulletTemplatePath), wavePrefab2Count);
                    // 弹壳特效
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szAmmoTemplatePath), wavePrefab2Count);
                    // 枪线特效
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szLaserTemplatePath), wavePrefab2Count);
                    // 枪线对准提示特效
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szLaserFlashTemplatePath), wavePrefab2Count);
                    // 子弹飞行特效
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.stBulletFlyTemplatePath.szBulletFlyTemplatePath1), wavePrefab2Count);
                    AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.stBulletFlyTemplatePath.szBulletFlyTemplatePath2), wavePrefab2Count);
                }
            }
            if (spawnWaves[i].startVehicle && spawnWaves[i].vehicleSpawns != null)
            {
                for (int j = 0; j < spawnWaves[i].vehicleSpawns.Length; j++)
                {
                    if (spawnWaves[i].vehicleSpawns[j] == null)
                        continue;
                    if (spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems == null)
                        continue;

                    for (int k = 0; k < spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems.Length; k++)
                    {
                        int npcResId = spawnWaves[i].vehicleSpawns[j].vehicleSpawnItems[k].npcResId;
                        if (npcResId <= 0)
                            continue;

                        tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId);
                        if (soldierBase == null)
                            continue;

                        tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(soldierBase.iMainWeaponResId);
                        if (resWeaponType == null)
                            continue;

                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szShotEmitTemplatePath), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szBulletTemplatePath), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szAmmoTemplatePath), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szLaserTemplatePath), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.szLaserFlashTemplatePath), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.stBulletFlyTemplatePath.szBulletFlyTemplatePath1), wavePrefab2Count);
                        AddWavePrefabDict(FTableMgr.BytesToString(ref resWeaponType.stWeaponEffect.stBulletFlyTemplatePath.szBulletFlyTemplatePath2), wavePrefab2Count);
                    }
                }
            }
            
            foreach(var keyValue in wavePrefab2Count)
            {
                if (!mergedWavePrefab2Count.ContainsKey(keyValue.Key))
                {
                    mergedWavePrefab2Count.Add(keyValue.Key, keyValue.Value);
                }
                else if (mergedWavePrefab2Count[keyValue.Key] < keyValue.Value)
                {
                    mergedWavePrefab2Count[keyValue.Key] = keyValue.Value;
                }
            }
        }

        foreach(var keyValue in mergedWavePrefab2Count)
        {
            FLoadReq loadPrefab = FResourceMgr.CreateLoadReq(keyValue.Key);
            AddToPool(spawnPool, loadPrefab, keyValue.Value);
        }
    }

    /// <summary>
    /// Hooked only in low-memory mode. Spawning an AI unit takes it off InstDespawnBotList,
    /// despawning adds it, and destroying removes it. Each despawn that leaves more than 4 entries
    /// fires TryFreeResource.
    /// </summary>
    private void OnUnitPoolChanged(SpawnPool.PoolChangedType poolChangedType, Transform inst)
    {
        switch (poolChangedType)
        {
            case SpawnPool.PoolChangedType.New:
                break;
            case SpawnPool.PoolChangedType.Spawn:
                FAIController spawnController = inst.gameObject.GetComponent<FAIController>();
                if (null != spawnController)
                {
                    if (InstDespawnBotList.Contains(inst))
                    {
                        InstDespawnBotList.Remove(inst);
                    }
                }
                break;
            case SpawnPool.PoolChangedType.Despawn:
                FAIController controller = inst.gameObject.GetComponent<FAIController>();
                if (null != controller)
                {
                    InstDespawnBotList.Add(inst);
                    // From the fifth despawned AI instance on, every further despawn fires the
                    // event again.
                    if (InstDespawnBotList.Count > 4)
                    {
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TryFreeResource, true);
                    }
                }
                break;
            case SpawnPool.PoolChangedType.Destroy:
                FAIController despawnController = inst.gameObject.GetComponent<FAIController>();
                if (null != despawnController)
                {
                    InstDespawnBotList.Remove(inst);
                }
                break;
			default:
				break;
        }
    }

    /// <summary>
    /// Pool setup: in low-memory mode the unit pool is not preloaded and only tracks despawned AI.
    /// Effects are always preloaded, and drop prefabs only in either challenge mode.
    /// </summary>
    public void InitSpawnPool()
    {
        // 开启低内存兵池优化后，无需预载
        bool bLowMemUnitPoolOption = FSystemSetting.IsLowMemory() && FGlobalMiscData.Instance.IsLowMemUnitPoolOptimize;

        // 给兵池加数量
        SpawnPool unitSpawnPool = FPoolUtils.GetPool(EPoolType.Unit);
        if (unitSpawnPool != null)
        {
            if (bLowMemUnitPoolOption)
            {
                unitSpawnPool.OnPoolChanged = OnUnitPoolChanged;
                FFileLogger.Log(string.Format("FTaskLevel::InitSpawnPool\tLowMemory, Not InitSpawnPool"));
            }
            else
            {
                AddSoldierToPool(unitSpawnPool); 
                AddVehicleToPool(unitSpawnPool);
            }
        }

        SpawnPool effectSpawnPool = FPoolUtils.GetPool(EPoolType.Effect);
        if (effectSpawnPool != null)
        {
            AddEffectToPool(effectSpawnPool);
        }

        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            SpawnPool defaultSpawnPool = FPoolUtils.GetPool(EPoolType.Default);
            if (defaultSpawnPool != null)
            {
                AddDropItemToPool(defaultSpawnPool);
            }
        }
    }

    /// <summary>
    /// Applies the current sublevel's bunker-health record to every FFracturedChunk and FBarrelPawn
    /// in the scene. Team 0 chunks get the player bunker HP, every other team gets the enemy value,
    /// and barrels get full health and damage. Missing table records are logged and nothing
    /// changes.
    /// </summary>
    void InitFracturedChunkAndBarrel()
    {
        int iSubLevelID = FSectionMgr.Instance.GetCurSublevel();
        tdrStruct.ResSubLevelDesc subLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(iSubLevelID);
        if (subLevelDesc == null)
        {
            FDebug.Log("ResBunkerHealth not exits, sublevelId= " + iSubLevelID);
            return;
        }

        tdrStruct.ResBunkerHealth desc = FTableMgr.Instance.bunkerHealthTable.FindRecord(subLevelDesc.iBunkerDrumLv);
        if (desc == null)
        {
            FDebug.Log("ResBunkerHealth not exits, bunkerLevel= " + subLevelDesc.iBunkerDrumLv);
            return;
        }

        FFracturedChunk[] fracturedChunks = GameObject.FindObjectsOfType<FFracturedChunk>();
        if (fracturedChunks != null)
        {
            for (int i = 0; i < fracturedChunks.Length; i++)
            {
                if (fracturedChunks[i].GetTeamNum() == 0)
                {
                    fracturedChunks[i].brokenNeedDamage = desc.iPlayerBunkerHP;
                }
                else
                {
                    fracturedChunks[i].brokenNeedDamage = desc.iEnemyBunkerHP;
                }
            }
        }

        FBarrelPawn[] Barrels = GameObject.FindObjectsOfType<FBarrelPawn>();
        if (Barrels != null)
        {
            for (int i = 0; i < Barrels.Length; i++)
            {
                Barrels[i].maxHealth = desc.iBarrelHP;
                Barrels[i].Health = Barrels[i].maxHealth;
                Barrels[i].damage = desc.iBarrelDemage;
            }
        }
    }

	/// <summary>
	/// Per-frame spawn driver. Replay, protobuf debug and team PVE return at once, as do
	/// waiting-to-start, paused and blocked new-challenge states. A running event-auto wave then
	/// takes the whole frame. Otherwise replenishment runs, followed by the wave queue and
	/// activation checks, or, once all waves are done, the game-over check unless tasks decide
	/// victory.
	/// </summary>
	void Update()
	{
        if (FGlobalMiscData.Instance.IsReplayMode())
        {
            return;
        }
        if (FTeamPVEBotMgr.USE_PROTOBUF_DEBUG)
        {
            return;
        }
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return;
        }

        // 如果离开目标进入下一个子目标需要停止出兵
        if (isWaitStartGame && !isGameStart)
        {
            return;
        }

        if (pauseToSpawn)
        {
            return;
        }
		if (FGlobalMiscData.Instance.IsChallengeNewMode() && !FChallengeNewManager.Instance.CanSpawnBotWaves)
		{
			return;
		}

        if (ProcessEventAutoQueue())
        {
            return;
        }

        if (replenishQueue.Count > 0)
        {
            ProcessReplenishQueue();    
        }
        // Also refreshes isAllWaveSpawnFinish, which CanGameOver reads.
        if (!CheckIsAllWavesFinished())
        {
            ProcessWaveQueue();
            CheckNeedActiveWaves();
        }
        else 
        {
            if (!FGlobalMiscData.UseTaskAsWinCond)
            {
                CanGameOver();
            }
        }
	}

    /// <summary>
    /// Only the head is examined. A null or not-yet-active head returns false and lets the rest of
    /// Update run; an active head spawns, is dequeued when finished, and returns true either way.
    /// </summary>
    private bool ProcessEventAutoQueue()
    {
        if (eventAutoQueue.Count > 0)
        {
            FTLSpawnWaveItem wave = eventAutoQueue.Peek();
            if (wave != null && wave.CheckActive(this))
            {
                wave.UpdateSpawn(this);
                if (wave.IsFinished)
                {
                    eventAutoQueue.Dequeue();
                }
                return true;   // 非空情况下block住主关脚本，待event-wave的出兵脚本跑完后恢复主关脚本。
            }
        }

        return false;
    }

    /// <summary>
    /// Drains the whole queue in one frame. If an item's wave has reached its replenish limit the
    /// loop stops; that dequeued item is not re-queued, and the rest wait for the next frame. Items
    /// with no wave are dropped silently.
    /// </summary>
    void ProcessReplenishQueue()
    {
        while (replenishQueue.Count > 0)
        {
            FTLSpawnItem spawnItem = replenishQueue.Dequeue();
            if (spawnItem != null && spawnItem.myWave != null)
            {
                if (spawnItem.myWave.CurWaveReplenishFinished())
                {
                    break;
                }

                // A failed spawn leaves the counters unchanged and the item is not re-queued.
                GameObject newSpawn = Spawn(spawnItem);
                if (newSpawn != null)
                {
                    spawnItem.RespawnCount++;
                    spawnItem.myWave.replenishCount++;
                    spawnItem.myWave.AddToAliveBots(newSpawn);
                    CheckAddReplenish(spawnItem, newSpawn);
                }
            }
        }
    }

    /// <summary>
    /// Re-arms respawn on a fresh spawn. It stops when the wave's positive maxReplenishCount is
    /// already reached. Otherwise, for an autoRespawn item with respawns left, it attaches or
    /// reuses an FTLRespawnTrigger pointing back to this level and item. maxRespawnCount 0 means no
    /// respawn.
    /// </summary>
    public void CheckAddReplenish(FTLSpawnItem spawnItem, GameObject newSpawn)
    {
        if (spawnItem != null && spawnItem.myWave != null)
        {
            if (spawnItem.myWave.maxReplenishCount > 0 &&
                spawnItem.myWave.replenishCount >= spawnItem.myWave.maxReplenishCount)
            {
                // maxReplenishCount of 0 or less means the wave has no replenish cap.
                return;
            }

            if (spawnItem.autoRespawn && spawnItem.maxRespawnCount > 0 && spawnItem.RespawnCount < spawnItem.maxRespawnCount)
            {
                FTLRespawnTrigger respawnTrigger = newSpawn.GetComponent<FTLRespawnTrigger>();
                if (respawnTrigger == null)
                {
                    respawnTrigger = newSpawn.AddComponent<FTLRespawnTrigger>();
                }

                if (respawnTrigger != null)
                {
                    respawnTrigger.myLevel = this;
                    respawnTrigger.mySpawnItem = spawnItem;
                    respawnTrigger.isTriggered = false;
                }
            }
        }
    }

    /// <summary>
    /// Queues an item only while RespawnCount is below maxRespawnCount; nothing prevents the same
    /// item from being queued more than once before it respawns.
    /// </summary>
    public void AddReplenishSpawnItem(FTLSpawnItem spawnItem)
    {
        if (spawnItem != null && spawnItem.RespawnCount < spawnItem.maxRespawnCount)
        {
            replenishQueue.Enqueue(spawnItem);
        }
    }

    /// <summary>
    /// Waits on the head wave until CheckActive passes; a head that never activates holds back
    /// every wave behind it.
    /// </summary>
    void ProcessWaveQueue()
    {
        if (waveQueue.Count > 0)
        {
            FTLSpawnWaveItem wave = waveQueue.Peek();
            if (wave.CheckActive(this))
            {
                wave.UpdateSpawn(this);
                if (wave.IsFinished)
                {
                    waveQueue.Dequeue();
                }
            }
        }
    }

    /// <summary>
    /// Auto waves are queued on the first check, and timer waves once their delay since startTime
    /// has passed; IsQueued stops repeats. Example: waveDelay 10 queues the wave on the first check
    /// more than 10 s after Start. Event and event-auto waves are queued only by OnInLevelEvent.
    /// </summary>
    void CheckNeedActiveWaves()
    {
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            switch (spawnWaves[i].activeType)
            {
                case SpawnWaveActiveType.SWAT_Auto:
                    if (!spawnWaves[i].IsQueued)
                    {
                        waveQueue.Enqueue(spawnWaves[i]);
                        spawnWaves[i].IsQueued = true;
                    }
                    break;
                case SpawnWaveActiveType.SWAT_Timer:
                    {
                        if (!spawnWaves[i].IsQueued && Time.time - startTime > spawnWaves[i].waveDelay)
                        {
                            waveQueue.Enqueue(spawnWaves[i]);
                            spawnWaves[i].IsQueued = true;
                        }
                    }
                    break;
                case SpawnWaveActiveType.SWAT_Event:
                    break;
                case SpawnWaveActiveType.SWAT_EventAuto:
                    break;
            }
        }
    }


    /// <summary>
    /// Handles each wave whose eventID matches. SWAT_Event waves are queued again on every event
    /// until RepeatCount reaches maxRepeatCount (0 or less means no limit), without checking
    /// IsQueued. SWAT_EventAuto waves are always queued to the blocking queue. The event is then
    /// passed on to the task manager.
    /// </summary>
    public override void OnInLevelEvent(InLevelEvent param)
    {
        base.OnInLevelEvent(param);

        if (param != null)
        {
            for (int i = 0; i < spawnWaves.Length; ++i)
            {
                if (spawnWaves[i].activeType == SpawnWaveActiveType.SWAT_Event &&
                    spawnWaves[i].eventID == param.eventID)
                {
                    // RepeatCount is compared but not changed here.
                    if (spawnWaves[i].maxRepeatCount <= 0 || spawnWaves[i].RepeatCount < spawnWaves[i].maxRepeatCount)
                    {
                        waveQueue.Enqueue(spawnWaves[i]);
                    }
                }

                if (spawnWaves[i].activeType == SpawnWaveActiveType.SWAT_EventAuto &&
                    spawnWaves[i].eventID == param.eventID)
                {
                    eventAutoQueue.Enqueue(spawnWaves[i]);
                }
            }

            FTaskManager.NotifyLevelEvent(new FTaskTargetEventId()
            {
                eventId = param.eventID
            });
        }
    }

    /// <summary>
    /// Finished means no queue holds work, every auto, timer and event-auto wave is finished, and
    /// so is every event wave marked isCheckFinish. Event waves without isCheckFinish never block
    /// the cached isAllWaveSpawnFinish. Once a previous call has found everything finished, any
    /// such wave forces the return value to false while the cache stays true.
    /// </summary>
    protected bool CheckIsAllWavesFinished()
    {
        bool isAllFinished = true;
        bool hasEventWave = false;

        if (isAllWaveSpawnFinish)
        {
            for (int i = 0; i < spawnWaves.Length; i++)
            {
                if (spawnWaves[i].activeType == SpawnWaveActiveType.SWAT_Event && !spawnWaves[i].isCheckFinish)
                {
                    hasEventWave = true;
                }
            }
        }

        if (waveQueue.Count > 0 || replenishQueue.Count > 0 || eventAutoQueue.Count > 0)
        {
            // Pending work in any queue means not finished, and the wave loop below is skipped.
            isAllFinished = false;
        }

        // The loop stops at the first unfinished wave.
        for (int i = 0; i < spawnWaves.Length && isAllFinished; ++i)
        {
            switch (spawnWaves[i].activeType)
            {
                case SpawnWaveActiveType.SWAT_Auto:
                    if (!spawnWaves[i].IsFinished)
                    {
                        isAllFinished = false;
                    }
                    break;
                case SpawnWaveActiveType.SWAT_Timer:
                    if (!spawnWaves[i].IsFinished)
                    {
                        isAllFinished = false;
                    }
                    break;
                case SpawnWaveActiveType.SWAT_Event:
                    if (spawnWaves[i].isCheckFinish && !spawnWaves[i].IsFinished)
                    {
                        isAllFinished = false;
                    }
                    break;
                case SpawnWaveActiveType.SWAT_EventAuto:
                    // 自动触发的类型出兵(专家模式)
                    if (!spawnWaves[i].IsFinished)
                    {
                        isAllFinished = false;
                    }
					break;
			    default:
				    break;
            }
        }

        isAllWaveSpawnFinish = isAllFinished;

        // hasEventWave comes from the previous call's cache, so the first call that finds
        // everything finished still returns true.
        return hasEventWave ? false : isAllWaveSpawnFinish;
    }

    /// <summary>
    /// Uses the cached result; always false while another sublevel follows.
    /// </summary>
    public override bool IsFinishSpawn()
    {
        return HasNextSubLevel ? false : isAllWaveSpawnFinish;
    }

    /// <summary>
    /// Spawns a soldier from its table record at a given pose and pool. A level of 0 or below makes
    /// the pawn adaptive: level is set to 0 and SetResId is told to adapt to the player pawn's
    /// level; a positive level is used as given. The AI gets its configured AI record, or record 0,
    /// and an AI event manager is attached under it when configured. Returns null for a
    /// non-positive ID, a missing record or a failed pool spawn.
    /// </summary>
    public static GameObject Spawn(int npcResId, Vector3 position, Quaternion rotation, int pawnType, EPoolType pool, int level = 0)
    {
        if (npcResId > 0)
        {
            tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId);
            if (soldierBase != null)
            {
                string prefabPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iPrefabPathID);
                GameObject childObj = FPoolUtils.Spawn(prefabPath, position, rotation, pool);
                if (childObj != null)
                {
                    FPawn pawn = childObj.GetComponentInChildren<FPawn>();
                    if (pawn != null)
                    {
                        pawn.teamNum = soldierBase.iTeamNum;
                        pawn.pawnType = (EPawnType)pawnType;
                        pawn.iDropItemTableId = soldierBase.iDropItemTableID;
                        bool bAdapt = level <= 0;
                        pawn.level = bAdapt ? 0 : level;
                        pawn.SetResId(npcResId, FPlayerController.Instance.MyPawn.level, bAdapt);
                        pawn.SpawnCallback();
                    }

                    FAIController aiController = childObj.GetComponentInChildren<FAIController>();
                    if (aiController != null)
                    {
                        aiController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(soldierBase.iAIID);

                        if (aiController.aiConfig == null)
                        {
                            aiController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(0);
                        }

                        aiController.Init();

                        string aiEventPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iAIEventPrefabPathID);
                        if (aiEventPath.Length > 0)
                        {
                            GameObject aiEventGO = FPoolUtils.Spawn(aiEventPath, EPoolType.Unit);
                            if (aiEventGO != null)
                            {
                                fkAIEventManager aiMgr = aiEventGO.GetComponent<fkAIEventManager>();
                                aiController.AIEventManager = aiMgr;
                                if (aiMgr != null)
                                {
                                    aiEventGO.transform.parent = aiController.transform;
                                    aiMgr.OwnerAIController = aiController;
                                    aiMgr.Initialize();
                                }
                            }
                        }
                    }

                    childObj.SetActive(true);

                    // The object is activated before OnSpawn is sent, because Unity does not
                    // deliver SendMessage to inactive objects; receivers are optional.
                    childObj.SendMessage("OnSpawn", childObj, SendMessageOptions.DontRequireReceiver);

                    return childObj;
                }
            }
            else
            {
                FDebug.LogError("Spawn::bot的prefab配置为空，请检查配置！");
            }
        }

        return null;
    }

    /// <summary>
    /// Spawns one wave item at its spawnPos with full setup. A soldier record whose stored checksum
    /// disagrees with the recomputed one shows an error popup with a quit callback and spawns
    /// nothing. Boss tags lock the player and bosses show the HUD warning, both before the spawnPos
    /// null check. The pawn gets team, drop and flag data and a mode-adjusted level. The AI is
    /// configured, optionally settled in place for stayInVechicle, and given a path or idle ability
    /// if it is a network controller.
    /// </summary>
    public static GameObject Spawn(FTLSpawnItem spawnItem)
    {
        if (spawnItem != null && spawnItem.npcResId > 0)
        {
            tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(spawnItem.npcResId);
            if (soldierBase != null)
            {
                if (soldierBase.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResSoldierBase(soldierBase))
                {
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342),
                        POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
                    return null;
                }


                // 召唤类型标签
                switch (soldierBase.iTag)
                {
                    case (int) BOSS_UNIT_TAG_TYEN.BUTT_HighDamage:
                        FPlayerController.Instance.SetIsLockedByHighDamage();
                        break;
                    case (int) BOSS_UNIT_TAG_TYEN.BUTT_HighDamageByDelay:
                        FPlayerController.Instance.SetIsLockedByHighDamageByDelay();
                        break;
                }

                // Boss出场提示
                if (soldierBase.iStrengthTag == (int)tdrStruct.SoliderStrengthTag.TAG_BOSS)
                {
                    FPlayerController.Instance.MyHUD.countDown.ShowBossComming();
                }

                string prefabPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iPrefabPathID);

				GameObject spawnPosGame = spawnItem.spawnPos;
				if(spawnPosGame == null)
				{
					return null;
				}

				GameObject childObj = FPoolUtils.Spawn(prefabPath,
					spawnPosGame.transform.position,
					spawnPosGame.transform.rotation,
					EPoolType.Unit);


                if (childObj != null)
                {
                    // 战车的底盘也挂有Pawn逻辑的脚本
                    // 所以这里找 FPawn 必须跳过这些，不然会出现一个士兵有多个名字的情况
                    FPawn[] pawns = childObj.GetComponentsInChildren<FPawn>();
                    FPawn pawn = null;
                    // Takes the first FPawn that is not an FBarrelPawn; if every one found is an
                    // FBarrelPawn, the last one stays selected.
                    for (int i = 0; i < pawns.Length; ++i)
                    {
                        pawn = pawns[i];
                        if (pawn is FBarrelPawn)
                            continue;

                        break;
                    }
                    if (pawn != null)
                    {
                        pawn.teamNum = soldierBase.iTeamNum;
                        pawn.pawnType = spawnItem.pawnType;
                        pawn.iDropItemTableId = soldierBase.iDropItemTableID;
                        pawn.levelDropItem = spawnItem.levelDropItem;
                        pawn.levelDropQuality = spawnItem.levelDropQuality;
                        pawn.CanDropProp = spawnItem.IsDropProps;
                        // Mode levels: challenge adds the base grade of record curLevelIdx+1,
                        // expedition replaces incLevel with its own base grade, and new challenge
                        // adds its base grade. Example: incLevel 2 with a challenge base grade of
                        // 10 gives level 12, while in expedition the level is that mode's grade
                        // alone.
                        int iLevel = spawnItem.incLevel;
						if (FChallengeManager.IsChlging)
						{
							tdrStruct.ResChlgLevelDesc desc = FTableMgr.Instance.chlgLevel.FindRecord(FChallengeManager.curLevelIdx + 1);
							if (desc != null)
							{
								iLevel += desc.iLevelBaseGrade;
							}
						}
						else if (FGlobalMiscData.Instance.IsExpeditionMode())
                        {
                            iLevel = FGameRoot.Instance.expeditionMgr.GetLevelBaseGrade();
                        }
                        else if (FGlobalMiscData.Instance.IsChallengeNewMode())
                        {
                            iLevel += FChallengeNewManager.Instance.GetLevelBaseGrade();
                        }
                        
                        pawn.level = iLevel;
                        pawn.SetResId(spawnItem.npcResId, FPlayerController.Instance.MyPawn.level, true);
                        pawn.UnitType = spawnItem.type;
                        // Ability bits come from the main weapon and the type of the first listed
                        // skill, so astSkills must hold at least one entry here.
                        int flags = 0;
                        int weaponId = soldierBase.iMainWeaponResId;
                        int skillId = soldierBase.astSkills[0].iSkillType;
                        if (FTacticalHelper.CanAssault(weaponId, skillId))
                        {
                            flags |= FUnitFlag.AssaultFlag;
                        }

                        if (FTacticalHelper.CanCure(weaponId, skillId))
                        {
                            flags |= FUnitFlag.CureFlag;
                        }

                        if (FTacticalHelper.CanFireControl(weaponId, skillId))
                        {
                            flags |= FUnitFlag.FiretmgFlag;
                        }

                        if (FTacticalHelper.CanThrowGrenade(weaponId, skillId))
                        {
                            flags |= FUnitFlag.ThrowGrenadeFlag;
                        }

                        if (FTacticalHelper.CanLaunchRocket(weaponId, skillId))
                        {
                            flags |= FUnitFlag.LaunchRocketFlag;
                        }

                        pawn.pawnFlag = flags;
                        pawn.TagID = spawnItem.userTag;
                        pawn.SpawnCallback();
                    }

                    FAIController aiController = childObj.GetComponentInChildren<FAIController>();
                    if (aiController != null)
                    {
                        aiController.spawnPos = spawnPosGame;
                        aiController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(soldierBase.iAIID);

                        if (aiController.aiConfig == null)
                        {
                            aiController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(0);
                        }

                        aiController.Init();

                        // Unlike the other Spawn overload, the AI event prefab is looked up only
                        // for a positive path ID.
                        if (soldierBase.iAIEventPrefabPathID > 0)
                        {
                            string aiEventPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iAIEventPrefabPathID);
                            if (aiEventPath.Length > 0)
                            {
                                GameObject aiEventGO = FPoolUtils.Spawn(aiEventPath, EPoolType.Unit);
                                if (aiEventGO != null)
                                {
                                    fkAIEventManager aiMgr = aiEventGO.GetComponent<fkAIEventManager>();
                                    aiController.AIEventManager = aiMgr;
                                    if (aiMgr != null)
                                    {
                                        aiEventGO.transform.parent = aiController.transform;
                                        aiMgr.OwnerAIController = aiController;
                                        aiMgr.Initialize();
                                    }
                                }
                            }
                        }

                        // Skips the spawn animation and runs the bunker-occupy and move start/end
                        // callbacks on spawnPos, so the unit begins as already settled there.
                        if (spawnItem.stayInVechicle)
                        {
                            aiController.ForceDisableSpawnAnim();
                            aiController.OnWillOccupyBunker(spawnItem.spawnPos);
                            aiController.OnMoveStart(spawnItem.spawnPos);
                            aiController.OnMoveEnd(spawnItem.spawnPos);
                        }
                    }

                    childObj.SetActive(true);
                    childObj.SendMessage("OnSpawn", childObj, SendMessageOptions.DontRequireReceiver);
                    // Goes through the game manager's current level rather than this instance,
                    // because this method is static.
                    FGameManager.GetGameManagerSlow().GameLevel.TriggleEvent_OnUnitSpawn(childObj);

                    // A network controller gets an initial ability. It follows the spawn point's
                    // path once at the controller's move speed with no time limit, attack-moving
                    // for FNetController_AttackMoveSolider; if the spawn point has no path, it
                    // idles.
                    if (aiController is FNetController)
                    {
                        FNetController ctrl = aiController as FNetController;

						if(spawnPosGame == null)
						{
							return childObj; 
						}

							FSpawnPoint spawnPoint = spawnPosGame.GetComponent<FSpawnPoint>();
						if (spawnPoint != null && spawnPoint.path != null)
                        {
                            FMovePathParam param = new FMovePathParam();
                            param.type = FNetController.EAbilityType.MovePath;
                            param.moveSpeed = aiController.GetMoveSpeed();
                            param.path = spawnPoint.path.GetPathPositions();
                            param.timeLimit = -1;
                            param.isLoop = false;
							param.isAttackMove = ctrl is FNetController_AttackMoveSolider;
							ctrl.PushAbility(param);
                        }
                        else
                        {
                            FAbilityParam param = new FAbilityParam();
                            param.type = FNetController.EAbilityType.Idle;
                            ctrl.PushAbility(param);
                        }

                        
                    }
                }

                return childObj;
            }
            else
            {
                FDebug.LogError("bot的prefab配置为空，请检查配置！npcResId:" + spawnItem.npcResId);
            }
        }

        return null;
    }

    /// <summary>
    /// Spawns a vehicle at the route start, or at the origin facing +Z when there is no route. A
    /// prefab missing FVehicleController or FVehicle is despawned and null is returned. The vehicle
    /// joins FVehicle.VehicleList, gets its level by the same mode rules as soldiers, and is bound
    /// to the route. Returns the FVehicle's GameObject, which may be a child of the spawned root.
    /// </summary>
    public static GameObject SpawnVehicle(int resId, FRoute route,int incLevel,bool isRandomSpawn)
    {
        GameObject Veh = null;
        if (resId > 0)
        {
            tdrStruct.ResVehicleBase vehicleBase = FTableMgr.Instance.vehicleBaseTable.FindRecord(resId);
            if (vehicleBase != null)
            {
                string prefabPath = FTableMgr.BytesToString(ref vehicleBase.szPrefabPath);
                Vector3 sp = Vector3.zero;
                Quaternion sr = Quaternion.LookRotation(Vector3.forward);
                if (route != null)
                {
                    sp = route.GetStartPosition();
                    sr = route.GetStartRotation();
                }
                Veh = FPoolUtils.Spawn(prefabPath, sp, sr, EPoolType.Unit);
                if (Veh != null)
                {
                    FVehicleController controller = Veh.GetComponentInChildren<FVehicleController>();
                    FVehicle pawn = Veh.GetComponentInChildren<FVehicle>();
                    if (controller == null || pawn == null)
                    {
                        FFileLogger.LogError("载具配置有误，没有找到载具的Controller组件！");
                        FPoolUtils.Despawn(Veh, EPoolType.Unit);
                        return null;
                    }
                    FVehicle.VehicleList.Add(pawn);
                    int iLevel = incLevel;
					if (FChallengeManager.IsChlging)
					{
						tdrStruct.ResChlgLevelDesc desc = FTableMgr.Instance.chlgLevel.FindRecord(FChallengeManager.curLevelIdx + 1);
						if (desc != null)
						{
							iLevel += desc.iLevelBaseGrade;
						}
					}
					else if (FGlobalMiscData.Instance.IsExpeditionMode())
                    {
                        iLevel = FGameRoot.Instance.expeditionMgr.GetLevelBaseGrade();
                    }
                    else if (FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        iLevel += FChallengeNewManager.Instance.GetLevelBaseGrade();
                    }
                    pawn.level = iLevel;
                    pawn.isRandomSpawn = isRandomSpawn;
                    pawn.SetResId(resId, FPlayerController.Instance.MyPawn.level);
                    if (route != null)
                    {
                        controller.SetCurrentRoute(route);
                        controller.TranslateToRouteStartPos();
                        pawn.useSeatType = route.useSeatType;//初始化座位会基于道具表，所以这里要立刻初始化。不能等到开局动画完成。
                    }
                    Veh = pawn.gameObject;
                }
            }
        }
        return Veh;
    }

    /// <summary>
    /// Combines the six ability checks for a weapon and skill into FUnitFlag bits; a unit that can
    /// assault and cure, for example, gets AssaultFlag | CureFlag.
    /// </summary>
    private static int GetSkillFlag(int weaponId, int skillId)
    {
        int flags = 0;
        if (FTacticalHelper.CanAssault(weaponId, skillId))
        {
            flags |= FUnitFlag.AssaultFlag;
        }

        if (FTacticalHelper.CanCure(weaponId, skillId))
        {
            flags |= FUnitFlag.CureFlag;
        }

        if (FTacticalHelper.CanFireControl(weaponId, skillId))
        {
            flags |= FUnitFlag.FiretmgFlag;
        }

        if (FTacticalHelper.CanThrowGrenade(weaponId, skillId))
        {
            flags |= FUnitFlag.ThrowGrenadeFlag;
        }

        if (FTacticalHelper.CanLaunchRocket(weaponId, skillId))
        {
            flags |= FUnitFlag.LaunchRocketFlag;
        }
        if (FTacticalHelper.CanThrowGrenadePoison(weaponId, skillId))
        {
            flags |= FUnitFlag.ThrowGrenadePoisonFlag;
        }

        return flags;
    }

    /// <summary>
    /// Lets the tactical order manager track the new unit after the base handling.
    /// </summary>
    public override void TriggleEvent_OnUnitSpawn(GameObject newSpawn)
    {
        base.TriggleEvent_OnUnitSpawn(newSpawn);

        if (orderManager != null)
        {
            orderManager.OnUnitSpawn(newSpawn);
        }

    }

    /// <summary>
    /// Arms the one-shot all-dead reaction checked at the end of OnAIDied; a second call before it
    /// fires overwrites the stored settings.
    /// </summary>
    public void StartAllDiedChecker(int eventID, bool notifyShowStageResult, bool notifyShowAwardTime, bool notifyPlayerMove,  float notifyPlayerMoveDeleyTime)
    {
        isCheckAllDied = true;
        eventIDOnAllDied = eventID;
        notifyShowStageResultOnAllDied = notifyShowStageResult;
        notifyShowAwardTimeOnAllDied = notifyShowAwardTime;
        notifyPlayerMoveOnAllDied = notifyPlayerMove;
        notifyPlayerMoveOnAllDiedDeleyTime = notifyPlayerMoveDeleyTime;
    }

    /// <summary>
    /// Runs in order: team PVE bot manager, base handling, order manager, then the owning wave.
    /// Only the first wave that claims the death is considered. If that wave has finished spawning,
    /// has no live bots and vehicles are cleared, its configured event, award time, stage pass and
    /// delayed move hint run. The level-wide checker then fires once when TotalAliveBots is 0,
    /// listeners get a UnitDeadEventArgs, and the lock-spawn timer resets.
    /// </summary>
    public override void OnAIDied(GameObject died)
    {
        // 组队pve 玩家用的兵性
        if (FGameManager.Instance.TeamPVEBotMgr != null)
        {
            FController controller = died.GetComponent<FController>();
            if (controller != null && controller.MyPawn != null)
            {
                FGameManager.Instance.TeamPVEBotMgr.OnUnitDied(controller.MyPawn);
            }
        }

        base.OnAIDied(died);

        if (orderManager != null)
        {
            orderManager.OnUnitDie(died);
        }

        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            if (spawnWaves[i].OnPawnDied(died))
            {
                // IsFinished alone is not enough: the wave's live count must be zero and all
                // vehicles cleared, so these reactions run on the death that empties the wave.
                if (spawnWaves[i].IsFinished && spawnWaves[i].GetAliveBotCount() <= 0 && IsVehiclesCleared())
                {
                    if (spawnWaves[i].eventIDOnWaveAllDied > 0)
                    {
                        SendInLevelEvent(spawnWaves[i].eventIDOnWaveAllDied, 0);
                    }
                    if (spawnWaves[i].notifyShowAwardTimeOnWaveAllDied)
                    {
                        ShowAwardTime(2.5f);
                    }
                    if (spawnWaves[i].notifyShowStageResultOnWaveAllDied)
                    {
                        ProceedToNextStage(null, ELevelType.Pass);
                    }
                    if (spawnWaves[i].notifyPlayerMoveOnWaveAllDied)
                    {
                        Invoke("DeleyNotifyPlayerMove", spawnWaves[i].notifyPlayerMoveOnWaveAllDiedDeleyTime);
                    }
                }
                break;
            }
        }

        // Cleared after running, so later deaths do nothing here until StartAllDiedChecker is
        // called again.
        if (isCheckAllDied && TotalAliveBots == 0)
        {
            if (eventIDOnAllDied > 0)
            {
                SendInLevelEvent(eventIDOnAllDied, 0);
            }

            if (notifyShowStageResultOnAllDied)
            {
                ProceedToNextStage();
            }

            if (notifyShowAwardTimeOnAllDied)
            {
                ShowAwardTime(2.5f);
            }

            if (notifyPlayerMoveOnAllDied)
            {
                Invoke("DeleyNotifyPlayerMove", notifyPlayerMoveOnAllDiedDeleyTime);
            }
            isCheckAllDied = false;
        }

        UnitDeadEventArgs eventArgs = new UnitDeadEventArgs();
        eventArgs.sender = this.gameObject;
        eventArgs.deadUnit = died;
        for (int i = 0, iLen = eventListeners.Count; i < iLen; ++i)
        {
            ILevelEventListener listener = eventListeners[i];
            listener.OnUnitDead(this.gameObject, eventArgs);
        }

        ResetCheckLockSpawnTimer();
    }


    /// <summary>
    /// Vehicles go through the vehicle-specific base handling and then the full AI death path, so
    /// waves and listeners see them too.
    /// </summary>
    public override void OnVehicleDied(GameObject died)
    {
        base.OnVehicleDied(died);
        OnAIDied(died);
    }

    /// <summary>
    /// Delegates to each wave and leaves the queues as they are.
    /// </summary>
    public void KillAll()
    {
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            spawnWaves[i].KillAll();
        }
    }

    /// <summary>
    /// Also empties all three queues so nothing respawns or resumes afterwards; IsQueued flags stay
    /// set, so auto and timer waves are not queued again.
    /// </summary>
    public void KillAllAndClearSpawnQuene()
    {
        KillAll();
        waveQueue.Clear();
        replenishQueue.Clear();
        eventAutoQueue.Clear();
    }

    /// <summary>
    /// FindAll returns a new list, so units disappearing do not change the list being looped over.
    /// </summary>
    public void KillSpecailTagUnits(int tagId)
    {
        List<FBotPawn> BotList = FBotPawn.BotList.FindAll(delegate(FBotPawn element)
        {
            return element.TagID == tagId;
        });
        for (int i = 0; i < BotList.Count; i++)
        {
            BotList[i].Disappear(true, EPoolType.Unit);
        }
    }

    /// <summary>
    /// Called when a wave begins spawning. It records the wave's index in spawnWaves (-1 if
    /// absent), snapshots TotalAliveBots and resets realSpawnCount; OnWaveSpawnEnded reports these
    /// three values. It then fires HUD and compass events, plus a sublevel-start tip for WaveIndex
    /// 0. Finally it randomizes the wave's group items, sends the start event, schedules the move
    /// hint and informs listeners.
    /// </summary>
    public void OnWaveSpawnStated(FTLSpawnWaveItem wave)
    {
        int currentWaveIndex = -1;
        for (int i = 0; i < spawnWaves.Length; i++)
        {
            if (spawnWaves[i] == wave)
            {
                currentWaveIndex = i;
                break;
            }
        }

        wave.currentWaveIndex = currentWaveIndex;
        wave.allAliveBotCount = TotalAliveBots;
        wave.realSpawnCount = 0;

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TriggleActionNotifyHUDLevelChanged,
            new FLevelTipsTriggerBySpawnWaveBegin(){Wave = wave.WaveIndex});
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CompassLevelChange);
        if (wave.WaveIndex == 0)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TriggleActionNotifyHUDLevelChanged,
                new FLevelTipsTriggerBySubLevelStart());
        }

        wave.RandomSpawnGroupItem(this, randSpawnWaveTmpl);

        if (wave.eventIDOnWaveStart > 0)
        {
            SendInLevelEvent(wave.eventIDOnWaveStart);
        }

        if (wave.notifyPlayerMoveOnWaveStart)
        {
            Invoke("DeleyNotifyPlayerMove", wave.notifyPlayerMoveOnWaveStartDeleyTime);
        }

        StartSpawnWaveEventArgs eventArgs = new StartSpawnWaveEventArgs();
        eventArgs.sender = this.gameObject;
        for (int i = 0, iLen = eventListeners.Count; i < iLen; ++i)
        {
            ILevelEventListener listener = eventListeners[i];
            listener.OnStartSpawnWave(this.gameObject, eventArgs);
        }
    }

    /// <summary>
    /// Reports the start-time snapshot and the spawn count through the player's action sender when
    /// one exists. It then fires the finish event, schedules the move hint and informs listeners.
    /// </summary>
    public void OnWaveSpawnEnded(FTLSpawnWaveItem wave)
    {
        var controller = FPlayerController.Instance;
        if (controller != null && controller.actionSender != null)
            controller.actionSender.SendWaveBotsInfoReq((int)wave.allAliveBotCount, (int)wave.currentWaveIndex, (int)wave.realSpawnCount);

        if (wave.eventIDOnWaveFinish > 0)
        {
            SendInLevelEvent(wave.eventIDOnWaveFinish);
        }

        if (wave.notifyPlayerMoveOnWaveFinish)
        {
            Invoke("DeleyNotifyPlayerMove", wave.notifyPlayerMoveOnWaveFinishDeleyTime);
        }

        EndSpawnWaveEventArgs eventArgs = new EndSpawnWaveEventArgs();
        eventArgs.sender = this.gameObject;
        for (int i = 0, iLen = eventListeners.Count; i < iLen; ++i)
        {
            ILevelEventListener listener = eventListeners[i];
            listener.OnEndSpawnWave(this.gameObject, eventArgs);
        }
    }

    /// <summary>
    /// Target of Invoke calls that name it as a string, so renaming it breaks those calls.
    /// </summary>
    void DeleyNotifyPlayerMove()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TriggleActionNotifyPlayerMoveing);
    }

    /// <summary>
    /// Always resets the lock-spawn timer. While a tutorial is processing it returns false.
    /// Otherwise it returns true whenever the cached all-finished flag is set and no bots are
    /// alive, calling EndGame(true) only the first time.
    /// </summary>
    public bool CanGameOver()
    {
        ResetCheckLockSpawnTimer();
        if(FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING)
        {
            return false; 
        }
        else
        {
            if (isAllWaveSpawnFinish && TotalAliveBots == 0)
            {
                if (!bIsGameOver)
                {
                    bIsGameOver = true;
                    FGameManager.GetGameManagerSlow().EndGame(true);
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Forwards player events to every wave without calling the base implementation.
    /// </summary>
    public override void OnPlayerEvent(GameObject player, EPlayerEvent evtType)
    {
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            spawnWaves[i].OnPlayerEvent(player,evtType);
        }
        
    }

    // 通过prefab名字来寻找关卡ID
    public int GetSubLevelIdByPrefabName(string prefabName)
    {
        // Returns the ID of the first sublevel record whose prefab path contains prefabName,
        // scanning in table order; with no match it falls back to the first record's ID.
        RecordTable<tdrStruct.ResSubLevelDesc> subLevelDescTable = FTableMgr.Instance.subLevelDescTable;

        tdrStruct.ResSubLevelDesc desc = null;
        string path = string.Empty;
        for (int i = 0; i < subLevelDescTable.Count; ++i)
        {
            desc = subLevelDescTable.GetRecord(i);
            path = FTableMgr.BytesToString(ref desc.szPrefabPath);
            if (path.IndexOf(prefabName) >= 0)
            {
                return desc.iID;
            }
        }

        return subLevelDescTable.GetRecord(0).iID;
    }

    //--------------------------------------
    // 切换到下个关卡

    public override void ProceedToNextStage(FRoute entryRoute = null, ELevelType stageType=ELevelType.Pass)
    {
        // Does nothing in new-challenge mode. Otherwise it pauses spawning, saves the challenge
        // result, hides the player UI, stops the multi-kill display and shows the stage result for
        // 2.5 s outside team PVE. It also stores the entry route and advances currentStage. The
        // player moves 1 s later in ProceedToNextStage_Traslate, and spawning resumes 1 s after
        // that.
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            return;
        }

		// 屏蔽NPC生成直到转场完毕
		pauseToSpawn = true;

		// The challenge result is saved before currentStage advances.
		if (FChallengeManager.IsChlging)
		{
			FGameManager.Instance.SaveChlgStageResult();
		}

        // 玩家UI显示隐藏做成异步事件。
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));

        if (null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD && FPlayerController.Instance.myHUD.multiKillInfo != null)
        {
            FPlayerController.Instance.myHUD.multiKillInfo.StopMultiKill();
        }

		if(!FGlobalMiscData.Instance.IsTeamPVEMode() && FPlayerController.Instance.myHUD.stageResult != null)
		{
			FPlayerController.Instance.myHUD.stageResult.Show(2.5f, stageType);
		}
		
        nextStageEntryRoute = entryRoute;
        currentStage++;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.BeginStageSwith);
        // Invoked by name; together with the next step it gives a transition of about 2 s.
        Invoke("ProceedToNextStage_Traslate", 1f);
    }

    /// <summary>
    /// With an entry route, places the player at its start, runs PlayerRoute toward the next bunker
    /// group of the current bunker, then places the player again. Without a route, only the next
    /// step is scheduled.
    /// </summary>
    protected void ProceedToNextStage_Traslate()
    {
        if (nextStageEntryRoute != null)
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.transform.position = nextStageEntryRoute.GetStartPosition();
                FPlayerController.Instance.transform.rotation = nextStageEntryRoute.GetStartRotation();
            }

            // Requires the player to have a current bunker with a next bunker group.
            FBunkerGroup group = FPlayerController.Instance.CurBunker.NextBunkerGroup.GetComponent<FBunkerGroup>(); 
            FPlayerController.Instance.PlayerRoute(nextStageEntryRoute, group);

            //	防止执行Route之后，玩家坐标被调整。
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.transform.position = nextStageEntryRoute.GetStartPosition();
                FPlayerController.Instance.transform.rotation = nextStageEntryRoute.GetStartRotation();
            }
        }
        Invoke("ProceedToNextStage_Return", 1f);
    } 

    /// <summary>
    /// Resumes spawning, clears the player's no-hurt state and announces the end of the stage
    /// switch.
    /// </summary>
    protected void ProceedToNextStage_Return()
    {
		pauseToSpawn = false;
		FGameManager.Instance.IsPlayerTurnOffHurt = false;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EndStageSwith);
    }

    /// <summary>
    /// Pauses spawning while the award-time HUD shows, for showTime seconds (2.5 when called from
    /// OnAIDied).
    /// </summary>
    protected void ShowAwardTime(float showTime = 2f)
    {
        pauseToSpawn = true;
        FPlayerController.Instance.MyHUD.awardTime.Show();
        FDebug.Log("---ShowAwardTime " + Time.time);
        Invoke("DelayHideAwardTime", showTime);
    }

    /// <summary>
    /// Hides the HUD and lifts the pause set by ShowAwardTime.
    /// </summary>
    protected void DelayHideAwardTime()
    {
        FPlayerController.Instance.MyHUD.awardTime.Hide();
        FDebug.Log("---DelayHideAwardTime" + Time.time);
        pauseToSpawn = false;
    }

    /// <summary>
    /// Matches eventID on any wave, whatever its active type.
    /// </summary>
    public bool IsContainEvent(int eventId)
    {
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            if (spawnWaves[i].eventID == eventId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Sums each wave's own count; GetTotalEliteSoldier and GetTotalSuperSoldier below follow the
    /// same pattern.
    /// </summary>
    public int GetTotalSpawnSoldier()
    {
        int iCount = 0;
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
			iCount += spawnWaves[i].GetTotalSpawnSoldier();
        }
        return iCount;
    }

    public int GetTotalEliteSoldier()
    {
        int iCount = 0;
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            iCount += spawnWaves[i].GetTotalEliteSoldier();
        }
        return iCount;
    }

    public int GetTotalSuperSoldier()
    {
        int iCount = 0;
        for (int i = 0; i < spawnWaves.Length; ++i)
        {
            iCount += spawnWaves[i].GetTotalSuperSoldier();
        }
        return iCount;
    }

    /// <summary>
    /// Called after every death and every CanGameOver call.
    /// </summary>
    public void ResetCheckLockSpawnTimer()
    {
        checkLockSpawnTimer = 0.0f;
    }
}
