using System.Collections.Generic;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Titles and the tournament of a guest's new role, signed in as LoginTests does, through the
    /// title manager and the tournament manager, the server stand-in answering from ResTitleCfg,
    /// ResMttRoundConfig and the account it keeps.
    /// </summary>
    public class TitleTournamentJobTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly GuestAccount account;

        public TitleTournamentJobTests()
        {
            server.Start();
            TapGuestButton(scene);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Herald");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && FTitleManager.Instance.GetAllTitleCount() > 0, 300));
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
        }

        static string ShownTip()
        {
            return FPopMsgMgr.Instance.popTips.view.activeInHierarchy ? FPopMsgMgr.Instance.popTips.labTips.text : null;
        }

        [Fact]
        public void ATitleTheRoleMeetsIsWornAndTakenOffWhileOneItDoesNotHoldIsRefused()
        {
            FTitleManager titles = FTitleManager.Instance;
            List<int> all = titles.GetAllTitleList();
            // The new role is first on the PVP ladder (no other role scores higher): it holds the
            // top-100 title, not the one that also asks for 1000 Elo.
            int held = all.Find(id => titles.GetTitleNetInfo(id) != null);
            int notHeld = all.Find(id => titles.GetTitleNetInfo(id) == null);
            Assert.Equal(2, all.Count);
            Assert.Equal(1001, held);
            Assert.Equal(1002, notHeld);
            Assert.True(titles.GetTitleNetInfo(held).dwExpireTime > FGlobalPlayerData.Instance.NowServerTime);

            titles.ReqEquipTitle(held);
            Assert.True(RunUntil(() => titles.GetCurEquipTitle() == held, 200));
            Assert.Equal((sbyte)protocolMacros.TITLE_STATE_ON, account.Titles[held].chState);

            titles.ReqEquipTitle(0);
            Assert.True(RunUntil(() => titles.GetCurEquipTitle() == 0, 200));
            Assert.Equal((sbyte)TITLE_STATE.TITLE_STATE_TITLE_HAVE, titles.GetTitleNetInfo(held).chState);

            // A title the role does not hold, asked for anyway: refused, nothing worn.
            titles.ReqEquipTitle(notHeld);
            Assert.True(RunUntil(() => ShownTip() != null, 200));
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr(protocolMacros.TITLE_NOT_FOUND), ShownTip());
            Assert.Equal(0, titles.GetCurEquipTitle());
            Assert.False(account.Titles.ContainsKey(notHeld));
        }

        [Fact]
        public void ASignUpTakesTheFeeASecondIsRefusedAndTheSignOutGivesTheReturnBack()
        {
            FGambleMgr tournament = FGameRoot.Instance.gamebleMgr;
            tournament.HandleSessionListReq(0, true);
            Assert.True(RunUntil(() => tournament.sessionsUnStart.Count >= 2, 200));
            CSMttRoundInfo round = tournament.sessionsUnStart.Find(x => x.iSignupCostType == (int)YSResType.YS_RES_TYPE_GOLD);
            ulong id = round.ullRoundID;
            int gold = FGlobalPlayerData.Instance.Gold, signed = round.iSignupNum;
            System.Func<CSMttRoundInfo> now = () => tournament.sessionsUnStart.Find(x => x.ullRoundID == id);

            tournament.HandleSignupReq(id);
            Assert.True(RunUntil(() => now().chRoundState == (sbyte)MttRoundState.STATE_SIGNED_UP && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(gold - round.iSignupCostValue, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(signed + 1, now().iSignupNum);

            // Signed up twice: refused, nothing more taken.
            tournament.HandleSignupReq(id);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)MttGameErrCode.MTTGAME_MTTROUND_RESIGNUP), 200));
            Assert.Equal(gold - round.iSignupCostValue, account.Gold);

            tournament.HandleSignoutReq(id);
            Assert.True(RunUntil(() => now() != null && now().chRoundState == (sbyte)MttRoundState.STATE_SIGN_UP && FGlobalPlayerData.Instance.Gold != gold - round.iSignupCostValue, 200));
            Assert.Equal(gold - round.iSignupCostValue + round.iSignoutRetValue, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(signed, now().iSignupNum);
        }
    }
}
