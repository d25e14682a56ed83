/*
 * Detail panel for one sub-level: it shows description, energy cost, recommended against current
 * combat and fire power, remaining attempts, star tasks and reward icons, and handles the start,
 * sweep and buy-attempts buttons. SetData or Show run Init once, then store the FSubLevel that
 * every handler and display method reads; Show also refreshes all three display sections and
 * activates the panel, optionally sliding it in. Starting passes a chain of checks before
 * switching to fight preparation, and buying attempts passes VIP, daily-limit and diamond checks
 * before a confirmation sends the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using tdrStruct;
using protocol;

/// <summary>
/// Inspector-assigned pair for one star-task row: the text label and star sprite that SetTaskShow
/// fills.
/// </summary>
[Serializable]
public class TaskInfo {
    public UILabel desc;
    public UISprite star;
}

public class FLevelInfo : MonoBehaviour {

    public GameObject btnStart;

    public GameObject btnMopUp;
    public GameObject btnAdd;
    public UILabel title;
    public UILabel desc;
    public UILabel energy;
    public UILabel powerFire;
    public UILabel curPowerFire;
    public UILabel fightCount;
    public TaskInfo[] tasks;
    public FUIItem[] items;
    public UILabel powerBtnValue;


    /// <summary>
    /// Current sub-level; null until SetData or Show receives a non-null one, and read by the
    /// button handlers and display methods.
    /// </summary>
    FSubLevel info;
    /// <summary>
    /// Tasks whose star is not yet earned, rebuilt by each ShowTaskInfo so they can be listed after
    /// the earned ones.
    /// </summary>
    List<FTask> sTasks = new List<FTask>();

    TweenPosition twPos;
    /// <summary>
    /// Guards Init, which must run once: a second call would add another TweenPosition component
    /// and reassign the handlers.
    /// </summary>
    bool isInit;

    void Init() {
        UIEventListener.Get(btnStart).onClick = OnBtnStartClick;
        UIEventListener.Get(btnMopUp).onClick = OnBtnMopUpClick;
        UIEventListener.Get(btnAdd).onClick = OnBtnAddClick;

        // Added in code and left disabled until TweenPos enables it for a 0.3 second slide.
        twPos = gameObject.AddComponent<TweenPosition>();
        twPos.duration = 0.3f;
        twPos.enabled = false;
    }

    void OnDestroy() {
        info = null;
        sTasks.Clear();
    }

    /// <summary>
    /// Stores the level and title only; unlike Show, nothing is redrawn or activated.
    /// </summary>
    public void SetData(FSubLevel info, int index, string title = null) {
        if(isInit == false) {
            Init();
            isInit = true;
        }

        if(info == null || title == null)
            return;

        this.info = info;

        this.title.text = title;
    }

    public void Show(
            FSubLevel info, int index, string title = null, bool tweenShow = false
            ) {
        if(isInit == false) {
            Init();
            isInit = true;
        }

        // A null level or title returns after Init without storing or showing anything.
        if(info == null || title == null)
            return;

        this.info = info;

        this.title.text = title;
        ShowLevelInfo();
        ShowTaskInfo();
        ShowItemInfo();

        // The parent is activated before the panel itself; Hide deactivates them in the reverse
        // order.
        transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);

        if(tweenShow) {
            // Slides in from local x 800 to 0.
            TweenPos(800, 0);
        }
    }

    public void Hide() {
        // Closes the HUD item tooltip first so it does not remain on screen after the panel is
        // hidden.
        if(FFrontEndHUD.Instance._itemTips) {
            FFrontEndHUD.Instance._itemTips.Hide();
        }

        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }


    #region  Create Tween Animator
    // Tween Position
    private void TweenPos(float fX, float tX) {
        twPos.from.x = fX;
        twPos.to.x = tX;
        // Resetting makes a repeated call replay the slide from the start instead of continuing
        // from where the last one stopped.
        twPos.ResetToBeginning();
        twPos.enabled = true;
    }

    // Tween End
    private void TweenEnd() {
        if(transform.localPosition.y > 700 || transform.localPosition.y < -700) {
            this.Hide();
        }

    }
    #endregion

    #region Expedition
    public void OnBtnExpeditionClick() {
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelExpeditionState), null, null);
    }
    #endregion


    #region New Challenge
    public void OnBtnChallengeNewClick() {
        // With a stage curtain the state change goes through its fade; otherwise the state is
        // replaced directly.
        if(FFrontEndHUD.Instance.uiStageCurtain != null) {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEChallengeNewState), null, null);
        } else {
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState), null, null);
        }
    }
    #endregion


    #region Button Event Handler
    void OnBtnStartClick(GameObject btn) {
        // The tutorial click event fires before any check, so it is sent even when the start is
        // refused.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TE_CLICK, TutorialClick.BUTTON_LEVEL_START, null);

        // The prerequisite sub-level must have a score record before this one can start.
        if(FGameRoot.Instance.levelMgr.HasScoreRecord(info.requiredSubLevelID) == false) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(324));
            return;
        }

        ResSubLevelDesc subInfo = FTableMgr.Instance.subLevelDescTable.FindRecord(info.subLevelId);
        if(subInfo == null) {
            FFileLogger.Log("[FLevelInfo]:OnBtnStartClick ResSubLevelDesc is null");
            return;
        }

        if(FGameRoot.Instance.levelMgr.TotalStar < subInfo.iRequireStarCnt) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.TOTAL_STAR_LOWER), subInfo.iRequireStarCnt));
            return;
        }

        if(FRoleManager.Instance.curLvInfo.lv < subInfo.iRequireLevel) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.LEVEL_NEED_LV_LOWER), subInfo.iRequireLevel));
            return;
        }

        // Zero or fewer remaining attempts stop here; the add button that ShowLevelInfo reveals in
        // that case leads to buying more.
        if(FGameRoot.Instance.levelMgr.GetSuplusLevelTimes(info.subLevelId) <= 0) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(205));
            return;
        }

        FGlobalMiscData.Instance.BeaconUploadVigorType = "GameLevel";

        // If the left-top panel is missing or reports too little power, this method changes no
        // state and the click ends.
        if(FFrontEndHUD.Instance.leftTopPanel != null && FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(info.power)) {
            // Check And Notice
            if(StorageModule.Instance.IsAnyStorageFull()) {
                FPopMsgMgr.Instance.Show(500011, POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsStorageFullCall,
                    FTableMgr.Instance.GetPopMsgStr(325),
                    FTableMgr.Instance.GetPopMsgStr(208));
            } else {
                // RolePanel Hide
                Hide();

                if(FFrontEndHUD.Instance._uiStageCurtain) {
                    if(FFrontEndHUD.Instance._levelPanel) {
                        // The level panel fades out before the curtain fades to fight preparation.
                        FFrontEndHUD.Instance._levelPanel.OnFadeOut();
                    }

                    FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEFightPrepareState), null, null);
                } else {
                    FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);
                }
            }
        }
    }

    protected void OnCheckIsStorageFullCall(bool isConfirm) {
        if(isConfirm) {
            // RolePanel Hide
            Hide();

            // The confirm path replaces the state directly without a curtain fade, and the
            // tutorial click event is sent again after the one at the top of OnBtnStartClick.
            FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);

            // Old Tutorial Way
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TE_CLICK, TutorialClick.BUTTON_LEVEL_START, null);
        } else {
            StorageStatePare pare = new StorageStatePare();
            // Declining opens the storage screen in normal state with major selection mode.
            pare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), pare, null);
        }
    }


    void OnBtnMopUpClick(GameObject btn) {
        // Sweeping needs a VIP level above 0 or 3 stars on this sub-level; e.g. VIP 0 with 2 stars
        // gets the lock prompt instead.
        if(FGlobalPlayerData.Instance.VipLevel > 0 ||
        FGameRoot.Instance.levelMgr.GetStarNumInLevel(info.subLevelId) >= 3) {
            FFrontEndHUD.Instance.mopUpPanel.Show(info.subLevelId);
        } else {
            // Confirming the lock prompt reaches OnPopMsgCallBack, which opens recharge tagged
            // "MopUp" unless the CDN config turns Android payment off.
            FPopMsgMgr.Instance.Show(FPopMsgID.MOPUP_LOCK_TIPS, POPMSG_TYPE.OK_NO, null, OnPopMsgCallBack, FTableMgr.Instance.GetPopMsgStr(154));
        }
    }


    void OnPopMsgCallBack(bool isTrue) {
        if(isTrue) {
            if(GMSDK.Instance.cdnConfig.allowAndroidPayment == false) {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED);
                return;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "MopUp", null);
        }
    }

    void OnBtnAddClick(GameObject btn) {
        HandleBuyChallengeCnt();
    }
    #endregion


    #region Update Show Data
    public void ShowLevelInfo() {
        if(info == null) {
            FFileLogger.Log("[FLevelInfo]::ShowLevelInfo info is null");
            return;
        }

        if(desc) {
            desc.text = info.desc;
        }

        if(energy) {
            energy.text = info.power.ToString();
        }

        if(powerBtnValue) {
            powerBtnValue.text = string.Format(FTableMgr.Instance.GetPopMsgStr(307), info.power);
        }

        if(powerFire) {
            // Recommended combat and fire power; the fire part is wrapped in an NGUI colour tag
            // closed by [-].
            powerFire.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), info.recommCombat.ToString()) +
                " + [e1b40a]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1106), info.recommFire.ToString()) + "[-]";
        }

        if(curPowerFire) {
            // Vehicle levels compare the vehicle's power at its current level and its fire power;
            // other levels use the active role's battle power and its main-hand weapon's power.
            if(info.levelType == ELevelType.Vehicle) {
                FTempVehicleData vehicleData = FVehicleManager.Instance.GetVehicleData();
                // Without vehicle data the label keeps whatever text it had before.
                if(vehicleData != null) {
                    int ltPower = vehicleData.GetPower(vehicleData.Level);
                    // Each value is green when it meets the recommendation and red when below;
                    // e.g. 1200 against 1500 recommended shows red.
                    if(ltPower >= info.recommCombat) {
                        // Green
                        curPowerFire.text = "[64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), ltPower.ToString()) + "[-] +";
                    } else {
                        // Red
                        curPowerFire.text = "[ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), ltPower.ToString()) + "[-] +";
                    }

                    int rtPower = vehicleData.GetVehicleFirePower();
                    if(rtPower >= info.recommFire) {
                        // Green
                        curPowerFire.text += " [64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), rtPower.ToString()) + "[-]";
                    } else {
                        // Red
                        curPowerFire.text += " [ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), rtPower.ToString()) + "[-]";
                    }
                }
            } else {
                // Left Top
                int activeUid = FRoleManager.Instance.GetActiveRoleGID();
                FTempRoleData tempData = FRoleManager.Instance.FindSingleRoleData(activeUid);
                PlayListDetail tempDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(activeUid);

                if(tempData != null) {
                    if(tempData.attrCalculator.BattlePower >= info.recommCombat) {
                        // Green
                        curPowerFire.text = "[64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), tempData.attrCalculator.BattlePower.ToString()) + "[-] +";
                    } else {
                        // Red
                        curPowerFire.text = "[ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), tempData.attrCalculator.BattlePower.ToString()) + "[-] +";
                    }
                }

                if(tempDetail != null) {
                    FWeaponProp weaponDetail = StorageModule.Instance.GetWeaponInfo(tempDetail.iMainHandID);
                    if(weaponDetail != null) {
                        int rtPower = FWeaponUtil.Instance.GetWeaponBattlePower(weaponDetail.weaponDetail, true);
                        if(rtPower >= info.recommFire) {
                            // Green
                            curPowerFire.text += " [64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), rtPower.ToString()) + "[-]";
                        } else {
                            // Red
                            curPowerFire.text += " [ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), rtPower.ToString()) + "[-]";
                        }
                    }
                }
            }
        }

        int residueCnt = FGameRoot.Instance.levelMgr.GetSuplusLevelTimes(info.subLevelId);

        // Show fightCount
        if(fightCount && fightCount.transform.parent) {
            fightCount.transform.parent.gameObject.SetActive(true);
            // Shown as remaining over maximum, e.g. 2/5.
            fightCount.text = residueCnt + "/" + info.maxPveCnt;
        }

        if(btnAdd) {
            // The buy button appears only when no attempts remain.
            if(residueCnt <= 0) {
                btnAdd.SetActive(true);
            } else {
                btnAdd.SetActive(false);
            }
        }
    }

    void ShowTaskInfo() {
        // Rebuilds the task manager's list for this sub-level before it is read.
        FTaskManager.ClearAndInitTasksWith(info.subLevelId);
        FTaskManager manager = FTaskManager.Instance;
        if(manager == null || manager.tasks == null)
            return;

        sTasks.Clear();
        sbyte star = 0;
        LevelScore score = FGameRoot.Instance.levelMgr.GetLevelScore(info.subLevelId);
        // With a score record the sweep button shows and its star bitmask is used; without one the
        // button hides and star stays 0, so every task is listed as not earned.
        if(score != null) {
            star = score.chStar;

            btnMopUp.SetActive(true);
        } else {
            btnMopUp.SetActive(false);
        }

        int max = tasks.Length;
        int index = 0;
        // Bit i of the star mask marks task i as earned. E.g. star 5 (binary 101) lists tasks 0
        // and 2 first with the earned icon, then task 1 from sTasks with the other icon; rows
        // beyond tasks.Length are dropped.
        for(uint i = 0; i < manager.tasks.Count; i++) {
            // Star done
            if((star & (1 << (int)i)) > 0) {
                if(index < max) {
                    SetTaskShow(index++, manager.tasks[(int)i], "T_Icon_Label_04");
                }
            }
            // Star not ready
            else {
                sTasks.Add(manager.tasks[(int)i]);
            }
        }

        for(int i = 0; i < sTasks.Count; i++) {
            if(index < max) {
                SetTaskShow(index++, sTasks[i], "T_Icon_Label_05");
            }
        }
    }

    void SetTaskShow(int n, FTask task, string starType) {
        // Invalid or fail-condition tasks leave the row's previous text and sprite in place,
        // although the caller has already advanced the row index.
        if(task.IsValid && task.AsFailCond == false) {
            tasks[n].desc.text = task.Desc;
            tasks[n].star.spriteName = starType;
        }
    }

    void ShowItemInfo() {
        int index = 0;

        List<ResLootEntry> lootEntrys = null;

        // Every reward slot is deactivated first; the loop below refills at most three of them.
        for(int i = 0; i < items.Length; i++) {
            items[i].gameObject.SetActive(false);
        }

        int itemsCnt = 3;

        for(int i = 0; i < info.awardPkgID.Count; i++) {
            if(index >= itemsCnt) {
                break;
            }

            lootEntrys = FTableMgr.Instance.lootEntryCfg.FindRecord(info.awardPkgID[i]);
            // Only the first loot entry of each package is used, and the slot index advances only
            // when SetData returns true, so an empty or rejected package leaves no gap.
            if(lootEntrys != null && lootEntrys.Count > 0 && items[index].SetData(lootEntrys[0].iItemId, 0, 0, 0, -1)) {
                index++;
            }
        }


        // Small Box
        if(info.awardPkgShow != 0 && index < items.Length) {
            items[index].SetData(info.awardPkgShow, 0, 0, 0, -1);
        }
    }


    public void HandleBuyChallengeCnt() {
        if(this.info == null) {
            return;
        }

        int iTodayPveTimes = FGameRoot.Instance.levelMgr.GetPveResetTimes(this.info.subLevelId);
        // With a purchase maximum of 0, the prompt names the level of the first VIP row that has a
        // positive reset count, and confirming leads to recharge through OnCheckIsBuyDiamod.
        if(FGlobalPlayerData.Instance.MaxBuyPveTimesCount == 0) {
            ResVipCfg resVipCfg = null;
            for(int i = 0; i < FTableMgr.Instance.vipcfg.Count; i++) {
                resVipCfg = FTableMgr.Instance.vipcfg.GetRecord(i);
                if(resVipCfg != null && resVipCfg.iPveTimesResetTimes > 0) {
                    string strConfirmMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.BUY_PVE_TIMES_VIP_LOWER), resVipCfg.iLevel);
                    FPopMsgMgr.Instance.Show(strConfirmMsg, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyDiamod, FTableMgr.Instance.GetPopMsgStr(154));
                    break;
                }
            }
            return;
        }

        // Today's resets at or above the maximum block any further purchase.
        if(iTodayPveTimes >= FGlobalPlayerData.Instance.MaxBuyPveTimesCount) {
            FPopMsgMgr.Instance.Show(FPopMsgID.PVE_RESETITEMS_IS_OVER, POPMSG_TYPE.OK, null, null);
            return;
        }

        // Returns here when the diamond check for the reset price fails.
        if(!FGlobalPlayerData.Instance.CheckIsDiamondEnough(this.info.pveResetPrice, true, 400003)) {
            return;
        }

        // Reused to hold the purchases left: e.g. a maximum of 3 with 1 used today shows 2 in the
        // confirmation.
        iTodayPveTimes = FGlobalPlayerData.Instance.MaxBuyPveTimesCount - iTodayPveTimes;
        string strConfirmMsg2 = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.BUY_PVE_TIMES_VERIFY), this.info.pveResetPrice, iTodayPveTimes);
        FPopMsgMgr.Instance.Show(strConfirmMsg2, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyPveTimes);
    }

    private void OnCheckIsBuyDiamod(bool isTrue) {
        if(isTrue) {
            if(GMSDK.Instance.cdnConfig.allowAndroidPayment == false) {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED);
                return;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "BuyChallengeCnt", null);
        }
    }

    private void OnCheckIsBuyPveTimes(bool isTrue) {
        if(isTrue) {
            // Confirming sends the purchase request for this sub-level; the shown counts are not
            // updated in this method.
            FGameRoot.Instance.businessMgr.HandleBuyPveTimesReq(this.info.subLevelId);
        }
    }
    #endregion
}
