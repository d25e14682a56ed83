/*
 * Drives the team screen, where the player picks a member slot (main character, lansquenet or
 * vehicle) and opens its weapon, upgrade, swap and unlock flows. The selected slot is held in
 * mCurSelectMemberSlot, and each refresh (updateinfo, RefreshCurWeapon, UpdatePlayerPoster) pushes
 * that slot's type and GID into the weapon group, the info group and the poster or 3D character.
 * Dispatcher events stay attached from Awake until OnDestroy, while the two network response
 * handlers are registered only between OnEnable and OnDisable. Button handlers branch on the slot
 * type and move the front end with FFEStateManager.ReplaceState. The refresh methods read the
 * selected slot without a null test, so Show or SelectSlotBySlot must run before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// Implements IEventListener so the root dispatcher can call OnFireEvent and GetListenerPriority
/// for the keys registered in AttachEvent.
/// </summary>
public class FUITeamInfoPanel : MonoBehaviour, IEventListener
{
	public FUITeamWeaponGroup UIWeaponGroup;
	public FUITeamInfoGroup UITeamInfoGroup;
#pragma warning disable 0414
	/// <summary>
	/// Bottom slot list. Show reads ItemList by index, so it must hold at least ResetIndex + 1
	/// entries, or at least one entry when Show falls back to index 0.
	/// </summary>
	public FUITeamBottomSelect UITeamBottomSelect;
#pragma warning restore 0414
	public UIButton lockBtn;
	public UITexture UIPlayerPoster;

	public GameObject btnRoleDetail;
	[HideInInspector]
	public FUITeamBottomSlot mCurSelectMemberSlot;
	[HideInInspector]
	public bool isPop = false;
	[HideInInspector]
	public int ResetIndex;

	/// <summary>
	/// Registers the panel with the HUD and hooks the role detail button. It attaches dispatcher
	/// events and builds the slot list, then deactivates the object. Events attached here, rather
	/// than in OnEnable, keep reaching the panel while it is hidden.
	/// </summary>
	void Awake()
	{
		FFrontEndHUD hud = FFrontEndHUD.Instance;
		if (hud)
		{
			hud.teamPanel = this;
		}

		if (btnRoleDetail)
		{
			// Assigning onClick replaces any handler already on this NGUI listener instead of
			// adding to it.
			UIEventListener.Get(btnRoleDetail).onClick = OnRoleDetail;
		}

		AttachEvent();
		
		UpdateTeamSlotInfo();

		// Nothing here selects a slot, so the refresh methods must wait until Show has run.
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Points the shared top-left bar's back action at OnBackToLastMenu and sets its caption from
    /// pop-message entry 467. It then registers the network handlers, so responses are handled only
    /// while the panel is enabled.
    /// </summary>
    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(467), null);
        }
        
        RegisterMsgHandlers();
    }

	void OnDisable()
	{
		UnRegisterMsgHandlers();
	}

	/// <summary>
	/// Unloads the poster texture and then nulls the widget's reference so the widget does not
	/// point at an unloaded asset. It then detaches every dispatcher key and clears the HUD's
	/// back-reference only if it still exists.
	/// </summary>
	void OnDestroy()
	{
        if(UIPlayerPoster!=null)
        {
            Resources.UnloadAsset(UIPlayerPoster.mainTexture);
            UIPlayerPoster.mainTexture = null;
        }
       
        mCurSelectMemberSlot = null;	        

		DetachEvent();

		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.teamPanel = null;
		}
	}

	#region event
	/// <summary>
	/// Three keys go through AttachListenerNext and two through AttachListenerNow. DetachEvent
	/// removes the same five keys, so a new key needs an entry in both methods.
	/// </summary>
	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEK_CLICK_END);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEK_SHOW_CHANGE_BODY);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEK_CLOSE_LANSQUENET_UPGRADE);

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEK_WEAPON_UPGRADE_START);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEK_CHANGE_NOW_MEMBER);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEK_CLICK_END);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEK_SHOW_CHANGE_BODY);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEK_CLOSE_LANSQUENET_UPGRADE);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEK_WEAPON_UPGRADE_START);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEK_CHANGE_NOW_MEMBER);
	}

	/// <summary>
	/// Handles dispatcher keys one branch at a time. Every path ends by returning false, whichever
	/// key arrived.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		// A finished click refreshes only while the panel is active. Show(false) keeps the current
		// selection unless no slot has been chosen yet.
		if (key == FEventDefine.FEK_CLICK_END)
		{
			if (!gameObject.activeSelf)
			{
				return false;
			}

			Show(false);
		}
        else if (key == FEventDefine.FEK_LOGIN_RESULT_RESPONSE)
        {
            if (UITeamInfoGroup && UITeamInfoGroup.UIMainPlayerInfo)
            {
                UITeamInfoGroup.UIMainPlayerInfo.SetPlatVip(FGlobalPlayerData.Instance.PlatformLevel,
                    FGlobalPlayerData.Instance.GameCenterLogin);
            }
        }
		else if (key == FEventDefine.FEK_SHOW_CHANGE_BODY)
		{
			// While active, shows the equipped avatar in the 3D view. If no skin is equipped, it
			// shows DEFAULT_AVATAR_ID instead.
			if (gameObject.activeSelf)
			{
                
                SkinOne body = StorageModule.Instance.GetEquipAvatarInfo();
                if (body != null)
                {
                    FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, body.iAvatarID);
                }
                else
                {
                    FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, FGlobalPlayerData.DEFAULT_AVATAR_ID);
                }
			}
		}
        else if (key == FEventDefine.FEK_CLOSE_LANSQUENET_UPGRADE)
        {
            // Runs even while the panel is hidden, so the grade badge is current the next time the
            // panel opens.
            UpdateLMGradeShow();
        }
		else if (key == FEventDefine.FEK_CHANGE_NOW_MEMBER)
		{
			if (UITeamBottomSelect)
			{
				// Reloads the bottom list without touching mCurSelectMemberSlot.
				UITeamBottomSelect.UpdateList();
			}
		}

		return false;
	}


    /// <summary>
    /// Returns the same priority, 0, for every key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
	#endregion

    /// <summary>
    /// Opens the achievement state with show type 0 for the player's own data. It does nothing when
    /// the achievement feature is disabled, when the HUD has no stage curtain or when it has no
    /// achievement panel.
    /// </summary>
    public void MyAchieveOnClick()
    {
        if (FAchievementMgr.Instance.IsFuncDisable())
        {
            return;
        }
        if (FFrontEndHUD.Instance.uiStageCurtain != null && FFrontEndHUD.Instance.achievementPanel)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 0;
            FFrontEndHUD.Instance.achievementPanel.isFriend = false;
            FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState));
        }
    }

    /// <summary>
    /// Same route as MyAchieveOnClick but with show type 2. Awake wires it to btnRoleDetail.
    /// </summary>
    public void OnRoleDetail(GameObject btn)
    {
        if (FAchievementMgr.Instance.IsFuncDisable())
        {
            return;
        }
        if (FFrontEndHUD.Instance.uiStageCurtain != null && FFrontEndHUD.Instance.achievementPanel)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 2;
            FFrontEndHUD.Instance.achievementPanel.isFriend = false;
            FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState));
        }
    }

	/// <summary>
	/// Full refresh of the selected slot, run in this order: weapons and weapon power, then team
	/// info, then the poster or character. It requires mCurSelectMemberSlot to be set.
	/// </summary>
	public void updateinfo()
	{
		RefreshCurWeapon();
		
		if (UITeamInfoGroup)
		{
			UITeamInfoGroup.ShowTeamGroupInfo(mCurSelectMemberSlot.SlotType, mCurSelectMemberSlot.TeammateGID);
		}

		UpdatePlayerPoster();
	}

    /// <summary>
    /// Pushes the slot's type and GID to the weapon group and the weapon power display. The swap
    /// response calls it alone because only weapons changed.
    /// </summary>
    void RefreshCurWeapon()
    {
        if (UIWeaponGroup)
        {
            UIWeaponGroup.ShowWeaponGroupInfo(mCurSelectMemberSlot.SlotType, mCurSelectMemberSlot.TeammateGID);
        }

        if (UITeamInfoGroup)
        {
            UITeamInfoGroup.RefreshWeaponPower(mCurSelectMemberSlot.SlotType, mCurSelectMemberSlot.TeammateGID);
        }
    }
	/// <summary>
	/// Rebuilds and reloads the slot list, then settles the selection. It then refreshes everything
	/// and the league grade badge. It does not activate the panel.
	/// </summary>
	public void Show(bool isReset)
	{
		UpdateTeamSlotInfo();
		
		if (UITeamBottomSelect)
		{
			UITeamBottomSelect.UpdateList();		
			
			// Either a reset was asked for or nothing is selected yet, so the selection is rebuilt
			// from ResetIndex and taken from ItemList.
			if (isReset || mCurSelectMemberSlot == null)
			{
				if (ResetIndex >= 0 && ResetIndex < 5)
				{
					UITeamBottomSelect.SelectIndex(ResetIndex);
					mCurSelectMemberSlot = UITeamBottomSelect.ItemList[ResetIndex];
				}
				else
				{
					UITeamBottomSelect.SelectIndex(0);
                    mCurSelectMemberSlot = UITeamBottomSelect.ItemList[0];
				}
			}
			else
			{				
                // The held slot object is not fetched again from ItemList. Only the highlight
                // moves to its TeamIndex, so the object chosen before UpdateList stays the one the
                // refreshes read.
                UITeamBottomSelect.SelectIndex(mCurSelectMemberSlot.TeamIndex);
			}
		}

		updateinfo();

        UpdateLMGradeShow();

        // Requests the grade config only while history data is not loaded yet and the login is not
        // a guest login.
        if (!FCompetitionMgr.Instance.isGetLMHistoryData && !FGlobalMiscData.Instance.IsGuestLogin)
        {
            FCompetitionMgr.Instance.HandleLMGradeCfgReq();
        }
	}

    public GameObject lmGradeObj;
    public UITexture lmGradeIcon;
    public UILabel LmGradeNameLabel;
    /// <summary>
    /// Hides the badge first so that every early return leaves it hidden. It uses the current grade
    /// for the active league ID and falls back to the history record. For example, a current grade
    /// of 0 and a history grade of 4 show rank 4's name and icon; if both are 0 or less, the badge
    /// stays hidden.
    /// </summary>
    public void UpdateLMGradeShow()
    {
        if (lmGradeObj)
        {
            lmGradeObj.SetActive(false);
        }

        if (!FGlobalMiscData.Instance.isLmGradeShow)
        {
            return;
        }

        int gradeInfo = FCompetitionMgr.Instance.GetCurGrade(FCompetitionMgr.Instance.GetLMID());
        if (gradeInfo <= 0)
        {
            gradeInfo = FCompetitionMgr.Instance.GetHistoryRecordGrade(FCompetitionMgr.Instance.GetLMID());
            if (gradeInfo <= 0)
            {
                return;
            }
        }        

        if (LmGradeNameLabel != null)
        {
            LmGradeNameLabel.text = getRankName(gradeInfo);
        }        

        if (lmGradeIcon != null)
        {
            FUICommon.SetItemIconByPath(lmGradeIcon, FCompetitionMgr.Instance.DefaultIconPath(getRankIconName(gradeInfo)));
        }

        if (lmGradeObj)
        {
            lmGradeObj.SetActive(true);
        }
    }

    /// <summary>
    /// Looks up the rank's icon name in the league level table. A rank with no record yields an
    /// empty string, which is still passed to DefaultIconPath.
    /// </summary>
    private string getRankIconName(int rank)
    { 
        tdrStruct.ResLmLevelConfig cfg = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (cfg != null)
        {
            return FTableMgr.BytesToString(ref cfg.szGradeIcon);
        }
        return string.Empty;
    }

    /// <summary>
    /// Same lookup as getRankIconName, returning the display name. An empty string leaves the label
    /// blank.
    /// </summary>
    private string getRankName(int rank)
    { 
        tdrStruct.ResLmLevelConfig cfg = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (cfg != null)
        {
            return FTableMgr.BytesToString(ref cfg.szName);
        }
        return string.Empty;
    }

	/// <summary>
	/// Removes the 3D character, if the HUD has a controller, and then deactivates the panel.
	/// </summary>
	public void Hide()
	{
		if (FFrontEndHUD.Instance.uiShowCharacterCtrl)
		{
			FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
		}

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds the slot list. Show and the unlock response both call it before refreshing the
	/// selection.
	/// </summary>
	public void UpdateTeamSlotInfo()
	{
		if (UITeamBottomSelect)
		{
			UITeamBottomSelect.ResetSlotList();
		}
	}

		
	/// <summary>
	/// The field is assigned before updateinfo because updateinfo reads it. The slot's upgrade hint
	/// is hidden once the slot has been viewed.
	/// </summary>
	public void SelectSlotBySlot(FUITeamBottomSlot slot)
	{
		mCurSelectMemberSlot = slot;
        updateinfo();

        if (mCurSelectMemberSlot && mCurSelectMemberSlot.UpgradeHotPoint)
        {
            mCurSelectMemberSlot.UpgradeHotPoint.gameObject.SetActive(false);
        }
	}

	#region Btn Click Msg Func
	/// <summary>
	/// Opens the upgrade state that matches the slot type. Main and lansquenet slots first store
	/// their GID in NowShowGid for the target state, while the vehicle slot goes straight to its
	/// state.
	/// </summary>
	public void OnSelectMemberUpgrade()
	{
		if (mCurSelectMemberSlot == null)
		{
			FDebug.LogError("FUITeamInfoPanel OnSelectMemberUpgrade mCurSelectMemberSlot is null.");
			return;
		}
		FDebug.Log("FUITeamInfoPanel OnSelectMemberUpgrade.");

		if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
		{
			FUIActorUtil.Instance.NowShowGid = mCurSelectMemberSlot.TeammateGID;
			FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
            // Fired after the state swap and only for the main character.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FEK_ENTER_UPGRADE_FEATURE, null);
		}
		else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
		{
			FUIActorUtil.Instance.NowShowGid = mCurSelectMemberSlot.TeammateGID;
			FDebug.Log("FUITeamInfoPanel Upgrade Member is 雇佣兵..");
			FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetUpgradeState));
		}
		else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE)
		{
			FDebug.Log("FUITeamInfoPanel Upgrade Member is 载具..");
			FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleUpgradeState));
		}
		else
		{
			FDebug.LogError("FUITeamInfoPanel OnSelectMemberUpgrade Slot Type is Error.");
		}
	}
	#endregion

    #region Change Member
    /// <summary>
    /// Entry point for a leader change; it runs the same flow as OnChangeSelectMember().
    /// </summary>
    public void OnChanageNowMember()//leader change
    {
        OnChangeSelectMember();
    }
	/// <summary>
	/// Opens the replace flow only for lansquenet slots; other slot types are ignored.
	/// gIsUseNewStorageSelect chooses the older storage state or the newer select pane.
	/// </summary>
	public void OnChangeSelectMember()
	{
		if (mCurSelectMemberSlot == null)
		{
			return;
		}

		if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
		{
            // The play index is 0-based while TeamIndex starts at 1 for lansquenets, so TeamIndex
            // 2 becomes index 1.
            FLansquenetManager.Instance.nowEnterPlayIndex = mCurSelectMemberSlot.TeamIndex - 1;
            if (!FGlobalMiscData.gIsUseNewStorageSelect)
            {
                StorageStatePare param = new StorageStatePare();
                param.SetStorageStatePare(STORAGE_STATE.STATE_LANSQUENET, 0, SelectMode.SelectModeMajor);
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
            }
            else
            {
                // Counts lansquenets that could replace the current one: owned, with details
                // loaded and not equipped. For example, with 3 owned, 1 lacking details and 1
                // equipped, lanNum is 1 and the select pane opens.
                List<int> lansqueneList = StorageModule.Instance.GetOwnLansquenetList();
                int lanNum = 0;
                if (lansqueneList != null)
                {
                    FLansquenetProp prop = null;
                    for (int i = 0; i < lansqueneList.Count; i++)
                    {
                        prop = StorageModule.Instance.GetLansqueneInfo(lansqueneList[i]);
                        if (prop == null)
                        {
                            continue;
                        }

                        if (prop.lansquenetDetail == null)
                        {
                            continue;
                        }

                        if (StorageModule.Instance.IsEquipLanquenet(lansqueneList[i]))
                        {
                            continue;
                        }
                        lanNum = lanNum + 1;
                    }
                }

                // With no candidate, the player sees a tip inside fight preparation; elsewhere the
                // material guide for lansquenets is raised. Neither case opens the select pane.
                if (lanNum <= 0)
                {
                    if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(-50003), 2);
                    }
                    else
                    {
                        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FEK_MATERIALGUIDE_SELECTED, new FMaterialGuideInfo(tdrStruct.MATERIALGUIDE_TYPE.MATERIALGUIDE_LANSQUENET, 0, 0));
                    }
                    return;
                }
                FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Lanquenet_Replace, mCurSelectMemberSlot.TeammateGID, SelectMode.SelectModeMajor);//teammate is lanuqent gid
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
            }
		}
	}

    /// <summary>
    /// Click overload: it acts only when the clicked object is the selected slot's own GameObject.
    /// It reads mCurSelectMemberSlot before any null test, so a slot must be selected. Unlike the
    /// other overload, it opens the new select pane without counting candidates, and main and
    /// vehicle slots only log.
    /// </summary>
    public void OnChangeSelectMember(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (mCurSelectMemberSlot.gameObject != go)
        {
            return;
        }
        FDebug.Log("FUITeamInfoPanel OnChangeSelectMember.");

        if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
        {
            FDebug.Log("FUITeamInfoPanel Change Member is 主角色..");
        }
        else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
        {
            FLansquenetManager.Instance.nowEnterPlayIndex = mCurSelectMemberSlot.TeamIndex - 1;
            if (!FGlobalMiscData.gIsUseNewStorageSelect)
            {
                StorageStatePare param = new StorageStatePare();
                param.SetStorageStatePare(STORAGE_STATE.STATE_LANSQUENET, 0, SelectMode.SelectModeMajor);
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
            }
            else
            {
                FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Lanquenet_Replace, mCurSelectMemberSlot.TeammateGID, SelectMode.SelectModeMajor);//teammate is lanuqent gid
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
            }
        }
        else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE)
        {
            FDebug.Log("FUITeamInfoPanel Change Member is 载具..");
        }
        else
        {
            FDebug.LogError("FUITeamInfoPanel OnChangeSelectMember Slot Type is Error.");
        }
    }
	#endregion

	#region player upgrade Func
	/// <summary>
	/// Main slot: if the main-hand weapon has no detail record, it falls back to weapon selection;
	/// otherwise it opens the pre-upgrade state targeting that weapon's ID.
	/// </summary>
	public void OnUIMainWeaponUpgrade()
	{
		if (mCurSelectMemberSlot == null)
		{
			FDebug.LogError("UITeamInfoPanel OnUIMainWeaponUpgrade CurSelectMemberSlot is null.");
			return;
		}
		FDebug.Log("FUITeamInfoPanel OnUIMainWeaponUpgrade.");

		if (FFrontEndHUD.Instance)
		{
			if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
			{
				PlayListDetail currPlayerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mCurSelectMemberSlot.TeammateGID);
                FFileLogger.Log("[OnUIMainWeaponUpgrade]::TeammateGID = " + mCurSelectMemberSlot.TeammateGID);
				if (currPlayerWeaponInfo != null)
				{
                    FFileLogger.Log("[FUITeamInfoPanel]::OnUIMainWeaponUpgrade iMainHandID = " + currPlayerWeaponInfo.iMainHandID);
					WeaponDetail_TssSdt currWeapon = FWeaponUtil.Instance.GetWeaponDetail(currPlayerWeaponInfo.iMainHandID);

					if (currWeapon == null)
					{
						FFileLogger.Log("[FUITeamInfoPanel]::OnUIMainWeaponUpgrade detail is null");
						OnUIMainWeponSelect();
					}
					else
					{
                        FFileLogger.Log("[FUITeamInfoPanel]::OnUIMainWeaponUpgrade GID = " + currWeapon.iId + " resid = " + currWeapon.iResId + 
                            " quality" + currWeapon.bQuality + " qualityLimit = " + currWeapon.bQualityLimit);
						FFEWeaponUpPreState.targetWeaponGID = currWeapon.iId;
                        FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
						FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
					}
				}

                // The tutorial step fires for every main-slot click, including when no weapon info
                // was found.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FEK_FTUE_STEP_START, FTutorialWeaponUpgrade.WeaponOp.TWOP_OpenWeaponPanel);
			}
			else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
			{
				// Lansquenets are checked by raw main-hand ID rather than by a detail lookup. An
				// ID of 0 or less means nothing is equipped, so the flow switches to selection.
				PlayListDetail currLansquenetsInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mCurSelectMemberSlot.TeammateGID);
				if (currLansquenetsInfo != null)
				{
                    if (currLansquenetsInfo.iMainHandID <= 0)
                    {
                        OnUIMainWeponSelect();
                        return;
                    }
                    FFEWeaponUpPreState.targetWeaponGID = currLansquenetsInfo.iMainHandID;
                    if (!FGlobalMiscData.gIsUseNewStorageSelect)
                    {
                        FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
                        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
                    }
                    else
                    {
                        FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
                        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
                    }
				}
			}
			else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE)
			{
                // Vehicles go straight to their own weapon upgrade state with no weapon lookup.
                FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleWeaponUpState));
			}
			else
			{
				FDebug.LogWarning("ITeamInfoPanel OnUIMainWeaponUpgrade CurSelectMemberSlot type not is mainplayer.");
			}
		}
	}

	/// <summary>
	/// Opens main-hand (SelectModeMajor) weapon selection. It is gated by the main-select access
	/// state and tip 400014.
	/// </summary>
	public void OnUIMainWeponSelect()
	{
		if (mCurSelectMemberSlot == null)
		{
			FDebug.LogError("UITeamInfoPanel OnUIMainWeponSelect CurSelectMemberSlot is null.");
			return;
		}
		FDebug.Log("FUITeamInfoPanel OnUIMainWeponSelect.");

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect)
            == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400014), 2);
            return;
        }

		StorageStatePare param = new StorageStatePare();

		// The main slot targets GetMainRoleGID rather than the slot's TeammateGID, while the
		// lansquenet branch below uses TeammateGID. Vehicles only log a warning.
		if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
		{
            if (!FGlobalMiscData.gIsUseNewStorageSelect)
            {
                param.SetStorageStatePare(STORAGE_STATE.STATE_WEAPON_COMPARE, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeMajor);

                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
            }
            else
            {
                FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_Replace, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeMajor);//teammate is lanuqent gid
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
            }
		}
		else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
		{
            if (!FGlobalMiscData.gIsUseNewStorageSelect)
            {
                param.SetStorageStatePare(STORAGE_STATE.STATE_WEAPON_COMPARE, mCurSelectMemberSlot.TeammateGID, SelectMode.SelectModeMajor);

                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);

            }
            else
            {
                FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_Replace, mCurSelectMemberSlot.TeammateGID, SelectMode.SelectModeMajor);//teammate is lanuqent gid
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
            }
			
		}

		else
		{
			
			FDebug.LogWarning("ITeamInfoPanel OnUIMainWeponSelect CurSelectMemberSlot type is error.");
		}
	}

	/// <summary>
	/// Only the main character has an off-hand. An empty or unknown off-hand opens off-hand
	/// selection, and a known one opens the pre-upgrade state for it.
	/// </summary>
	public void OnUISubWeaponUpgrade()
	{
		if (mCurSelectMemberSlot == null)
		{
			FDebug.LogError("UITeamInfoPanel OnUISubWeaponUpgrade CurSelectMemberSlot is null.");
			return;
		}
		FDebug.Log("FUITeamInfoPanel OnUISubWeaponUpgrade.");

		if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
		{
			PlayListDetail currPlayerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
			if (currPlayerWeaponInfo != null)
			{
				WeaponDetail_TssSdt currWeapon = FWeaponUtil.Instance.GetWeaponDetail(currPlayerWeaponInfo.iOffHandID);
				if (currWeapon == null)
				{
					OnUISubWeaponSelect();
				}
				else
				{
					FFEWeaponUpPreState.targetWeaponGID = currWeapon.iId;
                    FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
					FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
				}
			}
		}
		else
		{
			FDebug.LogWarning("ITeamInfoPanel OnUISubWeaponUpgrade CurSelectMemberSlot type not is mainplayer.");
		}
	}
    /// <summary>
    /// Off-hand counterpart of OnUIMainWeponSelect. It uses SelectModeVice and gating tip 400015
    /// and fires the weapon-select tutorial step after the state swap.
    /// </summary>
    public void OnUISubWeaponSelect()
    {
        if (mCurSelectMemberSlot == null)
        {
            FDebug.LogError("UITeamInfoPanel OnUISubWeaponSelect CurSelectMemberSlot is null.");
            return;
        }
        FDebug.Log("FUITeamInfoPanel OnUISubWeaponSelect.");

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect)
            == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400015), 2);
            return;
        }

        StorageStatePare param = new StorageStatePare();

        if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
        {
            if (!FGlobalMiscData.gIsUseNewStorageSelect)
            {
                param.SetStorageStatePare(STORAGE_STATE.STATE_WEAPON_COMPARE, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeVice);

                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
            }
            else
            {
                FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_Replace, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeVice);//teammate is lanuqent gid
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FEK_FTUE_WEAPON_SELECT_STEP, FTutorialWeaponSelect.WeaponOp.TWOP_OpenWeaponStorage);
        }
        else
        {

            FDebug.LogWarning("ITeamInfoPanel OnUISubWeaponSelect CurSelectMemberSlot type not is mainplayer.");
        }
    }
	#endregion

	#region On Btn Cicked Back
    /// <summary>
    /// Notifies the tutorial of the return click before leaving, then pops back to the previous
    /// front-end state.
    /// </summary>
    void OnBackToLastMenu()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FEK_TEAM_BACK, TutorialClick.BUTTON_TEAM_RETURN);

        FFEStateManager.Instance.ExitState();
    }
	#endregion

	/// <summary>
	/// exchange the main hand weapon and off hand weapon
	/// </summary>
	public void ExChangeClick()
	{
        // Shares the main-hand access gate and tip 400014 with OnUIMainWeponSelect.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect)
            == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400014), 2);
            return;
        }

		// Both hands must hold a weapon before swapping, otherwise message 50021 is shown and
		// nothing is sent.
		if (!CheckMainPlayerWeaponEquipState())
		{
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(50021), POPMSG_TYPE.OK);
            return;
		}

		// The request carries no fields. The result arrives in HandleSMainHandCHangeRsp, which
		// only runs while the panel is enabled.
		CSChangeMainhandAndOffhandReq req = new CSChangeMainhandAndOffhandReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsChangeMainhandAndOffhandReq, req);
	}

    /// <summary>
    /// Ignores any message ID but the swap response. On success, it reloads the stored play lists
    /// and refreshes the weapon widgets and poster without rebuilding the slots. On failure, it
    /// shows a tip only when the error number has a pop-message type, and it logs in every failure
    /// case. It returns false every time.
    /// </summary>
    bool HandleSMainHandCHangeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)MsgID.MsgIDCsChangeMainhandAndOffhandRsp)
        {
            CSChangeMainhandAndOffhandRsp pkgBody = pkg.stChangeMainhandAndOffhandRsp;
            if (pkgBody != null)
            {
                if (pkgBody.iEno == (int)ProtocolErrorNumber.PROTOCOL_ERROR_SUCCESS)
                {
                    StorageModule.Instance.RefrehsPlayerWeaponTaken(pkgBody.iPlayListCount, pkgBody.astPlayList);
                    RefreshCurWeapon();
                    UpdatePlayerPoster();

                }
                else
                {
                    if (FTableMgr.Instance.GetPopMsgType(pkgBody.iEno) != 0)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkgBody.iEno), 2);
                    }                    

                    FDebug.LogError("HandleSMainHandCHangeRsp Failed, ErrorNumber=" + pkgBody.iEno);
                }
            }
            else
            {
                FDebug.LogError(MsgID.MsgIDCsChangeMainhandAndOffhandRsp.ToString() + " 's pkg is not an valid CSChangeMainhandAndOffhandRsp");
            }
        }
        return false;
    }

    /// <summary>
    /// Unlock request for the selected lansquenet slot, whose TeamIndex picks the config record.
    /// Index 2 is refused only when both VIP level and character level are below the config. For
    /// example, VIP 0 under a required 3 but level 30 over a required 20 still passes. Indexes
    /// other than 2 and 3 keep the flag true and send directly.
    /// </summary>
    public void ReqDeLockLansquenent()
    {
        int lansIndex = mCurSelectMemberSlot.TeamIndex;

        tdrStruct.ResLansquenetLatticeUnlock CurLanslotConfig = FTableMgr.Instance.lansUnLockCfg.FindRecord(lansIndex);
        bool Vip_lvl_satisy = true;
        if (lansIndex == 2)
        {
            if (FGlobalPlayerData.Instance.VipLevel < CurLanslotConfig.iUnlockVipLevel &&
                            StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail.iLevel < CurLanslotConfig.iUnlockLevel)
            {
                Vip_lvl_satisy = false;
            }
        }
        else if (lansIndex == 3)
        {
            // Index 3 starts refused and needs slot 2 already unlocked. It then passes on the
            // required VIP level or on owning at least one of item 3185.
            Vip_lvl_satisy = false;

            if (!StorageModule.Instance.IsUnlockLansquenetSlot(2))
            {
                string prompt_text = FTableMgr.Instance.GetPopMsgStr(50013);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, prompt_text, 2);
                return;
            }
            if (FGlobalPlayerData.Instance.VipLevel >= CurLanslotConfig.iUnlockVipLevel)
            {
                Vip_lvl_satisy = true;
            }
            else if (StorageModule.Instance.GetItemCount(3185) > 0)
            {

                Vip_lvl_satisy = true;
            }
        }

        if (Vip_lvl_satisy)
        {
            if (lansIndex == 3 && !StorageModule.Instance.IsUnlockLansquenetSlot(2))
            {
                string prompt_text = FTableMgr.Instance.GetPopMsgStr(50013);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, prompt_text, 2);
                return;
            }
            CSLansquenetLatticeUnlockReq lansUnlockReq = new CSLansquenetLatticeUnlockReq();
            // The slot index travels in iReserve.
            lansUnlockReq.iReserve = lansIndex;

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsLansquenetLatticeUnlockReq, lansUnlockReq);
        }
        else
        {
            // Index 2 shows a tip formatted with the required level and VIP level. Index 3 opens a
            // two-button dialog whose answer goes to GotoDelockLansqSlotConsum.
            if (lansIndex == 2)
            {
                string prompt_str = FTableMgr.Instance.GetPopMsgStr(50012);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(prompt_str, CurLanslotConfig.iUnlockLevel, CurLanslotConfig.iUnlockVipLevel), 2);
            }
            else if (lansIndex == 3)
            {
                string prompt_stringf = FTableMgr.Instance.GetPopMsgStr(50010);
                FPopMsgMgr.Instance.Show(string.Format(prompt_stringf, CurLanslotConfig.iUnlockLevel),
                    POPMSG_TYPE.OK_NO_CLOSE, null, GotoDelockLansqSlotConsum, FTableMgr.Instance.GetPopMsgStr(700576),
                    FTableMgr.Instance.GetPopMsgStr(700575));
            }
        }
    }

    /// <summary>
    /// On a successful unlock, it rebuilds the slot list and refreshes the selected slot so the new
    /// slot shows at once. Failures show a tip only when the error has a pop-message type, and they
    /// are always logged.
    /// </summary>
    bool HandleUnLockLansquent(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)MsgID.MsgIDCsLansquenetLatticeUnlockRsp)
        {
            CSLansquenetLatticeUnlockRsp pkgBody = pkg.stLansquenetLatticeUnlockRsp;
            if (pkgBody != null)
            {
                if (pkgBody.iEno != (int)ProtocolErrorNumber.PROTOCOL_ERROR_SUCCESS)
                {
                    if (FTableMgr.Instance.GetPopMsgType(pkgBody.iEno) != 0)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkgBody.iEno), 2);
                    }
                   
                    FDebug.LogError("HandleUnLockLansquenet Error " + pkgBody.iEno);
                }
                else
                {
                    UpdateTeamSlotInfo();
                    updateinfo();
                }
            }
        }
        return false;
    }
    #region Reg Msg Handler
    /// <summary>
    /// Registers the same delegates that UnRegisterMsgHandlers removes, so the two methods must
    /// stay paired.
    /// </summary>
    void RegisterMsgHandlers()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCsChangeMainhandAndOffhandRsp, HandleSMainHandCHangeRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCsLansquenetLatticeUnlockRsp, HandleUnLockLansquent);
    }

    void UnRegisterMsgHandlers()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCsChangeMainhandAndOffhandRsp, HandleSMainHandCHangeRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCsLansquenetLatticeUnlockRsp, HandleUnLockLansquent);
    }
    #endregion
    #region Tool Function
    /// <summary>
    /// Does nothing if no poster widget is assigned; in that case the 3D character is not touched
    /// either. It hides the poster and 3D character first, then shows the one the slot type needs.
    /// </summary>
    void UpdatePlayerPoster()
    {
        if (UIPlayerPoster)
        {
            UIPlayerPoster.gameObject.SetActive(false);
            if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
            }
            // The main character is shown as a 3D model (the equipped skin, or the default avatar)
            // and the 2D poster stays hidden.
            if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
            {
                if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
                {
                    SkinOne body = StorageModule.Instance.GetEquipAvatarInfo();
                    if (body != null)
                    {
                        FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, body.iAvatarID);
                    }
                    else
                    {
                        FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, FGlobalPlayerData.DEFAULT_AVATAR_ID);
                    }
                }
            }
            else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
            {
                UIPlayerPoster.gameObject.SetActive(true);
                // A lansquenet gets a 2D poster from its resource ID and may trigger the one-time
                // active skill tutorial. When no data is found, icon 0 is used.
                FTempLansquenetData temp = FLansquenetManager.Instance.FindLansquenetData(mCurSelectMemberSlot.TeammateGID, 0);
                if (temp != null)
                {
                    FUICommon.SetMainRoleIcon(temp.resId, UIPlayerPoster);
                    GetZhuDongSkillLansTutorial(temp.resId, temp.quality);
                }
                else
                {
                    FUICommon.SetMainRoleIcon(0, UIPlayerPoster);
                }
            }
            else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
            {   
                UIPlayerPoster.gameObject.SetActive(true);                
                FUICommon.SetMainRoleIcon(0, UIPlayerPoster);
            }
            else if (mCurSelectMemberSlot.SlotType == FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE
                     && FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= FGlobalMiscData.Instance.vehicleUnlockLevel)
            {
                UIPlayerPoster.gameObject.SetActive(true);
                FUICommon.SetVehicleIcon(0, UIPlayerPoster);
            }
        }
    }
    #endregion

    #region Lansquenet active skill tutorial
    /// <summary>
    /// Shows the active skill tutorial once for a lansquenet with an active skill
    /// </summary>
    /// <param name="resId"> 雇佣兵资源表id</param>
    /// <param name="quality">雇佣兵等级</param>
    private void GetZhuDongSkillLansTutorial(int resId, int quality)
    {
        // Any exception, such as a failed table lookup or a stored flag that is not a bool, is
        // logged here instead of breaking the poster refresh.
        try
        {
            if (IsZhuDongSkillLans(resId, quality))
            {
                //get local data
                bool lansTutorialIsShowed = (bool)FGlobalMiscData.Instance.GetUserSvrData(((int)TutorialPerfs.TP_LansSkillTuorial).ToString(), false);
                FFileLogger.Log("FUITeamInfoPanel::GetZhuDongSkillLansTutorial() get IsGetZhuDongSkillLansTutorialShowed :" + lansTutorialIsShowed);
                if (!lansTutorialIsShowed)
                {
                    // The shown flag is saved before the tutorial opens, so the tutorial is not
                    // offered again even if loading the prefab fails.
                    FGlobalMiscData.Instance.SetUserSvrDataDic(((int)TutorialPerfs.TP_LansSkillTuorial).ToString(), true);
                    FFileLogger.Log("FUITeamInfoPanel::GetZhuDongSkillLansTutorial() set IsGetZhuDongSkillLansTutorialShowed true");
                    this.ShowLansSkillTutorial();
                }
            }
        }
        catch (System.Exception ex)
        {
            FFileLogger.LogError("FUITeamInfoPanel::GetZhuDongSkillLansTutorial() error:" + ex.ToString());
        }
    }

    /// <summary>
    /// 是否是主动skill雇佣兵
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    private bool IsZhuDongSkillLans(int resId, int quality)
    {
        // Quality is 1-based: quality 3 reads astParallels[2], and a length below the quality
        // returns false. It returns true at the first attribute whose trigger is the active skill
        // cast and skips IDs with no attribute record. A quality of 0 or a missing config throws,
        // and the caller's try block catches that.
        tdrStruct.ResParallel lansCfg = FTableMgr.Instance.parallelTable.FindRecord(resId);
        if (lansCfg.astParallels.Length < quality)
        {
            FFileLogger.LogError("FUITeamInfoPanel::IsZhuDongSkillLans() localParalles.astParallels.Length is less than quality, length:" + lansCfg.astParallels.Length + " quality:" + quality);
            return false;
        }
        int[] parallelAttr = lansCfg.astParallels[quality - 1].ParallelIDs;
        tdrStruct.ResParallelAttr fightAttribute = null;
        for (int i = 0; i < parallelAttr.Length; i++)
        {
            fightAttribute = FTableMgr.Instance.parallelAttrTable.FindRecord(parallelAttr[i]);
            if (fightAttribute == null)
            {
                continue;
            }
            if (fightAttribute.iTriggerEventID == ((int)LansSkillAttr.CAST_ACTIVE_SKILL))//如果是主动技能
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 展示雇佣兵主战技教战
    /// </summary>
    private void ShowLansSkillTutorial()
    {
        // Loads the tutorial prefab from a path stored under the "LansSkillTutorial" default
        // value. It parents the instance to this panel at zero offset and unit scale, so it is
        // destroyed with the panel. The instance must carry FLansSkillTutorial for the dialog to
        // open.
        GameObject lansSkillTutorialResGo = Resources.Load(FDefaultValues.Instance.GetString("LansSkillTutorial")) as GameObject;
        if (null == lansSkillTutorialResGo)
        {
            return;
        }
        GameObject lansSkillTutorialGo = Instantiate(lansSkillTutorialResGo);
        if (lansSkillTutorialGo == null)
        {
            return;
        }
        lansSkillTutorialGo.transform.parent = this.gameObject.transform;
        lansSkillTutorialGo.transform.localPosition = Vector3.zero ;
        lansSkillTutorialGo.transform.localScale = Vector3.one ;

        if (null == lansSkillTutorialGo)
        {
            FFileLogger.LogError("FUITeamInfoPanel::ShowLansSkillTutorial() lansSkillTutorialGo is null");
            return;
        }
        FLansSkillTutorial lansSkillTutorial = lansSkillTutorialGo.GetComponent<FLansSkillTutorial>();
        if (null == lansSkillTutorial)
        {
            FFileLogger.LogError("FUITeamInfoPanel::ShowLansSkillTutorial() lansSkillTutorial is null");
            return;
        }
        lansSkillTutorial.ShowTutorialDiag();
    }

	/// <summary>
	/// Checks the active role from FRoleManager. It returns true only when both the off-hand and
	/// main-hand IDs are above 0, for example 0 and 15 gives false.
	/// </summary>
	private bool CheckMainPlayerWeaponEquipState()
	{
		int mainPlayerGid = FRoleManager.Instance.GetActiveRoleGID();
		PlayListDetail infoWeapon = StorageModule.Instance.GetPlayerWeaponTakenInfo(mainPlayerGid);
		if (infoWeapon != null && infoWeapon.iOffHandID > 0 && infoWeapon.iMainHandID > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Dialog callback for unlocking slot 3. Confirming opens recharge unless that state is already
	/// current. Declining opens the shop's consumables tab, but only when the shop is accessible;
	/// otherwise tip 400024 is shown.
	/// </summary>
	private void GotoDelockLansqSlotConsum(bool isConfirmed)
	{
		if (isConfirmed)
		{
            if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
            {
                return;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState));
		}
        else
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem)
                == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2);
                return;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
        }		
	}

	/// <summary>
	/// Opens the alternate lansquenet state directly, with no selection or access check.
	/// </summary>
	public void ClickTiBubtn()
	{
		FFEStateManager.Instance.ReplaceState(typeof(FFEAlternateLansquenetState));
	}
	#endregion
}
