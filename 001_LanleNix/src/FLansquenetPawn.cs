/*
 * A companion pawn that builds its stats, weapons and skills from one of two sources: in PVP, data
 * the server sent; otherwise, local companion records or the hired friend's records.
 * InitProperties picks the branch and sets lansquenetResId before anything reads the base table
 * with it. TakeDamage reduces and caps the incoming hit before the base class applies it.
 * Afterwards the new health is copied to challenge, expedition and game-manager state. In PVP,
 * invincibility is a buff that is added through the event dispatcher and removed later by an
 * Invoke timer. Two small helpers follow: a spawn-position marker and a per-skill serial and step
 * tracker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FLansquenetPawn : FRefinablePawn
{
	/// <summary>
	/// Row key into lansquenetBaseTable, used for skills, the default weapon, the partner id and
	/// GetResId. InitProperties, InitPropertiesByFriend and InitPropertiesByServerNotifyData all
	/// overwrite it, so the Inspector value matters only until then.
	/// </summary>
	public int lansquenetResId=0;  //同伴表的Id
	[HideInInspector]
	public int lansquentIndex;//战队编号
	
	/// <summary>
	/// Selects the hired-friend branch in InitProperties, CreateNpcWeapons, InitChlg,
	/// InitChallengeNew and the health saving in TakeDamage.
	/// </summary>
	public bool IsFriend=false;//是否为好友
	
	/// <summary>
	/// Set only together with _FocusAttackDamageRedPre through SetFocusAttackState. While it is
	/// true, TakeDamage multiplies each hit by that factor and rounds up, so a factor of 0.4 turns
	/// 25 damage into 10.
	/// </summary>
	public bool isFocusAttackState = false;
	public float _FocusAttackDamageRedPre = 0.0f;
	
	[HideInInspector]
	public FLansquenetPawn partnerPawn;
	public AudioClip skillSound;	
	
	/// <summary>
	/// Recorded by SetInvincible so that RemoveInvincibleTimer removes the same buff id outside
	/// challenge modes.
	/// </summary>
	private int invincibleBuffId;//角色无敌时使用的buff的id
	
	/// <summary>
	/// Throttle stamp for UpdatePVPSkillState, which acts at most once every 3 seconds. Start
	/// resets it, so the first check comes 3 seconds after spawn.
	/// </summary>
	private float lastUpdatePVPSkillTime = 0.0f;

	public override void OnLevelChange(int oldLevel, int newLevel)
	{
		// Only pawns driven by an FMercenaryController get new parameters. The res id comes from
		// the companion record; when there is none, as for a hired friend, it comes from a
		// default-values key. If the param table has no row for that id, the controller keeps its
		// old param.
		FMercenaryController _lansquenetController = this.GetController() as FMercenaryController;
        if (_lansquenetController != null)
		{
       		FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(lansquenetGID, 0);
		    int resId = 0;
		    if( lansquenetData != null ) 
		    {
		        resId = lansquenetData.resId;
		    }
		    else 
		    {
		        resId= FDefaultValues.Instance.GetInt("FriendLansquenetResId");
		    }
			
				
			tdrStruct.ResLansquenetParam resLansquenetParam = FTableMgr.Instance.lansquenetParamTable.FindRecord(resId);
			if (resLansquenetParam!=null)
			{
				_lansquenetController.LansquenetParam = resLansquenetParam;
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		pawnCat = EPawnCategory.PAWN_CATEGORY_LANSQUENET;
		// A fallback speed; InitProperties replaces it with the table's iMoveSpeed when the base
		// record exists.
		moveSpeed = 5f;
	}
	protected override void Start()
	{
		base.Start();
		//同伴血条
		if( IsHummanControlled() == false && FGlobalMiscData.Instance.IsTeamGame() )
		{
			// A health bar is spawned only for pawns that a human does not control, and only in
			// team games.
			HealthBar = GetComponent<FHealthBar>();
			if ( HealthBar != null )
			{
				HealthBar.SpwanBloodBar();
			}
		}
		//FAIController_SnowFox
		if(controller is FAIController_SnowFox)
		{
			// With a SnowFox AI controller, PVP disables only the controller's object, while other
			// modes disable the pawn's own object.
			if(FGlobalMiscData.Instance.IsPVPMode()){
				controller.gameObject.SetActive(false);
			}else{
				gameObject.SetActive(false);
			}
		}
		lastUpdatePVPSkillTime = Time.time;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Each singleton is checked for null, so this step is skipped during teardown when any of
		// them is already gone. In PVP it removes the summoned partner's id from the match
		// dispatcher's pawn mapping.
		if (partnerPawn != null && partnerPawn.controller!=null && FGlobalMiscData.Instance!=null &&
			FGlobalMiscData.Instance.IsPVPMode() && null != FGameManager.Instance && FGameManager.Instance.MatchMsgDispatcher != null)
		{
			 //当前英雄是被召唤英雄 移除
			 FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(partnerPawn.GetID(), false);
		}
	}
	
	protected override void Update()
	{
		base.Update();
		UpdatePVPSkillState ();
	}
	
	//获取好友信息
	public void InitPropertiesByFriend()
	{
		// The name and level come from the expedition's hired friend in expedition mode and from
		// the friend list otherwise. Outside expedition, an id missing from the friend list logs
		// an error and returns before any attributes are set. Attributes, GID and res id always
		// come from HireFriendDetail, whatever the mode.
		ulong friendId = FLansquenetManager.Instance.battleFriendId;
		if(FGlobalMiscData.Instance.IsExpeditionMode() == true)
		{
			FriendDetailRes friendDetail = FGameRoot.Instance.expeditionMgr.hireFriend.detail;
			if(friendDetail != null)
			{
				pawnName = FTableMgr.BytesToString(ref friendDetail.stFriendPlayerInfo.szName);
				level = friendDetail.stFriendRoleInfo.iLevel;
			}
		}
		else
		{
			if (!FFriendSysManager.Instance.IsFriend(friendId))
            {
                FDebug.LogError("LansquenetPawn InitPropertiesByFriend Not Contain friendid");
                return;
            }
			FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(friendId,false);
			pawnName = FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName);
			level = friendInfo.stRoleBaseInfo.iLevel;
		}

		FTempRoleData tempData = new FTempRoleData();
		tempData.Init(FFriendSysManager.Instance.HireFriendDetail);
		InitRefinablePawnAttribute(tempData.attrCalculator);
		lansquenetGID = tempData.roleGID;
		lansquenetResId = tempData.resId;
		FGameManager.Instance.DesertStar.OnFriendBorn(level, tempData.attrCalculator.BattlePower);
	}

	public override void InitProperties()
	{
		// The PVP branch must run InitPropertiesByServerNotifyData first, because it sets
		// lansquenetResId and level, and InitPartnerInPVP and InitLansquenetSkill both look up the
		// table with that id.
		if(FGlobalMiscData.Instance.IsPVPMode())
		{
			InitPropertiesByServerNotifyData();
			controller.CheckWeaponHand(null);
			
			// Outside free-move PVP, both simulated and offline-AI controllers get the same fixed
			// speed of 6.
			if (!FGlobalMiscData.Instance.IsFreeMovePVP())
			{
				FSimulateController simCtrl = controller as FSimulateController;
				if(simCtrl != null)
				{
					simCtrl.MoveSpeed = 6.0f;
				}
				
				FOfflinePlayerAIController aiCtrl = controller as FOfflinePlayerAIController;
				if(aiCtrl != null)
				{
					aiCtrl.MoveSpeed = 6.0f;
				}
			}
			
			InitPartnerInPVP();
			InitLansquenetSkill();
		}
		else
		{   //从服务器数据加载到场景，初始化出玩家同伴
			if( IsFriend==true )  //好友类型
			{
				InitPropertiesByFriend();
			}
			else //好友以外的典型同伴: 电脑或者玩家
			{
				// The companion record is looked up by this pawn's GID with res id 0 first. If
				// that fails, it is looked up by the partner's GID with this pawn's res id. If
				// both fail, the method returns and also skips weapon creation, blessing and
				// health restore.
				FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(lansquenetGID, 0);
				if( lansquenetData==null )
				{
					if( partnerPawn == null )
					{
						return;
					}
					
					lansquenetData = FLansquenetManager.Instance.FindLansquenetData(partnerPawn.lansquenetGID, lansquenetResId);
				    if( lansquenetData == null)
				    {
				        return;
				    }
				}
				
			    lansquenetResId = lansquenetData.resId;	
			    pawnName = lansquenetData.roleName;
			    level = lansquenetData.level;
				// The level is clamped to at least 1, so a record with level 0 still produces a
				// valid pawn.
				if (level<1)
				{
					level=1;
				}
				
				ResLansquenetBase lanBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetData.resId);
				if( lanBase != null )
				{
			        mainWeaponResId = lanBase.iDefaultWeaponResId;
			        moveSpeed = lanBase.iMoveSpeed;
					controller.SetMoveSpeed(moveSpeed);
				}
				else
				{
			        // When the base record is missing, the defaults are used, but the controller's
			        // speed is not pushed here as it is in the branch above.
			        mainWeaponResId = 0;
			        moveSpeed = 5f;
			        sudWeaponResId = 0;
					
			        FDebug.Log("invalid lansquenetResId="+lansquenetResId);
				}				
				// Recorded after either branch, so the base speed always matches what was just
				// chosen.
				moveSpeedBaseValue = moveSpeed;
				
                // Attributes must be computed from the record before InitRefinablePawnAttribute
                // reads the calculator.
                lansquenetData.attrCalculator.CalcuLansquenet(lansquenetData);
				InitRefinablePawnAttribute(lansquenetData.attrCalculator);
				InitPawnParrallelProp(lansquenetData.resId, lansquenetData.quality);

				InitLansquenetSkill();
				if (FGameManager.Instance != null)
				{
					FGameManager.Instance.DesertStar.FillLansquentPartInfo(lansquenetData, lansquentIndex);
				}
			}

			// Runs for friend and non-friend pawns alike, after the stats are set, so the weapon
			// parameters can use the switch and reload factors.
			InitLansWeaponMgr();
			
			ApplyLansquenetBless();
			
			// Challenge mode takes precedence over expedition. Pawns with a SnowFox controller
			// never load expedition health.
			if (FChallengeManager.IsChlging)
			{
				InitChlg();
			}
			else if (FGlobalMiscData.Instance.IsExpeditionMode() == true && !(controller is FAIController_SnowFox))
			{
				InitExpedition();
			}

            if (FGameManager.Instance != null)
            {
                FGameManager.Instance.DesertStar.OnInitLansquenetAttr(this, lansquentIndex);
            }
		}
	}
	
	protected override void InitPropertiesByServerNotifyData()
	{
        // Level, GID and res id are copied from the server data before the base call runs.
        if (serverNotifyData != null)
        {
            level = serverNotifyData.GetLevel();
            lansquenetGID = serverNotifyData.GetRoleId();
            lansquenetResId = serverNotifyData.GetResId();
        }

        base.InitPropertiesByServerNotifyData();
		
		if (FPVPManger.Instance.IsLansquenetKOF())
		{
			//武器熟练度加成(在均衡方案中成立)
			ResLansquenetBase resLans = FTableMgr.Instance.lansquenetBaseTable.FindRecord(this.GetResId());
			// In lansquenet KOF PVP, every non-null gun whose weapon type matches the companion's
			// table weapon type is scaled once here.
			if (resLans != null)
			{
				//相同类型武器的伤害加成
				for(int i = 0; i < weaponManager.guns.Length; ++i)
				{
					FWeaponKeyBinder weaponBinder = weaponManager.guns[i];
					if(weaponBinder != null)
					{
                        FWeapon _weapon = weaponBinder.gun;
						if(_weapon!=null)
                        {
                            AddWeaponMasterDamageFactor(_weapon, resLans);
                        }
                    }
                }
			}
		}


	}
    
    public int AddWeaponMasterDamageFactor(FWeapon weapon, ResLansquenetBase lansBase)
    {
        // Returns -1 on a null argument and 0 otherwise, even when the weapon type does not match
        // and nothing changes. The damage is multiplied in place, so repeated calls compound: 100
        // with a factor of 1.2 becomes 120, then 144.
        if (lansBase == null || weapon == null)
		{
			FDebug.LogForDebug("AddWeaponMasterDamageFactor failed, lansBase= " + lansBase + ".weapon=" + weapon);
			return -1;//invalid parameter
		}
		if (weapon.weaponType == lansBase.iWeaponType)//是同伴的使用的武器类型
		{
			weapon.damage *= lansBase.fPVPWeaponMastarDamageFactor;
		}
        return 0;
    }

	public void InitLansquenetSkill()
	{
		List<SoldierSkill> playerSkills = new List<SoldierSkill>();
       	playerSkills.Clear();
	    // In PVP the skill list stays empty, so InitBotSkill is not called at all. Outside PVP, up
	    // to two skills are added, taken from iSkillID1 and iSkillID2, and only those that exist
	    // in skillBaseTable.
	    ResLansquenetBase lansBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetResId);
		if (lansBase == null)
		{
			FDebug.LogError("lansBase is null");
			return;
		}
        
		if (FGlobalMiscData.Instance.IsPVPMode())
		{
		}
		else
		{
			if (FTableMgr.Instance.skillBaseTable.FindRecord(lansBase.iSkillID1)!=null)
			{
				SoldierSkill skill= new SoldierSkill();
				skill.iSkillID = lansBase.iSkillID1;
				playerSkills.Add(skill);
			}
			if (FTableMgr.Instance.skillBaseTable.FindRecord(lansBase.iSkillID2)!=null)
			{
				SoldierSkill skill=new SoldierSkill();
				skill.iSkillID=lansBase.iSkillID2;
				playerSkills.Add(skill);
			}
		}
		
		if( playerSkills.Count > 0 )
		{
		    weaponManager.InitBotSkill(playerSkills, skillPower);
		}
	}
	
	//战队祝福
	public void ApplyLansquenetBless()
	{
		// The blessing applies to companions only when its config has iIsMainPlayer equal to 0 and
		// its buff config exists.
		FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
		if (blessingInfo == null)
		{
			return;
		}

		ResWarBlessingCfg resBlessingCfg = FTableMgr.Instance.warblesscfg.FindRecord((int)blessingInfo.iID);
		if (resBlessingCfg == null || resBlessingCfg.iIsMainPlayer != 0)
		{
			return;
		}

		ResBuffCfg resBuffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(resBlessingCfg.iBuffId);
		if (resBuffCfg == null)
		{
			return;
		}

		BuffDataMsg data = new BuffDataMsg();
		data.buffID = resBlessingCfg.iBuffId;                 
		data.source = this;
		// The stored value is divided by 100, so 250 becomes 2.5.
		data.dataChange = (int)blessingInfo.iValue / 100f;
		data.buffTargetType = resBuffCfg.iTargetType;
		
		// Target type 1 buffs the pawn itself and type 2 buffs its current weapon. Any other type
		// returns without firing the event.
		if (resBuffCfg.iTargetType == 1)
		{
			data.targetList.Add(this);
		}
		else if (resBuffCfg.iTargetType == 2)
		{
			if(weaponManager)
			{
				data.targetList.Add(weaponManager.currentWeapon);
			}
		}
		else 
		{
			return;
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, data, new FBuffSrcInfo(BuffSrcType.RuneBless, 0, GetID()));
	}
	
	//挑战副本伙伴数据初始化
	private void InitChlg()
	{
		// Saved health is restored only from the second challenge level onward. A friend gets
		// ChlgCurFriendHealthPercent assigned directly as Health. Other companions are matched by
		// GID in the saved list, and without a match their health stays unchanged. Health of zero
		// or less then marks the pawn dead and hides it.
		if (!FChallengeManager.IsChlging)
		{
			return;
		}
		
		if (FChallengeManager.curLevelIdx > FChallengeManager.firstLevelIdx)
		{
			if (IsFriend == true)
			{
				Health = FGlobalPlayerData.Instance.ChlgCurFriendHealthPercent;
			}
			else
			{
				LansquenetHpList hplist = FGlobalPlayerData.Instance.ChlgLansquenetHpList;
				for (int i = 0; i<hplist.iNum; i++)
				{
					if (hplist.astList[i].iId == lansquenetGID)
					{
						Health = hplist.astList[i].iHp;
						break;
					}
				}
			}
		}
		
		if (gameManager != null)
		{
			gameManager.LansquenetHpChange(this);
		}
		
		if (Health <= 0)
		{
			FFileLogger.Log("---Health LE to Zero");
			isDead = true;
			Disappear(true);
		}
	}
    //挑战新副本
    public void InitChallengeNew()
    {
        // This does nothing if the pawn is already dead or the mode is not challenge-new. The
        // first level keeps the current health. A zero result fires the parallel-attribute state
        // change before Disappear and also deactivates the partner's controller object.
        if (isDead) return;
        if (FGlobalMiscData.Instance.IsChallengeNewMode() == false) return;
        if (FChallengeNewManager.Instance.IsCurrentFirstLevel() == false)
        {
            if (IsFriend == true)
            {
                Health = FChallengeNewManager.Instance.LevelSaveData.GetFriendHp();
            }
            else
            {
                Health = FChallengeNewManager.Instance.LevelSaveData.GetLansquenetHp(lansquenetGID);
            }
        }

        if (gameManager != null) gameManager.LansquenetHpChange(this);
        if (Health <= 0)
        {
            FFileLogger.Log("---Health LE to Zero");
            isDead = true;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_PARALLELATTR_STATECHANGE, this, null);
            Disappear(true);
            if (partnerPawn != null) partnerPawn.controller.gameObject.SetActive(false);
        }
    }
    
	private void InitExpedition()
	{
		// Health is taken from the expedition's per-role battle record when one exists for this
		// GID; otherwise the current health stays. Health of zero or less marks the pawn dead.
		if(FGlobalMiscData.Instance.IsExpeditionMode() == false)
		{
			return;
		}
		FEpdtRoleBattle roleBattle = null;
		roleBattle = FGameRoot.Instance.expeditionMgr.GetRoleBattle(lansquenetGID);
		
		if(roleBattle != null)
		{
			Health = roleBattle.health;
		}
		
		gameManager.LansquenetHpChange(this);
		if(Health <= 0)
		{
			isDead = true;
			Disappear(true);
		}
	}

	#region Lans Weapon
	public void InitLansWeaponMgr()
	{
		if (weaponManager == null)
		{
			return;
		}

		// Weapons must exist before SetRefinablePawnWeaponParam applies the speed factors to them.
		CreateNpcWeapons();

		// The hit chance is truncated, so 72.9 becomes 72.
		int hitpercent = (int)AIHitPercent;
		//武器系统创建武器角色属性加成
 		if (weaponManager != null)
		{
			weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, reloadSpeedFactor, hitpercent);
		}
	}
	//是否开启专注射击技能
	public void SetFocusAttackState(bool bFocusAttack, float damageRedPre)
	{
		// Without a weaponManager nothing changes, not even the flag. Turning the state on forces
		// a reload factor of 0.01 and a hit percent of 1000; turning it off restores the pawn's
		// own values.
		if(weaponManager != null)
		{
			isFocusAttackState = bFocusAttack;
			_FocusAttackDamageRedPre = damageRedPre;
			
			if(bFocusAttack == true)
			{
				//按键等待射击时间设为0，开启远距离狙击枪weapon.weaponAimSpec.isFarSnipe
				weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, 0.01f, 1000);
			}
			else
			{
				weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, reloadSpeedFactor, (int)AIHitPercent);
			}
		}
	}
	
	public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
	{
		// In the challenge-new auto-test, damage is dropped entirely and 0 is reported, so no
		// health saving or UI update happens.
		if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsAutoTestMode)
		{
			return 0;
		}
		//专注射击技能开启时，要减免本次的伤害
		if ( isFocusAttackState )
		{
			damage = (int)Math.Ceiling(damage * _FocusAttackDamageRedPre); //伤害乘以一个百分比后向上取整
		}

		//pvp下同伴只要被打就会触发技能
		if(FGlobalMiscData.Instance.IsPVPMode() && (this.controller is FOfflinePlayerAIController) && GetSkillType () == 2) {
			// PVP skill type 2 fires on every hit taken, before any capping. TriggerPvpSkill
			// repeats the mode and controller checks.
			TriggerPvpSkill ();
		}

		//同伴防止一击必杀 限制单次最大损失血量
		if(!FGlobalMiscData.Instance.IsPVPMode())
		{
			// Outside PVP, one hit may remove at most a configured percentage of max health. The
			// cap applies after the focus-attack reduction.
			ResGlobalCfg resGlobal = FTableMgr.Instance.globalCfg.FindRecord((int)GlobalInterfaceID.GLOBAL_LANSQUENET_MAXDECREASEHP);
			if (resGlobal != null)
			{	//得到最大伤害 = 伤害上限% * 最大血量
				// For example, iValue 30 and maxHealth 1000 give a cap of 300, so a 450 hit
				// becomes 300.
				float maxvalue = (resGlobal.iValue / 100f) * maxHealth;
				if (damage > maxvalue)
				{
					damage = (int)maxvalue;
				}
			}
		}

		// The base class returns the health actually lost, and expedition bookkeeping uses that
		// amount rather than the requested damage.
		int decHealth = base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);

		// Both challenge modes save the post-hit health to player data, keyed by friend or by GID,
		// so the next level can restore it.
		if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			if (IsFriend == true)
			{
				FGlobalPlayerData.Instance.SetFriendHp(Health);
			}
			else
			{
				FGlobalPlayerData.Instance.SetLansquenetHp(lansquenetGID, Health);
			}
		}
		
		//远征血量更新
		if(FGlobalMiscData.Instance.IsExpeditionMode()== true)
		{
			FGameRoot.Instance.expeditionMgr.UpdateRoleHurtHp(lansquenetGID, decHealth);
		}
		if (gameManager != null)
		{
			gameManager.LansquenetHpChange(this);
		}
		
		return decHealth;
	}

	public override void HealDamage(int amount, FPawn instigatedBy, bool isMedikitHeal)
	{
		// isMedikitHeal is always passed as false to the base class, whatever the caller sent.
		base.HealDamage(amount, instigatedBy, false);

		if (gameManager != null)
		{
			gameManager.LansquenetHpChange(this);
		}
	}
	
	public void UpdateHp()
	{
		// Lets other code push the current health to the game manager's companion display.
		if (gameManager != null)
		{
			gameManager.LansquenetHpChange(this);
		}
	}
	protected override void CreateNpcWeapons()
	{
		if (weaponManager == null)
		{
			FDebug.Log("Lans:" + gameObject + " has no weaponMgr, skip CreateLansWeapons");
			return;
		}

		// A normal companion uses the main-hand weapon of its stored loadout. If that id is 0, it
		// uses the table's default weapon at level 1, and -1 is used as the id when a record is
		// missing.
		if (!IsFriend) // 遭遇战，同伴
		{
			FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(lansquenetGID, 0);
			if (lansquenetData == null)
            {
                return;
            }
			int tempRoleId = 0;
			tempRoleId =lansquenetGID;
            int mainHandId = 0;
            PlayListDetail roleWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(tempRoleId);
            if (roleWeaponInfo != null)
            {
                mainHandId = roleWeaponInfo.iMainHandID;
            }
			WeaponDetail_TssSdt weaponDetail = null;
            if (mainHandId == 0)
            {
                int lansResId = lansquenetData == null ? -1 : lansquenetData.resId;
	            ResLansquenetBase lanBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansResId);
	            int mainWeaponResId = lanBase == null ? -1: lanBase.iDefaultWeaponResId;
	            weaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(mainWeaponResId, 1);
            }
            else
            {
                FWeaponProp _weaponProp = StorageModule.Instance.GetWeaponInfo(mainHandId);
                if (_weaponProp == null)
                {
                    return;
                }
                weaponDetail = _weaponProp.weaponDetail;
            }
			weaponManager.CreateWeaponByDetail(weaponDetail);
		}
		else  //好友有主角的ID
		{
			// A hired friend is created with the friend's main weapon. That weapon's nLevel is
			// lowered to the level of the local main role's better hand when the friend's weapon
			// level is higher. For example, main 10, off 14 and friend 20 set the friend weapon to
			// the off-hand's nLevel.
			PlayListDetail roleWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
			if (roleWeaponInfo == null)
            {
                return;
            }
			FWeaponProp weaponPropMain = StorageModule.Instance.GetWeaponInfo(roleWeaponInfo.iMainHandID);
			if (weaponPropMain == null)
            {
                return;
            }
			ValueType attrValue;
			float mainWeaponLevel = FWeaponUtil.Instance.GetWeaponAttrValue(weaponPropMain.weaponDetail, (int)EWeapnPropertyType.EWeapnPropertyType_WeaponLevel, out attrValue, true);
			float subWeaponLevel = 0;
			FWeaponProp weaponPropSub = StorageModule.Instance.GetWeaponInfo(roleWeaponInfo.iOffHandID);
			if(weaponPropSub  != null)
            {
                subWeaponLevel = FWeaponUtil.Instance.GetWeaponAttrValue(weaponPropSub.weaponDetail, (int)EWeapnPropertyType.EWeapnPropertyType_WeaponLevel, out attrValue, true);
                if( mainWeaponLevel < subWeaponLevel )
				{
					weaponPropMain = weaponPropSub;
					mainWeaponLevel = subWeaponLevel;;
				}
            }
			WeaponDetail_TssSdt  weaponDetail = FFriendSysManager.Instance.HireFriendMainWeapon;
			subWeaponLevel = FWeaponUtil.Instance.GetWeaponAttrValue(weaponDetail, (int)EWeapnPropertyType.EWeapnPropertyType_WeaponLevel, out attrValue, true);
			if ( mainWeaponLevel < subWeaponLevel )
			{
				weaponDetail.nLevel = weaponPropMain.weaponDetail.nLevel;
			}
			weaponManager.CreateWeaponByDetail(weaponDetail);
		}
	}
	#endregion	
	//返回是否为好友信息
	public override bool IsHireFriendLans()
	{
		return IsFriend;
	}

	public override void ReallyDespawn()
	{
		// When the parent carries an FController, the whole parent, controller and pawn together,
		// is despawned after deadBodyExitsTime; otherwise only this object is. The returned
		// coroutine is stored.
		FController controller = transform.parent.gameObject.GetComponent<FController>();
		
		if(controller != null)
		{
			OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(transform.parent.gameObject, deadBodyExitsTime);
		}
		else
		{
			OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(gameObject, deadBodyExitsTime);
		}
	}
	
	public override void Died(DamageType damageType, bool bServerNotifyDied = false)
	{
		// Repeat calls are ignored, so DesertStar counts each death only once.
		if(IsDied())
		{
			return;
		}
		
		base.Died(damageType, bServerNotifyDied);
		
		if( FGameManager.Instance!=null && FGameManager.Instance.DesertStar!=null )
		{
			FGameManager.Instance.DesertStar.OnLansquenetDied();
		}
		
		if ( FChallengeManager.IsChlging)
		{
			if (IsFriend == true)
			{
				FFileLogger.Log(string.Format("CHALLENGE: Friend Died GID {0}", lansquenetGID));
			}
			else
			{
				FFileLogger.Log(string.Format("CHALLENGE: Lansquenet Died GID {0}", lansquenetGID));
			}
		}
		
		// When a summoned partner exists, its controller object is deactivated along with this
		// death.
		if (partnerPawn != null)
		{
			partnerPawn.controller.gameObject.SetActive(false);
		}
	}
	//没有好友类型，遭遇战也出战使用主角相同的技能，这样写可能是遗忘了，注意检查
	public override bool IsLansquenet()
	{
		if (IsHireFriendLans())
		{
			return true;
		}
		else
		{
			return true;
		}
	}
    
	
	public override void playSkillSound()
	{	
		// In select-lans PK the sound plays only for the pawn the player controls; in other modes
		// it plays for any pawn that has a clip.
		if (FPVPManger.Instance.IsSelectLansPK())
		{
			if (IsPlayerControlledPawn() && skillSound != null)
			{
				NGUITools.PlaySound(skillSound);
			}
		}
		else
		{
			if (skillSound != null)
			{
				NGUITools.PlaySound(skillSound);
			}
		}
	}
	
	//机器人获取当前持有武器的换弹速度
	public float GetReloadFactor()
	{
		return reloadSpeedFactor;
	}
	
    public override int GetResId()
	{
		return lansquenetResId;
	}

	public override void SetInvincible(bool bInvincible, float duration = 100, EInvincibleReason reason = EInvincibleReason.INVINCIBLE_REASON_GAME)
	{
		// Outside PVP the base behaviour applies. In PVP, invincibility is a buff whose id depends
		// on the reason and the challenge modes, followed by a timed removal.
		if (!FGlobalMiscData.Instance.IsPVPMode())
		{
			base.SetInvincible(bInvincible, duration, reason);
			return;
		}
		
		//战队无敌走战队BUff
		//新加一个类型的也标记
		
		BuffDataMsg data = new BuffDataMsg();
		
		if (data == null)
		{
			return;
		}
		
		data.source = this;
		data.targetList.Clear();
		
		switch (reason)
		{
			case EInvincibleReason.INVINCIBLE_REASON_GAME://副本
				if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
				{
					data.buffID = 4007;
				}
				else
				{
					data.buffID = 6009;//对战队生效
				}
				break;
			case EInvincibleReason.INVINCIBLE_REASON_CUT_SENCE://cut_sence
			case EInvincibleReason.INVINCIBLE_REASON_WAIT_REBORN://wait for reborn
			case EInvincibleReason.INVINCIBLE_REASON_PLAYER_PATH_MOVE:
				data.buffID = 8002;//对战队生效
				break;
			default:
				break;
		}
		// Kept so that the removal later targets the same buff.
		invincibleBuffId = data.buffID;
		
		data.buffTargetType = 1;//默认只有一个目标
		data.targetList.Add(this); //加一个target

		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, data, new FBuffSrcInfo(BuffSrcType.Spefic, 0, GetID()));
		
		// A warning is logged when the duration is longer than 10 seconds outside challenge mode.
		if (duration > 10f && !FChallengeManager.IsChlging)
		{
			FDebug.LogError("bInvincible duration(" + duration + ")" + " bigger than buff duration(10秒)!");
		}
		
		// Invoke finds the method by its string name, so renaming RemoveInvincibleTimer would
		// silently stop the removal.
		Invoke("RemoveInvincibleTimer", duration);
	}
	
	private void RemoveInvincibleTimer()
	{
		BuffDataMsg data = new BuffDataMsg();

		if (data == null)
		{
			return;
		}
		
		data.targetList.Clear();
		
		// Challenge modes always remove buff 4007. Otherwise the stored id is removed when it is
		// positive, with 6009 used as a fallback.
		if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			data.buffID = 4007;
		}
		else if (invincibleBuffId >0)
		{
			data.buffID = invincibleBuffId;
		}
		else
		{
			data.buffID = 6009;//对战队生效
		}

		data.buffTargetType = 1;//默认只有一个目标
		data.targetList.Add(this); //加一个target

		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_REMOVE_EVENT, data, null);
	}
	
	 public void InitPartnerInPVP()
    {
		//PVP时，召唤英雄
        ResLansquenetBase resLans = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetResId);


        // The partner is summoned only when iParnterID is non-zero and has a row in the table.
        if (resLans == null)
        {
            FDebug.LogError("resLans is null");
            return;
        }
        //确认是否存在伙伴
        if (resLans.iParnterID == 0 || FTableMgr.Instance.lansquenetBaseTable.FindRecord(resLans.iParnterID) == null)
        {
            return;
        }
        ResLansquenetBase resPartner = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resLans.iParnterID);
        if (resPartner == null)
        {
            FDebug.LogForDebug("partnerLans is null, resLans.iParnterID=" + resLans.iParnterID);
            return;
        }
        GameObject partnerPrefabGO;
		// A global flag chooses between a direct Instantiate of the loaded prefab and the unit
		// pool.
		if( FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL )
		{
	        GameObject preobj = FResourceMgr.Instance.Load(resPartner.szPrefabPath) as GameObject;
	        partnerPrefabGO = Instantiate(preobj);
		}
		else
		{
        	partnerPrefabGO = FPoolUtils.Spawn(resPartner.szPrefabPath, transform.position, transform.rotation, EPoolType.Unit);
		}

        if (partnerPrefabGO == null)
        {
            FDebug.LogError("Prefab is not find controllerPath = " + resPartner.szPrefabPath);
            return;
        }
		
        // The object is detached from any parent so it lives at the scene root.
        partnerPrefabGO.transform.parent = null;
        FLansquenetPawn partnerPawnres = partnerPrefabGO.GetComponentInChildren<FLansquenetPawn>();
        if (partnerPawnres == null)
        {
            FDebug.LogError("partnerpawn is null");
            return;
        }
		
		// 同一个队伍
		partnerPawnres.lansquenetResId = resLans.iParnterID;
		// The partner is put on the same team, and the two pawns are linked in both directions.
		partnerPawnres.teamNum = teamNum;
		
        partnerPawn = partnerPawnres;
		
		partnerPawnres.partnerPawn = this;
		
		//召唤英雄的英雄类型使用和其主控制英雄保持一致的等级和品质
		FServerNotifyPawnData lansData = new FServerNotifyPawnData();
		// The partner gets new server data with no weapons and with this pawn's partnerData,
		// flagged as a partner. This reads serverNotifyData, which InitProperties fills first.
		lansData.mainWeaponDetail = null;
		lansData.subWeaponDetail = null;
		lansData.lansquenetData = serverNotifyData.partnerData;
		lansData.isPartner = true;
		
		partnerPawn.serverNotifyData = lansData;
    }
	//pvp 同伴技能
	public void UpdatePVPSkillState()
	{
		// Called every frame from Update, but it acts at most once every 3 seconds. The stamp
		// updates before the mode checks, so the throttle also runs outside PVP.
		if (isDead || Time.time < (lastUpdatePVPSkillTime + 3.0f))
		{
			return;
		}
		lastUpdatePVPSkillTime = Time.time;
		if (!FGlobalMiscData.Instance.IsPVPMode() || !ParallelCanUse() || !(this.controller is FOfflinePlayerAIController))
		{
			return ;
		}

		// Skill type 1 fires below half of max health: with maxHealth 801 the threshold is 400, so
		// 399 triggers and 400 does not.
		if(GetSkillType() == 1 && (int)(maxHealth * 0.5f) > Health )
		{
			TriggerPvpSkill();
		}

		//如平利用的同伴
		if(GetSkillType() == 4)
		{
			TriggerPvpSkill();
		}
		
		if(GetSkillType() == 3)
		{
			// Skill type 3 fires only while the current weapon is firing at the moment of the
			// check.
			if(weaponManager.IsCurWeaponFiring())
			{
				TriggerPvpSkill();
			} 
		}
	}
	
	//查询为同伴加载技能还是不加载技能
	public int GetSkillType()
	{
		// Returns 0 when the record is missing, so none of the typed triggers fire.
		ResLansquenetBase lanscfg = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetResId);
        if (lanscfg == null)
        {
			FDebug.LogForDebug("1 lanscfg is null, this.lansquenetResId=" + lansquenetResId);
            return 0;
        }

		return lanscfg.iLansquenetSkillType;
	}

	public void TriggerPvpSkill()
	{
		if (!FGlobalMiscData.Instance.IsPVPMode() || !ParallelCanUse() || !(this.controller is FOfflinePlayerAIController))
		{
			return;
		}

        ResLansquenetBase lanscfg = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetResId);
        if (lanscfg == null)
        {
			FDebug.LogForDebug("2 lanscfg is null");
            return;
        }
		// 0 不使用任何技能
		if(lanscfg.iIsUseSkill == 0)
		{
	        NotifyTriggerParrallelAttr((int)ResPropertyAttrType.Res_PropertyAttr_AutoPvpSkill, PawnID);
	        return;
		}
		FOfflinePlayerAIController aicontroller = this.controller as FOfflinePlayerAIController;
		if (aicontroller == null)
        {
            FDebug.LogError("offlineAIcontroller is null");
            return;
        }
		aicontroller.eventFlagTimers[17].FlagValue = true; //事件:冲击波
		
	}
	
	public override void ServerTakeDamage(int finalDamage, FPawn instigatedBy)
	{
		base.ServerTakeDamage(finalDamage, instigatedBy);
		// Server-reported hits also trigger skill type 2.
		if (this.controller is FOfflinePlayerAIController && GetSkillType() == 2)
		{
			//角色受到伤害触发技能(被击中时释放)
			TriggerPvpSkill ();
		}
	}
	
	public override void OnNewSkillEnd(int skillId)
	{
		// Only the local player's pawn re-enters sniper aiming, and only when standing after a
		// skill ends.
		if (!(controller is FPlayerController))
		{
			return;
		}
		FWeapon currentWeapon = null;
		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			currentWeapon =	weaponManager.currentWeapon;
		}
		
		if (currentWeapon != null && currentWeapon.IsSniper()
			&& FPlayerController.Instance.PlayerState.GetState () == FPlayerController.EPlayerState.PlayerState_Stand)
		{
			FPlayerController.Instance.SetPlayerAiming (true);
		}
	}
	
	public override Transform GetThrowGrenadeHand()
	{
		// The socket matches the current weapon's hold side; the right hand is the fallback when
		// there is no weapon or the side is unknown.
		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			if(weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND)
			{
				return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
			}
			else if(weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND)
			{
				return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND);
			}
		}
		
		return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
	}

	protected override void OnSpawned()
	{
		base.OnSpawned();
	}
	
	public override void OnDespawned()
	{
		base.OnDespawned();
		// Buff effects are cleared on despawn, except when the despawn is part of a reborn.
		if (!isRebornDespawn && parallelAttach!=null)
		{
			parallelAttach.DespawnBuffEffect();
		}
	}
}

/// <summary>
/// 目前只为了能显示地图上“从哪开始推荐”的提示而建立一下类
/// </summary>
public class FLansquenetPosition : FAIAttackPosition
{
	/// <summary>
	/// Cached in Awake. GetCoverPosition falls back to this object's own position when there is no
	/// child waypoint.
	/// </summary>
	protected FWayPoint myWayPoint;
	public int MoveType = 0; //0 通过生成器刷出 1走路过来
	public GameObject NextGroup = null;
	public GameObject vehiclePoint = null;
	private void Awake() {
		myWayPoint = GetComponentInChildren<FWayPoint>();
	}
	public Vector3 GetCoverPosition() {
		if( myWayPoint != null ){
			return myWayPoint.GetPosition();
		}
		return transform.position;
	}

}
/// <summary>
/// 挂在战队上的当前正在执行的技能
/// 为了保证状态同步，允许并行执行技能，最大限制每个僵尸1个技能
/// </summary>
public class RunningSkillContext
{
	//uint组合_action，确保每次出来的都是不同的
	private uint serial_number = 0;
	/// <summary>
	/// Steps marked as waiting for an asynchronous effect. StartSkill and Reset clear this list;
	/// FinishSkill leaves it as is.
	/// </summary>
	private List<int> wait_steps = new List<int>();
	
	/// <summary>
	/// The serial expected by the next FinishSkill call. It moves forward by one each time a skill
	/// finishes.
	/// </summary>
	public uint SerialNumber
	{
		get{ return serial_number; }
	}
	public int Step { set; get; } //当前step
	public int SkillID { set; get; }

	public void Reset()
	{
		serial_number = 0;
		wait_steps.Clear ();
	}
	
	//mark this step will execute an asynchorous effect
	public bool MarkEffectStep(int step)
	{
		// This always returns true and does not deduplicate, so one step may be listed twice.
		wait_steps.Add(step);
		return true;
	}
	
	//is this step waiting for exec effect
	public bool IsMarkedStep(int step)
	{
		// A linear scan, which is fine for the few steps a single skill holds.
		for (int i = 0; i < wait_steps.Count; ++i)
		{
			if (wait_steps[i] == step)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool StartSkill(uint serialNumber)
	{
		// Adopts the serial issued by the caller and drops marks left by the previous skill.
		serial_number = serialNumber;
		wait_steps.Clear ();
		return true;
	}
	
	public bool FinishSkill(uint serialNumber)
	{
		// A mismatch is only logged: the serial still advances, so Start(5) then Finish(7) leaves
		// 6.
		if (serial_number != serialNumber)
		{
			FDebug.LogError("RunningSkillContext, this.serial_number != serial_number");
		}
		serial_number++;
		return true;
	}
}
