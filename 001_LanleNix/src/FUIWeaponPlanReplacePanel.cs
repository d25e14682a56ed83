/*
 * Shows the weapon currently in one slot of a weapon plan next to a weapon the player picks from
 * storage, and lets the player compare the two or ask the server to swap them. ShowPanel stores
 * the plan id, the source weapon and the slot mode, fills the current-weapon labels and then
 * refreshes the selection side through UpdateSelectInfo. Storage slot clicks then change the
 * target through OnClickWeaponSlot. The compare and replace buttons are visible only for a nonzero
 * target that differs from the source. While enabled, the panel listens for the replace-success
 * event, which shows a tip and leaves the current front-end state.
 */
using UnityEngine;

public class FUIWeaponPlanReplacePanel : MonoBehaviour, IEventListener
{
    [Tooltip("装备对象名称")]
    public UILabel currentItem;
    [Tooltip("装备对象战力")]
    public UILabel currentPower;
    [Tooltip("选择对象名称")]
    public UILabel selectItem;
    [Tooltip("选择对象战力")]
    public UILabel selectPower;
    [Tooltip("装备对象名称Label")]
    public UILabel LabelCurrentItem;
    public UIButton compareBtn;
    public UIButton replaceBtn;
    /// <summary>
    /// Weapon id held in the plan slot being edited; 0 is treated as an empty slot.
    /// </summary>
    private int mSourceGID;
    /// <summary>
    /// Weapon id picked in storage, 0 when nothing is picked; it is kept across ShowPanel calls
    /// until HidePanel or a deselect resets it.
    /// </summary>
    private int mTargetGID;
    /// <summary>
    /// Decides whether OnReplaceBtnClick sends a main-hand or an off-hand update.
    /// </summary>
    private SelectMode mWeaponSelectMode;
    private int planId;
    private void Start()
    {
        UIEventListener.Get(compareBtn.gameObject).onClick = OnCompareBtnClick;
        UIEventListener.Get(replaceBtn.gameObject).onClick = OnReplaceBtnClick;
    }

    public void ShowPanel(int nSrcGID, SelectMode mode = SelectMode.SelectModeMajor, int weaponPlanId = 0)
    {
        gameObject.SetActive(true);
        planId = weaponPlanId;
        mSourceGID = nSrcGID;
        // A kept target that is now the source is dropped, so the buttons never offer swapping a
        // weapon for itself.
        if (nSrcGID == mTargetGID)
        {
            mTargetGID = 0;
        }
        // For an empty slot, zero power and the empty text are shown; the lookups below still run
        // with id 0 and overwrite these labels only if they return data.
        if(nSrcGID == 0)
        {
            if(currentPower)
            {
                int value = 0;
                currentPower.text = value.ToString();
            }
            if(currentItem)
            {
                currentItem.text = FTableMgr.Instance.GetPopMsgStr(605);
            }
        }
        var detailInfo = FWeaponUtil.Instance.GetWeaponDetail(nSrcGID);
        if (detailInfo != null && currentPower)
        {
            int powerValue = FWeaponUtil.Instance.GetWeaponBattlePower(detailInfo);
            currentPower.text = powerValue.ToString();
        }
        var weaponInfo = FWeaponUtil.Instance.GetWeaponResInfo(nSrcGID);
        // The name is the skin avatar name when iSkinAvatarId finds a record, and the base weapon
        // name otherwise; UpdateSelectInfo uses the same rule.
        if (weaponInfo != null && currentItem && detailInfo != null)
        {
            var weaponAvator = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detailInfo.iSkinAvatarId);
            if (weaponAvator != null)
            {
                currentItem.text = FTableMgr.BytesToString(ref weaponAvator.szAvatarName);
            }
            else
            {
                currentItem.text = FTableMgr.BytesToString(ref weaponInfo.szWeaponName);
            }
        }
        if(LabelCurrentItem)
        {
            LabelCurrentItem.text = FTableMgr.Instance.GetPopMsgStr(603);
        }
        
        mWeaponSelectMode = mode;
        // Refreshing with the kept target re-checks the buttons against the new source.
        UpdateSelectInfo(mTargetGID);
    }

    public void HidePanel()
    {
        FWeaponUtil.Instance.ClearSelectedWeapon();
        mSourceGID = 0;
        mTargetGID = 0;
        mWeaponSelectMode = SelectMode.SelectModeMajor;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the labels and hides both buttons first, so a failed lookup leaves the default text.
    /// The buttons come back only for a positive target unlike mSourceGID: with source 12, target
    /// 12 or 0 keeps them hidden and target 15 shows them.
    /// </summary>
    void UpdateSelectInfo(int nTargetGID)
    {
        if (selectPower)
        {
            selectPower.text = "0";
        }
        if (selectItem)
        {
            selectItem.text = FTableMgr.Instance.GetPopMsgStr(605);
        }
        if(compareBtn)
        {
            compareBtn.gameObject.SetActive(false);
        }
        if(replaceBtn)
        {
            replaceBtn.gameObject.SetActive(false);
        }
        var detailInfo = FWeaponUtil.Instance.GetWeaponDetail(nTargetGID);
        if (detailInfo != null && selectPower)
        {
            int powerValue = FWeaponUtil.Instance.GetWeaponBattlePower(detailInfo);
            selectPower.text = powerValue.ToString();
        }
        var weaponInfo = FWeaponUtil.Instance.GetWeaponResInfo(nTargetGID);
        if (weaponInfo != null && detailInfo != null && selectItem)
        {
            var weaponAvator = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detailInfo.iSkinAvatarId);
            if (weaponAvator != null)
            {
                selectItem.text = FTableMgr.BytesToString(ref weaponAvator.szAvatarName);
            }
            else
            {
                selectItem.text = FTableMgr.BytesToString(ref weaponInfo.szWeaponName);
            }
        }
        if (nTargetGID != mSourceGID && nTargetGID > 0)
        {
            if (compareBtn)
            { 
                compareBtn.gameObject.SetActive(true);
            }
            if(replaceBtn)
            {
                replaceBtn.gameObject.SetActive(true);
            }
        }
    }

    public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
    {
        // The global selection is cleared first, so at most this one weapon stays selected.
        FWeaponUtil.Instance.ClearSelectedWeapon();
        // A false toggle value is handled as selecting this slot and a true value as deselecting
        // it.
        if (slot.toggleCheck.value == false)
        {
            FWeaponUtil.Instance.AddSingleWeapon(slot.mWeaponBaseProp);
            UpdateSelectInfo(slot.GetWeaponGID());
            // The refresh compares against mSourceGID, not mTargetGID, so setting the target after
            // it gives the same button state.
            mTargetGID = slot.GetWeaponGID();
        }
        else
        {
            mTargetGID = 0;
            UpdateSelectInfo(0);
        }
    }

    public void OnCompareBtnClick(GameObject go)
    {
        // Repeats the button-visibility rule in case a click arrives while no valid target exists.
        if (mTargetGID == 0 || mTargetGID == mSourceGID)
        {
            return;
        }
        WeaponDetail_TssSdt srcInfo = FWeaponUtil.Instance.GetWeaponDetail(mSourceGID);
        WeaponDetail_TssSdt targetInfo = FWeaponUtil.Instance.GetWeaponDetail(mTargetGID);

        if (FFrontEndHUD.Instance.weaponCompare)
        {
            FFrontEndHUD.Instance.weaponCompare.ShowWeaponCompare(srcInfo, targetInfo, StorageModule.Instance.GetMainRoleGID(), mWeaponSelectMode);
        }
    }

    public void OnReplaceBtnClick(GameObject go)
    {
        // Modes other than major and vice send nothing. Plan data changes only when the server
        // reply arrives, which then raises the success event handled in OnFireEvent.
        if (mWeaponSelectMode == SelectMode.SelectModeMajor)
        {
            FWeaponPlanMgr.Instance.HandlePlanReplaceReq(planId, true, mTargetGID);
        }
        else if (mWeaponSelectMode == SelectMode.SelectModeVice)
        {
            FWeaponPlanMgr.Instance.HandlePlanReplaceReq(planId, false, mTargetGID);
        }
    }

    private void OnEnable()
    {
        // The listener is attached only while the panel is active, so the success tip and state
        // exit happen only when it is shown.
        AttachEvent();
    }

    private void OnDisable()
    {
        DetachEvent();
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Replace_WeaponPlan_Success);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_Replace_WeaponPlan_Success);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_Replace_WeaponPlan_Success:
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Replace_Weapon_Plan_Success_TipsId), 2f);
                // Leaving the front-end state after a successful swap closes the screen holding
                // this panel.
                FFEStateManager.Instance.ExitState();
                break;
            default:
                break;
        }
        // Reports true for every key, including ones it ignores.
        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
}
