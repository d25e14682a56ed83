/*
 * Shows the result screen for a one-on-one competition PVP match: scores, the two players, a rank
 * section and the exit and share buttons. Show hides the match, sends the result request, fills
 * the screen and hides the buttons. Update then reveals the buttons through ResetBtn after a
 * one-second real-time delay. UpdateResultInfo picks exactly one rank section from
 * FCompetitionMgr.Instance.CompetitionResult. It returns early while that result is missing and
 * runs again on the Lobby_LM_Result_Refresh event. The players shown in the pop tip feed the
 * add-friend and report clicks through two private fields.
 */
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

/// <summary>
/// Registers for dispatcher events only between Show and OnDestroy; GetListenerPriority gives every
/// key the same priority, 0.
/// </summary>
public class FPVPUICompetitionResult : MonoBehaviour, IEventListener
{
	// GameObject
	public GameObject winPart = null;
	public GameObject failPart = null;
	public FCompetitionResultItem[] leftItemList = null;
	public FCompetitionResultItem[] rightItemList = null;
	public UILabel ourTeamScoreLabel = null;
	public UILabel enemyTeamScoreLabel = null;
	public GameObject popTipsGo = null;
	public UISprite popTipDisableSp = null;
	public UILabel popTipsName = null;

	/// <summary>
	/// Set by ShowPopTips and read by OnClickAddFriend and OnClickReport, so those clicks act on
	/// whichever player's tip was opened last; 0 until a tip is shown.
	/// </summary>
	private ulong popTipsFriendId = 0;
	/// <summary>
	/// Passed to ApplyAddFriend together with popTipsFriendId; set with it in ShowPopTips.
	/// </summary>
	private bool popTipsFriendIsAI = false;

	/// <summary>
	/// Loaded on the first OnClickReport and reused on later clicks; ReportSuccessCallBack hides it
	/// when it exists.
	/// </summary>
	private FReportPanel freportPanel = null;

	/// <summary>
	/// Seconds of real time, measured with Time.realtimeSinceStartup, between Show and the moment
	/// Update calls ResetBtn and starts the button fade tweens.
	/// </summary>
	public const float BTN_SHOW_DELAY_TIME = 1f;
	
    /// <summary>
    /// Cached in Awake; most methods read FPVPManger.Instance.ResultMgr directly, and UpdateInfo
    /// declares a local of the same name that hides this field.
    /// </summary>
    private FPVPResultManger resultMgr;
	public GameObject playerListObject;
	public GameObject btnOK;
	public TweenAlpha okTweenAlpha;
	public UISprite okSprite;
	public GameObject btnShow;
	public TweenAlpha showTweenAlpha;
	public UISprite showSprite;
	public GameObject btnGetTaskAward;
	public TweenAlpha getAwardTweenAlpha;
	public UISprite getAwardSprite;
	/// <summary>
	/// startTime, durTime and isCheckShowBtn form the button-reveal timer: Show sets all three and
	/// Update consumes them once.
	/// </summary>
	private float startTime = 0;
	private float durTime = 0;
	private bool isCheckShowBtn = false;

	public GameObject weaponDetailPanel;
	public UILabel weaponName;
	public UILabel weaponDetail;
	public UITexture weaponTex;
	public GameObject weaponDetailLock;
	// 竞技场结果金额和排名
	// 第一阶段  排名
	public UILabel curRankLabel;
	public UILabel incrRankLabel;
	public UISprite incrRankSprite;
	// 第一阶段  胜点
	public UILabel curWinPointLabel;
	public UILabel incrWinPointLabel;
	public UISprite incrWinPointSprite;
	// 第一阶段  段位
	public UILabel curGrade;
	public UILabel incrGradeLabel;
	public UISprite incrGradeSprite;
	// 定级赛
	public GameObject dingJiGo;
	// 非定级赛 有段位
	public GameObject rankGo;
	// 进阶赛
	public GameObject jinJiGo;
	public GameObject jinJiSuccessGo;
	public GameObject jinJiFailGo;
	public UILabel jinJiFailGrade;
	public UILabel jinJiFailWinPoint;
	public UILabel jinJiSuccessGrade;
	public UILabel jinJiSuccessWinPoint;
	public UILabel nextGrade;
	/// <summary>
	/// One entry per result slot; UpdateInJinJi fills slots beyond iPromoMatchResultNum with 0.
	/// </summary>
	public FCompetitionJinJiItem[] lmJinJiItemList = null;
	public UILabel dibngJiNumLabel;
	public GameObject shareAward;

	/// <summary>
	/// Channel values are written as 0-255 divided by 255, for example 107/255 ≈ 0.42 red. Being
	/// public fields, values saved on the object in the Unity inspector replace these initializers.
	/// Used for positive changes.
	/// </summary>
	public Color UP_RANK_COLOR = new Color(107f / 255f, 1f, 64f / 255f);
	/// <summary>
	/// Used whenever a change is zero or negative, since each colour test in UpdateNormalResult
	/// only checks for a value greater than 0.
	/// </summary>
	public Color DOWN_RANK_COLOR = new Color(217f / 255f, 27f / 255f, 32f / 255f);

    #region MonoBehaviour

    /// <summary>
    /// Keeps the screen hidden until Show activates it. It also registers itself on the HUD and
    /// wires the weapon detail lock to CloseDetailBg.
    /// </summary>
    public void Awake()
    {
        resultMgr = FPVPManger.Instance.ResultMgr;
        // Deactivating here means OnEnable and Update only run once Show reactivates the object.
        gameObject.SetActive(false);

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null) {
            FPlayerController.Instance.myHUD.PVPLMResuktNewUI = this;
        }

        if (playerListObject != null) {
            playerListObject.SetActive(true);
        }

        if (weaponDetailPanel != null) {
            weaponDetailPanel.SetActive(false);
        }
        if (weaponDetailLock) {
            UIEventListener.Get(weaponDetailLock).onClick = CloseDetailBg;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// The timer runs only while isCheckShowBtn is set. Example: Show at realtime 10.0 and a frame
    /// at 11.02 gives durTime 1.02 &gt; 1, so the flag clears, ResetBtn lays out the buttons and
    /// the alpha tweens start. Clearing the flag first makes this happen once per Show.
    /// </summary>
    void Update()
    {
		if (isCheckShowBtn) {
			durTime = Time.realtimeSinceStartup - startTime;
			if ( durTime > BTN_SHOW_DELAY_TIME ) {
				isCheckShowBtn = false;
				ResetBtn();
				if ( okTweenAlpha ) {
					okTweenAlpha.enabled = true;
				}
				if ( showTweenAlpha ) {
					showTweenAlpha.enabled = true;
				}
				if ( getAwardTweenAlpha ) {
					getAwardTweenAlpha.enabled = true;
				}
			}
		}
    }

    /// <summary>
    /// Runs when Show activates the object; copies the team's room type into FPVPManger only when
    /// team info exists, otherwise roomType keeps its previous value.
    /// </summary>
    void OnEnable()
    {
		if (FTeamPVEMgr.Instance.teamInfo != null)
        {
			FPVPManger.Instance.roomType = (protocol.RoomType)FTeamPVEMgr.Instance.teamInfo.iRoomType;
        }
    }

    /// <summary>
    /// Clearing CompetitionResult keeps a later result screen from reading this match's league data
    /// before its own reply arrives.
    /// </summary>
    void OnDestroy()
    {
        if (null != FCompetitionMgr.Instance) {
            FCompetitionMgr.Instance.CompetitionResult = null;
        }
        DetachEvent();
    }

    #endregion

    #region IEventListener

    /// <summary>
    /// Show calls DetachEvent right before this, so each Show starts from the same four
    /// registrations.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.PVP_LM_WIN); 
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.REPORT_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_LM_Result_Refresh);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.LMREWARD_SHOW);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PVP_LM_WIN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.REPORT_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_LM_Result_Refresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LMREWARD_SHOW);
	}

    /// <summary>
    /// PVP_LM_WIN only re-runs ResetBtn while the share manager is on one of the five listed
    /// panels, which relayouts the buttons since ResetBtn depends on IsShareAllDone. REPORT_SUCCESS
    /// closes the report panel and pop tip, and the refresh event redraws the rank section. Other
    /// keys do nothing, and every key returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.PVP_LM_WIN) {

			if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPONE
			    || FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPTWO
                || FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPFOUR
                || FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPFIVE
                || FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.COMPETITIONPVPONE) {
				ResetBtn();
			}
        }
        else if (key == FEventDefine.REPORT_SUCCESS) {
            ReportSuccessCallBack();
        }
        else if (key == LobbyUIEventDefs.Lobby_LM_Result_Refresh) {
            FFileLogger.Log("FPVPUICompetitionResult::OnFireEvent() Lobby_LM_Result_Refresh");
            UpdateResultInfo();
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    #endregion

    /// <summary>
    /// 显示对战结果
    /// </summary>
    public void Show(bool IsWin)
    {
        DetachEvent();
        AttachEvent();

		// In observer mode the request carries the watched role id, otherwise 0.
		if (FPVPManger.Instance.IsObMode ()) {
			FCompetitionMgr.Instance.HandleGetLMResultReq (FCompetitionMgr.Instance.BattleID,
				FPVPManger.Instance.lookRoleId);
		} else {
			FCompetitionMgr.Instance.HandleGetLMResultReq (FCompetitionMgr.Instance.BattleID,
				0);
		}

        FFileLogger.Log("FPVPUICompetitionResult::Show()");

        FGameManager.Instance.MatchMsgDispatcher.HideAllController();
        FPoolUtils.ReleaseInactive();

        // Disabling the player controller's object and the task level stops match input and logic
        // behind the result screen.
        FPlayerController.Instance.gameObject.SetActive(false);

        if (FTaskLevel.Instance != null)
        {
            FTaskLevel.Instance.enabled = false;
        }

        FPVPManger.Instance.ResultMgr.IsNowWin = IsWin;
		gameObject.SetActive (true);

        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

		UpdateInfo();
		winPart.SetActive (false);
		failPart.SetActive (false);
		if(IsWin)
		{
			winPart.SetActive(true);
		}
		else
		{
			failPart.SetActive(true);
		}

		// Each button is hidden only when both it and its sprite are assigned.
		if ( btnOK && okSprite ) {
			btnOK.SetActive(false);
		}

		if ( btnGetTaskAward && getAwardSprite ) {
				btnGetTaskAward.SetActive(false);
		}

		if ( btnShow && showSprite ) {
			btnShow.SetActive(false);
		}

		if ( popTipsGo ) {
			popTipsGo.SetActive(false);
		}
		
		startTime = Time.realtimeSinceStartup;
		durTime = 0;
		isCheckShowBtn = true;

		// 竞技场结果金额和排名
		UpdateResultInfo();

		RefreshShareAward ();
    }

    /// <summary>
    /// 更新比赛结果
    /// </summary>
    public void UpdateInfo()
    {
        FGameManager gMgr = FPlayerController.Instance.GameManager;
        ourTeamScoreLabel.text = gMgr.OurTeamScore.ToString();
        enemyTeamScoreLabel.text = gMgr.EnemyTeamScore.ToString();

		FPVPResultManger resultMgr = FPVPManger.Instance.ResultMgr;

		List<PlayerScoreData> playerList = FPVPManger.Instance.PlayerScoreList;
		List<PlayerScoreData> mineList = new List<PlayerScoreData>();
		List<PlayerScoreData> enemyList = new List<PlayerScoreData>();
		for(int i = 0; i < playerList.Count; i++)
		{
			if(playerList[i].TeamNum == FPVPManger.Instance.PVPTeamNum)
			{
				mineList.Add(playerList[i]);
			}
			else
			{
				enemyList.Add(playerList[i]);
			}
		}

        leftItemList[0].SetPersonInfo(mineList[0], resultMgr.IsNowWin, true);
        rightItemList[0].SetPersonInfo(enemyList[0], !resultMgr.IsNowWin, false);
    }

    /// <summary>
    /// 更新段位分段信息
    /// </summary>
    public void UpdateResultInfo()
    {
		LMResult lmResult = FCompetitionMgr.Instance.CompetitionResult;
		if (lmResult == null || lmResult.lmResultData == null) {
			FFileLogger.Log("FPVPUICompetitionResult::UpdateRankScoreInfo() lmResult or lmResultData is null");
			return;
		}

		// 先ui全部隐藏
		if (rankGo) {
			rankGo.SetActive (false);
		}
		if (dingJiGo) {
			dingJiGo.SetActive (false);
		}
		if (jinJiGo) {
			jinJiGo.SetActive (false);
		}
		if (jinJiSuccessGo) {
			jinJiSuccessGo.SetActive (false);
		}
		if (jinJiFailGo) {
			jinJiFailGo.SetActive (false);
		}
			
		bool isDingJi = lmResult.dingJiMatchNum > lmResult.lmResultData.iMatchTimes;
		// Requires both the promoting flag and a non-empty result list; a promoting flag with an
		// empty list falls through to the result or normal checks.
		bool isInJinJi = lmResult.lmResultData.bIsPromoting > 0 && lmResult.lmResultData.szPromoMatchResultList.Length > 0;
		bool isJinJiSuccess = lmResult.lmResultData.bPromotReult == (sbyte)FCompetitionMgr.PROMOTRESULT.Success;
		bool isJinJiFail = lmResult.lmResultData.bPromotReult == (sbyte)FCompetitionMgr.PROMOTRESULT.Failed;
		FFileLogger.Log("FPVPUICompetitionResult::UpdateResultInfo() dingjiMatchNum:" 
			+ lmResult.dingJiMatchNum
			+ "matchTimes:"
			+ lmResult.lmResultData.iMatchTimes
			+ "bIsPromoting:"
			+ lmResult.lmResultData.bIsPromoting
			+ "bPromotResylt:"
			+ lmResult.lmResultData.bPromotReult);

		if (isDingJi) {
			// 定级赛
			if (dingJiGo) {
				dingJiGo.SetActive (true);
			}
			if (dibngJiNumLabel) {
				dibngJiNumLabel.text = lmResult.lmResultData.iMatchTimes + "/" + lmResult.dingJiMatchNum;
			}
			return;
		} else if (isInJinJi) {
			// 进阶赛
			UpdateInJinJi (lmResult);
			return;
		} else if (isJinJiSuccess) {
			// 晋级成功
			UpdateJinJiResult(lmResult, jinJiSuccessGo, jinJiSuccessGrade, jinJiSuccessWinPoint);
			return;
		} else if (isJinJiFail) {
			// 晋级失败
			UpdateJinJiResult(lmResult, jinJiFailGo, jinJiFailGrade, jinJiFailWinPoint);
			return;
		} else {
			// 通常
			UpdateNormalResult(lmResult);
			return;
		}
    }

	// 进阶赛
	public void UpdateInJinJi(LMResult lmResult) {
		FFileLogger.Log("FPVPUICompetitionResult::UpdateInJinJi()");
		if (lmResult == null || lmResult.lmResultData == null) {
			FFileLogger.Log("FPVPUICompetitionResult::UpdateInJinJiResult() lmResult or lmResultData is null");
			return;
		}
		if (jinJiGo) {
			jinJiGo.SetActive (true);
		}
		if (lmJinJiItemList != null) {
			for (int i = 0; i < lmJinJiItemList.Length; i++) {
				if (i > lmResult.lmResultData.iPromoMatchResultNum - 1) {
					lmJinJiItemList [i].SetJinJiResult (0);
					continue;
				}
				lmJinJiItemList [i].SetJinJiResult ((protocol.LmPromotionMatchResult)lmResult.lmResultData.szPromoMatchResultList [i]);
			}
		}
		SetGrade (lmResult.lmResultData.iCurGrade + 1, nextGrade);
	}

	// 晋级结果
	private void UpdateJinJiResult(LMResult lmResult, GameObject jinJiResultGo, UILabel gradeLabel, UILabel winPoint) {
		FFileLogger.Log("FPVPUICompetitionResult::UpdateJinJiResult()");
		if (lmResult == null || lmResult.lmResultData == null) {
			FFileLogger.Log("FPVPUICompetitionResult::UpdateJinJiResult() lmResult or lmResultData is null");
			return;
		}
		if (jinJiResultGo) {
			jinJiResultGo.SetActive (true);
		}
		SetGrade (lmResult.lmResultData.iCurGrade, gradeLabel);
		if (winPoint) {
			winPoint.text = lmResult.lmResultData.iCurWinScore + "";
		}
	}

	// 通常
	private void UpdateNormalResult(LMResult lmResult) {
		if (lmResult == null || lmResult.lmResultData == null) {
			FFileLogger.Log("FPVPUICompetitionResult::UpdateNormalResult() lmResult or lmResultData is null");
			return;
		}
		FFileLogger.Log("FPVPUICompetitionResult::UpdateNormalResult() lmResult, curGrade:"
			+ lmResult.lmResultData.iCurGrade + "preGrade:"
			+ lmResult.lmResultData.iPreGrade + "winPoint"
			+ lmResult.lmResultData.iCurWinScore + "incrWinScroe:"
			+ lmResult.lmResultData.iWinScoreInc + "rank:"
			+ lmResult.lmResultData.iCurPlace + "incrRank:"
			+ lmResult.lmResultData.iPlaceInc
		);

		if (rankGo) {
			rankGo.SetActive (true);
		}
		// 段位数值改变
		int incrGradeNum = lmResult.lmResultData.iCurGrade - lmResult.lmResultData.iPreGrade;
		// 段位改变颜色
		Color gradeColor = incrGradeNum > 0 ? UP_RANK_COLOR : DOWN_RANK_COLOR;
		// 段位 
		// 数值
		SetGrade(lmResult.lmResultData.iCurGrade, curGrade);
		// 箭头和数值
		bool isGradeChange = incrGradeNum != 0 && lmResult.lmResultData.iMatchTimes > lmResult.dingJiMatchNum;
		if (incrGradeLabel) {
			incrGradeLabel.gameObject.SetActive (isGradeChange);
			incrGradeLabel.text = incrGradeNum + "";
			incrGradeLabel.color = gradeColor;
		}
		// 箭头
		if (incrGradeSprite) {
			incrGradeSprite.gameObject.SetActive (isGradeChange);
			incrGradeSprite.color = gradeColor;
			incrGradeSprite.transform.localRotation = new Quaternion (0,0,0,0);
			incrGradeSprite.transform.localScale = new Vector3 (1, incrGradeNum > 0 ? 1 : -1, 1);
		}

		// 胜点改变颜色
		Color incrWinPointColor = lmResult.lmResultData.iWinScoreInc > 0 ? UP_RANK_COLOR : DOWN_RANK_COLOR;
		// 胜点
		// 数值
		if (curWinPointLabel) {
			curWinPointLabel.text = lmResult.lmResultData.iCurWinScore+"";
		}
		// 箭头和数值
		bool isWinPointShow = lmResult.lmResultData.iMatchTimes > lmResult.dingJiMatchNum && !(lmResult.lmResultData.iCurGrade > lmResult.lmResultData.iPreGrade);
		if (incrWinPointLabel) {
			incrWinPointLabel.gameObject.SetActive (lmResult.lmResultData.iWinScoreInc != 0 && isWinPointShow);
			incrWinPointLabel.text = lmResult.lmResultData.iWinScoreInc + "";
			incrWinPointLabel.color = incrWinPointColor;
		}
		// 箭头
		if (incrWinPointSprite) {
			incrWinPointSprite.gameObject.SetActive (lmResult.lmResultData.iWinScoreInc != 0 && isWinPointShow);
			incrWinPointSprite.color = incrWinPointColor;
			incrWinPointSprite.transform.localRotation = new Quaternion (0,0,0,0);
			incrWinPointSprite.transform.localScale = new Vector3 (1, lmResult.lmResultData.iWinScoreInc > 0 ? 1 : -1, 1);
		}

		// 排名改变颜色
		Color rankColor = lmResult.lmResultData.iPlaceInc > 0 ? UP_RANK_COLOR : DOWN_RANK_COLOR;
		// 排名
		// 数值
		if (curRankLabel) {
			curRankLabel.text = lmResult.lmResultData.iCurPlace + "";
		}	
		// 箭头和数值
		if (incrRankLabel) {
			incrRankLabel.gameObject.SetActive (lmResult.lmResultData.iPlaceInc != 0 && isWinPointShow);
			incrRankLabel.text = lmResult.lmResultData.iPlaceInc + "";
			incrRankLabel.color = rankColor;
		}
		// 箭头
		if (incrRankSprite) {
			incrRankSprite.gameObject.SetActive (lmResult.lmResultData.iPlaceInc != 0 && isWinPointShow);
			incrRankSprite.color = rankColor;
			incrRankSprite.transform.localRotation = new Quaternion (0,0,0,0);
			incrRankSprite.transform.localScale = new Vector3 (1, lmResult.lmResultData.iPlaceInc > 0 ? 1 : -1, 1);
		}
	}

	/// <summary>
	/// Looks the grade up in resLMLevelCfg and writes its name converted from bytes. A missing
	/// record only logs an error, so the label keeps whatever text it had before.
	/// </summary>
	private void SetGrade(int grade, UILabel gradeLabel) {
		ResLmLevelConfig lmLevelCfg = FTableMgr.Instance.resLMLevelCfg.FindRecord (grade);
		if (lmLevelCfg != null) {
			if (gradeLabel) {
				gradeLabel.text = FTableMgr.BytesToString (ref lmLevelCfg.szName);
			}
		} else {
			FFileLogger.LogError ("FPVPUICompetitionResult::SetGrade() lmLevelCfg is null, grade:" + grade);
		}
	}

    #region Click

    /// <summary>
    /// 点击OK按钮
    /// </summary>
    public void OnClickOK() {
        // PVP退出到主城
        FPlayerController.Instance.QuitToMainMenu(EExitGameType.Competition);
    }

	/// 根据玩家点击回调
	/// <param name="quit">If set to <c>true</c> quit.</param>
	public void QuitGame(bool quit)
	{
		FGlobalMiscData.Instance.ExitGameInner ( EExitGameType.EnterMode );
		FTaskManager.ClearAndInitTasksWith (0);
		FGameRoot.ResumeGame(0);
	}

    /// <summary>
    /// 点击领取任务
    /// </summary>
    public void OnClickGetTaskAward()
    {
        if (
			FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE
			) {
			// 如果是组队且在等待房间的情况下，直接返回组队PVP等待界面
			if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel (true)) {
				FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam ();
			}
            FPlayerController.Instance.QuitToMainMenu(EExitGameType.OpenDailyTask);
        }
        else
        {
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700061), POPMSG_TYPE.OK, string.Empty, QuitGame);
        }
    }

    /// <summary>
    /// 点击展示
    /// </summary>
    public void OnClickShow()
    {
		// 截图分享
        if (FPVPManger.Instance.ResultMgr.IsNowWin && FPVPManger.Instance.PVPNetMode != 0 &&
			FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.shareCPTPVPWinOne != null )
        {
            
			FPlayerController.Instance.myHUD.shareCPTPVPWinOne.Show (leftItemList, 1 , rightItemList, 1 );
        }
    }

    /// <summary>
    /// 弹出Tip
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="isAI"></param>
    /// <param name="localPos"></param>
    public void ShowPopTips(ulong playerId, string name, bool isAI, Vector3 localPos)
    {
        popTipsFriendId = playerId;
        popTipsFriendIsAI = isAI;

        if (popTipsName) {
            popTipsName.text = name;
        }
        if (popTipsGo) {
            popTipsGo.transform.localPosition = localPos;
            popTipsGo.SetActive(true);
        }
        if (popTipDisableSp) {
            if (FFriendSysManager.Instance.IsFriend(playerId)) {
                popTipDisableSp.gameObject.SetActive(true);
            }
            else {
                popTipDisableSp.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    ///添加好友
    /// </summary>
    public void OnClickAddFriend()
    {
        if (FFriendSysManager.Instance.IsFriend(popTipsFriendId)) {
            return;
        }
        // 添加好友
        if (FFriendSysManager.Instance.ApplyAddFriend(popTipsFriendId, popTipsFriendIsAI)) {
        }
    }

    /// <summary>
    /// 关闭PopTips
    /// </summary>
    public void ClosePopTips()
    {
        if (popTipsGo) {
            popTipsGo.SetActive(false);
        }
    }

    /// <summary>
    /// 举报PlayerID
    /// </summary>
    public void OnClickReport()
    {
        GameObject uiCamera = GameObject.Find("ObleRoUIRoot/UICamera");
        if (null == uiCamera) {
            FFileLogger.LogError("FPVPUICompetitionResult::OnClickReport() uiCmare is null");
            return;
        }
        if (null == freportPanel && FPlayerPrefabLoader.Instance != null) {
            GameObject reportPanelGo = FPlayerPrefabLoader.Instance.LoadReportInGamePanel();
            if (null != reportPanelGo) {
                freportPanel = reportPanelGo.GetComponent<FReportPanel>();
            }
        }
        if (null == freportPanel) {
            FFileLogger.LogError("FPVPUICompetitionResult::OnClickReport() freportPanel is null");
            return;
        }
        freportPanel.ShowReportPanel(protocol.CSReportType.PVP_RESULT,
            popTipsFriendId, null, FPVPManger.Instance.pvpBattleId);
    }

    /// <summary>
    /// Reached through the REPORT_SUCCESS event; closes the report panel if loaded and the pop tip.
    /// </summary>
    private void ReportSuccessCallBack()
    {
        if (null != freportPanel) {
            freportPanel.Hide();
        }
        ClosePopTips();
    }
    #endregion Click

    #region 显示逻辑

    /// <summary>
    /// Chooses one of three layouts. On a win outside review, guest and observer modes, with a
    /// non-zero net mode and sharing not all done, Show is visible. With the daily task done
    /// online, all three buttons sit at x -220, 0 and 220; otherwise OK and Show sit at -110 and
    /// 110. In every other case Show is hidden. The task button appears only when done, online and
    /// not observing, with OK beside it at -110.5, or centred at 0.
    /// </summary>
    private void ResetBtn()
    {
		if ( FPVPManger.Instance.ResultMgr.IsNowWin && !FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && FPVPManger.Instance.PVPNetMode != 0 && !FShareManager.Instance.IsShareAllDone() && !FPVPManger.Instance.IsObMode ()) {
			// 分享进度完成之后不用监听是否超时，且调整了控件位置
			if ( FTaskSysMgr.Instance.HasTaskDoneBySeries(FTaskSysMgr.SERIES_ID_EVERYDAY) && FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE) {
				if (btnGetTaskAward) {
					btnGetTaskAward.SetActive(true);
					btnGetTaskAward.transform.localPosition = new Vector3(0f, -19f, 0f);
				}

				if (btnOK) {
					btnOK.SetActive(true);
					btnOK.transform.localPosition = new Vector3(-220f, -18f, 0f);
				}	

				if (btnShow) {
					btnShow.SetActive(true);
					btnShow.transform.localPosition = new Vector3(220f, -18f, 0f);
				}
			} else {
				if ( btnGetTaskAward ) {
					btnGetTaskAward.SetActive(false);
				}
				
				if ( btnOK ) {
					btnOK.SetActive(true);
					btnOK.transform.localPosition = new Vector3( -110f, -19f, 0f );
				}
				
				if ( btnShow ) {
					btnShow.SetActive(true);
					btnShow.transform.localPosition = new Vector3( 110f, -19f, 0f );
				}
			}
		} else {
			// 是否显示领取组队pve奖励的标识
			bool isShowDayTaskBtn = FTaskSysMgr.Instance.HasTaskDoneBySeries(FTaskSysMgr.SERIES_ID_EVERYDAY)
				&& FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE;

			if (FPVPManger.Instance.IsObMode ())
				isShowDayTaskBtn = false;
			
			if ( btnGetTaskAward ) {
				btnGetTaskAward.SetActive(isShowDayTaskBtn);
				btnGetTaskAward.transform.localPosition = new Vector3(109.5f, -19f, 0f);
			}

			if ( btnOK ) {
				btnOK.SetActive(true);
				if (isShowDayTaskBtn) {
					btnOK.transform.localPosition = new Vector3(-110.5f, -19f, 0f);
				} else {
					btnOK.transform.localPosition = new Vector3(0f, -18f, 0f);
				}
			}

			if ( btnShow ) {
				btnShow.SetActive(false);
			}
		}
	}
	#endregion

    /// <summary>
    /// 监听玩家关闭按键，如果玩家触发则关闭
    /// </summary>
    /// <param name="go"></param>
    public void CloseDetailBg(GameObject go)
	{
		if(weaponDetailPanel!=null)
		{
			weaponDetailPanel.SetActive(false);
		}
	}

    /// <summary>
    /// 武器信息展示
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="weaponAvatarResID"></param>
    public void ShowWeaponDetail(int resId, int weaponAvatarResID)
	{
		ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(resId);
		if(itemInfo == null)
		{
			return;
		}
		if(weaponDetailPanel != null)
		{
			weaponDetailPanel.SetActive(true);
		}
		
		if(weaponTex != null)
        {

            if (weaponAvatarResID != 0) {
                FUICommon.SetItemIcon(weaponAvatarResID, weaponTex);
            }
            else {
                FUICommon.SetItemIcon(resId, weaponTex);
            }
        }
		
		if(weaponName != null)
		{
            weaponName.text = FTableMgr.BytesToString(ref itemInfo.szItemName);
		}
		
		if(weaponDetail != null)
		{
            weaponDetail.text = FTableMgr.BytesToString(ref itemInfo.szDescription);
        }
    }

    // Share  

    private void RefreshShareAward()
    {
		if (shareAward) {
			if (
				FShareManager.Instance.CheckActiveState(FShareManager.ACTIVETYPE.COMPETITION_PVP)
			    || FShareManager.Instance.CheckActiveState(FShareManager.ACTIVETYPE.COMPETITION))
            {
                shareAward.SetActive(true);
            }else{
                shareAward.SetActive(false);
            }
        }
    }

}
