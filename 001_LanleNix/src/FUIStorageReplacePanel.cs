/*
 * Runs the compare-and-replace panel for swapping an equipped weapon or a lansquenet for another
 * one. ShowPanel records the source GID and mode, derives three weapon-mode flags from the mode,
 * and fills the "current" side from weapon detail or lansquenet data. UpdateSelectInfo then fills
 * the "selected" side from mTargetGID. The slot click handlers set mTargetGID, and the compare and
 * replace buttons appear only when the target is nonzero and differs from the source.
 * OnReplaceBtnClick sends the request that fits the mode: a weapon switch, a sub-scheme change, a
 * KOF lineup change (which may first ask for confirmation through ReplaceKOFWeapon) or a
 * lansquenet battle change. While enabled, the panel treats Lobby_PlayTeamInfo_Change as the
 * result: it shows a tip and exits the front-end state.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

public class FUIStorageReplacePanel : MonoBehaviour, IEventListener
{
    #region Public variables.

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

    [Tooltip("装备power名字")]
    public UILabel currentPowerName;

    [Tooltip("选择power名字")]
    public UILabel selectPowerName;

    public UIButton compareBtn;
    public UIButton replaceBtn;
    #endregion


    #region Private variables.
    
    /// <summary>
    /// Set by ShowPanel or SetCurrentStorageSelectMode. It is read only in the lansquenet branch of
    /// OnReplaceBtnClick, to pick out Lanquenet_Substitution.
    /// </summary>
    private StorageSelectMode mCurrentStorageSelectMode;
    /// <summary>
    /// The three flags are set in ShowPanel from a single mode compared with three different
    /// values, so at most one is true. When none is true the panel works on lansquenets.
    /// </summary>
    private bool mIsReplaceWeapon = true;

    private bool mIsKOFReplaceWeapon = false;
    //副本辅助武器替换
    private bool mIsSubLanWeapon = false;

    //待被操作的装备GID
    private int mSourceGID = 0;
    //代替源装备的GID
    private int mTargetGID = 0;

    /// <summary>
    /// Assigned only by weapon-mode ShowPanel calls. In the KOF path a value of 0 sends the change
    /// with slot index 10.
    /// </summary>
    private int mRoleGID = 0;
    private SelectMode mWeaponSelectMode;
    #endregion
    #region Public methods
    public int GetSourceGID()
    {
        return mSourceGID;
    }

    public int GetTargetGID()
    {
        return mTargetGID;
    }

    /// <summary>
    /// The "current" side is filled here. The "selected" side is rebuilt at the end from whatever
    /// target is still held.
    /// </summary>
    public void ShowPanel(int nSrcGID, StorageSelectMode storgeSelectMode, int nRoleGID = 0, SelectMode mode = SelectMode.SelectModeMajor)
    {
        gameObject.SetActive(true);

        mCurrentStorageSelectMode = storgeSelectMode;
        //装备替换
        this.mIsReplaceWeapon = storgeSelectMode == StorageSelectMode.Weapon_Replace;
        //KOF替换武器
        this.mIsKOFReplaceWeapon = storgeSelectMode == StorageSelectMode.Weapon_KOF_Change;
        //副本替换武器
        this.mIsSubLanWeapon = storgeSelectMode == StorageSelectMode.Weapon_SubLan_Change;
        this.mSourceGID = nSrcGID;

        // mTargetGID survives between calls unless HidePanel ran. It is cleared when it equals the
        // new source, because the source can never be its own replacement.
        if (nSrcGID == mTargetGID)
        {
            mTargetGID = 0;
        }

        if (mIsReplaceWeapon || mIsKOFReplaceWeapon || mIsSubLanWeapon)
        {
            currentPowerName.text = FTableMgr.Instance.GetPopMsgStr(130); //"火力";
            selectPowerName.text = FTableMgr.Instance.GetPopMsgStr(130); //"火力";
        }
        else
        {
            currentPowerName.text = FTableMgr.Instance.GetPopMsgStr(131); //"战力";
            selectPowerName.text = FTableMgr.Instance.GetPopMsgStr(131); //"战力";
        }

        // A source GID of 0 shows a power of 0 and the placeholder name. In weapon modes the
        // lookups below can still overwrite these if they return data for 0.
        if (nSrcGID == 0)
        {
            if (currentPower)
            {
                int CurrentPowerNum = 0;
                currentPower.text = CurrentPowerNum.ToString();
            }
            if (currentItem)
            {
                currentItem.text = FTableMgr.Instance.GetPopMsgStr(605);
            }
        }

        if (mIsReplaceWeapon || mIsKOFReplaceWeapon || mIsSubLanWeapon)
        {
            WeaponDetail_TssSdt vo = FWeaponUtil.Instance.GetWeaponDetail(nSrcGID);
            if (vo != null && currentPower)
            {
                int fireCrack = FWeaponUtil.Instance.GetWeaponBattlePower(vo, 0, 0, 0);
                currentPower.text = fireCrack.ToString();
            }
            tdrStruct.ResWeaponType weaponResVo = FWeaponUtil.Instance.GetWeaponResInfo(nSrcGID);
            // The skin avatar name is preferred over the base weapon name. The skin ID comes from
            // the detail record, so the detail must exist for the name to show at all.
            if (weaponResVo != null && currentItem && vo != null)
            {

                tdrStruct.ResWeaponAvatarInfo avatarRes = FTableMgr.Instance.weaponAvatarCfg.FindRecord(vo.iSkinAvatarId);
                if (avatarRes != null)
                {
                    currentItem.text = FTableMgr.BytesToString(ref avatarRes.szAvatarName);
                }
                else
                {
                    currentItem.text = FTableMgr.BytesToString(ref weaponResVo.szWeaponName);
                }
            }
            if (LabelCurrentItem)
            {
                LabelCurrentItem.text = FTableMgr.Instance.GetPopMsgStr(603); // "当前装备";
            }
            // Only weapon modes store the role and slot mode. The lansquenet branch keeps whatever
            // values were held before.
            mRoleGID = nRoleGID;
            mWeaponSelectMode = mode;
        }
        else
        {
            FTempLansquenetData vo = FLansquenetManager.Instance.FindLansquenetData(mSourceGID, 0);
            if (vo != null)
            {
                if (currentPower)
                {
                    currentPower.text = vo.attrCalculator.BattlePower.ToString();
                }
                if (currentItem)
                {
                    currentItem.text = vo.roleName;
                }
            }

            if (LabelCurrentItem)
            {
                LabelCurrentItem.text = FTableMgr.Instance.GetPopMsgStr(604); // "被替换佣兵";
            }
        }

        // Redraws the selected side for the target kept from earlier, or 0 after the reset above.
        UpdateSelectInfo(mTargetGID);
    }

    /// <summary>
    /// Clears the shared weapon selection and every GID, so the next ShowPanel starts with no
    /// target and SelectModeMajor.
    /// </summary>
    public void HidePanel()
    {
        FWeaponUtil.Instance.ClearSelectedWeapon();

        mSourceGID = 0;
        mTargetGID = 0;
        mRoleGID = 0;
        mWeaponSelectMode = SelectMode.SelectModeMajor;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Updates the select info.
    /// </summary>
    /// <param name="nTargetGID">N target GI.</param>
    private void UpdateSelectInfo(int nTargetGID)
    {
        // Defaults are written first, so a target of 0, or one whose data is missing, shows "0"
        // and the placeholder with both buttons hidden.
        if (selectPower)
        {
            selectPower.text = "0";
        }
        if (selectItem)
        {
            selectItem.text = FTableMgr.Instance.GetPopMsgStr(605); // "当前未选择";
        }
        if (compareBtn)
        {
            compareBtn.gameObject.SetActive(false);
        }
        if (replaceBtn)
        {
            replaceBtn.gameObject.SetActive(false);
        }

        // The weapon branch shows the target's data even when it equals the source. Only the
        // buttons below are held back in that case.
        if (mIsReplaceWeapon || mIsKOFReplaceWeapon || mIsSubLanWeapon)
        {
            WeaponDetail_TssSdt vo = FWeaponUtil.Instance.GetWeaponDetail(nTargetGID);
            if (vo != null && selectPower)
            {
                int fireCrack = FWeaponUtil.Instance.GetWeaponBattlePower(vo, 0, 0, 0);
                selectPower.text = fireCrack.ToString();
            }
            tdrStruct.ResWeaponType weaponResVo = FWeaponUtil.Instance.GetWeaponResInfo(nTargetGID);
            if (weaponResVo != null && selectItem)
            {
                tdrStruct.ResWeaponAvatarInfo avatarRes = null;
                if (vo != null)
                {
                    avatarRes = FTableMgr.Instance.weaponAvatarCfg.FindRecord(vo.iSkinAvatarId);
                }
                if (avatarRes != null)
                {
                    selectItem.text = FTableMgr.BytesToString(ref avatarRes.szAvatarName);
                }
                else
                {
                    selectItem.text = FTableMgr.BytesToString(ref weaponResVo.szWeaponName);
                }
            }
        }
        else
        {
            if (nTargetGID != mSourceGID && nTargetGID > 0)
            {
                FTempLansquenetData vo = FLansquenetManager.Instance.FindLansquenetData(nTargetGID, 0);
                if (vo != null)
                {
                    if (selectPower)
                    {
                        selectPower.text = vo.attrCalculator.BattlePower.ToString();
                    }
                    if (selectItem)
                    {
                        selectItem.text = vo.roleName;
                    }
                }
            }
        }

        // Compare and replace are offered only for a real target that differs from the source, the
        // same condition OnCompareBtnClick checks.
        if (nTargetGID != mSourceGID && nTargetGID > 0)
        {
            if (compareBtn)
            {
                compareBtn.gameObject.SetActive(true);
            }
            if (replaceBtn)
            {
                replaceBtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The shared selection is cleared first, so at most one weapon is selected. A false toggle
    /// value makes this slot the target. Otherwise the target is dropped and the selected side
    /// resets.
    /// </summary>
    public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
    {
        FWeaponUtil.Instance.ClearSelectedWeapon();
        if (slot.toggleCheck.value == false)
        {
            FWeaponUtil.Instance.AddSingleWeapon(slot.mWeaponBaseProp);
            UpdateSelectInfo(slot.GetWeaponGID());
            mTargetGID = slot.GetWeaponGID();
        }
        else
        {
            mTargetGID = 0;
            UpdateSelectInfo(0);
        }
    }

    /// <summary>
    /// Same flow as OnClickWeaponSlot, except the shared state is DisplayLansquenetGID, which is
    /// reset to 0 before being set again.
    /// </summary>
    public void OnClickLanquenetSlot(FUIStoragePlayerSlot slot)
    {
        FLansquenetManager.Instance.DisplayLansquenetGID = 0;
        if (slot.toggleCheck.value == false)
        {
            FLansquenetManager.Instance.DisplayLansquenetGID = slot.GetPlayerGID();
            UpdateSelectInfo(slot.GetPlayerGID());
            mTargetGID = slot.GetPlayerGID();
        }
        else
        {
            mTargetGID = 0;
            UpdateSelectInfo(0);
        }

    }
    /// <summary>
    /// Raises the compare button click event.
    /// </summary>
    public void OnCompareBtnClick()
    {
        // Same guard as the button visibility rule in UpdateSelectInfo.
        if (mTargetGID == 0 || mTargetGID == mSourceGID)
        {
            return;
        }

        if (mIsReplaceWeapon || mIsKOFReplaceWeapon || mIsSubLanWeapon)
        {
            // Comparing counts as viewing the target weapon, so its new flag is removed here.
            StorageModule.Instance.RemoveNewWeapon(mTargetGID);
            WeaponDetail_TssSdt vo1 = FWeaponUtil.Instance.GetWeaponDetail(mSourceGID);
            WeaponDetail_TssSdt vo2 = FWeaponUtil.Instance.GetWeaponDetail(mTargetGID);
            if (FFrontEndHUD.Instance.weaponCompare)
            {
                FFrontEndHUD.Instance.weaponCompare.ShowWeaponCompare(vo1, vo2, mRoleGID, mWeaponSelectMode);
            }
        }
        else
        {
            FUIActorUtil.Instance.ShowActorCompare(mSourceGID, mTargetGID);
        }
    }

    /// <summary>
    /// Raises the replace button click event.
    /// </summary>
    public void OnReplaceBtnClick()
    {
        // The tutorial event fires before any mode check, so it fires for every mode.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_WEAPONSELECT_OPERATING, FTutorialWeaponSelect.WeaponOp.TWOP_Click_EquipWeapon, null);
        if (mIsReplaceWeapon)
        {
            // Major mode sends slot kind 1 and vice mode sends 2. With NET_TOGGLE off the switch
            // is applied locally, with true meaning the major slot. Any other SelectMode sends
            // nothing but still clears the new flag below.
            int nSlotIndex = StorageModule.Instance.GetSlotIndexByRoleGID(mRoleGID);
            if (mWeaponSelectMode == SelectMode.SelectModeMajor)
            {
                if (LoginControl.NET_TOGGLE)
                {
                    FWeaponUtil.Instance.HandleWeaponReqSwitch(nSlotIndex, 1, mTargetGID);
                }
                else
                {
                    StorageModule.Instance.OnPlayerSwitchWeapon(mRoleGID, mTargetGID, true);
                }

            }
            else if (mWeaponSelectMode == SelectMode.SelectModeVice)
            {
                if (LoginControl.NET_TOGGLE)
                {
                    FWeaponUtil.Instance.HandleWeaponReqSwitch(nSlotIndex, 2, mTargetGID);
                }
                else
                {
                    StorageModule.Instance.OnPlayerSwitchWeapon(mRoleGID, mTargetGID, false);
                }

            }
            // Cleared right after the request or local switch is issued, without waiting for a
            // reply.
            StorageModule.Instance.RemoveNewWeapon(mTargetGID);
        }
        //副本辅助拥兵替换
        else if (this.mIsSubLanWeapon == true)
        {
            // Sends request type 3 with the current sub-selection index, the current sub
            // lansquenet and the chosen weapon. The method stops when there is no current sub
            // info.
            var cur_subInfo = FLansquenetManager.Instance.GetNowSubsiteInfo();
            if (cur_subInfo == null)
            {
                FDebug.LogError("subinfo is null");
                return;
            }
            FLansquenetManager.Instance.HandleLansSubSchemeReq(3,
                FLansquenetManager.Instance.nowSubSelectUIIndex,
                cur_subInfo.lansGid, mTargetGID);
        }
        else if (this.mIsKOFReplaceWeapon == true)
        {
            // When the KOF panel exists, these locals are replaced by references to its own lists.
            // Editing their entries below therefore changes that panel's data directly.
            List<FFightPrepareSoldierSlot> PrepareSoldierList = new List<FFightPrepareSoldierSlot>();//上阵队列
            List<LansOptKOFBrief> tokenSoldier = new List<LansOptKOFBrief>();//出战队列
            if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.fightPrepareKOF)
            {
                FFightPrepareKOF ffightpavx = FFrontEndHUD.Instance.fightPrepareKOF;
                PrepareSoldierList = ffightpavx.PrepareSoldierList;
                tokenSoldier = ffightpavx.tokenSoldier;
                FTempLansquenetData temp_data = FPVPManger.Instance.findLansData(mRoleGID);
                int updateResID = 0;
                if (temp_data != null)
                {
                    updateResID = temp_data.resId;
                }
                //武器所有人在preparelist，则交换并发送请求
                int index = ffightpavx.IndexofWeaponArmed(this.mTargetGID);
                // If another prepare entry already carries the target weapon, the user is asked to
                // confirm and this method stops. ReplaceKOFWeapon finishes the swap on
                // confirmation. On this path the state is not exited here.
                if (index > -1)
                {
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700564)
                   , POPMSG_TYPE.OK_NO, "", ReplaceKOFWeapon);
                    return;
                }
                else
                {
                    for (int i = 0; i < PrepareSoldierList.Count; i++)
                    {
                        if (PrepareSoldierList[i].itemGId == this.mRoleGID)
                        {
                            PrepareSoldierList[i].weaponGid = mTargetGID;
                            break;
                        }
                    }
                }

                //修改token列表中的queue中的武器
                if (ffightpavx.IsSoldierIsToken(mRoleGID, updateResID))
                {
                    for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
                    {
                        FTempLansquenetData ft_s = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
                        if (tokenSoldier[i].iLansID == mRoleGID ||
                            (ft_s != null && temp_data != null && temp_data.resId == ft_s.resId))
                        {
                            ffightpavx.HandleKOFChangeReq(i, mRoleGID, mTargetGID);
                            break;
                        }
                    }
                }
                
                //指挥官操作
                if (this.mRoleGID == 0)
                {
                    ffightpavx.HandleKOFChangeReq(10, 0, mTargetGID);
                }
            }
            // Exits the state whether or not the KOF panel was found.
            FFEStateManager.Instance.ExitState(null, null);
        }
        else
        {
            // Substitution sends request type 3 with the chosen lansquenet as the sub lansquenet
            // and weapon 0.
            if (mCurrentStorageSelectMode == StorageSelectMode.Lanquenet_Substitution)
            {
                var cur_subInfo = FLansquenetManager.Instance.GetNowSubsiteInfo();
                if (cur_subInfo == null)
                {
                    FDebug.LogError("info is null");
                    return;
                }
                FLansquenetManager.Instance.HandleLansSubSchemeReq(3,
                FLansquenetManager.Instance.nowSubSelectUIIndex, mTargetGID, 0);
            }
            else
            {
                int nPlayIndex = FLansquenetManager.Instance.nowEnterPlayIndex;//进入阵容的Index
                // Online, the server request is sent only if the lansquenet may join lineup
                // nPlayIndex, otherwise a tip is shown. Offline, the change is applied locally. In
                // either case the new flag is cleared afterwards.
                if (LoginControl.NET_TOGGLE)
                {
                    if (FLansquenetManager.Instance.IsLansquenetCanOnBattle(mTargetGID, nPlayIndex))
                    {
                        FLansquenetManager.Instance.HandlePlayChangeReq(mTargetGID, nPlayIndex);
                    }
                    else
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50039), 2f, 0, 0);
                    }
                }
                else
                {
                    StorageModule.Instance.LansquenetGoBattle(mTargetGID, nPlayIndex);
                }
                StorageModule.Instance.RemoveNewLansquenet(mTargetGID);

            }
        }
    }

    /// <summary>
    /// Confirmation callback for the KOF swap. On cancel nothing changes and the state stays open.
    /// On confirm, the weapon is taken from its current holder by setting that entry's weaponGid to
    /// 0, then given to mRoleGID's entry. If the holder is the same role, its entry is cleared and
    /// then refilled. The token and commander requests then match OnReplaceBtnClick, and the state
    /// is exited.
    /// </summary>
    private void ReplaceKOFWeapon(Boolean isConfirm)
    {
        if (isConfirm)
        {
            List<FFightPrepareSoldierSlot> PrepareSoldierList = new List<FFightPrepareSoldierSlot>();//上阵队列
            List<LansOptKOFBrief> tokenSoldier = new List<LansOptKOFBrief>();//出战队列
            if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.fightPrepareKOF)
            {
                FFightPrepareKOF ffightpavx = FFrontEndHUD.Instance.fightPrepareKOF;
                PrepareSoldierList = ffightpavx.PrepareSoldierList;
                tokenSoldier = ffightpavx.tokenSoldier;
                FTempLansquenetData temp_data = FPVPManger.Instance.findLansData(mRoleGID);
                int updateResID = 0;
                if (temp_data != null)
                {
                    updateResID = temp_data.resId;
                }
                //武器所有人在preparelist，则交换
                int index = ffightpavx.IndexofWeaponArmed(this.mTargetGID);
                if (index > -1)
                {
                    PrepareSoldierList[index].weaponGid = 0;
                }
                //更新上阵队列
                for (int i = 0; i < PrepareSoldierList.Count; i++)
                {
                    if (PrepareSoldierList[i].itemGId == this.mRoleGID)
                    {
                        PrepareSoldierList[i].weaponGid = mTargetGID;
                        break;
                    }
                }
                //先判断是否在出战队列，如果在需要请求就获取下标。
                if (ffightpavx.IsSoldierIsToken(mRoleGID, updateResID))
                {
                    for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
                    {
                        FTempLansquenetData ft_s = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
                        if (tokenSoldier[i].iLansID == mRoleGID ||
                            (ft_s != null && temp_data != null && temp_data.resId == ft_s.resId))
                        {
                            ffightpavx.HandleKOFChangeReq(i, mRoleGID, mTargetGID);
                            break;
                        }
                    }
                }
                //指挥官操作
                if (this.mRoleGID == 0)
                {
                    ffightpavx.HandleKOFChangeReq(10, 0, mTargetGID);
                }
            }
            FFEStateManager.Instance.ExitState(null, null);
        }
    }

    public void SetCurrentStorageSelectMode(StorageSelectMode mode)
    {
        mCurrentStorageSelectMode = mode;
    }
    /// <summary>
    /// Shows the tip only in weapon modes. In lansquenet modes the click does nothing.
    /// </summary>
    public void OnClickDiableWeaponTypes()
    {
        if (mIsReplaceWeapon || mIsKOFReplaceWeapon || mIsSubLanWeapon)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(606), 2f, 0, 0);
        }
    }

    #endregion

    #region Mono behaviour
    /// <summary>
    /// The listener is attached only while the panel is active, so team-change events fired while
    /// it is hidden are not handled here.
    /// </summary>
    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }
    #endregion

    #region IEventListener
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
    }

    /// <summary>
    /// A team info change is taken as the outcome of the replace. Plain weapon replace shows the
    /// equip tip, and every other mode shows the other tip. The state is exited in both cases. The
    /// method returns true for any key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_PlayTeamInfo_Change:
                if (mIsReplaceWeapon)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Equip_Eapon_Success_Tips_Id), 2f, 0, 0);
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(596), 2f, 0, 0);
                }
                FFEStateManager.Instance.ExitState(null, null);
                break;
        }

        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion
}
