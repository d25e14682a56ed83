using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// A guest's new role, signed in as LoginTests does, renaming itself with a name card from the
    /// shop, buying more tries of a level it played out and speaking on the world channel, the
    /// server stand-in answering from the shop, level and VIP tables and the accounts it keeps.
    /// </summary>
    public class SocialMoreTests : JobTest
    {
        const int LEVEL = 1001001;
        readonly GameObject scene = new GameObject("Scene");
        readonly GuestAccount other;
        readonly GuestAccount me;

        public SocialMoreTests()
        {
            server.Start();
            other = server.GetAccount("social-more-tests-other");
            server.CreateRole(other, "Mira");
            TapGuestButton(scene);
            me = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(me, "Ranger");
            // The role has played the level's tries out today.
            me.LevelTimes[LEVEL] = 10;
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            // The first login day's gift (horns) is in too.
            Assert.True(RunUntil(() => loggedIn.count > 0 && me.WeekGiftDay == GameServer.Today()
                && StorageModule.Instance.GetItemCount(FChatMgr.HORN_ITEM_ID) == me.ItemCount(FChatMgr.HORN_ITEM_ID), 300));
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
        }

        static string ShownTip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        [Fact]
        public void ARoleIsRenamedForANameCardBoughtAndATakenNameIsRefused()
        {
            // The name card bought in the shop (what FRoleDetailView.ChangeName sends a role without one to).
            FShopItemInfo card = FBusinessMgr.Instance.GetShopItem(3182);
            Assert.True(FBusinessMgr.Instance.HandleBuyReq(card.cfg.chShopType, card.cfg.iID, card.cfg.iPrice, card.cfg.chPriceType));
            Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(3182) == 1, 200));

            // What FUIChangeName's change button sends: another role's name is refused, the card kept.
            FLoginMgr login = FGameRoot.Instance.loginMgr;
            login.HandleChangeRoleNameReq("Mira");
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.RENAME_ERR_ALREADY_EXIST), 200));
            Assert.Equal("Ranger", FGlobalPlayerData.Instance.PlayerName);
            Assert.Equal("Ranger", me.RoleName);
            Assert.Equal(1, StorageModule.Instance.GetItemCount(3182));

            login.HandleChangeRoleNameReq("Falcon");
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.PlayerName == "Falcon" && StorageModule.Instance.GetItemCount(3182) == 0, 200));
            Assert.Equal("Falcon", me.RoleName);
            Assert.Equal(0, me.ItemCount(3182));

            // Without a card a rename is refused.
            login.HandleChangeRoleNameReq("Hawk");
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.RENAME_ERR_NOT_ENOUGH_ITEM), 200));
            Assert.Equal("Falcon", me.RoleName);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TriesOfALevelPlayedOutAreBoughtForDiamondsAsOftenAsTheVipRowAllows()
        {
            FLevelMgr levels = FGameRoot.Instance.levelMgr;
            FSubLevel level = FSectionMgr.Instance.GetSublevel(LEVEL);
            Assert.Equal(0, levels.GetSuplusLevelTimes(LEVEL));
            Assert.Equal(1, FGlobalPlayerData.Instance.MaxBuyPveTimesCount);
            int diamond = FGlobalPlayerData.Instance.Diamond;

            // What FLevelInfo's add button sends once its box is confirmed.
            FGameRoot.Instance.businessMgr.HandleBuyPveTimesReq(LEVEL);
            Assert.True(RunUntil(() => levels.GetSuplusLevelTimes(LEVEL) == level.maxPveCnt && FGlobalPlayerData.Instance.Diamond != diamond, 200));
            Assert.Equal(diamond - level.pveResetPrice, FGlobalPlayerData.Instance.Diamond);
            Assert.Equal(1, levels.GetPveResetTimes(LEVEL));
            Assert.Equal(0, me.LevelTimes[LEVEL]);

            // A second buy the same day is over VIP 0's one.
            FGameRoot.Instance.businessMgr.HandleBuyPveTimesReq(LEVEL);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)PveErrorReasonDef.PVE_ERR_RESET_TIMES_NOT_ENOUGH), 200));
            Assert.Equal(diamond - level.pveResetPrice, me.Diamond);
            Assert.Equal(1, levels.GetPveResetTimes(LEVEL));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AWorldLineTakesAHornAndWithNoneLeftIsRefused()
        {
            FChatMgr chat = FGameRoot.Instance.chatMgr;
            int horns = StorageModule.Instance.GetItemCount(FChatMgr.HORN_ITEM_ID);
            Assert.True(horns > 0);
            for (int i = 0; i < horns; i++)
            {
                Assert.True(chat.CheckIsHornEnough(EChatChn.World));
                chat.HandleChatZoneReq("line " + i);
                Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(FChatMgr.HORN_ITEM_ID) == horns - i - 1, 200));
            }
            Assert.Equal(0, me.ItemCount(FChatMgr.HORN_ITEM_ID));

            // One sent with none left (the chat panel checks first; the server refuses it too).
            EventCatcher failed = Catch(FEventDefine.CHAT_SEND_FAIL);
            chat.HandleChatZoneReq("one more");
            Assert.True(RunUntil(() => failed.count == 1, 200));
            FChatRecord world = chat.dicChatRecord[EChatChn.World];
            Assert.DoesNotContain(world.chats, c => c.text != null && c.text.Contains("one more"));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
