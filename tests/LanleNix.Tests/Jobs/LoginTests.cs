using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The login job from the program's start: the start boots the game, the version check reads
    /// the CDN's config, the login screen signs in a guest through GMSDK, the channel panel's start
    /// button has FLoginMgr connect to the server the shipped CDN config names, where the server
    /// stand-in answers; a new guest names its role and ends on the main page with its kit.
    /// </summary>
    public class LoginTests : JobTest
    {
        GameObject loginScreen;
        GameObject frontEnd;

        public LoginTests()
        {
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(loginScreen);
            UnityEngine.Object.Destroy(frontEnd);
        }

        void SignInAsGuest()
        {
            loginScreen = new GameObject("LoginScreen");
            TapGuestButton(loginScreen);
        }

        /// <summary>
        /// A panel as its prefab holds it: a child for each GameObject field and a child with the
        /// part for each engine or NGUI part field. Its Awake runs when the caller activates it.
        /// </summary>
        static T Prefab<T>(GameObject parent, string name) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent == null ? null : parent.transform;
            go.SetActive(false);
            T panel = go.AddComponent<T>();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    f.SetValue(panel, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (f.FieldType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType.Assembly != typeof(FGameRoot).Assembly))
                {
                    GameObject child = new GameObject(f.Name);
                    child.transform.parent = go.transform;
                    f.SetValue(panel, f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType));
                }
            }
            return panel;
        }

        /// <summary>
        /// The front end's scene after sign-in: the UI root with the HUD, loader, state manager and
        /// camera, and the panels the login and the main page show (each registers on the HUD).
        /// </summary>
        void OpenFrontEnd()
        {
            // The sign-in loads the front end's level, which takes the login screen away.
            Assert.True(RunUntil(() => loginScreen == null, 300));
            frontEnd = new GameObject("UI Root");
            frontEnd.SetActive(false);
            frontEnd.AddComponent<FFrontEndHUD>();
            frontEnd.AddComponent<FFrontEndUILoader>();
            frontEnd.AddComponent<FFEStateManager>();
            GameObject camera = new GameObject("_UICamera");
            camera.transform.parent = frontEnd.transform;
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            FChannelPanel channel = Prefab<FChannelPanel>(frontEnd, "ChannelPanel");
            channel.chnDetailPanel = Prefab<FChannelDetailPanel>(channel.gameObject, "ChannelDetail");
            channel.chnDetailPanel.lastLoginChannel = Prefab<FChnItem>(channel.chnDetailPanel.gameObject, "LastLogin");
            FCreateRolePanel createRole = Prefab<FCreateRolePanel>(frontEnd, "CreateRolePanel");
            createRole.txtInput.gameObject.AddComponent<BoxCollider>();
            createRole.txtInput.label = Prefab<UILabel>(createRole.txtInput.gameObject, "Label");
            List<MonoBehaviour> panels = new List<MonoBehaviour> { channel.chnDetailPanel.lastLoginChannel, channel.chnDetailPanel, channel, createRole,
                Prefab<FLeftTopPanel>(frontEnd, "LeftTopPanel"), Prefab<FUIStageCurtain>(frontEnd, "StageCurtain"),
                Prefab<FLeftBottomPanel>(frontEnd, "LeftBottomPanel"), Prefab<MainPagePanel>(frontEnd, "MainPagePanel") };
            frontEnd.SetActive(true);
            foreach (MonoBehaviour panel in panels)
            {
                panel.gameObject.SetActive(true);
            }
            PlayerLoop.RunFrames(2);
        }

        /// <summary>
        /// Types a name in the create-role panel and taps OK, once the panel takes taps again.
        /// </summary>
        static void CreateRole(string name)
        {
            float ready = Time.time + 2.1f;
            RunUntil(() => Time.time > ready, 200);
            FCreateRolePanel panel = FFrontEndHUD.Instance.createRolePanel;
            panel.txtInput.value = name;
            panel.btnOK.SendMessage("OnClick");
        }

        static string ShownMessage()
        {
            return FPopMsgMgr.Instance.popMsgBox.gameObject.activeSelf ? FPopMsgMgr.Instance.popMsgBox.labContent.text : null;
        }

        static string ShownTip()
        {
            return FPopMsgMgr.Instance.popTips.view.activeInHierarchy ? FPopMsgMgr.Instance.popTips.labTips.text : null;
        }

        /// <summary>
        /// A role made on the server for the signed-in guest, as another session would make it.
        /// </summary>
        GuestAccount GiveGuestARole()
        {
            GuestAccount account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            Assert.True(server.CreateRole(account, "Scout" + account.OpenID.Substring(0, 6)));
            return account;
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
        public void TheVersionCheckReadsTheServedConfigAndGoesOnToTheLoginAsCurrent()
        {
            server.Start();
            string config = Application.persistentDataPath + "/VersionConfig.json";
            File.Delete(config);
            FVersionControl control = Prefab<FVersionControl>(null, "VersionControl");
            foreach (GameObject label in new[] { control.askDownloadLable, control.curVerLable, control.lastVerLable, control.downloadLable1, control.downloadLable2, control.noticeLable })
            {
                label.AddComponent<UILabel>();
            }
            control.downloadProgress.AddComponent<UISprite>();
            control.gameObject.SetActive(true);

            // The next level's load takes the scene's objects away.
            Assert.True(RunUntil(() => control == null, 300));
            Assert.True(File.Exists(config));
            Assert.Equal("1.0.0", FVersionManager.Instance.LatestVersion.ToString());
            Assert.Equal(FVersionManager.Instance.LocalVersion.ToString(), FVersionManager.Instance.LatestVersion.ToString());
            Assert.Null(ShownMessage());
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ANewGuestNamesItsRoleAndEndsOnTheMainPageWithItsKit()
        {
            server.Start();
            SignInAsGuest();
            GuestAccount account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            Assert.True(server.CreateRole(server.GetAccount("other-" + account.OpenID), "Ranger8"));
            OpenFrontEnd();
            Assert.True(FFEStateManager.Instance.CheckIsCurrent(typeof(FFELoginState)));

            // A phone passes the device rule; the server finds no role and the client asks for one.
            FFrontEndHUD.Instance.channelPanel.btnStart.SendMessage("OnClick");
            FCreateRolePanel panel = FFrontEndHUD.Instance.createRolePanel;
            Assert.True(RunUntil(() => panel.gameObject.activeSelf, 300));
            Assert.False(account.HasRole);

            // An empty name is refused on the spot with its tip.
            panel.txtInput.value = "";
            panel.btnOK.SendMessage("OnClick");
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CREATE_ROLE_ERR_TIPS1), ShownTip());
            Assert.NotEmpty(ShownTip());

            // A name another role has is refused by the server with the protocol's code.
            CreateRole("Ranger8");
            Assert.True(RunUntil(() => ShownMessage() != null, 300));
            Assert.Contains(protocolMacros.CREATEROLE_ERR_HAVE_SAME_NAME.ToString(), ShownMessage());
            Assert.False(account.HasRole);
            FPopMsgMgr.Instance.popMsgBox.btnConfirm.SendMessage("OnClick");

            CreateRole("Ranger7");
            Assert.True(RunUntil(() => FFEStateManager.Instance.CheckIsCurrent(typeof(FFEMainPageState)), 600));
            Assert.Equal("Ranger7", account.RoleName);
            FGlobalPlayerData player = FGlobalPlayerData.Instance;
            Assert.Equal(account.RoleGID, player.PlayerGid);
            Assert.Equal("Ranger7", player.PlayerName);

            // The kit the account holds, as the storage, the player data and the armour hold it.
            StorageModule storage = StorageModule.Instance;
            Assert.Equal(account.MainRole.iId, storage.GetMainRoleGID());
            Assert.Equal(new[] { 101, 102, 103 }, storage.GetOwnWeaponList().ToArray());
            Assert.Equal(new[] { 201, 202 }, storage.GetOwnLansquenetList().ToArray());
            Assert.Equal(101, storage.GetMainHandWeaponId());
            Assert.Equal(new List<int> { 201, 0 }, storage.GetLansquenetTaken());
            Assert.Equal(account.Items[11001], storage.GetItemCount(11001));
            Assert.Equal(account.Items[11101], storage.GetItemCount(11101));
            Assert.Equal(account.Gold, player.Gold);
            Assert.Equal(account.Diamond, player.Diamond);
            Assert.True(ArmorDataSource.Instance.CheckAllEquiped());
            Assert.DoesNotContain("[Exception]", output.ToString());
            Assert.DoesNotContain("[GameServer] no answer to " + MsgID.MsgIDUsrSettingQueryReq, output.ToString());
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
            GuestAccount account = GiveGuestARole();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0, 300));
            Assert.Equal(account.RoleGID, FGlobalPlayerData.Instance.PlayerGid);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALostConnectionAsksToReconnectAndResumesTheSameRoleWithTheQueuedRequest()
        {
            server.Start();
            SignInAsGuest();
            ulong role = GiveGuestARole().RoleGID;
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && SignInDataArrived(), 300));
            Assert.Equal(role, FGlobalPlayerData.Instance.PlayerGid);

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
