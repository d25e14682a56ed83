/*
 * Builds and runs the player-character pawn used in combat, plus a holder for pawn data sent by
 * the server. FServerNotifyPawnData answers level, IDs, quality and attributes from its role data
 * first and its lansquenet data second. FPlayerPawn takes its ID from a shared static sequence in
 * Awake. InitProperties then picks its setup path by controller type: a local player (normal or
 * spectator), a simulated network player, or an offline AI player. Damage, healing and death are
 * passed on to DesertStar statistics. Invincibility and blessings are applied as buff messages on
 * the root event dispatcher, and skills are pooled objects kept in skillList.
 */
using UnityEngine;
using protocol;
using LanleNix;
using System.Collections.Generic;

/// <summary>
/// Every getter checks roleData before lansquenetData, so when both are set the role wins. When
/// neither is set, the getters return 0, or null for the attribute calculator.
/// </summary>
public class FServerNotifyPawnData
{
    public ushort charactorId;
    public ulong playerGID;
    public FTempRoleData roleData;
    public FTempLansquenetData lansquenetData;
    public FTempLansquenetData partnerData;
    public bool isPartner;
    public bool isAI;
    public WeaponDetail_TssSdt mainWeaponDetail = new WeaponDetail_TssSdt();
    public WeaponDetail_TssSdt subWeaponDetail = new WeaponDetail_TssSdt();

    /// <summary>
    /// Calls ReCalcuAttr before returning the calculator, so the caller gets freshly computed
    /// values. With no data it logs an error and returns null.
    /// </summary>
    public FCharactorAttrCalculator GetAttrCalculater()
    {
        if (roleData != null)
        {
            roleData.ReCalcuAttr();
            return roleData.attrCalculator; 
        }
        else if (lansquenetData != null)
        {
            lansquenetData.ReCalcuAttr();
            return lansquenetData.attrCalculator;
        }
        FDebug.LogError("invalid FServerNotifyPawnData!");
        return null;
    }

    public int GetResId()
    {
        if (roleData != null)
        {
            return roleData.resId;
        }
        else if (lansquenetData != null)
        {
            return lansquenetData.resId;
        }
        return 0;
    }

    /// <summary>
    /// A role is always reported with the fixed QUALITY_LEGEND value, while a lansquenet reports
    /// its own stored quality.
    /// </summary>
    public int GetQuality()
    {
        if (roleData != null)
        {
            return (int)TableCommon.QUALITYTYPE.QUALITY_LEGEND;
        }
        else if (lansquenetData != null)
        {
            return lansquenetData.quality;
        }
        return 0;
    }

    /// <summary>
    /// Returns roleGID for a role and lansquenetGID for a lansquenet, so what the ID means depends
    /// on which source is set.
    /// </summary>
    public int GetRoleId()
    {
        if (roleData != null)
        {
            return roleData.roleGID;
        }
        else if (lansquenetData != null)
        {
            return lansquenetData.lansquenetGID;
        }
        return 0;
    }
    public int GetLevel()
    {
        if (roleData != null)
        {
            return roleData.level;
        }

        else if (lansquenetData != null)
        {
            return lansquenetData.level;
        }
        return 0;
    }
    /// <summary>
    /// Reads attrCalculator.skillPower without recalculating, so the value reflects the last
    /// ReCalcuAttr call, such as the one GetAttrCalculater makes.
    /// </summary>
    public int GetSkillPower()
    {
        if (roleData != null)
        {
            return roleData.attrCalculator.skillPower;
        }

        if (lansquenetData != null)
        {
            return lansquenetData.attrCalculator.skillPower;
        }
        return 0;
    }
}

//此类为战斗中主控角色
public class FPlayerPawn : FRefinablePawn
{
    /// <summary>
    /// Filled during property setup (local role data or server notify data) and returned by the
    /// GetResId override at the end of the class.
    /// </summary>
    [HideInInspector]
    public int playerResId;
    [HideInInspector]
    public int roleGID;              //玩家登录进来的服务端分配的GID

    #region implement FDoubleBarrelWeapon values
    public FTimeBomb timebomb;
    #endregion


    #region extra display field
    protected FCameraProperty m_standUpCameraProperty;
    protected FCameraProperty m_crouchCameraProperty;
    /// <summary>
    /// Default eye offset from the controller position. curEyeOffSet holds the current offset,
    /// which SetCurEyeOffset can change, and CalcuFPSPawnPosition combines the two to place the
    /// model.
    /// </summary>
    public Vector3 eyeOffset = new Vector3(0, 1.5f, 0);
    private Vector3 curEyeOffSet;
    public Vector3 CurEyeOffset
    {
        get { return curEyeOffSet; }
    }
    /// <summary>
    /// Static, so every player pawn draws from the same counter. CreatePlayerPawnID hands out
    /// values starting at 8000.
    /// </summary>
    public static ushort s_PlayerPawnSeq = 8000;    //主机控制玩家ID
    #endregion

    [HideInInspector]
    public List<LanleNix.SkillBase> skillList;//技能列表

    /// <summary>
    /// Accumulates seconds in Update so that debug state reports go out about once per second.
    /// </summary>
    float sendStateInfoDeltaTime = 0;
    /// <summary>
    /// Buff used by SetInvincible for the cut-scene, wait-reborn and path-move reasons, and by
    /// SetCutSenseInvincible and ClearCutSenseInvincible.
    /// </summary>
    private const int CUT_SENCE_INVINCIBLE_BUFF_ID = 8002;
    /// <summary>
    /// Remembers the buff applied by the last SetInvincible call so RemoveInvincibleTimer erases
    /// the same one. A value of 0 means none has been applied yet.
    /// </summary>
    private int invincibleBuffId = 0;
    
    //-------------------- function ----------------------------------

    #region MONOBaseFunction

    protected override void Awake()
    {
        base.Awake();
        pawnCat = EPawnCategory.EPC_PlayerPawn;
        // Assigns the pawn ID from this class's own sequence instead of the base CreatePawnID,
        // which is overridden below to do nothing. In team games no ID is set here.
        CreatePlayerPawnID();
        curEyeOffSet = eyeOffset;           //去掉第一次动作中抖动
        // The list must exist before LoadSkill, StopSkill or the skill queries run, and those can
        // be reached once Start and InitProperties execute.
        skillList = new List<LanleNix.SkillBase>();
    }

    protected override void Start()
    {
        base.Start();
        // Runs after base.Start, so a carried-over challenge health value overwrites whatever
        // health the base set up.
        InitChlg();

        if (FPVPOfflineManager.instance.IsInOfflinePvp())
        {
            FPVPOfflineManager.instance.AddPlayerPawn(this);
        }

        // Pawns not driven by a human get a health bar in team games, so other players can see
        // their blood bar.
        if (!IsHummanControlled() && FGlobalMiscData.Instance.IsTeamGame())
        {
            HealthBar = GetComponent<FHealthBar>();
            if (HealthBar != null)
            {
                HealthBar.SpwanBloodBar();
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        if (FTeamPVEBotMgr.USE_PROTOBUF_DEBUG)
        {
            sendStateInfoDeltaTime += Time.deltaTime;
            if (sendStateInfoDeltaTime > 1)
            {
                // Subtracting 1 instead of resetting to 0 keeps the remainder. For example, 1.3
                // becomes 0.3, so the next report comes after a further 0.7 seconds.
                sendStateInfoDeltaTime -= 1;
                if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
                {
                    FGameManager.Instance.TeamPVEBotMgr.SendUnitStateInfo(GetID(), 1, Health, GetController().transform.position);
                }
            }
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
    }

    #endregion

    #region override functions
    /// <summary>
    /// Only during a challenge past its first level: the stored ChlgCurHealthPercent value is
    /// assigned straight to Health, carrying health from the previous level.
    /// </summary>
    void InitChlg()
    {
        if (!FChallengeManager.IsChlging)
        {
            return;
        }

        if(FChallengeManager.curLevelIdx > FChallengeManager.firstLevelIdx)
        {
            Health = FGlobalPlayerData.Instance.ChlgCurHealthPercent;
        }
    }
    /// <summary>
    /// In expedition mode, restores the main role's stored health. It is called last in
    /// InitProperties, so it overrides any earlier health setting.
    /// </summary>
    void InitExpedition()
    {
        if (!FGlobalMiscData.Instance.IsExpeditionMode())
        {
            return;
        }

        FEpdtRoleBattle r = FGameRoot.Instance.expeditionMgr.GetRoleBattle(StorageModule.Instance.GetMainRoleGID());
        if( r != null )
        {
            Health = r.health;
        }
    }

    /// <summary>
    /// 控制玩家创建时ID生成
    /// </summary>
    protected void CreatePlayerPawnID()
    {
        if (!FGlobalMiscData.Instance.IsTeamGame())
        {
            // IDs stay within 8000..9998. For example, at 9998 the pawn gets 9998 and the counter
            // becomes 9999; the next call resets it to 8000 and hands out 8000.
            if (s_PlayerPawnSeq >= 9999)
                s_PlayerPawnSeq = 8000;
            pawnID = s_PlayerPawnSeq++;
        }
    }
    protected override void CreatePawnID()
    {
        // do nothing
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // Flashes the screen red, clears momentum for a human-controlled pawn, and reports AI
        // deaths and player kills to DesertStar before the base death logic runs.
        ShowScreenDamageRed(50);
		
        if (IsHummanControlled())
        {
            lastMomentum = Vector3.zero;
        }

        if( isAIPlayer )
        {
            FGameManager.Instance.DesertStar.OnMonsterDie( this.IsBoss() , false , pawnBornPosition , transform.position );
        }
        if (killer != null && killer.IsPlayerControlledPawn())
        {
            FGameManager.Instance.DesertStar.OnPlayerKillRole();
        }


        // Running skills are broken before base.Died, so no skill keeps acting on a dead pawn.
        StopSkill();

        base.Died(damageType,bServerNotifyDied);
    }

    /// <summary>
    /// Player and AI controllers count as local. A simulated controller, any other controller, or
    /// no controller counts as not local.
    /// </summary>
    public override bool IsLocallyControlled()
    {
        if (controller is FPlayerController) return true;
        if (controller is FAIController) return true;
        if (controller is FSimulateController) return false;
        return false;
    }
    #endregion

    #region override FPawn
    /// <summary>
    /// Sets up stats, weapons and skills depending on the controller. A local player uses the
    /// active role from FRoleManager, or spectator data in OB mode. Simulated and offline AI
    /// players use serverNotifyData. The blessing, double-clip buff, new-challenge health and
    /// expedition health steps then run for every branch.
    /// </summary>
    public override void InitProperties()
    {
        if (controller is FPlayerController)
        {
            if (!FPVPManger.Instance.IsObMode())
            {
                FTempRoleData tempRoleData = FRoleManager.Instance.FindSingleRoleData(FRoleManager.Instance.GetActiveRoleGID());

                if (tempRoleData != null)
                {
                    tempRoleData.ReCalcuAttr();
                    // Attributes are recalculated and applied before level, roleGID and resId are
                    // copied. If no role data is found, these fields keep their previous values
                    // and only an error is logged.
                    InitRefinablePawnAttribute(tempRoleData.attrCalculator);
                    
                    this.level = tempRoleData.level;
                    this.roleGID = tempRoleData.roleGID;
                    this.playerResId = tempRoleData.resId;
                }
                else
                {
                    FDebug.LogError("InitProperties RoleData is null, roleGID=" + FRoleManager.Instance.GetActiveRoleGID());
                }

                pawnName = FGlobalPlayerData.Instance.PlayerName;

                // Weapons are created first so CheckWeaponHand and InitPlayerSkill see them. Move
                // speed is adjusted afterwards, once the weapons are in place.
                InitPlayerWeaponMgr();
                ((FPlayerController)controller).CheckWeaponHand(null);
                InitPawnAvatarParallelProp();
                InitPlayerSkill();

                FPlayerController pc = controller as FPlayerController;
                if (pc != null)
                {
                    if(!FGlobalMiscData.Instance.IsPVPMode())
                    {
                        // Outside PVP, speed is scaled by moveSpeedFactor; for example, 5 with a
                        // factor of 0.2 gives 6. In PVP without free movement it is fixed at 6 and
                        // the factor is ignored.
                        pc.MoveSpeed = pc.MoveSpeed * (1.0f + moveSpeedFactor);
                    }
                    else
                    {
                        if (!pc.IsFreeMoveMode())
                        {
                            pc.MoveSpeed = 6;
                        }
                    }

                    // Records the final speed as the base that later speed changes start from.
                    moveSpeedBaseValue = pc.MoveSpeed;
                }

                NotifyTriggerParrallelAttr(TableCommon.EPARALLELTRIGGER.PARALLEL_TRIGGER_GAME_BEGIN,0);

                if (IsPlayerControlledPawn())
                {
                    FGameManager.Instance.DesertStar.OnCreatePlayerPawn( Health );
                }
                // The avatar ID comes from the equipped skin. If none is equipped, avaterId keeps
                // its previous value.
                SkinOne sance = StorageModule.Instance.GetEquipAvatarInfo();
                if (sance != null)
                    avaterId = sance.iAvatarID;
            }
            else
            {
                InitPlayerpropertyByOB();
            }
        }
        else if (controller is FSimulateController)
        {
            InitPropertiesByServerNotifyData();

            if (!FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                FSimulateController pc = controller as FSimulateController;
                // The network-simulated player's speed is pinned to 6 unless the match is
                // free-move PVP.
                pc.MoveSpeed = 6;//大于6会导致马赛克
            }
        }
        else if (controller is FOfflinePlayerAIController)
        {
            InitPropertiesByServerNotifyData();

            FOfflinePlayerAIController fai = controller as FOfflinePlayerAIController;
            fai.MoveSpeed = 6;//大于6会导致马赛克
        }

        ApplyPlayerBless();
        AddDoubleClipBuff();
        if(armorDetails != null)
        {
			// Armor set info is only applied to simulated or offline AI players, and only when
			// armorDetails exists.
			if(controller is FSimulateController || controller is FOfflinePlayerAIController) {
				InitArmorSysInfo(armorDetails.astArmerSetDetail);
			}
        }

        //在此读取关卡进度中的玩家生命值
        if( (controller is FPlayerController) && !FPVPManger.Instance.IsObMode() && FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentFirstLevel() == false )
        {
            Health = FChallengeNewManager.Instance.LevelSaveData.GetPlayerHealth();
        }

        InitExpedition();
    }

    protected override void InitPropertiesByServerNotifyData()
    {
        // Copies level, role ID and resource ID from the notify data before the base call, so base
        // initialization can use them. If the data is null, the fields are left unchanged.
        if( serverNotifyData != null )
        {
            level = serverNotifyData.GetLevel();
            roleGID = serverNotifyData.GetRoleId();
            playerResId = serverNotifyData.GetResId();
        }
        
        base.InitPropertiesByServerNotifyData();
    }

    protected override void InitPawnAvatarParallelProp()
    {

    }

    /// <summary>
    /// Turns the carried blessing into a buff. It returns silently if there is no blessing, no
    /// blessing config, a config not marked for the main player (iIsMainPlayer must be 1), or no
    /// buff config. iValue is divided by 100, so 250 becomes a dataChange of 2.5.
    /// </summary>
    public void ApplyPlayerBless()
    {
        FBlessingInfo info = FGlobalPlayerData.Instance.GetCarriedBlessing();
        if( info == null )
        {
            return;
        }

        tdrStruct.ResWarBlessingCfg blessCfg = FTableMgr.Instance.warblesscfg.FindRecord( (int)info.iID );
        if( blessCfg == null || blessCfg.iIsMainPlayer != 1 )
        {
            return;
        }

        tdrStruct.ResBuffCfg buffCfg = FTableMgr.Instance.buffCfgTable.FindRecord( blessCfg.iBuffId );
        if( buffCfg == null )
        {
            return;
        }

        BuffDataMsg buffData = new BuffDataMsg();
        buffData.buffID = blessCfg.iBuffId;
        buffData.source = this;
        buffData.dataChange = info.iValue / 100.0f;

        if( buffCfg.iTargetType == (int)FBuffConsts.BuffTargetType.Player )
        {
            buffData.buffTargetType = (int)FBuffConsts.BuffTargetType.Player;
            buffData.targetList.Add( this );
        }
        else if( buffCfg.iTargetType == (int)FBuffConsts.BuffTargetType.AllGun )
        {
            buffData.buffTargetType = (int)FBuffConsts.BuffTargetType.AllGun;
            if( weaponManager )
            {
                for( int i = 0 ;i < weaponManager.guns.Length ; ++i )
                {
                    FWeaponKeyBinder weapon = weaponManager.guns[i] ;
                    if( weapon == null || weapon.bSkillWeapon ) continue;
                    buffData.targetList.Add( weapon.gun );
                }
            }
        }
        else
        {
            return;
        }

        // Fired synchronously and tagged as a PlayerBless source carrying this pawn's ID.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            (uint)InterfaceMgr.FIRE_BUFF_DATA_EVENT,
            buffData,
            new FBuffSrcInfo( BuffSrcType.PlayerBless, 0 , GetID() ) );
    }

    /// <summary>
    /// Follows equipped skin, then avatar info, then skill table record, and returns null at the
    /// first missing link.
    /// </summary>
    protected override tdrStruct.ResSkillBase GetPawnAvatarSkill()
    {
        SkinOne lp = StorageModule.Instance.GetEquipAvatarInfo();
        if (lp == null)
            return null;
        tdrStruct.ResAvatarType ra = StorageModule.Instance.GetLocalAvatarInfo(lp.iAvatarID);
        if (ra == null)
            return null;
        tdrStruct.ResSkillBase rs = FTableMgr.Instance.skillBaseTable.FindRecord(ra.iAvatarSkillID);
        if (rs == null)
            return null;
        return rs;
    }

    //获取投弹位置
    public override Transform GetThrowGrenadeHand()
    {
        //优先使用正在使用的武器的手
        if (weaponManager != null && weaponManager.currentWeapon != null)
        {
            // Uses the hand the current weapon is held in. With no weapon, or any other hold type,
            // it falls back to the right-hand socket.
            if (weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND)
                return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
            else if (weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND)
                return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND);
        }

        return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
    }

    /// <summary>
    /// Returns false without creating anything if there is no weapon manager or it was already set
    /// up, because bInitWeaponMgr blocks a second run. Weapon choice, in order: a special level's
    /// forced weapons, a single weapon for award levels, the stored challenge weapons, then the
    /// role's playlist.
    /// </summary>
    protected bool InitPlayerWeaponMgr()
    {
        if (weaponManager == null)
            return false;

        if (bInitWeaponMgr)
        {
            FDebug.Log("call InitPlayerWeaponMgr twice!");
            return false;
        }
        bInitWeaponMgr = true;

        int roleGid = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail playListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleGid);
        if (playListDetail == null)
        {
            // With no playlist, two fixed weapons are created. It then returns false, so the
            // weapon-list event and SetRefinablePawnWeaponParam below are skipped.
            weaponManager.CreateWeapon(101024);
            weaponManager.CreateWeapon(102017);
            return false;
        }

        FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        tdrStruct.ResSpecialLevelDesc sld = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (FGameManager.Instance.IsLoadTaskLevelNormal 
            && FGlobalMiscData.Instance.IsStandalonePVEMode() 
            && sld != null && sld.iIsOnlyUseSpecialWeapon == 1)
        {
            weaponManager.CreateWeapon(sld.iMainHandWeaponID);
            weaponManager.CreateWeapon(sld.iSubHandWeaponID);
            // Refreshes the weapon-change UI for both hands after the forced special-level weapons
            // are created.
            weaponManager.WeaponChangeUIHandler(true , null );
            weaponManager.WeaponChangeUIHandler(false ,null );
        }
        else if (FGlobalMiscData.Instance.IsStandalonePVEMode()
            && (sublevel != null && sublevel.levelType == ELevelType.Award))
        {
            weaponManager.CreateWeapon(101022);
        }
        else
        {
            // The stored challenge weapons are used only when the main weapon GID is nonzero.
            // Otherwise the playlist's main and off-hand weapons are used.
            if (FGlobalMiscData.Instance != null && (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
                && FGlobalMiscData.Instance.PlayerGameMainWeapon != 0)
            {
                weaponManager.CreateWeaponByGID(FGlobalMiscData.Instance.PlayerGameMainWeapon);
                weaponManager.CreateWeaponByGID(FGlobalMiscData.Instance.PlayerGameSubWeapon);
            }
            else
            {
                weaponManager.CreateWeaponByGID(playListDetail.iMainHandID);
                weaponManager.CreateWeaponByGID(playListDetail.iOffHandID);
            }
        }

        if (controller is FPlayerController)
        {
            // Only a local player controller announces the generated weapon list.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(
                (uint)InterfaceMgr.GENERATE_WEAPON_LIST, this, null);
        }
        // Hands the pawn's switch and reload speed factors and the hit percentage to the weapon
        // manager once the weapons exist.
        weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, reloadSpeedFactor, (int)AIHitPercent);

        return true;
    }

    public override void OnDespawned()
    {
        base.OnDespawned();
    }

    /// <summary>
    /// 玩家受击扣血
    /// </summary>
    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
    {
        // Both checks return 0 before base.TakeDamage runs, so neither health nor the hurt trigger
        // is touched.
        if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsAutoTestMode)
        {
            return 0;
        }

        if (FGameManager.Instance != null && FGameManager.Instance.IsPlayerTurnOffHurt)
        {
            FDebug.Log("---IsPlayerTurnOffHurt is on, the player takes no damage");
            return 0;
        }

        int realDamageValue = base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
        // Fired after the base applies damage, using the real amount the base returned.
        NotifyTriggerParrallelAttr(TableCommon.EPARALLELTRIGGER.PARALLEL_TRIGGER_BEING_HURTED, 0);

        //减血受击
        if (IsPlayerControlledPawn())
        {
            // DesertStar is told whether the player was invincible, but the damage value passed is
            // whatever the base computed.
            bool bInvincible = false;
            if (HasInvincibleBuff() || FSystemSetting.IsIgnoreAllDamage())
            {
                bInvincible = true;
            }

            FGameManager.Instance.DesertStar.OnPlayerTakeDamage(realDamageValue, bInvincible);
        }

        if( FGlobalMiscData.Instance.IsExpeditionMode() )
        {
            // In expedition mode, the real damage is also recorded against this roleGID on the
            // expedition side.
            FGameRoot.Instance.expeditionMgr.UpdateRoleHurtHp( roleGID , realDamageValue );
        }

        return realDamageValue;
    }
    public override void HealDamage(int amount, FPawn instigatedBy, bool isMedikitHeal)
    {
        if( isDead )
        {
            return;
        }

        // Computed before the base heal changes Health. For example, with max 100, health 90 and
        // an amount of 30, the reported heal is 10.
        int addHp = Mathf.Min(amount, maxHealth - Health);

        base.HealDamage( amount , instigatedBy , isMedikitHeal );

        if( IsPlayerControlledPawn() )
        {
            FGameManager.Instance.DesertStar.OnPlayerHealDamage(addHp, isMedikitHeal);
        }

    }
    public override void ServerHealDamage(int amount, FPawn instigatedBy, bool isMedikitHeal)
    {
        // Same reporting as HealDamage, but without the isDead check, and the heal goes through
        // the server variant of the base method.
        int addHp = Mathf.Min(amount, maxHealth - Health);

        base.ServerHealDamage( amount , instigatedBy , isMedikitHeal );

        if (IsPlayerControlledPawn())
        {
            FGameManager.Instance.DesertStar.OnPlayerHealDamage( addHp, isMedikitHeal);
        }
    }

    public override void PlayHitPartSound(PawnBodyType part)
    {
        if (controller == null || controller.PartSoundMgr == null)
            return;
        controller.PartSoundMgr.PlayHitPartSound(part);
    }

    /// <summary>
    /// Builds a buff targeting only this pawn. The buff ID depends on the reason and, for the game
    /// reason, on whether a challenge mode is active. Each call also schedules
    /// RemoveInvincibleTimer with Invoke after duration seconds, so repeated calls each schedule
    /// their own removal.
    /// </summary>
    public override void SetInvincible(bool bInvincible, float duration = 100.0f, EInvincibleReason reason = EInvincibleReason.INVINCIBLE_REASON_GAME)
    {
        BuffDataMsg data = new BuffDataMsg();
        if (data == null)
            return;

        data.source = this;

        data.targetList.Clear();

        switch (reason)
        {
            case EInvincibleReason.INVINCIBLE_REASON_GAME:

                if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
                {
                    data.buffID = 4007;
                }
                else
                {
                    data.buffID = 6009;
                }
                break;
            case EInvincibleReason.INVINCIBLE_REASON_CUT_SENCE:
            case EInvincibleReason.INVINCIBLE_REASON_WAIT_REBORN:
            case EInvincibleReason.INVINCIBLE_REASON_PLAYER_PATH_MOVE:
                data.buffID = CUT_SENCE_INVINCIBLE_BUFF_ID;
                break;
        }

        // Stored so RemoveInvincibleTimer can erase the buff this call applied.
        invincibleBuffId = data.buffID;
        data.buffTargetType = 1;
        data.targetList.Add(this);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            (uint)InterfaceMgr.FIRE_BUFF_DATA_EVENT,
            data,
            new FBuffSrcInfo(BuffSrcType.InMatchShow, 0, GetID())
        );

        FDebug.LogWarning("add Invincible to player, buffId=" + data.buffID +  ",duration=" + duration + ",reason=" + reason);

        this.Invoke("RemoveInvincibleTimer", duration);
    }

    /// <summary>
    /// Challenge modes are checked again at removal time, so in those modes the challenge buff ID
    /// is erased whatever was applied. Otherwise the remembered ID is used, with a fixed fallback
    /// when none was stored.
    /// </summary>
    void RemoveInvincibleTimer()
    {
        BuffDataMsg data = new BuffDataMsg();
        if (data == null)
            return;
        data.targetList.Clear();
        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            data.buffID = 4007;
        }
        else if (invincibleBuffId > 0)
        {
            data.buffID = invincibleBuffId;
        }
        else
        {
            data.buffID = 6009;
        }
        data.buffTargetType = 1;
        data.targetList.Add(this);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            (uint)InterfaceMgr.ERASE_BUFF_DATA_EVENT,
            data,
            null
        );
    }

    public override bool IsBot()
    {
        return isAIPlayer;
    }


    #endregion

    #region Camera
    /// <summary>
    /// Looks up the component on first access and caches it. The setter can replace the cached
    /// value.
    /// </summary>
    public FCameraProperty StandUpCameraProperty
    {
        get
        {
            if (null == m_standUpCameraProperty)
            {
                m_standUpCameraProperty = gameObject.GetComponent<FCameraPropertyStandUp>();
            }
            return m_standUpCameraProperty;
        }
        set
        {
            m_standUpCameraProperty = value;
        }
    }

    public FCameraProperty CrouchCameraProperty
    {
        get
        {
            if (null == m_crouchCameraProperty)
            {
                m_crouchCameraProperty = gameObject.GetComponent<FCameraProtertyCrouch>();
            }
            return m_crouchCameraProperty;
        }
        set
        {
            m_crouchCameraProperty = value;
        }
    }
    #endregion

    //玩家死亡动画播放，需播放死亡动作
    protected override void ShowDiedEffect()
    {
        FDebug.Log("[FRefinablePawn]::ShowDiedEffect");
        // In free-move mode the base effect is skipped. Random.Range with ints excludes the upper
        // bound, so the clip is Die1, Die2 or Die3. A pawn that dies mid-jump has its controller
        // dropped back to jumpStartHeight.
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if (myAnimator == null || !myAnimator.enabled)
                return;

            int dieIndex = UnityEngine.Random.Range(1, 4);
            string aniName = "Die" + dieIndex;

            myAnimator.SetBool("IsDead", true);
            myAnimator.CrossFade(aniName, 0);
            if (FGlobalMiscData.Instance.IsPVPMode() && null != HealthBar)
            {
                HealthBar.SetEnemyBloodVisible(false);
            }
            if (this.isJumping && controller)
            {
                Vector3 pos = controller.transform.position;
                pos.y = jumpStartHeight;
                controller.transform.position = pos;
            }
            return;
        }

        base.ShowDiedEffect();
    }

    /// <summary>
    /// Applies the cut-scene buff with no timer. ClearCutSenseInvincible must be called to erase
    /// the same buff ID.
    /// </summary>
    public void SetCutSenseInvincible(EInvincibleReason reason)
    {
        BuffDataMsg data = new BuffDataMsg();
        if (data == null)
            return;
        data.targetList.Clear();
        data.source = this;
        data.buffID = CUT_SENCE_INVINCIBLE_BUFF_ID;

        data.buffTargetType = 1;
        data.targetList.Add(this);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(
    (uint)InterfaceMgr.FIRE_BUFF_DATA_EVENT,
    data,
    new FBuffSrcInfo(BuffSrcType.InMatchShow, 0, GetID())
);
    }

    public void ClearCutSenseInvincible(EInvincibleReason reason)
    {
        BuffDataMsg data = new BuffDataMsg();
        if (data == null)
            return;
        data.targetList.Clear();
        data.buffID = CUT_SENCE_INVINCIBLE_BUFF_ID;

        data.buffTargetType = 1;
        data.targetList.Add(this);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            (uint)InterfaceMgr.ERASE_BUFF_DATA_EVENT,
            data,
            null
        );
    }

    /// <summary>
    /// 获取玩家眼睛位置
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetEyePosition()
    {
        if (controller != null)
        {
            // With a controller, the eye point is its position plus the current offset. Without
            // one, it is the pawn's own position plus the default offset.
            return controller.transform.position + curEyeOffSet;
        }
        return transform.position + eyeOffset;
    }

    /// <summary>
    /// 设置玩家角度
    /// </summary>
    public override void SetEulerAngle(Vector3 eulerAngle)
    {
        transform.eulerAngles = eulerAngle;
        // After rotating, the model is repositioned so its eye point stays at the controller's
        // eye.
        CalcuFPSPawnPosition();
    }

    public void SetCurEyeOffset(Vector3 newOffset)
    {
        curEyeOffSet = newOffset;
        CalcuFPSPawnPosition();
    }

    //根据rotation重新计算模型坐标
    void CalcuFPSPawnPosition()
    {
        if (controller != null)
        {
            // Places the model so that its rotated default eye offset lands on the controller
            // position plus the current offset. With no rotation and equal offsets, the model sits
            // exactly at the controller position.
            transform.position = controller.transform.position + curEyeOffSet - transform.rotation * eyeOffset;
        }
    }

    protected override void OnKillerChanged(FPawn newValue)
    {
        // Only matters for a human-controlled pawn in PVP. Killer still holds the old value here,
        // so the old killer's icon is hidden before the new one is shown.
        if (!FGlobalMiscData.Instance.IsPVPMode() || !IsHummanControlled())
        {
            return;
        }

        if (null != Killer && null != Killer.HealthBar)
        {
            Killer.HealthBar.ShowKillerIcon(false);
        }

        if (null != newValue && null != newValue.HealthBar)
        {
            newValue.HealthBar.ShowKillerIcon(true);
        }
    }

    protected override void EnableBloodBar(bool enabled)
    {
        if (HealthBar != null)
        {
            HealthBar.SetEnemyBloodVisible(enabled);
        }
    }
    #region PVP玩家数据初始化
    /// <summary>
    /// OB模式初始化人物属性
    /// </summary>
    public void InitPlayerpropertyByOB()
    {
        // Manual rooms and matchmade games keep the watched player's data in different managers,
        // so the setup reads from the right one.
        if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {
            InitPlayerpropertyByRoomOb();
            return;
        }

        InitPlayerpropertyByMatchOb();
    }
    /// <summary>
    /// Builds role data from the watched player's match data, then names the pawn, creates both
    /// weapons from their details, sets up skills and adjusts speed in the same order as the normal
    /// local-player path.
    /// </summary>
    public void InitPlayerpropertyByMatchOb()
    {
        CSMatchPlayerData data = FPVPManger.Instance.GetNowLookPlayerData();
        if (data == null)
        {
            FDebug.LogError("CSMatchPlayerData is null");
            return;
        }
        //先初始化属性
        FTempRoleData tempRoleData = new FTempRoleData();
        tempRoleData.Init(data.stRoleInfo);
        if (tempRoleData != null)
        {
            tempRoleData.ReCalcuAttr();
            InitRefinablePawnAttribute(tempRoleData.attrCalculator);
            this.level = tempRoleData.level;
            this.roleGID = tempRoleData.roleGID;
        }
        else
        {
            FDebug.LogError("InitProperties RoleData is null, roleGID=" + FRoleManager.Instance.GetActiveRoleGID());
        }

        //名称修改
        this.pawnName = FTableMgr.BytesToString(ref data.szPlayerName);

        weaponManager.CreateWeaponByDetail(FWeaponUtil.DetailToTss(data.stMainWeapon));
        weaponManager.CreateWeaponByDetail(FWeaponUtil.DetailToTss(data.stSubWeapon));

        ((FPlayerController)controller).CheckWeaponHand(null);
        
        InitPlayerSkill();


        //速度值要写在武器之后，因为武器速度影响除1.5
        FPlayerController pc = controller as FPlayerController;
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            pc.MoveSpeed = pc.MoveSpeed * (1.0f + moveSpeedFactor);
        }
        else
        {
            if (!pc.IsFreeMoveMode())
            {
                pc.MoveSpeed = 6;
            }
        }

        NotifyTriggerParrallelAttr(TableCommon.EPARALLELTRIGGER.PARALLEL_TRIGGER_GAME_BEGIN, 0);

        if (IsPlayerControlledPawn())
        {
            FGameManager.Instance.DesertStar.OnCreatePlayerPawn(Health);
        }

        // The avatar ID comes from the watched player's role info, not from local storage.
        this.avaterId = data.stRoleInfo.iAvatarResId;
    }

    /// <summary>
    /// Same steps as InitPlayerpropertyByMatchOb, with data taken from the room manager's currently
    /// watched player.
    /// </summary>
    public void InitPlayerpropertyByRoomOb()
    {
        CSRoomPlayerData data = FPVPManger.Instance.RoomMgr.GetNowLookPlayerData();
        if (data == null)
        {
            FDebug.LogError("CSRoomPlayerData is null");
            return;
        }

        //先初始化属性
        FTempRoleData tempRoleData = new FTempRoleData();
        tempRoleData.Init(data.stRoleInfo);
        if (tempRoleData != null)
        {
            tempRoleData.ReCalcuAttr();
            InitRefinablePawnAttribute(tempRoleData.attrCalculator);
            this.level = tempRoleData.level;
            this.roleGID = tempRoleData.roleGID;
        }
        else
        {
            FDebug.LogError("InitProperties RoleData is null, roleGID=" + FRoleManager.Instance.GetActiveRoleGID());
        }

        //名称修改
        this.pawnName = FTableMgr.BytesToString(ref data.szPlayerName);

        weaponManager.CreateWeaponByDetail(FWeaponUtil.DetailToTss(data.stMainWeapon));
        weaponManager.CreateWeaponByDetail(FWeaponUtil.DetailToTss(data.stSubWeapon));

        ((FPlayerController)controller).CheckWeaponHand(null);

        InitPlayerSkill();

        //速度值要写在武器之后，因为武器速度影响除1.5
        FPlayerController pc = controller as FPlayerController;
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            pc.MoveSpeed = pc.MoveSpeed * (1.0f + moveSpeedFactor);
        }
        else
        {
            if (!pc.IsFreeMoveMode())
            {
                pc.MoveSpeed = 6;
            }
        }

        NotifyTriggerParrallelAttr(TableCommon.EPARALLELTRIGGER.PARALLEL_TRIGGER_GAME_BEGIN, 0);

        if (IsPlayerControlledPawn())
        {
            FGameManager.Instance.DesertStar.OnCreatePlayerPawn(Health);
        }

        this.avaterId = data.stRoleInfo.iAvatarResId;
    }
    #endregion

    #region LanleNix使用管理

    /// <summary>
    /// 根据ID，判断是否存在
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public SkillBase GetSkillBase(int skillId)
    {
        // Linear search that returns the first loaded skill with this ID, or null when it has not
        // been loaded.
        for (int i = 0; i < skillList.Count; i++)
        {
            if(skillList[i].skillId == skillId)
            {
                return skillList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 加载技能
    /// </summary>
    /// <param name="skillId">技能ID</param>
    public SkillBase LoadSkill(int skillId)
    {
        tdrStruct.ResSkillBase skillbase = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
        if (skillbase == null)
        {
            FDebug.LogError("ResSkillBase is null");
            return null;
        }
        // Tries the new prefab path first and falls back to the old path. It logs and returns null
        // if both fail, and also if the table record or the SkillBase component is missing.
        GameObject skill_object = FPoolUtils.Spawn(FTableMgr.BytesToString(ref skillbase.szPrefabPathNew),EPoolType.Default);
        if (skill_object == null)
        {
            skill_object = FPoolUtils.Spawn(FTableMgr.BytesToString(ref skillbase.szPrefabPath), EPoolType.Default);
            if(skill_object == null)
            {
                FDebug.LogError("SkillObject is null");
                return null;
            }
        }
        skill_object.transform.name = FTableMgr.BytesToString(ref skillbase.szSkillName);
        skill_object.transform.position = new Vector3(0,0,0);
        skill_object.transform.localPosition = new Vector3(0,0,0);
        SkillBase skill = skill_object.GetComponent<SkillBase>();
        if (skill == null)
        {
            FDebug.LogError("SkillBase is null");
            return null;
        }
        // Initialized with this pawn, its animator and the pawn's skillPower, then added to
        // skillList so later lookups reuse it.
        skill.Init(this, myAnimator, skillbase,skillPower);
        skillList.Add(skill);
        return skill;
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillId"></param>
    public void UseSkillById(int skillId)
    {
        // Skills load lazily: the first use loads and caches the skill, and later uses find it in
        // skillList.
        SkillBase skill = GetSkillBase(skillId);
        if (skill == null)
        {
            skill = LoadSkill(skillId);
            if (skill == null)
            {
                FDebug.LogError("SkillBase is null skillid is " + skillId);
                return;
            }
        }
        skill.Cast(gameObject, new Vector3(0, 0, 0));
    }

    public void StopSkill()
    {
        // Breaks every loaded skill, skipping null entries. Died relies on this.
        for(int i=0; i < skillList.Count; i++)
        {
            if (skillList[i] != null)
            {
                skillList[i].Break(false);
            }
        }
    }

    /// <summary>
    /// 是否有正在使用的制定技能
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public bool IsInSkillState(int skillId)
    {
        // Only the first entry with a matching ID is checked. The result is whether that skill is
        // running; an ID that was never loaded gives false.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].skillId == skillId )
            {
                if (skillList[i].IsinRunning())
                    return true;
                return false;
            }
        }        
        return false;
    }

    #endregion

    /// <summary>
    /// Returns the resource ID stored during property setup, which stays 0 until one of the init
    /// paths sets it.
    /// </summary>
    public override int GetResId()
    {
        return playerResId;
    }
}
