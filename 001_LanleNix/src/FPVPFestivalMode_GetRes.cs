/*
 * Runs the resource-point match: the server announces which bunkers become resource points each
 * round, streams each player's round score, and reports each round's winning team. EnterGame must
 * run before any message, since it creates the score dictionaries, reads the win score and
 * per-round bonus from the mode table, and registers DispatchPVPModeMsg for mode responses and
 * notices; ExitGame unregisters it. Scores are kept per character id in round and total
 * dictionaries for each side, and RoundEnd folds round into total before resetting the round. UI
 * updates wait for StartGameLoadUI, and a refresh notice arriving earlier is held until then.
 */
using System.Collections.Generic;
using UnityEngine;

// 占领资源点模式
public class FPVPFestivalMode_GetRes : FPVPFestivalModeBase
{
    /// <summary>
    /// Taken from the HUD in StartGameLoadUI and null until then, so each use in the message
    /// handlers is guarded by _isLoadUI.
    /// </summary>
    private FInGameGetResPanel _uiPanel;

    /// <summary>
    /// Current round's score per friendly character id, replaced by each score notice and cleared
    /// at RoundEnd after being added into the total dictionary.
    /// </summary>
    private Dictionary<ushort, int> _friendIdRoundScoreDict;
    /// <summary>
    /// Sum of friendly round scores from the latest notice, kept so the team count is redrawn only
    /// when it changes.
    /// </summary>
    private int _friendRoundTotalScore;
    /// <summary>
    /// Friendly per-character totals over finished rounds.
    /// </summary>
    private Dictionary<ushort, int> _friendIdTotalScoreDict;

    /// <summary>
    /// Enemy counterparts of the three friendly score fields above.
    /// </summary>
    private Dictionary<ushort, int> _enemyIdRoundScoreDict;
    private int _enemyRoundTotalScore;
    private Dictionary<ushort, int> _enemyIdTotalScoreDict;

    // 胜利回合数
    private int _teamerWinRound;
    private int _enemyWinRound;

    /// <summary>
    /// Read from the mode table in EnterGame and shown when a round starts; stays 0 if the table
    /// has no record for the player count.
    /// </summary>
    private int _winScore;
    /// <summary>
    /// Team score at which a round win ends the game; set from FGameManager.WinScore in
    /// StartGameLoadUI, so it is 0 before then.
    /// </summary>
    private int _gameEndScore;
    /// <summary>
    /// Per-round bonus from the mode table, passed to the round-end display.
    /// </summary>
    private int _getResAddScore;

    // 当前回合 资源点释放区域
    private List<FBunker> _curRoundResourceBunkers = new List<FBunker>();

    /// <summary>
    /// Set once the panels are bound; handlers check it before touching any UI.
    /// </summary>
    private bool _isLoadUI = false;

    /// <summary>
    /// Only the latest refresh that arrives before UI load is kept, and StartGameLoadUI replays it
    /// once.
    /// </summary>
    private bool _isCacheRefreshNotify = false;
    private protocol.CSPVPResPointRefreshNtf _cachedRefreshNotify;

    public FPVPFestivalMode_GetRes()
    {
    }

    public override void EnterGame()
    {

        // The room type's max player count sizes the dictionaries and is also the key of the mode
        // table record.
        int playerCount = FPVPManger.Instance.GetSingleMaxPlayerNum(FPVPManger.Instance.roomType);
        _enemyIdTotalScoreDict = new Dictionary<ushort, int>(playerCount);
        _enemyIdRoundScoreDict = new Dictionary<ushort, int>(playerCount);
        _friendIdTotalScoreDict = new Dictionary<ushort, int>(playerCount);
        _friendIdRoundScoreDict = new Dictionary<ushort, int>(playerCount);

        // 读取模式表 获取场景信息等
        RecordTable<tdrStruct.ResGetResModeCfg> getResModeCfg = RecordTable<tdrStruct.ResGetResModeCfg>.LoadTable<tdrStruct.ResGetResModeCfg>("ResGetResModeCfg", 4);
        tdrStruct.ResGetResModeCfg curCfg = getResModeCfg.FindRecord(playerCount);
        if (null != curCfg)
        {
            _winScore = curCfg.iVictoryNum;
            _getResAddScore = curCfg.iAddKillScore;
        }

        // Response and notice ids go to one handler, which tells them apart by id.
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    public override void ExitGame()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    public override void StartGameLoadUI()
    {
        _uiPanel = FPlayerController.Instance.myHUD.PvpGetResPanel;
        // If FGameManager is missing, the panel keeps its own win score text and _gameEndScore
        // stays 0.
        if(null != FGameManager.Instance)
        {
            _uiPanel.WinScore.text = FGameManager.Instance.WinScore.ToString();
            _gameEndScore = FGameManager.Instance.WinScore;
        }

        // 找到原PVP斩获界面相应UI
        FPVPMainPanel uiPvPMainPanel = FPlayerController.Instance.myHUD.pvpMainPanel;
        if (null != uiPvPMainPanel)
        {
            uiPvPMainPanel.normalPVPScorePart.SetActive(false);

            // The main panel's time and score fields are pointed at this panel's labels after its
            // normal score block is hidden.
            uiPvPMainPanel.timeText = _uiPanel.ResetTimeLabel;

            uiPvPMainPanel.OurScore = _uiPanel.OurScore;
            uiPvPMainPanel.EnemyScore = _uiPanel.EnemyScore;
            uiPvPMainPanel.WinScore = _uiPanel.WinScore;
        }

        _isLoadUI = true;

        // Replayed after _isLoadUI is set, so the held refresh reaches the panel.
        if (_isCacheRefreshNotify)
        {
            OnSynResPointNotify(_cachedRefreshNotify);
            _isCacheRefreshNotify = false;
        }
    }

    /// <summary>
    /// Returns false in every path. A response with a nonzero error code is shown as a tip; a
    /// notice is routed by its operation type.
    /// </summary>
    public bool DispatchPVPModeMsg(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        protocol.MsgID id = (protocol.MsgID)msgID;
        if (id == protocol.MsgID.MSG_PVPMODE_RSP)
        {
            protocol.CSPVPModeRsp rspdata = pkg.stPVPModeRsp;
            if (null == rspdata)
            {
                FDebug.LogError("rspdata is null");
                return false;
            }

            if (0 != rspdata.iEno)
            {
                FPopMsgMgr.Instance.Show(rspdata.iEno, POPMSG_TYPE.TIPS);
            }
        }
        else if (id == protocol.MsgID.MSG_PVPMODE_NTF)
        {
            protocol.CSPVPModeNtf notifydata = pkg.stPVPModeNtf;
            if (null == notifydata)
            {
                FDebug.LogError("notifydata is null");
                return false;
            }

            switch ((protocol.CSPVPModeOpType)notifydata.nOperation)
            {
                //同步资源块
                case protocol.CSPVPModeOpType.CS_PVPMODE_GETRES_RESPOINT_REFRESH_NTF:
                    // Before UI load the refresh is held rather than dropped; a later one
                    // overwrites an earlier one.
                    if (_isLoadUI)
                    {
                        OnSynResPointNotify(notifydata.stPVPModeDataNotify.stResPointRefreshNtf);
                    }
                    else
                    {
                        _isCacheRefreshNotify = true;
                        _cachedRefreshNotify = notifydata.stPVPModeDataNotify.stResPointRefreshNtf;
                    }
                    break;

                //同步资源块占领情况
                case protocol.CSPVPModeOpType.CS_PVPMODE_GETRES_POINT_SCORE_NTF:
                    OnResPointScoreNotify(notifydata.stPVPModeDataNotify.stResPointScoreNtf);
                    break;

                //同步一方胜利
                case protocol.CSPVPModeOpType.CS_PVPMODE_GETRES_SUBWIN_NTF:
                    ResPointSubWin(notifydata.stPVPModeDataNotify.stResPointSubWinNtf);
                    break;

                // 资源点显示删除
                case protocol.CSPVPModeOpType.CS_PVPMODE_GETRES_RESPOINT_SHOWING_NTF:
                    ResEffectShow(notifydata.stPVPModeDataNotify.stResPointShowingNtf);
                    break;

                default:
                    FDebug.LogForDebug("DispatchPVPModeMsg, Unsolved notify msg=" + (protocol.CSPVPModeOpType)notifydata.nOperation);
                    break;
            }
        }

        return false;
    }


    /// <summary>
    /// Every bunker with the notified id shows its resource effect when bIsOccupied is 1 and hides
    /// it for any other value; an unknown id changes nothing.
    /// </summary>
    public void ResEffectShow(protocol.CSPVPResPointShowingNtf ntfdata)
    {
        List<FBunker> bunkers = FMatchMapMgr.Instance.GetBunkersByBunkerID(ntfdata.iBunkerID);

        if (null != bunkers)
        {
            for( int i=0, imax=bunkers.Count; i<imax;++i)
            {
                FBunker bunker = bunkers[i];
                bunker.IsShowResEffect = (ntfdata.bIsOccupied==1);
            }
        }
    }

    private void ResPointSubWin(protocol.CSPVPResPointSubWinNtf resPointSubWinNtf)
    {
        bool isTeamerWin;
        // Winner ids are compared against team 0: if the local player is on team 0's side, winner
        // 0 means our win; otherwise any nonzero winner means our win.
        if (FHUD.IsLocalPlayerFriend(0))
        {
            isTeamerWin = (resPointSubWinNtf.iWinTeamId == 0);
        }
        else
        {
            isTeamerWin = !(resPointSubWinNtf.iWinTeamId == 0);
        }

        if (isTeamerWin)
        {
            _teamerWinRound += 1;
            // The game-end check compares the team score FGameManager holds at this notice against
            // _gameEndScore.
            RoundEnd(true, FGameManager.Instance.OurTeamScore >= _gameEndScore);
        }
        else
        {
            _enemyWinRound += 1;
            RoundEnd(false, FGameManager.Instance.EnemyTeamScore >= _gameEndScore);
        }
    }

    //===================================================
    /// 资源块逻辑处理
    //===================================================
    private void OnSynResPointNotify(protocol.CSPVPResPointRefreshNtf resPointRefreshNtf)
    {
        // A nonzero left time only shows the countdown; bunkers are set up by a later notice whose
        // left time is 0.
        if (resPointRefreshNtf.nRefreshLeftTime != 0)
        {
            _uiPanel.ShowWillRefreshRes(resPointRefreshNtf.nRefreshLeftTime);
            return;
        }

        for(int i=0, imax=resPointRefreshNtf.astResWidgetList.Length;i<imax;++i)
        {
            protocol.ResPointRefreshWidget bunkerData = resPointRefreshNtf.astResWidgetList[i];

            // Unknown bunker ids are logged and skipped; the other widgets are still applied.
            List<FBunker> bunkers = FMatchMapMgr.Instance.GetBunkersByBunkerID(bunkerData.iBunkerID);
            if (null == bunkers)
            {
                FFileLogger.LogError(string.Format(
                    "FPVPFestivalMode_GetRes::OnSynResPointNotify\tnull == bunkers, resPointRefreshWidget.iBunkerID:{0}", 
                    bunkerData.iBunkerID));
                continue;
            }

            for (int j = 0, jmax = bunkers.Count; j < jmax; ++j)
            {
                FBunker curBunker = bunkers[j];
                curBunker.SetResourceBunker(true);

                // Collected so RoundEnd can turn these bunkers back off.
                _curRoundResourceBunkers.Add(curBunker);
            }
        }

        // A new round starts with both team counts at 0.
        _uiPanel.SetTeamResCount(false, 0);
        _uiPanel.SetTeamResCount(true, 0);

        _uiPanel.ShowNextRound(_winScore);
    }

    private void OnResPointScoreNotify(protocol.CSPVPResPointScoreNtf resPointScoreNtf)
    {

        // Round sums are rebuilt from this notice alone, so they equal the sum of the reported
        // per-player round scores.
        int newFriendRoundTotalScore = 0;
        int newEnemyRoundTotalScore = 0;

        FMatchMsgDispatcher matchMessageDispatcher = FGameManager.Instance.MatchMsgDispatcher;

        protocol.PlayerResPointScore[] playerScoreListArray = resPointScoreNtf.astPlayerList;
        for(int i=0, imax=playerScoreListArray.Length;i<imax;++i)
        {
            // find pawn
            ushort charactorID = playerScoreListArray[i].wCharactorID;

            // Players whose pawn can't be found are skipped, and their score is left out of both
            // sums and the round dictionary.
            FPawn pawn = matchMessageDispatcher.FindPawn(charactorID);
            if (null == pawn)
            {
                FFileLogger.LogError(string.Format(
                    "FPVPFestivalMode_GetRes::OnResPointScoreNotify\tnull == pawn, wCharactorID:{0}",
                    playerScoreListArray[i].wCharactorID));
                continue;
            }

            protocol.PlayerResPointScore playerScoreMessage = playerScoreListArray[i];
            // This is the player's score for the current round so far; UpdateRoundScore replaces
            // the stored value with it rather than adding.
            int roundScore = playerScoreMessage.iResPointScore;

            // 存储所有角色的发送数据
            if (FHUD.IsLocalPlayerFriend(pawn.teamNum))
            {
                int totalScore = 0;
                if (_friendIdTotalScoreDict.ContainsKey(charactorID))
                {
                    totalScore = _friendIdTotalScoreDict[charactorID];
                }
                // The panel gets the total plus the new round score and the total plus the
                // previous round score, read before UpdateRoundScore overwrites it: total 10, old
                // round 3, new 5 gives 15 and 13.
                if (_isLoadUI)
                _uiPanel.UpdateFriendRes(charactorID, totalScore + roundScore,
                    totalScore + (_friendIdRoundScoreDict.ContainsKey(charactorID)
                        ? _friendIdRoundScoreDict[charactorID]
                        : 0));

                newFriendRoundTotalScore += roundScore;

                //更新Round数据
                UpdateRoundScore(true, charactorID, roundScore);
            }
            else
            {
                // Enemy players get no per-player panel update; only their team sum is shown.
                newEnemyRoundTotalScore += roundScore;

                //更新Round数据
                UpdateRoundScore(false, charactorID, roundScore);
            }
        }

        // Team counts are redrawn, and friendly ranks resorted, only when a sum changed.
        if (newFriendRoundTotalScore != _friendRoundTotalScore)
        {
            _friendRoundTotalScore = newFriendRoundTotalScore;
            if (_isLoadUI)
            {
                _uiPanel.SetTeamResCount(true, _friendRoundTotalScore);
                _uiPanel.SortFriendResRank();
            }
        }

        if (newEnemyRoundTotalScore != _enemyRoundTotalScore)
        {
            _enemyRoundTotalScore = newEnemyRoundTotalScore;
            if (_isLoadUI)
                _uiPanel.SetTeamResCount(false, _enemyRoundTotalScore);
        }
    }

    //===================================================
    /// 每局结束
    //===================================================
    private void RoundEnd(bool isTeamerWin, bool isGameEnd)
    {
        // 外部修改此处凤凰指针显示状态
        if (null != _curRoundResourceBunkers)
        {
            // Every bunker set up this round is turned off, then the list is emptied for the next
            // refresh.
            for (int i = 0, imax = _curRoundResourceBunkers.Count; i < imax; ++i)
            {
                _curRoundResourceBunkers[i].SetResourceBunker(false);
            }
            _curRoundResourceBunkers.Clear();
        }

        // Totals must absorb the round scores before the round dictionaries are cleared below; in
        // the other order the round would be lost.
        UpdateTotalScore(true);
        UpdateTotalScore(false);

        _friendIdRoundScoreDict.Clear();
        _friendRoundTotalScore = 0;

        _enemyIdRoundScoreDict.Clear();
        _enemyRoundTotalScore = 0;

        // Each player's GetResPoint is set to its total over finished rounds; players in neither
        // total dictionary keep their old value.
        List<PlayerScoreData> playerScoreList = FPVPManger.Instance.PlayerScoreList;
        for (int i = 0, imax = playerScoreList.Count; i < imax; ++i)
        {
            PlayerScoreData curPsd = playerScoreList[i];
            ushort curPsdID = curPsd.CharactorId;
            if (_friendIdTotalScoreDict.ContainsKey(curPsdID))
            {
                curPsd.GetResPoint = _friendIdTotalScoreDict[curPsdID];
            }
            else if (_enemyIdTotalScoreDict.ContainsKey(curPsdID))
            {
                curPsd.GetResPoint = _enemyIdTotalScoreDict[curPsdID];
            }
        }

        // The game-end flag is only meaningful once the target score has been loaded with the UI.
        if (_isLoadUI)
            _uiPanel.ShowRoundEnd(isTeamerWin, _getResAddScore, isGameEnd);
    }

    //===================================================
    /// tool method
    //===================================================
    private void UpdateTotalScore(bool isFriend)
    {
        // Adds each character's round score into its total for the chosen side: total 10 plus
        // round 5 becomes 15, and a first-time id starts at its round score.
        Dictionary<ushort, int> sourceIdRoundScoreDict;
        Dictionary<ushort, int> targetIdTotalScoreDict;
        if (isFriend)
        {
            sourceIdRoundScoreDict = _friendIdRoundScoreDict;
            targetIdTotalScoreDict = _friendIdTotalScoreDict;
        }
        else
        {
            sourceIdRoundScoreDict = _enemyIdRoundScoreDict;
            targetIdTotalScoreDict = _enemyIdTotalScoreDict;
        }

        foreach (KeyValuePair<ushort, int> iter in sourceIdRoundScoreDict)
        {
            ushort charactorID = iter.Key;
            if (targetIdTotalScoreDict.ContainsKey(charactorID))
            {
                targetIdTotalScoreDict[charactorID] += iter.Value;
            }
            else
            {
                targetIdTotalScoreDict.Add(charactorID, iter.Value);
            }
        }
    }

    private void UpdateRoundScore(bool isFriend, ushort charactorID, int roundScore)
    {
        Dictionary<ushort, int> idRoundScoreDict = (isFriend)? _friendIdRoundScoreDict : _enemyIdRoundScoreDict;

        // Stores the latest reported round score for the character; an equal value is left as is.
        if (!idRoundScoreDict.ContainsKey(charactorID))
        {
            idRoundScoreDict.Add(charactorID, roundScore);
        }
        else
        {
            int replaceValue = idRoundScoreDict[charactorID];
            if (replaceValue != roundScore)
            {
                idRoundScoreDict[charactorID] = roundScore;
            }
        }
    }

}
