/*
 * Collects per-round gameplay statistics into a protocol.ClientSecRoundEnd record, which callers
 * assign through SecRoundEnd before Start runs. Gameplay code calls the public On… and Update…
 * hooks as events happen. Each hook folds its arguments into counts, totals, maxima and minima on
 * that record, and uses private timestamps and counters for anything measured between two events
 * (buff start and end, invincibility windows, reload start and finish, one-second fire windows).
 * Start stamps the game type and earlier revive costs, and SummaryStat fills the end-of-round
 * fields from the global managers. Minimum fields treat 0 as "not yet set", and durations are
 * stored as whole milliseconds taken from Time.time differences.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most handlers write through data without a null check, so SecRoundEnd must be assigned before
/// the first event arrives. Only a few hooks return early when data is null: OnDropBuffHealHealth,
/// the armor buff pair, OnWeaponGrenadeDamage, the grenade reload end, the fast reload,
/// OnPlayerSwitchWeapon and OnWeaponRedSuzakuFastReload.
/// </summary>
public class FDesertStar : MonoBehaviour
{
	/// <summary>
	/// Largest value a short can hold. RecordLansquenetAttr compares armor against it before
	/// narrowing to short, so an armor value above 32767 is stored as 32767 instead of wrapping to
	/// a negative number.
	/// </summary>
	private const int SHORT_MAX_VALUE = 0x7fff; // 16 bit max
    /// <summary>
    /// The record every hook accumulates into. Its contents are read only through the SecRoundEnd
    /// property, and this component never allocates or resets it.
    /// </summary>
    private protocol.ClientSecRoundEnd data;
    /// <summary>
    /// A plain accessor. The setter has to run before Start, otherwise Start logs an error and
    /// returns before it caches the camera and screen centre or sets the game type.
    /// </summary>
    public protocol.ClientSecRoundEnd SecRoundEnd { get { return this.data; } set { this.data = value; } }
    /// <summary>
    /// Cached in Start and used by OnPlayerHitTarget to project hit points to screen space. If it
    /// is null there, that method tries Camera.main again and skips the hit.
    /// </summary>
    private Camera mainCamera;
    /// <summary>
    /// Screen centre in pixels. OnPlayerHitTarget measures each hit's pixel offset from this point,
    /// and the offsets add up into iHitRangeDifference.
    /// </summary>
    private float screenCenterX;
    private float screenCenterY;
    /// <summary>
    /// Running sum of yaw degrees from UpdateFreeMoveRoleCircle, kept as a float so partial turns
    /// carry over between calls before the total is divided into whole 360° turns.
    /// </summary>
    private float roleCircleTotal;
    /// <summary>
    /// Time.time when the current attack buff began. A value at or below 0.01 is read as "no buff
    /// started", so an end event with no start records nothing.
    /// </summary>
    private float attackBuffStartTime;
    /// <summary>
    /// Start time of the most recent attack buff with resource id 7443–7452. It serves both as the
    /// reference for the next activation interval and for the cast-time measurement when the buff
    /// ends.
    /// </summary>
    private float qbz97_atkBuffStartTime;
    /// <summary>
    /// Same role as the field above, for buff id 7454.
    /// </summary>
    private float barretm95_atkBuffStartTime;
    /// <summary>
    /// Time.time when the player's aircraft was created. It is reset to 0 after a destroy is
    /// recorded, so a second destroy without a create only logs a warning.
    /// </summary>
    private float playerAircraftCreateTime;
    /// <summary>
    /// Attacks made by the current aircraft, reset when a new one is created and folded into the
    /// per-aircraft min/max when it is destroyed.
    /// </summary>
    private int thisPlayerSummonAircarftAttackCount;
    /// <summary>
    /// Start of the current invincibility window. A value at or below 0.1 makes the end handler log
    /// a warning instead of recording a duration.
    /// </summary>
    private float lastInvisibleTime;
    /// <summary>
    /// Damage events reported by OnPlayerTakeDamage while invincible. The count is handed to
    /// AddInvincibleData at window end and then cleared.
    /// </summary>
    private int invincibleSufferDamageCount;
    /// <summary>
    /// True between an invincibility start and its end. OnMonsterAttack also reads it to tell
    /// whether a hit on the player lands inside a window.
    /// </summary>
    private bool isLastInvisible;
    /// <summary>
    /// Time.time of the last shot that counted as ammo, used to measure the gap to the next such
    /// shot. The 0 start value makes the first shot only set the timestamp.
    /// </summary>
    private float lastShotTime;
    /// <summary>
    /// Last fire times for the vehicle gun and rocket, passed by ref into OnPlayerVehicleFire,
    /// which updates them.
    /// </summary>
    private float vehicleGunLastShootTime;
    private float vehicleRocketLastShootTime;
    /// <summary>
    /// One-second fire window state for the main weapon: window start, shots counted and damage
    /// summed. CalcuShootAmmoInSecond reads and updates all three by ref.
    /// </summary>
    private float calcuMainWeaponShootPerSecondStartTime;
    private int calcuMainWeaponShootPerSecondShootCount;
    private float mainWeaponTotalDamagePerSecond;
    /// <summary>
    /// The same one-second window state for the off-hand weapon, kept apart so the two weapons'
    /// per-second peaks do not mix.
    /// </summary>
    private float calcuSubWeaponShootPerSecondStartTime;
    private int calcuSubWeaponShootPerSecondShootCount;
    private float subWeaponTotalDamagePerSecond;
    /// <summary>
    /// Consecutive counted shots fired under the ammo buff. A counted shot without the buff resets
    /// it, and OnPlayerLostAmmoBuff folds it into the clip-buff shot min/max.
    /// </summary>
    private int shootCountFromAmmoBuffStart;
    /// <summary>
    /// Time.time of the last armor buff gain. OnLostArmorBuff measures the buff duration from it
    /// and ignores losses while it is still below 0.01.
    /// </summary>
    private float gainArmorBuffTime;
    /// <summary>
    /// Reload start times for the hand weapon and, on vehicle levels, the vehicle gun and rocket.
    /// Reload success subtracts them from the current time.
    /// </summary>
    private float startReloadTime;
    private float vehicleGunStartReloadTime;
    private float vehicleRocketStartReloadTime;
    /// <summary>
    /// Grenade reload start, stored as whole milliseconds (Time.time × 1000, floored) rather than
    /// seconds, unlike the other timestamps here.
    /// </summary>
    private int lastReloadTime;
    /// <summary>
    /// Reference time for charge-level timing, set when OnWeaponXSChargeTimeChanged receives a
    /// charge number of 0 or less. It is in whatever unit the caller passes as time.
    /// </summary>
    protected float firstChargeTime = 0.0f;
    /// <summary>
    /// Per-skill reference timestamps. A value below 0.1 means the skill has not been seen yet, so
    /// that call only stores the time and later calls turn the gap into an interval.
    /// </summary>
    private float lastUseGrenadeTime;
    private float lastUseRPGTime;
    private float lastUseFocusAttackTime;
    private float lastUseCallAircraftTime;
    private float lastUseBladeSkillTime;
    private float lastUseRobotTransformTime;
    private float lastUseSpitFireTime;
    /// <summary>
    /// Start of the current flamethrower cast (skill 7007), set on every use so OnLansSkillEnd can
    /// compute the cast length.
    /// </summary>
    private float lastUseSpitFireStartTime;
    private float lastUseSnowFoxAttackTime;
    private float lastUseMonkeyAttackTime;
    /// <summary>
    /// Damage on targets with id 8000 or more during the current turret transformation. It is reset
    /// on each transform start and after each end is recorded.
    /// </summary>
    private int robotTransformAttackDamage;
    private float transformToTurretStartTime;
    /// <summary>
    /// Monster hits on the player during the current invincibility window, counted by
    /// OnMonsterAttack and folded into the per-window min/max when the window ends.
    /// </summary>
    private int attackPlayerFromThisInvincible;
    /// <summary>
    /// Float accumulators for camera drag distance and hit offset. The running total is kept as a
    /// float and only the total is truncated when written, so sub-pixel amounts are not lost on
    /// each call.
    /// </summary>
    private float gunsightMoveDISTCache;
    private float hitRangeDifferenceCache;
    /// <summary>
    /// Time of the first buff 7421 trigger on weapon 104017, the reference for its CD interval.
    /// weaponT2BuffStartTime below it is refreshed on every trigger and used for cast length.
    /// </summary>
    private float lastTriggerWeaponT2ParallelTime;
    private float weaponT2BuffStartTime;
    private float scarBuffStartTime;
    private float ammoBuffStartTime;
    /// <summary>
    /// Whether ammo buff 4004 is active. OnPlayerAddBuff checks it to close a running segment when
    /// the buff is re-applied, and OnPlayerRemoveBuff checks it to ignore duplicate removals.
    /// </summary>
    private bool isInAmmoBuff;

    protected void Start()
    {
        // Without a record nothing can be stamped, so Start stops here. This leaves mainCamera
        // null, and OnPlayerHitTarget will retry Camera.main on its first call.
        if (this.data == null)
        {
            FDebug.LogError("secRoundEnd is NULL!");
            return;
        }

        this.mainCamera = Camera.main;
        // Screen.width / 2 is integer division before the float conversion, so an odd width of
        // 1081 gives a centre of 540, not 540.5.
        this.screenCenterX = Screen.width / 2;
        this.screenCenterY = Screen.height / 2;

        // Game type codes: PVP double room 3, six-player room 4, any other PVP room 5, challenge
        // 2, everything else 1. SummaryStat runs the same mapping at round end and overwrites this
        // value.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (FPVPManger.Instance.roomType == protocol.RoomType.RoomType_Double)
                data.iGameType = 3;
            else if (FPVPManger.Instance.roomType == protocol.RoomType.RoomType_Six)
                data.iGameType = 4;
            else
                data.iGameType = 5;
        }
        else if (FGlobalMiscData.Instance.IsChlgMode())
        {
            data.iGameType = 2;
        }
        else
        {
            data.iGameType = 1;
        }

        // Adds the diamond cost of each revive already used this challenge, indexes 0 to
        // ChlgReviveTimes−1. With ChlgReviveTimes = 2 this adds cost(0) + cost(1) on top of
        // whatever the field already held.
        for (int i = 0; i < FGlobalPlayerData.Instance.ChlgReviveTimes; i++)
        {
            data.iRoundCostMoney1 += FFightChlgRevive.GetRevieveNeedDiamond(i);
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Counts a rebirth only in challenge or team PVE mode. Both branches increment the same field,
    /// and rebirths in other modes are not recorded.
    /// </summary>
    public void OnPlayerControllerReborn()
    {
        if (FGlobalMiscData.Instance.IsChlgMode())
        {
            data.iRoundModeRoleReviveTotal += 1;
        }
		else if (FGlobalMiscData.Instance.IsTeamPVEMode())
		{
			data.iRoundModeRoleReviveTotal += 1;
		}
	}

    public void OnPlayerWeaponAtkBuffChanged(bool isInAtkBuff, float atkBuffRate, int buffResID)
    {
        // The flag selects between opening a buff (count it and track the highest rate) and
        // closing one (measure how long it lasted).
        if (isInAtkBuff)
        {
            attackBuffStartTime = Time.time;
            data.iRoundAddAtkBuffCount++;
            // The rate is scaled by 1000 and truncated, so 0.25 is stored as 250. The QBZ97 and
            // Barret fields further down use a scale of 100 for the same argument.
            int percent = (int)(atkBuffRate * 1000f);
            if (percent > data.iRoundAddAtkBuffMax)
            {
                data.iRoundAddAtkBuffMax = percent;
            }
        }
        else
        {
            // Skips the duration when no start was recorded. The start time is not cleared
            // afterwards, so each end measures from the latest start.
            if (attackBuffStartTime > 0.01f)
            {
                // Elapsed time in whole milliseconds. A start at 10.0 s and an end at 12.35 s give
                // 2350.
                int totalTime = (int)((Time.time - attackBuffStartTime) * 1000f);

                if (totalTime > data.iRoundAddAtkBuffTimeMax)
                {
                    data.iRoundAddAtkBuffTimeMax = totalTime;
                }
                if (totalTime > 0)
                {
                    // 0 is the "unset" marker for the minimum, so the first positive duration is
                    // taken as is and later ones only replace it when smaller. Zero-length buffs
                    // never become the minimum.
                    if (data.iRoundAddAtkBuffTimeMin == 0 || totalTime < data.iRoundAddAtkBuffTimeMin)
                    {
                        data.iRoundAddAtkBuffTimeMin = totalTime;
                    }
                }
                data.iRoundAddAtkBuffTimeTotal += totalTime;
            }
        }

        // Buff ids 7443–7452 feed the QBZ97 fields and id 7454 feeds the Barret95 fields. These
        // are tracked in addition to the generic attack buff statistics above.
        if (buffResID >= 7443 && buffResID <= 7452)
        {
            if (isInAtkBuff)
            {
                // Gap in ms since the previous activation of this buff range. On the first
                // activation the start time is still 0, so the gap equals the whole Time.time in
                // ms.
                int curInterval = (int)((Time.time - qbz97_atkBuffStartTime) * 1000);
                if (data.iRoundQBZ97CDMin == 0 || data.iRoundQBZ97CDMin > curInterval)
                    data.iRoundQBZ97CDMin = curInterval;

                qbz97_atkBuffStartTime = Time.time;

                // Compares against the rate × 100 before truncation, then stores the truncated
                // value. A rate of 0.3 records 30.
                if (data.iRoundQBZ97AddDamPerMax < atkBuffRate * 100f)
                    data.iRoundQBZ97AddDamPerMax = (int)(atkBuffRate * 100f);
            }
            else
            {
                // Cast time runs from the latest activation to this end. The start is not reset,
                // so a repeated end adds its duration again from the same start.
                if (qbz97_atkBuffStartTime > 0)
                {
                    int totalTime = (int)((Time.time - qbz97_atkBuffStartTime) * 1000);
                    if (data.iRoundQBZ97CastTimeMax < totalTime)
                        data.iRoundQBZ97CastTimeMax = totalTime;
                    data.iRoundQBZ97CastTimeTotal += totalTime;
                }
            }
        }
        else if (buffResID == 7454)
        {
            if (isInAtkBuff)
            {
                int curInterval = (int)((Time.time - barretm95_atkBuffStartTime) * 1000);
                if (data.iRoundBarret95CDMin == 0 || data.iRoundBarret95CDMin > curInterval)
                    data.iRoundBarret95CDMin = curInterval;

                barretm95_atkBuffStartTime = Time.time;

                if (data.iRoundBarret95AddDamPerMax < atkBuffRate * 100f)
                    data.iRoundBarret95AddDamPerMax = (int)(atkBuffRate * 100f);
            }
            else
            {
                if (barretm95_atkBuffStartTime > 0)
                {
                    int totalTime = (int)((Time.time - barretm95_atkBuffStartTime) * 1000);
                    if (data.iRoundBarret95CastTimeMax < totalTime)
                        data.iRoundBarret95CastTimeMax = totalTime;
                    data.iRoundBarret95CastTimeTotal += totalTime;
                }
            }
        }
    }

    public void OnPlayerAirCarftStateChange(bool isCreate)
    {
        // A create resets the per-aircraft attack count. A destroy records the aircraft's lifetime
        // and attack count, in that order.
        if (isCreate)
        {
            playerAircraftCreateTime = Time.time;
            thisPlayerSummonAircarftAttackCount = 0;
        }
        else
        {
            if (playerAircraftCreateTime > 0)
            {
                // Lifetime in ms. Created at 30.0 s and destroyed at 45.5 s gives 15500.
                int creatTime = (int)((Time.time - playerAircraftCreateTime) * 1000f);
                if (creatTime > data.iRoundUAVTimeMax)
                {
                    data.iRoundUAVTimeMax = creatTime;
                }
                if (creatTime > 0)
                {
                    if (data.iRoundUAVTimeMin == 0 || creatTime < data.iRoundUAVTimeMin)
                    {
                        data.iRoundUAVTimeMin = creatTime;
                    }
                }
                data.iRoundUAVTimeTotal += creatTime;
                playerAircraftCreateTime = 0f;
            }
            else
            {
                FDebug.LogWarning("invalid OnPlayerAirCarftStateChange, isCreate=" + isCreate);
            }

            // The attack count min/max is updated only for aircraft that attacked at least once,
            // so an aircraft that never fired leaves the minimum untouched.
            if (thisPlayerSummonAircarftAttackCount > 0)
            {
                if (thisPlayerSummonAircarftAttackCount > data.iRoundUAVAtkCountMax)
                {
                    data.iRoundUAVAtkCountMax = thisPlayerSummonAircarftAttackCount;
                }
                if (data.iRoundUAVAtkCountMin == 0 || thisPlayerSummonAircarftAttackCount < data.iRoundUAVAtkCountMin)
                {
                    data.iRoundUAVAtkCountMin = thisPlayerSummonAircarftAttackCount;
                }
            }
        }
    }

    public void OnPlayerSummonAirCarftAttack(int finalDamage, int hitTaregetId, bool isPretrateDamage, int mutiRaycastIndex)
    {
        // Damage statistics cover only targets with id 8000 or more, while the attack count below
        // counts any non-penetrating real round whatever it hit.
        if (hitTaregetId >= 8000)
        {
            if (finalDamage > data.iRoundUAVAtkDamageMax)
            {
                data.iRoundUAVAtkDamageMax = finalDamage;
            }
            if (finalDamage > 0)
            {
                if (data.iRoundUAVAtDamagekMin == 0 || finalDamage < data.iRoundUAVAtDamagekMin)
                {
                    data.iRoundUAVAtDamagekMin = finalDamage;
                }
            }
            data.iRoundUAVAtkDamageTotal += finalDamage;
        }
        // Penetration follow-ups and rays that IsRealAmmo rejects are excluded, so one shot counts
        // once even if it produces several damage events.
        if (!isPretrateDamage && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
        {
            thisPlayerSummonAircarftAttackCount++;
            data.iRoundUAVAtkCountTotal++;
        }
    }

    public void OnFriendBorn(int friendLevel, int battlePower)
    {
        // Flags that a friend joined and overwrites level and power, so with several friends only
        // the last one's values remain.
        data.iFirendsHelpInfo = 1;
        data.iFirendsHelpLevel = friendLevel;
        data.iFirendsHelpPower = battlePower;
    }

    public void OnFriendAttack(int finalDamage, int hitTargetId)
    {
        if (hitTargetId >= 8000)
        {
            data.iFirendsHelpSkillDamageTotal += finalDamage;
        }
    }

    public void OnFriendMakeSkillDmg(List<protocol.CSMatchSkillResultData> skillDataList)
    {
        // Hands each entry to the int overload, which sums only entries with target id 8000 or
        // more. The list and its entries are not null-checked.
        for (int i = 0; i < skillDataList.Count; i++ )
        {
            protocol.CSMatchSkillResultData resultData = skillDataList[i];
            this.OnFriendMakeSkillDmg(resultData.iDamage, resultData.iTargetId);
        }
    }

	public void OnFriendMakeSkillDmg(int finalDamage, int targetId)
	{
		if (targetId >= 8000)
		{
			data.iFirendsHelpSkillDamageTotal += finalDamage;
		}
	}

    /// <summary>
    /// Static lookup of the scene's FPVPMapExportInfo objects. Exactly one is expected. With zero
    /// or several, it logs the length error and then the "null" error, and returns map id 0.
    /// </summary>
    public static int GetPVPMapId()
    {
        FPVPMapExportInfo[] exportInfos = GameObject.FindObjectsOfType(typeof(FPVPMapExportInfo)) as FPVPMapExportInfo[];
        
        if (exportInfos != null)
        {
            if (exportInfos.Length == 1)
            {
                return exportInfos[0].PVPMapId;
            }

            FDebug.LogError("invalid FPVPMapExportInfo[] exportInfos, lenth=" + exportInfos.Length);
        }
        FDebug.LogError("GetPVPMapId failed, exportInfos is null!");
        return 0;
    }

    /// <summary>
    /// Fills the end-of-round fields. Besides data, it needs FGameManager, FTaskManager,
    /// FPlayerController with a pawn, and the PVP and challenge managers to exist, because most of
    /// those are used without null checks.
    /// </summary>
    public void SummaryStat(bool isPlayerWin)
    {
        if (this.data == null)
        {
            FDebug.LogError("SummaryStat failed, secRoundEnd is NULL!");
            return;
        }
        if (FGameManager.Instance == null)
        {
            FDebug.LogError("SummaryStat failed, FGameManager.Instance is NULL!");
            return;
        }
        
        // Game time is truncated to an int in whatever unit FTaskResult.GameTime reports.
        data.iRoundTimeUse = (int)FTaskResult.GameTime;
        
        data.iUserATKComboMax = FTaskManager.Instance.MaxMultiKill;
        
        // Fills main and off-hand weapon star and type from storage. A missing player detail logs
        // an error and leaves those fields as they were.
        RecordPlayerWeaponInfo();

		if(FGlobalMiscData.Instance.IsPVPMode())
		{
            data.iRoundMapID = GetPVPMapId();
        }
        else
        {
            data.iRoundMapID = 0;
        }

        // End type codes: 0 for a win, 2 for a loss by giving up, 1 for any other loss.
        if (isPlayerWin)
        {
            data.iRoundEndType = 0;
        }
        else
        {
            if (FGameManager.Instance.isGiveUp)
            {
                data.iRoundEndType = 2;
            }
            else
            {
                data.iRoundEndType = 1;
            }
        }

        data.iRoundExp = 0;
        data.iRoundCostVit = 0;
        
        // PVP rounds report the ladder score change and zero out star rating and gold. Other modes
        // report stars and gold from FTaskResult and a PVP score of 0.
        if(FGlobalMiscData.Instance.IsPVPMode())
        {
            data.iRoundRate = 0;
            data.iRoundGold = 0;
            data.iRoundPVPScore = FPVPManger.Instance.ResultMgr.ladderExpChanged;
        }
        else
        {
            data.iRoundRate = FTaskResult.StarNum;
            data.iRoundGold = FTaskResult.TotalMoney;
            data.iRoundPVPScore = 0;
        }
        
        data.iRoundMoney = 0;
        // The player's current health at round end. MyPawn must exist at this point.
        data.iHPEndCount = FPlayerController.Instance.MyPawn.Health;
        
        this.data.tClientEndTime = Utility.DateTimeToTDRDatetime( System.DateTime.Now);

        // Both challenge branches record the level-skip data at most once per manager, because the
        // isSendSkipLvTest flag is set right after RecordChlgJumpLevel. Later SummaryStat calls
        // only refresh the level id.
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (!FChallengeNewManager.Instance.isSendSkipLvTest)
            {
                // The score threshold is scaled by 1000 and truncated before being passed on. The
                // call goes through FGameManager.Instance.DesertStar rather than this.
                FGameManager.Instance.DesertStar.RecordChlgJumpLevel(FChallengeNewManager.Instance.CurrentBattleLevelIndex, FChallengeNewManager.Instance.CheckIsNewChlgSkip(), 
                    FGlobalPlayerData.Instance.ChlgTotalScore, (int)(FChallengeNewManager.Instance.SkipChlgScoreCrit*1000));
                FChallengeNewManager.Instance.isSendSkipLvTest = true;
            }
            // The level id is stored one-based: battle level index 0 is reported as 1.
            data.iRoundChallengeModeLevelID = FChallengeNewManager.Instance.CurrentBattleLevelIndex+1;
        }
        else
        {
            if (FGameManager.Instance != null && FChallengeManager.Instance != null && FChallengeManager.IsChlging && !FChallengeManager.Instance.isSendSkipLvTest)
            {
                // Actual level = passedIdx + 2 − addLvNum. For example passedIdx 3 with addLvNum 1
                // gives 4.
                FGameManager.Instance.DesertStar.RecordChlgJumpLevel((FChallengeManager.levels4Show.passedIdx + 2 - FChallengeManager.levels4Show.addLvNum), FChallengeManager.Instance.CheckIsChlgSkip(), FGlobalPlayerData.Instance.ChlgTotalScore, (int)(FChallengeManager.Instance.SkipChlgScoreCrit * 1000));
                FChallengeManager.Instance.isSendSkipLvTest = true;
            }

            data.iRoundChallengeModeLevelID = FChallengeManager.GetChlgSmallLevelIndex();
        }
        
        // Game type is recomputed with the same mapping Start uses, so the final record reflects
        // the mode at round end.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (FPVPManger.Instance.roomType == protocol.RoomType.RoomType_Double)
                data.iGameType = 3;
            else if (FPVPManger.Instance.roomType == protocol.RoomType.RoomType_Six)
                data.iGameType = 4;
            else
                data.iGameType = 5;
        }
        else if (FGlobalMiscData.Instance.IsChlgMode())
        {
            data.iGameType = 2;
        }
        else
        {
            data.iGameType = 1;
        }
        
        // Special type 1 for blast mode, 2 for mercenary KOF, 3 for festival. If none applies, the
        // field keeps whatever value it already had.
        if (FPVPManger.Instance.IsBlastMode())
        {
            data.iRoundSpecialGameType = 1;
        }
        else if (FPVPManger.Instance.IsLansquenetKOF())
        {
            data.iRoundSpecialGameType = 2;
        }
        else if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.Festival)
        {
            data.iRoundSpecialGameType = 3;
        }

        // Expedition fields are filled only if the relevant manager exists. Otherwise they keep
        // their earlier values.
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.Expedition)
        {
            if (FGameRoot.Instance.expeditionMgr != null)
            {
                data.iRoundExpeditionModeEnterCount = FGameRoot.Instance.expeditionMgr.GetTodayUsedCnt();
                data.iRoundExpeditionModeLevelID = FGameRoot.Instance.expeditionMgr.GetCurExpeditionIdx();
            }
            if (FGameManager.Instance != null)
            {
                data.iRoundExpeditionModeHostageDieCount = FGameManager.Instance.hostageDeathCount;
            }
        }
    }

    private void RecordPlayerWeaponInfo()
    {
        // Looks up the main role's equipped weapons. Each hand is filled independently, so a
        // missing off-hand weapon still leaves the main-hand fields set.
        int roleGid = StorageModule.Instance.GetMainRoleGID();
        protocol.PlayListDetail playerDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleGid);
        if (playerDetail == null)
        {
            FDebug.LogError("RecordPlayerWeaponStar failed, playerDetail is null!");
            return;
        }
         
        FWeaponProp mainWeaponProp = StorageModule.Instance.GetWeaponInfo(playerDetail.iMainHandID);
        if (mainWeaponProp != null)
        {
            data.iRoundMainWeaponStar = mainWeaponProp.weaponDetail.bQuality;
            data.iRoundMainGunType = mainWeaponProp.weaponDetail.iResId;
        }

        FWeaponProp offHandWeaponProp = StorageModule.Instance.GetWeaponInfo(playerDetail.iOffHandID);
        if (offHandWeaponProp != null)
        {
            data.iRoundSubWeaponStar = offHandWeaponProp.weaponDetail.bQuality;
            data.iRoundSubGunType = offHandWeaponProp.weaponDetail.iResId;
        }
    }

    /// <summary>
    /// The initial HP is overwritten by each new pawn, while iUserHP keeps the highest HP seen
    /// across pawn creations and max-HP changes.
    /// </summary>
    public void OnCreatePlayerPawn(int curHP)
    {
        data.iUserInitHP = curHP;
        if (curHP > data.iUserHP)
        {
            data.iUserHP = curHP;
        }
    }

    /// <summary>
    /// The vehicle's starting HP. The latest vehicle created overwrites earlier ones.
    /// </summary>
    public void OnCreatePlayerVehicle(int vehicleInitHP)
    {
        data.iRoundCarHP = vehicleInitHP;
    }
    
    public void OnPlayerMaxHPChanged(int newMaxHP)
    {
        if (newMaxHP > data.iUserHP)
        {
            data.iUserHP = newMaxHP;
        }
    }

    /// <summary>
    /// Damage of zero or less returns before anything is counted, so the &gt; 0 test further down
    /// is always true once reached.
    /// </summary>
    public void OnPlayerTakeDamage(int finalDamage, bool isInvincible)
    {
        if (finalDamage <= 0)
        {
            return;
        }

        if (finalDamage > data.iAttackUserMax)
        {
            data.iAttackUserMax = finalDamage;
        }
        if (finalDamage>0)
        {
            if (data.iAttackUserMin == 0 || finalDamage < data.iAttackUserMin)
            {
                data.iAttackUserMin = finalDamage;
            }
        }

        data.iAttackUserCount++;
        // Total damage and the HP reduction sum receive the same amount, so both totals move
        // together.
        data.iAttackUserTotal += finalDamage;
        data.iHPReduceCount += finalDamage;

        // Only the count is kept here. OnPlayerInvincibleChanged hands it to AddInvincibleData
        // when the window closes and then clears it.
        if (isInvincible)
        {
            invincibleSufferDamageCount++;
        }
    }

    /// <summary>
    /// The overall heal stats take every call. The heal is then split by isMidikitHeal into medikit
    /// or skill stats, and only the skill branch counts events.
    /// </summary>
    public void OnPlayerHealDamage(int healValue, bool isMidikitHeal)
    {
        if (healValue > data.iHPAddRateMax)
        {
            data.iHPAddRateMax = healValue;
        }
        if (healValue>0)
        {
            if (data.iHPAddRateMin == 0 || healValue < data.iHPAddRateMin)
            {
                data.iHPAddRateMin = healValue;
            }
        }

        // Despite its name, this field sums heal amounts rather than counting heal events.
        data.iHPAddCount += healValue;

        if (isMidikitHeal)
        {
            if (healValue > data.iMedikitAddHPMax)
            {
                data.iMedikitAddHPMax = healValue;
            }
            if (healValue>0)
            {
                if (data.iMedikitAddHPMin == 0 || healValue < data.iMedikitAddHPMin)
                {
                    data.iMedikitAddHPMin = healValue;
                }
            }
            data.iMedikitAddHPTotal += healValue;
        }
        else
        {
            if (healValue > data.iSkillAddHPMax)
            {
                data.iSkillAddHPMax = healValue;
            }
            if (healValue>0)
            {
                if (data.iSkillAddHPMin == 0 || healValue < data.iSkillAddHPMin)
                {
                    data.iSkillAddHPMin = healValue;
                }
            }
            data.iSkillAddHPCount++;
            data.iSkillAddHPTotal += healValue;
        }
    }

    public void OnPlayerInvincibleChanged(bool bInvisible)
    {
        // A start records the time. An end closes the window only if a start was seen, and folds
        // in the hit count and duration.
        if (bInvisible)
        {
            isLastInvisible = true;
            lastInvisibleTime = Time.time;
        }
        else
        {
            if (isLastInvisible)
            {
                isLastInvisible = false;

                // The window's hit count comes from OnMonsterAttack while isLastInvisible was
                // true. It is reset to 0 after folding, even when the duration is rejected below.
                if (attackPlayerFromThisInvincible > data.iRoundInvincibleBuffGethitMax)
                {
                    data.iRoundInvincibleBuffGethitMax = attackPlayerFromThisInvincible;
                }
                if (attackPlayerFromThisInvincible>0)
                {
                    if (data.iRoundInvincibleBuffGethitMin == 0 || attackPlayerFromThisInvincible < data.iRoundInvincibleBuffGethitMin)
                    {
                        data.iRoundInvincibleBuffGethitMin = attackPlayerFromThisInvincible;
                    }
                }
                attackPlayerFromThisInvincible = 0;

                if (lastInvisibleTime > 0.1f)
                {
                    // Window length in ms. From 20.0 s to 23.2 s gives 3200, which goes into the
                    // total, min, max and the detail array.
                    int lastMilliseconds = (int)((Time.time - lastInvisibleTime) * 1000.0f);
                    data.iUserGodTimeTotal += lastMilliseconds;

                    if (lastMilliseconds>0)
                    {
                        // iUserGodTimeMix is the minimum window length, using the same
                        // 0-means-unset rule as the other minimums.
                        if (data.iUserGodTimeMix == 0 || lastMilliseconds < data.iUserGodTimeMix)
                        {
                            data.iUserGodTimeMix = lastMilliseconds;
                        }
                    }
                    if (lastMilliseconds > data.iUserGodTimeMax)
                    {
                        data.iUserGodTimeMax = lastMilliseconds;
                    }
                    // Passes the window length and the damage events counted by OnPlayerTakeDamage
                    // while invincible, which is a different counter from the monster hit count
                    // above.
                    AddInvincibleData((uint)lastMilliseconds, invincibleSufferDamageCount);
                    
                    invincibleSufferDamageCount = 0;
                }
                else
                {
                    FDebug.LogWarning("invalid OnPlayerInvincibleChanged, lastInvisibleTime=" + lastInvisibleTime);
                }
            }
        }
    }

    /// <summary>
    /// A uint of 0 is the only value the guard rejects. Zero-length windows count neither in
    /// iUserGodTimeCount nor in the detail array.
    /// </summary>
    public void AddInvincibleData(uint invincibleDuration, int hitCount)
    {
        if (invincibleDuration <= 0)
        {
            return;
        }
        // The overall count goes up before the capacity check, so it keeps counting windows after
        // astRoundInvincibleDetail is full, while their details are dropped with a warning.
        data.iUserGodTimeCount++;

        if (data.iRoundInvincibleCount >= data.astRoundInvincibleDetail.Length)
        {
            FDebug.LogWarning("iRoundInvincibleCount " + data.iRoundInvincibleCount + " data.astRoundInvincibleDetail.Length=" + data.astRoundInvincibleDetail.Length);
            return;
        }

        data.astRoundInvincibleDetail[data.iRoundInvincibleCount].dwInvincibleDuration = invincibleDuration;
        // The hit count is narrowed to short.
        data.astRoundInvincibleDetail[data.iRoundInvincibleCount].nInvincibleHitCount = (short)hitCount;

        data.iRoundInvincibleCount++;
    }

    /// <summary>
    /// The diamond cost is added before validation, so it counts even when the revive count is
    /// rejected.
    /// </summary>
    public void OnPlayerRevive(int costDiamond, int reviveCount)
    {
        data.iRoundCostMoney1 += costDiamond;
        // reviveCount is the running total from the caller and must strictly increase. On success
        // the death count is set equal to it, replacing anything OnPlayerDied had added.
        if (reviveCount > data.iRoleReviveCount)
        {
            data.iRoleReviveCount = reviveCount;
            data.iRoleDeathCount = data.iRoleReviveCount;
        }
        else
        {
            FDebug.LogError("Invalid reviveCount count! reviveCount=" + reviveCount + ", data.iRoleReviveCount=" + data.iRoleReviveCount);
        }
    }

    /// <summary>
    /// Adds one death. OnPlayerRevive can later overwrite this with the revive total.
    /// </summary>
    public void OnPlayerDied()
    {
        data.iRoleDeathCount++;
    }

    public void OnPlayerShot(int finalDamage, int targetId, float kickBack, 
        bool isAWP, bool isCritical, bool isPretrate, bool isHitHead, 
        int mutiRaycastIndex, bool isMainWeapon, float chlgDmgBuffRatio, float distance,
        int weaponResId, bool isAffactAmmoBuff, float inaccuracy)
    {
        // Index 255 is excluded from the maximum ray index, so it never raises iRoundGunPillMax.
        if (mutiRaycastIndex != 255 && mutiRaycastIndex > data.iRoundGunPillMax)
        {
            data.iRoundGunPillMax = mutiRaycastIndex;
        }

        // On vehicle levels, main-weapon shots also feed the vehicle gun stats through the shared
        // helper. The regular gun statistics below still run for the same shot.
        if (FGlobalMiscData.Instance.IsVehicleLevel() && isMainWeapon)
        {
            OnPlayerVehicleFire(finalDamage, targetId, isPretrate, mutiRaycastIndex, 
                ref vehicleGunLastShootTime,ref data.iRoundCarGunAttackCount,
                ref data.iRoundCarGunAttackCDMin,ref data.iRoundCarGunDamageMax,
                ref data.iRoundCarGunDamageMin,ref data.iRoundCarGunDamageTotal);
        }
        
        if(FGlobalMiscData.Instance.IsPVPMode())
        {
            // Hit distance is stored in thousandths, so 12.5 becomes 12500. The min ignores 0.
            int hitRange = (int)(distance * 1000);
            if(hitRange > data.iPVPHitRangeMax) {
                data.iPVPHitRangeMax = hitRange;
            }
            if(hitRange > 0) {
                if(data.iPVPHitRangeMin == 0 || hitRange < data.iPVPHitRangeMin) {
                    data.iPVPHitRangeMin = hitRange;
                }
            }
        }

        // Only shots that count as ammo (not penetration follow-ups) measure the gap between
        // shots. The first such shot only sets lastShotTime.
        if (!isPretrate && FControllerActionSender.IsShouldCalcuAmmo(mutiRaycastIndex))
        {
            if (lastShotTime > 0.1f)
            {
                int shotCDTime = (int)((Time.time - lastShotTime) * 1000f);
                if (shotCDTime > data.iUserGunAttackCDMax)
                {
                    data.iUserGunAttackCDMax = shotCDTime;
                }
                if (shotCDTime>0)
                {
                    if (data.iUserGunAttackCDMin == 0 || shotCDTime < data.iUserGunAttackCDMin)
                    {
                        data.iUserGunAttackCDMin = shotCDTime;
                    }
                }
            }

            lastShotTime = Time.time;
        }

        // Damage statistics use only targets with id 8000 or more. Attack counts, recoil and
        // inaccuracy further down apply whatever the target.
        if (targetId >= 8000)
        {
            // Totals take the damage as received, before the challenge damage buff is taken out
            // for the min/max figures below.
            data.iUserGunAttackDamageTotal += finalDamage;
            if (isMainWeapon)
                data.iUserMainGunAttackDamageTotal += finalDamage;
            else
                data.iUserSubGunAttackDamageTotal += finalDamage;
            if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                // In challenge or team PVE with a buff ratio of at least 0.5, the damage is
                // divided by (1 + ratio) before min/max. For example 300 with a ratio of 0.5
                // becomes 200.
                if (chlgDmgBuffRatio >= 0.5f)
                {
                    finalDamage = (int)(finalDamage * 1.0f / (1.0f + chlgDmgBuffRatio));
                }
            }

            // Counts a hit as fired from cover when the player's animator reports IsStandUp as
            // false.
            if(FPlayerController.Instance != null && !FPlayerController.Instance.MyAnimator.GetBool("IsStandUp"))
            {
                data.iRoundMonsterShotBunkerCount++;
            }

            if (finalDamage > data.iUserGunAttackMax)
            {
                data.iUserGunAttackMax = finalDamage;
            }
            if (isMainWeapon)
            {
                if (finalDamage > data.iUserMainGunAttackMax)
                {
                    data.iUserMainGunAttackMax = finalDamage;
                }
            }
            else
            {
                if (finalDamage > data.iUserSubGunAttackMax)
                {
                    data.iUserSubGunAttackMax = finalDamage;
                }
            }

            if (finalDamage > 0)
            {
                if (data.iUserGunAttackMin == 0 || finalDamage < data.iUserGunAttackMin)
                {
                    data.iUserGunAttackMin = finalDamage;
                }
                if (isMainWeapon)
                {
                    if (data.iUserMainGunAttackMin == 0 || finalDamage < data.iUserMainGunAttackMin)
                    {
                        data.iUserMainGunAttackMin = finalDamage;
                    }
                }
                else
                {
                    if (data.iUserSubGunAttackMin == 0 || finalDamage < data.iUserSubGunAttackMin)
                    {
                        data.iUserSubGunAttackMin = finalDamage;
                    }
                }
            }

            // The "no AWP" min/max leaves out both AWP shots and critical hits. Critical hits get
            // their own min/max just below.
            if (!isAWP && !isCritical)
            {
                if (finalDamage > data.iUserNoAWPAttackMax)
                {
                    data.iUserNoAWPAttackMax = finalDamage;
                }
                if (finalDamage > 0)
                {
                    if (data.iUserNoAWPAttackMin == 0 || finalDamage < data.iUserNoAWPAttackMin)
                    {
                        data.iUserNoAWPAttackMin = finalDamage;
                    }
                }
            }
            if (isCritical)
            {
                if (finalDamage > data.iUserGunAttackCritMax)
                {
                    data.iUserGunAttackCritMax = finalDamage;
                }
                if (finalDamage > 0)
                {
                    if (data.iUserGunAttackCritMin == 0 || finalDamage < data.iUserGunAttackCritMin)
                    {
                        data.iUserGunAttackCritMin = finalDamage;
                    }
                }
            }

            // Hit, crit and headshot counts use the same ammo test as the shot counters, so
            // penetration follow-ups on the same shot are not counted again.
            if (!isPretrate && FControllerActionSender.IsShouldCalcuAmmo(mutiRaycastIndex))
            {
                data.iUserGunAttackHitCount++;

                if (isCritical)
                {
                    data.iUserGunAttackHitCritCount++;
                }
                if (isHitHead)
                {
                    data.iUserGunAttackHitHeadCount++;
                }

                // Weapon resource 102016 has its own fire and crit counters, filled only by
                // counted hits on targets with id 8000 or more.
                if (weaponResId == 102016)
                {
                    data.iRoundGunBarrettFireCount++;
                    if (isCritical)
                        data.iRoundGunBarrettCritCount++;
                }
            }
        }

        if (!isPretrate && FControllerActionSender.IsShouldCalcuAmmo(mutiRaycastIndex))
        {
            data.iUserGunAttackCount++;

            if (isMainWeapon)
                data.iUserMainGunAttackCount++;
            else
                data.iUserSubGunAttackCount++;

            // Counted shots under the ammo buff extend the current streak, and any counted shot
            // without the buff resets it to 0.
            if (isAffactAmmoBuff)
            {
                data.iRoundAddClipBuffShotTotal++;
                ++shootCountFromAmmoBuffStart;
            }
            else
            {
                shootCountFromAmmoBuffStart = 0;
            }

            // Counted shots add to both shot count and damage in their weapon's one-second window.
            if (isMainWeapon)
            {
                CalcuShootAmmoInSecond(ref calcuMainWeaponShootPerSecondStartTime, ref calcuMainWeaponShootPerSecondShootCount, ref mainWeaponTotalDamagePerSecond,
                        ref data.iRoundMainWeaponShotSecond, ref data.iRoundMainWeaponDamageSecond, finalDamage, true);
            }
            else
            {
                CalcuShootAmmoInSecond(ref calcuSubWeaponShootPerSecondStartTime, ref calcuSubWeaponShootPerSecondShootCount, ref subWeaponTotalDamagePerSecond,
                        ref data.iRoundSubWeaponShotSecond, ref data.iRoundSubWeaponDamageSecond, finalDamage, true);
            }
        }
        else if (finalDamage > 0)
        {
            if (isMainWeapon)
            {
                CalcuShootAmmoInSecond(ref calcuMainWeaponShootPerSecondStartTime, ref calcuMainWeaponShootPerSecondShootCount, ref mainWeaponTotalDamagePerSecond,
                        ref data.iRoundMainWeaponShotSecond, ref data.iRoundMainWeaponDamageSecond, finalDamage, false);
            }
            else
            {
                CalcuShootAmmoInSecond(ref calcuSubWeaponShootPerSecondStartTime, ref calcuSubWeaponShootPerSecondShootCount, ref subWeaponTotalDamagePerSecond,
                        ref data.iRoundSubWeaponShotSecond, ref data.iRoundSubWeaponDamageSecond, finalDamage, false);
            }
        }

        // Recoil is scaled by 100 and truncated, so 0.35 becomes 35. The minimum ignores 0.
        int recoilCount = (int)(kickBack * 100);
        if (recoilCount > data.iUserRecoilMax)
        {
            data.iUserRecoilMax = recoilCount;
        }
        if (recoilCount > 0)
        {
            if (data.iUserRecoilMin == 0 || recoilCount < data.iUserRecoilMin)
            {
                data.iUserRecoilMin = recoilCount;
            }
        }

        // Inaccuracy is scaled by 100 and truncated. Only the maximum is kept, per hand.
        int inaccuracyInt = (int)(inaccuracy * 100);
        if (isMainWeapon)
        {
            if (inaccuracyInt > data.iMainWeaponInaccuracyMax) {
                data.iMainWeaponInaccuracyMax = inaccuracyInt;
            }
        }
        else
        {
            if (inaccuracyInt > data.iSubWeaponInaccuracyMax) {
                data.iSubWeaponInaccuracyMax = inaccuracyInt;
            }
        }
    }

    /// <summary>
    /// Closes the ammo buff shot streak into min/max and clears it. Streaks of 0 leave the minimum
    /// unchanged.
    /// </summary>
    public void OnPlayerLostAmmoBuff()
    {
        if (shootCountFromAmmoBuffStart > data.iRoundAddClipBuffShotMax)
        {
            data.iRoundAddClipBuffShotMax = shootCountFromAmmoBuffStart;
        }
        if (shootCountFromAmmoBuffStart > 0)
        {
            if (data.iRoundAddClipBuffShotMin == 0 || shootCountFromAmmoBuffStart < data.iRoundAddClipBuffShotMin)
            {
                data.iRoundAddClipBuffShotMin = shootCountFromAmmoBuffStart;
            }
        }
        shootCountFromAmmoBuffStart = 0;
    }

    public void OnDropBuffHealHealth(int healValue)
    {
        if (data == null)
        {
            return;
        }

        data.iRoundAddHpBuffGetCount++;
        // There is no positive-value guard here, so a heal of 0 becomes the minimum only while it
        // is still 0 and is then replaced by the next heal.
        data.iRoundAddHpBuffMax = Mathf.Max(healValue, data.iRoundAddHpBuffMax);
        if (data.iRoundAddHpBuffMin == 0 || healValue < data.iRoundAddHpBuffMin)
        {
            data.iRoundAddHpBuffMin = healValue;
        }
        data.iRoundAddHpBuffTotal += healValue;
    }
    public void OnGainArmorBuff(int addArmorValue)
    {
        if (data == null)
        {
            return;
        }

        // Records count and min/max of the armor gained and stamps the gain time. Armor amounts
        // are not summed; only the duration total is kept by OnLostArmorBuff.
        data.iRoundAddDefBuffGetCount++;
        data.iRoundAddDefBuffMax = Mathf.Max(addArmorValue, data.iRoundAddDefBuffMax);
        if (data.iRoundAddDefBuffMin == 0 || addArmorValue < data.iRoundAddDefBuffMin)
        {
            data.iRoundAddDefBuffMin = addArmorValue;
        }
        gainArmorBuffTime = Time.time;
    }
    public void OnLostArmorBuff(int addArmorValue)
    {
        if (data == null)
        {
            return;
        }
        // Losses before any gain are ignored. The gain time is not cleared afterwards, so each
        // loss measures from the most recent gain.
        if (gainArmorBuffTime < 0.01f)
        {
            return;
        }

        // Duration in ms. A gain at 8.0 s and loss at 13.25 s gives 5250. A non-positive result is
        // only written to the debug log.
        int localTimeMilliSec = (int)((Time.time - gainArmorBuffTime) * 1000);
        if (localTimeMilliSec > 0)
        {
            data.iRoundAddDefBuffTimeTotal += localTimeMilliSec;
            data.iRoundAddDefBuffTimeMax = Mathf.Max(localTimeMilliSec, data.iRoundAddDefBuffTimeMax);
            if (data.iRoundAddDefBuffTimeMin == 0 || localTimeMilliSec < data.iRoundAddDefBuffTimeMin)
            {
                data.iRoundAddDefBuffTimeMin = localTimeMilliSec;
            }
        }
        else
        {
            FDebug.LogForDebug("invalid buffDurtaion=" + localTimeMilliSec + ",addArmorValue=" + addArmorValue);
        }
    }
    /// <summary>
    /// Tumbling one-second window. The first call opens it, and calls within 1 s add to it. The
    /// first call at or after start + 1 s writes the window's count and damage into the round
    /// maxima if higher, then opens a new window with the current shot.
    /// </summary>
    private void CalcuShootAmmoInSecond(ref float startTime, 
        ref int totalShootCountInSecond,
        ref float totalDamageInSecond, ref int iRoundShotSecond, ref int iRoundDamageSecond,
        float damage, bool isCalcuAmmo)
    {
        // A start time at or below 0.01 means no window is open yet, so this call opens one.
        if (startTime <= 0.01f)
        {
            startTime = Time.time;
            if (isCalcuAmmo)
            {
                totalShootCountInSecond = 1;            
            }
            totalDamageInSecond = damage;
        }
        else
        {
            // Example: shots at 10.0, 10.4 and 10.9 s fall into one window (count 3). A shot at
            // 11.2 s closes it, offers 3 and the summed damage to the round maxima, and starts a
            // new window at 11.2 with count 1.
            if (Time.time < startTime + 1f)
            {
                if (isCalcuAmmo)
                {
                    totalShootCountInSecond++;
                }
                totalDamageInSecond += damage;
            }
            else
            {
                if (totalShootCountInSecond > iRoundShotSecond)
                {
                    iRoundShotSecond = totalShootCountInSecond;
                }
                // Damage is summed as a float and truncated only when compared and stored.
                if ((int)totalDamageInSecond > iRoundDamageSecond)
                {
                    iRoundDamageSecond = (int)totalDamageInSecond;
                }

                startTime = Time.time;
                if (isCalcuAmmo)
                {
                    totalShootCountInSecond = 1;
                }
                totalDamageInSecond = damage;
            }
        }
    }

    public void OnPlayerReloadStateChanged(bool bStartReload, bool isReloadSuccess, float weaponReloadTime, bool isMainHand, int fillAmmoCount = 0)
    {
        // On vehicle levels the main hand reload also feeds the vehicle gun stats and the off-hand
        // feeds the rocket stats. The regular reload stats below still run.
        if (FGlobalMiscData.Instance.IsVehicleLevel())
        {
            if (isMainHand)
            {
                OnPlayerVehicleReload(bStartReload, isReloadSuccess, weaponReloadTime, fillAmmoCount, ref vehicleGunStartReloadTime, 
                    ref data.iRoundCarGunReloadTimeMin, ref data.iRoundCarGunReloadBulletMax, ref data.iRoundCarGunReloadCount);
            }
            else
            {
                OnPlayerVehicleReload(bStartReload, isReloadSuccess, weaponReloadTime, fillAmmoCount, ref vehicleRocketStartReloadTime, 
                    ref data.iRoundCarRocketReloadTimeMin, ref data.iRoundCarRocketReloadBulletMax, ref data.iRoundCarRocketReloadCount);
            }
        }

        // Start and success can arrive in the same call. The start time is set first, so such a
        // call measures a duration of about 0.
        if (bStartReload)
        {
            startReloadTime = Time.time;
        }

        if (isReloadSuccess)
        {
            data.iUserReloadCount++;
            if (isMainHand)
                data.iUserMainWeaponReloadCount++;
            else
                data.iUserSubWeaponReloadCount++;
            // Elapsed reload time is capped at the weapon's nominal reload time. A 2.5 s reload on
            // a 2.0 s weapon is recorded as 2000 ms. Only the minimum is kept.
            int miniseconds = (int)((Time.time - startReloadTime) * 1000f);
            if (miniseconds > (int)(weaponReloadTime * 1000f))
            {
                miniseconds = (int)(weaponReloadTime * 1000f);
            }
            if (miniseconds > 0)
            {
                if (data.iUserReloadTimeMin == 0 || miniseconds < data.iUserReloadTimeMin)
                {
                    data.iUserReloadTimeMin = miniseconds;
                }
            }
            if (fillAmmoCount > data.iRoundRoleReloadBulletMax)
            {
                data.iRoundRoleReloadBulletMax = fillAmmoCount;
            }
        }
    }

    public void OnWeaponGrenadeDamage(List<protocol.CSMatchSkillResultData> skillData)
    {
        if (data == null)
        {
            return;
        }

        // Null entries are skipped. Only entries with target id 8000 or more add damage.
        for (int i = 0; i < skillData.Count; i++)
        {
            protocol.CSMatchSkillResultData tmpData = skillData[i];
            if (tmpData == null)
            {
                continue;
            }

            if (tmpData.iTargetId >= 8000)
            {
                data.iRoundMfourGrenadeDamageTotal += tmpData.iDamage;
                data.iRoundMfourGrenadeDamageMax = Mathf.Max(data.iRoundMfourGrenadeDamageMax, tmpData.iDamage);

                data.iRoundGrenadeDamageTotal += tmpData.iDamage;
                data.iRoundGrenadeDamageMax = Mathf.Max(data.iRoundMfourGrenadeDamageMax, tmpData.iDamage);
            }
        }

        // Each call counts one throw, whether or not any entry was a valid target.
        data.iRoundMfourGrenadeCount++;

        data.iRoundGrenadeCount++;
    }

    /// <summary>
    /// Only the start time is recorded, in whole ms. Both arguments are unused.
    /// </summary>
    public void OnGrenadeReloadBegin(int num, int grenadeCharge)
    {
        lastReloadTime = Mathf.FloorToInt(Time.time * 1000);
    }

    public void OnGrenadeReloadEnd(int num, int grenadeCharge)
    {
        if (data == null)
        {
            return;
        }

        // Reload duration in whole ms from the begin stamp. The grenade CD minimum takes the same
        // value, and both are updated only when this reload is faster than the stored minimum.
        int reloadTime = Mathf.FloorToInt(Time.time * 1000) - lastReloadTime;
        if (data.iRoundMfourGrenadeCDMin == 0 || reloadTime < data.iRoundMfourGrenadeCDMin)
        {
            data.iRoundMfourGrenadeCDMin = reloadTime;
            data.iRoundGrenadeCDMin = reloadTime;
        }
    }

    /// <summary>
    /// Any positive charge level adds to the total. Levels 1–4 also have their own counters, and
    /// higher levels count only in the total.
    /// </summary>
    public void OnWeaponXSChargeNumChanged(int chargeNum)
    {
        if (chargeNum <= 0)
        {
            return;
        }

        data.iRoundFalconBurstArrowCount++;

        if (chargeNum == 1)
        {
            data.iRoundFalconBurstArrowCount1++;
        }
        else if (chargeNum == 2)
        {
            data.iRoundFalconBurstArrowCount2++;
        }
        else if (chargeNum == 3)
        {
            data.iRoundFalconBurstArrowCount3++;
        }
        else if (chargeNum == 4)
        {
            data.iRoundFalconBurstArrowCount4++;
        }
    }

    public void OnWeaponXSChargeTimeChanged(int chargeNum, float time)
    {
        // A charge number of 0 or less marks the start of charging and sets the reference time for
        // the per-level timing below.
        if (chargeNum <= 0)
        {
            firstChargeTime = time;
            return;
        }

        if (chargeNum == 1)
        {
            if (data.iRoundFalconBurstArrowTimeMin1 == 0)
            {
                // Time to reach this level in ms, floored. A start at 5.0 and level reached at
                // 5.75 gives 750. The lower of this and the stored value is kept.
                data.iRoundFalconBurstArrowTimeMin1 = Mathf.FloorToInt((time - firstChargeTime) * 1000);
            } else {
                data.iRoundFalconBurstArrowTimeMin1 = Mathf.Min(data.iRoundFalconBurstArrowTimeMin1, Mathf.FloorToInt((time - firstChargeTime) * 1000));
            }
        } 
        else if (chargeNum == 2)
        {
            if (data.iRoundFalconBurstArrowTimeMin2 == 0)
            {
                data.iRoundFalconBurstArrowTimeMin2 = Mathf.FloorToInt((time - firstChargeTime) * 1000);
            } else {
                data.iRoundFalconBurstArrowTimeMin2 = Mathf.Min(data.iRoundFalconBurstArrowTimeMin2, Mathf.FloorToInt((time - firstChargeTime) * 1000));
            }
        } 
        else if (chargeNum == 3)
        {
            if (data.iRoundFalconBurstArrowTimeMin3 == 0)
            {
                data.iRoundFalconBurstArrowTimeMin3 = Mathf.FloorToInt((time - firstChargeTime) * 1000);
            } else {
                data.iRoundFalconBurstArrowTimeMin3 = Mathf.Min(data.iRoundFalconBurstArrowTimeMin3, Mathf.FloorToInt((time - firstChargeTime) * 1000));
            }
        }
        else if (chargeNum == 4)
        {
            if (data.iRoundFalconBurstArrowTimeMin4 == 0)
            {
                data.iRoundFalconBurstArrowTimeMin4 = Mathf.FloorToInt((time - firstChargeTime) * 1000);
            } else {
                data.iRoundFalconBurstArrowTimeMin4 = Mathf.Min(data.iRoundFalconBurstArrowTimeMin4, Mathf.FloorToInt((time - firstChargeTime) * 1000));
            }
        }
    }

    public void OnWeaponXSChargeExplosionRange(float raduis)
    {
        // The maximum is taken on the float radius and then floored, so 3.7 is stored as 3.
        data.iRoundFalconBurstArrowRadiusMax = Mathf.FloorToInt(Mathf.Max(data.iRoundFalconBurstArrowRadiusMax, raduis));
    }

    public void OnWeaponXSChargeImpactDamage(int damage)
    {
        // Impact damage shares the same min/max fields with the explosion damage handled in the
        // next method.
        data.iRoundFalconDamageMax = Mathf.Max(damage, data.iRoundFalconDamageMax);
        if (data.iRoundFalconDamageMin == 0)
        {
            data.iRoundFalconDamageMin = damage;
        } else {
            data.iRoundFalconDamageMin = Mathf.Min(data.iRoundFalconDamageMin, damage);
        }
    }

    public void OnWeaponXSChargeExplosionDamage(List<protocol.CSMatchSkillResultData> skillData)
    {
        if (skillData == null)
        {
            return;
        }
        // The count includes null entries, and that count is what the maximum target count below
        // records.
        int count = skillData.Count;
        for (int i = 0;i < count;++i)
        {
            if (skillData[i] == null)
            {
                continue;
            }
            data.iRoundFalconDamageTotal += skillData[i].iDamage;
            data.iRoundFalconDamageMax = Mathf.Max(skillData[i].iDamage, data.iRoundFalconDamageMax);
            if (data.iRoundFalconDamageMin == 0)
            {
                data.iRoundFalconDamageMin = skillData[i].iDamage;
            } else {
                data.iRoundFalconDamageMin = Mathf.Min(data.iRoundFalconDamageMin, skillData[i].iDamage);
            }
        }
        data.iRoundFalconDamageTargetMax = Mathf.Max(count, data.iRoundFalconDamageTargetMax);
    }

    public void OnWeaponRedSuzakuFastReload(int buffLayers)
    {
        if (data == null)
        {
            return;
        }

        data.iRoundRosefinchCount++;

        // Counts each fast reload and keeps the highest buff layer count seen.
        data.iRoundRosefinchDamagePerMax = Mathf.Max(data.iRoundRosefinchDamagePerMax, buffLayers);
    }

    public void OnPlayerFastReload()
    {
        if (data == null)
        {
            return;
        }

        // Counts toward the general reload total without any timing or bullet statistics.
        data.iUserReloadCount++;
    }

    public void OnPlayerSwitchWeapon()
    {
        if (data == null)
        {
            return;
        }

        data.iChangeGunTimes++;
    }

    public void OnPlayerUseSkill(int skillId)
    {
        // Each known skill id increments its use count. Grenade, RPG, focus attack and aircraft
        // also track an interval: the first use only stores a timestamp and later uses compute the
        // ms difference from the stored time.
        switch (skillId)
        {
            case 1001: // 手雷
                {
                    data.iGrenadesCount++;

                    if (lastUseGrenadeTime < 0.1f)
                    {
                        lastUseGrenadeTime = Time.time;
                    }
                    else
                    {
                        // Interval in ms from the stored use time. Stored at 12.0 s with a use at
                        // 20.5 s gives 8500. The minimum ignores 0.
                        int interval = (int)((Time.time - lastUseGrenadeTime) * 1000);
                        if (interval > data.iGrenadesCDMax)
                        {
                            data.iGrenadesCDMax = interval;
                        }
                        if (interval>0)
                        {
                            if (data.iGrenadesCDMin == 0 || interval < data.iGrenadesCDMin)
                            {
                                data.iGrenadesCDMin = interval;
                            }
                        }
                    }
                }
                break;
            case 1002: // RPG 火箭筒
                {
                    data.iBazookaCount++;

                    if (lastUseRPGTime < 0.1f)
                    {
                        lastUseRPGTime = Time.time;
                    }
                    else
                    {
                        int interval = (int)((Time.time - lastUseRPGTime) * 1000);
                        if (interval > data.iBazookaCDMax)
                        {
                            data.iBazookaCDMax = interval;
                        }
                        if (interval>0)
                        {
                            if (data.iBazookaCDMin == 0 || interval < data.iBazookaCDMin)
                            {
                                data.iBazookaCDMin = interval;
                            }
                        }
                    }
                }
                break;
            case 1004: // 原力攻击，まとめ撃ち
                {
                    data.iAllFireCount++;
                    if (lastUseFocusAttackTime < 0.1f)
                    {
                        lastUseFocusAttackTime = Time.time;
                    }
                    else
                    {
                        int interval = (int)((Time.time - lastUseFocusAttackTime) * 1000);
                        if (interval > data.iAllFireCDMax)
                        {
                            data.iAllFireCDMax = interval;
                        }
                        if(interval>0)
                        {
                            if (data.iAllFireCDMin == 0 || interval < data.iAllFireCDMin)
                            {
                                data.iAllFireCDMin = interval;
                            }
                        }
                    }
                }
                break;
            case 1003: // 紧急治疗，应急医療
                {
                    data.iMedikitCount++;
                }
                break;
            case 1006:  // 探照灯，探照灯
                {
                    data.iLightBulletUseCount++;
                }
                break;
            case 1005:  // 召唤战机
                {
                    
                    // The aircraft call keeps its own use count and interval statistics. Lifetime
                    // and attack figures come from OnPlayerAirCarftStateChange.
                    data.iRoundUAVCount++;

                    if (lastUseCallAircraftTime < 0.1f)
                    {
                        lastUseCallAircraftTime = Time.time;
                    }
                    else
                    {
                        int interval = (int)((Time.time - lastUseCallAircraftTime) * 1000);
                        if (interval > data.iRoundUAVCDMax)
                        {
                            data.iRoundUAVCDMax = interval;
                        }
                        if (interval > 0)
                        {
                            if (data.iRoundUAVCDMin == 0 || interval < data.iRoundUAVCDMin)
                            {
                                data.iRoundUAVCDMin = interval;
                            }
                        }
                    }
                }
                break;
            // Unknown skill ids are ignored.
            default:
                break;
        }
    }

    public void OnPlayerMakeSkillDmg(bool isRocketDmg, bool isGrenade,List<protocol.CSMatchSkillResultData> targets)
    {
        // On vehicle levels rocket damage goes only to the vehicle rocket stats and the method
        // returns, so the bazooka fields are not updated.
        if (FGlobalMiscData.Instance.IsVehicleLevel() && isRocketDmg)
        {
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; ++i)
                {
                    protocol.CSMatchSkillResultData tmpData = targets[i];

                    // The list index is passed as the ray index, so whether each target counts as
                    // a shot depends on IsRealAmmo for that index.
                    OnPlayerVehicleFire(tmpData.iDamage, tmpData.iTargetId, false, i,
                        ref vehicleRocketLastShootTime, ref data.iRoundCarRocketAttackCount,
                        ref data.iRoundCarRocketAttackCDMin, ref data.iRoundCarRocketDamageMax,
                        ref data.iRoundCarRocketDamageMin, ref data.iRoundCarRocketDamageTotal);
                }
            }
            else
            {
                // An empty target list still reports one zero-damage firing, so the shot count and
                // CD can be updated when nothing was hit.
                OnPlayerVehicleFire(0, 0, false, 0,
                    ref vehicleRocketLastShootTime, ref data.iRoundCarRocketAttackCount,
                    ref data.iRoundCarRocketAttackCDMin, ref data.iRoundCarRocketDamageMax,
                    ref data.iRoundCarRocketDamageMin, ref data.iRoundCarRocketDamageTotal);
            }

            return;
        }

        // Outside that case each target goes to the int overload. The list itself is not
        // null-checked.
        for (int i = 0; i < targets.Count; ++i)
        {
            protocol.CSMatchSkillResultData tmpData = targets[i];

            OnPlayerMakeSkillDmg(tmpData.iDamage, tmpData.iTargetId, isRocketDmg, isGrenade);        
        }
    }

    public void OnPlayerMakeSkillDmg(int finalDamage, int targetId, bool isRocketDmg, bool isGrenade)
    {
        if (targetId >= 8000)
        {
            // The rocket flag wins over the grenade flag. Damage with neither flag is not
            // recorded.
            if (isRocketDmg)
            {
                if (finalDamage > data.iBazookaDamageMax)
                {
                    data.iBazookaDamageMax = finalDamage;
                }
                if (finalDamage > 0)
                {
                    if (data.iBazookaDamageMin == 0 || finalDamage < data.iBazookaDamageMin)
                    {
                        data.iBazookaDamageMin = finalDamage;
                    }
                }
                data.iBazookaDamageTotal += finalDamage;
            }
            else if (isGrenade)
            {
                if (finalDamage > data.iGrenadesDamageMax)
                {
                    data.iGrenadesDamageMax = finalDamage;
                }
                if (finalDamage > 0)
                {
                    if (data.iGrenadesDamageMin == 0 || finalDamage < data.iGrenadesDamageMin)
                    {
                        data.iGrenadesDamageMin = finalDamage;
                    }
                }
                data.iGrenadesDamageTotal += finalDamage;
            }
            else
            {
                // don't know what this is...
            }
        }
    }

    public void OnLansUseSkill(int skillId)
    {
        // Mercenary skill uses are grouped by id: 7010 or 7051–7060, 7002, 7004–7006, 7007 and
        // 7061. Each group counts uses and keeps a minimum interval from its stored timestamp,
        // which is set on the first use only.
        if (skillId == 7010 || (skillId >= 7051 && skillId <= 7060)) // 雪狐召唤
        {
            data.iRoundMercenaryFoxSkillCount++;

            if (lastUseSnowFoxAttackTime < 0.1f)
            {
                lastUseSnowFoxAttackTime = Time.time;
            }
            else
            {
                int interval = (int)((Time.time - lastUseSnowFoxAttackTime) * 1000);
                if (interval>0)
                {
                    if (data.iRoundMercenaryFoxSkillCDMin == 0 || interval < data.iRoundMercenaryFoxSkillCDMin)
                    {
                        data.iRoundMercenaryFoxSkillCDMin = interval;
                    }
                }
            }
        }
        else if (skillId == 7002) // 飞刀罩
        {
            data.iRoundMercenaryBladeSkillCount++;

            if (lastUseBladeSkillTime < 0.1f)
            {
                lastUseBladeSkillTime = Time.time;
            }
            else
            {
                int interval = (int)((Time.time - lastUseBladeSkillTime) * 1000);
                if (interval>0)
                {
                    if (data.iRoundMercenaryBladeSkillCDMin == 0 || interval < data.iRoundMercenaryBladeSkillCDMin)
                    {
                        data.iRoundMercenaryBladeSkillCDMin = interval;
                    }
                }
            }
        }
        else if (skillId >= 7004 && skillId <= 7006) // 机械雇佣兵
        {
            data.iRoundMercenaryRobotSkillCount++;
            // Set to 1 on every use rather than counted up.
            data.iRoundMercenaryRobotSkillCountMax = 1;

            if (lastUseRobotTransformTime < 0.1f)
            {
                lastUseRobotTransformTime = Time.time;
            }
            else
            {
                int interval = (int)((Time.time - lastUseRobotTransformTime) * 1000);
                if (interval>0)
                {
                    if (data.iRoundMercenaryRobotSkillCDMin == 0 || interval < data.iRoundMercenaryRobotSkillCDMin)
                    {
                        data.iRoundMercenaryRobotSkillCDMin = interval;
                    }
                }
            }
        }
        else if (skillId == 7007) // 喷火装置
        {
            // The cast start is refreshed on every use, unlike the interval reference below, so
            // OnLansSkillEnd measures from the latest use.
            lastUseSpitFireStartTime = Time.time;
            data.iRoundMercenaryFireManSkillCount++;
            if (lastUseSpitFireTime < 0.1f)
            {
                lastUseSpitFireTime = Time.time;
            }
            else
            {
                int interval = (int)((Time.time - lastUseSpitFireTime) * 1000);
                if (interval>0)
                {
                    if (data.iRoundMercenaryFireManSkillCDMin == 0 || interval < data.iRoundMercenaryFireManSkillCDMin)
                    {
                        data.iRoundMercenaryFireManSkillCDMin = interval;
                    }
                }
            }
        }
        else if (skillId == 7061) // ！！！安德迩的猜拳
        {
            data.iRoundMercenaryMonkeySkillCount++;

            if (lastUseMonkeyAttackTime < 0.1f)
            {
                lastUseMonkeyAttackTime = Time.time;
            }
            else
            {
                int interval = (int)((Time.time - lastUseMonkeyAttackTime) * 1000);
                if (interval>0)
                {
                    if (data.iRoundMercenaryMonkeySkillCDMin == 0 || interval < data.iRoundMercenaryMonkeySkillCDMin)
                    {
                        data.iRoundMercenaryMonkeySkillCDMin = interval;
                    }
                }
            }
        }
        else
        {
            // don't know what this it...
        }
    }

    public void OnLansSkillEnd(int skillId)
    {
        if (skillId == 7007) // 喷火装置
        {
            // Cast time in ms from the latest 7007 start. A start at 40.0 s and end at 43.2 s
            // gives 3200. Nothing checks that a start was seen.
            int castTime = (int)((Time.time - lastUseSpitFireStartTime) * 1000);
            data.iRoundMercenaryFireManSkillCastTimeTotal += castTime;
            if (castTime > data.iRoundMercenaryFireManSkillCastTimeMax)
            {
                data.iRoundMercenaryFireManSkillCastTimeMax = castTime;
            }
            if (castTime>0)
            {
                if (data.iRoundMercenaryFireManSkillCastTimeMin == 0 || castTime < data.iRoundMercenaryFireManSkillCastTimeMin)
                {
                    data.iRoundMercenaryFireManSkillCastTimeMin = castTime;
                }
            }
        }
        else
        {
            // don't know what this it...
        }
    }

    public void OnLansMakeHealHp(int skillId, int Hp)
    {
        // Only heals from the 7010 / 7051–7060 group are recorded. Other skill ids are ignored.
        if (skillId == 7010 || (skillId >= 7051 && skillId <= 7060)) // 雪狐召唤
        {
            if (Hp > data.iRoundMercenaryFoxSkillHPMax)
            {
                data.iRoundMercenaryFoxSkillHPMax = Hp;
            }
            if (Hp>0)
            {
                if (data.iRoundMercenaryFoxSkillHPMin==0 || Hp < data.iRoundMercenaryFoxSkillHPMin)
                {
                    data.iRoundMercenaryFoxSkillHPMin = Hp;
                }
            }
            data.iRoundMercenaryFoxSkillHPTotal += Hp;
        }
        else
        {
            // don't know what this is...
        }
    }

    public void OnLansMakeSkillDmg(int skillId, int finalDamage, int targetId, float distance)
    {
        // Damage is grouped by wider id ranges than OnLansUseSkill uses: the blade group also
        // covers 7011–7020 and the flamethrower group 7031–7040. The first three groups only take
        // targets with id 8000 or more.
        if (skillId == 7010 || (skillId >= 7051 && skillId <= 7060)) // 雪狐召唤
        {
            if (targetId >= 8000)
            {
                if (finalDamage > data.iRoundMercenaryFoxSkillDamageMax)
                {
                    data.iRoundMercenaryFoxSkillDamageMax = finalDamage;
                }
                if (finalDamage>0)
                {
                    if (data.iRoundMercenaryFoxSkillDamageMin == 0 || finalDamage < data.iRoundMercenaryFoxSkillDamageMin)
                    {
                        data.iRoundMercenaryFoxSkillDamageMin = finalDamage;
                    }
                }
                data.iRoundMercenaryFoxSkillDamageTotal += finalDamage;
            }
        }
        else if (skillId == 7002 || (skillId >= 7011 && skillId <= 7020)) // 飞刀罩
        {
            if (targetId >= 8000)
            {
                if (finalDamage > data.iRoundMercenaryBladeSkillDamageMax)
                {
                    data.iRoundMercenaryBladeSkillDamageMax = finalDamage;
                }
                if (finalDamage>0)
                {
                    if (data.iRoundMercenaryBladeSkillDamageMin == 0 || finalDamage < data.iRoundMercenaryBladeSkillDamageMin)
                    {
                        data.iRoundMercenaryBladeSkillDamageMin = finalDamage;
                    }
                }
                data.iRoundMercenaryBladeSkillDamageTotal += finalDamage;
            }
        }
        else if (skillId == 7007 || (skillId >= 7031 && skillId <= 7040)) // 喷火装置
        {
            if (targetId >= 8000)
            {
                if (finalDamage > data.iRoundMercenaryFireManAtkDamageMax)
                {
                    data.iRoundMercenaryFireManAtkDamageMax = finalDamage;
                }
                data.iRoundMercenaryFireManAtkDamageTotal += finalDamage;
            }

            // The flamethrower's reach is recorded for every call, whatever the target, as
            // distance × 1000, so 4.2 becomes 4200.
            int range = (int)((distance) * 1000);
            if (range > data.iRoundMercenaryFireManSkillRadiusMax)
            {
                data.iRoundMercenaryFireManSkillRadiusMax = range;
            }
        }
        else if (skillId == 7061) // ！！！安德迩的猜拳
        {
            // The 7061 group records damage without the target id filter the other groups apply.
            if (finalDamage > data.iRoundMercenaryMonkeySkillDamageMax)
            {
                data.iRoundMercenaryMonkeySkillDamageMax = finalDamage;
            }
            if (finalDamage>0)
            {
                if (data.iRoundMercenaryMonkeySkillDamageMin == 0 || finalDamage < data.iRoundMercenaryMonkeySkillDamageMin)
                {
                    data.iRoundMercenaryMonkeySkillDamageMin = finalDamage;
                }
            }
            data.iRoundMercenaryMonkeySkillDamageTotal += finalDamage;
        }
        else
        {
            // don't know what this is...
        }
    }

    /// <summary>
    /// Turret damage accumulates into the running sum for the current transformation.
    /// OnRobotTransform folds it into the round stats when the turret ends.
    /// </summary>
    public void OnTransformTurretAttack(int finalDamage, int hitTargetId)
    {
        if (hitTargetId >= 8000)
        {
            robotTransformAttackDamage += finalDamage;
        }
    }

    public void OnRobotTransform(bool isTransformToTurret)
    {
        // Starting a transformation resets the damage sum. Ending one records its length in ms and
        // the damage dealt during it. The start time is not cleared.
        if (isTransformToTurret)
        {
            transformToTurretStartTime = Time.time;
            robotTransformAttackDamage = 0;
        }
        else
        {
            if (transformToTurretStartTime > 0)
            {
                // Length in ms. Transformed at 50.0 s and reverted at 58.5 s gives 8500.
                int transformTime = (int)((Time.time - transformToTurretStartTime) * 1000);
                if (transformTime > data.iRoundMercenaryRobotSkillCastTimeMax)
                {
                    data.iRoundMercenaryRobotSkillCastTimeMax = transformTime;
                }
                if (transformTime>0)
                {
                    if (data.iRoundMercenaryRobotSkillCastTimeMin == 0 || transformTime < data.iRoundMercenaryRobotSkillCastTimeMin)
                    {
                        data.iRoundMercenaryRobotSkillCastTimeMin = transformTime;
                    }
                }
                data.iRoundMercenaryRobotSkillCastTimeTotal += transformTime;

                if (robotTransformAttackDamage > data.iRoundMercenaryRobotAtkDamageMax)
                {
                    data.iRoundMercenaryRobotAtkDamageMax = robotTransformAttackDamage;
                }
                data.iRoundMercenaryRobotAtkDamageTotal += robotTransformAttackDamage;
                robotTransformAttackDamage = 0;
            }
            else
            {
                FDebug.LogWarning("invalid OnRobotTransform call, isTransformToTurret=" + isTransformToTurret);
            }
        }
    }

    public void OnLansAbsorbDmg(int skillId, int finalDamage, int attackerId)
    {
        // Absorbed damage is recorded only for robot skill ids 7004–7006 and attackers with id
        // 8000 or more.
        if (skillId >= 7004 && skillId <= 7006)
        {
            if (attackerId >= 8000)
            {
                if (finalDamage > data.iRoundMercenaryRobotAbsorbDamageMax)
                {
                    data.iRoundMercenaryRobotAbsorbDamageMax = finalDamage;
                }
                data.iRoundMercenaryRobotAbsorbDamageTotal += finalDamage;
            }
        }
    }
    
    public void OnCreateMonster(int maxHp, bool isBoss)
    {
        // Bosses and ordinary monsters keep separate HP min/max/total and spawn counts.
        if(isBoss)
        {                
            if (maxHp > data.iBossHPMax)
            {
                data.iBossHPMax = maxHp;
            }
            if (maxHp>0)
            {
                if (data.iBossHPMin == 0 || maxHp < data.iBossHPMin)
                {
                    data.iBossHPMin = maxHp;
                }
            }

            data.iBossHPTotal += maxHp;
            data.iBossNumTotal++;
        }
        else
        {
            if (maxHp > data.iMonsterHPMax)
            {
                data.iMonsterHPMax = maxHp;
            }
            // && binds before ||, so the condition reads (minimum unset and HP nonzero) or HP
            // below the current minimum.
            if (data.iMonsterHPMin == 0 && maxHp != 0 || maxHp < data.iMonsterHPMin)
            {
                data.iMonsterHPMin = maxHp;
            }
        
            data.iMonsterHPTotal += maxHp;
            data.iMonsterNumTotal++;
        }
    }

    public void OnMonsterAttack(int finalDamage, int hitTargetId, bool isBoss, bool isPretrateDamage = false, int mutiRaycastIndex = 0, bool isSkillAttack = false)
    {
        // Only hits on targets with id 8000 or more count. Damage is summed per hit, and the
        // attack count goes up only for real rounds.
        if (hitTargetId >= 8000)
        {
            if (isBoss)
            {
                data.iBossDamageTotal += finalDamage;
                if (!isPretrateDamage && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
                    data.iBossATKCount++;
            }
            else
            {
                data.iMonsterDamageTotal += finalDamage;
                if (!isPretrateDamage && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
                    data.iMonsterATKCount++;
            }

            // When the hit target is the player's pawn during an invincibility window and the hit
            // is a real round, it counts toward the round total and the current window's hit
            // count.
            if (hitTargetId == FPlayerController.Instance.MyPawn.GetID() && isLastInvisible && !isPretrateDamage && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
            {
                data.iRoundInvincibleBuffGethitTotal++;
                attackPlayerFromThisInvincible++;
            }
            else
            {
            }
        }
    }
    
    public void OnMonsterMakeSkillDmg(List<protocol.CSMatchSkillResultData> skillData, bool isBoss)
    {
        // Each call counts one attack, however many entries the list holds. Damage is summed only
        // for entries with target id 8000 or more.
        if (isBoss)
        {
            data.iBossATKCount++;
            
            for (int i = 0; i < skillData.Count; i++)
            {
                protocol.CSMatchSkillResultData tmpData = skillData[i];
                if (tmpData.iTargetId>= 8000)
                {
                    data.iBossDamageTotal += tmpData.iDamage;
                }
            }
        }
        else
        {
            data.iMonsterATKCount++;

            for (int i = 0; i < skillData.Count; i++)
            {
                protocol.CSMatchSkillResultData tmpData = skillData[i];
                if (tmpData.iTargetId>= 8000)
                {
                    data.iMonsterDamageTotal += tmpData.iDamage;
                }
            }
        }
    }

    public void OnMonsterDie(bool isBoss, bool isNotBeAttacked, Vector3 spawnPosition, Vector3 diedPosition)
    {
        if(isBoss)
        {
            data.iBossDeathTotal++;

            // Bosses that die without being attacked are counted a second time in a separate
            // counter.
            if (isNotBeAttacked)
            {
                data.iBossDeathTotal2++;
            }
            
            // Distance from spawn point to death point, truncated to whole world units before
            // adding.
            data.iRoundBossMoveDistanceTotal += (int)Vector3.Distance(spawnPosition, diedPosition);
        }
        else
        {
            data.iMonsterDeathTotal++;
            
            data.iRoundMonsterMoveDistanceTotal += (int)Vector3.Distance(spawnPosition, diedPosition);
        }
    }

    public void OnMonsterSpawn(int npcResId, bool isBoss, int level)
    {
        // Non-positive resource ids are ignored entirely: no level stats and no spawn table entry.
        if (npcResId <= 0)
        {
            return;
        }

        if (isBoss)
        {
            if (level > data.iRoundBossActualLevelMax)
            {
                data.iRoundBossActualLevelMax = level;
            }
            if (level>0)
            {
                if (data.iRoundBossActualLevelMin == 0 || level < data.iRoundBossActualLevelMin)
                {
                    data.iRoundBossActualLevelMin = level;
                }
            }
        }
        else
        {
            if (level > data.iRoundMonsterActualLevelMax)
            {
                data.iRoundMonsterActualLevelMax = level;
            }
            if (level > 0)
            {
                if (data.iRoundMonsterActualLevelMin == 0 || level < data.iRoundMonsterActualLevelMin)
                {
                    data.iRoundMonsterActualLevelMin = level;
                }
            }
        }

        bool newMonTypeFound = false;
        // Linear search over the filled part of the spawn table. A known id increments its spawn
        // count.
        for (int i = 0; i < data.iRoundMonsterTypeCount; i++)
        {
            if (data.astRoundMonsterDetail[i].iBotResId == npcResId)
            {
                newMonTypeFound = true;
                data.astRoundMonsterDetail[i].nSpawnCount++;
            }
        }

        if (!newMonTypeFound)
        {
            // New types are appended until astRoundMonsterDetail is full. After that, unseen types
            // are dropped with a warning, while already-listed types keep counting.
            if (data.iRoundMonsterTypeCount >= data.astRoundMonsterDetail.Length)
            {
                FDebug.LogWarning("record monster spawn failed, data.iRoundMonsterTypeCount=" + data.iRoundMonsterTypeCount 
                    + ", data.astRoundMonsterDetail.Length=" + data.astRoundMonsterDetail.Length);
                return;
            }
            data.astRoundMonsterDetail[data.iRoundMonsterTypeCount].iBotResId = npcResId;
            data.astRoundMonsterDetail[data.iRoundMonsterTypeCount].nSpawnCount = 1;
            data.iRoundMonsterTypeCount++;
        }
    }
    
    public void OnPlayerMove(FPlayerController.MoveDir dir)
    {
        // Only left and right are counted. Any other direction logs an error.
        if (dir == FPlayerController.MoveDir.MoveDir_Left)
        {
            data.iLeftMoveCount++;
        }
        else if(dir == FPlayerController.MoveDir.MoveDir_Right)
        {
            data.iRightMoveCount++;
        }
        else
        {
            FDebug.LogError("invalid movedir=" + dir);
        }
    }

    public void OnPlayerCrouch()
    {
        data.iSquatCount++;
    }

    public void OnPlayerClickStartFire()
    {
        data.iFireCount++;
    }

    public void OnPlayerMoveCamera(float pixelX, float pixelY)
    {
        // Euclidean length of the drag in pixels. A drag of (3, 4) adds 5.
        float dist = Mathf.Sqrt(pixelX * pixelX + pixelY * pixelY);
        gunsightMoveDISTCache += dist;
        data.iGunsightMoveDIST = (int)gunsightMoveDISTCache;
    }

    public void OnPlayerAimEnemy()
    {
        data.iGunsightRedCount++;
    }

    public void OnPlayerHitTarget(Vector3 hitPoint)
    {
        if (mainCamera == null)
        {
            FDebug.LogError("mainCamera is NULL, skip record HitRangeDifference!");
            mainCamera = Camera.main;
            return;
        }
        // Pixel distance between the projected hit and the screen centre. With centre (540, 960)
        // and hit at (543, 964) it adds 5.
        Vector3 hitScreenPos = mainCamera.WorldToScreenPoint(hitPoint);
        float dx = hitScreenPos.x - screenCenterX;
        float dy = hitScreenPos.y - screenCenterY;
        float dist = Mathf.Sqrt(dx * dx + dy * dy);

        hitRangeDifferenceCache += dist;
        data.iHitRangeDifference = (int)hitRangeDifferenceCache;
    }

    public void OnFocusAttackMakeDamage(float damage)
    {
        // Each damage value is truncated before adding, so fractions are lost per call rather than
        // on the total.
        data.iAllFireCountDamage += (int)damage;
    }

	public void OnLansquenetMakeDamage(int damage, int lansIndex)
	{
        // The overall mercenary damage counts every index, while per-mercenary count, max and
        // total exist only for indexes 0–2.
        data.iLanDamage += damage;
        switch (lansIndex)
        {
            case 0: OnLansMakeDamage(ref data.iRoundMercenary1AtkCount, ref data.iRoundMercenary1AtkMax, ref data.iRoundMercenary1AtkTotal, damage); break;
            case 1: OnLansMakeDamage(ref data.iRoundMercenary2AtkCount, ref data.iRoundMercenary2AtkMax, ref data.iRoundMercenary2AtkTotal, damage); break;
            case 2: OnLansMakeDamage(ref data.iRoundMercenary3AtkCount, ref data.iRoundMercenary3AtkMax, ref data.iRoundMercenary3AtkTotal, damage); break;
            default: break;
        }
	}
    private void OnLansMakeDamage(ref int atkCount, ref int atkMax, ref int atkTotal, int damage)
    {
        // One attack per call. The max and total use the raw damage, including 0 or negative
        // values.
        atkCount += 1;

        if (damage > atkMax) {
            atkMax = damage;
        }

        atkTotal = atkTotal + damage;
    }
	public void OnLansquenetDied()
	{
		data.iLanDeadCnt++;
    }

    public void OnBarrelExplodeCount()
    {
        data.iOilCanCnt++;
    }

    public void OnBarrelMakeDamage(float damage)
    {
        // Truncated per call before summing, like the focus attack damage.
        data.iOilCanDamage += (int)damage;
    }
    public void OnBarrelKillPawn()
    {
        data.iOilCanKill++;
    }
    public void UpdateFreeMoveVelocity(MoveState moveState)
    {
        FPlayerController mgr = FPlayerController.Instance;
        if (mgr == null)
        {
            return;
        }
        if (mgr.PlayerState == null)
        {
            return;
        }
        // Speeds are rounded rigidbody velocity magnitudes, so 4.6 becomes 5. Standing and
        // crouching are handled separately, and a stopped state records nothing.
        if (mgr.PlayerState.GetState() == FPlayerController.EPlayerState.PlayerState_Stand && moveState != MoveState.Stoped)//移动状态
        {
            // Forward movement while InForwardSpringUp reports true feeds iNormalMoveSpeedMax.
            // Other standing movement goes to the next branch.
            if (moveState == MoveState.ForwardMove && mgr.InForwardSpringUp())
            {
                data.iNormalMoveSpeedMax = (int)Mathf.Max(data.iNormalMoveSpeedMax, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
            }
            else
            {
                data.iNormalMoveSpeedMin = (int)Mathf.Max(data.iNormalMoveSpeedMin, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
                bool isFiring = false;//开火
                if (mgr.MyWeaponManager && mgr.MyWeaponManager.currentWeapon)
                {
                    isFiring = mgr.MyWeaponManager.currentWeapon.IsFiring();
                }
                // Fire-move speed is recorded only while the current weapon reports IsFiring.
                // Without a weapon manager or current weapon, isFiring stays false.
                if (isFiring)
                {
                    data.iFireMoveSpeedMax = (int)Mathf.Max(data.iFireMoveSpeedMax, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
                }
            }
        }
        else if (mgr.PlayerState.GetState() == FPlayerController.EPlayerState.PlayerState_Crouch && moveState != MoveState.Stoped)//蹲姿
        {
            data.iSquatMoveSpeedMax = (int)Mathf.Max(data.iSquatMoveSpeedMax, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
            data.iSquatMoveSpeedMin = (int)Mathf.Max(data.iSquatMoveSpeedMin, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
            bool isFiring = false;//开火
            if (mgr.MyWeaponManager && mgr.MyWeaponManager.currentWeapon)
            {
                isFiring = mgr.MyWeaponManager.currentWeapon.IsFiring();
            }
            if (isFiring)
            {
                data.iFireMoveSpeedMin = (int)Mathf.Max(data.iFireMoveSpeedMin, Mathf.Round(mgr.RigdbodyVelocity.magnitude));
            }
        }
    }
    public void UpdateFreeMoveDirection(MoveState moveState)
    {
        // Each call adds one to the axes the state involves. The diagonal states add to both of
        // their axes, and any other state adds nothing.
        if (moveState == MoveState.LeftMove)//左移
        {
            ++data.iLeftwardsMoveTotal;
        }
        else if (moveState == MoveState.RightMove)//右移
        {
            ++data.iRightwardsMoveTotal;
        }
        else if (moveState == MoveState.ForwardMove)//前移
        {
            data.iForwardsMoveTotal += 1;
        }
        else if (moveState == MoveState.BackMove)//后移
        {
            data.iBackwardsMoveTotal += 1;
        }
        else if (moveState == MoveState.LeftForwardMove)//左前移
        {
            ++data.iLeftwardsMoveTotal;
            data.iForwardsMoveTotal += 1;
        }
        else if (moveState == MoveState.LeftBackMove)//左后移
        {
            ++data.iLeftwardsMoveTotal;
            data.iBackwardsMoveTotal += 1;
        }
        else if (moveState == MoveState.RightForwardMove)//右前移
        {
            ++data.iRightwardsMoveTotal;
            data.iForwardsMoveTotal += 1;
        }
        else if (moveState == MoveState.RightBackMove)//右后移
        {
            ++data.iRightwardsMoveTotal;
            data.iBackwardsMoveTotal += 1;
        }
    }
    public void UpdateFreeMoveRoleCircle(float yaw)
    {
        roleCircleTotal += yaw;
        // Whole turns are the total yaw divided by 360 and truncated. Yaws of 370 and 380 give
        // 750, which is 2 turns. Negative yaw reduces the total.
        data.iRoleCircleTotal = (int)(roleCircleTotal / 360);
    }
    public void UpdateFreeMoveRoleViewCoverEnemyTotal(int count)
    {
        data.iRoleViewCoverEnemyTotal += count;
    }
    public void UpdateFreeMoveRoleMarkEnemyTotal(int count)
    {
        data.iRoleMarkEnemyTotal += count;
    }
    public void OnGamePause(bool isStartPause, float pauseDuration)
    {
        // When the pause table is full, both pause starts and pause ends are ignored with a
        // warning.
        if (data.iPauseCount >= data.astPauseDetail.Length)
        {
            FDebug.LogWarning("pauseCount " + data.iPauseCount + " exceed astPauseDetail.Length=" + data.astPauseDetail.Length);
            return;
        }
        
        if (isStartPause)
        {
            // A start appends an entry with the server-time start and a duration of 0. The
            // matching end fills in the duration of the latest entry.
            data.astPauseDetail[data.iPauseCount].dwPauseStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
            data.astPauseDetail[data.iPauseCount].iPauseDuration = 0;
            data.iPauseCount++;
        }
        else
        {
            if (data.iPauseCount >= 1)
            {
                // Duration is the caller's pause length in ms, so 2.5 becomes 2500.
                data.astPauseDetail[data.iPauseCount-1].iPauseDuration = (int)(pauseDuration * 1000.0f);
            }
            else
            {
                FDebug.LogError("Invalid data.iPauseCount=" + data.iPauseCount);
            }                   
        }
    }

    public void OnPlayerGainPickUpItem(int itemResId, int itemCount)
    {
        // The capacity check runs before the lookup. Once 6 distinct items are stored, later
        // pickups return here, including pickups of ids already in the list.
        if (data.iLevelDropItemCount >= 6)
        {
            FDebug.LogError("DropItemCount=" + data.iLevelDropItemCount + " exceed maxCount=" + data.astLevelDropItemDetail.Length);
            return;
        }
        bool isAlreadyHas = false;
        for (int i = 0; i < data.iLevelDropItemCount; ++i)
        {
            // Ids and counts are cast to ushort before matching and storing, so values wrap past
            // 65535.
            if (data.astLevelDropItemDetail[i].wResID == (ushort)itemResId)
            {
                isAlreadyHas = true;
                data.astLevelDropItemDetail[i].wNum += (ushort)itemCount;
                break;
            }
        }
        if (!isAlreadyHas)
        {
            data.astLevelDropItemDetail[data.iLevelDropItemCount].wResID = (ushort)itemResId;
            data.astLevelDropItemDetail[data.iLevelDropItemCount].wNum = (ushort)itemCount;
            data.iLevelDropItemCount++;
        }
    }

    /// <summary>
    /// Shared by the vehicle gun and rocket. The ref arguments select which set of fields receives
    /// the shot's CD, damage min/max/total and attack count.
    /// </summary>
    private void OnPlayerVehicleFire(int finalDamage, int targetId, bool isPretrate, int mutiRaycastIndex,
        ref float tmpLastShootTime, ref int attackCount, ref int attackCDMin, ref int damageMax, ref int damageMin, ref int damageTotal)
    {
        if (!isPretrate && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
        {
            // A stored time at or below 0.1 means this is the first real round, so only the
            // timestamp is set. Later rounds update the minimum gap in ms.
            if (tmpLastShootTime > 0.1f)
            {
                int shotCDTime = (int)((Time.time - tmpLastShootTime) * 1000f);
                if (shotCDTime>0)
                {
                    if (attackCDMin == 0 || shotCDTime < attackCDMin)
                    {
                        attackCDMin = shotCDTime;
                    }
                }
            }

            tmpLastShootTime = Time.time;
        }

        if (targetId >= 8000)
        {
            if (finalDamage > damageMax)
            {
                damageMax = finalDamage;
            }
            if (finalDamage > 0)
            {
                if (damageMin == 0 || finalDamage < damageMin)
                {
                    damageMin = finalDamage;
                }
            }
            damageTotal += finalDamage;
        }

        if (!isPretrate && FControllerActionSender.IsRealAmmo(mutiRaycastIndex))
        {
            attackCount++;
        }
    }

    /// <summary>
    /// Mirrors the hand reload logic for a vehicle weapon: duration capped at the nominal reload
    /// time, minimum kept, and the largest bullet fill recorded.
    /// </summary>
    private void OnPlayerVehicleReload(bool bStartReload, bool isReloadSuccess, float weaponReloadTime, int fillAmmoCount,
        ref float tempStartReloadTime, ref int minReloadTime, ref int reloadBulletMax,ref int reloadCount)
    {
        if (bStartReload)
        {
            tempStartReloadTime = Time.time;
        }

        if (isReloadSuccess)
        {
            reloadCount++;

            int miniseconds = (int)((Time.time - tempStartReloadTime) * 1000f);
            if (miniseconds > (int)(weaponReloadTime * 1000f))
            {
                miniseconds = (int)(weaponReloadTime * 1000f);
            }
            if (miniseconds>0)
            {
                if (minReloadTime == 0 || miniseconds < minReloadTime)
                {
                    minReloadTime = miniseconds;
                }
            }
            if (fillAmmoCount > reloadBulletMax)
            {
                reloadBulletMax = fillAmmoCount;
            }
        }
    }

    public void OnPlayerKillRole()
    {
        data.iUserKillCount++;
    }

    public void OnTriggerWeaponParallel(int weaponResId, int buffId)
    {
        // Buff 7422–7431 reads the golden AK bonus from the buff table. 7443–7452 counts QBZ97
        // triggers and 7453 counts Barret95 triggers. The weapon-specific checks below run
        // independently of these.
        if (buffId >= 7422 && buffId <= 7431)
        {
            SetGlodAKAddAttr(buffId);
        }
        else if (buffId >= 7443 && buffId <= 7452)
        {
            data.iRoundQBZ97AddDamCount++;
        }
        else if (buffId == 7453)
        {
            data.iRoundBarret95AddATKCount++;
        }

        // Per-weapon counters: 101018 with buff 7393, 101020 with buffs 7401–7410 and 7411–7420,
        // and 104017 with buff 7421.
        if (weaponResId == 101018)
        {
            if (buffId == 7393)
            {
                data.iRoundGunSCARHSkillCount++;
            }
        }
        else if (weaponResId == 101020)
        {
            if (buffId >= 7401 && buffId <= 7410)
            {
                data.iRoundGunDragonSkillCount++;
            } 
            else if (buffId >= 7411 && buffId <= 7420)
            {
                data.iRoundMercenaryRobotAbsorbDamageTotal++;
            }
        }
        else if (weaponResId == 104017)
        {
            if (buffId == 7421)
            {
                // The first trigger of 7421 stores the reference time. Later triggers give a
                // minimum interval in ms from it.
                if (lastTriggerWeaponT2ParallelTime < 0.01f)
                {
                    lastTriggerWeaponT2ParallelTime = Time.time;
                }
                else
                {
                    int interval = (int)((Time.time - lastTriggerWeaponT2ParallelTime) * 1000f);
                    if (interval>0)
                    {
                        if (data.iRoundHammerCDMin == 0 || interval < data.iRoundHammerCDMin)
                        {
                            data.iRoundHammerCDMin = interval;
                        }
                    }
                }

                // Refreshed on every trigger. OnPlayerRemoveBuff(7421) measures the cast length
                // from it.
                weaponT2BuffStartTime = Time.time;
            }
        }
    }
 
    public void OnPlayerAddBuff(int buffId)
    {
        if (buffId == 7393)
        {
            scarBuffStartTime = Time.time;
        }       
        else if (buffId == 4004)
        {
            // Re-applying ammo buff 4004 while it is active first closes the running segment,
            // adding its length to min/max/total, before a new one starts.
            if (isInAmmoBuff && ammoBuffStartTime > 0)
            {
                int lastTime = (int)((Time.time - ammoBuffStartTime) * 1000f);
                if (lastTime > data.iRoundAddClipBuffTimeMax)
                {
                    data.iRoundAddClipBuffTimeMax = lastTime;
                }
                if (lastTime>0)
                {
                    if (data.iRoundAddClipBuffTimeMin == 0 || lastTime < data.iRoundAddClipBuffTimeMin)
                    {
                        data.iRoundAddClipBuffTimeMin = lastTime;
                    }
                }
                data.iRoundAddClipBuffTimeTotal += lastTime;
            }

            isInAmmoBuff = true;
            // A new segment is opened and counted only if more than 0.01 s has passed since the
            // last start, so a repeated add in the same moment does not count twice.
            if (Time.time > ammoBuffStartTime + 0.01f)
            {
                ammoBuffStartTime = Time.time;
                data.iRoundAddClipBuffCount++;
            }
        }
    }

    public void OnPlayerRemoveBuff(int buffId)
    {
        if (buffId == 7393)
        {
            // Buff 7393 keeps only a maximum length. The start time is not cleared after use.
            if (scarBuffStartTime > 0)
            {
                int lastTime = (int)((Time.time - scarBuffStartTime) * 1000f);
                if (lastTime > data.iRoundGunSCARHSkillCastTimeMax)
                {
                    data.iRoundGunSCARHSkillCastTimeMax = lastTime;
                }
            }
        }
        else if (buffId == 7421)
        {
            // Measured from the latest 7421 trigger, with no check that a trigger was recorded.
            int lastTime = (int)((Time.time - weaponT2BuffStartTime) * 1000f);
            if (lastTime > data.iRoundHammerCastMax)
            {
                data.iRoundHammerCastMax = lastTime;
            }
        }
        else if (buffId == 4004)
        {
            // The isInAmmoBuff check ignores removal of a buff that is not active, so a duplicate
            // removal records no second segment.
            if (isInAmmoBuff)
            {
                isInAmmoBuff = false;
                if (ammoBuffStartTime > 0)
                {
                    int lastTime = (int)((Time.time - ammoBuffStartTime) * 1000f);
                    if (lastTime > data.iRoundAddClipBuffTimeMax)
                    {
                        data.iRoundAddClipBuffTimeMax = lastTime;
                    }
                    if (lastTime>0)
                    {
                        if (data.iRoundAddClipBuffTimeMin == 0 || lastTime < data.iRoundAddClipBuffTimeMin)
                        {
                            data.iRoundAddClipBuffTimeMin = lastTime;
                        }
                    }
                    data.iRoundAddClipBuffTimeTotal += lastTime;
                }
            }
        }
    }

    public void OnWeaponParallelHealDamage(int buffId, int healValue, float weaponDamage)
    {
        // For buff 7398 a negative heal value is read as damage dealt and recorded as a percentage
        // of weaponDamage. A heal of −50 with weapon damage 200 gives 25.
        if (buffId == 7398)
        {
            int recoverVal = 0 - healValue;
            if (recoverVal > 0 && weaponDamage > 0f)
            {
                int percent = (int)((recoverVal * 100) / weaponDamage);
                if (percent > data.iRoundGunBarrettCritPercentMax)
                {
                    data.iRoundGunBarrettCritPercentMax = percent;
                }
            }
        }
        else if (buffId >= 7411 && buffId <= 7420)
        {
            // Buffs 7411–7420 record heals, and buffs 7401–7410 record the negated value as
            // damage. Both max checks use >=.
            if (healValue >= data.iRoundGunDragonSkillAddHPMax)
            {
                data.iRoundGunDragonSkillAddHPMax = healValue;
            }
            if (healValue>0)
            {
                if (data.iRoundGunDragonSkillAddHPMin == 0 || healValue < data.iRoundGunDragonSkillAddHPMin)
                {
                    data.iRoundGunDragonSkillAddHPMin = healValue;
                }
            }
            data.iRoundGunDragonSkillAddHPTotal += healValue;
        }
        else if (buffId >= 7401 && buffId <= 7410)
        {
            int recoverVal = 0 - healValue;
            if (recoverVal >= data.iRoundGunDragonSkillDamageMax)
            {
                data.iRoundGunDragonSkillDamageMax = recoverVal;
            }
            if (recoverVal>0)
            {
                if (data.iRoundGunDragonSkillDamageMin == 0 || recoverVal < data.iRoundGunDragonSkillDamageMin)
                {
                    data.iRoundGunDragonSkillDamageMin = recoverVal;
                }
            }
            data.iRoundGunDragonSkillDamageTotal += recoverVal;
        }
    }
    
    public void OnPlayerJumpEnd(Vector3 jumpStartPosition, Vector3 jumpEndPosition)
    {
        data.iRoundJumpCount++;

        // Absolute displacement per axis in thousandths of a world unit. A 1.25 change in x is
        // recorded as 1250.
        int dx = (int)(Mathf.Abs(jumpEndPosition.x - jumpStartPosition.x) * 1000);
        int dy = (int)(Mathf.Abs(jumpEndPosition.y - jumpStartPosition.y) * 1000);
        int dz = (int)(Mathf.Abs(jumpEndPosition.z - jumpStartPosition.z) * 1000);

        if (dx > data.iRoundJumpXDistanceMax)
        {
            data.iRoundJumpXDistanceMax = dx;
        }
        
        if (dy > data.iRoundJumpYDistanceMax)
        {
            data.iRoundJumpYDistanceMax = dy;
        }
        
        if (dz > data.iRoundJumpZDistanceMax)
        {
            data.iRoundJumpZDistanceMax = dz;
        }
    }

    public void OnLansquenetAllFireEnd(float startTime)
    {
        // Start times at or below 0.01 are treated as "never started" and skipped.
        if (startTime <= 0.01f)
        {
            return;
        }

        // Elapsed time in milliseconds, despite the variable's name. Only the maximum is kept.
        int timeInSec = (int)((Time.time - startTime) * 1000);

        if (timeInSec > data.iRoundAllFireTimeMax)
        {
            data.iRoundAllFireTimeMax = timeInSec;
        }
    }
    
    public void OnInitLansquenetAttr(FLansquenetPawn lansPawn, int lansIndex)
    {
        // Indexes 0–3 map to the four mercenary attribute structs. Other indexes log an error and
        // record nothing.
        switch (lansIndex)
        {
            case 0:
                RecordLansquenetAttr(data.stRoundMercenaryAttr1, lansPawn);
                break;
            case 1:
                RecordLansquenetAttr(data.stRoundMercenaryAttr2, lansPawn);
                break;
            case 2:
                RecordLansquenetAttr(data.stRoundMercenaryAttr3, lansPawn);
                break;
            case 3:
                RecordLansquenetAttr(data.stRoundMercenaryAttr4, lansPawn);
                break;
            default:
                FDebug.LogError("OnInitLansquenetAttr failed, invalid lansIndex=" + lansIndex);
                break;
        }
    }

    private void RecordLansquenetAttr(protocol.CSMercenaryAttrData attrData, FLansquenetPawn lansPawn)
    {
        if (lansPawn.armorValue > SHORT_MAX_VALUE)
        {
            attrData.nDefence = SHORT_MAX_VALUE;
        }
        else
        {
            attrData.nDefence = (short)lansPawn.armorValue;
        }

        // Crit is scaled by 1000, so 0.15 becomes 150. The nCritical field is written only in the
        // else branch, that is, when the scaled value is at most 32767.
        int crit = (int)(lansPawn.GetPawnCrit() * 1000);

        if (crit > SHORT_MAX_VALUE)
        {
            crit = SHORT_MAX_VALUE;
        }
        else
        {
            attrData.nCritical = (short)crit;
        }

        // Reload speed-up is (1 − reload factor) × 1000, rounded. A factor of 0.8 gives 200.
        // Accuracy is the hit percent × 10, rounded.
        attrData.nMagazineAccelerate = (short)Mathf.RoundToInt( (1.0f - lansPawn.GetReloadFactor()) * 1000 + 0.01f);
        attrData.nAccuracy = (short)Mathf.RoundToInt(lansPawn.AIHitPercent * 10 + 0.01f);

        // Dodge comes from the mercenary's calculated attributes when its data is found. Otherwise
        // it comes from the controller's crouchWhenMaxHurt value, if the controller is an
        // FMercenaryController.
        FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(lansPawn.lansquenetGID, 0);
        if (lansData != null)
        {
            attrData.nDodge = (short)lansData.attrCalculator.AIBeDeamageAvoid;
        }
        else
        {
            FMercenaryController mercenaryCtrl = lansPawn.controller as FMercenaryController;
            if (mercenaryCtrl != null)
            {
                attrData.nDodge = (short)mercenaryCtrl.crouchWhenMaxHurt;
            }
        }
    }

    public void FillLansquentPartInfo(FTempLansquenetData lansData, int lansIndex)
    {
        // Only indexes 0–2 have equipment structs. Other indexes write a debug log and record
        // nothing.
        switch (lansIndex)
        {
            case 0:
                RecordLansquenePartInfo(data.stRoundMercenary1Attr, lansData);
                break;
            case 1:
                RecordLansquenePartInfo(data.stRoundMercenary2Attr, lansData);
                break;
            case 2:
                RecordLansquenePartInfo(data.stRoundMercenary3Attr, lansData);
                break;
            default:
                FDebug.LogForDebug("OnInitLansquenetAttr failed, invalid lansIndex=" + lansIndex);
                break;
        }
    }
    
    private void RecordLansquenePartInfo(protocol.CSMercenaryEquipmentLevel partInfo, FTempLansquenetData lansData)
    {
        if (partInfo == null || lansData == null)
        {
            FDebug.LogForDebug("partInfo=" + partInfo + ",lansData=" + lansData);
            return;
        }

        // equipmentLevel is read by position: helmet, jacket, suit, shoes, gloves, for indexes 0
        // to 4.
        partInfo.iHelmet = lansData.equipmentLevel[0];
        partInfo.iJacket = lansData.equipmentLevel[1];
        partInfo.iPlugSuit = lansData.equipmentLevel[2];
        partInfo.iShoes = lansData.equipmentLevel[3];
        partInfo.iGloves = lansData.equipmentLevel[4];
    }

    public void OnPlayerChlgGainScore(int killScore, bool isBoss)
    {
        // Boss and non-boss kill scores keep separate min/max. Scores of 0 leave the minimums
        // unchanged.
        if (isBoss)
        {
            if (killScore > data.iRoundChallengeModeBossScoreMax)
            {
                data.iRoundChallengeModeBossScoreMax = killScore;
            }
            if (killScore>0)
            {
                if (data.iRoundChallengeModeBossScoreMin == 0 || killScore < data.iRoundChallengeModeBossScoreMin)
                {
                    data.iRoundChallengeModeBossScoreMin = killScore;
                }
            }
        }
        else
        {
            if (killScore > data.iRoundChallengeModeScoreMax)
            {
                data.iRoundChallengeModeScoreMax = killScore;
            }
            if (killScore>0)
            {
                if (data.iRoundChallengeModeScoreMin == 0 || killScore < data.iRoundChallengeModeScoreMin)
                {
                    data.iRoundChallengeModeScoreMin = killScore;
                }
            }
        }
    }

    public void OnWeaponT2MakeExploreDamage(Vector3 exploreCenter, List<protocol.CSMatchSkillResultData> skillDataList, bool hasT2DamageBuff)
    {
        int totalDamage = 0;
        // Every non-null entry counts toward the maximum explosion range, given as distance from
        // the centre × 1000. Only targets with id 8000 or more add to the damage sum and the
        // per-target maximum.
        for (int i = 0; i < skillDataList.Count; i++)
        {
            protocol.CSMatchSkillResultData resultData = skillDataList[i];
            if (resultData != null)
            {
                int range = (int)(Vector3.Distance(exploreCenter, Utility.ToNormalPos(resultData.stPosition)) * 1000.0f);
                if (range > data.iRoundHammerExplosionRangeMax)
                {
                    data.iRoundHammerExplosionRangeMax = range;
                }

                if (resultData.iTargetId >= 8000)
                {
                    totalDamage += resultData.iDamage;
                    if (resultData.iDamage > data.iRoundHammerDamageTargetMax)
                    {
                        data.iRoundHammerDamageTargetMax = resultData.iDamage;
                    }
                }
            }
        }
        // The list count, including any null entries, is what this maximum records.
        if (skillDataList.Count > data.iRoundHammerExplosionDamageCount)
        {
            data.iRoundHammerExplosionDamageCount = skillDataList.Count;
        }

        // 如果有增伤的话
        if (hasT2DamageBuff)
        {
            if (totalDamage > data.iRoundHammerDamageSkillMax)
            {
                data.iRoundHammerDamageSkillMax = totalDamage;
            }
            // The damage percent is set once, from the first modification value of buff 7421 × 100
            // (0.3 becomes 30). It falls back to 1 when that buff is missing from the table.
            if (data.iRoundHammerDamagePercentMax == 0)
            {
                tdrStruct.ResBuffCfg buffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(7421);
                if (buffCfg != null)
                {
                    data.iRoundHammerDamagePercentMax = (int)(buffCfg.astModifications[0].fValue * 100.0f + 0.01f);
                }
                else
                {
                    data.iRoundHammerDamagePercentMax = 1;
                }
            }
        }
        else
        {
            // Without the damage buff, the explosion's summed damage goes to a separate maximum,
            // so buffed and unbuffed explosions are not compared with each other.
            if (totalDamage > data.iRoundHammerDamageMax)
            {
                data.iRoundHammerDamageMax = totalDamage;
            }
        }
    }

    public void SetGlodAKAddAttr(int buffId)
    {
        // Scans the buff's modifications for value id 1001 and stores its value × 1000, so 0.12
        // becomes 120. If several match, the last one wins. An unknown buff changes nothing.
        tdrStruct.ResBuffCfg tmpRes = FTableMgr.Instance.buffCfgTable.FindRecord(buffId);
        if (tmpRes == null)
        {
            return;
        }
        for (int j = 0; j < tmpRes.iModificationNum; ++j)
        {
            tdrStruct.BuffModification modInfo = tmpRes.astModifications[j];
            int identifier = modInfo.iValueID;
            if (1001 == identifier)
            {
                data.iRoundGoldenAKAddAtr = (int)(modInfo.fValue * 1000);
            }
        }
    }

    public void OnInitArmorProp(List<protocol.ArmerInfo> armerInfoList)
    {
        // Armor type 1 fills the helmet fields and type 2 the cuirass fields. Null entries,
        // unknown configs and other types are skipped.
        for (int i = 0; i < armerInfoList.Count; ++i)
        {
            protocol.ArmerInfo tmpInfo = armerInfoList[i];
            if (tmpInfo == null)
                continue;
            tdrStruct.ResArmorSystem tmpCfg = FTableMgr.Instance.resArmorSysCfg.FindRecord(tmpInfo.iArmerResId);
            if (tmpCfg != null)
            {
                if (tmpCfg.nType == 1)//幸运头盔
                { 
                    CollectArmorInfoAttrForTLog(tmpInfo, ref data.iRoundHelmetID, ref data.iRoundHelmetAttr);
                }
                else if (tmpCfg.nType == 2)
                {
                    CollectArmorInfoAttrForTLog(tmpInfo, ref data.iRoundCuirassID, ref data.iRoundCuirassAttr);
                }
            }
        }
    }

    private int CollectArmorInfoAttrForTLog(protocol.ArmerInfo armorInfo, ref int attrId, ref int attrValue)
    {
        // Both outputs are zeroed first, so an armor piece whose attribute cannot be resolved
        // reports 0/0. The return value (0, or −1 for a missing config) is not used by
        // OnInitArmorProp.
        attrId = 0;
        attrValue = 0;
        if (armorInfo.iArmerResId <= 0)
            return 0;
        tdrStruct.ResArmorSystem tmpCfg = FTableMgr.Instance.resArmorSysCfg.FindRecord(armorInfo.iArmerResId);
        if (tmpCfg == null)
        {
            return -1;
        }
        int buffId = 0;
        // Takes the first positive buff id in the armor config. If none is positive, buffId stays
        // 0 and the lookup below is expected to find nothing.
        for (int i = 0; i < tmpCfg.Buffs.Length; ++i)
        {
            if (tmpCfg.Buffs[i] > 0)
            {
                buffId = tmpCfg.Buffs[i];
                break;
            }
        }
        tdrStruct.ResBuffCfg buffCfgInfo = FTableMgr.Instance.buffCfgTable.FindRecord(buffId);
        // Without a buff config, the attribute comes from the carried item type: grenade 28, RPG
        // 27, medikit 29, with the carried item count as the value.
        if (buffCfgInfo == null)//手雷携带xx，火箭携带x，兴奋剂携带x
        {
            switch ((ESpecialItemResId)tmpCfg.iTakeItemResID)
            {
                case ESpecialItemResId.SPECIAL_ITEM_GRENADE:
                    attrId = 28;
                    attrValue = tmpCfg.nTakeItemNum;//携带数量技能写死
                    break;
                case ESpecialItemResId.SPECIAL_ITEM_RPG:
                    attrId = 27;
                    attrValue = tmpCfg.nTakeItemNum;
                    break;
                case ESpecialItemResId.SPECIAL_ITEM_MEDIKIT:
                    attrId = 29;
                    attrValue = tmpCfg.nTakeItemNum;
                    break;
                default:
                    FDebug.LogError("CollectArmorInfoAttrForTLog failed, iBuffId=" + buffId + ", pArmorConfig.iTakeItemResID=" + tmpCfg.iTakeItemResID);
                    break;
            }
            return 0;
        }
        switch (buffCfgInfo.iSubType)
        {
            // Subtypes 27–29 store the first modification value rounded to an int. The listed ammo
            // subtypes store it × 1000, so 0.2 becomes 200.
            case 27: case 28: case 29://手雷携带xx，火箭携带x，兴奋剂携带x
                attrId = buffCfgInfo.iSubType;
                attrValue = (int)(buffCfgInfo.astModifications[0].fValue+0.01f);
                break;
            case 23: case 24: case 25: case 26:// 霰弹枪/狙击枪/冲锋枪/机枪可携带子弹量增加
            case 30: case 31: case 32:
            case 33: case 34: case 35: case 36:
                attrId = buffCfgInfo.iSubType;
                attrValue = (int)(buffCfgInfo.astModifications[0].fValue * 1000 + 0.01f);
                break;
            default:    // 不区分武器类型的加成 
                // Any other subtype scans all modifications: value id 1026 maps to attribute 38
                // and 1012 to 39, each × 1000. A later match overwrites an earlier one.
                for (int j = 0; j < buffCfgInfo.iModificationNum; ++j)
                {
                    tdrStruct.BuffModification modInfo = buffCfgInfo.astModifications[j];
                    switch (modInfo.iValueID)
                    {
                        case 1026: // 全部武器装弹速度
                            attrId = 38;
                            attrValue = (int)(modInfo.fValue * 1000 + 0.01f);
                            break;
                        case 1012: // 最大生命值
                            attrId = 39;
                            attrValue = (int)(modInfo.fValue * 1000 + 0.01f);
                            break;
                        default:
                            break;
                    }
                }
                break;
        }
        return 0;
    }

    public void RecordChlgJumpLevel(int ActualJumpLevel, bool isHasJumpLevelItem, int jumpLevelScore, int JumpScoreMuti)
    {
        // Every value is overwritten rather than compared, so the last call sets the "Max" field.
        data.iRoundChallengeModeActualJumpLevelMax = ActualJumpLevel;
        data.iRoundChallengeModeJumpItem = isHasJumpLevelItem ? 1 : 0;
        data.iRoundChallengeModeJumpScore = jumpLevelScore;
        data.iRoundChallengeModeJumpScoreMultiple = JumpScoreMuti;
    }

    public void OnGoblinSpawn(FPawn goblin)
    {
        // Counts each spawn and tracks the max/min of its max health. No positive-value guard
        // applies to the minimum.
        data.iRoundTreasureBoxCount++;
        data.iRoundTreasureBoxHPMax = Mathf.Max(data.iRoundTreasureBoxHPMax, goblin.maxHealth);
        if (data.iRoundTreasureBoxHPMin == 0 || goblin.maxHealth < data.iRoundTreasureBoxHPMin)
        {
            data.iRoundTreasureBoxHPMin = goblin.maxHealth;
        }
    }

    public void OnGoblinDied(FPawn goblin)
    {
        data.iRoundTreasureBoxGetCount++;
    }

    public void OnRecordGamePlaySpeed(float timeScale)
    {
        // At most 20 samples are kept, fewer if szRoundPlaySpeeds is shorter. Later calls only
        // write a debug log.
        if (data.iRoundPlaySpeedCount >= data.szRoundPlaySpeeds.Length 
            || data.iRoundPlaySpeedCount >= 20)
        {
            FDebug.LogForDebug("iRoundPlaySpeedCount: " + data.iRoundPlaySpeedCount + " data.RoundPlaySpeeds.Length:" + data.szRoundPlaySpeeds.Length);
            return;
        }
        // Time scale is clamped to 0.1–20 and stored × 10 as a byte, so 1.5 becomes 15 and the 20
        // cap becomes 200, which still fits in a byte.
        if (timeScale > 20f)
        {
            timeScale = 20f;
        }
        else if (timeScale < 0.1f)
        {
            timeScale = 0.1f;
        }
        data.szRoundPlaySpeeds[data.iRoundPlaySpeedCount] = (byte)(timeScale * 10);
        data.iRoundPlaySpeedCount++;
    }

    public void OnNewChlgGrenadeTakeDamage(int damage, float realPercent)
    {
        // The comparison uses the float percent and the stored value is truncated. A percent of
        // 45.9 is stored as 45, and a later 45.5 still replaces it.
        if (realPercent > data.iRoundGrenadesDamagePer)
        {
            data.iRoundGrenadesDamagePer = (int)realPercent;
        }
        data.iRoundGrenadesDamage += damage;
    }

    public void OnNewChlgRocketTakeDamage(int damage, float realPercent)
    {
        // Same rule as the grenade method above, for rocket damage: the maximum percent is
        // truncated on store, and every call adds its damage to the total.
        if (realPercent > data.iRoundBazookaDamagePer)
        {
            data.iRoundBazookaDamagePer = (int)realPercent;
        }
        data.iRoundBazookaDamage += damage;
    }
}
