using System;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The welfare of a guest's role that comes back after a month away, signed in as LoginTests
    /// does: its returning data, the friend it invites back, the recall award and the week's login
    /// gift, answered by the server stand-in from the award tables and the accounts it keeps.
    /// </summary>
    public class WelfareTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly GuestAccount friend;
        readonly GuestAccount me;

        public WelfareTests()
        {
            server.Start();
            friend = Away("welfare-tests-friend", "Mira");
            TapGuestButton(scene);
            me = Away(MSDK.Instance.loginRetInfo.openid, "Ranger");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.haulBackMgr.backTime != 0 && FGameRoot.Instance.loginMgr.weekSignReward != null, 300));
            FFriendSysManager.Instance.ApplyAddFriend(friend.RoleGID);
            Assert.True(RunUntil(() => FFriendSysManager.Instance.IsFriend(friend.RoleGID), 200));
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
        }

        /// <summary>A role whose last sign-in was 30 days ago, after three login days.</summary>
        GuestAccount Away(string openID, string name)
        {
            GuestAccount account = server.GetAccount(openID);
            server.CreateRole(account, name);
            account.LoginDays = 3;
            account.LastLoginDay = DateTime.UtcNow.Date.AddDays(-30);
            return account;
        }

        static string ShownTip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        [Fact]
        public void AReturningRoleInvitesAFriendBackOnceAndTakesTheRecallAwardOnce()
        {
            FHualBackMgr back = FGameRoot.Instance.haulBackMgr;
            Assert.True(Math.Abs((long)back.backTime - GameServer.Now()) < 600);
            Assert.Equal(1, back.loginDays);
            Assert.Equal(3, back.contributionValue);

            // The recall tab lists the friend who is away; inviting her starts the wait.
            back.HandleSavePlayerGetPlayerListReq();
            Assert.True(RunUntil(() => back.listSummonFriends.Count == 1, 200));
            Assert.Equal(friend.RoleGID, back.listSummonFriends[0].ullRoleId);
            Assert.Equal(0u, back.listSummonFriends[0].dwNextInviteTime);
            back.HandleSavePlayerSetInviteTimeReq(friend.RoleGID);
            Assert.True(RunUntil(() => back.listSummonFriends.Count == 1 && back.listSummonFriends[0].dwNextInviteTime > GameServer.Now(), 200));
            back.HandleSavePlayerSetInviteTimeReq(friend.RoleGID);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.SAVE_PLAYER_MAX_INVITE_ONE_DAY), 200));

            // She signs in again: she counts as recalled, and the award for one is offered.
            server.CountLogin(friend);
            back.HandleSavePlayerGetPlayerListReq();
            Assert.True(RunUntil(() => back.beSummonedNum == 1 && back.listSummonFriends.Count == 0, 200));
            tdrStruct.ResSavePlayerAwardCfg award = FTableMgr.Instance.savePlayerAwardCfg.GetRecord(0);
            Assert.Equal(1, award.iSuccessNum);
            Assert.True(back.CheckHasSummonAwards());
            int card = award.astAwards[0].iID, gold = FGlobalPlayerData.Instance.Gold;
            Assert.Equal(GameServer.GOLD_RESID, award.astAwards[1].iID);

            back.HandleSavePlayerGetAwardReq(award.iSuccessNum);
            Assert.True(RunUntil(() => back.dicSummonAward[award.iSuccessNum].chIsReceive == 1 && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(award.astAwards[0].iNum, StorageModule.Instance.GetItemCount(card));
            Assert.Equal(gold + award.astAwards[1].iNum, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(me.Gold, FGlobalPlayerData.Instance.Gold);

            // Claimed again: refused with the protocol's code, nothing given.
            back.HandleSavePlayerGetAwardReq(award.iSuccessNum);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.SAVE_PLAYER_HAVE_RECEIVED), 200));
            Assert.Equal(award.astAwards[0].iNum, me.ItemCount(card));
            Assert.Equal(gold + award.astAwards[1].iNum, me.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheLoginDaysWeekGiftIsGivenOnceADay()
        {
            FLoginMgr login = FGameRoot.Instance.loginMgr;
            Assert.Equal(4, login.weekSignData.iLoginDay);
            Assert.Equal(7, login.weekSignReward.iArgListCount);
            ActivityArgInfo day = login.weekSignReward.astArgList[3];
            Assert.Equal(4, day.iCon1);
            Assert.True(day.iDiamond > 0);
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Diamond == 100 + day.iDiamond, 100));
            Assert.Equal(me.Diamond, FGlobalPlayerData.Instance.Diamond);

            // Asked for again the same day (as the client asks again on a busy answer): the list
            // comes back, the gift does not.
            login.weekSignReward = null;
            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROLE_TOTAL_LOGIN_REQ, new CSRoleTotalLoginReq());
            Assert.True(RunUntil(() => login.weekSignReward != null, 200));
            RunUntil(() => false, 20);
            Assert.Equal(100 + day.iDiamond, me.Diamond);
            Assert.Equal(me.Diamond, FGlobalPlayerData.Instance.Diamond);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
