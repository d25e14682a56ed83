using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// A PVE level, the crusade and the alarm of a guest's new role, signed in as LoginTests does,
    /// the server stand-in answering from the level tables and the account it keeps.
    /// </summary>
    public class PveJobTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly GuestAccount account;

        public PveJobTests()
        {
            server.Start();

            // The login screen's guest button, then the channel panel's start button.
            TapGuestButton(scene);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            Assert.True(Login());
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
            // A level entered here ends with its loading screen, a scene not built in these tests.
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
        }

        static bool Login()
        {
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            return RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.loginMgr.monthSignInfo != null, 300);
        }

        static protocol.CSGameEndRsp GameEndAnswer()
        {
            FTempCacheGameEnd cache = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA) as FTempCacheGameEnd;
            return cache == null ? null : cache.rspData;
        }

        [Fact]
        public void ALevelIsStartedEndedAndRewardedAndUnlocksTheNextWhileALockedLevelIsRefused()
        {
            FLevelMgr levels = FGameRoot.Instance.levelMgr;
            FSection chapter = FSectionMgr.Instance.GetSection(FSectionMgr.Instance.sectionIndexs[1].normal);
            FSubLevel first = chapter.subLevels[0], second = chapter.subLevels[1];
            Assert.True(levels.GetLevelLock(second));
            int vigor = FGlobalPlayerData.Instance.Energy;

            // The locked level asked for anyway: the server refuses it and nothing is spent. (A start
            // answered enters the level on the event the hire-friend panel listens for.)
            EventCatcher started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success), refused = Catch(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            FGlobalMiscData.ProgressInfo.CurLevelID = second.subLevelId;
            levels.HandleGameStartReq();
            Assert.True(RunUntil(() => refused.count > 0, 200));
            Assert.Equal(0, started.count);
            Assert.Equal(vigor, account.Vigor);

            FGlobalMiscData.ProgressInfo.CurLevelID = first.subLevelId;
            levels.HandleGameStartReq();
            Assert.True(RunUntil(() => started.count > 0 && FGlobalPlayerData.Instance.Energy != vigor, 200));
            Assert.Equal(vigor - first.power, FGlobalPlayerData.Instance.Energy);
            Assert.Equal(account.BattleID, FGlobalMiscData.Instance.BattleId);

            // The level's end, won: its award packages' loot given and shown.
            GameObject manager = Child(scene, "GameManager");
            manager.AddComponent<FGameManager>();
            PlayerLoop.RunFrame();
            int gold = FGlobalPlayerData.Instance.Gold, items = StorageModule.Instance.GetItemCount(11001);
            FGameManager.Instance.GameEndReq_C2S(true);
            Assert.True(RunUntil(() => GameEndAnswer() != null && FGlobalPlayerData.Instance.Gold != gold, 200));
            protocol.CSGameEndRsp end = GameEndAnswer();
            Assert.Equal(0, end.iEno);
            Assert.Equal(2, end.chRewardCnt);
            Assert.Equal(GameServer.GOLD_RESID, end.astRewards[0].iResId);
            Assert.Equal(gold + end.astRewards[0].nCnt, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(items + 1, StorageModule.Instance.GetItemCount(11001));
            Assert.Equal(account.Gold, FGlobalPlayerData.Instance.Gold);

            // The same end sent again gives nothing: the level is no longer being played.
            FGameManager.Instance.GameEndReq_C2S(true);
            Assert.True(RunUntil(() => GameEndAnswer() != null && GameEndAnswer() != end, 200));
            Assert.Equal((int)protocol.PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR, GameEndAnswer().iEno);
            Assert.Equal(gold + end.astRewards[0].nCnt, account.Gold);

            // The progress is the account's: signed in again, the second level is open.
            FGameRoot.Instance.gcpConnection.CloseConnection();
            PlayerLoop.RunFrame();
            Assert.True(Login());
            Assert.True(levels.HasScoreRecord(first.subLevelId));
            Assert.False(levels.GetLevelLock(second));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheCrusadeListsItsStagesAndTheRolesTeamAndItsStartEntersTheFirstStage()
        {
            FExpeditionMgr crusade = FGameRoot.Instance.expeditionMgr;
            EventCatcher state = Catch(5122u), started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success), failed = Catch(LobbyUIEventDefs.Lobby_GameStart_Fail);
            crusade.HandleCrusadeGetStateReq();
            Assert.True(RunUntil(() => state.count > 0, 200));
            protocol.CrusadeLevelInfoList stages = crusade.levelsInfo;
            Assert.Equal(FTableMgr.Instance.expeditionLevelCfg.Count, stages.bLevelCnt);
            for (int i = 0; i < stages.bLevelCnt; i++)
            {
                Assert.Equal(FTableMgr.Instance.expeditionLevelCfg.GetRecord(i).astLevelList[0].iLevelId, stages.Levels[i]);
            }
            protocol.PlayListDetail mine = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            Assert.Contains(crusade.GetListRoleBattle(), p => p.iRoleID == mine.iRoleID && p.iMainHandID == mine.iMainHandID);
            Assert.True(crusade.GetRoleBattle(mine.iRoleID).health > 0);

            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Expedition;
            crusade.HandleCrusadeStartReq();
            Assert.True(RunUntil(() => started.count > 0, 200));
            Assert.Equal(0, failed.count);
            Assert.Equal(stages.Levels[0], FGlobalMiscData.ProgressInfo.CurLevelID);
            Assert.Equal(account.BattleID, FGlobalMiscData.Instance.BattleId);
            Assert.Equal(JalvoLiaState.GameInner, FGlobalMiscData.Instance.gameState);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheAlarmIsAskedForAndShownWithItsTasksAndAcceptedOnce()
        {
            FAlarmMgr alarm = FAlarmMgr.Instance;
            EventCatcher shown = Catch(FEventDefine.ON_ALARM_INFO_CHANGE), accepted = Catch(FEventDefine.ON_ALARM_ACCEPT);
            alarm.HandleAlarmGetInfoReq();
            Assert.True(RunUntil(() => shown.count > 0, 200));
            Assert.True(alarm.isInAlarmTime());
            Assert.Equal(3, alarm.listTask.Count);
            Assert.All(alarm.listTask, t => Assert.Same(FTableMgr.Instance.alarmTaskCfg.FindRecord(t.net.nID), t.cfg));
            Assert.False(alarm.isAccept());

            alarm.HandleAlarmAcceptReq();
            Assert.True(RunUntil(() => accepted.count > 0, 200));
            Assert.True(alarm.isAccept());
            // The client's server clock runs in whole seconds from the login's time, up to one behind.
            Assert.InRange(alarm.AcceptTime, -1, 5);

            // A second accept of the same alarm is refused; the first accept time stays.
            uint acceptedAt = account.AlarmAcceptTime;
            alarm.HandleAlarmAcceptReq();
            Assert.True(RunUntil(() => accepted.count > 1, 200));
            Assert.Equal(acceptedAt, account.AlarmAcceptTime);
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr((int)protocol.AlarmErrCode.ALARM_HAVE_ACCEPTED), FPopMsgMgr.Instance.popTips.labTips.text);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALevelsTimeScoreIsWholeAtTheBestTimeAndFallsAsTheLevelTakesLongerToNothingAtTheLimit()
        {
            // The first level's score row: the whole time score, 300, for 30 s or less, nothing at the
            // 3600 s limit; the level's task a time limit, as its end measures it.
            tdrStruct.ResSubLevelDesc level = FTableMgr.Instance.subLevelDescTable.GetRecord(0);
            tdrStruct.ResLevelScoreAndMoney shipped = level.stScoreAndMoney;
            tdrStruct.ResLevelScoreAndMoney row = new tdrStruct.ResLevelScoreAndMoney();
            row.iMinTimeScore = 300;
            row.iMinTime = 30;
            row.iMaxTime = 3600;
            level.stScoreAndMoney = row;
            tdrStruct.ResTaskDesc limit = new tdrStruct.ResTaskDesc();
            limit.iType = 1;
            limit.iCondType = 1;
            TaskTimeLimit time = new TaskTimeLimit();
            time.InitWith(limit);
            FTaskManager.Instance.tasks.Add(time);
            try
            {
                FTaskResult.Init(level.iID);
                time.taskTime = 20f;
                Assert.Equal(300, FTaskResult.TimeScore);
                time.taskTime = 100f;
                Assert.Equal(294, FTaskResult.TimeScore);
                time.taskTime = 4000f;
                Assert.Equal(0, FTaskResult.TimeScore);
            }
            finally
            {
                FTaskManager.Instance.tasks.Remove(time);
                level.stScoreAndMoney = shipped;
                FTaskResult.Init(0);
            }
        }
    }
}
