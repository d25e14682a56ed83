using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The league (FCompetitionMgr) and the bounty (FBountyMgr) after a guest's login: the server
    /// stand-in sends the league's settings as the role signs in and answers its ops from the
    /// league's records and the account; a league or bounty match is played on the match server as
    /// the PVP match is, and its result counted in the league or settled from the bounty's row.
    /// </summary>
    public class LeagueBountyTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly GameObject uiRoot = new GameObject("UI Root");
        readonly GuestAccount account;
        readonly JalvoLiaMode mode;
        FPVPMatchingLayer layer;
        int joins;

        public LeagueBountyTests()
        {
            mode = FGlobalMiscData.Instance.gameMode;
            server.Start();
            FMatchMsgManager.Instance.RegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            TapGuestButton(scene);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Ranger");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && FCompetitionMgr.Instance.GetLMID() != -1, 300));

            // The front end's HUD and its matching screen (which hides itself on waking), as the
            // prefabs hold them.
            uiRoot.AddComponent<FFrontEndHUD>();
            GameObject music = Child(uiRoot, "Music");
            music.AddComponent<AudioSource>();
            FFrontEndHUD.Instance.backgroundmusic = music.AddComponent<FPlayBackgroundMusic>();
            GameObject go = Child(uiRoot, "Matching");
            go.SetActive(false);
            layer = go.AddComponent<FPVPMatchingLayer>();
            layer.CancleButton = Child(go, "Cancel");
            layer.pvpObject = Child(go, "Pvp");
            layer.pveObject = Child(go, "Pve");
            layer.standingModeObject = Child(go, "Standing");
            layer.freemoveModeObject = Child(go, "FreeMove");
            layer.ModeVList = new GameObject[0];
            layer.WaitingTime = Child(go, "WaitingTime").AddComponent<UILabel>();
            go.SetActive(true);
            RunUntil(() => false, 5);
        }

        protected override void TearDown()
        {
            FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            FGameRoot.Instance.matchGCPConnection.CloseConnection();
            // The managers keep a role's league and bounty until logout clears them.
            FCompetitionMgr.Instance.ClearAllData();
            FBountyMgr.Instance.ClearAllData();
            FPVPManger.Instance.ResetPvpData(false, true);
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
            // The matches' modes end with the test, as leaving the league and bounty screens ends them.
            FGlobalMiscData.Instance.gameMode = mode;
            UnityEngine.Object.Destroy(uiRoot);
            UnityEngine.Object.Destroy(scene);
        }

        bool CountJoin(ushort msgID, ref CSMsgBody pkg)
        {
            if (pkg.stMatchRes.chOperation == (sbyte)MatchOpType.MATCH_OP_JOIN && pkg.stMatchRes.iEno == 0)
            {
                joins++;
            }
            return false;
        }

        static string Tip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        /// <summary>The hub's league entry (it selects the league it holds) and the league screen's detail request.</summary>
        static void OpenLeague()
        {
            FCompetitionMgr league = FCompetitionMgr.Instance;
            league.CurSelectLmID = league.GetLMID();
            league.HandleGetCompetionDetailInfoReq(true);
            Assert.True(RunUntil(() => league.lmDetailDic.ContainsKey(league.CurSelectLmID), 200));
        }

        static void SignUp()
        {
            FCompetitionMgr.Instance.HandleApplyCompetitionReq();
            Assert.True(RunUntil(() => FCompetitionMgr.Instance.CheckIsSign(FCompetitionMgr.Instance.CurSelectLmID), 200));
        }

        /// <summary>What the league screen's match button does once its checks pass.</summary>
        static void TapLeagueMatch()
        {
            FCompetitionMgr.Instance.needForceGetDetail = true;
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.Match;
            FPVPManger.Instance.roomType = RoomType.PVPRoom;
            FCompetitionMgr.Instance.HandleMatchCompetitionReq(true);
        }

        /// <summary>What a bounty item's button does once its checks pass.</summary>
        static void TapBounty(int betID)
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.PVPMST_COMPETITEION;
            FPVPManger.Instance.roomType = RoomType.pvp_ready;
            FBountyMgr.Instance.needForceGetDetail = true;
            FBountyMgr.Instance.HandleBountyMatchReq(betID);
        }

        /// <summary>Looked for while matching, then the room notice: the player joins the match server and leaves it, a loss.</summary>
        void PlayAndForfeit()
        {
            Assert.Equal(EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING, FPVPManger.Instance.PlayerState);
            Assert.True(layer.gameObject.activeSelf);
            Assert.True(RunUntil(() => joins > 0, 400));
            Assert.StartsWith("tcp://127.0.0.1:", FGameRoot.Instance.matchGCPConnection.GetServerUrls());
            EventCatcher result = Catch(PvpEventDefs.PVP_RESULT_NOTIFY);
            FPVPManger.Instance.JoinManager.SendLeaveMatchReq();
            Assert.True(RunUntil(() => result.count > 0, 300));
        }

        [Fact]
        public void ALeagueShownAtSignInIsSignedUpForOnceASecondSignUpRefused()
        {
            FCompetitionMgr league = FCompetitionMgr.Instance;
            Assert.Equal(1, league.GetLMID());
            OpenLeague();
            Assert.Equal("枪王联赛", league.GetLMName());
            Assert.False(league.CheckIsSign(1));

            SignUp();
            string signed = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Apply_LM_Success_Tips_ID), league.GetLMName());
            Assert.True(RunUntil(() => Tip() == signed && league.GetCurLmDetail() != null, 200));
            Assert.Equal(0, league.GetCurLmDetail().iTotalMatchCount);
            // The area's ranking, pulled again on the screen: the signed role is in it.
            league.HandleGetAreaRanksReq(true);
            Assert.True(RunUntil(() => league.GetCurAreaRankList() != null, 200));
            CSLMRankTopItem row = Assert.Single(league.GetCurAreaRankList());
            Assert.Equal(account.RoleGID, row.ullRoleId);
            Assert.Equal(1, row.iPlace);

            FPopMsgMgr.Instance.ClearAll();
            league.HandleApplyCompetitionReq();
            Assert.True(RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.LM_ERROR_HAVE_APPAY), 200));
            Assert.True(league.CheckIsSign(1));
            Assert.Single(account.Leagues);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALeagueMatchIsPlayedOnTheMatchServerAndItsResultCountedInTheLeague()
        {
            FCompetitionMgr league = FCompetitionMgr.Instance;
            OpenLeague();
            SignUp();
            TapLeagueMatch();
            Assert.True(RunUntil(() => FPVPManger.Instance.PlayerState == EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING, 200));
            Assert.True(league.isLMMode);
            PlayAndForfeit();

            // The league result screen's request for the match just ended.
            league.HandleGetLMResultReq(league.BattleID, 0);
            Assert.True(RunUntil(() => league.CompetitionResult != null, 200));
            CSTeamSettlData result = league.CompetitionResult.lmResultData;
            Assert.Equal(account.RoleGID, result.ullID);
            Assert.Equal(1, result.iTotalMatchCount);
            Assert.Equal(0, result.iWinMatchCount);
            Assert.Equal(0, result.iCurGrade);
            Assert.Equal(1, league.GetCurLmDetail().iTotalMatchCount);
            Assert.Equal(1, account.Leagues[1].Matches);
            Assert.Equal(0, account.LeagueMatching);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALeagueMatchBeforeTheSignUpAndAnUnplayedSettlementAreRefusedAndACancelledMatchIsNotPlaced()
        {
            FCompetitionMgr league = FCompetitionMgr.Instance;
            OpenLeague();
            TapLeagueMatch();
            string refused = string.Format(FTableMgr.Instance.GetPopMsgStr(700081), FTableMgr.Instance.GetPopMsgStr(protocolMacros.LM_ERROR_NO_APPAY));
            Assert.True(RunUntil(() => Tip() == refused, 200));
            Assert.NotEqual(EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING, FPVPManger.Instance.PlayerState);

            SignUp();
            league.HandleGetLMResultReq(7, 0);
            Assert.True(RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.LM_ERROR_BATTLEID_NOT_MATCH), 200));
            Assert.Null(league.CompetitionResult);

            // Cancelled from the matching screen while it is looked for: no match is placed.
            TapLeagueMatch();
            Assert.True(RunUntil(() => FPVPManger.Instance.PlayerState == EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING, 200));
            EventCatcher cancelled = Catch(FEventDefine.LOBBY_MATCH_CANCEL_SUCC);
            layer.OnClickCanel();
            Assert.True(RunUntil(() => cancelled.count > 0, 200));
            Assert.False(RunUntil(() => joins > 0 || FGameRoot.Instance.matchGCPConnection.GetNetState() != NetState.Disconnected, 200));
            Assert.Equal(0, account.LeagueMatching);
            Assert.Equal(0, account.Leagues[1].Matches);
        }

        [Fact]
        public void ABountyIsPlayedOnTheMatchServerAndSettledOnceAsALossWithItsFailAward()
        {
            FBountyMgr bounty = FBountyMgr.Instance;
            bounty.HandleGetBountyCfgReq();
            Assert.True(RunUntil(() => bounty.bountyCfgList.Count > 0, 200));
            CSBetSoloCfgItem cfg = bounty.bountyCfgList[0];
            int gold = FGlobalPlayerData.Instance.Gold;
            TapBounty(cfg.iBetId);
            Assert.True(RunUntil(() => FPVPManger.Instance.PlayerState == EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(gold - cfg.iApplyResNum, FGlobalPlayerData.Instance.Gold);
            Assert.True(bounty.isBountyMode);
            PlayAndForfeit();

            // The bounty result screen's request.
            bounty.HandleGetBountyResuleReq(bounty.BattleID);
            Assert.True(RunUntil(() => bounty.bountyResult != null, 200));
            CSBetSoloSettlRsp settled = bounty.bountyResult;
            Assert.Equal(cfg.iFailAwardType, settled.iAddResType);
            Assert.Equal(cfg.iFailAwardNum, settled.iAddResNum);
            Assert.Equal(cfg.iFailPKMoney, settled.iAddPVPMoney);
            Assert.Equal(1, bounty.bountyDetailDic[cfg.iBetId].iTodayTimes);
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Gold == gold - cfg.iApplyResNum + cfg.iFailAwardNum, 100));

            // Settled once: asked again, there is nothing to settle.
            bounty.HandleGetBountyResuleReq(bounty.BattleID);
            Assert.True(RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.BETSOLO_ERROR_HAVE_NOT_SETTL_INFO), 200));
            Assert.Equal(gold - cfg.iApplyResNum + cfg.iFailAwardNum, account.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ABountyCancelledWhileLookedForGivesItsFeeBackAndIsNotPlaced()
        {
            FBountyMgr bounty = FBountyMgr.Instance;
            int gold = FGlobalPlayerData.Instance.Gold;
            TapBounty(50001);
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Gold != gold && FPVPManger.Instance.PlayerState == EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING, 200));
            layer.OnClickCanel();
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Gold == gold, 200));
            Assert.False(RunUntil(() => joins > 0 || FGameRoot.Instance.matchGCPConnection.GetNetState() != NetState.Disconnected, 200));
            Assert.Equal(0, account.BountyTimes[50001]);
            Assert.Null(account.BountyToSettle);
        }
    }
}
