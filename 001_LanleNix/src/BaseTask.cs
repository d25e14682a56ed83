/*
 * Defines the level objectives as FTask subclasses. Each one subscribes handlers to FTaskManager
 * events in RegisterToManager and adds itself to the manager's tasks list; TaskKillCount uses
 * commTasks instead. The handlers update per-task counters or snapshots as game events arrive.
 * IsComplete then compares that state against thresholds from conf, mostly iParam1 and sometimes
 * iParam2. Most tasks reset their counters in an onStarGame handler, so they must be registered
 * before the game starts for the reset to happen. If FTaskManager.Instance is null,
 * RegisterToManager returns early and the task never receives events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Completes once the level has finished spawning, its vehicles are cleared and no counted bots
/// remain alive; separately it remembers the most recent pawn kill reported to it.
/// </summary>
public class TaskKillAllEnemy:FTask
{
	/// <summary>
	/// Written by OnKillOf for every non-rescue pawn kill and never reset by this class, so it
	/// holds the last kill of the whole session.
	/// </summary>
	public FPawn lastKilled;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		// Kill events only update lastKilled; completion itself is polled through IsComplete
		// rather than being triggered by an event.
		tm.onKillOf += OnKillOf;
		tm.tasks.Add(this);
	}
	#region Common tasks
    //杀死所有AI的敌人
	public override bool IsComplete
	{
		get{
			FGameManager gm = FGameManager.GetGameManagerSlow();
			// All three level checks must pass before the bot count matters, so a level that is
			// still spawning does not complete early just because zero bots happen to be alive;
			// for example, IsFinishSpawn false with TotalAliveBots 0 still returns false.
			if(gm == null || gm.GameLevel == null || !gm.GameLevel.IsFinishSpawn() || !gm.GameLevel.IsVehiclesCleared()){
				return false;
			}
			return gm.GameLevel.TotalAliveBots <= 0;
		}
	}
	public void OnKillOf( FTaskTarget t){		
		if(t == null) return;
		// Rescue events travel on the same onKillOf channel as kills, so they are filtered out
		// here and never overwrite lastKilled.
		if(t is FTaskTargetRescued) return;
		if(!(t.obj is FPawn)) return;
		FPawn p = t.obj as FPawn;
		if(p==null) return;
		
		lastKilled = t.obj as FPawn;
	}
	
	/// <summary>
	/// Logs the same conditions IsComplete checks, plus the remaining bots and must-kill vehicles,
	/// so a level that never completes shows what is still blocking it.
	/// </summary>
	public override void PrintDebugInfo(){
		base.PrintDebugInfo();
		FGameManager gm = FGameManager.GetGameManagerSlow();
		if(gm == null){
			FFileLogger.Log("TaskKillAllEnemy: gameManager == null");
			return;
		}
		if(gm.GameLevel == null){
			FFileLogger.Log("TaskKillAllEnemy: gameManager.GameLevel == null");
			return;
		}
		
		FFileLogger.Log("TaskKillAllEnemy: IsFinishSpawn: " + gm.GameLevel.IsFinishSpawn());
		FFileLogger.Log("TaskKillAllEnemy: IsVehiclesCleared: " + gm.GameLevel.IsVehiclesCleared());
		FFileLogger.Log("TaskKillAllEnemy: TotalAliveBots: " + gm.GameLevel.TotalAliveBots);
		if(gm.GameLevel.TotalAliveBots > 0){
			FFileLogger.Log("TaskKillAllEnemy: TotalBotPawn: " + FBotPawn.BotList.Count);
			for(int i = 0; i < FBotPawn.BotList.Count; i++){
				if(FBotPawn.BotList[i] != null){
					FAIController ctrl = FBotPawn.BotList[i].GetController() as FAIController;
					// Bots whose controller reports IsForbidCount are left out of the listing, as
					// are bots without an FAIController.
					if(ctrl != null && !ctrl.IsForbidCount())
					{
						if(ctrl.spawnPos != null)
						{
							FFileLogger.Log(string.Format("TaskKillAllEnemy, BotName:{0}, SpawnPointName:{1}", 
									ctrl.gameObject.name, 
									ctrl.spawnPos.name));
						}
						else
						{
							FFileLogger.Log(string.Format("TaskKillAllEnemy, BotName:{0}, SpawnPointName: null", ctrl.gameObject.name));
						}
					}
				}
			}
			
			
			
			// The vehicle listing sits inside the TotalAliveBots > 0 branch, so leftover vehicles
			// are not logged when no bots are alive.
			FFileLogger.Log("TaskKillAllEnemy: TotalMustKillVehicles: " + gm.GameLevel.MustKillVehicles.Count);
			for(int i = 0; i < gm.GameLevel.MustKillVehicles.Count; i++){
				FVehicle v = gm.GameLevel.MustKillVehicles[i];
				if(v != null && v.GetController() != null){
					FController ctrl = v.GetController();
					FFileLogger.Log("TaskKillAllEnemy, Name:" + ctrl.gameObject.name);
				}
			}
		}
	}
	#endregion
}
/// <summary>
/// Counts pawn kills two ways: count only includes kills whose Killer is an FPlayerPawn, while
/// allKillCount includes every pawn kill. It registers into commTasks and does not override
/// IsComplete.
/// </summary>
public class TaskKillCount:FTask
{
	public int count;
	public int allKillCount;

	public override void RegisterToManager()
	{
		// The counters are reset here rather than on game start, because this task never
		// subscribes to onStarGame.
		count = 0;
		allKillCount = 0;
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onKillOf += OnKillCount;
		tm.commTasks.Add(this);
	}
	public void OnKillCount( FTaskTarget t){		
		
		// Rescue events are excluded. For example, three pawn kills, two of them by the player,
		// give count 2 and allKillCount 3.
		if(t is FTaskTargetRescued) return;
		
		FPawn p = t.obj as FPawn;
		if(p!=null && p.Killer is FPlayerPawn)
		{
			count++;
		}

		if(p!=null)
		{
			allKillCount++;
		}
	}
}
/// <summary>
/// Measures how long the game ran, from GameStartTime to the end event, and completes when that
/// duration is at most conf.iParam1.
/// </summary>
public class TaskTimeLimit:FTask
{
	public float taskTime;

	protected float playStartTime;
	protected bool gameIsEnd;

	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onEndGame += OnGameEnd;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get
		{
			if(conf == null) return false;			
			if(!gameIsEnd) return false;			
			// Only evaluated after game end. Example: start 10, end at Time.time 70 gives taskTime
			// 60, which passes with iParam1 90 and fails with iParam1 45.
			if(taskTime <= conf.iParam1) return true;
			return false;
		}
	}

	public void OnGameStart(FTaskTarget t){
		gameIsEnd = false;
		// The start is taken from the game manager and later subtracted from Time.time, so both
		// values must be on the same clock.
		playStartTime = FGameManager.Instance.GameStartTime;
	}
	public void OnGameEnd(FTaskTarget t){
		gameIsEnd = true;
		taskTime = Time.time - playStartTime;
	}
}
/// <summary>
/// Snapshots the player's health at game end and completes when that snapshot is at least
/// conf.iParam1.
/// </summary>
public class TaskBloodLimit:FTask
{	
	protected float curBlood;            //角色当前的血量  
	protected FPawn player;              
	/// <summary>
	/// The huge default stays in place until a player birth is seen; in the ratio subclass it
	/// drives the ratio toward 0, for example 50 / 1e10 * 100 truncates to 0.
	/// </summary>
	protected float maxBlood = 1e+10f;        //当前任务关卡角色的可用的最大血量

	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onBirthOf += OnBirthOf;
		tm.onEndGame += OnGameEnd;		
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) 
				return false;
			if(curBlood >= conf.iParam1) 
				return true;
			return false;
		}
	}
	
	public void OnBirthOf(FTaskTarget t){
		// Only the first player birth is kept; later births are ignored because player is already
		// set.
		if(player != null) return;
		if(t == null) return;		
		if(t.obj == null) return;		
		// Accepts either a player pawn or a player vehicle; both are stored in the FPawn field,
		// and any other object leaves player null so a later birth can still be picked up.
		player = t.obj as FPlayerPawn;
		if(player == null)
		{
		    player = t.obj as FPlayerVehicle;
			if(player == null)
				return;
		}
		maxBlood = player.maxHealth;
		// curBlood only gets a real value in OnGameEnd; until then IsComplete compares iParam1
		// against 0.
		curBlood = 0;
	}
	
	public void OnGameEnd(FTaskTarget t){
		if(player == null) return;
		curBlood = player.Health;
	}
}
/// <summary>
/// Same health snapshot, but completes on a percentage of max health instead of an absolute value.
/// </summary>
public class TaskBloodRatioLimit:TaskBloodLimit
{
		
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			if(maxBlood <= 0) return false;
			// The float ratio is truncated, not rounded. Example: curBlood 45 and maxBlood 60 give
			// 75, which passes iParam1 70; a value of 74.9 would become 74.
			int ratio = (int)(curBlood / maxBlood *100);			
			if(ratio >= conf.iParam1) return true;			
			return false;
		}
	}
}

/// <summary>
/// Tracks multi-kill streak levels reported by the manager and completes when the highest level
/// reached is at least conf.iParam1. rounds archives the peak level of each finished streak.
/// </summary>
public class TaskMultiKill:FTask
{
	public int maxMultiKill;
	private int curMultiKill;
	public List<int> rounds = new List<int>();
	

	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onEndGame += OnGameEnd;
		tm.onMultiKillOf += OnMultiKillOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			if(maxMultiKill >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		rounds.Clear();
		curMultiKill = 0;
		maxMultiKill = 0;
	}
	
	public void OnGameEnd(FTaskTarget t){
		// Closes the streak still open at game end so it also appears in rounds.
		if(curMultiKill > 0) rounds.Add(curMultiKill);
	}

	
	public void OnMultiKillOf(FTaskTarget t){
		if(t == null) return;	
		if(!(t.obj is FPawn)) return;
		FPawn pawn = t.obj as FPawn;

		// Events whose pawn is human-controlled are ignored.
		if(pawn.IsHummanControlled())return;

		FTaskTargetMultiKill killInfo = t as FTaskTargetMultiKill;
		if(killInfo == null) return;
		// When a new streak starts, the previous streak's level is archived before it is replaced.
		if(killInfo.startNewMultiKill && curMultiKill > 0){//新回合开始
			rounds.Add(curMultiKill);
			curMultiKill = 0;
		}
		// The level is copied from the event, not incremented here. Trace: levels 2, 3, then a new
		// streak at 2 give rounds [3], curMultiKill 2 and maxMultiKill 3.
		curMultiKill = killInfo.multiKillLevel;
		if(curMultiKill > maxMultiKill) maxMultiKill = curMultiKill;
	}
}

/// <summary>
/// Counts headshots on non-human pawns, optionally restricted to one soldier tag, and completes at
/// conf.iParam1.
/// </summary>
public class TaskHeadShoot:FTask
{
	public int curHeadShootNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onShootHeadOf += OnShootHeadOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curHeadShootNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curHeadShootNum = 0;
	}
	
	public void OnShootHeadOf(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn.IsHummanControlled()) return;
		
		FTableMgr tm = FTableMgr.Instance;
		if(tm == null) return;
		if(tm.soldierBaseTable == null) return;
		tdrStruct.ResSoldierBase soldierBase = tm.soldierBaseTable.FindRecord(pawn.npcResId);
		if(soldierBase == null) return;
		if(conf == null) return;
		// With iParam2 > 0, only soldiers whose table iTag equals it are counted; otherwise every
		// headshot counts. Pawns without a soldierBase record are never counted.
		if(conf.iParam2 > 0)
		{
			if(soldierBase.iTag == conf.iParam2)
				curHeadShootNum++;
		}
		else
		{
			curHeadShootNum++;
		}
	}
}

/// <summary>
/// Records the distinct weapon types the player has fired since game start; completes when the type
/// in conf.iParam1 is among them.
/// </summary>
public class TaskUseWeapon:FTask
{
	protected List<int> usedWeaponTypes = new List<int>();
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onPlayerFire += OnPlayerFire;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			if(usedWeaponTypes.Count <= 0) return false;
			for(int i = 0, iLenDetail = usedWeaponTypes.Count; i < iLenDetail; i++)
			{
				if(conf.iParam1 == usedWeaponTypes[i])
					return true;
			}
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		usedWeaponTypes.Clear();
	}
	
	public void OnPlayerFire(FTaskTarget t){
		if(t == null) return;
		if(t.obj == null) return;
		FPlayerController player = t.obj as FPlayerController;
		if(player == null) return;
		FWeaponManager wm = player.MyWeaponManager;
		if(wm == null) return;
		FWeapon curWpn = wm.currentWeapon;
		if(curWpn == null) return;
		
		FTableMgr tm = FTableMgr.Instance;
		if(tm == null) return;
		// The type comes from the weapon that is current at the moment of firing, looked up by its
		// weaponResId.
		tdrStruct.ResWeaponType wpnType = tm.weaponTypeTable.FindRecord(curWpn.weaponResId);
		if(wpnType == null) return;
		
		// This scan keeps the list free of duplicates, so Count equals the number of distinct
		// types; TaskJustUseWeapon relies on that.
		for(int i = 0, iLenDetail = usedWeaponTypes.Count; i < iLenDetail; i++)
		{
			if(usedWeaponTypes[i] == wpnType.iWeaponType)
				return;
		}
		
		usedWeaponTypes.Add(wpnType.iWeaponType);
	}
}
/// <summary>
/// Completes only if exactly one distinct type was fired and that type is conf.iParam1. Example:
/// [3] with iParam1 3 is true; [3, 5] is false.
/// </summary>
public class TaskJustUseWeapon:TaskUseWeapon
{
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			if(usedWeaponTypes.Count <= 0) return false;
			if(usedWeaponTypes.Count > 1) return false;
			if(usedWeaponTypes[0] == conf.iParam1) return true;
			return false;
		}
	}
}

/// <summary>
/// Counts grenade skill uses by human-controlled pawns. The skill tasks that follow repeat this
/// pattern and differ only in which ESkillType they count.
/// </summary>
public class TaskUseGrenade:FTask
{
	private int curUseGrenadeNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curUseGrenadeNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUseGrenadeNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		// Unlike the headshot task, only human-controlled pawns count here.
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;		
		if(skill.skillType == ESkillType.ESkillType_Grenade) curUseGrenadeNum ++;
	}
}

/// <summary>
/// Counts cure skill uses by human-controlled pawns and completes at conf.iParam1.
/// </summary>
public class TaskUseHeal:FTask
{
	private int curUseHealNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curUseHealNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUseHealNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;
		if(skill.skillType == ESkillType.ESkillType_Cure) curUseHealNum ++;
	}
}

/// <summary>
/// Counts rocket-launch skill uses by human-controlled pawns and completes at conf.iParam1.
/// </summary>
public class TaskUseRocket:FTask
{
	private int curUseRocketNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get
		{
			if(conf == null) return false;
			
			if(curUseRocketNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUseRocketNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;		
		if(skill.skillType == ESkillType.ESkillType_LaunchRocket) curUseRocketNum ++;
	}
}
/// <summary>
/// Counts plane skill uses by human-controlled pawns and completes at conf.iParam1.
/// </summary>
public class TaskUsePlane:FTask
{
	private int curUsePlaneNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curUsePlaneNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUsePlaneNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;
		if(skill.skillType == ESkillType.ESkillType_Plane) curUsePlaneNum ++;
	}
}
/// <summary>
/// Counts focus-attack skill uses by human-controlled pawns and completes at conf.iParam1.
/// </summary>
public class TaskUseFocusAtk:FTask
{
	private int curUseFocusAtkNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curUseFocusAtkNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUseFocusAtkNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;
		if(skill.skillType == ESkillType.ESkillType_FocusAtk) curUseFocusAtkNum ++;
	}
}

/// <summary>
/// Counts bomb skill uses by human-controlled pawns and completes at conf.iParam1.
/// </summary>
public class TaskUseBomb:FTask
{
	private int curUseBombNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onUseSkillBy += OnUseSkillBy;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			if(conf == null) return false;
			
			if(curUseBombNum >= conf.iParam1) return true;
			return false;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		curUseBombNum = 0;
	}
	
	public void OnUseSkillBy(FTaskTarget t){
		if(t == null) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn pawn = t.obj as FPawn;
		if(pawn == null) return;
		if(!pawn.IsHummanControlled()) return;
		
		FTaskTargetUseSkill skill = t as FTaskTargetUseSkill;
		if(skill == null) return;
		if(skill.skillType == ESkillType.ESkillType_Bomb) curUseBombNum ++;
	}
}

/// <summary>
/// Counts kills of pawns whose soldier-table iTag equals conf.iParam1. It needs conf.iParam2 such
/// kills, with a default of 1.
/// </summary>
public class TaskKillTarget:FTask
{
	private int killedTaretNum;
	public FPawn lastKilled;
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onKillOf += OnKillOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get{
			int killCount = 1;
			// Example: iParam2 0 means 1 kill is needed; iParam2 5 means 5.
			if(conf != null) killCount = conf.iParam2 > 0 ? conf.iParam2 : 1;
			return killedTaretNum >= killCount;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		killedTaretNum = 0;
	}
	
	public void OnKillOf(FTaskTarget t){
		if(t == null) return;
		
		if(t is FTaskTargetRescued) return;
		
		if(!(t.obj is FPawn)) return;
		
		FPawn p = t.obj as FPawn;
		if(p==null) return;
		
		FTableMgr tm = FTableMgr.Instance;
		if(tm == null) return;
		
		if(tm.soldierBaseTable == null) return;
		tdrStruct.ResSoldierBase soldierBase = tm.soldierBaseTable.FindRecord(p.npcResId);
		if(soldierBase == null) return;
		
		if(conf == null) return;
		if(soldierBase.iTag == conf.iParam1)
		{
			killedTaretNum ++;
			// Updated only for kills that match the target tag, unlike the same-named field in
			// TaskKillAllEnemy.
			lastKilled = t.obj as FPawn;
		}
	}
}
/// <summary>
/// Counts escape events delivered on the onKillOf channel and completes when the count reaches
/// conf.iParam1.
/// </summary>
public class TaskEscapeUnit:FTask
{
	private int totalEscapeNum = 1;
	private int curEscapeNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		
		// The threshold is copied once at registration, so conf must already be set and later
		// changes to conf are not seen.
		totalEscapeNum = conf.iParam1;
		
		tm.onStarGame += OnGameStart;
		tm.onKillOf += OnKillOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get
		{
			return curEscapeNum >= totalEscapeNum;
		}
	}
	public void OnGameStart(FTaskTarget t){
		curEscapeNum = 0;
	}
	public void OnKillOf(FTaskTarget t){		
		if(t == null) return;		
		// Any FTaskTargetEscape counts, whichever pawn it carries.
		if(!(t is FTaskTargetEscape)) return;		
		curEscapeNum++;
	}
}
/// <summary>
/// Counts only escapes of pawns whose npcResId equals conf.iParam2, and shows the target and the
/// progress on the HUD tips panel.
/// </summary>
public class TaskEscapeUnitBoss:FTask
{
	private int totalEscapeNum = 1;
	 int npcResId = 0;
	private int curEscapeNum;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		
		totalEscapeNum = conf.iParam1;
		npcResId = conf.iParam2;
		
		tm.onStarGame += OnGameStart;
		tm.onKillOf += OnKillOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get
		{
			return curEscapeNum >= totalEscapeNum;
		}
	}

    private FLevelProcessTips _levelProcessTips = null;
	public void OnGameStart(FTaskTarget t){
	    curEscapeNum = 0;
        // The HUD may not exist yet at game start, so the tips panel is fetched by a coroutine
        // started on the task manager.
        FTaskManager.Instance.StartCoroutine(LoadProcessTips());
        
		
	}    

    private IEnumerator LoadProcessTips()
    {
       // Polls once per frame until the player controller, its HUD and the tips panel all exist;
       // there is no timeout.
       while( (null == FPlayerController.Instance) ||
          (null == FPlayerController.Instance.MyHUD ) ||
          (null == FPlayerController.Instance.MyHUD.LevelProcessTips))
        {
            yield return new WaitForEndOfFrame();
        }

        _levelProcessTips = FPlayerController.Instance.myHUD.LevelProcessTips;
        if (null != _levelProcessTips)
        {
            _levelProcessTips.ShowEscapeTotal(totalEscapeNum);
        }
    }

	public void OnKillOf(FTaskTarget t){
		if(t == null) return;		
		if(!(t is FTaskTargetEscape)) return;    	
    	FPawn p = t.obj as FPawn;
    	if(p!=null && p.npcResId == npcResId)
    	{
    		curEscapeNum++;
            
            // Escapes that happen before the panel is found still count but are not displayed.
            if (null != _levelProcessTips)
            {
                _levelProcessTips.ShowEscapeProcess(curEscapeNum);
            }
    	}
	}
}

/// <summary>
/// Adds gold from events into FGameManager.GoldCount, capped at conf.iParam1, and completes when
/// the cap is reached.
/// </summary>
public class TaskGoldLimit : FTask
{
    private bool isStartGame = false;
    /// <summary>
    /// Overwritten by conf.iParam1 in RegisterToManager.
    /// </summary>
    private int goldLimit = 999999;
    private FLevelProcessTips _levelProcessTips = null;
    private FGameManager _gameManager = null;

    public override void RegisterToManager()
    {
        isStartGame = false;
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null) return;

        this.goldLimit = conf.iParam1;

        tm.onStarGame += OnGameStart;
        tm.onGetGold += OnGetGold;
        tm.tasks.Add(this);
    }

    public void OnGameStart(FTaskTarget t)
    {
        isStartGame = true;
        // OnGetGold dereferences this cached manager, so gold events are expected only after
        // onStarGame.
        this._gameManager = FGameManager.Instance;
        FTaskManager.Instance.StartCoroutine(LoadProcessTips());
    }

    private IEnumerator LoadProcessTips()
    {
        while ((null == FPlayerController.Instance) ||
           (null == FPlayerController.Instance.MyHUD) ||
           (null == FPlayerController.Instance.MyHUD.LevelProcessTips))
        {
            yield return new WaitForEndOfFrame();
        }

        _levelProcessTips = FPlayerController.Instance.myHUD.LevelProcessTips;
        if (null != _levelProcessTips)
        {
            _levelProcessTips.ShowGetGoldTotal(goldLimit);
        }
    }

    public void OnGetGold(FTaskTarget t)
    {
        if (!(t is FTaskTargetGetGold)) return;
        // Only a boxed int param is used; events carrying any other param type are ignored.
        if (t.param is int)
        {
            int new_goldCount = (int)t.param;
            int goldCount = this._gameManager.GoldCount + new_goldCount;
            // Example: limit 100, current 90 and a pickup of 25 give 115, which is stored as 100;
            // through this path GoldCount never exceeds the limit.
            this._gameManager.GoldCount = goldCount > goldLimit ? goldLimit : goldCount;

            if (null != _levelProcessTips)
            {
                _levelProcessTips.ShowGetGoldProcess(_gameManager.GoldCount);
            }
        }
    }

    public override bool IsComplete
    {
        get
        {
            // isStartGame keeps the task incomplete before game start even if GoldCount is already
            // at the limit.
            if (isStartGame && this._gameManager != null && this._gameManager.GoldCount >= goldLimit)
            {
                return true;
            }

            return false;
        }
    }
}

/// <summary>
/// Counts hostage rescues. The required number is derived from the level's spawn waves when the
/// level becomes ready.
/// </summary>
public class TaskSaveHostage : FTask
{
	private int requiredHostageNum = 1;
    private int savedHostageNum;	
	private bool taskIsReady;
	public FPawn lastSaved;
	
	public override void RegisterToManager()
	{
		FTaskManager tm = FTaskManager.Instance;
		if (tm==null) return;
		tm.onStarGame += OnGameStart;
		tm.onLevelReady += OnLevelReady;		
		tm.onKillOf += OnKillOf;
		tm.tasks.Add(this);
	}
	public override bool IsComplete
	{
		get
		{
			// taskIsReady keeps the task incomplete until OnLevelReady has computed the
			// requirement; on a level that is not an FTaskLevel it never becomes ready.
			return taskIsReady && savedHostageNum >= requiredHostageNum;
		}
	}
	
	public void OnGameStart(FTaskTarget t){
		savedHostageNum = 0;
		taskIsReady = false;
	}
	public void OnLevelReady(FTaskTarget t)
	{
		FGameManager gm = FGameManager.GetGameManagerSlow();
		if(gm == null) return;
		
		FGameLevelBase level = gm.GameLevel;
		if(level == null) return;
		
		if(!(level is FTaskLevel)) return;
		FTaskLevel taskLevel = level as FTaskLevel;

		// Zeroed first so that a repeated OnLevelReady recomputes the total instead of adding to
		// it.
		requiredHostageNum = 0;//先清空
		
		FTLSpawnWaveItem spawnWave = null;
		int loopTimes = 0;
		int tmpTimes = 0;
		for(int j = 0, jLenDetail = taskLevel.spawnWaves.Length; j < jLenDetail; j++)
		{
			spawnWave = taskLevel.spawnWaves[j];
			// Example: a wave with 2 hostage items and RepeatCount 3 adds 6; another wave with 1
			// hostage and RepeatCount 0 is treated as one pass and adds 1, for a total of 7.
			loopTimes = spawnWave.RepeatCount > 0 ? spawnWave.RepeatCount : 1;			
            tmpTimes = 0;
			for(int i = 0, iLenDetail = spawnWave.spawnItems.Length; i < iLenDetail; i++)
			{
                if(spawnWave.spawnItems[i].pawnType == EPawnType.EPawnType_Hostage)
                    tmpTimes++;
			}
            requiredHostageNum += tmpTimes * loopTimes;
		}
		
		taskIsReady = true;
		
		
	}
	public void OnKillOf(FTaskTarget t){
		if(t == null) return;		
		// Only rescue events count; they share the onKillOf channel with ordinary kills.
		if(!(t is FTaskTargetRescued)) return;	
		savedHostageNum++;
		lastSaved = t.obj as FPawn;
	}
}

/// <summary>
/// Counts onHire events and completes at conf.iParam1; the counter is never reset on game start.
/// </summary>
public class TaskHireFriend : FTask
{
    private int hiredFriendNum;
    public override void RegisterToManager()
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null) return;
        tm.onHire += OnHireOf;
        tm.tasks.Add(this);
    }
    public override bool IsComplete
    {
        get
        {
            if (conf == null) return false;

            if (hiredFriendNum >= conf.iParam1) return true;
            return false;
        }
    }

    public void OnHireOf(FTaskTarget t)
    {
        // Every event increments the count, whatever it carries.
        hiredFriendNum++;
    }
}
