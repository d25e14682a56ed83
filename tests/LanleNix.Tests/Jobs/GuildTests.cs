using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The guild after guests' logins (as LoginTests signs in; each role a guest of its own, as on
    /// phones of their own): a leader's guild made through FGuildManager, applied to, run and grown,
    /// answered by the server stand-in from the guilds it keeps and the guild tables.
    /// </summary>
    public class GuildTests : JobTest
    {
        const string GUEST_KEY = "GMSDKWrapper.guestOpenID";
        readonly GameObject scene = new GameObject("Scene");
        readonly GameObject logins = new GameObject("Logins");
        GameObject dilatation;
        readonly GuestAccount leader;
        readonly ulong guild;

        static FGuildManager G
        {
            get { return FGuildManager.Instance; }
        }

        public GuildTests()
        {
            server.Start();
            // Kept through the front end's level load that each sign-in starts, so that a login
            // screen's load still to come goes with it at the end.
            Object.DontDestroyOnLoad(logins);
            // The front end's scene: the HUD and the screen manager (its Start left out).
            scene.SetActive(false);
            scene.AddComponent<FFrontEndHUD>();
            scene.AddComponent<FFEStateManager>().enabled = false;
            Child(scene, "GuildDialogs").AddComponent<FUIGuildDialogManager>();
            scene.SetActive(true);
            leader = SignIn(null, "Marshal");
            G.HandleCreateGuildReq("Wolf", "", (int)GuildReviewType.GUILD_TYPE_NEED_REVIEW, 0, GuildCreateCoinType.Gold);
            Assert.True(RunUntil(() => G.IsAddedGuild(), 200));
            guild = leader.GuildID;
            // What the guild screen asks for when it opens.
            G.HandleGuildIdReq();
            Assert.True(RunUntil(() => G.isGetMemberInfo && G.isGetSelfDetailInfo, 200));
            Assert.Equal(guild, G.mSelfGuildDetailInfo.ullID);
        }

        protected override void TearDown()
        {
            Object.Destroy(scene);
            Object.Destroy(logins);
            Object.Destroy(dilatation);
        }

        static string Tip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        static bool Tipped(int id)
        {
            bool shown = RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(id), 200);
            FPopMsgMgr.Instance.popTips.Hide();
            return shown;
        }

        /// <summary>
        /// Signs in as the account (null: a new guest, whose role is made under the name) and waits
        /// for its guild, its detail and members when it is in one.
        /// </summary>
        GuestAccount SignIn(GuestAccount who, string name)
        {
            FGameRoot.Instance.gcpConnection.CloseConnection();
            PlayerLoop.RunFrame();
            if (who == null)
            {
                PlayerPrefs.DeleteKey(GUEST_KEY);
            }
            else
            {
                PlayerPrefs.SetString(GUEST_KEY, who.OpenID);
            }
            TapGuestButton(Child(logins, "LoginScreen"));
            who = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            if (!who.HasRole)
            {
                server.CreateRole(who, name);
            }
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && G.IsGuildOpen
                && (who.GuildID == 0 || G.isGetMemberInfo && G.isGetSelfDetailInfo), 300));
            return who;
        }

        /// <summary>A role in no guild finds the guild in the guild list and applies to it.</summary>
        void Apply()
        {
            G.HandleRecommendGuildReq();
            Assert.True(RunUntil(() => G.GetRecommonGuildInfo(guild) != null, 200));
            G.HandleApplyJoinGuildReq(guild);
            Assert.True(RunUntil(() => G.GetRecommonGuildInfo(guild).nJoinState == 2, 200));
        }

        [Fact]
        public void OfTwoApplicationsOneAgreedJoinsTheMembersAndTheLogAndTheOtherIsRefused()
        {
            GuestAccount scout = SignIn(null, "Scout");
            Apply();
            GuestAccount rook = SignIn(null, "Rook");
            Apply();

            SignIn(leader, null);
            G.HandleApplyListReq();
            Assert.True(RunUntil(() => G.mApplyListMembers.Count == 2, 200));
            Assert.Equal("Rook", G.GetApplyRoleInfo(rook.RoleGID).strName);
            G.HandleAddApplyRoleReq(scout.RoleGID, true);
            G.HandleAddApplyRoleReq(rook.RoleGID, false);
            Assert.True(RunUntil(() => G.mApplyListMembers.Count == 0 && G.IsContainMember(scout.RoleGID), 200));
            Assert.Equal(2, G.mSelfGuildDetailInfo.nMemberCount);

            // The member list asked for again: the leader and the member who joined.
            G.isGetMemberInfo = false;
            G.HandleSelfGuildMemberInfoReq();
            Assert.True(RunUntil(() => G.isGetMemberInfo, 200));
            Assert.Equal(2, G.mMemberInfos.Count);
            Assert.Equal((int)GuildJob.GUILD_JOB_Leader, G.GetMemberTitle(leader.RoleGID));
            Assert.Equal((int)GuildJob.GUILD_JOB_Normal, G.GetMemberTitle(scout.RoleGID));
            Assert.Equal(guild, scout.GuildID);
            Assert.Equal(0ul, rook.GuildID);

            G.HandleLogViewDataReq();
            Assert.True(RunUntil(() => G.mLogViewList.Count > 0, 200));
            Assert.Single(G.mLogViewList);
            Assert.Contains("Scout", G.mLogViewList[0]);

            // Rook's application shows refused in its guild list.
            SignIn(rook, null);
            G.HandleApplyGuildListReq();
            G.HandleRecommendGuildReq();
            Assert.True(RunUntil(() => G.GetRecommonGuildInfo(guild) != null && G.GetRecommonGuildInfo(guild).nJoinState == 3, 200));
            Assert.Equal(2, G.GetRecommonGuildInfo(guild).nMemberCount);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ASignGivesItsLivenessOnceADayAndTheGiftGradeItReachesIsTakenOnce()
        {
            G.HandleSignReq();
            Assert.True(RunUntil(() => G.IsSign(), 200));
            int sign = G.signSuccessInterActivity;   // ResGuildRankCfg rank 1's iAddLivenessBySign
            Assert.True(sign > 0);
            Assert.Equal(sign, G.mSelfGuildDetailInfo.nActivity);
            // The member list asked for again holds the day's liveness.
            G.isGetMemberInfo = false;
            G.HandleSelfGuildMemberInfoReq();
            Assert.True(RunUntil(() => G.isGetMemberInfo, 200));
            Assert.Equal(sign, G.GetMemberDayActivity(leader.RoleGID));

            G.HandleSignReq();
            Assert.True(Tipped((int)GuildErrCode.GUILD_ERR_GROWTH_SIGNED));
            Assert.Equal(sign, G.GetMemberHisActivity(leader.RoleGID));
            Assert.Equal(sign, leader.GuildLiveness);

            // The gift's grades: the first wants the day's sign, the second more.
            G.HandleGuildLivenessGiftCfgReq();
            Assert.True(RunUntil(() => G.isGetGiftCfg, 200));
            GuildLivenessGiftCfgNode first = G.guildLivenessGiftCfg.astLivenessGiftCfg[0];
            Assert.True(first.iLiveness <= sign && G.guildLivenessGiftCfg.astLivenessGiftCfg[1].iLiveness > sign);
            int gold = FGlobalPlayerData.Instance.Gold;
            G.HandleGetGiftReq(1);
            Assert.True(RunUntil(() => G.GetGiftGradeGetState(1) && FGlobalPlayerData.Instance.Gold == gold + first.astAwards[0].iNum, 200));

            G.HandleGetGiftReq(1);
            Assert.True(Tipped((int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_ALREADY_GOT));
            G.HandleGetGiftReq(2);
            Assert.True(Tipped((int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_LIVENESS_NO_ENOUGH));
            Assert.Equal(gold + first.astAwards[0].iNum, leader.Gold);

            // Signed in again the same day, the gift taken stays taken.
            SignIn(leader, null);
            Assert.True(G.GetGiftGradeGetState(1));
            Assert.False(G.GetGiftGradeGetState(2));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AMemberRowShowsTheMembersWeeklyLiveness()
        {
            G.HandleSignReq();
            Assert.True(RunUntil(() => G.IsSign(), 200));
            GameObject row = Child(scene, "MemberRow");
            FUIGuildMainMemberItem item = row.AddComponent<FUIGuildMainMemberItem>();
            item.weekActivity = Child(row, "Week").AddComponent<UILabel>();
            item.SetData(leader.RoleGID);
            Assert.Equal(G.signSuccessInterActivity.ToString(), item.weekActivity.text);
        }

        [Fact]
        public void ACardRaisesTheMemberLimitAndTenWithoutTheCardsBringUpTheShopBox()
        {
            G.HandleGuildCfgReq();
            Assert.True(RunUntil(() => FGuildManager.Global_MembetNum_Limit == GameServer.GUILD_MEMBER_LIMIT, 200));
            dilatation = new GameObject("GuildDilatation");
            Object.DontDestroyOnLoad(dilatation);   // through the front end's level load after the sign-in
            FUIGuildDilatationPanel panel = dilatation.AddComponent<FUIGuildDilatationPanel>();
            int max = G.mSelfGuildDetailInfo.nMaxMemberNum;
            Assert.Equal(1, StorageModule.Instance.GetItemCount(ResGlobal.GUILD_DILATATION_ITEMID));
            Assert.True(max + 11 * FGuildManager.Global_DilatationNum_PerCard <= FGuildManager.Global_MembetNum_Limit);

            panel.EnsureChangeOne();
            Assert.True(RunUntil(() => G.mSelfGuildDetailInfo.nMaxMemberNum == max + FGuildManager.Global_DilatationNum_PerCard, 200));
            Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(ResGlobal.GUILD_DILATATION_ITEMID) == 0, 200));
            Assert.Equal(0, leader.ItemCount(ResGlobal.GUILD_DILATATION_ITEMID));

            RunUntil(() => false, 250);   // the panel's wait
            panel.EnsureChangeTen();
            FPopMsgBox box = FPopMsgMgr.Instance.popMsgBox;
            Assert.True(RunUntil(() => box.gameObject.activeSelf && box.labContent.text == FTableMgr.Instance.GetPopMsgStr(700427), 50));
            box.btnCancel.SendMessage("OnClick");

            // Sent all the same, ten cards' worth is refused by the server.
            G.HandleGuildDilatationReq(10);
            Assert.True(Tipped((int)GuildErrCode.GUILD_ERR_DILATATION_CONSUM_FAIL));
            G.HandleSelfGuildInfoReq();
            RunUntil(() => false, 30);
            Assert.Equal(max + FGuildManager.Global_DilatationNum_PerCard, G.mSelfGuildDetailInfo.nMaxMemberNum);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ASecondApplicationAnAdminsKickOfTheLeaderAndTheLeadersLeavingAreRefused()
        {
            GuestAccount scout = SignIn(null, "Scout");
            Apply();
            G.HandleApplyJoinGuildReq(guild);
            Assert.True(Tipped((int)GuildErrCode.GUILD_ERR_JOIN_IS_APPLY_MEMBER));

            SignIn(leader, null);
            G.HandleApplyListReq();
            Assert.True(RunUntil(() => G.GetApplyRoleInfo(scout.RoleGID) != null, 200));
            G.HandleAddApplyRoleReq(scout.RoleGID, true);
            Assert.True(RunUntil(() => G.IsContainMember(scout.RoleGID), 200));
            G.HandleMemberAppointmentReq(scout.RoleGID, (int)GuildJob.GUILD_JOB_Admin);
            Assert.True(RunUntil(() => G.GetMemberTitle(scout.RoleGID) == (int)GuildJob.GUILD_JOB_Admin, 200));
            G.HandleLeaveGuildReq();
            Assert.True(Tipped((int)GuildErrCode.GUILD_ERR_LEAVE_GUILD_CAPTAION_LIMIT));
            Assert.Equal(guild, leader.GuildID);

            SignIn(scout, null);
            Assert.Equal((int)GuildJob.GUILD_JOB_Admin, G.SelfGuildJob);
            G.HandleMemberFiredReq(leader.RoleGID);
            Assert.True(Tipped((int)GuildErrCode.GUILD_ERR_FIRED_PERMISSION_DENIED));
            Assert.Equal(guild, leader.GuildID);

            // Scout leaves; the leader renames, and the guild list shows the new name.
            G.HandleLeaveGuildReq();
            Assert.True(RunUntil(() => !G.IsAddedGuild(), 200));
            Assert.Equal(0ul, scout.GuildID);
            leader.AddItem(3182, 1);
            SignIn(leader, null);
            FGameRoot.Instance.loginMgr.HandleChangeRoleNameReq("Warden");
            Assert.True(RunUntil(() => leader.RoleName == "Warden", 200));
            SignIn(scout, null);
            G.HandleRecommendGuildReq();
            Assert.True(RunUntil(() => G.GetRecommonGuildInfo(guild) != null, 200));
            Assert.Equal("Warden", G.GetRecommonGuildInfo(guild).strCaptainName);
            Assert.Equal(1, G.GetRecommonGuildInfo(guild).nMemberCount);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
