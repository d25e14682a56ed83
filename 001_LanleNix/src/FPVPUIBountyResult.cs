/*
 * Drives the result screen shown after a solo bounty PVP match. Show hides the in-match
 * controller, fills both players' score cards, marks the win or loss and hides the action buttons.
 * It also starts a one-second timer, after which Update lays the buttons out through ResetBtn. The
 * coin flight and reward count run from CoinFlyDelay, which acts only on its second call: one call
 * comes from a 3.3 s Invoke, and the other from UpdateResultInfo once FBountyMgr holds a
 * settlement result, either at Show or on the refresh event. Click handlers cover leaving,
 * rematch, task rewards, sharing, friend requests, reporting and item details.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FPVPUIBountyResult : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Seconds of real time between Show and the first ResetBtn call.
    /// </summary>
    public const float BTN_SHOW_DELAY_TIME = 1f;
    /// <summary>
    /// Seconds after Show before the timed CoinFlyDelay call.
    /// </summary>
    public const float Coin_Fly_Delay = 3.3f;

    private FPVPResultManger resultMgr;
    public GameObject winPart = null;
    public GameObject failPart = null;
    public GameObject detailInfoGo = null;
    public UILabel awardLabel = null;
    public UISprite awardSprite = null;
    public UILabel awardValue = null;
    public UILabel pvpAwardValue = null;
    public FCoinFlyMgr flyMgr;
    public TweenScale awardTween;
    public FCompetitionResultItem[] leftItemList = null;
    public FCompetitionResultItem[] rightItemList = null;

    /// 团队模式专用的label
    public UILabel ourTeamScoreLabel = null;
    public UILabel enemyTeamScoreLabel = null;

    /// tips pop
    public GameObject popTipsGo = null;
    public UISprite popTipDisableSp;
    public UILabel popTipsName = null;
    /// <summary>
    /// Holds the player picked in ShowPopTips; OnClickAddFriend and OnClickReport read it later.
    /// </summary>
    private UInt64 popTipsFriendId = 0;
    private bool popTipsFriendIsAI = false;

    private FReportPanel freportPanel = null;
    public GameObject playerListObject = null;
    //退出到游戏内mainMenu
    public GameObject btnOK;
    public UISprite okSprite;

    public GameObject btnAgain;
    public UISprite againSprite;
    public GameObject btnShow;
    public UISprite showSprite;
    public GameObject btnGetTaskAward;
    public UISprite getAwardSprite;

    //按钮的时机控制
    private float startTime = 0f;
    private float durTime = 0f;
    /// <summary>
    /// Show sets this flag, and Update clears it once BTN_SHOW_DELAY_TIME has passed since
    /// startTime.
    /// </summary>
    private bool isCheckShowBtn = false;

    //物品描述
    public GameObject weaponDetailPanel;
    public UILabel weaponName;
    public UILabel weaponDetail;
    public UITexture weaponTex;
    public GameObject weaponDetailLock;

    private bool isWin = false;

    /// <summary>
    /// Stays false until CoinFlyDelay has been called once, and that first call only sets it.
    /// Nothing here clears it again, so every later call runs the flight and the reward display
    /// again.
    /// </summary>
    private bool couldFly = false;
    private int destAwardNum = 0;
    /// <summary>
    /// Reward count state: stepAdd is one sixth of the reward. While startAwardAdd is true, stepAdd
    /// is added to curAwardNum every 0.3 s until destAwardNum is passed.
    /// </summary>
    private float stepAdd = 0f;
    private bool startAwardAdd = false;
    private float curAwardNum = 0f;
    private float durAwardAddTime = 0f;
    private void Update()
    {
        if (this.isCheckShowBtn)
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so the button delay holds
            // even when game time is slowed or stopped.
            durTime = UnityEngine.Time.realtimeSinceStartup - startTime;
            if (durTime > BTN_SHOW_DELAY_TIME)
            {
                isCheckShowBtn = false;
                ResetBtn();
            }
        }

        if (this.startAwardAdd)
        {
            durAwardAddTime += RealTime.deltaTime;
            // Counting ticks every 0.3 s; on reset, any time beyond 0.3 s is dropped rather than
            // carried over.
            if (durAwardAddTime > 0.3f)
            {
                durAwardAddTime = 0f;
                curAwardNum += this.stepAdd;
                // The count stops only once the total goes past the target. Example: a reward of
                // 120 gives steps of 20, so the ticks show 20, 40 and so on up to 120 at the sixth
                // tick. The seventh tick reaches 140, which is clamped to 120 and ends the count.
                // Every tick replays awardTween.
                if (curAwardNum > destAwardNum)
                {
                    this.startAwardAdd = false;
                    curAwardNum = destAwardNum;
                }

                if (awardValue)
                    awardValue.text = "+" + ((Int32)curAwardNum).ToString();

                if (this.awardTween)
                {
                    awardTween.ResetToBeginning();
                    awardTween.PlayForward();
                }
            }
            
        }
        
    }

    public void Awake()
    {
        this.resultMgr = FPVPManger.Instance.ResultMgr;
        // The screen stays hidden until Show activates it. It registers itself on the HUD as
        // PVPBountyResuktNewUI only when both the player controller and its HUD exist.
        this.gameObject.SetActive(false);
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.PVPBountyResuktNewUI = this;
        }

        if (playerListObject != null)
        {
            playerListObject.SetActive(true);
        }


        if (weaponDetailPanel != null)
        {
            weaponDetailPanel.SetActive(false);
        }

        if (weaponDetailLock)
        {
            // Clicking the lock object closes the item detail panel through CloseDetailBg.
            UIEventListener.Get(weaponDetailLock).onClick = CloseDetailBg;
        }
    }

    private void Start()
    {

    }

    private void OnEnable()
    {
        // Runs on every activation, including the one in Show, and copies the team's room type
        // into FPVPManger when team info exists.
        if (FTeamPVEMgr.Instance.teamInfo != null)
        {
            FPVPManger.Instance.roomType = (RoomType)FTeamPVEMgr.Instance.teamInfo.iRoomType;
        }
    }

    private void OnDestroy()
    {
        // Drops the settlement result held by FBountyMgr, detaches the listeners attached in Show
        // and cancels a CoinFlyDelay still pending from Show's Invoke.
        if (null != FBountyMgr.Instance)
        {
            FBountyMgr.Instance.bountyResult = null;
        }
        this.DetachEvent();

        this.CancelInvoke("CoinFlyDelay");
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UpdateBtnState);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.REPORT_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Bounty_PVP_Result_Refresh);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateBtnState);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.REPORT_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Bounty_PVP_Result_Refresh);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.UpdateBtnState:
                {
                    // This event refreshes the button layout only while the share manager's
                    // current panel is the bounty PVP one.
                    if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPBOUNTY)
                    {
                        this.ResetBtn();
                    }                    
                }
                break;
            case FEventDefine.REPORT_SUCCESS:
                {
                    this.ReportSuccessCallBack();
                }
                break;

            case LobbyUIEventDefs.Lobby_Bounty_PVP_Result_Refresh:
                {
                    FFileLogger.Log("FPVPUIBountyResult::OnFireEvent() Lobby_Bounty_PVP_Result_Refresh");
                    UpdateResultInfo();
                }
                break;
            default:
                break;
        }
        // Every event is reported as not consumed.
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="IsWin"></param>
    public void Show(bool IsWin)
    {
        this.isWin = IsWin;
        this.DetachEvent();
        this.AttachEvent();
        
        // In OB mode no settlement request is sent. Otherwise the result for BattleID is
        // requested, and UpdateResultInfo below may still find it null until the refresh event
        // runs it again.
        if (!FPVPManger.Instance.IsObMode())
        {
            FBountyMgr.Instance.HandleGetBountyResuleReq(FBountyMgr.Instance.BattleID);
        }
        FFileLogger.Log("FPVPUIBountyResult::Show()");
        FGameManager.Instance.MatchMsgDispatcher.HideAllController();
        FPoolUtils.ReleaseInactive();

        // The in-match player controller and the task level are switched off while the result
        // screen is shown.
        FPlayerController.Instance.gameObject.SetActive(false);
        if (FTaskLevel.Instance != null)
        {
            FTaskLevel.Instance.enabled = false;
        }

        // IsNowWin must be set before UpdateInfo, which reads it to mark which card won, and
        // before ResetBtn, whose share button depends on it.
        FPVPManger.Instance.ResultMgr.IsNowWin = IsWin;
        this.gameObject.SetActive(true);

        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

        //更新左右信息
        UpdateInfo();

        //隐藏胜利-失败图标
        winPart.SetActive(false);
        failPart.SetActive(false);
        if (IsWin)
        {
            winPart.SetActive(true);
        }
        else
        {
            failPart.SetActive(true);
        }

        //先隐藏所有按钮
        if (btnOK && okSprite)
        {
            btnOK.SetActive(false);
        }

        if (btnGetTaskAward && getAwardSprite)
        {
            btnGetTaskAward.SetActive(false);
        }

        if (btnShow && showSprite)
        {
            btnShow.SetActive(false);
        }

        if (btnAgain && againSprite)
        {
            btnAgain.SetActive(false);
        }

        if (popTipsGo)
        {
            popTipsGo.SetActive(false);
        }

        // Starts the one-second wait that Update checks before ResetBtn shows the buttons hidden
        // above.
        startTime = UnityEngine.Time.realtimeSinceStartup;
        durTime = 0f;
        isCheckShowBtn = true;

        //更新信息
        UpdateResultInfo();

        //飞金币
        Invoke("CoinFlyDelay", Coin_Fly_Delay);
    }

    /// <summary>
    /// Acts only after two calls: whichever of the timed Invoke and UpdateResultInfo comes first
    /// just sets couldFly. Example: if the result is already stored at Show, UpdateResultInfo makes
    /// the first call at once and the coins fly at 3.3 s. If the result arrives later, the timer
    /// makes the first call and the refresh event triggers the flight.
    /// </summary>
    public void CoinFlyDelay()
    {
        if (!couldFly)
        {
            couldFly = true;
            return;
        }

        //飞金币 + 金币显示
        if (isWin)
        {
            // Positions are local to flyMgr. On a win the coins travel from x 440 to x -440, on a
            // loss the other way, always at the same height.
            this.flyMgr.Fly(new Vector3(440f, -147f, 0f), new Vector3(-440f, -147f, 0f), 0f);
        }
        else
        {
            this.flyMgr.Fly(new Vector3(-440f, -147f, 0f), new Vector3(440f, -147f, 0f), 0f);
        }
        // The coins fly even when no result is stored; in that case only the detail block is
        // hidden.
        CSBetSoloSettlRsp bountyResult = FBountyMgr.Instance.bountyResult;
        if (bountyResult == null)
        {
            if (this.detailInfoGo)
            {
                this.detailInfoGo.SetActive(false);
            }
            return;
            
        }
        
        if (this.detailInfoGo)
        {
            this.detailInfoGo.SetActive(true);
        }

        if (this.awardLabel && this.awardSprite)
        {
            awardLabel.text = string.Empty;
            // Reward type 2 uses the diamond text and icon, and type 1 the gold ones. Any other
            // type leaves the label empty and the sprite unchanged.
            switch (bountyResult.iAddResType)
            {
                case 2:
                    {
                        awardLabel.text = FTableMgr.Instance.GetPopMsgStr(776);
                        awardSprite.spriteName = "T_Icon_Diamond_01";
                    }
                    break;
                case 1:
                    {
                        awardLabel.text = FTableMgr.Instance.GetPopMsgStr(546);
                        awardSprite.spriteName = "T_Icon_Gold_01_50x40";
                    }
                    break;
            }
        }        

        if (isWin)
        {
            // On a win the reward counts up from +0 in steps of one sixth, driven by Update,
            // instead of appearing at once.
            stepAdd = (bountyResult.iAddResNum*1f) / 6;
            destAwardNum = bountyResult.iAddResNum;
            curAwardNum = 0f;
            durAwardAddTime = 0f;
            if (awardValue)
                awardValue.text = "+"+"0";
            startAwardAdd = true;           
        }               
        else
        {
            // On a loss the final value is shown directly. A plus sign is added only to positive
            // numbers, and negative numbers keep their own minus sign.
            if (awardValue)
                awardValue.text = (bountyResult.iAddResNum > 0 ? "+" : string.Empty) + bountyResult.iAddResNum.ToString();
        }
        if (pvpAwardValue)
        {
            // The PVP money value uses the same sign rule on both win and loss.
            pvpAwardValue.text = (bountyResult.iAddPVPMoney > 0 ? "+" : string.Empty) + bountyResult.iAddPVPMoney.ToString();
        }
        
    }
    

    /// <summary>
    /// 更新左右侧信息
    /// </summary>
    public void UpdateInfo()
    {
        // Fills the two score cards and both team score labels for a one-versus-one layout.
        FGameManager mgr = FPlayerController.Instance.GameManager;

        ourTeamScoreLabel.text = mgr.OurTeamScore.ToString();
        enemyTeamScoreLabel.text = mgr.EnemyTeamScore.ToString();

        FPVPResultManger resultMgr = FPVPManger.Instance.ResultMgr;
        List<PlayerScoreData> originList = FPVPManger.Instance.PlayerScoreList;
        List<PlayerScoreData> playerScorelist = new List<PlayerScoreData>();
        List<PlayerScoreData> enemyscorelist = new List<PlayerScoreData>();
        // Players whose TeamNum equals the local PVPTeamNum go into the left list, and every other
        // player goes into the right list.
        for(int i =0;i < originList.Count;i++)
        {
            if (originList[i].TeamNum == FPVPManger.Instance.PVPTeamNum)
            {
                playerScorelist.Add(originList[i]);
            }
            else
            {
                enemyscorelist.Add(originList[i]);
            }
        }
        // Only the first entry on each side is shown, so each list needs at least one player. The
        // right card gets the opposite result flag and false as its last argument.
        this.leftItemList[0].SetPersonInfo(playerScorelist[0], resultMgr.IsNowWin, true);
        this.rightItemList[0].SetPersonInfo(enemyscorelist[0], !resultMgr.IsNowWin, false);
    }

    /// <summary>
    /// 请求结果之后更新数据；
    /// </summary>
    public void UpdateResultInfo()
    {
        // Called from Show and from the refresh event. When a result is present it hands over to
        // CoinFlyDelay, and that call counts toward the two-call rule.
        CSBetSoloSettlRsp bountyResult = FBountyMgr.Instance.bountyResult;
        if (bountyResult == null)
        {
            if (this.detailInfoGo)
            {
                this.detailInfoGo.SetActive(false);
            }
            return;

        }
        // A missing result returns above without calling CoinFlyDelay, so only the timer can count
        // then.
        CoinFlyDelay();
    }


    public void OnClickOK()
    {
        FPlayerController.Instance.QuitToMainMenu(EExitGameType.Bounty);
    }

    public void OnClickAgain()
    {
        // The rematch target is recorded only when the result carries detail data; either way the
        // exit is the same as OnClickOK.
        if (FBountyMgr.Instance.bountyResult != null && FBountyMgr.Instance.bountyResult.stDetailItem != null)
        {
            FBountyMgr.Instance.IsReMatch = true;
            FBountyMgr.Instance.reMatchBountyId = FBountyMgr.Instance.bountyResult.stDetailItem.iBetId;
        }
        FPlayerController.Instance.QuitToMainMenu(EExitGameType.Bounty);
    }

    public void QuitGame(bool quit)
    {
        // Used as the popup callback in OnClickGetTaskAward; the bool argument is not read.
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        FTaskManager.ClearAndInitTasksWith(TaskDataType.NULL);
        FGameRoot.ResumeGame(FGameRoot.GameRootSceneType.Platform);  
    }

    public void OnClickGetTaskAward()
    {
        // Online, the player leaves to the main menu with the daily task exit type. The PVE team
        // is quit first when the team manager says the friend team panel should be returned to.
        // Otherwise a popup with an OK button calls QuitGame.
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        { 
            if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true))
            {
                FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
            }
            FPlayerController.Instance.QuitToMainMenu(EExitGameType.OpenDailyTask);
        }
        else
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700061), POPMSG_TYPE.OK, string.Empty, QuitGame, null);
        }
    }

    public void OnClickShow()
    {
        if (FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.sharePVPBounty != null)
        {
            // Both card arrays are passed with a count of 1, matching the single card per side
            // that UpdateInfo fills.
            FPlayerController.Instance.myHUD.sharePVPBounty.Show(leftItemList, 1, rightItemList, 1);
        }
    }

    public void ShowPopTips(UInt64 playerId, string name, bool isAI, Vector3 localPos)
    {
        // Kept for the add-friend and report actions of this popup.
        popTipsFriendId = playerId;
        popTipsFriendIsAI = isAI;

        if (popTipsName)
        {
            popTipsName.text = name;
        }

        if (popTipsGo)
        {
            popTipsGo.transform.localPosition = localPos;
            popTipsGo.SetActive(true);
        }

        if (popTipDisableSp)
        {
            // The disable sprite is shown over the add-friend option when the player is already a
            // friend.
            if (FFriendSysManager.Instance.IsFriend(playerId))
            {
                popTipDisableSp.gameObject.SetActive(true);
            }
            else
            {
                popTipDisableSp.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickAddFriend()
    {
        // An existing friend gets no new request, which matches the disable sprite.
        if (FFriendSysManager.Instance.IsFriend(this.popTipsFriendId))
        {
            return;
        }
        FFriendSysManager.Instance.ApplyAddFriend(this.popTipsFriendId, this.popTipsFriendIsAI);
    }

    public void ClosePopTips()
    {
        if (popTipsGo)
        {
            popTipsGo.SetActive(false);
        }
    }

    public void OnClickReport()
    {
        // Reporting requires the UI camera object found by this path; without it nothing opens.
        GameObject uiCmare = GameObject.Find("ObleRoUIRoot/UICamera");
        if (null == uiCmare)
        {
            FFileLogger.LogError("FPVPUIBountyResult::OnClickReport() uiCmare is null");
            return;
        }
        // The report panel is loaded at most once and then cached. A failed load leaves it null,
        // so the next click tries again.
        if (this.freportPanel== null && FPlayerPrefabLoader.Instance != null)
        {
            GameObject goReport = FPlayerPrefabLoader.Instance.LoadReportInGamePanel();
            if (goReport != null)
            {                
                freportPanel = goReport.GetComponent<FReportPanel>();
            }
        }

        if (null == freportPanel)
        {
            FFileLogger.LogError("FPVPUIBountyResult::OnClickReport() freportPanel is null");
            return;
        }

        // Reports the player last picked in ShowPopTips for the current battle.
        freportPanel.ShowReportPanel(CSReportType.CS_REPORTTYPE_GAME, popTipsFriendId, null, FPVPManger.Instance.pvpBattleId);
    }

    private void ReportSuccessCallBack()
    {
        // Runs on REPORT_SUCCESS: hides the report panel if it was opened, then closes the tips
        // popup.
        if (null != this.freportPanel)
        {
            this.freportPanel.Hide();
        }
        this.ClosePopTips();
    }
    /// <summary>
    /// 当判断本场是可以请任务数据的时候，执行；
    /// </summary>
    private void ResetBtn()
    {
        // The task button shows only online with a series 2 task done. The share button shows only
        // after a win when the mode is not offline, the review, guest and OB flags are off, and
        // sharing is not finished.
        bool hasTask = FTaskSysMgr.Instance.HasTaskDoneBySeries(2) && FPVPManger.Instance.PVPNetMode== EPVPNetMode.PVP_MODE_ONLINE;
		bool hasRes = FPVPManger.Instance.ResultMgr.IsNowWin && !FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin 
			&& FPVPManger.Instance.PVPNetMode != EPVPNetMode.PVP_MODE_OFFLINE && !FShareManager.Instance.IsShareAllDone() && !FPVPManger.Instance.IsObMode();

        if (btnGetTaskAward)
        {
            btnGetTaskAward.SetActive(hasTask);
        }
        if (btnShow)
        {
            btnShow.SetActive(hasRes);
        }

        if (btnOK)
        {
            btnOK.SetActive(true);
        }
        if (btnAgain)
        {
            btnAgain.SetActive(true);
        }

        // buttonnum counts the extra buttons, and each one shifts the row 110 to the left so it
        // stays centered with a spacing of 220. Example: with none, OK is at -110 and Again at
        // 110. With both, OK is at -330, Again at -110, the task button at 110 and share at 330.
        // With one, OK is at -220, Again at 0 and the extra button at 220.
        int buttonnum = (hasTask ? 1 : 0) + (hasRes ? 1 : 0);
        if (this.btnOK)
        {
            this.btnOK.transform.localPosition = new Vector3(-110 + buttonnum * (-110), btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
        }
        if (this.btnAgain)
        {
            this.btnAgain.transform.localPosition = new Vector3(110 + buttonnum * (-110), btnAgain.transform.localPosition.y, btnAgain.transform.localPosition.z);
        }
        if (this.btnGetTaskAward)
        {
            this.btnGetTaskAward.transform.localPosition = new Vector3(330 + buttonnum * (-110), btnGetTaskAward.transform.localPosition.y, btnGetTaskAward.transform.localPosition.z);
        }
        if (this.btnShow)
        {
            this.btnShow.transform.localPosition = new Vector3(110 + buttonnum * (110), btnShow.transform.localPosition.y, btnShow.transform.localPosition.z);
        }
    }

    //关闭物品描述
    public void CloseDetailBg(GameObject go)
    {
        if (weaponDetailPanel != null)
        {
            weaponDetailPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 弹出物品描述
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="weaponAvatarResID">0说明显示resId,否则显示weaponAvatarResID</param>
    public void ShowWeaponDetail(int resId, int weaponAvatarResID)
    {
        // No detail panel opens when resId has no record in the item description table.
        tdrStruct.ResItemInfo itemDesc = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (itemDesc == null)
        {
            return;
        }

        if (weaponDetailPanel != null)
        {
            weaponDetailPanel.SetActive(true);
        }
        if (weaponTex != null)
        {
            // A non-zero weaponAvatarResID replaces only the icon; the name and description still
            // come from resId's record.
            if (weaponAvatarResID != 0)
            {
                FUICommon.SetItemIcon(weaponAvatarResID, weaponTex, 0, null);
            }
            else
            {
                FUICommon.SetItemIcon(resId, weaponTex, 0, null);
            }
        }

        if (weaponName != null)
        {
            weaponName.text = FTableMgr.BytesToString(ref itemDesc.szItemName);
        }

        if (weaponDetail != null)
        {
            weaponDetail.text = FTableMgr.BytesToString(ref itemDesc.szDescription);
        }
        
    }
}
