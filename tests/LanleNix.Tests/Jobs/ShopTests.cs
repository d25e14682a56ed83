using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The shop job after a guest's login: a good of the shop table bought with the starting kit's
    /// gold, as the consumable pop-up's buy button asks FBusinessMgr, answered by the server stand-in.
    /// </summary>
    public class ShopTests : JobTest
    {
        GameObject loginScreen;

        public ShopTests()
        {
            server.Start();
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(loginScreen);
        }

        /// <summary>The guest button of the login screen, then the channel panel's start.</summary>
        void LogIn()
        {
            loginScreen = new GameObject("LoginScreen");
            TapGuestButton(loginScreen);
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            // A new guest has no role: it names one first, as the create-role panel asks it to.
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Ranger");
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && StorageModule.Instance.GetItemCount(11001) > 0, 300));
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
