/*
 * Enemy bot pawn that builds its stats, skills and weapons from soldier table rows and keeps a
 * static registry of living bots tied to the level's AliveBotCount. SetResId drives loading:
 * LoadNpcBase copies the row's factors and phase link, InitBotProperties turns level and factors
 * into HP, armor, damage and hit rate, and InitBotWeaponMgr creates weapons once. A row with a
 * next-phase id makes a multi-phase bot. With client-calculated damage, hits drain _curPhaseHP,
 * and when it runs out ToNextPhase plays a transition and ToNextPhaseEnd reloads the pawn from the
 * next row. SpawnCallback registers the bot, and Died, OnDespawned and OnDestroy unregister it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tsf4g_tdr_csharp;
using protocol;

public class FBotPawn : FPawn
{
    /// <summary>
    /// Shared by every bot in the scene; membership decides whether AliveBotCount was raised, since
    /// RemoveBot only lowers the count for bots still in the list.
    /// </summary>
    public static List<FBotPawn> BotList = new List<FBotPawn>();
    [HideInInspector]
    public Action<FPawn> onDestroy;
    /// <summary>
    /// Set by Suicide and read by Died to skip the monster-death report for task-destroyed bots;
    /// reset to the default on spawn and on despawn.
    /// </summary>
    private SuicideReason suicideReason;
    /// <summary>
    /// True from ToNextPhase until ToNextPhaseEnd finishes; Stiff is refused while it is set.
    /// </summary>
    private bool _isChangePhase;
    /// <summary>
    /// Resource id of the next phase row, or 0 when the current row has no further phase; a nonzero
    /// value turns on phase HP tracking in TakeDamage.
    /// </summary>
    private int _nextPhaseResID;
    private string _nextPhaseAnimName;
    private float _nextPhaseAnimTime;
    private TssSdtInt _curPhaseFullHP;
    /// <summary>
    /// HP left in the current phase only, kept apart from Health, which holds the total across all
    /// phases.
    /// </summary>
    private TssSdtInt _curPhaseHP;
    /// <summary>
    /// 0 for the first phase and incremented by ToNextPhase; only phase 0 sets maxHealth from the
    /// whole chain and fills Health.
    /// </summary>
    private int _phaseIndex;
    private float skillPowerFactor = 1f;

    [HideInInspector]
    public int curSkillType;
    [HideInInspector]
    public int curSkillID;

    /// <summary>
    /// Skill rows copied from the current soldier row in LoadNpcBase and handed to the weapon
    /// manager; cleared on despawn.
    /// </summary>
    private List<tdrStruct.SoldierSkill> botSkills = new List<tdrStruct.SoldierSkill>();

    /// <summary>
    /// Number of hits this bot has taken in its current phase
    /// </summary>
    private int beAttackedCount = 0;

    [HideInInspector]
    public bool isReady;

    /// <summary>
    /// Appends without a duplicate check (SpawnCallback checks first) and raises AliveBotCount only
    /// when a game level exists and the bot's controller is present and not excluded from counting;
    /// returns the new list size.
    /// </summary>
    public static int AddBot(FBotPawn botPawn)
    {
        BotList.Add(botPawn);
        if (FGameManager.Instance != null && FGameManager.Instance.GameLevel != null)
        {
            FController controller = botPawn.GetController();
            if(controller != null)
            if(!controller.IsForbidCount())
            {  
                FGameManager.Instance.GameLevel.AliveBotCount = FGameManager.Instance.GameLevel.AliveBotCount + 1;
            }
        }
        return BotList.Count;
    }

    /// <summary>
    /// Does nothing for bots not in the list, so the calls from Died, OnDespawned and OnDestroy
    /// lower AliveBotCount at most once per registration; applies the same controller test as
    /// AddBot.
    /// </summary>
    public static int RemoveBot(FBotPawn botPawn)
    {
        if (BotList.Contains(botPawn))
        {
            BotList.Remove(botPawn);
            if (FGameManager.Instance != null && FGameManager.Instance.GameLevel != null)
            {
                FController controller = botPawn.GetController();
                if(controller != null)
                if(!controller.IsForbidCount())
                {
                    FGameManager.Instance.GameLevel.AliveBotCount = FGameManager.Instance.GameLevel.AliveBotCount - 1;
                }
            }
        }
        return BotList.Count;
    }

    /// <summary>
    /// 关卡开始时清空botList
    /// </summary>
    public static void ClearBotList()
    {
        BotList.Clear();
        if (FGameManager.Instance != null && FGameManager.Instance.GameLevel != null)
        {
            FGameManager.Instance.GameLevel.AliveBotCount = 0;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        pawnCat = EPawnCategory.PAWNCAT_BOT;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();
        suicideReason = SuicideReason.SUICIDE_REASON_DEFAULT;
    }

    /// <summary>
    /// Resets phase state, skills and hit count so a pooled instance starts its next spawn from the
    /// first phase.
    /// </summary>
    public override void OnDespawned()
    {
        base.OnDespawned();
        _isChangePhase = false;
        _phaseIndex = 0;
        _curPhaseHP = 0;
        _curPhaseFullHP = 0;

        RemoveBot(this);
        botSkills.Clear();
        beAttackedCount = 0;
        if (onDestroy != null)
        {
            onDestroy(this);
            onDestroy = null;
        }

		this.suicideReason = SuicideReason.SUICIDE_REASON_DEFAULT;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        RemoveBot(this);
    }

    /// <summary>
    /// Replaces the level outright and recomputes stats from it without reloading the table row.
    /// </summary>
    public void ReInitWithLevel(int level)
    {
        this.level = level;
        InitBotProperties();
    }

    #region PublicMethod

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder=0)
    {		
		// Phase HP is tracked only when damage is computed on the client; in that mode an
		// invincible bot takes nothing.
		if (FPVPManger.IsClientCalcuDamage())
		{
            if (isInvincible)
            {
                return 0;
            }
			else
			{
                if (_nextPhaseResID != 0)
                {
                   // Phase HP is reduced by the damage after GetFinalDamage, while the
                   // fall-through call below passes the raw damage to the base.
                   int finalDamage = GetFinalDamage(damage, damageType, instigatedBy);
                   int phaseHP =  (int)_curPhaseHP;
                   int restHP = phaseHP - finalDamage;
                   if(restHP <= 0)
                   {
                       ToNextPhase();
                       // Because restHP <= 0 here, phaseHP never exceeds finalDamage, so
                       // realDamage is the HP left in the phase: 30 left and 50 dealt gives restHP
                       // -20, Health drops by 30, the other 20 is dropped and the base damage path
                       // is skipped.
                       int realDamage = phaseHP > finalDamage ? restHP : phaseHP;
                       Health -= realDamage;
                       return realDamage; 	
                   }
                   else
                   {
                       // Damage that does not finish the phase is also applied to Health by the
                       // base call below.
                       _curPhaseHP = restHP;
                   }
				}
			}
        }
		
        int damageResult = base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
        ++beAttackedCount;
        if (FTaskLevel.Instance != null)
        {
            // Each hit that reaches this point restarts the task level's lock-spawn timer.
            FTaskLevel.Instance.ResetCheckLockSpawnTimer();
        }

        return damageResult;
    }

    public override void Suicide(SuicideReason reason)
    {
        // 记录下致死原因, 以便死亡时做出判断
        suicideReason = reason;
        base.Suicide(reason);
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // Repeat deaths are ignored unless the pawn is in the bulleting state.
        if(isDead && !isInBulleting)
            return;
        RemoveBot(this);
        if (suicideReason != SuicideReason.SUICIDE_REASON_TASK_DESTORY)
        {
            // Reports boss status, whether the bot died without being hit since its last phase
            // change, and its spawn and death positions.
            FGameManager.Instance.DesertStar.OnMonsterDie(IsBoss(), beAttackedCount == 0, pawnBornPosition, this.transform.position);
        }
        // A player kill is counted only when the recorded killer is a player-controlled pawn.
        if (killer != null && killer.IsPlayerControlledPawn())
        {
            FGameManager.Instance.DesertStar.OnPlayerKillRole();
        }

        base.Died(damageType, bServerNotifyDied);
    }

    public override void SetResId(int newNpcResId, int playerLevel, bool reCalcLevel = true)
    {
        // Non-positive ids are ignored and leave isReady unchanged.
        if (newNpcResId <= 0)
        {
            return;
        }

        // The base receives only the id and player level; reCalcLevel is used by LoadNpcBase
        // alone.
        base.SetResId(newNpcResId, playerLevel);
        LoadNpcBase(newNpcResId, playerLevel, reCalcLevel);
        if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
        {
            FGameManager.Instance.DesertStar.OnMonsterSpawn(newNpcResId, isBoss, level);
        }
        isReady = true;
    }
    #endregion

    [ContextMenu("CalcuBot")] 
    void CalcuBotAttr()
    {
        LoadNpcBase(npcResId, 0, true);
    }
    #region private method
    private void LoadNpcBase(int newNpcResId, int playerLevel, bool reCalcLevel = true)
    {
        // Stays 0, so the player-level term in the challenge branch adds nothing: level 5 with
        // iIncLevelDelta -6 gives -1, which is clamped to 1.
        float playerFactor = 0f;

        if (SoldierBase == null)
        {
            FDebug.Log("SoldierBaseTable don't exist id" + newNpcResId + " data!");
            return;
        }

        // Each branch adds to the current level rather than replacing it; phase switches pass
        // false so the level carries over. Team games add no table level and expedition mode only
        // clamps to at least 1.
        if (reCalcLevel)
        {
            if (FChallengeManager.IsChlging && SoldierBase.iIsUseIncLevel > 0)
            {
                level += (int)(playerFactor * playerLevel) + SoldierBase.iIncLevelDelta;
                if (level < 1)
                {
                    level = 1;
                }
            }
            else if (FGlobalMiscData.Instance.IsExpeditionMode())
            {
                //远征模式不能使用playerlevel初始化敌人等级
                if (level < 1)
                {
                    level = 1;
                }
            }
            else if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                //新挑战模式使用关卡等级级初始化敌人等级
                level += SoldierBase.iLevel;
                level = Mathf.Max(level, 1);
            }
            else if(!FGlobalMiscData.Instance.IsTeamGame())
            {
                level += SoldierBase.iLevel;
            }
        }
        
        botSkills.Clear();
        // While curSkillType is 0, each skill overwrites the current skill, so the first skill
        // with a nonzero type fixes it; nothing here resets it, so later reloads and phases keep
        // that choice.
        for (int i = 0, imax = SoldierBase.astSkills.Length; i < imax; ++i)
        {
            if (curSkillType == 0)
            {
                curSkillType = SoldierBase.astSkills[i].iSkillType;
                curSkillID = SoldierBase.astSkills[i].iSkillID;
                pawnSkillIcon = (PawnOverHeadIconType)SoldierBase.astSkills[i].iSkillType;
            }
            botSkills.Add(SoldierBase.astSkills[i]);
        }
        overHeadIconPath = FTableMgr.BytesToString(ref SoldierBase.szHeadIconID);
        overHeadSkillIconPath = FTableMgr.BytesToString(ref SoldierBase.szSkillIcon);
        SoldierProps = SoldierBase.astProps;
        // Boss status comes only from the head icon path matching the boss icon name.
        isBoss = !string.IsNullOrEmpty(overHeadIconPath) && overHeadIconPath.Equals("icon_bossi");
        pawnName = FTableMgr.BytesToString(ref SoldierBase.szDisplayName);
        pawnNameColor = FTableMgr.BytesToString(ref SoldierBase.szTitle);
        healthFactor = SoldierBase.fHealthFactor;
        damageFactor = SoldierBase.fDamageFactor;
        hitRateFactor = SoldierBase.fHitRateFactor;
        skillPowerFactor = SoldierBase.fSkillPowerFactor;
        // Table values of 0.01 or less mean no scaling, so skill power falls back to 1.
        if (skillPowerFactor <= 0.01f)
        {
            skillPowerFactor = 1f;
        }
        goldFactor = SoldierBase.fRewardGoldFactor;
        diamondFactor = SoldierBase.fRewardDiamondFactor;
        scoreFactor = SoldierBase.fRewardScoreFactor;
        armorFactor = SoldierBase.fArmorFactor;
        botAttribueType = (BotAttributeType)SoldierBase.iAttrType;
        mainWeaponResId = SoldierBase.iMainWeaponResId;
        sudWeaponResId = SoldierBase.iSubWeaponResId;
        moveSpeed = SoldierBase.fMoveSpeed;
        moveSpeedBaseValue = moveSpeed;

        // Caches the transition used by ToNextPhase; a row without a next phase clears it, which
        // ends phase tracking once the last phase has loaded.
        if (SoldierBase.iNextPhaseID != 0)
        {
            _nextPhaseResID = SoldierBase.iNextPhaseID;
            _nextPhaseAnimName = FTableMgr.Instance.ResourcePathIDToString(SoldierBase.iReSpawnAnimNameID);
            _nextPhaseAnimTime = SoldierBase.fReSpawnAnimDuration;
        }
        else
        {
            _nextPhaseResID = 0;
            _nextPhaseAnimName = null;
            _nextPhaseAnimTime = 0f;
        }

        // InitBotProperties relies on the factors, attribute type and _nextPhaseResID set above.
        InitBotProperties();
        InitAIParam();

        // Both branches bind the health bar only in the first phase; later phases keep the
        // existing binding.
        if (_phaseIndex == 0 && _nextPhaseResID == 0)
        {
            FHealthBar healthBar = this.GetComponent<FHealthBar>();
            if (healthBar != null)
            {
                healthBar.SetOwnerPawn(this);
            }
        }
        else if (_phaseIndex == 0)
        {
            FHealthBar healthBar = this.GetComponent<FHealthBar>();
            if (healthBar != null)
            {
                healthBar.SetOwnerPawn(this);
            }
        }
    }

    protected override void InitAIParam()
    {
        if (controller != null)
        {
            controller.SetMoveSpeed(moveSpeed);
        }
    }
    
    protected void InitBotProperties()
    {
        float skillDamage = 0f;
        // The stats row is chosen by attribute type; a checksum mismatch shows a popup with the
        // quit callback and returns before any stat or weapon is set.
        tdrStruct.ResEnemySoldierProp botAttri = FTableMgr.Instance.enemySoldierProp.FindRecord((int)botAttribueType);
        if (botAttri != null)
        {
            if (botAttri.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResEnemySoldierProp(botAttri))
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
                return ;
            }
            // Single-phase bots take maxHealth from this row; multi-phase bots keep this row's HP
            // in _curPhaseHP and, in the first phase only, set maxHealth to the sum over the whole
            // chain.
            if (_phaseIndex == 0 && _nextPhaseResID == 0)
            {
                maxHealth = GetHP(botAttri.fBaseHP, botAttri.fGrowHP, level, healthFactor);
            }
            else
            {
                _curPhaseHP = GetHP(botAttri.fBaseHP, botAttri.fGrowHP, level, healthFactor);
                if (_phaseIndex == 0)
                {
                    maxHealth = GetTotalPhaseHP(botAttri.fBaseHP, botAttri.fGrowHP, level, healthFactor);
                }
            }
            // Each stat is base plus grow times level, scaled by its factor: base damage 20, grow
            // 2, level 10, factor 1.5 gives (20 + 20) × 1.5 = 60. Skill damage stays 0 when no row
            // is found.
            armorValue = botAttri.fBaseArmor + botAttri.fGrowArmor * level;
            armorValue *= armorFactor;
            weaponDamage = (int)((botAttri.fBaseDamage + botAttri.fGrowDamage * level) * damageFactor);
            AIHitPercent = botAttri.fHitPercent * hitRateFactor;
            skillDamage = ((botAttri.fBaseSkillDamage + botAttri.fGrowSkillDamage * level) * skillPowerFactor);
        }
        else
        {
            FDebug.LogError("enemySoldierProp don't exists id = " + botAttribueType + " 's data!");
        }

        // Only the first phase fills Health; later phases continue with the Health left over from
        // earlier phases.
        if (_phaseIndex == 0)
        {
            Health = maxHealth;
        }

        maxHealthBaseValue = maxHealth;
        MaxSheildBaseValue = MaxSheildValue;
        armorBaseValue = armorValue;
        AIHitPercentBaseValue = AIHitPercent;
        InitBotWeaponMgr(skillDamage);
    }

    /// <summary>
    /// Starts from the current row's HP and follows iNextPhaseID links, adding each phase's HP at
    /// the same level with that phase's own attribute row and health factor; a missing soldier row
    /// ends the walk and a missing attribute row adds nothing. A self-link or more than 10 steps
    /// logs and returns 0. Example: 225 for the first phase plus (200 + 10 × 5) × 1.0 = 250 gives
    /// 475.
    /// </summary>
    private int GetTotalPhaseHP(float baseHP, float growHP, int level, float healthFactor)
    {
        int totalPhaseHP = GetHP(baseHP, growHP, level, healthFactor);
        int nextPhaseID = _nextPhaseResID;
        int deep = 0;
        for (; nextPhaseID != 0; )
        {
            tdrStruct.ResSoldierBase phaseSoldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(nextPhaseID);
            if (phaseSoldierBase == null)
            {
                break;
            }
            if (nextPhaseID == phaseSoldierBase.iNextPhaseID)
            {
                FFileLogger.LogError(string.Format("FBotPawn::GetTotalPhaseHP\tnextPhaseID == soldierBase.iNextPhaseID, what the fuck!!!nextPhaseID:{0}, npcResId:{1}", nextPhaseID, npcResId));
                return 0;
            }
            nextPhaseID = phaseSoldierBase.iNextPhaseID;
            tdrStruct.ResEnemySoldierProp botProperties = FTableMgr.Instance.enemySoldierProp.FindRecord(phaseSoldierBase.iAttrType);
            if (botProperties != null)
            {
                totalPhaseHP += GetHP(botProperties.fBaseHP, botProperties.fGrowHP, level, phaseSoldierBase.fHealthFactor);
            }

            ++deep;
            if (deep > 10)
            {
                FFileLogger.LogError(string.Format("FBotPawn::GetTotalPhaseHP\tdeep > 10 nextPhaseID:{0}, npcResId:{1}", nextPhaseID, npcResId));
                return 0;
            }
        }
        return totalPhaseHP;
    }

    private int GetHP(float baseHP, float growHP, int level, float healthFactor)
    {
       // The cast truncates toward zero: base 100, grow 10, level 5, factor 1.5 gives (100 + 50) ×
       // 1.5 = 225.
       return   (int)((baseHP + growHP * level) * healthFactor);
    }

    public override void InitProperties()
    {
    }

    /// <summary>
    /// Runs once until bInitWeaponMgr is cleared again, as ToNextPhaseEnd does; skillPower is
    /// truncated to int for InitBotSkill.
    /// </summary>
    public void InitBotWeaponMgr(float skillPower)
    {
        if (weaponManager == null)
        {
            return;
        }
        if (bInitWeaponMgr)
        {
            return;
        }
        bInitWeaponMgr = true;

        CreateNpcWeapons();
        if (weaponManager != null)
        {
            weaponManager.SetBotWeaponParam(0, weaponDamage, Mathf.RoundToInt(AIHitPercent));
            weaponManager.InitBotSkill(botSkills, (int)skillPower);
        }
    }

    protected override void CreateNpcWeapons()
    {
        if (weaponManager == null)
        {
            FDebug.Log("Bot:" + this.gameObject + " has no weaponMgr, skip CreateBotWeapons");
            return;
        }

        // Falls back to InitWeaponOldType when no weapon was created, including when both ids are
        // 0 or less.
        bool createOk = false;
        if (mainWeaponResId > 0)
        {
            createOk = weaponManager.CreateWeapon(mainWeaponResId);
        }
        if (sudWeaponResId > 0)
        {
            // The sub weapon is always created; either weapon succeeding counts as success.
            createOk = weaponManager.CreateWeapon(sudWeaponResId) || createOk;
        }
        if (!createOk)
        {
            FDebug.LogWarning("Create Custom Weapon Failed!!!, Create Old WeaponInstead, mainWeaponResId="
                + mainWeaponResId + ",sudWeaponResId=" + sudWeaponResId);
            weaponManager.InitWeaponOldType();
        }
    }

    /// <summary>
    /// Reapplies the bot's stored weaponDamage and rounded AIHitPercent to the weapon manager.
    /// </summary>
    public override void SetPawnWeaponHitPercent(int percent)
    {
        if (weaponManager != null)
        {
            weaponManager.SetBotWeaponParam(0, weaponDamage, Mathf.RoundToInt(AIHitPercent));
        }
    }

    public override int GetFinalDamage(int damage, DamageType damageType, FPawn attacker=null, float weaponSunder = 0)
    {
		// Only damage and type reach the base calculation; attacker and sunder are replaced with
		// null and 0.
		return base.GetFinalDamage(damage, damageType, null, 0);
    }

    public override bool IsBoss()
    {
        return isBoss;
    }

    public override bool IsBot()
    {
        return true;
    }

    #endregion

    /// <summary>
    /// Starts a phase change: resets the hit counter, clears isReady, makes the bot invincible,
    /// breaks any stiff, notifies the controller, cuts straight to the respawn animation and
    /// schedules ToNextPhaseEnd after the row's animation time. Invoke finds the method by name, so
    /// renaming it breaks the call.
    /// </summary>
    private void ToNextPhase()
    {
        beAttackedCount = 0;
        isReady = false;

        _isChangePhase = true;
        ++_phaseIndex;
        SetInvincible(true, 100f, EInvincibleReason.INVINCIBLE_REASON_GAME);
        if (_isInStiff)
        {
            BreakStiff();
        }
        FController controller = GetController();
        controller.OnPhaseChanged_Start(controller.gameObject);
        myAnimator.CrossFade(_nextPhaseAnimName, 0f);
        Invoke("ToNextPhaseEnd", _nextPhaseAnimTime);
    }

    /// <summary>
    /// Clears buffs and recycles weapons, resetting bInitWeaponMgr so the SetResId call below
    /// builds the new phase's weapons.
    /// </summary>
    private void ToNextPhaseEnd()
    {
        if (null != FBuffMgr.Instance)
        {
            FBuffMgr.Instance.CleanBuff(this);
        }
        weaponManager.RecycleWeapons();
        bInitWeaponMgr = false;

        EnableBloodBar(true);
        // Looked up before SetResId, because LoadNpcBase overwrites _nextPhaseResID with the
        // following phase's id.
        tdrStruct.ResSoldierBase curPhaseSoldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(_nextPhaseResID);
        teamNum = curPhaseSoldierBase.iTeamNum;
        iDropItemTableId = curPhaseSoldierBase.iDropItemTableID;
        // reCalcLevel false keeps the current level; the local player's level is passed on only to
        // the base.
        SetResId(_nextPhaseResID, FPlayerController.Instance.MyPawn.level, false);
        if (controller != null && controller.actionSender != null)
        {
            controller.actionSender.SendPawnNextPhase(this);
        }

        FAIController fController = GetController() as FAIController;
        fController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(curPhaseSoldierBase.iAIID);
        if (fController.aiConfig == null)
        {
            // Record 0 is the fallback AI config when the phase row's AI id finds none.
            fController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(0);
        }
        fController.Init();
        string aiPath = FTableMgr.Instance.ResourcePathIDToString(curPhaseSoldierBase.iAIEventPrefabPathID);
        // An empty path means no AI event prefab; a spawned one is parented to the controller and
        // initialised with it as owner.
        if (aiPath.Length > 0)
        {
            GameObject aiEventObject = FPoolUtils.Spawn(aiPath, EPoolType.Unit);
            if (aiEventObject != null)
            {
                fkAIEventManager aiEventManager = aiEventObject.GetComponent<fkAIEventManager>();
                fController.AIEventManager = aiEventManager;
                if (aiEventManager != null)
                {
                    aiEventObject.transform.parent = fController.transform;
                    aiEventManager.OwnerAIController = fController;
                    aiEventManager.Initialize();
                }
            }
        }
        // Invincibility and the phase flag are lifted only after the new row, AI and events are in
        // place.
        SetInvincible(false, 100f, EInvincibleReason.INVINCIBLE_REASON_GAME);
        _isChangePhase = false;
        fController.OnPhaseChanged_End(fController.gameObject);
    }

    public bool IsChagePhase()
    {
        return _isChangePhase;
    }

    #region Stiff

    public override bool Stiff(List<FUnitEventTrigger.EffectParameter> animEffectParameterList)
    {
        // Stiff is refused during a phase change.
        if (IsChagePhase())
            return false;

        bool hasStiff = base.Stiff(animEffectParameterList);
        if (!hasStiff)
            return false;
        if (controller is FAIController)
        {
            // controller 要等buff被动画完成状态被重置了才能继续激活, 否则已经重置了的buff状态又被反激活
            ((FAIController)controller).DisableAI();
        }
        return true;
    }

    protected override void StiffEnd()
    {
        base.StiffEnd();
        if (controller is FAIController)
        {
            ((FAIController)controller).EnableAI();
        }
    }
    #endregion

    public override void SpawnCallback()
    {
        base.SpawnCallback();
        // Only pawns whose parent is tagged Bot are registered; the Contains check keeps
        // AliveBotCount from being raised twice.
        if (transform.parent.CompareTag("Bot"))
        {
            if(!BotList.Contains(this))
            {
                AddBot(this);
            }

            // In auto-test runs of the new challenge mode, suicideRestTime comes from the
            // manager's BotAliveMaxTime; otherwise it is 0.
            if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsAutoTestMode)
            {
                this.suicideRestTime = FChallengeNewManager.Instance.BotAliveMaxTime;
            }
            else
            {
                this.suicideRestTime = 0;
            }
        }
    }


}
