using System.Collections.Generic;
using System.Reflection;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The challenge, the crusade and a tournament round of a guest's new role, signed in as
    /// LoginTests does, through the challenge, crusade and tournament managers, the server stand-in
    /// answering from the challenge and crusade tables, ResMttRoundConfig and the accounts it keeps.
    /// </summary>
    public class ChlgCrusadeTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly GuestAccount account;
        GameObject level;
        tdrStruct.ResMttRoundConfig shifted;
        long shift;

        public ChlgCrusadeTests()
        {
            server.Start();
            TapGuestButton(scene);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.loginMgr.monthSignInfo != null, 300));
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
            UnityEngine.Object.Destroy(level);
            // A level entered here ends with its loading screen, a scene not built in these tests.
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
            FGlobalMiscData.Instance.chlgType = EChlgType.normal;
            // The award box a crusade award queues, and the queue the challenge start holds back.
            FGameRoot.Instance.popUIMgr.ClearAll();
            FGameRoot.Instance.popUIMgr.Enable();
            if (shifted != null)
            {
                Shift(shifted, -shift);
            }
        }

        static string ShownTip()
        {
            return FPopMsgMgr.Instance.popTips.view.activeInHierarchy ? FPopMsgMgr.Instance.popTips.labTips.text : null;
        }

        /// <summary>
        /// The level's manager and player, as the level's GameManager and player prefabs hold them
        /// (the level's end reads the player's pawn), and its main camera: the level's scene, which
        /// the next level's load takes away.
        /// </summary>
        void LevelManager()
        {
            level = new GameObject("Level");
            Child(level, "GameManager").AddComponent<FGameManager>();
            GameObject camera = Child(level, "Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GameObject player = Child(level, "DefaultPlayer");
            player.SetActive(false);
            GameObject pawn = Child(player, "Pawn");
            pawn.SetActive(false);
            player.AddComponent<FInGameLansquenetManager>().enabled = false;
            FPlayerController controller = player.AddComponent<FPlayerController>();
            controller.enabled = false;
            controller.flags = new EFlagType[0];
            player.SetActive(true);
            controller.MyPawn = pawn.AddComponent<FPlayerPawn>();
            PlayerLoop.RunFrame();
        }

        /// <summary>The new challenge entered (its state, then its levels), as the hub's new-mode entry asks.</summary>
        static FChallengeNewManager EnterChallenge()
        {
            FChallengeNewManager challenge = FChallengeNewManager.Instance;
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.ChallengeNew;
            challenge.OnEnterChallengeReq();
            Assert.True(RunUntil(() => challenge.GetLevelInfos() != null, 200));
            Assert.Equal(3, challenge.GetLevelInfos().Length);
            return challenge;
        }

        static void Shift(tdrStruct.ResMttRoundConfig cfg, long delta)
        {
            cfg.tSignupStartTime = (uint)(cfg.tSignupStartTime + delta); cfg.tSignupEndTime = (uint)(cfg.tSignupEndTime + delta);
            cfg.tRoundStartTime = (uint)(cfg.tRoundStartTime + delta); cfg.tRoundEndTime = (uint)(cfg.tRoundEndTime + delta);
            cfg.tRoundSettleTime = (uint)(cfg.tRoundSettleTime + delta);
        }

        [Fact]
        public void AChallengeRunIsRevivedReportedAndEndedWithItsScoreAndGoldWhileASecondEndIsRefused()
        {
            FChallengeNewManager challenge = EnterChallenge();
            int vigor = account.Vigor, gold = account.Gold, diamonds = account.Diamond, items = account.ItemCount(11001);
            challenge.OnStartGameReq(0);
            Assert.True(RunUntil(() => account.Chlg != null && FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner, 200));
            Assert.Equal(vigor - FTableMgr.Instance.globalCfg.FindRecord(50012).iValue, account.Vigor);
            LevelManager();

            // A revive for the first price of ResChlgRebornPriceCfg; the next, with too few diamonds, refused.
            challenge.OnReviveReq();
            Assert.True(RunUntil(() => challenge.ChlgReviveTimes == 1, 200));
            Assert.Equal(diamonds - FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(1).iPrice, FGlobalPlayerData.Instance.Diamond);
            EventCatcher refused = Catch(2783u);
            account.Diamond = 1;
            challenge.OnReviveReq();
            Assert.True(RunUntil(() => refused.count > 0, 200));
            Assert.Equal(1, challenge.ChlgReviveTimes);
            Assert.Equal(1, account.Diamond);

            // The first level passed: its score, and its grade's base gold (ResClgLevelAward 1).
            challenge.LevelSaveData.LevelGainScore = 1200;
            challenge.OnGameEndReq(true);
            Assert.True(RunUntil(() => challenge.ServerConfirmTotalScore == 1200, 200));
            Assert.Equal(100, challenge.ServerConfirmLevelGainGold);
            Assert.Equal(1, account.Chlg.Index);
            // The next level loads (the report answer's DoEnterChallengeLevel).
            Assert.True(RunUntil(() => FGameManager.Instance == null, 200));
            LevelManager();

            // The run ends on the next level: the total kept as the week's best, the gold, the
            // challenge money and the first level's drop given.
            challenge.LevelSaveData.LevelGainScore = 800;
            challenge.OnGameEndReq(false);
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.ChlgTotalScore == 2000 && FGlobalPlayerData.Instance.Gold == gold + 100, 200));
            Assert.Equal(2000, FGlobalMiscData.Instance.chlgWeeklyHighestScore);
            Assert.Equal(10, FGlobalPlayerData.Instance.ChlgMoney);
            Assert.Equal(items + 1, account.ItemCount(11001));
            Assert.Null(account.Chlg);

            // The same end again: no run under way, refused, nothing more kept or given.
            refused = Catch(2783u);
            challenge.LevelSaveData.LevelGainScore = 99999;
            challenge.OnGameEndReq(false);
            Assert.True(RunUntil(() => refused.count > 0, 200));
            Assert.Equal(2000, account.ChlgWeekBest);
            Assert.Equal(gold + 100, account.Gold);
        }

        [Fact]
        public void ACrusadeStagePassedGivesItsDropOnceAndItsResetIsRefusedOnceTheDaysResetsAreUsed()
        {
            FExpeditionMgr crusade = FGameRoot.Instance.expeditionMgr;
            EventCatcher state = Catch(5122u), started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success);
            crusade.HandleCrusadeGetStateReq();
            Assert.True(RunUntil(() => state.count > 0, 200));
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Expedition;
            crusade.HandleCrusadeStartReq();
            Assert.True(RunUntil(() => started.count > 0, 200));
            LevelManager();

            // The stage won: passed, kept for the next state.
            crusade.HandleCrusadeReportReq(true, false);
            Assert.True(RunUntil(() => crusade.curExpeditionIdx == 1, 200));
            Assert.Equal(1, account.CrusadeProgress);

            // Its drop, from its ResCrusadeLevel loot: two upgrade tickets and 200 gold, given once.
            int items = StorageModule.Instance.GetItemCount(11001), gold = FGlobalPlayerData.Instance.Gold;
            crusade.HandleCrusadeGetAwardReq(1);
            Assert.True(RunUntil(() => crusade.curAwardIdx == 1 && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(items + 2, StorageModule.Instance.GetItemCount(11001));
            Assert.Equal(gold + 200, FGlobalPlayerData.Instance.Gold);
            crusade.HandleCrusadeGetAwardReq(1);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)PveErrorReasonDef.PVE_ERR_LEVEL_CFG), 200));
            Assert.Equal(items + 2, account.ItemCount(11001));
            Assert.Equal(gold + 200, account.Gold);

            // The reset: back to the first stage with no drop taken; a second one the same day refused.
            state = Catch(5122u);
            crusade.HandleCrusadeResetReq();
            Assert.True(RunUntil(() => state.count > 0, 200));
            Assert.Equal(0, crusade.curExpeditionIdx);
            Assert.Equal(0, crusade.curAwardIdx);
            Assert.Equal(FTableMgr.Instance.expeditionLevelCfg.Count, crusade.levelsInfo.bLevelCnt);
            crusade.HandleCrusadeResetReq();
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)PveErrorReasonDef.PVE_ERR_RESET_TIMES_NOT_ENOUGH), 200));
            Assert.Equal(protocolMacros.MAX_CRUSADE_DEFAULT_RESETCNT, account.CrusadeTodayUsed);
        }

        [Fact]
        public void ARoundStartedIsPlayedAsOneChallengeRunAndItsResultRanksItsPlayersScores()
        {
            // The clock's part: the server's gold round of yesterday began five seconds ago. The role
            // and another signed up to it then; the other has finished a run with 800.
            var table = (List<tdrStruct.ResMttRoundConfig>)typeof(GameServer).GetMethod("Table", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(typeof(tdrStruct.ResMttRoundConfig)).Invoke(null, new object[] { "ResMttRoundConfig" });
            shifted = table.Find(x => x.iSignupCostType == (int)YSResType.YS_RES_TYPE_GOLD);
            long now = GameServer.Now(), day = (now + 28800) / 86400 - 1;
            shift = now - 5 - (day * 86400 - 28800) - shifted.tRoundStartTime;
            Shift(shifted, shift);
            ulong id = (ulong)shifted.iLoopID * 100000 + (ulong)day;
            GuestAccount other = server.GetAccount("chlg-tests-other");
            server.CreateRole(other, "Mira");
            other.MttSignups.Add(id);
            other.MttStarted.Add(id);
            other.MttScores[id] = 800;
            account.MttSignups.Add(id);

            // The round's start (the hire panel's enter in a round), then the challenge start its
            // answer sets off: one run, paid once.
            FChallengeNewManager challenge = EnterChallenge();
            FGambleMgr tournament = FGameRoot.Instance.gamebleMgr;
            FGlobalMiscData.Instance.chlgType = EChlgType.vs;
            tournament.curSelectStartId = id;
            int vigor = account.Vigor;
            EventCatcher roundStarted = Catch(LobbyUIEventDefs.Lobby_ChlgSession_Start);
            tournament.HandleStartGameReq(0);
            Assert.True(RunUntil(() => roundStarted.count > 0, 200));
            Assert.Equal(id, tournament.curSessionStart.ullRoundID);
            challenge.StartGame(0);
            Assert.True(RunUntil(() => account.Chlg != null && FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner, 200));
            Assert.Equal(id, account.Chlg.MttRound);
            Assert.Equal(vigor - FTableMgr.Instance.globalCfg.FindRecord(50012).iValue, account.Vigor);
            LevelManager();

            // The run ends with 1234: the round's result, asked at the end, ranks both players.
            EventCatcher result = Catch(FEventDefine.ROOTEVENT_CHLGFIGHT_UPDATE_RESULT);
            challenge.LevelSaveData.LevelGainScore = 1234;
            challenge.OnGameEndReq(false);
            Assert.True(RunUntil(() => result.count > 0, 200));
            List<MttResultItem> ranked = tournament.curSessionResult;
            Assert.Equal(2, ranked.Count);
            Assert.Equal(account.RoleGID, ranked[0].ullRoleID);
            Assert.Equal(1234, ranked[0].iMttScore);
            Assert.Equal(1, ranked[0].iRankResult);
            Assert.Equal(other.RoleGID, ranked[1].ullRoleID);
            Assert.Equal(2, ranked[1].iRankResult);
            Assert.Equal((int)MttRoundStateDef.MttROUND_STATE_FINISH, ranked[0].iMttState);
            Assert.Equal(1234, account.MttScores[id]);
        }
    }
}
