/*
 * Fills a character detail panel either for the local player or for the friend whose detail
 * response the friend system currently holds. Show picks one path. The Set* methods for the local
 * player read several game managers, while their SetFriend* twins read the cached FriendDetailRes,
 * and both paths end in UpdateLMGradeShow. The chosen mode is kept in isFriend so that a later
 * grade-change event redraws the same subject. Listeners are attached in Start and detached in
 * OnDestroy, so the panel keeps reacting while merely disabled, and disabling it hides the shared
 * character preview.
 */
using UnityEngine;
using protocol;
using tsf4g_tdr_csharp;
using tdrStruct;


public class FRoleDetailView : MonoBehaviour, IEventListener
{

	public UILabel roleName;
	public UITexture roleIcon;
	public UILabel battlePower;
	public UILabel weaponPower;
	public UILabel maxPassId;
	public UILabel totalPassStars;
	public UILabel maxChlgLevel;
	public UILabel maxChlgScore;
	public UILabel pvpJob;
	public UILabel pvpLevel;
	public UILabel freePVPLevel;
	public UILabel level;
	public UISlider levelSlider;
	public UISprite spPlatVip;

	public GameObject maxLvFlag;
	public GameObject btnChangeName;

	public UITexture titleIcon;
	public UILabel titleName;

	public GameObject lmGradeObj;
	public UITexture lmGradeIcon;
	public UILabel LmGradeNameLabel;

	public UILabel labelEquipTitle;
	public UITexture imageEquipTitle;
	public UITexture imageEquipTitleRibbon;

	/// <summary>
	/// Snapshot stored by Show in friend mode; every SetFriend* method reads it, so they run only
	/// after Show has stored a non-null value.
	/// </summary>
	private FriendDetailRes friendDetailInfo;
	/// <summary>
	/// Last Show mode, reused by OnFireEvent so a grade change redraws the grade row for the same
	/// subject.
	/// </summary>
	private bool isFriend = false;

	void OnDisable()
	{
		// Both null checks let this run when the HUD or its preview controller is absent.
		if( FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
		{
			FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
		}
	}
	public void AttachEvent()
	{
		// Avatar and hero changes use the Now variant and the grade change the Next variant; all
		// three are removed with DetachListenerNow.
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.AVATAR_CHANGE);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.HERO_CHANGE);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.LMGRADECHANGED);
	}
	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.AVATAR_CHANGE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.HERO_CHANGE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LMGRADECHANGED);
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	// Use this for initialization
	void Start()
	{
		// Registration happens once per lifetime rather than per enable, paired with the detach in
		// OnDestroy.
		AttachEvent();
	}

	void OnDestroy()
	{
		DetachEvent();
	}
	
	public void Show(bool isFriend = false)
	{
		this.isFriend = isFriend;
		// The equipped-title widgets are always hidden here, and nothing in this class shows them
		// again.
		if (labelEquipTitle)
		{
			labelEquipTitle.gameObject.SetActive(false);
		}
		if (imageEquipTitle)
		{
			imageEquipTitle.gameObject.SetActive(false);
		}

		if (isFriend)
		{
			// With no current friend detail, Show returns before touching any widget, so the grade
			// row and the grade-config request below are skipped as well.
			friendDetailInfo = FFriendSysManager.Instance.GetNowShowFriendData();
			if (friendDetailInfo == null)
			{
				return;
			}

			SetFriendModel();
			SetFriendRoleBaseInfo();
			SetFriendPassInfo();
			SetFriendChlgData();
			SetFriendPVPData();
			// Renaming is offered only on the local path; in friend mode the button is always
			// hidden.
			btnChangeName.SetActive(false);
		}
		else
		{
			// Rename is hidden for guest logins or when function 25 is forbidden.
			if (FGlobalMiscData.Instance.IsGuestLogin || FGlobalMiscData.Instance.CheckFuncForbid(25))
			{
				btnChangeName.SetActive(false);
			}
			else
			{
				btnChangeName.SetActive(true);
			}
			SetModel();
			SetRoleBaseInfo();
			SetPassInfo();
			SetChlgData();
			SetPVPData();
		}

		UpdateLMGradeShow(isFriend);

		// The grade configuration is requested from the competition manager only while its history
		// data has not yet been fetched.
		if (!FCompetitionMgr.Instance.isGetLMHistoryData)
			FCompetitionMgr.Instance.HandleLMGradeCfgReq();
	}

	/// <summary>
	/// Hides the grade row first and shows it again only once a positive rank is found. For a
	/// friend, the friend's league id must be non-zero and equal to the current league id, and the
	/// friend's grade must be positive, or the row stays hidden. For the local player, the
	/// isLmGradeShow switch must be on, and the current grade is read for the current league.
	/// </summary>
	public void UpdateLMGradeShow(bool isFriend)
	{
		if (lmGradeObj)
		{
			lmGradeObj.SetActive(false);
		}

		int iRank = 0;
		if(isFriend)
		{
			FriendDetailRes friendDetailRes = FFriendSysManager.Instance.GetNowShowFriendData();
			if (friendDetailRes == null) 
			{
				FDebug.LogError("[FRoleDetailView]:UpdateLMGradeShow GetFriendDetailRes Is NULL ");
				return;
			}
			int iFriendLMId = friendDetailRes.iLmId;
			iRank = friendDetailRes.iLmGrade;
			if (iFriendLMId == 0 || iFriendLMId != FCompetitionMgr.Instance.GetLMID() || iRank <= 0)
				return;

		}else
		{
			if (!FGlobalMiscData.Instance.isLmGradeShow) 
				return;

			iRank = FCompetitionMgr.Instance.GetCurGrade(FCompetitionMgr.Instance.GetLMID());  
		}

		//当前赛段排名
		if (iRank <= 0) 
		{
			// On the friend path iRank is already positive here, so only the local path reaches
			// this historic-grade fallback.
			iRank = FCompetitionMgr.Instance.GetHistoryRecordGrade(FCompetitionMgr.Instance.GetLMID());
			if (iRank <= 0)
				return;
		}

		// An unknown rank yields empty label text and an empty icon name rather than an error.
		if (LmGradeNameLabel != null)
			LmGradeNameLabel.text = getRankName(iRank);
		
		if (lmGradeIcon != null)
			FUICommon.SetItemIconByPath(lmGradeIcon, FCompetitionMgr.Instance.DefaultIconPath(getRankIconName(iRank)));

		if (lmGradeObj)
		{
			lmGradeObj.SetActive(true);
		}
	}

	private string getRankIconName(int rank)
	{
		// Returns string.Empty when the level table has no record for the rank; getRankName below
		// follows the same rule for the name field.
		ResLmLevelConfig levelConfig = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
		if (levelConfig != null)
			return FTableMgr.BytesToString(ref levelConfig.szGradeIcon);
		
		return string.Empty;
	}

	private string getRankName(int rank)
	{
		ResLmLevelConfig levelConfig = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
		if (levelConfig != null)
			return FTableMgr.BytesToString(ref levelConfig.szName);

		return string.Empty;
	}
	
	#region TargetView

	/// <summary>
	/// Shows the local player's equipped avatar in the preview, sliding in from the right; with no
	/// equipped skin the default avatar id is used.
	/// </summary>
	void SetModel()
	{
		if(FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
		{
			SkinOne curAvatar = StorageModule.Instance.GetEquipAvatarInfo();
			if (curAvatar != null)
			{
				FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, curAvatar.iAvatarID);
			}
			else
			{
				FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, FGlobalPlayerData.DEFAULT_AVATAR_ID);
			}
		}
	}
	
	/// <summary>
	/// Builds the friend's preview from the main-hand weapon of the friend's play list: the
	/// weapon's resource id becomes the mesh and its skin avatar id the skin. When either lookup
	/// fails it logs and still shows a character with both ids left at 0.
	/// </summary>
	void SetFriendModel()
	{
		if(FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
		{
			int meshId = 0;
			int skinId = 0;

			PlayListDetail detail = FFriendSysManager.Instance.GetNowPlayListDetail((int)friendDetailInfo.ullRoleID);
			if (detail != null)
			{
				WeaponDetail_TssSdt info =
					FFriendSysManager.Instance.GetNowFriendWepondetail(detail.iMainHandID);

				if (info != null)
				{
					meshId = info.iResId;
					skinId = info.iSkinAvatarId;
				}
				else
				{
					FDebug.LogError("WeaponDetail is null.");
				}
			}
			else
			{
				FDebug.LogError("PlayListDetail is null.");
			}

			FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowFriendCharacter(0, meshId, skinId, FShowCharacterController.MoveType.Right);
		}
	}

	/// <summary>
	/// Local-player version of SetFriendPassInfo: stars come from the level manager, and the
	/// highest pass id comes from the level manager's record for the player's gid.
	/// </summary>
	void SetPassInfo()
	{
		if(totalPassStars)
		{
			totalPassStars.text = string.Format("{0}", FGameRoot.Instance.levelMgr.TotalStar);
		}
	
		if (maxPassId)
		{
			//关卡ID
			FSubLevel roleMaxPassId = FSectionMgr.Instance.GetSublevel(FGameRoot.Instance.levelMgr.GetRoleMaxLevelId(FGlobalPlayerData.Instance.PlayerGid));
			if (roleMaxPassId == null)
			{
				// An unknown sub-level shows a plain 0 with no difficulty wrapper.
				maxPassId.text = "0";
			}
			else
			{
				// Integer division keeps the part above one million as the chapter prefix, and the
				// modulo keeps the last three digits as the stage; for example 3000012 becomes
				// "3-12 " with a trailing space.
				int prefix = roleMaxPassId.subLevelId / 1000000;
				maxPassId.text =prefix.ToString() + "-";
				if (roleMaxPassId.isElite)
					maxPassId.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), roleMaxPassId.requiredSubLevelID%1000%1000);
				else
					maxPassId.text =  maxPassId.text + (roleMaxPassId.subLevelId % 1000 % 1000).ToString() + " ";
				// The text built so far becomes the argument of one of three pop messages; any
				// difficulty other than easy and common takes the last one.
				if (roleMaxPassId.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
				 	maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000026), maxPassId.text);
				else if (roleMaxPassId.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
					 maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000027), maxPassId.text);
				else
					maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000028), maxPassId.text);
			}
		}
	}
	
	/// <summary>
	/// Same formatting as SetPassInfo, but the star total and highest pass id come from the friend
	/// snapshot.
	/// </summary>
	void SetFriendPassInfo()
	{
		if(totalPassStars)
		{
			totalPassStars.text = friendDetailInfo.iPveTotalStar.ToString();
		}

		if (maxPassId)
		{
			//关卡ID
			FSubLevel roleMaxPassId = FSectionMgr.Instance.GetSublevel(friendDetailInfo.iPvePassID);
			if (roleMaxPassId == null)
			{
				maxPassId.text = "0";
			}
			else
			{
				int prefix = roleMaxPassId.subLevelId / 1000000;
				maxPassId.text =prefix.ToString() + "-";
				if (roleMaxPassId.isElite)
					maxPassId.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), roleMaxPassId.requiredSubLevelID%1000%1000);
				else
					maxPassId.text =  maxPassId.text + (roleMaxPassId.subLevelId % 1000 % 1000).ToString() + " ";
				if (roleMaxPassId.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
				 	maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000026), maxPassId.text);
				else if (roleMaxPassId.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
					 maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000027), maxPassId.text);
				else
					maxPassId.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000028), maxPassId.text);
			}
		}
	}

	/// <summary>
	/// Fills name, icon, platform badge, level, experience bar, battle power and weapon power for
	/// the local player's active role, falling back to zero-like text when the role data is
	/// missing.
	/// </summary>
	void SetRoleBaseInfo()
	{
		if (roleName && FGlobalPlayerData.Instance.AccountInfo != null)
		{
			string sabcName = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
			roleName.text = sabcName;
		}
		if(roleIcon)
		{
			MSDKUserMgr.Instance.GetSelfIcon(ref roleIcon);
		}

		UpdatePlatVipInfo(); 

		int curRoleId = FRoleManager.Instance.GetActiveRoleGID();
		//级
		FTempRoleData curRoleData = FRoleManager.Instance.FindSingleRoleData(curRoleId);
		if (level)
		{
			if (curRoleData != null)
				level.text = curRoleData.level.ToString();
			else
				level.text = "Lv.0";
		}
		if (levelSlider)
		{
			if (curRoleData != null)
			{
				// Progress inside the current level is the experience above the previous level's
				// total, divided by the amount needed to leave it. The role data's own helpers are
				// used here, while the friend path uses this class's copies.
				float curLvExp = curRoleData.curExp - curRoleData.GetLevelTotalExp(curRoleData.level - 1);
				float curLvNeed = curRoleData.GetLeveUpNeedExp(curRoleData.level - 1);
				// The 0.1 margin keeps a zero or negative requirement from being divided by; the
				// bar then reads empty.
				if (curLvNeed - 0.1f > 0)
					levelSlider.value = curLvExp / curLvNeed;
				else
					levelSlider.value = 0;

				int _maxLevel = FGlobalMiscData.MAX_LEVEL;
				// A global config record, when present, overrides the compiled maximum level.
				ResGlobalCfg result = FTableMgr.Instance.globalCfg.FindRecord(50011);
				if (result != null)
				{
					_maxLevel = result.iValue;
				}
				if(maxLvFlag)
					maxLvFlag.SetActive(curRoleData.level >= _maxLevel);

				// The bar is hidden exactly when the max-level flag is showing.
				levelSlider.gameObject.SetActive(!maxLvFlag.activeSelf);
			}
			else
			{
				levelSlider.value = 0;
			}
		}
		//战力
		if (battlePower)
		{
			if (curRoleData != null)
				 battlePower.text = curRoleData.attrCalculator.BattlePower.ToString();
			else
				battlePower.text = "0";
		}
		if (weaponPower)
		{
			// Weapon power is read from the main hand of the main role's play list; the early
			// return below only skips this lookup, as nothing follows it.
			PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
			if (detail == null)
			{
				weaponPower.text = "0";
				return;
			}

			FWeaponProp weapon = StorageModule.Instance.GetWeaponInfo(detail.iMainHandID);
			if (weapon != null)
			{
				weaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(weapon.weaponDetail, true).ToString();
			}
			else
			{
				weaponPower.text = "0";
			}
		}
	}

	/// <summary>
	/// Shows the platform membership sprite and shifts the name label to make room when the badge
	/// is enabled globally, and hides the sprite otherwise. OnFireEvent also calls it alone on
	/// avatar changes.
	/// </summary>
	protected void UpdatePlatVipInfo()
	{
		string curPlatVip = string.Empty;
		PlatformType pt = PlatformType.None;

		bool bshow = FGlobalMiscData.Instance.IsShowPlatVip();

		//平台会员
		if (bshow)
		{
			#region --平台会员图片--
			if (spPlatVip)
			{
				FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out curPlatVip);
				spPlatVip.spriteName = curPlatVip;
				spPlatVip.gameObject.SetActive(true);
			}
			#endregion

			if(roleName)
			{
				// An x of -289 moves the name right of its -330 resting spot to leave space for
				// the badge.
				roleName.transform.localPosition = new Vector3(-289f, 182f, 0f);
			}
		}
		else
		{
			if(roleName)
			{
				roleName.transform.localPosition = new Vector3(-330f, 182f, 0f);
			}
			if(spPlatVip)
			{
				spPlatVip.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Experience needed to leave curLevel, derived from cumulative totals in the upgrade table as
	/// total(curLevel+1) minus total(curLevel); totals of 1000 and 1500 give 500. Levels below 1
	/// return the level-1 total, and a level at or past the table's count returns one billion,
	/// which leaves the bar nearly empty.
	/// </summary>
	int GetLeveUpNeedExp(int curLevel)
	{
		if (curLevel >= FTableMgr.Instance.playerUpgradeTable.Count)
		{
			return 1000000000;
		}

		int needExp = 10000;
		if (curLevel < 1)
		{
			needExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(1).iTotalExp;
		}
		else
		{
			needExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(curLevel).iTotalExp;
			needExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(curLevel + 1).iTotalExp - needExp;
		}

		return needExp;
	}

	/// <summary>
	/// Cumulative experience at a level, or 0 when the level is at or past the table's count or
	/// absent from it.
	/// </summary>
	int GetLevelTotalExp(int level)
	{
		if (level >= FTableMgr.Instance.playerUpgradeTable.Count)
		{
			return 0;
		}

		if (FTableMgr.Instance.playerUpgradeTable.ContainsKey(level))
		{
			return FTableMgr.Instance.playerUpgradeTable.FindRecord(level).iTotalExp;
		}

		return 0;
	}

	/// <summary>
	/// Friend counterpart of SetRoleBaseInfo, reading everything from the snapshot, including the
	/// combat power and main-hand weapon it carries.
	/// </summary>
	void SetFriendRoleBaseInfo()
	{
		if (friendDetailInfo == null)
		{
			FFileLogger.LogError("FRoleDetailView::SetFriendRoleBaseInfo() friendDetailInfo is null");
			return;
		}
		if (roleName)
		{
			roleName.text = FTableMgr.BytesToString(ref friendDetailInfo.stFriendPlayerInfo.szName);
		}
		if (roleIcon)
		{
			MSDKUserMgr.Instance.GetUserIcon(friendDetailInfo.ullRoleID.ToString(), ref roleIcon);
		}
		
		if (level)
		{
			level.text = friendDetailInfo.stFriendRoleInfo.iLevel.ToString();
		}

		if (spPlatVip != null)
		{
			string curPlatVip = string.Empty;
			int pt = friendDetailInfo.stFriendPlayerInfo.bPlatVip;

			// bSuc tells whether a description was found for the friend's platform level; the
			// second argument is passed as 0 for friends.
			bool bSuc = FRoleManager.Instance.GetPlatVipDesc(friendDetailInfo.stFriendPlayerInfo.bPlatVip, 0, out curPlatVip);

			if (FGlobalMiscData.Instance.IsShowPlatVip())
			{
				spPlatVip.spriteName = curPlatVip;
				// On a Weixin login the badge is always shown; on other platforms it is shown only
				// when the lookup succeeded.
				if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
					spPlatVip.gameObject.SetActive(true);
				else
					spPlatVip.gameObject.SetActive(bSuc);

			}
			else
			{
				spPlatVip.gameObject.SetActive(false);
			}
		}

		if (maxLvFlag)
		{
			// Friends are compared only against the compiled maximum level, without the global
			// config override used for the local player.
			maxLvFlag.SetActive(friendDetailInfo.stFriendRoleInfo.iLevel >= FGlobalMiscData.MAX_LEVEL);
		}
		if (levelSlider)
		{
			// Example: level 5 with 1200 experience, and totals of 1000 at level 4 and 1500 at
			// level 5, gives (1200-1000)/(1500-1000) = 0.4.
			float curLvExp = friendDetailInfo.stFriendRoleInfo.iLevelExp - GetLevelTotalExp(friendDetailInfo.stFriendRoleInfo.iLevel - 1);
			float curLvNeed = GetLeveUpNeedExp(friendDetailInfo.stFriendRoleInfo.iLevel - 1);
			if (curLvNeed - 0.1f > 0)
				levelSlider.value = curLvExp / curLvNeed;
			else
				levelSlider.value = 0;
			levelSlider.gameObject.SetActive(friendDetailInfo.stFriendRoleInfo.iLevel < FGlobalMiscData.MAX_LEVEL);
		}

		if (battlePower)
		{
			battlePower.text = friendDetailInfo.stFriendRoleInfo.dwCombatPower.ToString();
		}
		if (weaponPower)
		{
			// The protocol weapon detail is converted before the shared battle power calculation.
			weaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(FWeaponUtil.DetailToTss(friendDetailInfo.stFriendRoleInfo.stMainHand), true).ToString();
		}
	}

	void SetChlgData()
	{
		if (maxChlgScore)
		{
			maxChlgScore.text = FGlobalMiscData.Instance.chlghistoricHighestScore.ToString();
		}
		if (maxChlgLevel)
		{
			int tempMaxLvId = 0;
			// When function 36 is locked or forbidden, the static index of FChallengeManager is
			// used; otherwise the index of FChallengeNewManager is used. Both gain 1 for display,
			// so index 0 shows stage 1.
			if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
			{
				tempMaxLvId = FChallengeManager.historicMaxLevelIdx + 1;
			}
			else if (FChallengeNewManager.Instance != null)
			{
				tempMaxLvId = FChallengeNewManager.Instance.HistoricMaxLevelIdx + 1;
			}

			// The floor of 1 also covers the case where FChallengeNewManager is absent and the
			// value stays 0.
			tempMaxLvId = (tempMaxLvId > 1) ? tempMaxLvId : 1;

			maxChlgLevel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(670), tempMaxLvId.ToString());
		}
	}

	void SetFriendChlgData()
	{
		if (maxChlgScore)
		{
			maxChlgScore.text = friendDetailInfo.iChlgMaxScore.ToString();
		}
		if (maxChlgLevel)
		{
			// The friend's number is shown without the +1 used on the local path and clamped the
			// same way.
			int tempMaxLvId = friendDetailInfo.iChlgMaxNo;
			tempMaxLvId = (tempMaxLvId > 1) ? tempMaxLvId : 1;
			maxChlgLevel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(670), tempMaxLvId.ToString());
		}
	}

	void SetPVPData()
	{
		// Without PVP base data nothing is written, and the labels keep whatever text they held.
		PvpBaseData tmpData = FPVPManger.Instance.ResultMgr.BaseData;
		if(tmpData == null)
		{
			FFileLogger.LogError("FRoleDetailView::SetPVPData() pvpdata is null");
			return;
		}

		if (pvpLevel)
		{
			//取最大值
			int tmpLevel = Mathf.Max(FPVPManger.Instance.ResultMgr.iHisPVPLadderLevel, tmpData.iPVPLadderLevel);
			// The floor of 1 applies to both ladders but not to the military rank below, which
			// only takes the higher of historic and current.
			tmpLevel = Mathf.Max(1, tmpLevel);
			pvpLevel.text = FPVPResultManger.GetLadderString(tmpLevel);
		}
		
		if (freePVPLevel)
		{
			int tmpMoveLevel = Mathf.Max(FPVPManger.Instance.ResultMgr.iHisFreePVPLadderLevel, tmpData.iFreeMoveLadderLevel);
			tmpMoveLevel = Mathf.Max(1, tmpMoveLevel);
		 	freePVPLevel.text = FPVPResultManger.GetLadderString(tmpMoveLevel);
		}
		
		if (pvpJob)
		{
			pvpJob.text = FPVPResultManger.GetRankString(Mathf.Max(FPVPManger.Instance.ResultMgr.iHisMilitaryRankLevel, tmpData.iMilitaryRankLevel));
		}
	}
	
	/// <summary>
	/// Friend values are used as they arrive, with only the floor of 1 applied to the two ladders.
	/// </summary>
	void SetFriendPVPData()
	{
		if (pvpLevel)
		{
			int tmpLevel = Mathf.Max(1, friendDetailInfo.iPvpMaxLadderLv);
			pvpLevel.text = FPVPResultManger.GetLadderString(tmpLevel);
		}
		if (freePVPLevel)
		{
			int tmpMoveLevel = Mathf.Max(1, friendDetailInfo.iFreeMoveMaxLadderLv);
			freePVPLevel.text = FPVPResultManger.GetLadderString(tmpMoveLevel);
		}
		
		if (pvpJob)
		{
			pvpJob.text = FPVPResultManger.GetRankString(friendDetailInfo.iPvpMaxMilitaryLv);
		}
	}
	#endregion

	public void OnBtnOpenPlatVipClicked()
	{
	}
	public void OnBtnRenewalPlatVipClicked()
	{
	}
	
	#region IEventListener
	/// <summary>
	/// Returns true for every key. Avatar changes refresh only the platform badge, hero changes
	/// rerun SetRoleBaseInfo, which always reads the local player, and grade changes redraw the
	/// grade row for the last Show mode.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
			case FEventDefine.AVATAR_CHANGE:
				UpdatePlatVipInfo();
				break;
			case FEventDefine.HERO_CHANGE:
				SetRoleBaseInfo();
				break;
			case FEventDefine.LMGRADECHANGED:
				
				UpdateLMGradeShow(isFriend);
				break;
		}

		return true;
	}
	#endregion

	/// <summary>
	/// Without at least one item 3182 the player gets an OK/NO prompt naming that item, and the
	/// answer goes to OnCheckGoToShop; otherwise the rename panel opens in role mode.
	/// </summary>
	public void ChangeName()
	{
		if(StorageModule.Instance.GetItemCount(3182) <= 0)
		{
			ResItemInfo info = FTableMgr.Instance.itemDescTable.FindRecord(3182);
			if(info != null)
			{
				string str = string.Format(FTableMgr.Instance.GetPopMsgStr(700281), FTableMgr.BytesToString(ref info.szItemName));
				FPopMsgMgr.Instance.Show(str, POPMSG_TYPE.OK_NO, string.Empty, OnCheckGoToShop);
			}
			else
			{
				FDebug.LogError("Item 3182 is null");
			}
		}
		else
		{
			FFrontEndHUD.Instance.changeNamePanel.Show(FUIChangeName.EChangeNameType.ROLE);
		}
	}

	/// <summary>
	/// On confirmation, switches to the shop state on the PropConsum tab, unless the shop system is
	/// disabled, in which case a two-second tip is shown instead.
	/// </summary>
	private void OnCheckGoToShop (bool isTrue)
	{
		if (isTrue)
		{
			if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2.0f);
				return;
			}
			FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
		}
	}
}
