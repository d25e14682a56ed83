/*
 * Drives the main-menu part of the new-player tutorial as a FTutorialPhase. It subscribes to
 * tutorial UI events, moves the global FGlobalMiscData.TutorialPhase forward, and for each step
 * shows a mask hole, a highlighted widget, a bubble tip and a pointing finger. Update does
 * per-frame work only while the tutorial is PROCESSING: it builds the NewerGuige panel, or runs
 * the countdowns of the hire-friend and diamond phases. Every other step moves forward from
 * OnFireEvent. The diamond phase chains the assister dialog, an optional Lansquenet showcase, an
 * icon animation, then ButtonLevel, the level item, btnStart, the blessing item and
 * ButtonStartGame, and ends by setting TUTORIAL_WAITHIREFRIENDS, which the hire-friend flow waits
 * for before guiding a friend pick and the enter-game button.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using System;

public class FTutorialMainUI : FTutorialPhase {
    /// <summary>
    /// Text IDs handed to ShowPaopao for the two hire-friend bubbles; HireFriend_SelectFriend uses
    /// the first, HireFriend_EnterGame the second.
    /// </summary>
    const int string_HireFriend_SelectFriendID = 300021;
    const int string_HireFriend_ClickEnterGameID = 300022;

    /// <summary>
    /// Text IDs for the diamond-phase steps in the order they run: the assister dialog, the
    /// add-team tip (whose decimal string also keys its audio clip), then the bubbles for
    /// ButtonLevel, the level item, btnStart, the blessing item and ButtonStartGame.
    /// </summary>
    const int string_dialog_getassistID = 300014;
    const int string_tips_assistaddteamID = 300015;
    const int string_tips_clickChuangguanID = 300016;
    const int string_tips_clickLevelID = 300017;
    const int string_tips_clickTiaozhanID = 300018;
    const int string_tips_selectItemID = 300019;
    const int string_tips_clickChuzhengID = 300020;

    private float mWaitingSwitchSinperTime = 15;
    private UIGetSnipperUsagePhase mCurGetSnipperPhase;
    private UIUPdateGunUsagePhase mCurUpdateGunPhase;

    FTutorialAward mUIAwardPanel = null;
    GameObject mUINewerGuigePanel = null;
    /// <summary>
    /// Gates ProcessUITutorial. A sniper check sets it false when it opens its end-of-tutorial
    /// popup, and the end of Start sets it back to true.
    /// </summary>
    bool mTutorialPhaseActive = true;
    /// <summary>
    /// Set true when a sniper switch request goes to the server in networked mode.
    /// HandleUpdatePlayTeamInfo clears it once the active role's off-hand weapon reads as a sniper.
    /// </summary>
    bool mIsCurWaitingSwitchSinper = false;
    /// <summary>
    /// Starts at START. OnDialogClickContinue sets WAITSHOW when it pushes the Lansquenet showcase,
    /// and the ShowLansquent_ClickOK event continues the tutorial only from that state.
    /// </summary>
    private WaitShowRoleUsagePhase showRoleUsage;

    /// <summary>
    /// Subscribes to every event OnFireEvent handles. DetachEvent removes the same list, so both
    /// must be edited together when an event is added or dropped.
    /// </summary>
    public override void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_ENTER_HIREFRIENDS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_SELECT_HIREFRIEND);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_CLICK_ENTERGAME);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILEVELSELECT_CHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UI_BUYBLESSING);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_HIREFRIENDS_EnterStorage);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_ShowLansquent_ClickOK);

        base.AttachEvent();
    }

    public override void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_ENTER_HIREFRIENDS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_SELECT_HIREFRIEND);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_CLICK_ENTERGAME);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILEVELSELECT_CHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UI_BUYBLESSING);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_HIREFRIENDS_EnterStorage);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_ShowLansquent_ClickOK);

        base.DetachEvent();
    }

    /// <summary>
    /// Runs the base setup first. When the tutorial is not PROCESSING it returns before any phase
    /// setup and leaves mTutorialPhaseActive unchanged.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial) {
        base.Start(gameLevelPrefab, tutorial);

        if (FGlobalMiscData.TutorialStatus != TutorialStatus.PROCESSING) {
            return;
        }

        switch (FGlobalMiscData.TutorialPhase) {
            // Mail popups are switched off for the entry phase; ProcessEnterUITutorial turns them
            // back on only on its failure path.
            case TutorialPhase.UIENTER_USAGE:
                FGlobalMiscData.Instance.IsPopMailEnable = false;
                break;
            case TutorialPhase.UIGETSNIPER_USAGE:
                break;
            case TutorialPhase.SNIPERUPDATE_USAGE:
                break;
            case TutorialPhase.UIHIREFRIENDS_USAGE:
                break;
            // The diamond phase starts its guidance chain here at once instead of waiting for an
            // event.
            case TutorialPhase.UIGETDIAMOND_USAGE:
                EnterGame_Ready();
                break;
            default:
                break;
        }

        mTutorialPhaseActive = true;
    }

    /// <summary>
    /// Per-frame work stops once a step has set TutorialDisabled or left PROCESSING
    /// (HireFriend_EnterGame does both). OnFireEvent is not gated here, so event handlers keep
    /// running.
    /// </summary>
    public override void Update() {
        if (FGlobalMiscData.TutorialDisabled || FGlobalMiscData.TutorialStatus != TutorialStatus.PROCESSING) {
            return;
        }

        base.Update();

        ProcessUITutorial();

        //二级界面逻辑
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIHIREFRIENDS_USAGE) {
            HireFriend_Update();
        } else if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
            EnterGame_Update();
        }
    }

    /// <summary>
    /// Only the NewerGuige panel is destroyed here; the mask, finger, bubble and dialog made
    /// through the Create* calls are not touched.
    /// </summary>
    public override void OnDestroy() {
        if (mUINewerGuigePanel) {
            GameObject.DestroyObject(mUINewerGuigePanel.gameObject);
            mUINewerGuigePanel = null;
        }

        base.OnDestroy();
    }

    /// <summary>
    /// Only the entry phase has per-frame work; the other listed phases fall through and wait for
    /// events.
    /// </summary>
    private void ProcessUITutorial() {
        if (mTutorialPhaseActive == false) {
            return;
        }

        switch (FGlobalMiscData.TutorialPhase) {
            case TutorialPhase.UIENTER_USAGE:
                ProcessEnterUITutorial();
                break;
            case TutorialPhase.UIGETSNIPER_USAGE:
                break;
            case TutorialPhase.SNIPERUPDATE_USAGE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Instantiates the NewerGuige panel from a prefab path read from FDefaultValues; later frames
    /// skip this because the field is then set. If loading or instantiating fails, the tutorial
    /// falls back to a game level: queued tasks are cleared, the phase jumps to GUN_USAGE, the real
    /// chapter and level are copied out, ProgressInfo is set to chapter 1000 and level 1000001, and
    /// the game is entered.
    /// </summary>
    private void ProcessEnterUITutorial() {
        if (mUINewerGuigePanel == null) {
            GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialNewerGuigePanel"));
            if (prefab) {
                mUINewerGuigePanel = NGUITools.AddChild(null, prefab);
            }

            if (mUINewerGuigePanel == null) {
                FDebug.LogError("[Tutorial]:LoadResource NewerGuigePanel is null.");
                /* 退出教学关 */
                FTaskManager.Instance.ClearTasks();

                FGlobalMiscData.TutorialPhase = TutorialPhase.GUN_USAGE;
                // The real progress is copied into CurChapterID and CurSelectedMapID before
                // ProgressInfo is overwritten below; swapping the order would lose it.
                FGlobalMiscData.CurChapterID = FGlobalMiscData.ProgressInfo.CurChapterID;
                FGlobalMiscData.CurSelectedMapID = FGlobalMiscData.ProgressInfo.CurLevelID;

                FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
                FGlobalMiscData.ProgressInfo.CurLevelID = 1000001;
                FGlobalMiscData.Instance.EnterGameInner(true);
                FGlobalMiscData.Instance.IsPopMailEnable = true;
            }
        }
    }

    /// <summary>
    /// Handles the award panel's confirm. A diamond award sets TUTORIAL_WAITHIREFRIENDS, hides the
    /// panel and replaces the state with level select. A weapon award sets SNIPER_USAGE and enters
    /// chapter 1000, level 1000003, saving real progress first as ProcessEnterUITutorial does. Any
    /// other award type does nothing.
    /// </summary>
    private void OnClickAwardConfirm() {
        if (FGlobalMiscData.TutorialStatus != TutorialStatus.PROCESSING) {
            return;
        }

        if (mUIAwardPanel != null) {
            if (mUIAwardPanel.TypeCurrentShow == FTutorialAward.FTutorialAwardType.FTAT_DIAMOND) {
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITHIREFRIENDS;
                if (mUIAwardPanel != null) {
                    mUIAwardPanel.gameObject.SetActive(false);
                }
                FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), null, null);
            } else if (mUIAwardPanel.TypeCurrentShow == FTutorialAward.FTutorialAwardType.FTAT_WEAPON) {
                FGlobalMiscData.TutorialPhase = TutorialPhase.SNIPER_USAGE;
                FTaskManager.Instance.ClearTasks();
                FGlobalMiscData.CurChapterID = FGlobalMiscData.ProgressInfo.CurChapterID;
                FGlobalMiscData.CurSelectedMapID = FGlobalMiscData.ProgressInfo.CurLevelID;

                FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
                FGlobalMiscData.ProgressInfo.CurLevelID = 1000003;
                FGlobalMiscData.Instance.EnterGameInner(true);
            }
        }
    }

    /// <summary>
    /// Checks the active role's off-hand weapon. If its type record is not WEAPON_SNIPER, or no
    /// weapon detail is found for it, SwitchWeaponSniper is tried. If the player owns no sniper,
    /// the phase is deactivated and a popup ends the tutorial through OnMsgBoxCallBack. Missing
    /// taken info or a missing type record changes nothing.
    /// </summary>
    private void CheckMainPlayerWeapon() {
        int iActiveGID = FRoleManager.Instance.GetActiveRoleGID();
        PlayListDetail rPlayDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(iActiveGID);
        if (rPlayDetail != null) {
            int iWeaponGID = rPlayDetail.iOffHandID;
            WeaponDetail_TssSdt rWeaponDetail = FWeaponUtil.Instance.GetWeaponDetail(iWeaponGID);
            if (rWeaponDetail != null) {
                tdrStruct.ResWeaponType rWeaponTypeDetail = FTableMgr.Instance.weaponTypeTable.FindRecord(rWeaponDetail.iResId);
                if (rWeaponTypeDetail != null) {
                    if (rWeaponTypeDetail.iWeaponType != (int)EWeaponType.WEAPON_SNIPER) {
                        if (!SwitchWeaponSniper()) {
                            mTutorialPhaseActive = false;
                            FPopMsgMgr.Instance.Show(
                            FTableMgr.Instance.GetPopMsgStr((int)POPUIMSGTABLE.TutorialMessages_CurrentWeaponNotSniper),
                            POPMSG_TYPE.OK,
                            FTableMgr.Instance.GetPopMsgStr((int)POPMSGDEFENITION.POP_OK),
                                                                          this.OnMsgBoxCallBack);
                        }
                    }
                }
            } else {
                if (!SwitchWeaponSniper()) {
                    mTutorialPhaseActive = false;
                    FPopMsgMgr.Instance.Show(
                    FTableMgr.Instance.GetPopMsgStr((int)POPUIMSGTABLE.TutorialMessages_CurrentWeaponNotSniper),
                    POPMSG_TYPE.OK,
                    FTableMgr.Instance.GetPopMsgStr((int)POPMSGDEFENITION.POP_OK),
                                                                  this.OnMsgBoxCallBack);
                }
            }
        }
    }

    /// <summary>
    /// Scans owned weapons in list order and switches to the first whose type record is
    /// WEAPON_SNIPER. With LoginControl.NET_TOGGLE the switch is requested from the server and
    /// mIsCurWaitingSwitchSinper is set; otherwise StorageModule switches at once. Returns false
    /// for an empty list or when no entry resolves to a sniper.
    /// </summary>
    private bool SwitchWeaponSniper() {
        List<int> rOwnWeaponIDList = StorageModule.Instance.GetOwnWeaponList();
        for (int iIndex = 0; iIndex < rOwnWeaponIDList.Count; iIndex++) {
            WeaponDetail_TssSdt rWeaponDetail = FWeaponUtil.Instance.GetWeaponDetail(rOwnWeaponIDList[iIndex]);
            if (rWeaponDetail != null) {
                tdrStruct.ResWeaponType rWeaponTypeDetail = FTableMgr.Instance.weaponTypeTable.FindRecord(rWeaponDetail.iResId);
                if (rWeaponTypeDetail != null) {
                    if (rWeaponTypeDetail.iWeaponType == (int)EWeaponType.WEAPON_SNIPER) {
                        if (LoginControl.NET_TOGGLE) {
                            FWeaponUtil.Instance.HandleWeaponReqSwitch(0, (int)EWeaponType.WEAPON_SNIPER, rOwnWeaponIDList[iIndex]);
                            mIsCurWaitingSwitchSinper = true;
                        } else {
                            StorageModule.Instance.OnPlayerSwitchWeapon(FRoleManager.Instance.GetActiveRoleGID(), rOwnWeaponIDList[iIndex], false);
                        }
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ends the whole tutorial whichever button was pressed, since isConfirmed is not read. It sets
    /// status DONE, phase TUTORIAL_END and TutorialDisabled, so Update goes idle, then hides the
    /// award panel and goes to level select.
    /// </summary>
    private void OnMsgBoxCallBack(bool isConfirmed) {
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        FGlobalMiscData.TutorialDisabled = true;

        if (mUIAwardPanel != null) {
            mUIAwardPanel.gameObject.SetActive(false);
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), null, null);
    }

    /// <summary>
    /// Each case first checks the global phase or a sub-phase, so an event arriving at the wrong
    /// step is ignored. The return value always comes from base.OnFireEvent, whichever case ran.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2) {
        switch (key) {
            case TutorialEventDefs.Tutorial_ENTER_HIREFRIENDS:
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WAITHIREFRIENDS) {
                    // Clears the guides left by EnterGame_ClickChuZheng, which ends the diamond
                    // phase without removing them.
                    ResetUIPanelWidget();
                    HireFriend_ReadyTutorial();
                }
                break;
            case TutorialEventDefs.Tutorial_SELECT_HIREFRIEND:
                // This is checked against the global phase, not mCurHireFriendsPhase. Picking a
                // friend during the 2.3 second countdown therefore jumps straight to the
                // enter-game guide, and the countdown stops because HireFriend_EnterGame changes
                // the phase.
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIHIREFRIENDS_USAGE) {
                    FPlayerReportMgr.SendPlayerReport((int)PlayerDataUploadDefenition.REPORT_TUTORIAL_NEWBIE_SELECT_LANSQUENET);
                    ResetUIPanelWidget();
                    HireFriend_EnterGame();
                }
                break;
            case TutorialEventDefs.Tutorial_CLICK_ENTERGAME:
                // Matched on the sub-phase because HireFriend_EnterGame has already moved the
                // global phase to TUTORIAL_TASKSYSWAIT by the time this click arrives.
                if (mCurHireFriendsPhase == HireFriendsUsagePhase.PHASE_CLICKENTERGAME) {
                    FPlayerReportMgr.SendPlayerReport((int)PlayerDataUploadDefenition.REPORT_TUTORIAL_NEWBIE_SELECT_LANSQUENET_COMFORM);
                    HireFriend_EndTutorial();
                }
                break;
            case TutorialEventDefs.Tutorial_UILEVELSELECT_CHANGE:
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
                    ResetUIPanelWidget();
                    // Delayed like the page-change steps below, so the level info widgets exist
                    // when EnterGame_ClickTiaoZhan looks them up.
                    TimeOutFunction(0.4f, EnterGame_ClickTiaoZhan);
                }
                break;
            case TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING:
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
                    // param1 carries the target state's Type; any state other than level select or
                    // fight prepare is ignored.
                    Type rType = param1 as Type;
                    if (rType == typeof(FFELevelSelectState)) {
                        ResetUIPanelWidget();
                        //等待UI加载完毕后，在显示指引(否则找不到UI控件)
                        TimeOutFunction(1f, EnterGame_SelectLevel);
                    } else if (rType == typeof(FFEFightPrepareState)) {
                        FPlayerReportMgr.SendPlayerReport((int)PlayerDataUploadDefenition.REPORT_TUTORIAL_NEWBIE_INTO_LEVEL);
                        ResetUIPanelWidget();
                        //等待UI加载完毕后，在显示指引(否则找不到UI控件)
                        TimeOutFunction(1f, EnterGame_SelectItem);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_UI_BUYBLESSING:
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
                    EnterGame_ClickChuZheng();
                }
                break;
            case TutorialEventDefs.Tutorial_UILOBBY_CLICK:
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
                    // param1 is unboxed straight to int, so this event must send a boxed int. Only
                    // 0 clears the guides, sets CurChapterIndex to 1 and chapter 1001, and focuses
                    // level 1001001.
                    if ((int)param1 == 0) {
                        ResetUIPanelWidget();

                        FGlobalMiscData.ProgressInfo.CurChapterIndex = 1;
                        FGlobalMiscData.ProgressInfo.CurChapterID = 1001;
                        FGameRoot.Instance.levelMgr.SetChapLevelFocus(1001, 1001001);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_HIREFRIENDS_EnterStorage:
                if (mCurHireFriendsPhase == HireFriendsUsagePhase.PHASE_CLICKENTERGAME) { //临时切换武器时使用，10.30确定用于伙伴栏漏点后直接切换武器
                    HireFriend_EndTutorial();
                }
                break;
            case TutorialEventDefs.Tutorial_ShowLansquent_ClickOK:
                // Continues to the add-team step only if OnDialogClickContinue opened the
                // Lansquenet showcase. popUIMgr was disabled there and is enabled again here.
                if (showRoleUsage == WaitShowRoleUsagePhase.WAITSHOW) {
                    showRoleUsage = WaitShowRoleUsagePhase.END;
                    FGameRoot.Instance.popUIMgr.Enable();
                    AddTeamRole_TipsShow();
                }
                break;
            default:
                break;
        }

        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// Re-checks the off-hand weapon after a switch. If it is still not a sniper, the phase is
    /// deactivated and the SwitchWeaponFailure popup ends the tutorial through OnMsgBoxCallBack; if
    /// it is a sniper, the waiting flag is cleared. Missing taken info, weapon detail or type
    /// record leaves both unchanged.
    /// </summary>
    protected void HandleUpdatePlayTeamInfo() {
        int iActiveGID = FRoleManager.Instance.GetActiveRoleGID();
        PlayListDetail rPlayDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(iActiveGID);

        if (rPlayDetail != null) {
            int iWeaponGID = rPlayDetail.iOffHandID;
            WeaponDetail_TssSdt rWeaponDetail = FWeaponUtil.Instance.GetWeaponDetail(iWeaponGID);
            if (rWeaponDetail != null) {
                tdrStruct.ResWeaponType rWeaponTypeDetail = FTableMgr.Instance.weaponTypeTable.FindRecord(rWeaponDetail.iResId);
                if (rWeaponTypeDetail != null) {
                    if (rWeaponTypeDetail.iWeaponType != (int)EWeaponType.WEAPON_SNIPER) {
                        mTutorialPhaseActive = false;
                        FPopMsgMgr.Instance.Show(
                            FTableMgr.Instance.GetPopMsgStr((int)POPUIMSGTABLE.TutorialMessages_SwitchWeaponFailure),
                            POPMSG_TYPE.OK,
                            FTableMgr.Instance.GetPopMsgStr((int)POPMSGDEFENITION.POP_OK),
                                                                          this.OnMsgBoxCallBack);
                    } else {
                        mIsCurWaitingSwitchSinper = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback of the dialog opened by EnterGame_Ready. With StorageModule present, popups are
    /// disabled and the first taken Lansquenet is shown in a showcase popup, which defers the
    /// add-team tip until ShowLansquent_ClickOK. With no Lansquenet, popups come back on and the
    /// tip runs now. Without StorageModule the tip runs directly.
    /// </summary>
    public void OnDialogClickContinue() {
        if (mAssisterDialog) {
            mAssisterDialog.CloseDialog();
        }
        if (mMaskPanel) {
            mMaskPanel.SetMaskNull();
        }

        if (StorageModule.Instance != null) {
            FGameRoot.Instance.popUIMgr.Disable();

            LansquenetDetail iLansquenetInfo = StorageModule.Instance.GetFirstLansquenetTaken();
            if (iLansquenetInfo != null) {
                FGameRoot.Instance.popUIMgr.PopExist(new FPopUILansquenetFlaunt(iLansquenetInfo.iResId, iLansquenetInfo.bQuality, iLansquenetInfo.wLevel));
                showRoleUsage = WaitShowRoleUsagePhase.WAITSHOW;

                if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.FlauntLansquenet != null) {
                    FFrontEndHUD.Instance.FlauntLansquenet.isTutorial = true;
                }
            } else {
                FGameRoot.Instance.popUIMgr.Enable();
                AddTeamRole_TipsShow();
            }
        } else {
            AddTeamRole_TipsShow();
        }
    }

    /// <summary>
    /// Acts only in UIGETDIAMOND_USAGE, so an OK on the showcase that arrives after the phase has
    /// changed starts nothing.
    /// </summary>
    public void AddTeamRole_TipsShow() {
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE) {
            EnterGame_ShowAssisterAddTeam();
        }
    }

    #region HireFreind
    FFrontEndHUD mFrontEndHUD;

    FGameAssistantTips mUIAssistantTips;

    /// <summary>
    /// Seconds left before HireFriend_SelectFriend runs; HireFriend_ReadyTutorial sets it to 2.3
    /// and HireFriend_Update counts it down.
    /// </summary>
    float mHireFriendsTime = 0;

    /// <summary>
    /// Arrow and mask objects read only by HighlightWidget; they are separate from mMaskPanel,
    /// which every other step uses.
    /// </summary>
    GameObject mUIArrowTips = null;
    GameObject mUIMaskPanel = null;

    FGameGuidTip mGuidTipsDialog;
    /// <summary>
    /// The last widget HighlightWidget moved under mUIMaskPanel, and the parent it had before the
    /// move.
    /// </summary>
    Transform mHighlightWidget;
    Transform mHighlightWidgetParent;

    /// <summary>
    /// Sub-step of the hire-friend flow. It keeps its last value after the flow ends, so later
    /// CLICK_ENTERGAME and EnterStorage events still match PHASE_CLICKENTERGAME.
    /// </summary>
    private HireFriendsUsagePhase mCurHireFriendsPhase;

    /// <summary>
    /// Counts down with NGUI's RealTime.deltaTime, which ignores the time scale. The &gt; 0 guard
    /// makes the selection fire once: after it runs the timer stays at or below zero and the phase
    /// or sub-phase has moved on.
    /// </summary>
    private void HireFriend_Update() {
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIHIREFRIENDS_USAGE) {
            if (mCurHireFriendsPhase == HireFriendsUsagePhase.PHASE_START) {
                if (mHireFriendsTime > 0) {
                    mHireFriendsTime = mHireFriendsTime - RealTime.deltaTime;
                    if (mHireFriendsTime <= 0) {
                        HireFriend_SelectFriend();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes sure the dialog, mask, finger and bubble exist and are closed, cleared or hidden. It
    /// then enters UIHIREFRIENDS_USAGE at PHASE_START, with a 2.3 second delay before the first
    /// friend is highlighted. It also turns off IsShowUITutorialTips and removes the hire-friend
    /// panel's own tutorial tips.
    /// </summary>
    private void HireFriend_ReadyTutorial() {
        if (mFrontEndHUD == null) {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }

        if (mAssisterDialog == null) {
            CreateTutorialDialog(null, true);
        }
        if (mAssisterDialog) {
            mAssisterDialog.CloseDialog();
        }
        if (mMaskPanel == null) {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel) {
            mMaskPanel.SetMaskNull();
        }
        if (mUIFingerClick == null) {
            CreateUIFingerClick(null);
        }
        if (mUIFingerClick) {
            mUIFingerClick.Hide();
        }

        if (mUIPaopaoTips == null) {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips) {
            mUIPaopaoTips.HidePaopao();
        }

        FGlobalMiscData.TutorialPhase = TutorialPhase.UIHIREFRIENDS_USAGE;
        mCurHireFriendsPhase = HireFriendsUsagePhase.PHASE_START;

        mHireFriendsTime = 2.3f;

        FGlobalMiscData.Instance.IsShowUITutorialTips = false;
        if (FFrontEndHUD.Instance._hireFriendPanel) {
            FFrontEndHUD.Instance.hireFriendPanel.DestroyTutorialTips();
        }
    }

    /// <summary>
    /// Highlights the first friend in the list, but only when it is free. A missing HUD ends the
    /// flow. A missing panel or scroll view, an empty list, a missing first item, a first entry
    /// with iPrice above zero, or a failed highlight skips to the enter-game guide instead.
    /// </summary>
    private void HireFriend_SelectFriend() {
        if (mFrontEndHUD == null) {
            HireFriend_EndTutorial();
            return;
        }

        FHireFriendPanel rHireFriendPanel = mFrontEndHUD.hireFriendPanel;
        if (rHireFriendPanel == null || rHireFriendPanel.scrollView == null) {
            HireFriend_EnterGame();
            return;
        }

        if (rHireFriendPanel.GetHireFriendCount() <= 0) {
            HireFriend_EnterGame();
            return;
        }

        Transform rTranform = rHireFriendPanel.scrollView.GetItemByItemIndex(0);
        if (rTranform == null) {
            HireFriend_EnterGame();
            return;
        }

        FHireFriendItem rHireFriendItem = rTranform.GetComponent<FHireFriendItem>();
        if (rHireFriendItem != null && rHireFriendItem.roleInfo != null && rHireFriendItem.roleInfo.iPrice > 0) {
            HireFriend_EnterGame();
            return;
        }

        if (HighlightUIWidget(rTranform) == false) {
            HireFriend_EnterGame();
            return;
        }

        UIDragScrollView rDragScrollView = rTranform.GetComponent<UIDragScrollView>();
        if (rDragScrollView) {
            rDragScrollView.enabled = false;
        }

        UIWidget widget = rTranform.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            // GetSides gives the left, top, right and bottom side points in mask space. The hole
            // is widened by 20 above and below and by 30 on the right; for example, sides at x
            // -100 and 100 and y 50 and -50 give the rect (-100, 70, 130, -70).
            int left = Mathf.RoundToInt(fourPoints[0].x);
            int top = Mathf.RoundToInt(fourPoints[1].y + 20);
            int right = Mathf.RoundToInt(fourPoints[2].x + 30);
            int bottom = Mathf.RoundToInt(fourPoints[3].y - 20);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIPaopaoTips) {
            if (widget != null && mMaskPanel != null) {
                Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);
                // The bubble is anchored by its top-left corner, 40 right of and 20 below the
                // bottom side point. Without a widget or mask it falls back to the current level
                // item's local position.
                mUIPaopaoTips.ShowPaopao(string_HireFriend_SelectFriendID, FUITutorialPaopao.Pivot.TopLeft, new Vector3(fourPoints[3].x + 40, fourPoints[3].y - 20, 0));
            } else {
                mUIPaopaoTips.ShowPaopao(string_HireFriend_SelectFriendID, FUITutorialPaopao.Pivot.TopLeft, mFrontEndHUD.levelPanel.curLevelItem.transform.localPosition);
            }
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(rTranform.gameObject);
        }
        if (rHireFriendPanel.scrollView != null) {
            FDebug.Log("Restore ScrollView is false");
            // The list is frozen so the highlighted item stays under the mask hole;
            // HireFriend_EnterGame enables it again.
            rHireFriendPanel.scrollView.enabled = false;
        }

        mCurHireFriendsPhase = HireFriendsUsagePhase.PHASE_SELECTFRIEND;
    }

    /// <summary>
    /// Disables and pauses the tutorial before anything else, so every return path below leaves
    /// Update idle and only events can continue the flow. It then re-enables the friend list frozen
    /// by HireFriend_SelectFriend and highlights ButtonEnterGame. A missing panel or button, or a
    /// failed highlight, ends the flow instead.
    /// </summary>
    private void HireFriend_EnterGame() {
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_TASKSYSWAIT;

        if (mFrontEndHUD == null) {
            HireFriend_EndTutorial();
            return;
        }

        FHireFriendPanel rHireFriendPanel = mFrontEndHUD.hireFriendPanel;
        if (rHireFriendPanel == null) {
            HireFriend_EndTutorial();
            return;
        }

        if (mFrontEndHUD.hireFriendPanel.scrollView != null) {
            FDebug.Log("Restore ScrollView is true");
            mFrontEndHUD.hireFriendPanel.scrollView.enabled = true;
        }

        if (rHireFriendPanel.ButtonEnterGame == null) {
            HireFriend_EndTutorial();
            return;
        }

        if (HighlightUIWidget(rHireFriendPanel.ButtonEnterGame.transform) == false) {
            HireFriend_EndTutorial();
            return;
        }

        UIWidget widget = rHireFriendPanel.ButtonEnterGame.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            // The hole is padded 30 left and right and 40 above, with the bottom edge unchanged;
            // sides -80, 20, 80, -20 give (-110, 60, 110, -20).
            int left = Mathf.RoundToInt(fourPoints[0].x - 30);
            int top = Mathf.RoundToInt(fourPoints[1].y + 40);
            int right = Mathf.RoundToInt(fourPoints[2].x + 30);
            int bottom = Mathf.RoundToInt(fourPoints[3].y);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIPaopaoTips) {
            if (widget != null && mMaskPanel != null) {
                Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);
                // The bubble is anchored by its bottom-right corner, 20 above the button's top
                // side point.
                mUIPaopaoTips.ShowPaopao(string_HireFriend_ClickEnterGameID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(fourPoints[1].x, fourPoints[1].y + 20, 0));
            } else {
                mUIPaopaoTips.ShowPaopao(string_HireFriend_ClickEnterGameID, FUITutorialPaopao.Pivot.BottomRight, mFrontEndHUD.levelPanel.curLevelItem.transform.localPosition);
            }
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(rHireFriendPanel.ButtonEnterGame.gameObject);
        }

        mCurHireFriendsPhase = HireFriendsUsagePhase.PHASE_CLICKENTERGAME;
    }

    /// <summary>
    /// Clears every guide, hides the mask and parks the tutorial in TUTORIAL_TASKSYSWAIT with
    /// status PAUSE and TutorialDisabled set. mCurHireFriendsPhase is left as it is.
    /// </summary>
    private void HireFriend_EndTutorial() {
        ResetUIPanelWidget();
        if (mMaskPanel) {
            mMaskPanel.HidePanel();
        }

        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_TASKSYSWAIT;
    }
    #endregion

    #region 进入游戏
    /// <summary>
    /// Set by EnterGame_ShowAssisterAddTeam. While it is true, EnterGame_Update counts
    /// fShowAssisterAniTime down from 1.5 seconds.
    /// </summary>
    private bool bIsShowAssisterAnimation = false;
    private float fShowAssisterAniTime = 1.5f;
    /// <summary>
    /// Collider on the current level item's friend entry. EnterGame_SelectLevel disables it, and
    /// EnterGame_ClickTiaoZhan and EnterGame_EndTutorial enable it again.
    /// </summary>
    BoxCollider levelFriendBoxCli = null;
    /*
     * 关卡选择主界面会加载UI Item
     * 选择完关卡后会自动弹出调整界面，这时再加载UI Item资源
     * 战斗界面会加载UI Item
     */
    private void EnterGame_Update() {
        // The flag is cleared when the countdown ends, so this runs once per animation: the icon
        // is put back, the tip shows, and the ButtonLevel guide follows 2 seconds later.
        if (bIsShowAssisterAnimation) {
            fShowAssisterAniTime -= RealTime.deltaTime;
            if (fShowAssisterAniTime <= 0) {
                bIsShowAssisterAnimation = false;

                EnterGame_HideAssisterAddTeam();

                TimeOutFunction(2f, EnterGame_ClickChuangGuan, true);
            }
        }
    }

    /// <summary>
    /// Sets up the diamond phase's helpers: the bubble and mask hidden, the finger created under
    /// the mask panel, the dialog under the UI camera. Without a HUD the phase closes at once. If
    /// no dialog can be made, the assister intro is skipped and ButtonLevel is guided directly;
    /// otherwise the dialog waits for OnDialogClickContinue.
    /// </summary>
    private void EnterGame_Ready() {
        if (mFrontEndHUD == null) {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }

        if (mFrontEndHUD == null) {
            EnterGame_ErrorClose();
            return;
        }

        if (mUIPaopaoTips == null) {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips) {
            mUIPaopaoTips.HidePaopao();
        }

        if (mMaskPanel == null) {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel) {
            mMaskPanel.HidePanel();
        }

        if (mUIFingerClick == null && mMaskPanel != null) {
            CreateUIFingerClick(mMaskPanel.gameObject);
        }
        if (mUIFingerClick) {
            mUIFingerClick.Hide();
        }

        if (mAssisterDialog == null) {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }

        if (mAssisterDialog == null) {
            EnterGame_ClickChuangGuan();
        } else {
            mAssisterDialog.ShowDialog(string_dialog_getassistID, OnDialogClickContinue);
        }
    }
    /// <summary>
    /// Tweens the assister icon toward ButtonMainRole inside the mask panel. If any listed piece is
    /// missing it skips to EnterGame_ClickChuangGuan. mAssisterDialog is read without a check, so
    /// it must already exist when this runs.
    /// </summary>
    private void EnterGame_ShowAssisterAddTeam() {
        if (mAssisterDialog.AssisterIcon == null || mMaskPanel == null || mFrontEndHUD.leftBottomPanel == null || mFrontEndHUD.leftBottomPanel.ButtonTeam == null) {
            EnterGame_ClickChuangGuan();
            return;
        }

        mAssisterDialog.AssisterIcon.parent = mMaskPanel.transform;
        TweenPosition tween = mAssisterDialog.AssisterIcon.GetComponent<TweenPosition>();
        if (tween) {
            tween.from = new Vector3(-100, 0, 0);
            // The tween runs in mask-panel space, so ButtonMainRole is briefly reparented to the
            // mask panel to read its localPosition there, then put back under its saved parent.
            Transform itemFather = mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform.parent;
            mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform.parent = mMaskPanel.transform;
            tween.to = mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform.localPosition;
            mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform.parent = itemFather;
            tween.enabled = true;
        }
        TweenAlpha tweenAlpha = mAssisterDialog.AssisterIcon.GetComponent<TweenAlpha>();
        if (tweenAlpha) {
            tweenAlpha.enabled = true;
        }
        TweenScale tweenScale = mAssisterDialog.AssisterIcon.GetComponent<TweenScale>();
        if (tweenScale) {
            tweenScale.enabled = true;
        }
        // Switching the object off and on sends it through Unity's disable and enable callbacks
        // after the tweens have been set up.
        mAssisterDialog.AssisterIcon.gameObject.SetActive(false);
        mAssisterDialog.AssisterIcon.gameObject.SetActive(true);

        bIsShowAssisterAnimation = true;
    }
    private void EnterGame_HideAssisterAddTeam() {
        // Shows the add-team tip for 2 seconds and plays the audio whose path FDefaultValues
        // stores under the tip ID written as a decimal string. It then moves the icon back under
        // the dialog and leaves it inactive.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(string_tips_assistaddteamID), 2f);

        OnPlayAudioClip(FDefaultValues.Instance.GetString(string_tips_assistaddteamID.ToString()), false);

        mAssisterDialog.AssisterIcon.parent = mAssisterDialog.transform;
        mAssisterDialog.AssisterIcon.gameObject.SetActive(true);
        mAssisterDialog.AssisterIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Guides the main page's ButtonLevel; a missing button or a failed highlight closes the
    /// diamond phase through EnterGame_ErrorClose.
    /// </summary>
    private void EnterGame_ClickChuangGuan() {
        ResetUIPanelWidget();

        if (mFrontEndHUD.mainPagePanel == null || mFrontEndHUD.mainPagePanel.ButtonLevel == null) {
            EnterGame_ErrorClose();
            return;
        }

        if (HighlightUIWidget(mFrontEndHUD.mainPagePanel.ButtonLevel.transform) == false) {
            EnterGame_ErrorClose();
            return;
        }

        UIWidget widget = mFrontEndHUD.mainPagePanel.ButtonLevel.GetComponent<UIWidget>();
        if (mUIPaopaoTips) {
            Vector3 buttonPosition = mFrontEndHUD.mainPagePanel.ButtonLevel.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_tips_clickChuangguanID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(buttonPosition.x + 30, buttonPosition.y + 50, 0));
        }
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            // 15 units of padding on every side; sides -60, 20, 60, -20 give (-75, 35, 75, -35).
            int left = Mathf.RoundToInt(fourPoints[0].x - 15);
            int top = Mathf.RoundToInt(fourPoints[1].y + 15);
            int right = Mathf.RoundToInt(fourPoints[2].x + 15);
            int bottom = Mathf.RoundToInt(fourPoints[3].y - 15);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIFingerClick != null && widget != null) {
            mUIFingerClick.Show(widget.gameObject);
        }
    }

    /// <summary>
    /// Runs 1 second after the level-select state opens. It freezes the level list's scroll view so
    /// the current item stays in the hole, then highlights that item; EnterGame_ClickTiaoZhan turns
    /// the scroll view back on.
    /// </summary>
    private void EnterGame_SelectLevel() {
        if (mFrontEndHUD.levelPanel == null) {
            EnterGame_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.curLevelItem == null) {
            EnterGame_ErrorClose();
            return;
        }

        UIDragScrollView rDragScrollView = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIDragScrollView>();
        if (rDragScrollView != null && rDragScrollView.scrollView != null) {
            rDragScrollView.scrollView.enabled = false;
        }

        if (HighlightUIWidget(mFrontEndHUD.levelPanel.curLevelItem.transform) == false) {
            EnterGame_ErrorClose();
            return;
        }

        UIWidget widget = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            // The hole is widened by 40 on the left and below, pulled in by 60 on the right, and
            // left flush on top; sides -100, 50, 100, -50 give (-140, 50, 40, -90).
            int left = Mathf.RoundToInt(fourPoints[0].x - 40);
            int top = Mathf.RoundToInt(fourPoints[1].y);
            int right = Mathf.RoundToInt(fourPoints[2].x - 60);
            int bottom = Mathf.RoundToInt(fourPoints[3].y - 40);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIPaopaoTips) {
            Vector3 levelItemPos = mFrontEndHUD.levelPanel.curLevelItem.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_tips_clickLevelID, FUITutorialPaopao.Pivot.TopRight, new Vector3(levelItemPos.x - 10, levelItemPos.y - 100, 0));
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(mFrontEndHUD.levelPanel.curLevelItem.gameObject);
        }
        if (mFrontEndHUD.levelPanel.curLevelItem.FriendItemEvent != null) {
            levelFriendBoxCli = mFrontEndHUD.levelPanel.curLevelItem.FriendItemEvent.gameObject.GetComponent<BoxCollider>();
            if (levelFriendBoxCli != null) levelFriendBoxCli.enabled = false;
        }
    }

    /// <summary>
    /// Runs 0.4 seconds after the level selection changes. It requires levelInfo.btnStart,
    /// re-enables the scroll view frozen by EnterGame_SelectLevel, and highlights btnStart with 20
    /// units of padding. After Show places the finger, its local position is moved to (50, -5).
    /// </summary>
    private void EnterGame_ClickTiaoZhan() {
        if (mFrontEndHUD.levelPanel == null) {
            EnterGame_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.levelInfo == null) {
            EnterGame_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.levelInfo.btnStart == null) {
            EnterGame_ErrorClose();
            return;
        }

        UIDragScrollView rDragScrollView = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIDragScrollView>();
        if (rDragScrollView != null && rDragScrollView.scrollView != null) {
            rDragScrollView.scrollView.enabled = true;
        }

        if (HighlightUIWidget(mFrontEndHUD.levelPanel.levelInfo.btnStart.transform) == false) {
            EnterGame_ErrorClose();
            return;
        }

        UIWidget widget = mFrontEndHUD.levelPanel.levelInfo.btnStart.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            int left = Mathf.RoundToInt(fourPoints[0].x - 20);
            int top = Mathf.RoundToInt(fourPoints[1].y + 20);
            int right = Mathf.RoundToInt(fourPoints[2].x + 20);
            int bottom = Mathf.RoundToInt(fourPoints[3].y - 20);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIPaopaoTips) {
            Vector3 btnStartPos = mFrontEndHUD.levelPanel.levelInfo.btnStart.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_tips_clickTiaozhanID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(btnStartPos.x, btnStartPos.y + 50, 0));
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(mFrontEndHUD.levelPanel.levelInfo.btnStart.gameObject);
            mUIFingerClick.transform.localPosition = new Vector3(50, -5, 0);
        }

        // The friend entry can be tapped again once a level is chosen.
        if (levelFriendBoxCli != null) levelFriendBoxCli.enabled = true;
    }

    /// <summary>
    /// Runs 1 second after the fight-prepare state opens. The two cases in the comment below are
    /// told apart by whether the blessing button has a parent. With a parent, the parent is
    /// highlighted and its drag is turned off; without one, the button itself is highlighted. The
    /// mask hole follows the same choice with 20 units of padding, but the bubble shows only in the
    /// parent case.
    /// </summary>
    private void EnterGame_SelectItem() {
        if (mFrontEndHUD.fightPrepare == null) {
            EnterGame_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.ButtonBlessingItem == null) {
            EnterGame_ErrorClose();
            return;
        }

        Transform fightPrepareTransform = mFrontEndHUD.fightPrepare.ButtonBlessingItem.transform;
        /**
         * 属性丹可能在显示中，也可能在抽奖中，两种情况下指引不同。
         */
        Transform scrollView = mFrontEndHUD.fightPrepare.ButtonBlessingItem.transform.parent;
        if (scrollView != null) { //在抽奖中
            if (HighlightUIWidget(scrollView) == false) {
                EnterGame_ErrorClose();
                return;
            }
            UIDragScrollView rDragScrollView = scrollView.GetComponent<UIDragScrollView>();
            if (rDragScrollView != null && rDragScrollView.scrollView != null) {
                rDragScrollView.enabled = false;
            }
        } else {
            if (HighlightUIWidget(fightPrepareTransform) == false) {
                EnterGame_ErrorClose();
                return;
            }
        }

        UIWidget widget = fightPrepareTransform.GetComponent<UIWidget>();
        if (mMaskPanel) {
            if (scrollView) {
                UIWidget itemWidget = scrollView.GetComponent<UIWidget>();
                Vector3[] fourPoints = itemWidget.GetSides(mMaskPanel.transform);

                int left = Mathf.RoundToInt(fourPoints[0].x - 20);
                int top = Mathf.RoundToInt(fourPoints[1].y + 20);
                int right = Mathf.RoundToInt(fourPoints[2].x + 20);
                int bottom = Mathf.RoundToInt(fourPoints[3].y - 20);
                mMaskPanel.SetMaskRect(left, top, right, bottom);
            } else {
                Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

                int left = Mathf.RoundToInt(fourPoints[0].x - 20);
                int top = Mathf.RoundToInt(fourPoints[1].y + 20);
                int right = Mathf.RoundToInt(fourPoints[2].x + 20);
                int bottom = Mathf.RoundToInt(fourPoints[3].y - 20);
                mMaskPanel.SetMaskRect(left, top, right, bottom);
            }
        }
        if (mUIPaopaoTips != null && scrollView != null) {
            Vector3 btnStartPos = scrollView.localPosition;
            mUIPaopaoTips.ShowPaopao(string_tips_selectItemID, FUITutorialPaopao.Pivot.TopRight, new Vector3(btnStartPos.x + 200, btnStartPos.y - 50, 0));
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(fightPrepareTransform.gameObject);
        }

        // Freezes the item list's UIScrollView; EnterGame_ClickChuZheng enables it again.
        if (mFrontEndHUD.fightPrepare.itemRoot != null && mFrontEndHUD.fightPrepare.itemRoot.transform.parent != null) {
            UIScrollView rScrollView = mFrontEndHUD.fightPrepare.itemRoot.transform.parent.GetComponent<UIScrollView>();
            if (rScrollView) {
                FDebug.Log("Restore ScrollView is false");
                rScrollView.enabled = false;
            }
        }

        //属性丹需要保证按钮出征按钮的可见性
        if (mFrontEndHUD.fightPrepare.BllessingObject != null && mFrontEndHUD.fightPrepare.ButtonStartGame != null) {
            // BllessingObject is moved under ButtonStartGame, with its world position saved before
            // the reparent and written back after, so it stays where it was on screen.
            Vector3 tagPos = mFrontEndHUD.fightPrepare.BllessingObject.transform.position;
            mFrontEndHUD.fightPrepare.BllessingObject.transform.parent = mFrontEndHUD.fightPrepare.ButtonStartGame;
            mFrontEndHUD.fightPrepare.BllessingObject.transform.position = tagPos;
        }
    }

    /// <summary>
    /// Triggered by the blessing purchase event. It restores the item list scroll and highlights
    /// ButtonStartGame with 20 units of padding, with the finger offset to (55, 0). It then ends
    /// the phase at once: the guide stays on screen while the phase becomes
    /// TUTORIAL_WAITHIREFRIENDS, and the ENTER_HIREFRIENDS handler clears it later.
    /// </summary>
    private void EnterGame_ClickChuZheng() {
        ResetUIPanelWidget();

        if (mFrontEndHUD.fightPrepare != null && mFrontEndHUD.fightPrepare.itemRoot != null && mFrontEndHUD.fightPrepare.itemRoot.transform.parent != null) {
            UIScrollView rScrollView = mFrontEndHUD.fightPrepare.itemRoot.transform.parent.GetComponent<UIScrollView>();
            if (rScrollView) {
                FDebug.Log("Restore ScrollView is true");
                rScrollView.enabled = true;
            }
        }

        if (mFrontEndHUD.fightPrepare == null) {
            EnterGame_ErrorClose();
            return;
        }

        if (HighlightUIWidget(mFrontEndHUD.fightPrepare.ButtonStartGame) == false) {
            EnterGame_ErrorClose();
            return;
        }

        UIWidget widget = mFrontEndHUD.fightPrepare.ButtonStartGame.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null) {
            Vector3[] fourPoints = widget.GetSides(mMaskPanel.transform);

            int left = Mathf.RoundToInt(fourPoints[0].x - 20);
            int top = Mathf.RoundToInt(fourPoints[1].y + 20);
            int right = Mathf.RoundToInt(fourPoints[2].x + 20);
            int bottom = Mathf.RoundToInt(fourPoints[3].y - 20);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIPaopaoTips) {
            Vector3 btnStartPos = mFrontEndHUD.fightPrepare.ButtonStartGame.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_tips_clickChuzhengID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(btnStartPos.x + 40, btnStartPos.y + 50, 0));
        }
        if (mUIFingerClick) {
            mUIFingerClick.Show(mFrontEndHUD.fightPrepare.ButtonStartGame.gameObject);
            mUIFingerClick.transform.localPosition = new Vector3(55, 0, 0);
        }

        EnterGame_EndTutorial();
    }
    /// <summary>
    /// Normal and error ends meet here. The friend collider is restored, UI tutorial tips are
    /// turned back on, and the phase is set to the one Tutorial_ENTER_HIREFRIENDS waits for.
    /// </summary>
    private void EnterGame_EndTutorial() {
        if (levelFriendBoxCli != null) levelFriendBoxCli.enabled = true;
        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITHIREFRIENDS;
    }

    /// <summary>
    /// A failure still moves on to the hire-friend wait instead of stopping the tutorial; the
    /// guides are cleared and the mask hidden first.
    /// </summary>
    private void EnterGame_ErrorClose() {
        ResetUIPanelWidget();
        if (mMaskPanel) {
            mMaskPanel.HidePanel();
        }

        EnterGame_EndTutorial();
    }
    #endregion

    #region UsagePhase
    /// <summary>
    /// Runs before each new step so the previous step's mask hole, bubble and finger are gone
    /// before the next ones are placed.
    /// </summary>
    private void ResetUIPanelWidget() {
        RestoreUIWidget();
        if (mMaskPanel) {
            mMaskPanel.SetMaskNull();
        }
        if (mUIPaopaoTips) {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIFingerClick) {
            mUIFingerClick.Hide();
        }
    }

    /// <summary>
    /// Tracks the Lansquenet showcase between OnDialogClickContinue and the ShowLansquent_ClickOK
    /// event.
    /// </summary>
    enum WaitShowRoleUsagePhase {
        START = 0,
        WAITSHOW = 1,
        END = 2,
    }

    /// <summary>
    /// Sub-steps of the hire-friend flow, stored in mCurHireFriendsPhase.
    /// </summary>
    enum HireFriendsUsagePhase {
        PHASE_START = 0,
        PHASE_SELECTFRIEND = 1,
        PHASE_CLICKENTERGAME = 2,
        PHASE_END = 3,
    }

    #endregion
    /// <summary>
    /// Moves the widget under mUIMaskPanel, storing the widget and its old parent, and switches it
    /// off and on so it passes through Unity's disable and enable callbacks under its new parent.
    /// If mUIArrowTips exists, it is parented to arrowTarget (or to the widget when none is given),
    /// its NGUI depth is adjusted by 1020, and it is reset to zero position, unit scale and no
    /// rotation. Returns false with no change when the panel or the widget is null.
    /// </summary>
    private bool HighlightWidget(Transform widget, Transform arrowTarget = null) {
        if (mUIMaskPanel == null) {
            return false;
        }
        if (widget == null) {
            return false;
        }

        #region 获取更新需要的数据
        mHighlightWidget = widget;
        mHighlightWidgetParent = widget.parent;

        widget.parent = mUIMaskPanel.transform;
        widget.gameObject.SetActive(false);
        widget.gameObject.SetActive(true);

        if (mUIArrowTips) {
            if (arrowTarget) {
                mUIArrowTips.transform.parent = arrowTarget;
            } else {
                mUIArrowTips.transform.parent = widget;
            }
            NGUITools.AdjustDepth(mUIArrowTips, 1020);
            mUIArrowTips.transform.localPosition = Vector3.zero;
            mUIArrowTips.transform.localScale = Vector3.one;
            mUIArrowTips.transform.localRotation = Quaternion.identity;
        }
        #endregion

        return true;
    }
}
