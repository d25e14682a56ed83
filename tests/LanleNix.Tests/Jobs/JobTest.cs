using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// What the job tests share: the game booted as the start boots it, with the server stand-in
    /// (not yet started) on the port the shipped CDN config names and the console caught; frames
    /// run until something holds, events counted, and a guest's sign-in as the login screen's guest
    /// button and the channel panel's start button make it.
    /// </summary>
    public abstract class JobTest : IDisposable
    {
        protected sealed class EventCatcher : IEventListener
        {
            public int count;
            public object param1;
            public void AttachEvent() { }
            public void DetachEvent() { }
            public bool OnFireEvent(uint key, object param1, object param2) { count++; this.param1 = param1; return false; }
            public int GetListenerPriority(uint eventKey) { return 0; }
        }

        protected readonly TextWriter console = Console.Out;
        protected readonly StringWriter output = new StringWriter();
        protected readonly GameServer server;

        protected JobTest()
        {
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(new string[] { "--frames", "5" }));
            if (FPopMsgMgr.Instance == null)
            {
                PopMsgBoxPrefab.Instantiate();
            }
            // A tip or box an earlier test left up (they outlive the scene) is not this test's.
            FPopMsgMgr.Instance.ClearAll();
            FPopMsgMgr.Instance.popTips.Hide();
            server = new GameServer(new Uri(GMSDK.Instance.cdnConfig.serverInfo.serverURL).Port);
        }

        public void Dispose()
        {
            server.Stop();
            FGameRoot.Instance.gcpConnection.CloseConnection();
            FNetMsgManager.Instance.OnLogout();
            TearDown();
            PlayerLoop.RunFrame();
            Console.SetOut(console);
        }

        /// <summary>Takes away what the test built, before the last frame.</summary>
        protected abstract void TearDown();

        protected static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(10);
            }
            return done();
        }

        protected static EventCatcher Catch(uint key)
        {
            EventCatcher catcher = new EventCatcher();
            FGameRoot.rootEventDispatcher.AttachListenerNow(catcher, key);
            return catcher;
        }

        protected static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>
        /// The login screen on the given object, with the widgets LoginControl is wired to; the
        /// player taps the guest button. Ends once the server list from the CDN config is in the
        /// channel manager.
        /// </summary>
        protected static void TapGuestButton(GameObject screen)
        {
            GMSDK.Instance.logout();
            screen.SetActive(false);
            LoginControl control = screen.AddComponent<LoginControl>();
            control.loginButtonGroup = Child(screen, "LoginButtons");
            control.iosButtonControl = Child(screen, "IosButtons");
            control.userPolicy = Child(screen, "UserPolicy");
            control.loginLoading = Child(screen, "Loading");
            control.agreeTerms = Child(screen, "AgreeTerms").AddComponent<UIToggle>();
            screen.SetActive(true);
            PlayerLoop.RunFrame();
            control.OnCalsariaGuestClick();
            Assert.True(RunUntil(() => FChannelManager.Instance.channelList.Count > 0, 100));
        }

        /// <summary>
        /// What the channel panel's start button does with the channel it shows.
        /// </summary>
        protected static void PressStart()
        {
            FChannelManager.Instance.SetChannelList();
            cChnItem chn = FChannelManager.Instance.GetChnById(FGlobalMiscData.LastLoginId) ?? FChannelManager.Instance.GetLastChn();
            FGameRoot.Instance.gcpConnection.SetServerUrls(FChannelManager.Instance.GetChnURLById(chn.ID));
            FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
        }
    }
}
