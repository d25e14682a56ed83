using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The shop job after a guest's login: a good of the shop table bought with the starting kit's
    /// gold, as the consumable pop-up's buy button asks FBusinessMgr, answered by the server stand-in.
    /// </summary>
    public class ShopTests : IDisposable
    {
        sealed class EventCatcher : IEventListener
        {
            public int count;
            public object param1;
            public void AttachEvent() { }
            public void DetachEvent() { }
            public bool OnFireEvent(uint key, object param1, object param2) { count++; this.param1 = param1; return false; }
            public int GetListenerPriority(uint eventKey) { return 0; }
        }

        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();
        readonly GameServer server;
        GameObject loginScreen;

        public ShopTests()
        {
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(new string[] { "--frames", "5" }));
            if (FPopMsgMgr.Instance == null)
            {
                PopMsgBoxPrefab.Instantiate();
            }
            server = new GameServer(new Uri(GMSDK.Instance.cdnConfig.serverInfo.serverURL).Port);
            server.Start();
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

        /// <summary>The guest button of the login screen, then the channel panel's start.</summary>
        void LogIn()
        {
            GMSDK.Instance.logout();
            loginScreen = new GameObject("LoginScreen");
            loginScreen.SetActive(false);
            LoginControl control = loginScreen.AddComponent<LoginControl>();
            control.loginButtonGroup = new GameObject("LoginButtons");
            control.iosButtonControl = new GameObject("IosButtons");
            control.userPolicy = new GameObject("UserPolicy");
            control.loginLoading = new GameObject("Loading");
            control.agreeTerms = new GameObject("AgreeTerms").AddComponent<UIToggle>();
            loginScreen.SetActive(true);
            PlayerLoop.RunFrame();
            control.OnCalsariaGuestClick();
            Assert.True(RunUntil(() => FChannelManager.Instance.channelList.Count > 0, 100));
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            FChannelManager.Instance.SetChannelList();
            cChnItem chn = FChannelManager.Instance.GetChnById(FGlobalMiscData.LastLoginId) ?? FChannelManager.Instance.GetLastChn();
            FGameRoot.Instance.gcpConnection.SetServerUrls(FChannelManager.Instance.GetChnURLById(chn.ID));
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
            Assert.True(RunUntil(() => loggedIn.count > 0 && StorageModule.Instance.GetItemCount(11001) > 0, 300));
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

        [Fact]
        public void ABuyTakesThePriceAndStoresTheGoodsAndTooLittleMoneyIsRefusedWithNothingTaken()
        {
            LogIn();
            FShopItemInfo aid = FBusinessMgr.Instance.GetShopItemList((int)tdrStruct.ShopType.SHOP_TYPE_CONSUM).Find(g => g.cfg.iID == 30001);
            Assert.Equal((int)tdrStruct.PriceType.PRICE_TYPE_GOLD, aid.cfg.chPriceType);
            int price = aid.cfg.iPrice, gold = FGlobalPlayerData.Instance.Gold, itemID = aid.res.iItemResId;
            Assert.Equal(1000, gold);
            Assert.Equal(0, StorageModule.Instance.GetItemCount(itemID));
            EventCatcher bought = Catch(FEventDefine.BuySucceed), refused = Catch(FEventDefine.BuyError);

            Assert.True(FBusinessMgr.Instance.HandleBuyReq(aid.cfg.chShopType, aid.cfg.iID, price, aid.cfg.chPriceType, 2));
            Assert.True(RunUntil(() => bought.count > 0, 200));
            Assert.Equal(gold - 2 * price, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(2, StorageModule.Instance.GetItemCount(itemID));
            Assert.Equal(30001, ((FShopItemInfo)bought.param1).cfg.iID);

            int many = FGlobalPlayerData.Instance.Gold / price + 1;
            Assert.True(FBusinessMgr.Instance.HandleBuyReq(aid.cfg.chShopType, aid.cfg.iID, price, aid.cfg.chPriceType, many));
            Assert.True(RunUntil(() => refused.count > 0, 200));
            Assert.Equal(protocol.protocolMacros.BUY_OP_ERR_NO_ENOUGH_GOLD, refused.param1);
            Assert.Equal(1, bought.count);
            Assert.Equal(gold - 2 * price, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(2, StorageModule.Instance.GetItemCount(itemID));
            GuestAccount account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            Assert.Equal(FGlobalPlayerData.Instance.Gold, account.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
