/*
 * Runs the end-of-match PVP result screen: win or lose panels, team scores, per-player rows, a
 * pop-up for acting on one selected player, and a row of action buttons that fade in after a
 * delay. Show is the entry point: it stores the result on the PVP result manager, fills scores and
 * rows, hides the buttons and starts a timer that Update polls. When the timer expires, ResetBtn
 * picks and lays out the buttons and their fade tweens start. ShowPopTips stores the chosen
 * player's id, name and AI flag, which the friend, blacklist and report handlers read later. A
 * second class shows each team member's per-sub-level drops from a multi-player PVE settle
 * message.
 */
using protocol;
using System;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using UnityEngine;

public class FPVPUIResultNew : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Seconds between Show and the button reveal. Update measures it with
    /// Time.realtimeSinceStartup, so a paused or slowed Time.timeScale does not delay it.
    /// </summary>
    public const float BTN_SHOW_DELAY_TIME = 1f;
    /// <summary>
    /// Name of the player last picked in ShowPopTips. It is trimmed and converted to bytes only
    /// when a blacklist request is sent.
    /// </summary>
    private string popTipsNameStr = string.Empty;
    private FPVPResultManger resultMgr;
    public FPVPUIPlayerResultInfo[] mySelfInfoList;
    public GameObject winPart;
    public GameObject failPart;
    public GameObject winGainScorePart;
    public GameObject failGainScorePart;
    /// <summary>
    /// Rows for our team. UpdatePlayerListMatchMode walks this array by index and fills
    /// rightItemList at the same index, so both arrays are used as parallel row sets.
    /// </summary>
    public FPVPPersonInfo[] leftItemList;
    public FPVPPersonInfo[] rightItemList;
    public UILabel ourTeamScoreLabel;
    public UILabel enemyTeamScoreLabel;
    public GameObject popTipsGo;
    public UISprite popTipDisableSp;
    public UILabel popTipsName;
    public GameObject btnAddFriend;
    public GameObject btnReport;
    /// <summary>
    /// Set together with popTipsFriendId and popTipsNameStr by ShowPopTips. These describe the
    /// target of the friend, blacklist and report buttons until the next ShowPopTips call.
    /// </summary>
    private bool popTipsFriendIsAI;
    private ulong popTipsFriendId;
    /// <summary>
    /// Loaded on the first report click and reused afterwards. ReportSuccessCallBack hides it.
    /// </summary>
    private FReportPanel freportPanel;
    public FUIPvpResultPopInfo detailPopObject;
    public GameObject playerListObject;
    /// <summary>
    /// Hidden while the detail pop-up is open and shown again with the player list.
    /// </summary>
    public GameObject[] topArrowObject;
    public GameObject WinAddScoreArrowObject;
    public GameObject FailAddScoreArrowObject;
    public GameObject btnOK;
    public TweenAlpha okTweenAlpha;
    public UISprite okSprite;
    public GameObject btnShow;
    public TweenAlpha showTweenAlpha;
    public UISprite showSprite;
    public GameObject btnGetTaskAward;
    public TweenAlpha getAwardTweenAlpha;
    public UISprite getAwardSprite;
    public GameObject btnAgain;
    public TweenAlpha againTweenAlpha;
    public UISprite againSprite;
    /// <summary>
    /// Team sizes from the last online UpdatePlayerListMatchMode call. OnClickShow passes them to
    /// the share panels. The offline branch does not update them.
    /// </summary>
    private int leftCount;
    private int rightCount;
    /// <summary>
    /// startTime, durTime and isCheckShowBtn form the delayed-reveal timer. Show arms it and Update
    /// disarms it once the delay has passed.
    /// </summary>
    private float startTime;
    private float durTime;
    private bool isCheckShowBtn;
    /// <summary>
    /// The same list is passed to every SetPersonInfo call, so all left and right rows share it.
    /// </summary>
    private List<int> usedAIIconList = new List<int>();
    public TweenAlpha acionEnd;
    public GameObject lockBg;
    public GameObject weaponDetailPanel;
    public UILabel weaponName;
    public UILabel weaponDetail;
    public UITexture weaponTex;
    public GameObject weaponDetailLock;
    public GameObject blacklistLock;
    public GameObject shareAward;

    /// <summary>
    /// Starts the panel hidden and registers it with the player HUD when a HUD exists. Event
    /// listeners follow the panel's enabled state through OnEnable and OnDisable.
    /// </summary>
    public void Awake()
    {
        this.resultMgr = FPVPManger.Instance.ResultMgr;
        base.gameObject.SetActive(false);
        if ((FPlayerController.Instance != null) && (FPlayerController.Instance.myHUD != null))
        {
            FPlayerController.Instance.myHUD.PVPResuktNewUI = this;
        }
        if (this.detailPopObject != null)
        {
            this.detailPopObject.gameObject.SetActive(false);
        }
        if (this.playerListObject != null)
        {
            this.playerListObject.SetActive(true);
        }
        // The last argument marks the NGUI delegate as one-shot. lockBg is therefore hidden only
        // on the first time acionEnd finishes.
        EventDelegate.Add(this.acionEnd.onFinished, new EventDelegate.Callback(this.CloseLockBg), true);
        if (this.weaponDetailPanel != null)
        {
            this.weaponDetailPanel.SetActive(false);
        }
        // Clicking the lock object behind the weapon detail closes that detail again.
        UIEventListener.Get(this.weaponDetailLock).onClick = new UIEventListener.VoidDelegate(this.CloseDetailBg);
        if (this.blacklistLock)
        {
            // blacklistLock is visible while the function lock check returns true.
            this.blacklistLock.SetActive(FGlobalMiscData.Instance.CheckFuncLock(EFuncLockType.EFunc_UnLock24));
        }
    }

    public void AttachEvent()
    {
        // Keeps the same three event keys as DetachEvent and the cases in OnFireEvent. A key added
        // to one of these places must be added to all three.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, 0xa8d, 0, false);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, 0x15db, 0, false);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, 0x13ed, 0, false);
    }

    public void CloseDetailBg(GameObject go)
    {
        if (this.weaponDetailPanel != null)
        {
            this.weaponDetailPanel.SetActive(false);
        }
    }

    public void CloseLockBg()
    {
        if (this.lockBg != null)
        {
            this.lockBg.SetActive(false);
        }
    }

    public void ClosePopTips()
    {
        if (this.popTipsGo)
        {
            this.popTipsGo.SetActive(false);
        }
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 0xa8d);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 0x15db);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 0x13ed);
    }

    /// <summary>
    /// Every key gets the same priority, 0, matching the value passed when the listeners are
    /// attached.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Confirmation result from AddToBlacklist. The request is sent only on a positive answer and
    /// uses the id and name stored by ShowPopTips.
    /// </summary>
    private void OnCheckAddToBlacklist(bool isTrue)
    {
        if (isTrue)
        {
            FGameRoot.Instance.friendSysManager.HandleAddToBlacklistReq(this.popTipsFriendId, FTableMgr.StringToBytes(this.popTipsNameStr.Trim()));
        }
    }

    private void OnDisable()
    {
        this.DetachEvent();
    }

    private void OnEnable()
    {
        this.AttachEvent();
    }

    /// <summary>
    /// Handles the three attached keys and ignores any other key. It returns false in every case,
    /// handled or not.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case 0xa8d:
                // Buttons are re-laid out only while the share panel is one of these four PVP
                // states. For example, the share button drops out and the others re-center once
                // IsShareAllDone becomes true.
                if (((FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPONE) || (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPTWO)) || ((FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPFOUR) || (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPFIVE)))
                {
                    this.ResetBtn();
                }
                break;

            case 0x15db:
                // param1 must hold a boxed ulong, because unboxing it as any other type throws
                // InvalidCastException. Guild info is refreshed only when the player is in a guild
                // and the event names the local player's id.
                if ((FGuildManager.Instance.IsAddedGuild() && (param1 != null)) && (FGlobalPlayerData.Instance.PlayerGid == ((ulong) param1)))
                {
                    this.detailPopObject.RefreshGuildInfo();
                }
                break;

            case 0x13ed:
                // A successful report closes both the report panel and the player pop-up.
                this.ReportSuccessCallBack();
                break;
        }
        return false;
    }

    public void OnClickAddBlacklist()
    {
        // Function lock EFunc_UnLock24 is the same check that shows blacklistLock in Awake.
        if (FGlobalMiscData.Instance.CheckFuncLock(EFuncLockType.EFunc_UnLock24))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f, 0f, 0f);
        }
        else
        {
            // The blacklist request itself is deferred to OnCheckAddToBlacklist, which runs with
            // the user's answer.
            FGameRoot.Instance.friendSysManager.AddToBlacklist(this.popTipsFriendId, new POPMSG_CALLBACK(this.OnCheckAddToBlacklist));
        }
    }

    public void OnClickAddFriend()
    {
        // Already-friends get no request and no message. ShowPopTips shows popTipDisableSp for
        // that case instead.
        if (!FFriendSysManager.Instance.IsFriend(this.popTipsFriendId))
        {
            FFriendSysManager.Instance.ApplyAddFriend(this.popTipsFriendId, this.popTipsFriendIsAI);
        }
    }

    public void OnClickAgain()
    {
        // Each exit button ignores clicks while the front end is loading, so repeated taps cannot
        // start a second quit.
        if (!FPlayerController.Instance.bLoadingFrontEnd)
        {
            // The current room type and match subtype are stored before quitting, so matching can
            // restart with the same settings after the menu loads.
            FPVPManger.Instance.isReEnterMatch = true;
            FPVPManger.Instance.reEnterRoomType = FPVPManger.Instance.roomType;
            FPVPManger.Instance.reEnterSubRoomType = FPVPManger.Instance.matchSubType;
            FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
        }
    }

    public void OnClickGetTaskAward()
    {
        if (!FPlayerController.Instance.bLoadingFrontEnd)
        {
            if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
            {
                // In online mode, leaves the PVE team first when required, then quits to the main
                // menu with the daily task target.
                if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true))
                {
                    FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
                }
                FPlayerController.Instance.QuitToMainMenu(EExitGameType.OpenDailyTask);
            }
            else
            {
                // Outside online mode, a single-button message is shown instead, and QuitGame runs
                // with its answer.
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700061), POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(this.QuitGame), null, null, 0, false, null, null);
            }
        }
    }

    public void OnClickOK()
    {
        if (!FPlayerController.Instance.bLoadingFrontEnd)
        {
            if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
            {
                FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
            }
            else
            {
                // The offline path asks a two-choice question with custom button labels. QuitGame
                // receives true or false and picks the exit route.
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700512), POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(this.QuitGame), FTableMgr.Instance.GetPopMsgStr(700510), FTableMgr.Instance.GetPopMsgStr(700511), 0, false, null, null);
            }
        }
    }

    public void OnClickReport()
    {
        // The report panel needs this UI camera path. If the object is missing, the error is
        // logged and nothing opens.
        GameObject uiCamera = GameObject.Find("ObleRoUIRoot/UICamera");
        if (null == uiCamera)
        {
            FFileLogger.LogError("FPVPUIResault::OnClickReport() uiCmare is null");
        }
        else
        {
            // Loads the in-game report panel only once. A failed load leaves the field null, so
            // the next click tries again.
            if ((this.freportPanel == null) && (FPlayerPrefabLoader.Instance != null))
            {
                GameObject reportPanelObject = FPlayerPrefabLoader.Instance.LoadReportInGamePanel();
                if (reportPanelObject != null)
                {
                    this.freportPanel = reportPanelObject.GetComponent<FReportPanel>();
                }
            }
            if (null == this.freportPanel)
            {
                FFileLogger.LogError("FPVPUIResault::OnClickReport() freportPanel is null");
            }
            else
            {
                // Reports the player stored by ShowPopTips and passes the current battle id.
                this.freportPanel.ShowReportPanel(CSReportType.CS_REPORT_PVP, this.popTipsFriendId, null, FPVPManger.Instance.pvpBattleId);
            }
        }
    }

    public void OnClickShow()
    {
        // Sharing needs a win in a non-local mode. The KOF check runs before the room type checks,
        // so a KOF match always uses the five-player share panel. Room types with no branch here
        // open nothing.
        if (FPVPManger.Instance.ResultMgr.IsNowWin && (FPVPManger.Instance.PVPNetMode != EPVPNetMode.PVP_MODE_LOCAL))
        {
            if (FPVPManger.Instance.IsLansquenetKOF())
            {
                if ((FPlayerController.Instance.myHUD != null) && (FPlayerController.Instance.myHUD.sharePVPWinFive != null))
                {
                    FPlayerController.Instance.myHUD.sharePVPWinFive.Show(this.leftItemList, this.leftCount, this.rightItemList, this.rightCount);
                }
            }
            else if (FPVPManger.Instance.roomType == RoomType.RoomType_3V3)
            {
                if ((FPlayerController.Instance.myHUD != null) && (FPlayerController.Instance.myHUD.sharePVPWinFour != null))
                {
                    FPlayerController.Instance.myHUD.sharePVPWinFour.Show(this.leftItemList, this.leftCount, this.rightItemList, this.rightCount);
                }
            }
            else if (FPVPManger.Instance.roomType == RoomType.RoomType_5V5)
            {
                if ((FPlayerController.Instance.myHUD != null) && (FPlayerController.Instance.myHUD.sharePVPWinFive != null))
                {
                    FPlayerController.Instance.myHUD.sharePVPWinFive.Show(this.leftItemList, this.leftCount, this.rightItemList, this.rightCount);
                }
            }
            else if ((FPVPManger.Instance.roomType == RoomType.RoomType_1V1Normal) || (FPVPManger.Instance.roomType == RoomType.RoomType_1V1Rank))
            {
                if ((FPlayerController.Instance.myHUD != null) && (FPlayerController.Instance.myHUD.sharePVPWinOne != null))
                {
                    FPlayerController.Instance.myHUD.sharePVPWinOne.Show(this.leftItemList, this.leftCount, this.rightItemList, this.rightCount);
                }
            }
            else if (((FPVPManger.Instance.roomType == RoomType.RoomType_2V2Normal) || (FPVPManger.Instance.roomType == RoomType.RoomType_2V2Rank)) && ((FPlayerController.Instance.myHUD != null) && (FPlayerController.Instance.myHUD.sharePVPWinTwo != null)))
            {
                FPlayerController.Instance.myHUD.sharePVPWinTwo.Show(this.leftItemList, this.leftCount, this.rightItemList, this.rightCount);
            }
        }
    }

    public void OnClickShowDetailObject()
    {
        // In happy mode or observer mode the detail pop-up never opens, and the top arrows stay as
        // they are.
        if (!FPVPManger.Instance.IsHappyMode() && !FPVPManger.Instance.IsObMode())
        {
            if (this.detailPopObject != null)
            {
                this.detailPopObject.gameObject.SetActive(true);
            }
            for (int i = 0; i < this.topArrowObject.Length; i++)
            {
                if (this.topArrowObject[i] != null)
                {
                    this.topArrowObject[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Reverses OnClickShowDetailObject without a mode check, so it can always restore the player
    /// list view.
    /// </summary>
    public void OnClickShowPlayerListObject()
    {
        if (this.detailPopObject != null)
        {
            this.detailPopObject.gameObject.SetActive(false);
        }
        for (int i = 0; i < this.topArrowObject.Length; i++)
        {
            if (this.topArrowObject[i] != null)
            {
                this.topArrowObject[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// On confirm, exits to the mode screen, resets tasks with 0 and resumes the game. Otherwise it
    /// flips CurOperateID (0 becomes 1, any other value becomes 0), uploads settings and exits to
    /// the free-move tutorial.
    /// </summary>
    public void QuitGame(bool confirmed)
    {
        if (confirmed)
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
            FTaskManager.ClearAndInitTasksWith(0);
            FGameRoot.ResumeGame(0);
        }
        else
        {
            if (FGlobalMiscData.Instance.CurOperateID == 0)
            {
                FGlobalMiscData.Instance.CurOperateID = 1;
            }
            else
            {
                FGlobalMiscData.Instance.CurOperateID = 0;
            }
            FGlobalMiscData.Instance.UploadUserSetting();
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.FreeMoveTutorial);
        }
    }

    private void RefreshShareAward()
    {
        if (this.shareAward)
        {
            // The share award marker is shown while any one of these five share states is active.
            // It is hidden when none of them is active.
            if ((((FShareManager.Instance.CheckActiveState(3) || FShareManager.Instance.CheckActiveState(4)) || FShareManager.Instance.CheckActiveState(5)) || FShareManager.Instance.CheckActiveState(6)) || FShareManager.Instance.CheckActiveState(0))
            {
                this.shareAward.SetActive(true);
            }
            else
            {
                this.shareAward.SetActive(false);
            }
        }
    }

    private void ReportSuccessCallBack()
    {
        if (null != this.freportPanel)
        {
            this.freportPanel.Hide();
        }
        this.ClosePopTips();
    }

    /// <summary>
    /// Decides which of the four buttons are visible and centers the visible ones. In observer mode
    /// only OK remains.
    /// </summary>
    private void ResetBtn()
    {
        bool showAgain;
        bool showGetTaskAward;
        bool showShare;
        if (FPVPManger.Instance.IsObMode())
        {
            showAgain = false;
            showGetTaskAward = false;
            showShare = false;
        }
        else
        {
            // Again is offered only to a single player, and not in free-move PVP with a non-normal
            // match subtype.
            showAgain = FPVPManger.Instance.IsSinglePlayer();
            if (FGlobalMiscData.Instance.IsFreeMovePVP() && (FPVPManger.Instance.matchSubType != PVPMatchSubType.PVPMatchSubType_NORMAL))
            {
                showAgain = false;
            }
            // Get Task Award needs a completed task in series 2 and online mode.
            showGetTaskAward = FTaskSysMgr.Instance.HasTaskDoneBySeries(2) && (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE);
            // Share needs a win, a non-review and non-guest login, a non-local mode, and at least
            // one share not yet done.
            showShare = (((FPVPManger.Instance.ResultMgr.IsNowWin && !FGlobalMiscData.Instance.isAppleReview) && (!FGlobalMiscData.Instance.IsGuestLogin && (FPVPManger.Instance.PVPNetMode != EPVPNetMode.PVP_MODE_LOCAL))) && (!FShareManager.Instance.IsShareAllDone() && !FPVPManger.Instance.IsObMode()));
        }
        // Count of buttons that will be visible. OK always counts as 1, and each flag adds 1. With
        // all flags true, visibleCount is 4.
        int visibleCount = ((1 + (showAgain ? 1 : 0)) + (showGetTaskAward ? 1 : 0)) + (showShare ? 1 : 0);
        // slot is incremented before each x is computed, so the first placed button uses slot 1.
        int slot = 0;
        float spacing = 206f;
        if (this.btnOK)
        {
            this.btnOK.SetActive(true);
            slot++;
            // Spaces the visible buttons 206 units apart, centred on x = 0. Each button's x is
            // (visibleCount-1)*(-103) + (slot-1)*206. With 3 buttons the slots are -206, 0 and 206. The
            // slot order is always OK, Again, GetTaskAward, Show.
            this.btnOK.transform.localPosition = new Vector3(((visibleCount - 1) * (-spacing / 2f)) + ((slot - 1) * spacing), this.btnOK.transform.localPosition.y, this.btnOK.transform.localPosition.z);
        }
        if (this.btnAgain)
        {
            if (showAgain)
            {
                this.btnAgain.SetActive(true);
                slot++;
                // Example with only OK and Again visible: visibleCount is 2, OK lands at -103 and
                // Again at slot 2 lands at 103.
                this.btnAgain.transform.localPosition = new Vector3(((visibleCount - 1) * (-spacing / 2f)) + ((slot - 1) * spacing), this.btnAgain.transform.localPosition.y, this.btnAgain.transform.localPosition.z);
            }
            else
            {
                this.btnAgain.SetActive(false);
            }
        }
        if (this.btnGetTaskAward)
        {
            if (showGetTaskAward)
            {
                this.btnGetTaskAward.SetActive(true);
                slot++;
                // With OK and GetTaskAward only, GetTaskAward takes slot 2 even though Again is
                // skipped, because slot only advances for buttons that are shown.
                this.btnGetTaskAward.transform.localPosition = new Vector3(((visibleCount - 1) * (-spacing / 2f)) + ((slot - 1) * spacing), this.btnGetTaskAward.transform.localPosition.y, this.btnGetTaskAward.transform.localPosition.z);
            }
            else
            {
                this.btnGetTaskAward.SetActive(false);
            }
        }
        if (this.btnShow)
        {
            if (showShare)
            {
                this.btnShow.SetActive(true);
                slot++;
                this.btnShow.transform.localPosition = new Vector3(((visibleCount - 1) * (-spacing / 2f)) + ((slot - 1) * spacing), this.btnShow.transform.localPosition.y, this.btnShow.transform.localPosition.z);
            }
            else
            {
                this.btnShow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The order matters here. IsNowWin is stored before UpdatePlayerList, because the rows read it
    /// through resultMgr.IsNowWin. The share manager is reset before RefreshShareAward runs at the
    /// end. Activating the GameObject triggers OnEnable, which attaches the event listeners.
    /// </summary>
    public void Show(bool IsWin)
    {
        if (FTaskLevel.Instance != null)
        {
            FTaskLevel.Instance.enabled = false;
        }
        if (!FPVPManger.Instance.IsLansquenetKOF())
        {
            // Sorting runs before the rows are filled, so rows follow the sorted score order. KOF
            // matches keep the list order unchanged.
            FPVPManger.Instance.SortPlayerScoreList();
        }
        FPVPManger.Instance.ResultMgr.IsNowWin = IsWin;
        base.gameObject.SetActive(true);
        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }
        this.UpdateInfo();
        this.UpdatePlayerList();
        if (IsWin)
        {
            this.failPart.SetActive(false);
            this.winPart.SetActive(true);
            // Happy mode hides the score gain part and its arrow on both the win and the lose
            // side.
            if (FPVPManger.Instance.IsHappyMode())
            {
                if (this.winGainScorePart != null)
                {
                    this.winGainScorePart.gameObject.SetActive(false);
                }
                if (null != this.WinAddScoreArrowObject)
                {
                    this.WinAddScoreArrowObject.SetActive(false);
                }
            }
        }
        else
        {
            this.winPart.SetActive(false);
            this.failPart.SetActive(true);
            if (FPVPManger.Instance.IsHappyMode())
            {
                if (this.failGainScorePart != null)
                {
                    this.failGainScorePart.gameObject.SetActive(false);
                }
                if (null != this.FailAddScoreArrowObject)
                {
                    this.FailAddScoreArrowObject.SetActive(false);
                }
            }
        }
        // Buttons are hidden at alpha 0 here. Update later shows them through ResetBtn and starts
        // their alpha tweens so they fade in.
        if (this.btnOK && this.okSprite)
        {
            this.btnOK.SetActive(false);
            this.okSprite.alpha = 0f;
        }
        if (this.btnGetTaskAward && this.getAwardSprite)
        {
            this.btnGetTaskAward.SetActive(false);
            this.getAwardSprite.alpha = 0f;
        }
        if (this.btnShow && this.showSprite)
        {
            this.btnShow.SetActive(false);
            this.showSprite.alpha = 0f;
        }
        if (this.btnAgain && this.againSprite)
        {
            this.btnAgain.SetActive(false);
            this.againSprite.alpha = 0f;
        }
        if (this.popTipsGo)
        {
            this.popTipsGo.SetActive(false);
        }
        // Arms the reveal timer that Update checks on each frame.
        this.startTime = Time.realtimeSinceStartup;
        this.durTime = 0f;
        this.isCheckShowBtn = true;
        FGameManager.Instance.MatchMsgDispatcher.HideAllController();
        if (FPlayerController.Instance != null)
        {
            // Hides the match controls and deactivates the player controller object while the
            // result screen is up.
            FPlayerController.Instance.gameObject.SetActive(false);
        }
        this.RefreshShareAward();
    }

    /// <summary>
    /// Stores the target player for the action buttons, moves the pop-up to localPos and shows it.
    /// popTipDisableSp is shown when the player is already a friend.
    /// </summary>
    public void ShowPopTips(ulong playerId, string name, bool isAI, Vector3 localPos)
    {
        this.popTipsFriendId = playerId;
        this.popTipsNameStr = name;
        this.popTipsFriendIsAI = isAI;
        if (this.popTipsName)
        {
            this.popTipsName.text = name;
        }
        if (this.popTipsGo)
        {
            this.popTipsGo.transform.localPosition = localPos;
            this.popTipsGo.SetActive(true);
        }
        if (this.popTipDisableSp)
        {
            if (FFriendSysManager.Instance.IsFriend(playerId))
            {
                this.popTipDisableSp.gameObject.SetActive(true);
            }
            else
            {
                this.popTipDisableSp.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing when resId has no item description record. A non-zero weaponAvatarResID
    /// replaces resId for the icon only; the name and description still come from resId's record.
    /// </summary>
    public void ShowWeaponDetail(int resId, int weaponAvatarResID)
    {
        if (FTableMgr.Instance.itemDescTable.FindRecord(resId) != null)
        {
            if (this.weaponDetailPanel != null)
            {
                this.weaponDetailPanel.SetActive(true);
            }
            if (this.weaponTex != null)
            {
                if (weaponAvatarResID != 0)
                {
                    FUICommon.SetItemIcon(weaponAvatarResID, this.weaponTex, 0, null);
                }
                else
                {
                    FUICommon.SetItemIcon(resId, this.weaponTex, 0, null);
                }
            }
            if (this.weaponName != null)
            {
                this.weaponName.text = FTableMgr.BytesToString(ref FTableMgr.Instance.itemDescTable.FindRecord(resId).szItemName);
            }
            if (this.weaponDetail != null)
            {
                this.weaponDetail.text = FTableMgr.BytesToString(ref FTableMgr.Instance.itemDescTable.FindRecord(resId).szDescription);
            }
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Runs the reveal once per Show, because isCheckShowBtn is cleared before ResetBtn is
        // called.
        if (this.isCheckShowBtn)
        {
            // Example: Show at 10.0 s real time; the first frame after 11.0 s passes the check and
            // reveals the buttons.
            this.durTime = Time.realtimeSinceStartup - this.startTime;
            if (this.durTime > BTN_SHOW_DELAY_TIME)
            {
                this.isCheckShowBtn = false;
                this.ResetBtn();
                if (this.okTweenAlpha)
                {
                    this.okTweenAlpha.enabled = true;
                }
                if (this.showTweenAlpha)
                {
                    this.showTweenAlpha.enabled = true;
                }
                if (this.getAwardTweenAlpha)
                {
                    this.getAwardTweenAlpha.enabled = true;
                }
                if (this.againTweenAlpha)
                {
                    this.againTweenAlpha.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes each non-null self-info entry, then writes both team scores from the game manager
    /// as plain integers.
    /// </summary>
    public void UpdateInfo()
    {
        int index = 0;
        while (index < this.mySelfInfoList.Length)
        {
            if (this.mySelfInfoList[index] != null)
            {
                this.mySelfInfoList[index].UpdateInfo();
            }
            index++;
        }
        FGameManager gameManager = FPlayerController.Instance.GameManager;
        this.ourTeamScoreLabel.text = gameManager.OurTeamScore.ToString();
        this.enemyTeamScoreLabel.text = gameManager.EnemyTeamScore.ToString();
    }

    public void UpdatePlayerList()
    {
        this.UpdatePlayerListMatchMode();
    }

    public void UpdatePlayerListMatchMode()
    {
        // Online mode splits PlayerScoreList into our team and the enemy team by comparing TeamNum
        // with our own team number. List order is kept within each side.
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            FPVPResultManger resultMgr = FPVPManger.Instance.ResultMgr;
            List<PlayerScoreData> playerScoresData = FPVPManger.Instance.PlayerScoreList;
            List<PlayerScoreData> ourTeamScores = new List<PlayerScoreData>();
            List<PlayerScoreData> enemyTeamScores = new List<PlayerScoreData>();
            for (int i = 0; i < playerScoresData.Count; i++)
            {
                if (playerScoresData[i].TeamNum == FPVPManger.Instance.PVPTeamNum)
                {
                    ourTeamScores.Add(playerScoresData[i]);
                }
                else
                {
                    enemyTeamScores.Add(playerScoresData[i]);
                }
            }
            this.leftCount = ourTeamScores.Count;
            this.rightCount = enemyTeamScores.Count;
            // Row j shows a player while that side has more than j entries, and shows the empty
            // placeholder otherwise. Example: 3 allies and 5 rows fill rows 0 to 2 and leave rows
            // 3 and 4 empty.
            for (int j = 0; j < this.leftItemList.Length; j++)
            {
                if (ourTeamScores.Count > j)
                {
                    this.leftItemList[j].nullPart.SetActive(false);
                    this.leftItemList[j].playerPart.SetActive(true);
                    this.leftItemList[j].SetPersonInfo(ourTeamScores[j], resultMgr.IsNowWin, this.usedAIIconList, true);
                }
                else
                {
                    this.leftItemList[j].nullPart.SetActive(true);
                    this.leftItemList[j].playerPart.SetActive(false);
                }
                if (enemyTeamScores.Count > j)
                {
                    this.rightItemList[j].nullPart.SetActive(false);
                    this.rightItemList[j].playerPart.SetActive(true);
                    // Enemy rows get the inverted win flag and false for the last argument, while
                    // our rows get true.
                    this.rightItemList[j].SetPersonInfo(enemyTeamScores[j], !resultMgr.IsNowWin, this.usedAIIconList, false);
                }
                else
                {
                    this.rightItemList[j].nullPart.SetActive(true);
                    this.rightItemList[j].playerPart.SetActive(false);
                }
            }
        }
        else
        {
            // Outside online mode every row starts empty, then left row 0 shows only the local
            // player. leftCount and rightCount are not updated here.
            for (int k = 0; k < this.leftItemList.Length; k++)
            {
                this.leftItemList[k].nullPart.SetActive(true);
                this.leftItemList[k].playerPart.SetActive(false);
                this.rightItemList[k].nullPart.SetActive(true);
                this.rightItemList[k].playerPart.SetActive(false);
            }
            this.leftItemList[0].nullPart.SetActive(false);
            this.leftItemList[0].playerPart.SetActive(true);
            this.leftItemList[0].SetMainPlayerInfo();
        }
    }

    public void UpdatePlayerListRoomMode()
    {
    }
}

/// <summary>
/// Shows one tab per team member and a scroll view listing that member's drops per sub-level, taken
/// from a stored settle message.
/// </summary>
public class FTeamPveDropDetail : MonoBehaviour
{
    public LabelData[] Players;
    public FUnevenScrollView mMainView;
    private CSMultiPveEndSettleNotify tempMsg;
    private MultiPveEndSettleItem curShowDropPlayer;

    private void Awake()
    {
        // Each tab's top object forwards its click to OnBtnClick, which finds the tab index by
        // object identity.
        for (int i = 0; i < this.Players.Length; i++)
        {
            UIEventListener.Get(this.Players[i].topObjs).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        }
    }

    private void OnBtnClick(GameObject btn)
    {
        // Compares by reference, so the clicked object must be exactly one of the topObjs.
        for (int i = 0; i < this.Players.Length; i++)
        {
            if (btn == this.Players[i].topObjs)
            {
                this.SetPlayer(i);
            }
        }
    }

    /// <summary>
    /// msg is stored before SetPlayer runs, because SetPlayer reads tempMsg. Names beyond
    /// Players.Length are ignored, and tabs without a name are hidden.
    /// </summary>
    public void SetData(string[] names, CSMultiPveEndSettleNotify msg, int selfIndex)
    {
        this.tempMsg = msg;
        for (int i = 0; i < this.Players.Length; i++)
        {
            if (i < names.Length)
            {
                this.Players[i].topLabelsDark.text = names[i];
                this.Players[i].topButtonsLight.text = names[i];
            }
            else
            {
                this.Players[i].topObjs.SetActive(false);
            }
        }
        this.SetPlayer(selfIndex);
    }

    /// <summary>
    /// Highlights tab index and darkens the others, then binds the scroll view to iPropSubLvlCnt
    /// items from that player's settle entry. index must be a valid entry of
    /// astMultiPveEndSettleItems.
    /// </summary>
    public void SetPlayer(int index)
    {
        for (int i = 0; i < this.Players.Length; i++)
        {
            if (i == index)
            {
                this.Players[i].topObjsDark.SetActive(false);
                this.Players[i].topObjsLight.SetActive(true);
            }
            else
            {
                this.Players[i].topObjsDark.SetActive(true);
                this.Players[i].topObjsLight.SetActive(false);
            }
        }
        this.curShowDropPlayer = this.tempMsg.astMultiPveEndSettleItems[index];
        this.mMainView.BindDataSource(this.curShowDropPlayer.iPropSubLvlCnt, new FUnevenScrollView.UpdateItem(this.UpdateItem), 0);
    }

    /// <summary>
    /// Fills one drop entry and returns where the next entry starts. If the item has no
    /// FTeamPveLevelDrop, size stays zero and the next entry starts at the same position.
    /// </summary>
    private Vector3 UpdateItem(Transform item, int index, bool ishorizontal, Vector3 lastPos)
    {
        Vector3 size = Vector3.zero;
        FTeamPveLevelDrop levelDrop = item.GetComponent<FTeamPveLevelDrop>();
        if (levelDrop != null)
        {
            string titleStr = string.Format(FTableMgr.Instance.GetPopMsgStr(280), this.curShowDropPlayer.astMultiPropInfo[index].chSubLevelId.ToString());
            bool isFail = false;
            // Sub-level n is marked failed when bit n-1 of iNegativeFightFlag is set. Example:
            // sub-level 3 tests bit 2 (value 4), so a flag of 4 marks it failed and a flag of 3
            // does not.
            if (((1 << (this.curShowDropPlayer.astMultiPropInfo[index].chSubLevelId - 1)) & this.curShowDropPlayer.iNegativeFightFlag) != 0)
            {
                isFail = true;
            }
            levelDrop.SetData(titleStr, isFail, this.curShowDropPlayer.astMultiPropInfo[index].astSubPropInfo, this.curShowDropPlayer.astMultiPropInfo[index].iSubPropCnt);
            size = levelDrop.GetSize();
            levelDrop.SetLeftTopPos(lastPos.x, lastPos.y);
        }
        // Horizontal layout advances right by the entry's width. Vertical layout moves down by its
        // height, so y decreases.
        if (ishorizontal)
        {
            return (lastPos + new Vector3(size.x, 0f, 0f));
        }
        return (lastPos + new Vector3(0f, -size.y, 0f));
    }

    /// <summary>
    /// Holds one tab's scene objects: the click target, its dark and light states, and the name
    /// label for each state.
    /// </summary>
    [Serializable]
    public class LabelData
    {
        public GameObject topObjs;
        public GameObject topObjsDark;
        public GameObject topObjsLight;
        public UILabel topLabelsDark;
        public UILabel topButtonsLight;
    }
}
