/*
 * Drives the storage and team screens of a new guest role through the client's own components
 * against the in-process server, then checks both the client's state and the account the server
 * keeps. Each test starts with LogIn, which taps the guest button, gives the account a role named
 * Keeper, lets the test add to the account, and waits until storage has arrived. The sell test
 * confirms through the pop-up and catches the server's error code with a handler it registers for
 * that step only. The decompose test spends the parts it gets in the exchange store, and the slot
 * test builds a UI root with a team panel.
 */
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The rest of storage and the team screen on the role's starting kit: the sell dialog, the
    /// batch decompose and the exchange store, and the team screen's slot unlock, through the
    /// client's own code, answered by the server stand-in from the account and the tables.
    /// </summary>
    public class StorageMoreJobTests : JobTest
    {
        GameObject loginScreen;
        /// <summary>
        /// Only the slot test sets uiRoot; TearDown destroys it together with the login screen.
        /// </summary>
        GameObject uiRoot;
        /// <summary>
        /// The server's record for the guest, filled in by LogIn; the tests compare the client's
        /// numbers against it.
        /// </summary>
        GuestAccount account;

        public StorageMoreJobTests()
        {
            server.Start();
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(uiRoot);
            UnityEngine.Object.Destroy(loginScreen);
        }

        /// <summary>A guest with a role signs in; before, the test may add to what the account holds.</summary>
        void LogIn(System.Action<GuestAccount> before = null)
        {
            loginScreen = new GameObject("LoginScreen");
            TapGuestButton(loginScreen);
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Keeper");
            // Runs after CreateRole and before PressStart, so whatever it adds is already in the
            // account when the login sends storage to the client.
            if (before != null)
            {
                before(account);
            }
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            // The login event alone is not enough; the wait also needs item 11001 in
            // StorageModule, which shows the role's storage has arrived.
            Assert.True(RunUntil(() => loggedIn.count > 0 && StorageModule.Instance.GetItemCount(11001) > 0, 300));
        }

        static string Tip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            // Returns null while the tips view is hidden, so RunUntil can poll until the expected
            // error text appears.
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        [Fact]
        public void AnItemSellsForItsTablePriceAndSellingMoreThanHeldIsRefused()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            int held = storage.GetItemCount(11001), gold = FGlobalPlayerData.Instance.Gold;
            int price = FTableMgr.Instance.itemDescTable.FindRecord(11001).iPrice;
            Assert.True(price > 0);

            // The sell dialog: two of the item, confirmed with the pop-up's OK.
            GameObject go = new GameObject("DialogPropSell");
            FUIStorageDialogSell sell = go.AddComponent<FUIStorageDialogSell>();
            sell.LabelAllPrice = Child(go, "AllPrice").AddComponent<UILabel>();
            Assert.True(sell.ShowDialog(11001));
            // One add brings the dialog's count to two, so the label must read 2 * price, for
            // example 20 when the price is 10.
            sell.OnClickCountAdd();
            Assert.Equal((2 * price).ToString(), sell.LabelAllPrice.text);
            sell.OnClickConfirm();
            // DontRequireReceiver lets SendMessage go ahead without an error if nothing on the
            // button handles OnClick.
            FPopMsgMgr.Instance.popMsgBox.btnConfirm.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Assert.True(RunUntil(() => storage.GetItemCount(11001) == held - 2 && FGlobalPlayerData.Instance.Gold == gold + 2 * price, 200));
            Assert.Equal(held - 2, account.ItemCount(11001));

            // More than is held: the server's error answer, nothing taken.
            int code = 0;
            // The refusal is read from the raw MSGID_CSCODE_RES answer. The handler only records
            // iCode and returns false, and it is unregistered right after so it does not outlive
            // this step.
            HandlePackage error = delegate(ushort msgID, ref CSMsgBody pkg) { code = pkg.stCSCodeRes.iCode; return false; };
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CSCODE_RES, error);
            // Two are already sold, so held - 2 remain and asking for held - 1 is one more than
            // the role has.
            FBusinessMgr.Instance.SoldItem(SellOpType.SOLD_ITEM_OP_BY_RESID, 11001, held - 1);
            Assert.True(RunUntil(() => code != 0, 200));
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CSCODE_RES, error);
            Assert.Equal((int)SellErrorReasonDef.ERR_SELL_PROP_NOT_ENOUGH, code);
            Assert.Equal(held - 2, storage.GetItemCount(11001));
            Assert.Equal(gold + 2 * price, account.Gold);
            UnityEngine.Object.Destroy(go);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheSpareWeaponBreaksIntoPartsForItsQualitysGoldAndTheExchangeStoreTakesThem()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            FWeaponUtil util = FWeaponUtil.Instance;
            // The spare is the first owned weapon for which IsWeaponCanDecompose returns 0.
            int spare = storage.GetOwnWeaponList().Find(gid => util.IsWeaponCanDecompose(util.GetWeaponDetail(gid)) == 0);
            int gold = FGlobalPlayerData.Instance.Gold, cost;
            // Only a local preview: it fills cost and the part list, which the server's answer is
            // then checked against.
            Assert.Equal(0, util.HandleWeaponDecompos(util.GetWeaponDetail(spare), out cost));
            LocalRetItemInfo parts = util.GetLocalRetItemsInfo().retItems[0];
            Assert.True(cost > 0 && parts.iItemCount > 0);

            // Clearing the batch first makes sure the request carries the spare weapon alone.
            util.ClearSelectedBatchWeapon();
            util.AddSingleBatchWeapon(spare);
            util.OnWeaponBatchDecomposeReq(util.GetSelectedBatchWeaponList());
            Assert.True(RunUntil(() => !storage.GetOwnWeaponList().Contains(spare) && storage.GetItemCount(parts.iResID) == parts.iItemCount, 200));
            Assert.Equal(gold - cost, FGlobalPlayerData.Instance.Gold);

            // The store's entry the parts pay for: the parts go, its item comes, once of its day's.
            FBusinessMgr.Instance.UpdateExchangeStoreData(true);
            // UpdateExchangeStoreData(true) asks the server; the wait holds until at least one
            // entry the role can pay for is listed.
            Assert.True(RunUntil(() => FBusinessMgr.Instance.OnTipUserToOtherExchange().Count > 0, 200));
            CSRawMatExchange entry = FBusinessMgr.Instance.GetExchangeMatInfo(FBusinessMgr.Instance.OnTipUserToOtherExchange()[0]);
            CSExchangeDetail pay = entry.astExchangeDetail[0];
            Assert.Equal(parts.iResID, pay.iRawResID);
            int got = storage.GetItemCount(entry.iExchangeResID);
            util.OnOtherReqExchange(pay.iRawResID, entry.iExchangeResID);
            Assert.True(RunUntil(() => FBusinessMgr.Instance.GetOntherExchangeDailyInfo(entry.iExchangeResID) != null, 200));
            Assert.Equal(1, FBusinessMgr.Instance.GetOntherExchangeDailyInfo(entry.iExchangeResID).iTime);
            // For example, 5 parts minus an entry asking for 3 leaves 2.
            Assert.Equal(parts.iItemCount - pay.iNeedRawCount, storage.GetItemCount(pay.iRawResID));
            Assert.Equal(got + 1, storage.GetItemCount(entry.iExchangeResID));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ASlotWithNoUnlockRowIsRefusedAndTheNextOpensForTheItemItsRowAsks()
        {
            int item = FTableMgr.Instance.lansUnLockCfg.FindRecord(3).iUnlockItemId;
            LogIn(a => a.AddItem(item, 1));
            StorageModule storage = StorageModule.Instance;
            // The kit has three slots, 0 to 2, so index 3 is the next one to unlock and index 4 is
            // past it.
            Assert.Equal(3, storage.playerWeaponTaken.Count);

            // The team screen (its panel hides itself on waking, the team state shows it) and a slot.
            uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<FFrontEndHUD>();
            GameObject go = Child(uiRoot, "TeamInfo");
            go.SetActive(false);
            FUITeamInfoPanel team = go.AddComponent<FUITeamInfoPanel>();
            go.SetActive(true);
            // Setting the object active runs the panel's Awake, which hides it again; the second
            // SetActive shows it, as the team state would.
            Assert.False(go.activeSelf);
            go.SetActive(true);
            team.mCurSelectMemberSlot = Child(go, "Slot").AddComponent<FUITeamBottomSlot>();

            team.mCurSelectMemberSlot.TeamIndex = 4;
            // Slot index 4 has no row in the unlock table, so the server refuses with
            // ROLE_OP_ERR_NO_IN_CFG and PlayList stays at 3.
            team.ReqDeLockLansquenent();
            Assert.True(RunUntil(() => Tip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.ROLE_OP_ERR_NO_IN_CFG), 200));
            Assert.Equal(3, account.PlayList.Count);

            team.mCurSelectMemberSlot.TeamIndex = 3;
            team.ReqDeLockLansquenent();
            // Row 3 asks for the one item LogIn added, so the item count drops to 0 and a fourth
            // slot appears on both sides.
            Assert.True(RunUntil(() => storage.playerWeaponTaken.Count == 4, 200));
            Assert.Equal(0, storage.GetItemCount(item));
            Assert.Equal(4, account.PlayList.Count);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
