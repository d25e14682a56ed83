using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The social job after a guest's login (as LoginTests signs in): the friend, mail and guild
    /// managers and the panels a front-end prefab holds, answered by the server stand-in, which also
    /// keeps another player's role to befriend.
    /// </summary>
    public class SocialTests : JobTest
    {
        readonly GameObject loginScreen;
        readonly GameObject uiRoot;
        readonly GuestAccount other;
        readonly GuestAccount me;

        public SocialTests()
        {
            server.Start();
            other = server.GetAccount("social-tests-other");
            server.CreateRole(other, "Mira");

            loginScreen = new GameObject("LoginScreen");
            TapGuestButton(loginScreen);
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.loginMgr.monthSignInfo != null, 300));
            me = server.GetAccount(MSDK.Instance.loginRetInfo.openid);

            // The front end's scene: the UI root with the HUD and the screen manager, whose Start
            // (the login screen and its channel panel, passed here) is left out.
            uiRoot = new GameObject("UI Root");
            uiRoot.SetActive(false);
            uiRoot.AddComponent<FFrontEndHUD>();
            uiRoot.AddComponent<FFEStateManager>().enabled = false;
            uiRoot.SetActive(true);
            RunUntil(() => false, 20);
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(uiRoot);
            UnityEngine.Object.Destroy(loginScreen);
        }

        static string ShownTip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        [Fact]
        public void AFriendAddedIsListedOnBothSidesAndAnUnknownRoleIsRefused()
        {
            FFriendSysManager friends = FFriendSysManager.Instance;
            friends.ApplyAddFriend(other.RoleGID);
            Assert.True(RunUntil(() => friends.IsFriend(other.RoleGID), 200));
            Assert.Contains(other.RoleGID, me.Friends);
            Assert.Contains(me.RoleGID, other.Friends);
            Assert.Equal(other.RoleName, friends.GetFriendNickName(other.RoleGID));

            // The list the friend screen asks for comes from the account the server keeps.
            friends.ApplyFriendList();
            Assert.False(friends.IsFriend(other.RoleGID));
            Assert.True(RunUntil(() => friends.IsFriend(other.RoleGID), 200));

            friends.ApplyAddFriend(other.RoleGID + 1000);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)FriendErrCode.FRIEND_ERR_NOTEXIT), 200));
            Assert.Single(me.Friends);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheWelcomeMailsAttachmentIsTakenOnceIntoStorage()
        {
            FMailManager mail = FMailManager.Instance;
            // The mail panel's prefab part: its Awake registers it on the HUD and hides it; the mail
            // screen shows it.
            GameObject go = Child(uiRoot, "MailPanel");
            go.SetActive(false);
            FMailPanel panel = go.AddComponent<FMailPanel>();
            panel.detailRoot = Child(go, "Detail");
            panel.btnGetAttach = Child(panel.detailRoot, "BtnGetAttach");
            go.SetActive(true);
            FFrontEndHUD.Instance.mailPanel.gameObject.SetActive(true);
            mail.GetAllMail();
            Assert.True(RunUntil(() => mail.GetMailList(MailCommType.MailCommType_System).Count > 0, 200));
            Mail welcome = mail.GetMailList(MailCommType.MailCommType_System)[0];
            Assert.Equal(1, welcome.chAttachNum);
            int item = welcome.astAttachList[0].iResId, num = welcome.astAttachList[0].iResNum;
            int held = StorageModule.Instance.GetItemCount(item);

            panel.ShowMailDetailPanel(welcome.iID, MailCommType.MailCommType_System);
            Assert.True(panel.btnGetAttach.activeSelf);
            panel.btnGetAttach.SendMessage("OnClick");
            Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(item) == held + num, 200));
            Assert.True(RunUntil(() => mail.FindMail(welcome.iID, MailCommType.MailCommType_System).chAttachNum == 0, 200));
            Assert.Equal(held + num, me.Items[item]);

            // Taken once: a second take is refused and gives nothing.
            mail.MailOperation(welcome.iID, MailOpType.MAILOPTYPE_GETATTACH, MailCommType.MailCommType_System, false);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)MailErrorReasonDef.MAIL_ERR_NO_FIND), 200));
            Assert.Equal(held + num, StorageModule.Instance.GetItemCount(item));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AGuildIsCreatedForItsGoldAndAnEmptyNameIsRefused()
        {
            FGuildManager guilds = FGuildManager.Instance;
            guilds.HandleGuildCfgReq();
            GameObject go = Child(uiRoot, "GuildCreate");
            go.SetActive(false);
            FUIGuildDialogCreate dialog = go.AddComponent<FUIGuildDialogCreate>();
            dialog.InputName = Child(go, "Name").AddComponent<UIInput>();
            dialog.InputSlogon = Child(go, "Slogon").AddComponent<UIInput>();
            go.SetActive(true);
            int gold = FGlobalPlayerData.Instance.Gold;

            dialog.CreateByGoldBtnClick();
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_NAME_EMPTY), 20));
            RunUntil(() => false, 20);
            Assert.False(guilds.IsAddedGuild());
            Assert.Equal(0ul, me.GuildID);

            dialog.InputName.value = "Lanle";
            dialog.CreateByGoldBtnClick();
            Assert.True(RunUntil(() => guilds.IsAddedGuild() && FGlobalPlayerData.Instance.Gold != gold, 200));
            Assert.Equal(gold - FGuildManager.Global_Create_UseGolds, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(me.Gold, FGlobalPlayerData.Instance.Gold);
            guilds.HandleGuildIdReq();
            Assert.True(RunUntil(() => guilds.mSelfGuildDetailInfo.strName == "Lanle", 200));
            Assert.Equal(me.GuildID, guilds.mSelfGuildDetailInfo.ullID);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
