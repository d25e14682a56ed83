/*
 * Drives a signed-in guest role through claiming a daily task, claiming an achievement and signing
 * in for the month, all via the client's managers, with the test server answering. The constructor
 * creates the role on the server before Start is pressed, then waits for the login event and the
 * month sign info. Each test calls a manager and pumps RunUntil until an event count or a value
 * changes. It then checks that the client's gold or diamonds match both the table award and the
 * server's GuestAccount. Claims and sign-ins are sent a second time to show the server refuses
 * them and gives nothing more.
 */
using System;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Tasks, achievements and the month sign-in of a guest's new role, signed in as LoginTests
    /// does, the server stand-in answering from the task tables and the account it keeps.
    /// </summary>
    public class TaskJobTests : JobTest
    {
        /// <summary>
        /// Parent for the UI that TapGuestButton and the month sign-in test build; TearDown
        /// destroys it, and the objects under it go with it.
        /// </summary>
        readonly GameObject scene = new GameObject("Scene");
        /// <summary>
        /// The server's record for this role, read after login so tests can compare its gold with
        /// the client's.
        /// </summary>
        readonly GuestAccount account;

        public TaskJobTests()
        {
            server.Start();

            // The login screen's guest button, then the channel panel's start button.
            TapGuestButton(scene);
            // Registered before PressStart so the login event cannot fire before anything is
            // counting it.
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            PressStart();
            // Waits for the month sign info as well as the event, because the month test reads
            // monthSignInfo without waiting.
            Assert.True(RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.loginMgr.monthSignInfo != null, 300));
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
        }

        /// <summary>
        /// Gold before the claim plus the table's gold award must equal gold after it, on both
        /// client and server, and stay so after the refused second claim.
        /// </summary>
        [Fact]
        public void AFinishedDailyTaskIsClaimedOnceAndASecondClaimIsRefused()
        {
            FTaskSysMgr tasks = FGameRoot.Instance.taskSysMgr;
            tasks.HandleTaskReq();
            // Both lists must arrive, since the count of finished tasks below spans them.
            Assert.True(RunUntil(() => tasks.listDTask.Count > 0 && tasks.listMTask.Count > 0, 200));
            // The daily supply is finished while its window is open; the others wait for progress.
            FDailyTask gift = tasks.listDTask.Find(t => t.state);
            Assert.NotNull(gift);
            Assert.True(gift.cfg.iEndHour > gift.cfg.iStartHour);
            // Exactly one finished task across both lists, so the claim below is the only one
            // available.
            Assert.Equal(1, tasks.listDTask.FindAll(t => t.state).Count + tasks.listMTask.FindAll(t => t.state).Count);
            // Award 0 is gold, as asserted next, and award 1 is an item, whose count is taken
            // before the claim.
            int gold = FGlobalPlayerData.Instance.Gold, item = gift.cfg.astAwards[1].iID, items = StorageModule.Instance.GetItemCount(item);
            Assert.Equal(GameServer.GOLD_RESID, gift.cfg.astAwards[0].iID);

            EventCatcher awarded = Catch(LobbyUIEventDefs.Lobby_TaskItem_GetAward), refused = Catch(GameLogicEventDefs.Event_GetTaskAward_Error);
            // Saved now, because the claimed task leaves listDTask.
            int id = gift.net.nID;
            gift.OnGetAward();
            // Waits on both the event and the gold change so the asserts below read the updated
            // values.
            Assert.True(RunUntil(() => awarded.count == 1 && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(gold + gift.cfg.astAwards[0].iNum, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(items + gift.cfg.astAwards[1].iNum, StorageModule.Instance.GetItemCount(item));
            Assert.Equal(account.Gold, FGlobalPlayerData.Instance.Gold);
            Assert.DoesNotContain(tasks.listDTask, t => t.net.nID == id);

            // The claim sent again, as a second tap would before the list refreshed.
            tasks.HandleTaskRewardReq(id, protocol.FKTaskType.IDX_TASK_TYPE_DAILY);
            Assert.True(RunUntil(() => refused.count == 1, 200));
            // The condition never holds, so this only pumps 10 more steps to let any late second
            // award arrive before the count is checked.
            RunUntil(() => false, 10);
            Assert.Equal(1, awarded.count);
            Assert.Equal(gold + gift.cfg.astAwards[0].iNum, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(account.Gold, FGlobalPlayerData.Instance.Gold);

            // Listed again, the task shows its reward taken.
            EventCatcher listed = Catch(LobbyUIEventDefs.Lobby_Task_Complete);
            tasks.HandleTaskReq();
            Assert.True(RunUntil(() => listed.count == 1, 200));
            Assert.DoesNotContain(tasks.listDTask, t => t.net.nID == id);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AnAchievementReachedIsListedToClaimAndOnceClaimedBecomesAMedal()
        {
            FAchievementMgr achievements = FGameRoot.Instance.achieveMgr;
            tdrStruct.ResAchieveTaskCfg cfg = FTableMgr.Instance.achievementCfg.GetRecord(0);
            // The write is made under the account's own lock, so it does not interleave with other
            // code that locks the same object.
            lock (account)
            {
                account.TaskProgress[cfg.iAchievementID] = cfg.iParam1;   // what its play counted
            }
            achievements.HandleAchievementReq();
            // The login listed it unreached; listed again, it is reached.
            Assert.True(RunUntil(() => achievements.listAchievement.Count == 1 && achievements.listAchievement[0].state, 200));
            // True while a reached achievement waits to be claimed, and false again once the list
            // empties after the claim.
            Assert.True(achievements.CheckAchieveComplete());

            int diamond = FGlobalPlayerData.Instance.Diamond;
            achievements.listAchievement[0].OnGetAward();
            Assert.True(RunUntil(() => achievements.listXunZhang.Contains(cfg.iAchievementID), 200));
            Assert.Empty(achievements.listAchievement);
            Assert.False(achievements.CheckAchieveComplete());
            // Diamonds are polled on their own, as they need not change in the same step that
            // listXunZhang does.
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Diamond == diamond + cfg.astAwards[0].iNum, 100));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AMonthSignInIsCountedOnceADayAndGivesTheDaysReward()
        {
            FLoginMgr login = FGameRoot.Instance.loginMgr;
            GameObject hud = new GameObject("UI Root");
            hud.transform.parent = scene.transform;
            // The panel is built under a UI Root that holds FFrontEndHUD, all under scene, so
            // TearDown removes them.
            hud.AddComponent<FFrontEndHUD>();
            FUIMonthAwardPanel panel = new GameObject("MonthAwardPanel").AddComponent<FUIMonthAwardPanel>();
            panel.transform.parent = hud.transform;
            panel.ShowPanel();
            Assert.True(RunUntil(() => panel.gameObject.activeSelf, 200));
            // Not yet signed today and no days counted, so the first sign-in takes day 1's reward.
            Assert.Equal(0, login.IsMonthSignToday);
            Assert.Equal(0, login.monthSignInfo.chNum);
            protocol.DaySignSingleCfg first = login.monthSignCfgInfo.stMonthSignCfg.astDaySignCfg[0];
            Assert.Equal(DateTime.UtcNow.Month, login.monthSignCfgInfo.iMonth);
            int gold = FGlobalPlayerData.Instance.Gold;

            panel.OnClickConfirm();
            // Day 1's reward, astDaySignCfg[0], is gold: with 500 gold and an iAwardNum of 100,
            // gold becomes 600.
            Assert.True(RunUntil(() => login.IsMonthSignToday == 1 && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(1, login.monthSignInfo.chNum);
            Assert.Equal(GameServer.GOLD_RESID, first.iAwardID);
            Assert.Equal(gold + first.iAwardNum, FGlobalPlayerData.Instance.Gold);

            // Signing again today (the make-up button sends the same sign-in) is refused.
            panel.OnClickCostSginConfirm();
            // Nothing signals this refusal, so a fixed 30 steps are pumped before checking that
            // nothing changed.
            RunUntil(() => false, 30);
            Assert.Equal(1, login.monthSignInfo.chNum);
            Assert.Equal(gold + first.iAwardNum, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(account.Gold, FGlobalPlayerData.Instance.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
