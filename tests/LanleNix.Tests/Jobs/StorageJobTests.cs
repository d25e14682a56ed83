using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Storage and mercenaries on the role's starting kit: the game boots as the start boots it, a
    /// guest logs in through the client's own connection to the server stand-in, and the storage
    /// and mercenary code the screens call sends the requests the server answers from the account.
    /// </summary>
    public class StorageJobTests : JobTest
    {
        GameObject loginScreen;
        GuestAccount account;

        public StorageJobTests()
        {
            server.Start();
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(loginScreen);
        }

        /// <summary>
        /// A guest with a role (and so the kit) signs in as the login screen and the channel
        /// panel's start button have it; ends with the role's storage in StorageModule.
        /// </summary>
        void LogIn()
        {
            loginScreen = new GameObject("LoginScreen");
            TapGuestButton(loginScreen);
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Keeper");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0, 300));
            FGameRoot.rootEventDispatcher.DetachListenerNow(loggedIn, FEventDefine.GE_NET_LOGIN_SUCCESSED);
        }

        static string Tip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.gameObject.activeSelf ? tips.labTips.text : null;
        }

        [Fact]
        public void AWeaponGoesToTheMainHandAndLevelsUpOnTheServersAnswerAndTooLittleGoldIsRefused()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            FWeaponUtil util = FWeaponUtil.Instance;
            int weapon = storage.GetPlayerWeaponTakenInfoByIndex(0).iOffHandID;
            int main = storage.GetMainHandWeaponId();

            // The other kit weapon to the main hand: nothing moves until the server's play list.
            util.HandleWeaponReqSwitch(0, (int)ChangeTypeMacros.MAIN_HAND, weapon);
            Assert.Equal(main, storage.GetMainHandWeaponId());
            Assert.True(RunUntil(() => storage.GetMainHandWeaponId() == weapon, 100));
            Assert.Equal(main, storage.GetPlayerWeaponTakenInfoByIndex(0).iOffHandID);

            // One upgrade item: a level for the table's gold.
            int gold = FGlobalPlayerData.Instance.Gold, items = storage.GetItemCount(11001);
            util.SetWeaponUpTarget(util.GetWeaponDetail(weapon));
            util.AddSingleItem(new FConsumeProp { resID = 11001, count = 1 });
            util.OnUpdateConsumInfo();
            UpgradeConsumeInfo consume = util.GetConsumeListInfo();
            Assert.Equal(ConsumeRes.RES_WEAPON_NORMAL, consume.consumeRes);
            Assert.Equal(2, consume.iCanUpLevel);
            int cost = consume.iMoney;
            Assert.Equal(FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(1).iLevelUpMoney, cost);
            util.HandleReqWeaponOp(MsgID.MsgID_WEAPON_UPLEVEL, weapon);
            Assert.True(RunUntil(() => util.GetWeaponDetail(weapon).nLevel == 2 && FGlobalPlayerData.Instance.Gold == gold - cost, 100));
            Assert.Equal(items - 1, storage.GetItemCount(11001));
            Assert.Equal(2, account.Weapons.Find(w => w.iId == weapon).nLevel);

            // Every item left costs more gold than is left: the screen knows, the server refuses.
            util.AddSingleItem(new FConsumeProp { resID = 11001, count = items - 1 });
            util.OnUpdateConsumInfo();
            Assert.Equal(ConsumeRes.RES_WEAPON_NO_ENOUGH_MONEY, consume.consumeRes);
            util.HandleReqWeaponOp(MsgID.MsgID_WEAPON_UPLEVEL, weapon);
            Assert.True(RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.WEAPON_ERR_NO_ENOUGH_MONEY), 100));
            Assert.Equal(2, util.GetWeaponDetail(weapon).nLevel);
            Assert.Equal(gold - cost, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(items - 1, storage.GetItemCount(11001));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AMercenaryTakesASlotAndLevelsUpOnTheExpItemsItEats()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            int idle = storage.GetOwnLansquenetList().Find(gid => !storage.IsEquipLanquenet(gid));
            int slotted = storage.GetActiveLanquenetGIdByIndex(0);

            // The idle mercenary to the first slot: the one there swaps out.
            FLansquenetManager.Instance.HandlePlayChangeReq(idle, 0);
            Assert.True(RunUntil(() => storage.GetActiveLanquenetGIdByIndex(0) == idle, 100));
            Assert.False(storage.IsEquipLanquenet(slotted));

            // Two exp items: their experience, the level the table gives it, the items taken.
            FLansquenetProp lans = storage.GetLansqueneInfo(idle);
            int items = storage.GetItemCount(11101), gold = FGlobalPlayerData.Instance.Gold;
            FUIActorUtil actor = FUIActorUtil.Instance;
            actor.NowShowGid = idle;
            actor.ToEatItemList.Clear();
            actor.AddItemToList(11101, 2);
            int exp = actor.GetNowAllItemExp(), level = actor.GetNowToLevel();
            Assert.True(level > lans.lansquenetDetail.wLevel);
            actor.ReqLansquenentLevelUp();
            Assert.True(RunUntil(() => lans.lansquenetDetail.iLevelExp == exp && storage.GetItemCount(11101) == items - 2, 100));
            Assert.Equal(level, lans.lansquenetDetail.wLevel);
            Assert.Equal(gold - exp / 10, FGlobalPlayerData.Instance.Gold);
            Assert.Equal(level, account.Lansquenets.Find(l => l.iId == idle).wLevel);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheFeedOrderOfTwoMercenariesIsTheSameWhicheverIsAskedFirst()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            int first = storage.GetOwnLansquenetList()[0], second = storage.GetOwnLansquenetList()[1];

            // The first stands a grade higher, the second three levels higher: whichever sorts
            // first, asking the other way round must give the opposite answer.
            storage.GetLansqueneInfo(first).lansquenetDetail.bQuality = 2;
            storage.GetLansqueneInfo(second).lansquenetDetail.bQuality = 1;
            FLansquenetManager.Instance.setLansquenetLevel(first, 1);
            FLansquenetManager.Instance.setLansquenetLevel(second, 4);
            FUIActorUtil actor = FUIActorUtil.Instance;
            int order = actor.CompareLansData(first, second);
            Assert.NotEqual(0, order);
            Assert.Equal(-order, actor.CompareLansData(second, first));
        }
    }
}
