/*
 * Fills a character detail panel for the id held in FUIActorUtil.Instance.NowShowGid. UpdateInfo
 * runs from Start and can be called from outside. It copies that id into m_NowGid, hides both the
 * main-role group and the lansquenet group, and then shows one of them; StorageModule.IsMainRole
 * decides which. Each fill method reads m_NowGid and takes its values from manager singletons and
 * FTableMgr table records, so UpdateInfo must set the id before either one runs. The button
 * handlers change the shown lansquenet's battle membership, open a config dialog, or switch
 * front-end state after an access check; the IEventListener members do no work here.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIActorInfo : MonoBehaviour,IEventListener
{
	public UILabel ActorLevel;
	public UISlider slExp;
	public UISprite slExpSprite;
	public UILabel exp;
	public UILabel MyActorName;
	public GameObject   myBattlePower;
    //专属武器战斗力相关
    public GameObject myWeaponBattlePower;
    public UILabel myBattlePowerLabel;
    public UILabel myWeaponBattlePowerLabel;
	public GameObject playerPropertybtn;
    public UISprite myWeaponSmallIcon;
	public UISprite myJobLevelIcon;
	public UILabel  myJobValue;
	public UILabel  myjobExpValueLabel;
	public UILabel  myduanweivaluelabel;
	public UILabel  myduanweiExpvaluelabel;
	public GameObject meObject;
	public GameObject bgMeObject;

	public UILabel  lansquenetName;
	public GameObject lansquenetBattlePower;
    // 雇佣兵专属武器相关
    public GameObject lansqueneWeaponBattlePower;
    public UILabel  lansquenetBattlePowerLabel;
    public UILabel lansquenetWeaponBattlePowerLabel;
	public GameObject OnBattleBtn;
	public GameObject OffBattleBtn;
	public GameObject UpGradeBtn;
    public GameObject upGdadeRed;
	public GameObject QualityBtn;
    public GameObject QualityRed;
	public GameObject lansPropertyBtn;
    public UISprite lansquenetWeaponSmallIcon;
	public UISprite lansquentqualitysprite;
	public UISprite lansuqenetjobsprite;
	public UILabel   lansStyleLabel;
	public UISprite  SkillIcon;
	public UISprite  SkillQuality;
	public UILabel   SkillDesc;
	public UILabel   SkillName;
	public GameObject lansobject;

	public GameObject bgLansObject;

	// 当前品质星级显示
	public UISprite[] CurQualityStarList;
	// 最大品质星级显示
	public UISprite[] MaxQualityStarList;
	public UISprite MaxQualityFlagSprite;
	public UILabel FullLevelLabel;

	/// <summary>
	/// Id of the character now on display. UpdateInfo refreshes it each time, and the fill methods
	/// and LansquenetOnBattle use it.
	/// </summary>
	public int m_NowGid;
    public FUIActorRefine ActorRefine = null;

	private void Awake()
	{

	}
	// Use this for initialization
	void Start()
	{
		UpdateInfo();
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}


	public void HideAll()
	{
		meObject.SetActive(false);
		lansobject.SetActive(false);
		bgMeObject.SetActive(false);
		bgLansObject.SetActive(false);
	}

	public void UpdateInfo()
	{
		m_NowGid = FUIActorUtil.Instance.NowShowGid;
		// Both groups are hidden first, so when the shown character switches between main role and
		// lansquenet, only the newly chosen group stays visible.
		HideAll();
		if (!StorageModule.Instance.IsMainRole(m_NowGid))
		{
			lansobject.SetActive(true);
			bgLansObject.SetActive(true);
			UpdateLansquenetInfo();
		}
		else
		{
			meObject.SetActive(true);
			bgMeObject.SetActive(true);
			UpdateMeInfo();
		}
	}

	private void UpdateLansquenetInfo()
	{
		if (FLansquenetManager.Instance.IsLansquentIsActive(m_NowGid))
		{
			OffBattleBtn.SetActive(false);
			OnBattleBtn.SetActive(false);
		}
		else
		{
			OnBattleBtn.SetActive(false);
			OffBattleBtn.SetActive(false);
		}

		// If no record is found, the method stops here and the lansquenet group stays active with
		// whatever its widgets held before.
		FTempLansquenetData nowlansquenetdata = FLansquenetManager.Instance.FindLansquenetData(m_NowGid,0);

		if (nowlansquenetdata == null)
		{
			return;
		}

		string name;
		// The descriptive name comes back through the out parameter and is not used. The returned
		// level is appended to the sprite name, so a level of 3 gives "T_Icon_pvppinzhi_03".
		int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(nowlansquenetdata.quality, out name);
		lansquentqualitysprite.spriteName = "T_Icon_pvppinzhi_0" + quality;

		tdrStruct.ResLansquenetQuality qualityinfo = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nowlansquenetdata.quality);
		if (qualityinfo == null)
		{
			return;
		}
		// At or above the current quality's level cap, the quality button replaces the upgrade
		// button. Each branch drives its own red-dot object, and either object may be left
		// unassigned.
		if (nowlansquenetdata.level >= qualityinfo.iMaxLevel)
		{
			QualityBtn.SetActive(true);
			UpGradeBtn.SetActive(false);
            if (FUIActorUtil.Instance.IsLansquenetCanQuality(0))
            {
                if (QualityRed!=null)
                {
                    QualityRed.SetActive(true);
                }
            }
            else
            {
                if (QualityRed!=null)
                {
                    QualityRed.SetActive(false);
                }
            }
		}
		else
		{
			UpGradeBtn.SetActive(true);
			QualityBtn.SetActive(false);
            if (FUIActorUtil.Instance.IsLansquenetCanUp(0))
            {
                if (upGdadeRed!=null)
                {
                    upGdadeRed.SetActive(true); 
                }
            }
            else
            {
                if (upGdadeRed!=null)
                {
                    upGdadeRed.SetActive(false);
                }
            }
		}
		lansquenetBattlePowerLabel.text = nowlansquenetdata.attrCalculator.BattlePower.ToString();
        // Both helper calls end with the weapon battle power object hidden.
        SetWeaponBattlePowerByRoleGID(m_NowGid, lansquenetWeaponBattlePowerLabel, lansquenetWeaponSmallIcon, lansqueneWeaponBattlePower);
        SetLansquentDefaultWeaponPower(m_NowGid, lansquenetWeaponBattlePowerLabel, lansquenetWeaponSmallIcon, lansqueneWeaponBattlePower);
        if (ActorLevel)
		{
			ActorLevel.text = "LV." + nowlansquenetdata.level.ToString();
		}

		tdrStruct.ResLansquenetBase lansquenetbase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nowlansquenetdata.resId);
		if (lansquenetName != null && lansquenetbase != null)

		{
			lansquenetName.text = FTableMgr.BytesToString(ref lansquenetbase.szDisplayName);
		}
		lansuqenetjobsprite.spriteName = FWeaponUtil.mWeaponTypeFlag1[lansquenetbase.iWeaponType - 1];
		tdrStruct.ResItemInfo iteminfo = FTableMgr.Instance.itemDescTable.FindRecord(nowlansquenetdata.resId);

		if(iteminfo != null)
		{
			lansStyleLabel.text = FTableMgr.Instance.TryGetTranslation(FTableMgr.BytesToString(ref iteminfo.szSubTypeName));
		}

		// The first star is switched on before SetQualityStar fills the list for the current
		// quality.
		CurQualityStarList[0].gameObject.SetActive(true);
		FUIActorUtil.Instance.SetQualityStar(nowlansquenetdata.quality, CurQualityStarList);

		int maxquality = FUIActorUtil.Instance.GetLimitQualityByGid(nowlansquenetdata.lansquenetGID);
		MaxQualityFlagSprite.gameObject.SetActive(false);
		// Once the quality limit is reached, the max-star row and the full-level label are hidden.
		// If the level has also hit the cap for that quality, the max flag is shown and both
		// buttons are hidden, overriding the choice made above. Example: quality 5, limit 5, level
		// 60 and GetQualityMaxlevel(5) returns 60, so the flag shows and neither button does.
		if (nowlansquenetdata.quality >= maxquality)
		{

			MaxQualityStarList[0].gameObject.SetActive(false);
			FullLevelLabel.gameObject.SetActive(false);
			if (nowlansquenetdata.level >= FUIActorUtil.Instance.GetQualityMaxlevel(maxquality))
			{
				MaxQualityFlagSprite.gameObject.SetActive(true);
				QualityBtn.SetActive(false);
				UpGradeBtn.SetActive(false);
			}
		}
		else
		{
			FUIActorUtil.Instance.SetQualityStar(maxquality, MaxQualityStarList);
			MaxQualityStarList[0].gameObject.SetActive(true);
			FullLevelLabel.gameObject.SetActive(true);
		}
		if (slExp != null)
		{
			// The bar shows exp gained within the current level: curExp minus the iTotalExp of the
			// upgrade record for the previous level. Example: level 3, curExp 250, record 2 total
			// 200, so showExp is 50. If GetLeveUpNeedExp(2) returns 100, the bar is 0.5 and the
			// text reads "50/100". At level 1, curExp is used as is.
			float showExp = 0f;
			if (nowlansquenetdata.level > 1)
			{
				showExp = nowlansquenetdata.curExp - (float)FTableMgr.Instance.lansquenetUpgrade.FindRecord((nowlansquenetdata.level - 1)).iTotalExp;
			}
			else
			{
				showExp = nowlansquenetdata.curExp;
			}
			float TotalExp = nowlansquenetdata.GetLeveUpNeedExp((nowlansquenetdata.level - 1));

			slExp.value = showExp / TotalExp;

			// When showExp is zero or below, the fill sprite is switched off rather than drawn.
			if (showExp <= 0)
			{
				slExpSprite.gameObject.SetActive(false);
			}
			else
			{
				slExpSprite.gameObject.SetActive(true);
			}
			exp.text = (int)showExp + "/" + (int)(TotalExp);
		}

        //技能
        tdrStruct.ResLansquenetBase lansBaseInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nowlansquenetdata.resId);


        if (lansBaseInfo == null)
        {
            return;
        }

        tdrStruct.ResParallel parallelInfo = FTableMgr.Instance.parallelTable.FindRecord(nowlansquenetdata.resId);
        if (parallelInfo == null)
        {
            return;
        }

        if (nowlansquenetdata.quality > parallelInfo.iTotal)
        {
            return ;
        }

        // Entries are chosen by quality minus one, with quality 0 clamped to entry 0; quality 3
        // reads entry 2. Only the first id in ParallelIDs is displayed.
        tdrStruct.Parallels RealPrallelInfo = parallelInfo.astParallels[Mathf.Max(1, nowlansquenetdata.quality) - 1];

        tdrStruct.ResParallelAttr resParallel = null;
        resParallel = FTableMgr.Instance.parallelAttrTable.FindRecord(RealPrallelInfo.ParallelIDs[0]);

        SkillIcon.spriteName = FTableMgr.BytesToString(ref resParallel.szIconPath);
        SkillName.text = FTableMgr.BytesToString(ref resParallel.szName);
        SkillDesc.text = FTableMgr.BytesToString(ref resParallel.szDesc);

        if (SkillQuality != null)
        {
            // This reuses the quality level from the descriptor above, so a level of 2 gives
            // "T_icon_skill_02".
            SkillQuality.spriteName = "T_icon_skill_0" + quality;
        }

    }

	private void UpdateMeInfo()
	{
		FTempRoleData mydata = FRoleManager.Instance.FindSingleRoleData(m_NowGid);
		if (mydata == null)
		{
			return;
		}
		myBattlePowerLabel.text = mydata.attrCalculator.BattlePower.ToString();
        // For the main role this also just hides the weapon battle power object.
        SetWeaponBattlePowerByRoleGID(m_NowGid, myWeaponBattlePowerLabel, myWeaponSmallIcon, myWeaponBattlePower);

        myBattlePower.SetActive(true);
		FPVPResultManger manager = FPVPManger.Instance.ResultMgr;
		// The rank exp label shows current exp over the iExpValue of the next rank's record. When
		// no next record exists, it falls back to the current rank's record. Example: rank 4 with
		// 120 exp reads record 5 and shows "(120/value)".
		myJobValue.text = FPVPResultManger.GetRankString(manager.BaseData.iMilitaryRankLevel);
		int nextranklevel = manager.BaseData.iMilitaryRankLevel + 1;

		tdrStruct.ResPvpRankLevelCfg nowranklevelinfo_next = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(nextranklevel);
		if (nowranklevelinfo_next == null)
		{
			nowranklevelinfo_next = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(manager.BaseData.iMilitaryRankLevel);
		}
		myjobExpValueLabel.text = "(" + manager.BaseData.iMilitaryRankExp + "/" + nowranklevelinfo_next.iExpValue + ")";

		// The level cap defaults to FGlobalMiscData.MAX_LEVEL and is replaced by globalCfg record
		// 50011 when that record exists. The max flag shows once the role reaches the cap.
		int MaxRoleLevel = FGlobalMiscData.MAX_LEVEL;

		tdrStruct.ResGlobalCfg cfgLevelUp = null;
		cfgLevelUp = FTableMgr.Instance.globalCfg.FindRecord(50011);
		if (cfgLevelUp != null)
		{
			MaxRoleLevel = cfgLevelUp.iValue;
		}
		if (MaxQualityFlagSprite)
		{
			MaxQualityFlagSprite.gameObject.SetActive(mydata.level >= MaxRoleLevel);
		}

		// A ladder level of zero or below uses the first icon. Otherwise the level is appended
		// after "0", so 3 gives "Icon_DuanWei_03".
		if (manager.BaseData.iPVPLadderLevel <= 0)
		{
			myJobLevelIcon.spriteName = "Icon_DuanWei_01";
		}
		else
		{
			myJobLevelIcon.spriteName = "Icon_DuanWei_0" + manager.BaseData.iPVPLadderLevel;
		}
		// This uses the same next-record lookup with fallback to the current record as the rank
		// label, but reads iScore instead.
		int nextladderlevel = manager.BaseData.iPVPLadderLevel + 1;
		tdrStruct.ResPvpRankCfg nowladderlevelinfo = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(nextladderlevel);

		myduanweivaluelabel.text = FPVPResultManger.GetLadderString(manager.BaseData.iPVPLadderLevel);

		if (nowladderlevelinfo == null)
		{
			nowladderlevelinfo = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(manager.BaseData.iPVPLadderLevel);
		}
		myduanweiExpvaluelabel.text = "(" + manager.BaseData.iPVPLadderExp + "/" + nowladderlevelinfo.iScore + ")";

		if (ActorLevel)
		{
			ActorLevel.text = "LV." + mydata.level.ToString();
		}
		if (MyActorName)
		{
			MyActorName.text = FGlobalPlayerData.Instance.PlayerName;
		}

		float showExp = 0f;
		// Exp within the level is taken from GetLevelTotalExp on the role data, not from the
		// lansquenet upgrade table. The bar and text are built the same way as in the lansquenet
		// branch.
		showExp = mydata.curExp - mydata.GetLevelTotalExp((mydata.level - 1));
		float TotalExp = mydata.GetLeveUpNeedExp((mydata.level - 1));

		slExp.value = showExp / TotalExp;
		if (showExp <= 0)
		{
			slExpSprite.gameObject.SetActive(false);
		}
		else
		{
			slExpSprite.gameObject.SetActive(true);
		}
		exp.text = (int)(showExp) + "/" + (int)(TotalExp);


	}

    private void SetWeaponBattlePowerByRoleGID(int roleGId,UILabel weaponBattlePowerValue,UISprite weaponBattlePowerIcon,GameObject weaponBattlePower)
    {
        weaponBattlePower.SetActive(false);
    }

    private void SetLansquentDefaultWeaponPower(int roleGId, UILabel weaponBattlePowerValue, UISprite weaponBattlePowerIcon, GameObject weaponBattlePower)
    {
        weaponBattlePower.SetActive(false);
    }

	public void OnClickPropertyAdd()
	{
	 
	}

	/// <summary>
	/// Looks up the shown id in the active lansquenet list and does nothing if it is absent. With
	/// NET_TOGGLE set it sends a change request carrying the list index. Otherwise it removes the
	/// lansquenet from battle locally and exits the current front-end state.
	/// </summary>
	public void LansquenetOffBattle()
	{
		List<int> actlists = FLansquenetManager.Instance.GetActiveLansList();
		// This reads NowShowGid directly instead of m_NowGid. The two differ only if NowShowGid
		// changed after the last UpdateInfo.
		int index = actlists.FindIndex(delegate (int i) { return i == FUIActorUtil.Instance.NowShowGid; });
		if (index >= 0)
		{
			if (LoginControl.NET_TOGGLE)
			{
				FLansquenetManager.Instance.HandlePlayChangeReq(0, index);
			}
			else
			{
				StorageModule.Instance.LansquenetLeaveBattle(index);
				FFEStateManager.Instance.ExitState(null,null);
			}
		}
	}

	public void LansquenetOnBattle()
	{
		FFrontEndHUD.Instance.uiStorageDialog.ShowDialog(FUIStorageDialogMgr.DialogType.Lans_Config, m_NowGid,0,WeaponDecomposeType.DecomposeTypeNull);
	}

	public void LansquenentLevelUpBtn()
	{
		// When access is disabled, a tip shows for 2 seconds. Otherwise the same level-up state is
		// entered as from the quality button below.
		if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400018), 2f);
		}
		else
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState),null,null);
		}
	}

	public void LansquenentQualityUpBtn()
	{
		if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpQulity) == FSysAccessController.AccessState.FSAS_DISABLE)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400019), 2f);
		}
		else
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState),null,null);
		}
	}

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		return false;
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public void AttachEvent()
	{

	}

	public void DetachEvent()
	{

	}
}
