/*
 * Runs the substitute-mercenary screen. Awake registers it on the HUD, numbers the bottom slots by
 * array position, hooks their clicks and hides the screen. OnEnable sets the back action, picks
 * the selected slot, rebuilds through UpdateInfo, and listens for LAN_SUBSCHEME_CHANGE until
 * OnDisable. UpdateInfo fills the slots from FLansquenetManager.subLansList, stores the selected
 * index in the manager, and then draws weapon, poster, and either the mercenary info or the
 * recruit view. The button handlers set up shared state, then replace the front-end state.
 */
using System;
using UnityEngine;
using protocol;
public class FUIAlternateLansquenet : MonoBehaviour, IEventListener
{
    /// <summary>
    /// 主手武器
    /// </summary>
    [Tooltip("主手武器")]
    public FUITeamWeaponGroup weaponGroup;

    /// <summary>
    /// 替补佣兵图
    /// </summary>
    [Tooltip("替补佣兵图")]
    public UITexture playerIcon;

    /// <summary>
    /// 底部替补选项
    /// </summary>
    [Tooltip("底部替补选项")]
    public FUIAlternateBottomSlot[] alternateSlots;

    /// <summary>
    /// 替补佣兵信息
    /// </summary>
    [Tooltip("替补佣兵信息")]
    public FUITeammateInfo teammateInfo;

    /// <summary>
    /// 替补佣兵添加提示
    /// 当选择的替补为空时显示
    /// </summary>
    [Tooltip("上阵界面")]
    public FUITeamRecruitInfo recuitinfo;

    /// <summary>
    /// 替补界面已经选中的替补
    /// </summary>
    [HideInInspector]
    public FUIAlternateBottomSlot curSlot;

    void Awake()
    {
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.alternateLansquenet = this;
        }

        for (int i = 0; i < alternateSlots.Length; i++)
        {
            // Each slot's alternateIndex is overwritten with its array position; that index goes
            // to FLansquenetManager.nowSubSelectUIIndex and to the off-battle request.
            alternateSlots[i].alternateIndex = i;
        }

        resetIndex = 0;

        // Starts hidden; Show activates it.
        gameObject.SetActive(false);

        for (int i = 0; i < alternateSlots.Length; i++)
        {
            UIEventListener.Get(alternateSlots[i].gameObject).onClick = OnClickBottomSlotClick;
        }
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.alternateLansquenet = null;
        }
    }
    [HideInInspector]
    public bool IsLock;

    /// <summary>
    /// Slot chosen on enable when curSlot is null; it must be a valid index into alternateSlots.
    /// </summary>
    public int resetIndex;
    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(700600), null);
        }   
        // curSlot survives disable and enable, so reopening keeps the last chosen slot.
        if (curSlot == null)
        {
            // 打开时复原上一次的替补位
            curSlot = alternateSlots[resetIndex];
        }
        UpdateInfo();
        // Set after UpdateInfo, because UpdateInfo can replace curSlot.
        UIToggle toggle = curSlot.gameObject.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = true;
        }

        // Attached while enabled and detached in OnDisable, so subscheme changes refresh the
        // screen only while it is shown.
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public void OnBackToLastMenu()
    {
        // 现在的逻辑是重新回到之前的队伍界面
        FFEStateManager.Instance.ExitState();
    }
    #region IEventListener

    /// <summary>
    /// 客户端更新事件
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameInfoDataEventDefs.LAN_SUBSCHEME_CHANGE);
    }

    /// <summary>
    /// 退出事件
    /// </summary>    
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameInfoDataEventDefs.LAN_SUBSCHEME_CHANGE);
    }

    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case GameInfoDataEventDefs.LAN_SUBSCHEME_CHANGE:
                {
                    // Rebuilds with a null object1, so the current slot stays selected.
                    UpdateInfo();
                    break;
                }
        }
        return false;
    }

    /// <summary>
    /// 获取优先等级
    /// </summary>
    /// <param name="eventKey"></param>
    /// <returns></returns>
    public int GetListenerPriority(uint eventKey)
    {
       return 0;
    }

    #endregion

    public void Show()
    {
        UpdateSlotInfo();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新替补位的信息
    /// </summary>
    void UpdateSlotInfo()
    {
        // Needs at least five slots and logs an error with fewer; it changes no slot.
        if (alternateSlots == null || alternateSlots.Length < 5)
        {
            FDebug.LogError("UpdateSlotInfo alternateSlots.Length < 5");
            return;
        }
    }

    void RefreshCurWeapon()
    {
        if (weaponGroup)
        {
            // Both read curSlot.TeammateGID, which is 0 for an empty or locked slot.
            weaponGroup.ShowWeaponGroupInfo(FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET, curSlot.TeammateGID);
        }
        if (teammateInfo)
        {
            teammateInfo.RefreshWeaponPower(FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET, curSlot.TeammateGID);
        }
    }
    /// <summary>
    /// 选择一个替补位
    /// </summary>
    /// <param name="object1"></param>
    public void OnClickBottomSlotClick(GameObject object1)
    {
        UpdateInfo(object1);
    }

    public void UpdateBottomSlotList(GameObject object1)
    {
        if (object1 != null)
        {
            // A null object1 keeps the current slot. An object without FUIAlternateBottomSlot
            // makes curSlot null, which then falls back to slot 0.
            curSlot = object1.GetComponent<FUIAlternateBottomSlot>();
        }
        if (curSlot == null)
        {
            curSlot = alternateSlots[0];
        }
        for (int i = 0; i < alternateSlots.Length; i++)
        {
            // Slots map by position to subLansList entries, and slots beyond its count are locked.
            // With 3 entries and 5 slots, slots 0-2 are filled and slots 3-4 locked.
            if (i < FLansquenetManager.Instance.subLansList.Count)
            {
                alternateSlots[i].TeammateGID = FLansquenetManager.Instance.subLansList[i].lansGid;
                alternateSlots[i].UpdateInfo();
            }
            else
            {
                alternateSlots[i].Lock();
            }
        }
        // The selected slot index is written to the manager on every rebuild.
        FLansquenetManager.Instance.nowSubSelectUIIndex = curSlot.alternateIndex;
    }    

    void UpdatePlayerPoster()
    {
        // Index 0 is passed when the slot has no GID or no data is found for it.
        if (curSlot.TeammateGID != 0)
        {
            FTempLansquenetData t_data = FLansquenetManager.Instance.FindLansquenetData(curSlot.TeammateGID);
            if (t_data != null) 
            {
                FUICommon.SetMainRoleIcon(t_data.resId, playerIcon);
            }
            else
            {
                FUICommon.SetMainRoleIcon(0, playerIcon);
            }
        }
        else
        {
            FUICommon.SetMainRoleIcon(0, playerIcon);
        }
    }

    public void UpdateInfo(GameObject object1 = null)
    {
        // The slot list comes first so that curSlot and its TeammateGID are current before weapon,
        // poster and info read them.
        UpdateBottomSlotList(object1);
        RefreshCurWeapon();
        UpdatePlayerPoster();

        if (curSlot.TeammateGID == 0) //空
        {
            teammateInfo.gameObject.SetActive(false);
            recuitinfo.gameObject.SetActive(true);
            // Lock sets TeammateGID to 0, so IsLock decides between the locked and the empty
            // recruit view.
            if (curSlot.IsLock)
            {
                recuitinfo.SubLansShow(FUITeamRecruitInfo.Type.Lock);
            }
            else
            {
                recuitinfo.SubLansShow(FUITeamRecruitInfo.Type.Empty);
            }
            
        }
        else
        {
            teammateInfo.gameObject.SetActive(true);
            teammateInfo.SetTeammateInfo(FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET, curSlot.TeammateGID);
            recuitinfo.gameObject.SetActive(false);
        }
    }

    public void UpgradeBtnClick()
    {
        // The GID is handed over through FUIActorUtil before the state change.
        FUIActorUtil.Instance.NowShowGid = curSlot.TeammateGID;
        FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetUpgradeState));
    }

    public void ChangeBtnClick()
    {
        if (curSlot == null)
        {
            FDebug.LogError("curSlot is null");
            return;
        }



        // Records the index, then configures the storage picker for substitution before switching
        // state.
        FLansquenetManager.Instance.nowSubSelectUIIndex = curSlot.alternateIndex;
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Lanquenet_Substitution, 0, SelectMode.SelectModeMajor);
        FFEVehicleLevelUpState.resetLevelUpInfo = false;
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
    }
    public void UnLockBtnClick()
    {

    }
    public void WeaponUpgrdeClick()
    {
        SubstituteLansquentInfo nowSubsiteInfo = FLansquenetManager.Instance.GetNowSubsiteInfo();
        if (nowSubsiteInfo == null)
        {
            FDebug.LogError("info is null");
            return;
        }
        // Static fields of the target state are filled before ReplaceState.
        FFEWeaponUpPreState.targetWeaponGID = nowSubsiteInfo.weaponGid;

        FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
    }
    public void WeaponReplaceClick()
    {
        SubstituteLansquentInfo nowSubsiteInfo = FLansquenetManager.Instance.GetNowSubsiteInfo();
        if (nowSubsiteInfo == null)
        {
            FDebug.LogError("info is null");
            return;
        }
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_SubLan_Change, nowSubsiteInfo.lansGid, SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
    }
    public void OffBattleBtnClick()
    {
        // Sends the exit operation for the current slot index; nothing here refreshes the slots,
        // and UpdateInfo runs when LAN_SUBSCHEME_CHANGE reaches OnFireEvent.
        FLansquenetManager.Instance.HandleLansSubSchemeReq((byte)LansSubType.LANS_SUB_OPERA_EXIT, curSlot.alternateIndex, 0);
    }
}
