/*
 * Runs the program's entry point for five frames with console output captured, then checks through
 * FGameRoot that start-up built and initialised its managers. The checks cover the private
 * initialized flag, read by reflection, and a list of manager fields that must all be non-null.
 * Several root fields must be the same objects as their classes' Instance. Table text, chat
 * channels, title colours and VIP flags must be set up as well.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Start
{
    public class BootTests
    {
        [Fact]
        public void TheStartBuildsAndInitializesEveryManagerAndRunsFrames()
        {
            // Reflection reaches the private flag; GetField gives null if no such instance field
            // exists.
            FieldInfo initialized = typeof(FGameRoot).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Instance);
            // Time.frameCount is shared across runs, so the check is relative to its value before
            // Main.
            int firstFrame = Time.frameCount;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured to look for "[Exception]"; the finally block restores the
            // real writer even if Main throws.
            Console.SetOut(output);
            int exitCode;
            try
            {
                // "--frames 5" makes Main run five frames, which the frame-count check confirms.
                exitCode = Program.Main(new string[] { "--frames", "5" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(0, exitCode);
            Assert.Equal(firstFrame + 5, Time.frameCount);
            Assert.DoesNotContain("[Exception]", output.ToString());

            FGameRoot root = FGameRoot.Instance;
            Assert.True((bool)initialized.GetValue(root));
            object[] managers =
            {
                root.zeroIncomeMgr, root.inputSystem, root.gcpConnection, root.resourceMgr, root.tableMgr, root.sectionMgr,
                root.taskManager, root.taskSysMgr, root.welfareMgr, root.yearFestivalMgr, root.springFestivalMgr,
                root.competitionMgr, root.bountyMgr, root.userAddressMgr, root.reportMgr, root.settingMgr, root.achieveMgr,
                root.multiPVEConnectMgr, root.gamebleMgr, root.expeditionMgr, root.bookMgr, root.weaponPlanMgr,
                root.businessMgr, root.rechargeMgr, root.loginMgr, root.idipActiveMgr, root.idipTipsMgr, root.lotteryMgr,
                root.storageModule, root.levelMgr, root.roleDataManager, root.lansquenetDataManager, root.matchGCPConnection,
                root.amsManager, root.advManager, root.debugPanel, root.tempCache, root.mailManager, root.friendSysManager,
                root.forbidManager, root.rankManager, root.channelManager, root.shareManager, root.festivalManager,
                root.fLbsManager, root.fTutorialManager, root.sysAccessController, root.levelGameEvents,
                root.templateManager, root.ErrMsgManager, root.challengeManager, root.pushMsgManager,
                root.pvpofflineMangager, root.popUIMgr, root.popInnerUIMgr, root.teamPVEMgr, root.guildManager,
                root.treasCodeManager, root.chatMgr, root.MemoryWarningHandler, root.challengeNewMgr, root.haulBackMgr,
                root.titleManager, root.alarmMgr, root.storeTipsMgr, root.calsariaMgr
            };
            // DoesNotContain(null) fails if any listed manager was not created.
            Assert.DoesNotContain(null, managers);

            // What InstanceInit leaves behind: the shared instances published, the tables read from the
            // shipped data through the resource manager, the chat channels and title colours set up.
            object[][] published =
            {
                new object[] { root.taskSysMgr, FTaskSysMgr.Instance }, new object[] { root.welfareMgr, FWelfareMgr.Instance },
                new object[] { root.yearFestivalMgr, FYearFestivalMgr.Instance }, new object[] { root.springFestivalMgr, FSpringFestivalMgr.Instance },
                new object[] { root.competitionMgr, FCompetitionMgr.Instance }, new object[] { root.bountyMgr, FBountyMgr.Instance },
                new object[] { root.userAddressMgr, FUserAddressMgr.Instance }, new object[] { root.reportMgr, FReportMgr.Instance },
                new object[] { root.settingMgr, FSettingMgr.Instance }, new object[] { root.achieveMgr, FAchievementMgr.Instance },
                new object[] { root.multiPVEConnectMgr, FMultiPVEConnectMgr.Instance }, new object[] { root.bookMgr, FBookMgr.Instance },
                new object[] { root.weaponPlanMgr, FWeaponPlanMgr.Instance }, new object[] { root.amsManager, AmsManager.Instance },
                new object[] { root.advManager, FAdvManager.Instance }, new object[] { root.titleManager, FTitleManager.Instance },
                new object[] { root.alarmMgr, FAlarmMgr.Instance }
            };
            foreach (object[] pair in published)
            {
                // Assert.Same checks reference identity, so a field that held a second, separate
                // instance would fail.
                Assert.Same(pair[0], pair[1]);
            }
            // The expected text for Second_Tips_ID shows that the pop-message table was loaded.
            Assert.Equal("秒", root.tableMgr.GetPopMsgStr(FPopMsgID.Second_Tips_ID));
            // The chat manager keeps one record per EChatChn value.
            Assert.Equal(Enum.GetValues(typeof(EChatChn)).Length, root.chatMgr.dicChatRecord.Count);
            Assert.Equal(5, root.titleManager.LevelColorStr.Length);
            Assert.All(root.rechargeMgr.vipFlag, flag => Assert.Equal(1, flag));
        }
    }
}
