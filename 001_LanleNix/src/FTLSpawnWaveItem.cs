/*
 * One wave of a task level: inspector settings plus the runtime state an FTaskLevel drives. Init
 * binds each spawn item to the wave, and CheckActive activates it and resets the cursors. In squad
 * mode it waits until the alive count plus the wave size fits the cap. Repeated UpdateSpawn calls
 * launch the vehicles one at a time, seating passengers through StartVehicle, then the ground
 * items one at a time as their delays pass. CheckWaveFinish calls FinishSpawn once everything is
 * out and replenishment is used up. AddBot and RemoveBot keep dictAliveBots and aliveBotCount in
 * step, and the random section rebuilds spawnItems and vehicleSpawns before a run.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FTLSpawnWaveItem
{
	/// <summary>
	/// Set by Init(level, waveIndex).
	/// </summary>
	public int WaveIndex { get; private set; }
	[Tooltip ("备注名称")]
	public string waveName;
	[Tooltip ("是否参与检查出兵完成")]
	public bool isCheckFinish = true;

	[Tooltip ("出兵前清兵")]
	public bool killAllBeforeCurrentWave;
	[Tooltip ("波数成长等级")]
	public int incLevel;
	/// <summary>
	/// IsRepeatFinish compares this with repeatCount, which each FinishSpawn raises by one; 0 makes
	/// it report finished from the start.
	/// </summary>
	[Tooltip ("本波最大重复次数")]
	public int maxRepeatCount;
	public int RepeatCount {
		get {
			return repeatCount;
		}
	}
	/// <summary>
	/// Cap on alive units, checked at activation in squad mode and per vehicle in one-by-one mode;
	/// at 0 or less a squad wave never activates and one-by-one vehicles are skipped.
	/// </summary>
	[Tooltip ("场上活的bot数量限制")]
	public int checkMaxAliveBotInScene = 5;
	[Tooltip ("生效类型")]
	public SpawnWaveActiveType activeType;
	[Tooltip ("生效延迟时间，到达时激活")]
	public float waveDelay = 2.0f;
	[Tooltip ("当收到此事件ID时，本波激活")]
	public int eventID;
	[Tooltip ("本波激活时触发的事件ID")]
	public int eventIDOnWaveStart;
	[Tooltip ("本波激活时通知玩家推进")]
	public bool notifyPlayerMoveOnWaveStart;
	[Tooltip ("本波激活时通知玩家推进的时间延迟")]
	public float notifyPlayerMoveOnWaveStartDeleyTime;
	[Tooltip ("本波完成时触发的事件ID")]
	public int eventIDOnWaveFinish;
	[Tooltip ("本波完成时通知玩家推进")]
	public bool notifyPlayerMoveOnWaveFinish;
	[Tooltip ("本波完成时通知玩家推进的时间延迟")]
	public float notifyPlayerMoveOnWaveFinishDeleyTime;
	[Tooltip ("本波全部死亡时触发的事件ID")]
	public int eventIDOnWaveAllDied;
	[Tooltip ("本波全部死亡时显示关卡结算")]
	public bool notifyShowStageResultOnWaveAllDied;
	[Tooltip ("本波全部死亡时开始奖励时间")]
	public bool notifyShowAwardTimeOnWaveAllDied;
	[Tooltip ("本波全部死亡时通知玩家推进")]
	public bool notifyPlayerMoveOnWaveAllDied;
	[Tooltip ("本波全部死亡时通知玩家推进的时间延迟")]
	public float notifyPlayerMoveOnWaveAllDiedDeleyTime;
	[Tooltip ("场上所有兵死亡时触发的事件ID")]
	public int eventIDOnAllDied;
	[Tooltip ("场上所有兵死亡时显示小关结算")]
	public bool notifyShowStageResultOnAllDied;
	[Tooltip ("场上所有兵死亡时开始奖励时间")]
	public bool notifyShowAwardTimeOnAllDied;
	[Tooltip ("场上所有兵死亡时通知玩家推进")]
	public bool notifyPlayerMoveOnAllDied;
	[Tooltip ("场上所有兵死亡时通知玩家推进的时间延迟")]
	public float notifyPlayerMoveOnAllDiedDeleyTime;
	[Tooltip ("出兵方式：团队出兵或单个出兵")]
	public SpawnQueueMode spawnQueueMode;
	/// <summary>
	/// At 0 or less only the per-item maxRespawnCount values limit replenishment; see
	/// CurWaveReplenishFinished.
	/// </summary>
	[Tooltip ("最大补兵次数限制")]
	public int maxReplenishCount;
	[HideInInspector]
	public int replenishCount;
	/// <summary>
	/// GetTotalSpawnSoldier and the elite and super totals take their numbers from the generation
	/// settings when this is set.
	/// </summary>
	[Tooltip("是否使用随机刷兵")]
	public bool isAutoGenSpawnWave = false;
	[Tooltip("是否启动载具")]
	public bool startVehicle = false;
	public FVehicleSpawnItem[] vehicleSpawns;
	
	/// <summary>
	/// Indexed by unit type number; the random soldier pick reads entries 1 to 10, so it needs at
	/// least 11 entries.
	/// </summary>
	public FTLAutoSpawnConfig[] spawnConfigs;
	
	public int randomSpawnEliteSoldierNum;
	public int randomSpawnSuperSoldierNum;
	public int randomSpawnSoldierNum;
	public int totalSoldierNum;
	
	public FTLSpawnItem[] spawnItems;

	// Whether is random spawn.
	[Tooltip ("是否随机出兵")]
	public bool isRandomSpawn = false;

	// The information about random spawn group items.
	[Tooltip ("随机出兵配置信息")]
	public FTLRandomGroupItem[] groupItems;
	
	public FTLAutoSpawnVehicleConfig[] spawnVehicleConfigs;
	
	public int randGenVehicleNum;
	public int randGenVehicleEliteNum;
	
	/// <summary>
	/// True from a successful CheckActive until FinishSpawn; while true, CheckActive does nothing
	/// else.
	/// </summary>
	private bool bActived;
	private bool isQueued;
	private bool isFinishied;
	private int repeatCount;
	/// <summary>
	/// Cursor into spawnItems; it advances only on a successful spawn, so a failed spawn is retried
	/// on the next UpdateSpawn.
	/// </summary>
	private int currentSpawnIndex;
	private int curSpawnVehicleIndex;
	
	private ushort ownerUnitId;
	
	/// <summary>
	/// Time of the last ground or passenger spawn; the next ground item's delay counts from it.
	/// </summary>
	private float lastSpawnTime;
	private float lastSpawnVehicleTime;

    /// <summary>
    /// Alive units keyed by GetInstanceID; Dictionary.Add throws if the same object is added twice.
    /// </summary>
    private Dictionary<int, UnityEngine.GameObject> dictAliveBots = new Dictionary<int, UnityEngine.GameObject>();

	private TssSdtInt aliveBotCount = 0;

	// For triggers.
	[HideInInspector]
	public TssSdtInt realSpawnCount = 0;
	
	// For description, for example, "WAVE 5/14".
	[HideInInspector]
	public TssSdtInt currentWaveIndex = -1;

	// For description, there are some enemies alive now.
	[HideInInspector]
	public TssSdtInt allAliveBotCount = 0;

	public ushort OwnerUnitID {
		get { return ownerUnitId; }
		set { ownerUnitId = value; }
	}

	// Whether all vehicles of the wave have started.
	private bool vehicleStarted
	{
		// True when every vehicleSpawns entry has started, and also for an empty array; e.g. 2 of
		// 3 started gives false. The array must be non-null.
		get
		{
			int started = 0;
			int count = vehicleSpawns.Length;
			for (int i=0; i<count; i++)
			{
				if (vehicleSpawns[i].vehicleStarted)
				{
					started++;
				}
			}
			return ((started == count) ? true : false); 
		}
	}

	public bool IsQueued {
		get { return isQueued; }
		set { isQueued = value; }
	}
	
	public bool IsFinished {
		get { return isFinishied; }
	}
	
	public void Init(FTaskLevel level)
	{
		// Each item's myWave is pointed back at this wave; a null array is skipped.
		if (spawnItems == null)
		{
			return;
		}		
		// Init owner.
		for (int i=0; i<spawnItems.Length; i++)
		{
			spawnItems[i].myWave = this;
		}
	}

	/// <summary>
	/// Init wave, bind info.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="waveIndex">Wave index.</param>
	public void Init(FTaskLevel level, int waveIndex)
	{
		// Bind wave index.
		WaveIndex = waveIndex;
		
		// Bind other stuff.
		Init(level);
	}

	/// <summary>
	/// Return the vehicle spawn item count.
	/// </summary>
	/// <returns>The all spawm Items count.</returns>
	private int vehicleSpawmItemsCount()
	{
		// Counts every passenger entry plus one per vehicle flagged calculateInWaveBotNumber, and
		// 0 when startVehicle is off; e.g. two vehicles with 3 and 2 passengers, one flagged, give
		// 6. Passengers StartVehicle cannot seat are still counted.
		int allCount = 0;

		if (startVehicle && vehicleSpawns!=null)
		{
			for(int i=0, count=vehicleSpawns.Length; i<count; i++)
			{
                if (startVehicle && vehicleSpawns[i] != null && vehicleSpawns[i].calculateInWaveBotNumber)
                {
                    allCount++;
                }
				if(vehicleSpawns[i] != null && vehicleSpawns[i].vehicleSpawnItems!=null)
				{
					allCount += vehicleSpawns[i].vehicleSpawnItems.Length;
				}
			}
		}	

		return allCount;
	}

	/// <summary>
	/// Return the total spawm item count of the wave.
	/// </summary>
	/// <returns>The spawm item count.</returns>
	public int GetSpawnItemCount()
	{
		// With 4 ground items and the vehicles above this gives 10; CheckActive compares it with
		// the alive cap in squad mode.
		return spawnItems.Length + vehicleSpawmItemsCount();
	}
	
	/// <summary>
	/// Check if the wave has active.
	/// </summary>
	/// <returns><c>true</c>, if active was checked, <c>false</c> otherwise.</returns>
	/// <param name="level">Level to spawn.</param>
	public bool CheckActive(FTaskLevel level)
	{
		// Spawn wave is not availble, because of some rules.
		if (!bActived)
		{
			// Kill all units.
			if (killAllBeforeCurrentWave)
			{
				// This runs on every call until the wave activates, so a squad wave waiting for
				// room kills all units again each time.
				level.KillAll();
			}

			// Dispatch by different spawn queue mode.
			switch (spawnQueueMode)
			{
				case SpawnQueueMode.SQM_Squad:
				{
					// A squad wave starts only when the whole wave fits: cap 10 with 5 alive and 6
					// items gives 11 and waits, and it starts once one unit dies (4 + 6 = 10).
					// Queue modes other than these two never activate.
					if (checkMaxAliveBotInScene > 0 && (level.TotalAliveBots + GetSpawnItemCount()) <= checkMaxAliveBotInScene)
					{
						bActived = true;
					}
				}
				break;


				case SpawnQueueMode.SQM_OneByOne:
				{
					bActived = true;
				}
				break;
			}
			
			// The wave is activated.
			if (bActived)
			{
				// Activation rewinds both cursors and starts both delay clocks now, so the first
				// item waits its own delaySpawnInterval.
				currentSpawnIndex = 0;
				curSpawnVehicleIndex = 0;
				lastSpawnTime = Time.time;
                lastSpawnVehicleTime = Time.time;
				isFinishied = false;

				// Fire event.
				level.OnWaveSpawnStated(this);
			}
		}
		
		// Stays true on later calls until FinishSpawn clears it.
		return bActived;
	}

    /// <summary>
    /// 当前波补兵是否结束了
    /// </summary>
    /// <returns></returns>
    public bool CurWaveReplenishFinished()
    {
        // Sums done and allowed respawns over autoRespawn items only; e.g. maxRespawnCount 3 and 2
        // give 5, and maxReplenishCount 4 lowers the limit to 4. With no autoRespawn item the
        // limit is 0 and the wave counts as finished.
        int allCanReplenishCount = 0; //当前波可以补兵的总数量 
        int curWaveReplenishCount = 0; //当前波已经补兵的数量

        for (int j = 0, countJ = spawnItems.Length; j < countJ; ++j)
        {
            if (!spawnItems[j].autoRespawn)
            {
                continue;
            }

            curWaveReplenishCount += spawnItems[j].RespawnCount;
            allCanReplenishCount += spawnItems[j].maxRespawnCount;
        }

        int limitReplenishCount = 0;
        if (maxReplenishCount <= 0)
        {
            limitReplenishCount = allCanReplenishCount;
        }
        else
        {
            limitReplenishCount = (allCanReplenishCount < maxReplenishCount) ? allCanReplenishCount : maxReplenishCount;
        }

        if (curWaveReplenishCount >= limitReplenishCount)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Adds to alive bots.
	/// </summary>
	/// <param name="newSpawn">New spawn.</param>
	public void AddToAliveBots(UnityEngine.GameObject newSpawn)
	{
		if (newSpawn == null)
		{
			return;
		}

		AddBot(newSpawn.GetInstanceID(), newSpawn);
	}

	/// <summary>
	/// Check wave FinishSpawn.
	/// </summary>
	/// <returns><c>true</c>, if FinishSpawn was checked, <c>false</c> otherwise.</returns>
	/// <param name="level">Level.</param>
	public bool CheckWaveFinish(FTaskLevel level)
	{
		// Finishes only when every ground item is out, the vehicle part is done (no vehicles, or
		// all started with the cursor past the end) and replenishment is used up; FinishSpawn runs
		// before OnWaveSpawnEnded. Because FinishSpawn rewinds the cursors, a later call returns
		// false while spawnItems has entries.
		if (currentSpawnIndex >= spawnItems.Length)
		{
			if (!startVehicle || (startVehicle && vehicleStarted && curSpawnVehicleIndex >= vehicleSpawns.Length))
			{
                if (CurWaveReplenishFinished())
				{
					FinishSpawn(level);

					// Fire event.
					level.OnWaveSpawnEnded(this);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Spawns the next vehicle or unit of the wave when it is due.
	/// </summary>
	/// <param name="level">Level.</param>
	public void UpdateSpawn(FTaskLevel level)
	{
		// Each call spawns at most one vehicle or one ground unit. Vehicles come first: while
		// startVehicle is set and some vehicle has not started, ground items wait.
		if (CheckWaveFinish(level))
		{
			// Current wave has following the rule of spawning, do nothing.
			return;
		}

		if (startVehicle && !vehicleStarted)
		{
			if (curSpawnVehicleIndex >= vehicleSpawns.Length)
			{
				return;
			}

			FVehicleSpawnItem item = vehicleSpawns[curSpawnVehicleIndex];

			// An entry that has already started, or whose delay since lastSpawnVehicleTime has not
			// passed, ends the call.
			if (item == null || item.vehicleStarted ||  !item.CheckCanSpawn(lastSpawnVehicleTime)) 
			{
				return;
			}
			
			if(item.vehicleResID >0 && item.vehicleRoutePath!=null)
			{
				// Projected count after this vehicle: alive units plus its passengers, plus one if
				// the vehicle itself counts; e.g. 3 alive, 2 passengers and a counted vehicle give
				// 6, which over a cap of 5 skips the vehicle in one-by-one mode.
				int preAllCount = level.TotalAliveBots +(item.vehicleSpawnItems!=null ? item.vehicleSpawnItems.Length : 0);
                if (item.calculateInWaveBotNumber)
                {
                    preAllCount++;
                }
				FRoute route = item.vehicleRoutePath.GetComponent<FRoute>();
				item.vehicleObject = null;
				if (spawnQueueMode == SpawnQueueMode.SQM_OneByOne && checkMaxAliveBotInScene > 0 && preAllCount <= checkMaxAliveBotInScene)
				{
					item.vehicleObject = FTaskLevel.SpawnVehicle(item.vehicleResID, route, incLevel, isRandomSpawn);
				}
				else if (spawnQueueMode == SpawnQueueMode.SQM_Squad)
				{
					// Squad waves spawn without the check because the cap was applied at
					// activation.
					item.vehicleObject = FTaskLevel.SpawnVehicle(item.vehicleResID, route, incLevel, isRandomSpawn);
				}

                if (item.vehicleObject != null)
                {
                    // Passengers are spawned and seated before the flags below are applied.
                    StartVehicle(item, level, route, true);
                    if (item.calculateInWaveBotNumber)
                    {
                        FVehicleController vehicleController = item.vehicleObject.GetComponentInChildren<FVehicleController>();
                        if (vehicleController != null)
                        {
                            vehicleController.LikeABot = true;
                        }
                    }

                    if (item.mustKillThisVehicle)
                    {
                        level.AddMustKillVehicle(item.vehicleObject);
                    }

                    if (item.calculateInWaveBotNumber || item.mustKillThisVehicle)
                    {
                        // Only counted or must-kill vehicles enter the alive table and so count as
                        // alive units of the wave.
                        AddBot(item.vehicleObject.GetInstanceID(), item.vehicleObject);
                    }
                }
				// The entry is marked started and the cursor moves on whether or not a vehicle was
				// created, so a skipped vehicle is not retried.
				item.vehicleStarted = true;
				lastSpawnVehicleTime= Time.time;
				curSpawnVehicleIndex++;
			}
			else
			{
				// Here the entry is marked started but curSpawnVehicleIndex does not advance.
				item.vehicleStarted = true;
				FDebug.LogError("配置了载具命令，但没有配置载具对象或路径对象！");
			}
		}
		else
		{
			if (currentSpawnIndex >= spawnItems.Length)
			{
				return;
			}
			
			// Check the spawn item can spawn currently?
			FTLSpawnItem item = spawnItems[currentSpawnIndex];
			// The delay counts from lastSpawnTime, which passenger spawns in StartVehicle also
			// update.
			if (item != null && !item.CheckCanSpawn(lastSpawnTime))
			{
				return;
			}
			
			// Mutiply level if need when spawn.
			item.incLevel = incLevel;

			// Spawn the unit.
			UnityEngine.GameObject newSpawn = item.Spawn(level);
			// The cursor and the clock move only after a unit actually appears.
			if (newSpawn != null)
			{
				lastSpawnTime = Time.time;
				currentSpawnIndex++;
				AddToAliveBots(newSpawn);
			}
		}
		
		// Check the wave has finished because of spawning last one.
		if (CheckWaveFinish(level))
		{
			return;
		}
	}
	
	public void StartVehicle(FVehicleSpawnItem vehicleSpawn, FTaskLevel level, FRoute route, bool needCreateBot)
	{
		if (vehicleSpawn == null || vehicleSpawn.vehicleObject == null || route == null)
		{
			return;
		}

		// The flag is set before the dead check, so a vehicle that is already dead still counts as
		// started but gets no passengers, route or back-references.
		vehicleSpawn.vehicleStarted = true;

		FVehicleController vehicleController = vehicleSpawn.vehicleObject.GetComponentInChildren<FVehicleController>();
        FVehicle vehicle = vehicleSpawn.vehicleObject.GetComponentInChildren<FVehicle>();

        if (vehicle.isDead)
        {
            return;
        }

		// Seats for ordinary passengers: the smaller of the passenger entry count (mounted entries
		// included) and the controller's capacity; e.g. 5 entries with capacity 3 let the first 3
		// non-mounted entries ride. Mounted entries use no seat, and a seat is used up even if its
		// spawn fails.
		int maxPenCount = Mathf.Min(vehicleSpawn.vehicleSpawnItems!=null ? vehicleSpawn.vehicleSpawnItems.Length : 0, vehicleController.GetMaxPassengerCount());
		int penCount = 0;

		if(needCreateBot && vehicleSpawn.vehicleSpawnItems!=null)
		{
			for(int i=0; i<vehicleSpawn.vehicleSpawnItems.Length; i++)
			{
				if (vehicleSpawn.vehicleSpawnItems[i].stayInVechicle)
				{
					// A mounted unit spawns at the vehicle's special attack point for its
					// mountAPType, which overwrites the item's spawnPos; without such a point it
					// is skipped.
					FAIAttackPosition attackPoint = vehicleController.FindSpecialAttackPoint(vehicleSpawn.vehicleSpawnItems[i].mountAPType);
					if (attackPoint != null)
					{
						vehicleSpawn.vehicleSpawnItems[i].spawnPos = attackPoint.gameObject;
					}
					else
					{
						FDebug.LogError("StartVehicle, not find mount spawn point, npcResId:" + vehicleSpawn.vehicleSpawnItems[i].npcResId);
						continue;
					}
				}
				else if (penCount++ >= maxPenCount)
				{
					continue;
				}

				vehicleSpawn.vehicleSpawnItems[i].incLevel = incLevel;

				UnityEngine.GameObject newSpawn = vehicleSpawn.vehicleSpawnItems[i].Spawn(level);
				if (newSpawn != null)
				{
					lastSpawnTime = Time.time;

					AddBot(newSpawn.GetInstanceID(), newSpawn);

                    FAIController aiController = newSpawn.GetComponent<FAIController>();
                    if (aiController != null)
                    {
                        // Each passenger that has an FAIController gets its AI disabled; mounted
                        // units are handed to OnSpawnBot, the others enter as passengers.
                        aiController.DisableAI();
                        aiController.StayInVehicle = vehicleSpawn.vehicleSpawnItems[i].stayInVechicle;
                    }

					if (vehicleSpawn.vehicleSpawnItems[i].stayInVechicle)
					{
						vehicleController.OnSpawnBot(newSpawn);
					}
					else
					{
						vehicleController.PassengerEnter(newSpawn.GetComponent<FController>());
					}
				}
			}
		}
		
		// The route and back-references are set whether or not passengers were created; with
		// needCreateBot false only this part runs.
		vehicleController.SetCurrentRoute(route);
		vehicleController.MoveToRoute();

		vehicleController.MyLevel = level;
        vehicleController.SpawnWaveItem = this;
		vehicleController.VehicleSpawn = vehicleSpawn;

		vehicleSpawn.vehicleStarted = true;
	}

	
	/// <summary>
	/// Finishs the spawn.
	/// </summary>
	/// <param name="level">Level.</param>
	public void FinishSpawn(FTaskLevel level)
	{
        // Have trigger event on all died.
        if (eventIDOnAllDied > 0 || notifyPlayerMoveOnAllDied)
        {
            // The all-died watch is handed to the level when an event ID or a move notice is
            // configured.
            level.StartAllDiedChecker(eventIDOnAllDied, notifyShowStageResultOnAllDied, notifyShowAwardTimeOnAllDied, notifyPlayerMoveOnAllDied, notifyPlayerMoveOnAllDiedDeleyTime);
        }

		// Clearing the active flag, the cursors and each vehicle's started flag lets CheckActive
		// and UpdateSpawn run the wave again for a repeat.
		bActived = false;
		currentSpawnIndex = 0;
		curSpawnVehicleIndex = 0;
		repeatCount++;
		isFinishied = true;

		if (vehicleSpawns != null)
		{
			for (int i=0; i<vehicleSpawns.Length; i++)
			{
				vehicleSpawns[i].vehicleStarted = false;
			}
		}
	}

	/// <summary>
	/// Every add raises both aliveBotCount and realSpawnCount; only RemoveBot lowers aliveBotCount,
	/// and nothing here lowers realSpawnCount. Returns the new alive count.
	/// </summary>
	public int AddBot(int key, UnityEngine.GameObject bot)
	{
		dictAliveBots.Add(key, bot);
		aliveBotCount++;
		realSpawnCount++;

		return (int)aliveBotCount;
	}
	
	public bool RemoveBot(UnityEngine.GameObject bot)
	{
		// aliveBotCount drops only when the object was actually in the table, so a repeated death
		// report changes nothing; bot must be non-null.
		if (dictAliveBots.Remove(bot.GetInstanceID()))
		{
			aliveBotCount--;
			return true;
		}
		return false;
	}
	
	public bool OnPawnDied(UnityEngine.GameObject bot)
	{
		if (bot != null)
		{
			return RemoveBot(bot);
		}
		return false;
	}
	
	public int GetAliveBotCount()
	{
		return (int)aliveBotCount;
	}
	
	public bool IsRepeatFinish()
	{
		return repeatCount >= maxRepeatCount;
	}
	
	public void KillAll()
	{
		// Works on a copy of the values, so removals from dictAliveBots during the suicides cannot
		// break the loop; entries leave the table only through RemoveBot.
		List<UnityEngine.GameObject> allBots = new List<UnityEngine.GameObject>(dictAliveBots.Values);
		for (int i=0, count=allBots.Count; i<count; i++)
		{
			UnityEngine.GameObject bot = allBots[i];
			if (bot != null)
			{
				// Suicide for the kill all.
				FPawn controlledPawn = bot.GetComponentInChildren<FPawn>();
				if(controlledPawn!=null)
				{
				    controlledPawn.Suicide(protocol.SuicideReason.SR_KillAll);
				}
			}
		}
	}
	
	public void OnPlayerEvent(UnityEngine.GameObject player, EPlayerEvent evtType)
	{
		foreach (var kv in dictAliveBots)
		{
			if (kv.Value != null)
			{
				FAIController controller = kv.Value.GetComponent<FAIController>();
				if (controller != null)
				{
					controller.OnPlayerEvent(player, evtType);
				}
			}
		}
	}

	#region Random spawn sytens

	public bool RandomSpawnGroupItem(FTaskLevel level, FRandomSpawnWaveTempleate tmpl)
	{
		if (!isRandomSpawn)
		{
			return false;
		}

		if (!tmpl)
		{
			return false;
		}
		
		// Calculate the total weight.
		int totalWeight = 0;
		// Weighted pick: e.g. weights 1 and 3 give a total of 4 and a draw from 0 to 3; 0 selects
		// the first group item and 1 to 3 select the second. A total of 0 selects nothing.
		for (int i=0; i<groupItems.Length; i++)
		{
			totalWeight += groupItems[i].weight;
		}
		
		// Calculate random value.
		int random = Random.Range(0, totalWeight);
		
		int currWeight = 0;

		for (int i=0; i<groupItems.Length; i++)
		{
			currWeight += groupItems[i].weight;
			if (random < currWeight)
			{
				// If the template has no group with the chosen key, the loop goes on and the next
				// group item's key is tried, since the draw stays below the running weight.
				for (int j=0; j<tmpl.spawnWaveGroups.Length; j++)
				{
					if (tmpl.spawnWaveGroups[j].key == groupItems[i].key)
					{
						// The template's arrays are taken by reference, so later changes to these
						// items (incLevel, spawnPos, myWave set by Init) also change the
						// template's objects.
						this.spawnItems = tmpl.spawnWaveGroups[j].spawnItems;
						Init(level);
						startVehicle = tmpl.spawnWaveGroups[j].startVehicle;
						vehicleSpawns = tmpl.spawnWaveGroups[j].vehicleSpawns;
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Splits [min, max) into count buckets of width (max-min)/count, the last stretched to max,
	/// and draws one value from each, giving distinct ascending values; e.g. 0, 10, 3 uses [0,3),
	/// [3,6) and [6,10). Empty when count is 0 or the range is smaller than count.
	/// </summary>
	public static List<int> GetRandom(int min, int max, int count)
	{
		List<int> resultList = new List<int>();
		
		int all = max - min;
		if(count == 0 || all < count)
		{
			return resultList;
		}
		
		int step = all / count;
		int sStart = min;
		int sRange = sStart + step;
		
		for(int p = 0; p < count; p++)
		{
			int index = Random.Range(sStart,sRange);
			resultList.Add(index);
			sStart = sRange;

			if(p == count - 2)
			{
				sRange = max;
			}
			else
			{
				sRange += step;            
			}
		}
		
		return resultList;
	}

	public static List<int> GetRandomIndex(int startIndex, int endIndex, int count)
	{
		List<int> resultList = new List<int>();
		// Buckets have width (endIndex-startIndex+1)/count, and the last ends at endIndex, which
		// Random.Range excludes for ints; e.g. 0, 9, 3 draws from [0,3), [3,6) and [6,9).
		int all = endIndex - startIndex + 1;
		if (count <= 0 || all <= 0 || all < count)
		{
			return resultList;
		}

		int step = all / count;
		int sStart = startIndex;
		int sRange = startIndex;
		
		for(int p = 0; p < count; p ++)
		{
			if(p == count -1)
			{
				sRange = endIndex;
			}
			else
			{
				sRange = sStart + step;            
			}
			resultList.Add(Random.Range(sStart,sRange));	
			sStart = sRange;
		}
		return resultList;
	}
	
	GameObject GenSpawnPoint(FTLAutoSpawnConfig config)
	{
		// Needs an FSpawnPointGroup with a non-empty spawnPoints array; with no group object it
		// logs and returns null.
		if (config.spawnPointGroup != null)
		{
			FSpawnPointGroup group = config.spawnPointGroup.GetComponent<FSpawnPointGroup>();
			int index = Random.Range(0, group.spawnPoints.Length);
			GameObject spawnPoint = group.spawnPoints[index];
			return spawnPoint;
		}
		else
		{
			FDebug.LogError("PreAutoGenSpawnItems, this.spawnConfigs[i].spawnPointGroup == null!!");
		}
		
		return null;
	}
	
	FTLSpawnItem AutoGenSoldier(FTLAutoSpawnConfig config)
	{
		int type = (int)config.unitType;
		// Only unit types 1 to 10 with an entry in the soldier pools qualify, and InitSoldier in
		// PreAutoGenSpawnItems fills those pools. An empty pool logs an error; other misses return
		// null silently.
		if (type > 0 && type < 11 && FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases.ContainsKey(type))
		{
			if (FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[type].Count > 0)
			{
				int index = Random.Range(0, FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[type].Count);
				tdrStruct.ResSoldierBase res = FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[type][index];
				FTLSpawnItem spawnInfo = new FTLSpawnItem();
				spawnInfo.npcResId = res.iID;
				// Generated soldiers wait 1 second after the previous spawn and start as Normal.
				spawnInfo.delaySpawnInterval = 1.0f;
				spawnInfo.spawnPos = GenSpawnPoint(config);
				spawnInfo.type = FTLSpawnItem.eUnitType.Normal;
				return spawnInfo;
			}
			else
			{
				FDebug.LogError("PreAutoGenSpawnItems, " + config.unitType.ToString() + " num is 0!");
			}
		}
		
		return null;
	}
	
	public bool AutoGenSuperSoldier(int num)
	{
		if (num <= 0)
		{
			return false;
		}
		
		// E.g. a Normal item with npcResId 1005 becomes Super 21005, and an Elite 11005 also
		// becomes 21005; Super and Goblin items are left alone. If num exceeds the item count,
		// GetRandom returns nothing, yet true is still returned.
		List<int> indexs = GetRandom(0, spawnItems.Length, num);
		
		for (int i=0; i<indexs.Count; i++)
		{
			switch(spawnItems[indexs[i]].type)
			{
				case FTLSpawnItem.eUnitType.Normal:
					spawnItems[indexs[i]].npcResId += 20000;
					spawnItems[indexs[i]].type = FTLSpawnItem.eUnitType.Super;
				break;
				
				case FTLSpawnItem.eUnitType.Elite:
					spawnItems[indexs[i]].npcResId += 10000;
					spawnItems[indexs[i]].type = FTLSpawnItem.eUnitType.Super;
				break;
			}
		}
		
		return true;
	}

	/// <summary>
    /// Generates the random soldier spawn items.
    /// </summary>
    /// <returns>The auto gen spawn items.</returns>
    /// <param name="isEditor">If set to <c>true</c> is editor.</param>
    /// <param name="defaultLevelId"> when is not editor, then param is default levelId </param>
	public List<FTLSpawnItem> PreAutoGenSpawnItems(bool isEditor, int defaultLevelId = 0)
	{
		List<FTLSpawnItem> spawnList = new List<FTLSpawnItem>();
		int spawnSetTableId = defaultLevelId;
		// The pool ID is chosen only for a normally loaded task level: the challenge or expedition
		// pool in those modes, else the current level when the soldier set table has it; otherwise
		// defaultLevelId stands.
		if(FGameManager.Instance.IsLoadTaskLevelNormal)
		{
			if(FGlobalMiscData.Instance.IsChallengeNewMode())
			{
				spawnSetTableId = FChallengeNewManager.Instance.GetLevelUnitRandomPoolID();
			}
			else if (FGlobalMiscData.Instance.IsExpeditionMode())
			{
                spawnSetTableId = FGameRoot.Instance.expeditionMgr.GetSpawnPoolID();
			}
			else if(FTableMgr.Instance.rdmSoldierTypeSetTable.ContainsKey(FGlobalMiscData.ProgressInfo.CurLevelID))
			{
			    spawnSetTableId = FGlobalMiscData.ProgressInfo.CurLevelID;
			}
		}
        int finalId = 0; //使用默认配置
		// An ID missing from the table falls back to 0, e.g. defaultLevelId 7 with no row gives 0.
		if(FTableMgr.Instance.rdmSoldierTypeSetTable.ContainsKey(spawnSetTableId)) //　使用传过来配置
		{
		     finalId = spawnSetTableId;
		}
		// Fills the per-type soldier pools that AutoGenSoldier draws from, so it has to run before
		// the loops below.
		FTableMgr.Instance.unitTypeHelper.InitSoldier(finalId);

		for (int i=0; i<spawnConfigs.Length; i++)
		{
			// Spawn
			if (spawnConfigs[i].spawnNum > 0)
			{
				for (int j=0; j<spawnConfigs[i].spawnNum; j++)
				{
					FTLSpawnItem spawnInfo = AutoGenSoldier(spawnConfigs[i]);
					if (spawnInfo != null)
					{
						spawnList.Add(spawnInfo);
					}
				}
			}
		}
		
		if (randomSpawnSoldierNum > 0)
		{
			List<int> typeList = new List<int>();
			// Candidates are types 1 to 10 whose config joins random spawning, including types
			// that also got a fixed count.
			for (int i=1; i<11; i++)
			{
				if (spawnConfigs[i].isJoinRandom)
				{
					typeList.Add(i);
				}
			}
			
			if (typeList.Count > 0)
			{
				for (int j=0; j<randomSpawnSoldierNum; j++)
				{
					int index = Random.Range(0, typeList.Count);
					int type = typeList[index];
					FTLSpawnItem spawnInfo = AutoGenSoldier(spawnConfigs[type]);
					if (spawnInfo != null)
					{
						spawnList.Add(spawnInfo);
					}
				}				
			}
		}
		
		if (randomSpawnEliteSoldierNum > 0)
		{
			// Elites are chosen across the whole list, fixed and random soldiers alike, by adding
			// 10000 to the resource ID.
			List<int> indexs = GetRandom(0, spawnList.Count, randomSpawnEliteSoldierNum);
			for (int i=0; i<indexs.Count; i++)
			{
				spawnList[indexs[i]].npcResId += 10000;
				spawnList[indexs[i]].type = FTLSpawnItem.eUnitType.Elite;
			}
		}
		
		// Outside the editor the wave's spawnItems are replaced by fresh copies, which have no
		// myWave until Init runs; in the editor only the list is returned.
		if (spawnList.Count > 0 && !isEditor)
		{
			spawnItems = new FTLSpawnItem[spawnList.Count];
			for (int i=0; i<spawnList.Count; i++)
			{
				spawnItems[i] = new FTLSpawnItem();
				spawnItems[i].delaySpawnInterval = spawnList[i].delaySpawnInterval;
				spawnItems[i].spawnPos = spawnList[i].spawnPos;
				spawnItems[i].pawnType = spawnList[i].pawnType;
				spawnItems[i].npcResId = spawnList[i].npcResId;
				spawnItems[i].autoRespawn = spawnList[i].autoRespawn;
				spawnItems[i].maxRespawnCount = spawnList[i].maxRespawnCount;
				spawnItems[i].type = spawnList[i].type;
			}
		}
		return 	spawnList;
	}
	
	List<FTLSpawnItem> GetSolidierByType(EUnitType t)
	{
		int type = (int)t;
		List<FTLSpawnItem> spawnList = new List<FTLSpawnItem>();
		
		for (int i=0; i<spawnItems.Length; i++)
		{
			int npcResId = spawnItems[i].npcResId;
			// FindRecord's result is used directly, so every npcResId must exist in the soldier
			// table.
			if ( FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId).iUnitType == type)
			{
				spawnList.Add(spawnItems[i]);
			}
		}
		
		return spawnList;
	}
	
	GameObject GenRoute(FTLAutoSpawnVehicleConfig config)
	{
		// Picks one route of the FRouteGroup at random; a missing object, a missing component or
		// an empty list logs and yields null.
		if (config.routeGroup != null)
		{
			FRouteGroup group = config.routeGroup.GetComponent<FRouteGroup>();
			if (group == null)
			{
				FDebug.LogError("not find FRouteGroup, name:" + config.routeGroup.name);
				return null;
			}

			if (group.routes.Length <= 0)
			{
				FDebug.LogError("config.routeGroup:" + config.routeGroup + " routeGroup.routes.Length <= 0");
				return null;
			}
			
			int index = Random.Range(0, group.routes.Length);
			GameObject route = group.routes[index];
			return route;
		}
		else
		{
			FDebug.LogError("PreAutoGenSpawnItems, config.routeGroup == null!!");
		}
		
		return null;
	}
	
	FVehicleSpawnItem AutoGenVehicle(FTLAutoSpawnVehicleConfig config)
	{
		int type = (int)config.unitType;
		// Only unit types 11 to 14 with a non-empty vehicle pool qualify; anything else gives
		// null.
		if (type >= 11 && type < 15 && FTableMgr.Instance.unitTypeHelper.unitType2VehicleBases.ContainsKey(type))
		{
			if (FTableMgr.Instance.unitTypeHelper.unitType2VehicleBases[type].Count > 0)
			{
				int index = Random.Range(0, FTableMgr.Instance.unitTypeHelper.unitType2VehicleBases[type].Count);
				tdrStruct.ResVehicleBase res = FTableMgr.Instance.unitTypeHelper.unitType2VehicleBases[type][index];
				FVehicleSpawnItem vehicleSpawnInfo = new FVehicleSpawnItem();

				vehicleSpawnInfo.vehicleResID = res.iID;
				vehicleSpawnInfo.delaySpawnInterval = 1.0f;
                vehicleSpawnInfo.calculateInWaveBotNumber = config.calculateInWaveBotNumber;
				vehicleSpawnInfo.mustKillThisVehicle = config.mustKillThisVehicle;
				
				
				vehicleSpawnInfo.vehicleRoutePath = GenRoute(config);
				
				// One slot per passengerInfos entry, so that array must be non-null; empty slots
				// are removed below, e.g. 3 entries with one empty pool leave 2 passengers.
				int curPassengerCount = config.passengerInfos.Length;
				vehicleSpawnInfo.vehicleSpawnItems = new FTLSpawnItem[curPassengerCount];
				
				for (int i=0; i<curPassengerCount; i++)
				{
					int passengerType = (int)config.passengerInfos[i].passengerType;
					// Throws if a passenger type has no entry in the table; a type with zero
					// entries adds no passenger.
					if (FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[passengerType].Count > 0)
					{
						int passangerIndex = Random.Range(0, FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[passengerType].Count);
						tdrStruct.ResSoldierBase passangerres = FTableMgr.Instance.unitTypeHelper.unitType2SoldierBases[passengerType][passangerIndex];
						vehicleSpawnInfo.vehicleSpawnItems[i] = new FTLSpawnItem();
						vehicleSpawnInfo.vehicleSpawnItems[i].npcResId = passangerres.iID;
						vehicleSpawnInfo.vehicleSpawnItems[i].delaySpawnInterval = 1.0f;
						vehicleSpawnInfo.vehicleSpawnItems[i].spawnPos = config.passengerInfos[i].passengerSP;
					}
				}
				vehicleSpawnInfo.vehicleSpawnItems = System.Array.FindAll(vehicleSpawnInfo.vehicleSpawnItems, p => p != null);
				
				return vehicleSpawnInfo;
			}
		}
		
		return null;
	}

    /// <summary>
    /// Generates the random vehicle spawn items.
    /// </summary>
    /// <returns>The auto gen vehicle spawn items.</returns>
    /// <param name="isEditor">If set to <c>true</c> is editor.</param>
    /// <param name="defaultLevelId"> when is not editor, then param is default levelId </param>
	public List<FVehicleSpawnItem> PreAutoGenVehicleSpawnItems(bool isEditor, int defaultLevelId = 0)
	{
		List<FVehicleSpawnItem> spawnList = new List<FVehicleSpawnItem>();
        int levelTableId = defaultLevelId;
		// Pool ID selection mirrors PreAutoGenSpawnItems but checks the vehicle set table, and
		// InitVehicle then fills the pools that AutoGenVehicle reads.
		if(FGameManager.Instance.IsLoadTaskLevelNormal)
		{
			if(FGlobalMiscData.Instance.IsChallengeNewMode())
			{
				levelTableId = FChallengeNewManager.Instance.GetLevelUnitRandomPoolID();
			}
			else if (FGlobalMiscData.Instance.IsExpeditionMode())
			{
                levelTableId = FGameRoot.Instance.expeditionMgr.GetSpawnPoolID();
			}			
			else if(FTableMgr.Instance.rdmVehicleTypeSetTable.ContainsKey(FGlobalMiscData.ProgressInfo.CurLevelID))
			{
			    levelTableId = FGlobalMiscData.ProgressInfo.CurLevelID;
			}
		}
        int finalId = 0;//使用默认配置
        if(FTableMgr.Instance.rdmVehicleTypeSetTable.ContainsKey(levelTableId)) //使用调用时候传过来的配置
		{
		    finalId = levelTableId;
		}
		FTableMgr.Instance.unitTypeHelper.InitVehicle(finalId);
		
		for (int i=0; i<spawnVehicleConfigs.Length; i++)
		{
			// Spawn
			if (spawnVehicleConfigs[i].spawnNum > 0)
			{
				for (int j=0; j<spawnVehicleConfigs[i].spawnNum; j++)
				{
					FVehicleSpawnItem spawnInfo = AutoGenVehicle(spawnVehicleConfigs[i]);
					if (spawnInfo != null)
					{
						spawnList.Add(spawnInfo);
					}
				}
			}
		}
		
		if (randGenVehicleNum > 0)
		{
			List<FTLAutoSpawnVehicleConfig> typeList = new List<FTLAutoSpawnVehicleConfig>();
			for (int i=11; i<15; i++)
			{
				// Unlike the soldier pick, only types 11 to 14 that got no fixed count and join
				// random spawning are candidates; spawnVehicleConfigs needs at least 15 entries
				// here.
				if (spawnVehicleConfigs[i].spawnNum == 0 && spawnVehicleConfigs[i].isJoinRandom)
				{
					typeList.Add(spawnVehicleConfigs[i]);
				}
			}
			
			if (typeList.Count > 0)
			{
				for (int j=0; j<randGenVehicleNum; j++)
				{
					int index = Random.Range(0, typeList.Count);
					FVehicleSpawnItem spawnInfo = AutoGenVehicle(typeList[index]);
					if (spawnInfo != null)
					{
						spawnList.Add(spawnInfo);
					}
				}				
			}
		}
		
		if (randGenVehicleEliteNum > 0)
		{
			List<FTLSpawnItem> passengerList = new List<FTLSpawnItem>();
			for (int i=0; i<spawnList.Count; i++)
			{
				// Collects every generated passenger of every vehicle.
				for (int j=0; j<spawnList[i].vehicleSpawnItems.Length; j++)
				{
					passengerList.Add(spawnList[i].vehicleSpawnItems[j]);
				}
			}
			List<int> indexs = GetRandom(0, passengerList.Count, randGenVehicleEliteNum);
			for (int i=0; i<indexs.Count; i++)
			{
				// Elite passengers get 10000 added to the resource ID; their type field is not
				// changed.
				passengerList[indexs[i]].npcResId += 10000;
			}
		}
		
		if (spawnList.Count > 0 && !isEditor)
		{			
			// Outside the editor the wave turns vehicles on and takes deep copies of the generated
			// vehicles.
			startVehicle = true;
			vehicleSpawns = new FVehicleSpawnItem[spawnList.Count];
			for (int i=0; i<spawnList.Count; i++)
			{
				vehicleSpawns[i] = new FVehicleSpawnItem();
				spawnList[i].CopyToOther(vehicleSpawns[i]);
			}		
		}
		return 	spawnList;
	}
	
	public int GetTotalSpawnSoldier()
	{
		int sum = 0;

		if (isAutoGenSpawnWave)
		{
			// For generated waves the total is estimated from the settings: totalSoldierNum, plus
			// passengers of fixed vehicles in configs 11 to 14, plus the largest passenger count
			// among random-joining types times randGenVehicleNum; e.g. 2 vehicles of 3 passengers
			// and 2 random vehicles of up to 4 add 6 + 8.
			sum = totalSoldierNum;
			if (spawnVehicleConfigs != null)
			{
				int maxPassengerCount = 0;
				for (int i=0; i<spawnVehicleConfigs.Length; i++)
				{
					if (i>= 11 && i< 15)
					{
						if (spawnVehicleConfigs[i].spawnNum > 0)
						{
							sum += spawnVehicleConfigs[i].passengerInfos.Length * spawnVehicleConfigs[i].spawnNum;
						}
						if (spawnVehicleConfigs[i].isJoinRandom)
						{
							maxPassengerCount = Mathf.Max(maxPassengerCount, spawnVehicleConfigs[i].passengerInfos.Length);
						}
					}
				}
				if (randGenVehicleNum > 0)
				{
					sum += maxPassengerCount * randGenVehicleNum;
				}
			}
		}
		else
		{
			// For hand-made waves each item counts once, plus its maxRespawnCount when it
			// respawns, e.g. 3 items with one allowing 2 respawns give 5; with startVehicle on,
			// every vehicle's passenger entries are added, but the vehicles themselves are not.
			for (int i=0; i<spawnItems.Length; i++)
			{
                sum++;
				if (spawnItems[i].autoRespawn)
				{
					sum+=spawnItems[i].maxRespawnCount;
				}
			}
			
			if (startVehicle && vehicleSpawns != null)
			{
				for (int i=0; i<vehicleSpawns.Length; i++)
				{
                    sum+=(vehicleSpawns[i].vehicleSpawnItems.Length);
				}
			}
		}

		return sum;
	}
	
	public int GetTotalEliteSoldier()
	{
		// Nonzero only for generated waves, and then just the configured count.
		int sum = 0;
		
		if (isAutoGenSpawnWave)
		{
			sum += randomSpawnEliteSoldierNum;
		}
		
		return sum;
	}
	
	public int GetTotalSuperSoldier()
	{
		int sum = 0;
		
		if (isAutoGenSpawnWave)
		{
			sum += randomSpawnSuperSoldierNum;
		}
		
		return sum;
	}
	
	#endregion
}
