/*
 * Shows the end-of-match result screen for a multiplayer PVE run. Show takes the server's
 * settlement notify and drops entries that have no match player data. It then ranks players by
 * score and by damage, picks an MVP, and fills the player rows, level, reward, blessing and
 * exp-bonus widgets. Awake keeps the panel hidden, wires the buttons and records base positions
 * that later layout code offsets from. Update then reveals parts of the screen on timers measured
 * from Show, and the score/damage toggle rebuilds the rows from one of the two rankings. The click
 * handlers, drop detail view and pop tips all read the tempMsg, playerData and sort arrays that
 * Show builds, so they depend on Show having run first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;


/// <summary>
/// Registers itself on the HUD and, as an IEventListener, reacts to share, report and guild-fight
/// events from the root dispatcher.
/// </summary>
public class FGameUITeamPVEResult : MonoBehaviour  ,IEventListener
{
    public UIPanel rootPanel;

    public GameObject failPanel;
    public GameObject winPanel;
    /// <summary>
    /// Selects which ranking the rows show. Awake sets it on, so the score board is the starting
    /// state, which matches what Show builds.
    /// </summary>
    public FToggleBtn scrDmgToggle;
    public GameObject leftBtn;
    public GameObject getTaskAwardBtn;  // 完成任务领取
    public GameObject rightBtn;
    public GameObject tryAgain;
    public GameObject flaunt;
    /// <summary>
    /// Fixed set of UI rows. Rows beyond the player count are hidden, and row i shows the player at
    /// position i of the current sort array, not settlement item i.
    /// </summary>
    public FTeamPveResultPlayer[] Players;
    public AudioSource MVPAudio;    // mvp音效
    public AudioSource DropItemAudio;   // 掉落道具音效
    public UILabel GuildText;
    public UILabel GuildScore;
    public UILabel GuildMoneyLabel;
    public UILabel FailReason;
    public UILabel LevelName;
    public GameObject Normal;
    public GameObject Hard;
    public GameObject Nightmare;
    public GameObject Hell;
    public UILabel Exp2;
    public GameObject btnExpAdd;        // 经验加成按钮
    public GameObject expAddTipsGo;     // 经验加成描述Tips
    public UILabel expAddTitle;         // 经验加成Tips标题
    public UILabel expAddDesc;          // 经验加成Tips描述
    public UILabel Money;               // 金币
    public GameObject WarblessExpObj;   // 经验祝福
    public UILabel WarblessExpLabel;    // 祝福经验
    public GameObject WarblessScoreObj; // 功勋祝福
    public UILabel WarblessScoreLabel;  // 祝福功勋
    public FTeamPveDropDetail DropDetail;
    public GameObject DropDetailCloseBtn;
    public GameObject DropDetailBtn;    // 掉落物详情按钮
    public UISprite DropDetailBtnSp1;
    public UISprite DropDetailBtnSp2;
    public GameObject popTipsGo;
    public UILabel popTipsName;
    public GameObject btnAddFriend;
    public GameObject btnReport;
    public GameObject blacklistLock;
    public GameObject shareAward;
    public GameObject pveStrategyTips;      // 策略Tips
    public GameObject pveStragegyBtn;       // 策略顶
    public UILabel pveLevelIdLabel;

    /// <summary>
    /// Settlement from the last Show. It is the same object Show filtered in place, so its count
    /// and item array hold only players that have match data.
    /// </summary>
    private protocol.CSMultiPveEndSettleNotify tempMsg;
    /// <summary>
    /// Aligned by index with tempMsg.astMultiPveEndSettleItems, so one index from a sort array
    /// addresses both.
    /// </summary>
    private protocol.CSMatchPlayerData[] playerData;
    /// <summary>
    /// Set once Update has raised rootPanel alpha to 1.
    /// </summary>
    private bool rootPanelShowed = false;
    /// <summary>
    /// Time.unscaledTime at the last Show. Every delay in Update is measured from it, so the reveal
    /// sequence runs in real time whatever the time scale.
    /// </summary>
    private float showTime = 0;
    private bool isWin = true;      // 成功/失败
    private bool curShowScore = false;  // 正在显示的排行类型，True-积分，False-伤害


    private int playerNum = 0;
    /// <summary>
    /// Maxima and sum over the filtered players, recomputed in each Show. Show floors totalDamage
    /// to 1 so the percentage math never divides by zero.
    /// </summary>
    private int maxScore = 0;
    private int maxDamage = 0;
    private int totalDamage = 0;    // 伤害总和
    /// <summary>
    /// Position of the local player in the filtered item array. It selects the reward data and is
    /// passed to the drop detail view.
    /// </summary>
    private int selfPlayerIndex = 0;
    /// <summary>
    /// Both hold indexes into the item array, sorted by Show in descending order of score and of
    /// damage respectively.
    /// </summary>
    private int[] sortByScore;
    private int[] sortByDamage;
    /// <summary>
    /// Character id chosen by CheckMvp. Each row compares it with its settlement's wCharacterId to
    /// decide whether to show the MVP badge.
    /// </summary>
    private int mvpCharactorID;

    private MultiPveEndSettleItem selfSettlement;   // 自己的结算数据
    /// <summary>
    /// Sort array the rows were last built from, so a click on a row's head button can be mapped
    /// back to the player in that row.
    /// </summary>
    private int[] curSortArray;
    /// <summary>
    /// Latches so Update plays the MVP sound and shows guild rewards once per Show. Show clears
    /// both.
    /// </summary>
    private bool mvpAudioIsPlayed = false;
    private bool guildScoreIsPlayed = false;
    private string[] playerNames;   // 存储所有玩家名称

    //开始掉落道具的X坐标
    private Vector3 DropDetailBtnBoxBeginPos;
    /// <summary>
    /// Base values captured in Awake. SetRankData always offsets from these rather than from
    /// current values, so resizing for different player counts does not accumulate.
    /// </summary>
    private Vector3 DropDetailBtnSp1BeginPos;
    private Vector3 DropDetailBtnSp2BeginPos;
    private int DropDetailBtnSp2BeginHeight;
    /// <summary>
    /// Base position of the exp bonus button; SetExp shifts the button relative to it.
    /// </summary>
    private Vector3 btnExpAddBeginPos;

    /// <summary>
    /// Role id, with popTipsNameStr holding the name, of the player whose tip was last opened. Add
    /// friend, report and blacklist all act on these stored values.
    /// </summary>
    private ulong popTipsFriendId;
    private string popTipsNameStr = string.Empty;
    private FReportPanel freportPanel;

    /// <summary>
    /// Countdown in seconds. Update decrements it and enables the inner popup manager once it drops
    /// below zero; Show resets it to 3.
    /// </summary>
    private float delayShowSpecial = 3.0f;

    private void Awake()
    {
        // Guarded so the panel still initializes when the player controller or its HUD is absent.
        if (FPlayerController.Instance != null && FPlayerController.Instance.MyHUD != null)
        {
            FPlayerController.Instance.MyHUD.teamPVEResultPanel = this;
        }
        if (btnExpAdd)
        {
            UIEventListener.Get(btnExpAdd).onPress = this.OnBtnExpAddPress;
            // Captured before any SetExp call, so every later shift is relative to the original
            // position.
            btnExpAddBeginPos = btnExpAdd.transform.localPosition;
        }
        if (expAddTipsGo)
        {
            expAddTipsGo.SetActive(false);
        }
        AttachEvent();
        // The panel stays hidden until Show. The rest of Awake still runs, because deactivating
        // the object does not stop the method already executing.
        gameObject.SetActive(false);

        UIEventListener.Get(leftBtn).onClick = this.OnBtnClick;
        UIEventListener.Get(getTaskAwardBtn).onClick = this.OnGetDailyTaskAwardOnClck;
        UIEventListener.Get(rightBtn).onClick = this.OnBtnClick;
        UIEventListener.Get(DropDetailBtn).onClick = this.OnBtnClick;
        UIEventListener.Get(DropDetailCloseBtn).onClick = this.OnBtnClick;
        // The toggle is routed through OnBtnClick, which flips it and switches boards.
        UIEventListener.Get(scrDmgToggle.gameObject).onClick = this.OnBtnClick;

        scrDmgToggle.SetToggle(true);

        for (int i = 0; i < Players.Length; i++)
        {
            // Every row's head button shares one handler, which finds its row by comparing the
            // clicked object.
            UIEventListener.Get(Players[i].HeadPlus).onClick = this.OnBtnShowPopTips;
        }

        // 设置掉落列表原始位置
        BoxCollider collider = DropDetailBtn.GetComponent<BoxCollider>();
        DropDetailBtnBoxBeginPos = collider.center;

        DropDetailBtnSp1BeginPos = DropDetailBtnSp1.transform.localPosition;
        DropDetailBtnSp2BeginPos = DropDetailBtnSp2.transform.localPosition;
        DropDetailBtnSp2BeginHeight = DropDetailBtnSp2.height;

        // Content stays invisible until Update raises alpha half a second after Show.
        rootPanel.alpha = 0;
        if (blacklistLock)
        {
            // The lock marker reflects the same function lock that OnClickAddBlacklist checks
            // before acting.
            blacklistLock.SetActive(
                FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FRIEND_BLACK));
        }
    }

    /// <summary>
    /// Runs only while the panel is active, and each timed step fires at most once per Show.
    /// </summary>
    private void Update()
    {
        float upTime = Time.unscaledTime;
        float deltaTime = upTime - showTime;
        // Example: if Show runs at unscaled time 10, content appears after 10.5, guild rewards
        // after 12 and the MVP sound after 15.
        if (deltaTime > 0.5f && !rootPanelShowed)
        {
            rootPanelShowed = true;
            rootPanel.alpha = 1f;
        }
        if (deltaTime > 5f && !mvpAudioIsPlayed)
        {
            MVPAudio.Play();
            mvpAudioIsPlayed = true;
        }
        // Guild reward numbers appear only for players in a guild, using the values ResultMgr
        // holds.
        if (deltaTime > 2f && !guildScoreIsPlayed && FGuildManager.Instance.IsAddedGuild())
        {
            guildScoreIsPlayed = true;

            GuildText.gameObject.SetActive(true);
            GuildScore.text = "+" + FPVPManger.Instance.ResultMgr.guildactionChange;
            GuildScore.gameObject.SetActive(true);

            GuildMoneyLabel.transform.parent.gameObject.SetActive(true);
            GuildMoneyLabel.text = "+" + FPVPManger.Instance.ResultMgr.guildMoneyChange;
        }
        if (delayShowSpecial > 0)
        {
            // After crossing below zero the popup manager is enabled and updated once. The check
            // then stays false until Show resets the countdown.
            delayShowSpecial -= RealTime.deltaTime;
            if (delayShowSpecial < 0)
            {
                FGameRoot.Instance.popInnerUIMgr.Enable();
                FGameRoot.Instance.popInnerUIMgr.Update();
            }
        }

    }

    /// <summary>
    /// Registers for four events, GUILD_SHOW_FIGHT through AttachListenerNow and the others through
    /// AttachListenerNext. DetachEvent removes the same four.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AFTER_SHARE_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.IMGE_GET_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FREPORT_SUC);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GUILD_SHOW_FIGHT);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.AFTER_SHARE_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IMGE_GET_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FREPORT_SUC);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GUILD_SHOW_FIGHT);
    }

     /// <summary>
     /// Handles dispatched events and returns false for every key.
     /// </summary>
     public bool OnFireEvent(uint key, object param1, object param2)
     {
         switch (key)
         {
             case FEventDefine.AFTER_SHARE_SUCCESS:
                 // The share buttons are refreshed only when the finished share came from the PVE
                 // win panel state.
                 if(FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVEWIN)
                     RefreshShowShareBtn();
                 break;
             case FEventDefine.GUILD_ACTION_CHANGE:
                 // param1 carries a player gid and param2 the guild score gain. They are shown
                 // only when the panel is active, the player is in a guild and the gid is the
                 // local player's. Setting guildScoreIsPlayed stops Update from later overwriting
                 // the label with ResultMgr's value.
                 if(param1!=null && param2!=null)
                 {
                     ulong getID = (ulong)param1;
                     if(gameObject.activeSelf &&
                        FGuildManager.Instance.IsAddedGuild() && 
                        FGlobalPlayerData.Instance.PlayerGid == getID)
                     {
                         guildScoreIsPlayed = true;
                         
                         GuildText.gameObject.SetActive(true);
                         GuildScore.text = "+" + param2.ToString();
                         GuildScore.gameObject.SetActive(true);

                         GuildMoneyLabel.transform.parent.gameObject.SetActive(true);
                         GuildMoneyLabel.text = "+" + FPVPManger.Instance.ResultMgr.guildMoneyChange;
                     }
                 }
                 break;
              case FEventDefine.FREPORT_SUC:
                 ReportSuccessCallBack();
                 break;
             case FEventDefine.GUILD_SHOW_FIGHT:
                 // Re-runs SetExp, which reads selfSettlement, so the exp label and button offset
                 // are rebuilt from the last Show.
                 SetExp();
                 break;
         }
        return false;
    }

    void OnDestroy()
    {
        // Cancels the delayed call that Show schedules, so it cannot fire after the object is
        // destroyed.
        base.CancelInvoke("ShowGetAwardTaskBtn");
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Same priority for every event key.
        return 0;
    }

    /// <summary>
    /// Rebuilds the whole screen from a settlement notify. The steps run in order: filter players,
    /// compute maxima, sort, pick the MVP, set panels, then fill the rows and rewards before
    /// activating the object.
    /// </summary>
    public void Show(ref protocol.CSMultiPveEndSettleNotify msg)
    {
        //清空好友添加Panel
        showTime = Time.unscaledTime;
        if (popTipsGo)
        {
            popTipsGo.SetActive(false);
        }
        if (pveStrategyTips)
        {
            pveStrategyTips.SetActive(false);
        }
        //初始化关卡名称
        if (pveLevelIdLabel)
        {
            if (FGameManager.Instance != null && 
                FGameManager.Instance.TeamPVEBotMgr != null)
            {
                int curIndex = FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex();
                pveLevelIdLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(280), curIndex + 1);
            }
        }

        if(FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

        tempMsg = msg;

        // A chEndStatus of 0 is a win; any other value shows the fail panel.
        isWin = (msg.chEndStatus == 0) ? true : false;
        // Because msg is modified in place and tempMsg refers to the same object, all later code
        // sees only the kept entries. Example: with 4 entries, one null and one without match
        // data, the count becomes 2.
        List<MultiPveEndSettleItem> items = new List<MultiPveEndSettleItem>();
        for (int i = 0; i < msg.iPlayerCount; i++)
        {
            if(msg.astMultiPveEndSettleItems[i] == null)
            {
                continue;
            }
            if(FPVPManger.Instance.GetMatchPlayerDataByCharactorId(msg.astMultiPveEndSettleItems[i].wCharacterId) == null)
            {
                continue;
            }
            items.Add(msg.astMultiPveEndSettleItems[i]);
        }
        msg.iPlayerCount = items.Count;
        msg.astMultiPveEndSettleItems = items.ToArray();


        playerNum = msg.iPlayerCount;
        playerData = new protocol.CSMatchPlayerData[playerNum];
        playerNames = new string[playerNum];

        // Reset on each Show so maxima and totals from a previous result do not carry over.
        totalDamage = 0
        ; maxDamage = 0; maxScore = 0;
        // Bounded by both the row count and the player count.
        for (int i = 0; i < Players.Length && i < playerNum; i++)
        {
            protocol.CSMatchPlayerData matchPlayerData = FPVPManger.Instance.GetMatchPlayerDataByCharactorId(msg.astMultiPveEndSettleItems[i].wCharacterId);
            if (matchPlayerData == null)
            {
                FFileLogger.LogError(string.Format("FGameUITeamPVEResult::Show\tnull == matchPlayerData, wCharacterId:{0}",
                    msg.astMultiPveEndSettleItems[i].wCharacterId));
                Players[i].NoPlayer.SetActive(true);
                continue;
            }

            playerData[i] = matchPlayerData;
            totalDamage += msg.astMultiPveEndSettleItems[i].iTotalDamage;
            if (maxDamage < msg.astMultiPveEndSettleItems[i].iTotalDamage)
            {
                maxDamage = msg.astMultiPveEndSettleItems[i].iTotalDamage;
            }
            if (maxScore < msg.astMultiPveEndSettleItems[i].iTotalScore)
            {
                maxScore = msg.astMultiPveEndSettleItems[i].iTotalScore;
            }
            if (msg.astMultiPveEndSettleItems[i].wCharacterId == FPVPManger.Instance.CharactorId)
            {
                selfPlayerIndex = i;
            }

            // A null or zero-length name is stored as an empty string, so the drop detail view
            // receives no null entries.
            string playerName = matchPlayerData.szPlayerName == null || matchPlayerData.szPlayerName.Length == 0 ? null : FTableMgr.BytesToString(ref matchPlayerData.szPlayerName);
            playerNames[i] = string.IsNullOrEmpty(playerName) ? string.Empty : playerName;

            Players[i].NoPlayer.SetActive(false);
        }

        // Keeps the damage percentage in SetRankData defined when nobody dealt damage; every share
        // then computes to 0.
        if (totalDamage == 0)
        {
            totalDamage = 1;
        }

        for (int i = playerNum; i < Players.Length; i++)
        {
            Players[i].RootObj.gameObject.SetActive(false);
        }

        sortByScore = new int[playerNum];
        sortByDamage = new int[playerNum];
        for (int i = 0; i < playerNum; i++)
        {
            sortByScore[i] = i;
            sortByDamage[i] = i;

        }

        // Bubble sort of both index arrays in the same passes, in descending order. It swaps only
        // on strict less-than, so ties keep their filtered order. Example: scores [50, 80, 80]
        // give sortByScore [1, 2, 0].
        for (int i = 0; i < playerNum - 1; i++)
        {
            for (int j = 0; j < playerNum - 1 - i; j++)
            {

                if (tempMsg.astMultiPveEndSettleItems[sortByScore[j]].iTotalScore < tempMsg.astMultiPveEndSettleItems[sortByScore[j + 1]].iTotalScore)
                {
                    int tmp = sortByScore[j];
                    sortByScore[j] = sortByScore[j + 1];
                    sortByScore[j + 1] = tmp;
                }

                if (tempMsg.astMultiPveEndSettleItems[sortByDamage[j]].iTotalDamage < tempMsg.astMultiPveEndSettleItems[sortByDamage[j + 1]].iTotalDamage)
                {
                    int tmp = sortByDamage[j];
                    sortByDamage[j] = sortByDamage[j + 1];
                    sortByDamage[j + 1] = tmp;
                }
            }
        }



        // Must run after maxScore is computed and before SetScoreData, which reads mvpCharactorID
        // for the badges.
        CheckMvp();
        mvpAudioIsPlayed = false;
        guildScoreIsPlayed = false;


        // The win and fail panels are mutually exclusive. FailReason text is set only for the two
        // listed codes; other codes leave the label's current text.
        failPanel.SetActive(!isWin);
        winPanel.SetActive(isWin);
        FailReason.gameObject.SetActive(!isWin);
        if (!isWin)
        {
            if (tempMsg.iFailReason == -6) // 努力闯关超时
            {
                FailReason.text = string.Format(FTableMgr.Instance.GetPopMsgStr(349),FTableMgr.Instance.GetPopMsgStr(367));
            }
            else if (tempMsg.iFailReason == -7) // 努力闯关超波
            {
                FailReason.text = string.Format(FTableMgr.Instance.GetPopMsgStr(349), FTableMgr.Instance.GetPopMsgStr(554));
            }
        }

        // Guild widgets stay hidden until Update or a GUILD_ACTION_CHANGE event reveals them.
        GuildText.gameObject.SetActive(false);
        GuildScore.gameObject.SetActive(false);
        GuildMoneyLabel.transform.parent.gameObject.SetActive(false);

        RefreshStrategyBtn();
        RefreshShowShareBtn();
        RefreshShareAward();

        if (null != getTaskAwardBtn)
        {
            getTaskAwardBtn.SetActive(false);
        }

        // The task award button is hidden just above and re-evaluated after one second.
        base.Invoke("ShowGetAwardTaskBtn", 1f);
        // curShowScore is cleared first so that SetScoreData always rebuilds the rows from the
        // new message.
        curShowScore = false;
        SetScoreData();
        SetLevelInfo();
        SetRewardData();
        SetWarbless();
        gameObject.SetActive(true);

        // Restarts the popup countdown for this result.
        delayShowSpecial = 3.0f;

        SetExpAddBuff();
    }

    /// <summary>
    /// Shows the exp bonus button and fills its tip only when CheckHasExpAdd reports a bonus for
    /// the last role level. Without level info, bHasExpAdd stays false and the button is hidden.
    /// </summary>
    public void SetExpAddBuff()
    {
        FRoleLvBaseInfo roleLvInfo = FRoleManager.Instance.lastLvInfo;
        bool bHasExpAdd = false;
        string title = string.Empty;
        string desc = string.Empty;
        if (roleLvInfo != null)
        {
            FGlobalMiscData.Instance.CheckHasExpAdd(roleLvInfo.lv, ref bHasExpAdd, ref title, ref desc);
        }
        if (btnExpAdd)
        {
            btnExpAdd.SetActive(bHasExpAdd);
        }
        if (bHasExpAdd)
        {
            if (expAddTitle)
            {
                expAddTitle.text = title;
            }
            if (expAddDesc)
            {
                expAddDesc.text = desc;
            }
        }
    }

    /// <summary>
    /// 刷新策略按钮
    /// </summary>
    private void RefreshStrategyBtn()
    {
        // The strategy button is visible only after a loss.
        if (pveStragegyBtn)
        {
            if (isWin)
            {
                //先隐藏掉这个策略提示
                pveStragegyBtn.SetActive(false);
            }
            else
            {
                pveStragegyBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 刷新分享击杀奖励标志
    /// </summary>
    private void RefreshShareAward()
    {
        // The share reward marker is shown when either of the two share activities is active.
        if (shareAward)
        {
            if (FShareManager.Instance.CheckActiveState(
                    (int)FShareManager.ACITVETYSTATE.SHARE_MULTIPV) || 
                FShareManager.Instance.CheckActiveState(
                    (int)FShareManager.ACITVETYSTATE.PLATFORM_SHARE))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Picks the highest score, breaking ties by larger damage; on equal damage the earlier item
    /// keeps the spot. If the top score is 0, mvpCharactorID is not assigned. Example: scores 80
    /// and 80 with damage 300 and 500 pick the second player.
    /// </summary>
    public void CheckMvp()
    {
        int maxScoreIndex = -1;
        for (int i = 0; i < tempMsg.iPlayerCount; i++)
        {
            if (tempMsg.astMultiPveEndSettleItems[i].iTotalScore == maxScore && maxScore != 0)
            {
                if (maxScoreIndex != -1)
                {
                    if (tempMsg.astMultiPveEndSettleItems[i].iTotalDamage > tempMsg.astMultiPveEndSettleItems[maxScoreIndex].iTotalDamage)
                    {
                        maxScoreIndex = i;
                    }
                }
                else
                {
                    maxScoreIndex = i;
                }
            }
        }
        if (maxScoreIndex != -1)
        {
            mvpCharactorID = tempMsg.astMultiPveEndSettleItems[maxScoreIndex].wCharacterId;
        }
    }

    /// <summary>
    /// Scheduled by Show; shows the button only when FTaskSysMgr reports a finished task in the
    /// checked series.
    /// </summary>
    public void ShowGetAwardTaskBtn()
    {
        if (null != getTaskAwardBtn)
        {
            getTaskAwardBtn.SetActive(FTaskSysMgr.Instance.HasTaskDoneBySeries(13));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The curShowScore guard makes a call for the board already shown a no-op, and SetDamageData
    /// uses the mirror condition.
    /// </summary>
    private void SetScoreData()
    {
        if (tempMsg == null || curShowScore)
        {
            return;
        }
        curShowScore = true;
        SetRankData(true /*积分板*/, sortByScore);
    }

    private void SetDamageData()
    {
        if (tempMsg == null || !curShowScore)
        {
            return;
        }
        curShowScore = false;
        SetRankData(false /*伤害板*/, sortByDamage);
    }

    //设置排名数据，isScorePanel:是否是积分榜
    private void SetRankData(bool isScorePanel, int[] sortArray)
    {
        // Stored so head-button clicks can map rows back to players.
        curSortArray = sortArray;
        bool showMoreDropNudge = false;
		for (int i = 0; i < Players.Length; i++)
		{
            // Rows past the player count are hidden.
            if (i >= playerNum)
            {
                Players[i].RootObj.SetActive(false);
                continue;
            }

            // Row i shows player sortArray[i]. playerData and the item array share that index.
            int playerIdx = sortArray[i];
			CSMatchPlayerData curPlayerData = playerData[playerIdx];
            if (curPlayerData == null)
            {
                FFileLogger.LogError("FGameUITeamPVEResult::SetRankData() curPlayerData is null, i" + i);
                continue;
            }
			MultiPveEndSettleItem curSettlementData = tempMsg.astMultiPveEndSettleItems[playerIdx];

			Players[i].RootObj.SetActive(true);
            MSDKUserMgr.Instance.GetUserIcon(curPlayerData.ullRoleID.ToString(), ref Players[i].HeadIcon);
            // The local player, matched by character id, gets the self background and border and
            // no head-plus button, so pop tips open only for other players.
            Players[i].HeadPlus.SetActive(curPlayerData.wCharacterId != FPVPManger.Instance.CharactorId);
            Players[i].SelfBack.SetActive(curPlayerData.wCharacterId == FPVPManger.Instance.CharactorId);
            Players[i].SelfBorder.SetActive(curPlayerData.wCharacterId == FPVPManger.Instance.CharactorId);
            Players[i].OtherBorder.SetActive(curPlayerData.wCharacterId != FPVPManger.Instance.CharactorId);
			Players[i].Name.text = FTableMgr.BytesToString(ref curPlayerData.szPlayerName);
            if (curPlayerData.stGuildShowInfo != null)
            {
                string newGuildName = FTableMgr.BytesToString(ref curPlayerData.stGuildShowInfo.szGuildName);
                if (Players[i].guildTexture)
                {
                    FUICommon.SetItemIconByPath(Players[i].guildTexture, 
                        FGuildManager.Instance.DefaultIconPath(curPlayerData.stGuildShowInfo.chBadge));
                    // The guild icon and name are shown only when the guild name is non-empty.
                    Players[i].guildTexture.gameObject.SetActive(!newGuildName.Equals(string.Empty));
                }
                if (Players[i].guildName)
                {
                    Players[i].guildName.text = newGuildName;
                    Players[i].guildName.gameObject.SetActive(!newGuildName.Equals(string.Empty));
                }
            }
            else
            {
                FFileLogger.LogError("FGameUITeamPVEResult::SetRankData() stGuildShowInfo is null, i" + i);
            }

            // 刷新玩家称号
            FTitleManager.Instance.SetUITitleInfo(curPlayerData.iTitleId, null, Players[i].titleIcon, Players[i].titleRibbon);

            if (maxDamage <= 0)
            {
                maxDamage = 1;
            }
            // Share of the team total, truncated to an int. Example: 250 of 1000 gives 25.
            var damagePercent = (int)(curSettlementData.iTotalDamage / (float)totalDamage * 100);
			if (!isScorePanel)
			{
                Players[i].NumType.text = FTableMgr.Instance.GetPopMsgStr(139);
				// Uses NGUI color markup. The damage board shows damage with its share, and the
				// score board shows the score.
				Players[i].NumText.text = "[cc4c33]" + curSettlementData.iTotalDamage + "(" + damagePercent + "%)[-]";
			}
			else
			{
                Players[i].NumType.text = FTableMgr.Instance.GetPopMsgStr(555);
				Players[i].NumText.text = "[ffffff]" + curSettlementData.iTotalScore + "[-]";
			}
			// Stored on the row for both boards; sharePVEWin.Show later receives these rows.
			Players[i].DamagenPercent = damagePercent;
			Players[i].ScoreNum = curSettlementData.iTotalScore;
			Players[i].DamageNum = curSettlementData.iTotalDamage;

			var weaponIconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(curPlayerData.stMainWeapon.iResId, curPlayerData.stMainWeapon.iSkinAvatarId);
			// The icon is read from req.asset right after Load. If no asset is there, the weapon
			// texture is cleared.
			FLoadReq req = FResourceMgr.CreateLoadReq(weaponIconPath, ELoadResType.Default);
			FResourceMgr.Instance.Load(req, false);
            if(req != null && req.asset != null)
                Players[i].Weapon.mainTexture = req.asset as Texture;
            else
                Players[i].Weapon.mainTexture = null;

            int colorSpriteIndex = StorageModule.Instance.GetColorIndexByQuality(curPlayerData.stMainWeapon.bQuality);
            Players[i].WeaponQuality.spriteName = GetQualityLineImgName(colorSpriteIndex);

            // MVP effects are switched off on non-MVP rows; MVP rows keep whatever effect state
            // they already have.
            Players[i].isMVP = mvpCharactorID == curSettlementData.wCharacterId;

            Players[i].MVP.SetActive(Players[i].isMVP);
            if (!Players[i].isMVP)
            {
                Players[i].MVPEffect.SetActive(false);
            }
            
            // Drop item tweens play only on the local player's row.
            int dropNum = SetSimplyDrops(Players[i], curSettlementData, curPlayerData.wCharacterId == FPVPManger.Instance.CharactorId);
            // When a player has more drops than slots, the row shows dots and the drop detail
            // button is enabled.
            if (dropNum > Players[i].DropItems.Length)
            {
                showMoreDropNudge = true;
                Players[i].DropItemDots.SetActive(true);
            }
            else
            {
                Players[i].DropItemDots.SetActive(false);
            }

            // Players with a nonzero negative-fight flag get one message if they have no drops and
            // another if they have some; others get an empty label.
            if (dropNum <= 0 && curSettlementData.iNegativeFightFlag != 0)
                Players[i].NegativeLabel.text = FTableMgr.Instance.GetPopMsgStr(895);
            else if (dropNum > 0 && curSettlementData.iNegativeFightFlag != 0)
            {
                Players[i].NegativeLabel.text = FTableMgr.Instance.GetPopMsgStr(898);
            }
            else
                Players[i].NegativeLabel.text = string.Empty;

		}

        if (showMoreDropNudge)
        {
            DropDetailBtn.SetActive(true);

            // Shrinks the button to fit the player count. The arithmetic is all int, so it
            // truncates before the float conversion. Example: base height 400 with 2 players gives
            // (400-16)*2/4 = 192 and an offset of 104. With 4 players the height stays 400 and the
            // offset is 0.
            float newHeight = (DropDetailBtnSp2BeginHeight - 8*(3-(playerNum-1))) * playerNum / 4;
            float ofsy = (DropDetailBtnSp2BeginHeight - newHeight)/2;
            BoxCollider collider = DropDetailBtn.GetComponent<BoxCollider>();
            Vector3 sv = new Vector3(0, ofsy, 0);
            collider.size = new Vector3(collider.size.x, newHeight, collider.size.z);
            collider.center = DropDetailBtnBoxBeginPos + sv;
            DropDetailBtnSp1.transform.localPosition = DropDetailBtnSp1BeginPos + sv;
            DropDetailBtnSp2.transform.localPosition = DropDetailBtnSp2BeginPos + sv;
            DropDetailBtnSp2.height = (int)newHeight;
        }
        else
        {
            DropDetailBtn.SetActive(false);
        }
	}

    /// <summary>
    /// Returns 0 when the item record is missing. A type-4 item with a nonzero iComposeRevID uses
    /// its rev record's quality mapped through GetColorIndexByQuality; any other item uses iColor.
    /// </summary>
    int GetItemQuality(int resID)
    {
        tdrStruct.ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(resID);
        if (item == null)
        {
            return 0;
        }

        int ItemColor = item.iColor;
        if (item.iType == 4 && item.iComposeRevID != 0)//wpVar
        {
            tdrStruct.ResItemRevInfo itemrev = FTableMgr.Instance.itemIDRevTable.FindRecord(item.iComposeRevID);
            if(itemrev != null)
            {
                ItemColor = StorageModule.Instance.GetColorIndexByQuality(itemrev.iQuality);
            }

        }
        return ItemColor;

    }

    // 设置简易掉落，返回掉落数
    private int SetSimplyDrops(FTeamPveResultPlayer playerUI, MultiPveEndSettleItem dropData, bool playTween)
    {
        // 合并技能卡和装备的掉落
        int allItemCount = 0;
        // Flattens drops from every sub-level into one array before sorting.
        for (int i = 0; i < dropData.iPropSubLvlCnt; i++)
        {
            allItemCount += dropData.astMultiPropInfo[i].iSubPropCnt;
        }
        ItemNode[] tnode = new ItemNode[allItemCount];
        for (int i = 0, ct = 0; i < dropData.iPropSubLvlCnt; i++)
        {
            for (int j = 0; j < dropData.astMultiPropInfo[i].iSubPropCnt; j++)
            {
                tnode[ct] = dropData.astMultiPropInfo[i].astSubPropInfo[j];
                ct++;
            }
        }
        //做一次排序
        for (int i = 0; i < playerUI.DropItems.Length && i < allItemCount; i++)
        {
            // Partial selection sort that fills only the visible slots, highest quality first.
            // tempmax starts at 0 and the comparison is strict, so the earliest of equal qualities
            // wins and zero-quality items are never pulled forward. Example: qualities [1, 3, 2]
            // with two slots give [3, 2, 1].
            int tempmax = 0;
            int tempquality = i;
            for (int j = i; j < allItemCount; j++)
            {
                int nn = this.GetItemQuality((int)tnode[j].dwResID);
                if (tempmax < nn)
                {
                    tempmax = nn;
                    tempquality = j;
                }
            }

            ItemNode tt = tnode[i];
            tnode[i] = tnode[tempquality];
            tnode[tempquality] = tt;
        }
        
        for (int i = 0; i < playerUI.DropItems.Length; i++)
        {
            // Slots beyond the drop count are hidden.
            if (i < allItemCount)
            {
                //非固定列表使用
                playerUI.DropItems[i].SetData((int)tnode[i].dwResID, (int)tnode[i].dwRevID, tnode[i].wNum);
            }
            else
            {
                playerUI.DropItems[i].gameObject.SetActive(false);
            }
            //不需要动画效果
            if (!playTween)
            {
                // For other players every tween on each slot is disabled, including slots just
                // hidden.
                UITweener[] tweeners = playerUI.DropItems[i].GetComponents<UITweener>();
                for (int j = 0; j < tweeners.Length; j++)
                {
                    tweeners[j].enabled = false;
                }
            }
        }
        // Returns the total drop count, not the shown count; SetRankData compares it with the slot
        // count.
        return allItemCount;
    }

    /// <summary>
    /// Maps a color index to the quality line sprite; unlisted indexes fall back to the default
    /// sprite.
    /// </summary>
    private string GetQualityLineImgName(int iColor)
    {
        switch(iColor)
        {
            case 3:
                return "T_icon_pvpnew_03";
            case 6:
                return "T_icon_pvpnew_04";
            case 2:
                return "T_icon_pvpnew_02";
            case 10:
                return "T_icon_pvpnew_06";
            default:
                return "T_Icon_pvpnew_01";
        }

    }

    /// <summary>
    /// Hides both blessing widgets and then shows at most one: feat is checked first, then exp.
    /// </summary>
    private void SetWarbless()
    {
        WarblessExpObj.SetActive(false);
        WarblessScoreObj.SetActive(false);
        FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
        if (blessingInfo != null && blessingInfo.iType == (TssSdtInt)BLESSING_TYPE.BLESSING_FEAT)
        {
            WarblessScoreLabel.text = blessingInfo.iValue.ToString() + "%";
            WarblessScoreObj.SetActive(true);
        }
        else if (blessingInfo != null && blessingInfo.iType == (TssSdtInt)BLESSING_TYPE.BLESSING_EXP)
        {
            WarblessExpLabel.text = blessingInfo.iValue.ToString() + "%";
            WarblessExpObj.SetActive(true);
        }
    }

    private void SetLevelInfo()
    {
        tdrStruct.ResSubLevelDesc subLevelDesc;
        // Looks up the description of FTeamPVEMgr's current map. If it is missing, the method
        // returns before the difficulty markers change.
        subLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FTeamPVEMgr.Instance.curMapID);
        if (subLevelDesc == null)
        {
            FFileLogger.LogError("ResSubLevelDesc is null in FPVETeamMemberPanel UpdateShowInfo");
            return;
        }

        if (LevelName != null)
        {
            LevelName.text = FTableMgr.BytesToString(ref subLevelDesc.szName);
        }
        Normal.SetActive(false);
        Hard.SetActive(false);
        Nightmare.SetActive(false);
        Hell.SetActive(false);
        // curHardType values 1, 2 and 3 select Normal, Hard and Nightmare; any other value shows
        // Hell.
        if (FTeamPVEMgr.Instance.curHardType == 1)
        {
            Normal.SetActive(true);
        }
        else if (FTeamPVEMgr.Instance.curHardType == 2)
        {
            Hard.SetActive(true);
        }
        else if (FTeamPVEMgr.Instance.curHardType == 3)
        {
            Nightmare.SetActive(true);
        }
        else
        {
            Hell.SetActive(true);
        }
    }

    private void SetRewardData()
    {
        try
        {
            // Guards the index into the filtered array. Exceptions in the reward setup are logged
            // rather than thrown out of Show.
            if (selfPlayerIndex >= tempMsg.iPlayerCount)
            {
                FFileLogger.Log("[FGameUITeamPVEResult]::SetRewardData selfPlayerIndex >= tempMsg.iPlayerCount");
                return;
            }
            selfSettlement = tempMsg.astMultiPveEndSettleItems[selfPlayerIndex];
            // 金码与经验
            Money.text = selfSettlement.iGoldNum.ToString();
            // 经验
            SetExp();
            
        }
        catch (Exception e)
        {
            FFileLogger.LogError("SetRewardData Exception: " + e.Message);
        }
    }

    /// <summary>
    /// Reads selfSettlement, so it relies on SetRewardData having run in Show.
    /// </summary>
    public void SetExp()
    {
        FRoleLvBaseInfo roleLvInfo = FRoleManager.Instance.lastLvInfo;
        FTempRoleData role = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        int t = selfSettlement.iExp;
        Exp2.text = string.Format("+{0}", selfSettlement.iExp);
        int orgCount = 0;
        // Counts decimal digits of the exp gain: 12345 gives 5. Zero or negative exp counts 0
        // digits, giving an offset of -48.
        while (t > 0)
        {
            t = t / 10;
            orgCount++;
        }
        // Shifts the exp-add button 16 units per digit beyond three. For example, 5 digits gives
        // +32. The shift is added to the base position captured in Awake, so repeated calls,
        // including calls from GUILD_SHOW_FIGHT, do not accumulate.
        float ofsx = (orgCount - 3) * 16;
        if (btnExpAdd)
        {
            btnExpAdd.transform.localPosition = new Vector3(btnExpAddBeginPos.x + ofsx, 
                btnExpAdd.transform.localPosition.y, 
                btnExpAdd.transform.localPosition.z);
        }
    }

    void OnGetDailyTaskAwardOnClck(GameObject btn)
    {
        // Hides the panel and leaves the team when FTeamPVEMgr says to, then exits the match so
        // the daily task view opens.
        Hide();

        if (FTeamPVEMgr.Instance.ShouldReturnTeamPVEFriendTeamPanel(true))
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
        }
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.OpenDailyTask);
    }

    void OnBtnClick(GameObject btn)
    {
        if (btn == scrDmgToggle.gameObject)
        {
            FToggleBtn tog = btn.GetComponent<FToggleBtn>();
            // Toggle returns the new state: on selects the score board, off the damage board.
            bool isToggle = tog.Toggle();
            if (isToggle)
            {
                SetScoreData();
            }
            else
            {
                SetDamageData();
            }
        }
        else if (btn == leftBtn)
        {
            //关闭触发分享
            if (FShareManager.Instance != null && 
                FShareManager.Instance.CheckIsUpFriendForMultPVE() && 
                !FShareManager.Instance.CheckIsAppleReviewOrGuest())
            {
                // When the friend-upload share check passes and the user is neither in review nor
                // a guest, closing fires PVE_SHARECLOSE with false. Otherwise it exits with
                // EnterMode.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVE_SHARECLOSE, false, null);
            }
            else
            {
                //退出副本
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
            }
        }
        else if (btn == rightBtn)
        {
            //只有赢了才有可能弹出此面板
            if (isWin && !FGlobalMiscData.Instance.isAppleReview && 
                !FGlobalMiscData.Instance.IsGuestLogin && 
                !FShareManager.Instance.IsShareAllDone())
            {
                // Uses the same condition as RefreshShowShareBtn, so when flaunt is visible this
                // opens the share panel with the rows, count and maxDamage. Otherwise it fires
                // PVE_SHARECLOSE with true or exits with PlayAgain.
                if (FPlayerController.Instance != null && 
                    FPlayerController.Instance.myHUD != null && 
                    FPlayerController.Instance.myHUD.sharePVEWin != null)
                {
                    FPlayerController.Instance.myHUD.sharePVEWin.Show(Players, playerNum, maxDamage);
                }
            }
            else if (FShareManager.Instance != null && 
                FShareManager.Instance.CheckIsUpFriendForMultPVE() && 
                !FShareManager.Instance.CheckIsAppleReviewOrGuest())
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVE_SHARECLOSE, true, null);
            }
            else
            {
                //退出副本触发
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
            }
        }
        else if (btn == DropDetailBtn)
        {
            // The detail view receives names, the settlement and the self index, all from the last
            // Show.
            DropDetail.SetData(playerNames, tempMsg, selfPlayerIndex);
            DropDetail.gameObject.SetActive(true);
        }
        else if (btn == DropDetailCloseBtn)
        {
            DropDetail.gameObject.SetActive(false);
        }
    }

    void OnBtnShowPopTips(GameObject btn)
    {
        try
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (btn == Players[i].HeadPlus)
                {
                    // Maps the clicked row through curSortArray to the player's role id and takes
                    // the name from the row label. Exceptions are logged.
                    ShowPopTips(playerData[curSortArray[i]].ullRoleID, Players[i].Name.text 
                        , GetPopTipsPos(Players[i].HeadIcon.transform));
                    break;
                }
            }
        }
        catch (Exception e)
        {
            FFileLogger.LogError("OnBtnAddFriend Exception: " + e.Message);
        }
    }

    Vector3 GetPopTipsPos(Transform headIcon)
    {
        if(null == headIcon || null == headIcon.parent || 
            null == headIcon.parent.parent)
        {
            FFileLogger.LogError("FGameUITeamPVEResult::GetPopTipsPos() fail");
            return Vector3.zero;
        }
        // Sums the local y of the icon, its parent and grandparent, minus 48, and never goes below
        // -149.74; x is fixed. Example: 20 - 100 - 50 - 48 = -178, which clamps to -149.74.
        float posy = headIcon.localPosition.y +
           headIcon.parent.localPosition.y + headIcon.parent.parent.localPosition.y - 48;
        posy = Mathf.Max(posy, -149.74f);
        return new Vector3(-306, posy, 0);
    }

    private void RefreshShowShareBtn()
    {
        // flaunt and tryAgain are mutually exclusive. The share option appears only on a win,
        // outside review and guest login, and while shares remain.
        bool isSHareWin =  isWin && !FGlobalMiscData.Instance.isAppleReview && 
            !FGlobalMiscData.Instance.IsGuestLogin && !FShareManager.Instance.IsShareAllDone();

        tryAgain.SetActive(!isSHareWin);
        flaunt.SetActive(isSHareWin);
    }

    public void HandlePlayDropItemAudio()
    {
        DropItemAudio.Play();
    }
    /// <summary>
    /// 显示玩家头像按钮点击后的Tips
    /// </summary>
    /// <param name="name"></param>
    /// <param name="localPos"></param>
    public void ShowPopTips(ulong playerId, string name, Vector3 localPos)
    {
        // Stores the target so the add-friend, report and blacklist actions can use it later.
        popTipsFriendId = playerId;

        popTipsNameStr = name;
        if (popTipsName)
        {
            popTipsName.text = name;
        }
        if (popTipsGo)
        {
            popTipsGo.transform.localPosition = localPos;
            popTipsGo.SetActive(true);
        }
    }

    public void OnClickAddFriend()
    {
        // Applies to the player stored by the last ShowPopTips.
        FFriendSysManager.Instance.ApplyAddFriend(popTipsFriendId, false);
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
        // The UI camera must exist at this path before the report panel is loaded.
        GameObject uiCmare = GameObject.Find("ObleRoUIRoot/UICamera");
        if(null == uiCmare)
        {
            FFileLogger.LogError("FGameUITeamPVEResult::OnClickReport() uiCmare is null");
            return;
        }
        // The report panel is loaded once and cached for later reports.
        if(freportPanel == null && FPlayerPrefabLoader.Instance != null)
        {
            GameObject freport = FPlayerPrefabLoader.Instance.LoadReportInGamePanel();
            if(freport != null)
            {
                freportPanel = freport.GetComponent<FReportPanel>();
            }  
        }

        if(null == freportPanel)
        {
            FFileLogger.LogError("FGameUITeamPVEResult::OnClickReport() freportPanel is null");
            return;
        }
        
        // 一举报，就会结束战斗，直接用组队Id做为战斗Id
        freportPanel.ShowReportPanel(CSReportType.REPORT_TYPE_PVE, popTipsFriendId, null, FTeamPVEMgr.Instance.teamPveBattleId);
    }

    private void ReportSuccessCallBack()
    {
        // On a successful report, the report panel and the pop tip both close.
        if (null != freportPanel)
        {
            freportPanel.Hide();
        }
        ClosePopTips();
    }

    public void OnClickAddBlacklist()
    {
        // When the blacklist function is locked, a tip is shown and no request is made.
        if (FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FRIEND_BLACK))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232),
                2.0f, 0.0f, 0.0f);
            return;
        }
        FGameRoot.Instance.friendSysManager.AddToBlacklist(popTipsFriendId,
            OnCheckAddToBlacklist);
    }

    private void OnCheckAddToBlacklist(bool isTrue)
    {
        if (isTrue)
        {
            // Runs only when the friend system confirms, sending the stored id and the trimmed
            // name as bytes.
            FGameRoot.Instance.friendSysManager.HandleAddToBlacklistReq(popTipsFriendId,
        FTableMgr.StringToBytes(popTipsNameStr.Trim()));
        }
    }

    public void OnClickStrategyClick()
    {
        if (pveStrategyTips)
        {
            // Show hides this tip again on each new result.
            pveStrategyTips.SetActive(true);
        }
    }

    public void OnBtnExpAddPress(GameObject go, bool isPress)
    {
        if (null == expAddTipsGo)
        {
            return;
        }
        // The exp bonus tip is visible only while the button is held.
        expAddTipsGo.SetActive(isPress);
    }
}
