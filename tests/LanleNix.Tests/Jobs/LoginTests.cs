using System;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The login job from the program's start: the start boots the game, the login screen signs in
    /// a guest through GMSDK, the channel panel's start button has FLoginMgr connect to the server
    /// the shipped CDN config names, where the server stand-in answers.
    /// </summary>
    public class LoginTests : IDisposable
    {
        sealed class EventCatcher : IEventListener
        {
            public int count;
            public void AttachEvent() { }
            public void DetachEvent() { }
            public bool OnFireEvent(uint key, object param1, object param2) { count++; return false; }
            public int GetListenerPriority(uint eventKey) { return 0; }
        }

        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();
        GameServer server;
        GameObject loginScreen;

        public LoginTests()
        {
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(new string[] { "--frames", "5" }));
            if (FPopMsgMgr.Instance == null)
            {
                PopMsgBoxPrefab.Instantiate();
            }
            server = new GameServer(new Uri(GMSDK.Instance.cdnConfig.serverInfo.serverURL).Port);
        }

        public void Dispose()
        {
            server.Stop();
            FGameRoot.Instance.gcpConnection.CloseConnection();
            FNetMsgManager.Instance.OnLogout();
            UnityEngine.Object.Destroy(loginScreen);
            PlayerLoop.RunFrame();
            Console.SetOut(console);
        }

        /// <summary>
        /// The login screen with the widgets LoginControl is wired to; the player taps the guest
        /// button. Ends once the server list from the CDN config is in the channel manager.
        /// </summary>
        void SignInAsGuest()
        {
            GMSDK.Instance.logout();
            loginScreen = new GameObject("LoginScreen");
            loginScreen.SetActive(false);
            LoginControl control = loginScreen.AddComponent<LoginControl>();
            control.loginButtonGroup = Child("LoginButtons");
            control.iosButtonControl = Child("IosButtons");
            control.userPolicy = Child("UserPolicy");
            control.loginLoading = Child("Loading");
            control.agreeTerms = Child("AgreeTerms").AddComponent<UIToggle>();
            loginScreen.SetActive(true);
            PlayerLoop.RunFrame();
            control.OnCalsariaGuestClick();
            Assert.True(RunUntil(() => FChannelManager.Instance.channelList.Count > 0, 100));
        }

        GameObject Child(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = loginScreen.transform;
            return go;
        }

        /// <summary>
        /// What the channel panel's start button does with the channel it shows.
        /// </summary>
        static void PressStart()
        {
            FChannelManager.Instance.SetChannelList();
            cChnItem chn = FChannelManager.Instance.GetChnById(FGlobalMiscData.LastLoginId) ?? FChannelManager.Instance.GetLastChn();
            FGameRoot.Instance.gcpConnection.SetServerUrls(FChannelManager.Instance.GetChnURLById(chn.ID));
            FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
        }

        static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(10);
            }
            return done();
        }

        static EventCatcher Catch(uint key)
        {
            EventCatcher catcher = new EventCatcher();
            FGameRoot.rootEventDispatcher.AttachListenerNow(catcher, key);
            return catcher;
        }

        static string ShownMessage()
        {
            return FPopMsgMgr.Instance.popMsgBox.gameObject.activeSelf ? FPopMsgMgr.Instance.popMsgBox.labContent.text : null;
        }

        /// <summary>
        /// The login screen waits for the weekly and monthly sign-in data before the main page.
        /// </summary>
        static bool SignInDataArrived()
        {
            FLoginMgr login = FGameRoot.Instance.loginMgr;
            return login.monthSignInfo != null && login.weekSignReward != null;
        }

        [Fact]
        public void AGuestLogsInAsTheRoleTheServerMadeForItsOpenId()
        {
            server.Start();
            SignInAsGuest();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && SignInDataArrived(), 300));

            string openID = MSDK.Instance.loginRetInfo.openid;
            Assert.Equal(PlatformType.Guest, MSDK.Instance.loginRetInfo.platform);
            GuestAccount account = server.GetAccount(openID);
            Assert.True(account.HasRole);
            FGlobalPlayerData player = FGlobalPlayerData.Instance;
            Assert.Equal(account.RoleGID, player.PlayerGid);
            Assert.Equal(account.RoleName, player.PlayerName);
            Assert.Equal(openID, FTableMgr.BytesToString(ref player.AccountInfo.szOpenID));
            Assert.Equal(1, FGameRoot.Instance.loginMgr.weekSignData.iLoginDay);
            Assert.True(FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber > 0);
            Assert.Equal(NetState.Connected, FGameRoot.Instance.gcpConnection.GetNetState());
            Assert.Null(ShownMessage());
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void WithNoServerListeningTheLoginReportsTheConnectErrorAndALaterLoginSucceeds()
        {
            SignInAsGuest();
            PressStart();
            Assert.True(RunUntil(() => ShownMessage() != null, 100));
            Assert.StartsWith(FTableMgr.Instance.GetPopMsgStr(700018) + "\n", ShownMessage());
            Assert.Equal(NetState.Disconnected, FGameRoot.Instance.gcpConnection.GetNetState());
            Assert.False(LoginControl.NET_TOGGLE);
            Assert.False(FNetMsgManager.Instance.IsInLoginProcess());

            server.Start();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0, 300));
            Assert.Equal(server.GetAccount(MSDK.Instance.loginRetInfo.openid).RoleGID, FGlobalPlayerData.Instance.PlayerGid);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALostConnectionAsksToReconnectAndResumesTheSameRoleWithTheQueuedRequest()
        {
            server.Start();
            SignInAsGuest();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && SignInDataArrived(), 300));
            ulong role = FGlobalPlayerData.Instance.PlayerGid;

            server.Stop();
            Assert.True(RunUntil(() => FGameRoot.Instance.gcpConnection.GetNetState() == NetState.Disconnected, 100));
            // The next request finds no connection: it waits while the client reconnects, which
            // fails with the server down, and the player is asked.
            EventCatcher broadcasts = Catch(FEventDefine.GE_BROADCAST_UPDATE);
            FGameRoot.Instance.loginMgr.SendGetBroadcastReq();
            Assert.True(RunUntil(() => ShownMessage() != null, 200));
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr(700044), ShownMessage());

            server.Start();
            EventCatcher reconnected = Catch(FEventDefine.MSGDISPATCHER_ON_RECONNECTED);
            FPopMsgMgr.Instance.popMsgBox.btnConfirm.SendMessage("OnClick");
            Assert.True(RunUntil(() => reconnected.count > 0 && broadcasts.count > 0, 300));
            Assert.Equal(NetState.Connected, FGameRoot.Instance.gcpConnection.GetNetState());
            Assert.Equal(role, server.GetAccount(MSDK.Instance.loginRetInfo.openid).RoleGID);
            Assert.Equal(role, FGlobalPlayerData.Instance.PlayerGid);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
