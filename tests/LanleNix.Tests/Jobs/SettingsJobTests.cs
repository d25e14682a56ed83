using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The settings' switches after a guest's login: the viewing switch (FSettingMgr) and the
    /// notification switches (FLoginMgr), which the server stand-in keeps in the account's switch
    /// word.
    /// </summary>
    public class SettingsJobTests : JobTest
    {
        readonly GameObject loginScreen = new GameObject("LoginScreen");
        readonly GuestAccount me;

        public SettingsJobTests()
        {
            server.Start();
            TapGuestButton(loginScreen);
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            me = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(me, "Ranger");
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0, 300));
        }

        protected override void TearDown()
        {
            // The switches are the role's; the next test's role starts with them on.
            FGlobalMiscData.Instance.IsAllowLook = true;
            FGlobalPlayerData.Instance.IsShowGameVip = true;
            UnityEngine.Object.Destroy(loginScreen);
        }

        [Fact]
        public void AVipSwitchTurnedOffAndOnAgainKeepsViewingForbidden()
        {
            // The settings panel's viewing toggle turned off; the panel redraws on the answer's event.
            EventCatcher lookUpdate = Catch(FEventDefine.AllowLookUpdate);
            FSettingMgr.Instance.HandleLookSwitchReq(false);
            Assert.True(RunUntil(() => lookUpdate.count > 0, 200));
            Assert.False(FGlobalMiscData.Instance.IsAllowLook);

            // Its show-VIP toggle turned off, then on again.
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)PropertyBits.SHOW_VIP_INFO, true);
            Assert.True(RunUntil(() => !FGlobalPlayerData.Instance.IsShowGameVip, 200));
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)PropertyBits.SHOW_VIP_INFO, false);
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.IsShowGameVip, 200));
            Assert.False(FGlobalMiscData.Instance.IsAllowLook);
            Assert.Equal((ulong)ESwitchFlagDef.ESF_VIEW_PLAYER, me.Switches);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
