/*
 * Drives the client's weapon-plan, part-composing, mercenary-lock, month sign-in extra-award,
 * friend-detail and vehicle code against the in-process server, checking both the client's
 * managers and the account the server keeps. Each test first signs a new guest role in through
 * LogIn, which stores that account for the test to read back. The test sets or changes the account
 * directly to arrange or verify state. Refusals are read in two ways: the pop-up tip text is
 * matched against the pop-message table, or the CSCODE_RES code is caught by Refusal. TearDown
 * closes any month panel, destroys the scene and puts the shared loading flag and game state back
 * to the front end.
 */
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Weapons, the month sign-in's extra awards, a role's detail and the vehicle of a guest's role:
    /// the weapon plans, a weapon composed from its parts, a mercenary's lock, an extra award
    /// claimed, another role's detail, and the vehicle the story gives with its refit and exp,
    /// through the client's own code, answered by the server stand-in from the accounts and the
    /// tables.
    /// </summary>
    public class WeaponsVehicleTests : JobTest
    {
        /// <summary>
        /// Root handed to Child for every object a test builds; TearDown destroys it.
        /// </summary>
        readonly GameObject scene = new GameObject("Scene");
        /// <summary>
        /// Set by LogIn; reading it shows what the server stored, independent of what the client
        /// shows.
        /// </summary>
        GuestAccount account;
        /// <summary>
        /// Set only by the extra-award test, so it stays null elsewhere and TearDown skips closing
        /// it.
        /// </summary>
        FUIMonthAwardPanel month;

        public WeaponsVehicleTests()
        {
            // xUnit builds a new instance for each test, so every test starts its own server.
            server.Start();
        }

        protected override void TearDown()
        {
            // The month panel answers the sign-in's messages until it is closed.
            if (month != null)
            {
                month.OnPanelClose();
            }
            UnityEngine.Object.Destroy(scene);
            // FGlobalMiscData is a shared instance, so these are reset for the next test whatever
            // a level start left them as.
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
        }

        /// <summary>A guest with a new role signs in; before, the test may add to what the account holds.</summary>
        void LogIn(System.Action<GuestAccount> before = null)
        {
            // The guest tap fills MSDK's login info; its openid is the key under which the server
            // keeps the account.
            TapGuestButton(scene);
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Smith");
            // Runs after the role exists but before Start is pressed, so whatever it adds is
            // already in the account when the login data is sent.
            if (before != null)
            {
                before(account);
            }
            // The catcher is made before PressStart so the success event cannot be missed.
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            // Also waits for weapon plan 1 to be unlocked, so a test starts only once the plan
            // list has reached FWeaponPlanMgr.
            Assert.True(RunUntil(() => loggedIn.count > 0 && FWeaponPlanMgr.Instance.CheckWeaponPlanIsUnLock(1), 300));
        }

        static bool SignInAgain()
        {
            // Dropping the connection and pressing Start again reloads the role from the server,
            // which lets a test prove that a change was stored there.
            FGameRoot.Instance.gcpConnection.CloseConnection();
            PlayerLoop.RunFrame();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            return RunUntil(() => loggedIn.count > 0, 300);
        }

        static string Tip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            // Null while no tip is shown, so comparing with Text(id) stays false until the
            // expected tip appears.
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        static string Text(int id)
        {
            return FTableMgr.Instance.GetPopMsgStr(id);
        }

        /// <summary>The code of the server's error answer (CSCODE_RES) to what the action sends.</summary>
        static int Refusal(System.Action send)
        {
            // Zero is the "no answer yet" value; if no error answer arrives within the wait, 0 is
            // returned.
            int code = 0;
            HandlePackage error = delegate(ushort msgID, ref CSMsgBody pkg) { code = pkg.stCSCodeRes.iCode; return false; };
            // Registered before sending so the answer cannot arrive unhandled, and removed
            // afterwards so later sends are not caught.
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CSCODE_RES, error);
            send();
            RunUntil(() => code != 0, 200);
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CSCODE_RES, error);
            return code;
        }

        [Fact]
        public void APlanUpdatedIsReadBackByTheNextQueryAndAWeaponNotOwnedOrAPlanLockedIsRefused()
        {
            LogIn();
            FWeaponPlanMgr plans = FWeaponPlanMgr.Instance;
            // A new role has only plan 1 unlocked; plan 2 is used below as the locked case.
            Assert.False(plans.CheckWeaponPlanIsUnLock(2));
            Assert.Equal(101, plans.GetMainWeaponGIdByPlanId(1));
            EventCatcher replaced = Catch(LobbyUIEventDefs.Lobby_Replace_WeaponPlan_Success);
            // The true flag selects the main hand, as the check on GetMainWeaponGIdByPlanId shows.
            plans.HandlePlanReplaceReq(1, true, 103);
            Assert.True(RunUntil(() => replaced.count == 1, 200));
            Assert.Equal(103, plans.GetMainWeaponGIdByPlanId(1));

            // 9999 is a weapon gid the role does not own.
            plans.HandlePlanReplaceReq(1, false, 9999);
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.WEAPON_ERR_INVALID_TARGET), 200));
            // Clearing the tip keeps the previous refusal's text from matching the next check.
            FPopMsgMgr.Instance.ClearAll();
            plans.HandlePlanReplaceReq(2, true, 102);
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.EQUIPSCHEME_INVALID_PARAMETERS), 200));

            // Clearing the client's data and querying again proves the main weapon 103 was kept by
            // the server, not just cached.
            plans.ClearAllData();
            plans.HandleGetWeaponPlanListReq();
            Assert.True(RunUntil(() => plans.CheckWeaponPlanIsUnLock(1), 200));
            Assert.Equal(103, plans.GetMainWeaponGIdByPlanId(1));
            Assert.Equal(102, plans.GetOffWeaponGIdByPlanId(1));
            // Still 1: neither refusal raised a success event.
            Assert.Equal(1, replaced.count);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void PartsComposeTheWeaponTheirRecordNamesAndTooFewAreRefused()
        {
            LogIn();
            StorageModule storage = StorageModule.Instance;
            tdrStruct.ResItemInfo part = storage.GetLocalItemDescByResID(12102);
            // Counts owned weapons whose resource id is the one the part composes into.
            System.Func<int> rifles = () => storage.GetOwnWeaponList().Count(gid => FWeaponUtil.Instance.GetWeaponDetail(gid).iResId == part.iComposeID);
            int held = rifles();
            // The role starts with exactly the parts needed, so one compose uses them all.
            Assert.Equal(part.iNeedCount, storage.GetItemCount(12102));

            // What the parts dialog's compose sends (FUIStorageDialogParts.POPMSG_CALLBACK_Compose);
            // its answer's event closes the dialog and shows the weapon of the part it names.
            EventCatcher composed = Catch(LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
            FNetMsgManager.Instance.SendMsgToServer(123, new CSComposeWeaponReq { iResId = 12102 });
            Assert.True(RunUntil(() => composed.count == 1 && rifles() == held + 1, 200));
            // The event's parameter is the part's resource id.
            Assert.Equal(12102, (int)composed.param1);
            Assert.Equal(0, storage.GetItemCount(12102));

            int few = storage.GetItemCount(12101);
            // Part 12101 is held below its needed count, which sets up the refusal.
            Assert.True(few < storage.GetLocalItemDescByResID(12101).iNeedCount);
            FNetMsgManager.Instance.SendMsgToServer(123, new CSComposeWeaponReq { iResId = 12101 });
            Assert.True(RunUntil(() => Tip() == Text((int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH), 200));
            // Read from the server's account: the refused compose took no parts.
            Assert.Equal(few, account.ItemCount(12101));
            Assert.Equal(1, composed.count);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AMercenaryLockedComesLockedAtTheNextSignInIsNotSoldAndUnlocksOnce()
        {
            LogIn();
            FBusinessMgr.Instance.HandleLockActor(202);
            // Waits on the server's record, since the lock is only sent by the client.
            Assert.True(RunUntil(() => account.Lansquenets.Find(l => l.iId == 202).chIsLock == 1, 200));
            Assert.True(SignInAgain());
            // After the new sign-in the lock comes from the login data; mercenary 201 stays
            // unlocked.
            Assert.Equal(1, FLansquenetManager.Instance.FindLansquenetData(202, 0).isLocked);
            Assert.Equal(0, FLansquenetManager.Instance.FindLansquenetData(201, 0).isLocked);

            // Its storage card: the lock mark and one lit star of quality 1.
            FUIStoragePlayerSlot card = Child(scene, "PlayerSlot").AddComponent<FUIStoragePlayerSlot>();
            card.lansquenetLock = Child(card.gameObject, "Lock");
            card.playerIcon = Child(card.gameObject, "Icon").AddComponent<UITexture>();
            card.playerQuality = Child(card.gameObject, "Quality").AddComponent<UISprite>();
            card.playerLvlIcons = Enumerable.Range(0, 5).Select(i => Child(card.gameObject, "Lvl" + i).AddComponent<UISprite>()).ToArray();
            card.LvlIconStartName = "Star";
            card.LvlIconStartDarkName = "StarDark";
            Assert.True(card.SetPlayerInfo(202));
            Assert.True(card.lansquenetLock.activeSelf);
            // Quality 1 lights one of the five icons: "Star" for the first, "StarDark" for the
            // other four.
            Assert.Equal(new[] { "Star", "StarDark", "StarDark", "StarDark", "StarDark" }, card.playerLvlIcons.Select(i => i.spriteName).ToArray());

            // Selling a locked mercenary is answered with ERR_SELL_INVALID_OPERATION and it stays
            // in storage.
            Assert.Equal((int)SellErrorReasonDef.ERR_SELL_INVALID_OPERATION, Refusal(() => FBusinessMgr.Instance.SoldItem(SellOpType.SELLOPTYPE_LANSQUENET, 202, 1)));
            Assert.NotNull(StorageModule.Instance.GetLansqueneInfo(202));

            FBusinessMgr.Instance.HandleUnLockActor(202, string.Empty);
            Assert.True(RunUntil(() => account.Lansquenets.Find(l => l.iId == 202).chIsLock == 0, 200));
            // A second unlock of the same mercenary is refused with WEAPON_ERR_HAVE_UNLOCK, and
            // the server's flag stays 0.
            Assert.Equal(protocolMacros.WEAPON_ERR_HAVE_UNLOCK, Refusal(() => FBusinessMgr.Instance.HandleUnLockActor(202, string.Empty)));
            Assert.Equal(0, account.Lansquenets.Find(l => l.iId == 202).chIsLock);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AnExtraAwardOfTheMonthSignInIsGivenOnceAndOneWhoseDaysAreNotSignedIsRefused()
        {
            LogIn();
            FLoginMgr login = FGameRoot.Instance.loginMgr;
            // The panel is placed under a root carrying the front-end HUD and UI loader
            // components.
            GameObject hud = Child(scene, "UI Root");
            hud.AddComponent<FFrontEndHUD>();
            hud.AddComponent<FFrontEndUILoader>();
            month = Child(hud, "MonthAwardPanel").AddComponent<FUIMonthAwardPanel>();
            // Lists are assigned because nothing in the test scene fills them.
            month.MonthAwardExlist = new System.Collections.Generic.List<FUIMonthAwardItem_EX>();
            GameObject box = Child(month.gameObject, "ExtraAward");
            FUIShowMonthAwardExPanel extra = month.ShowMonthAwardExPanel = box.AddComponent<FUIShowMonthAwardExPanel>();
            extra.ItemsList = new System.Collections.Generic.List<FUIItem>();
            extra.AddDayLabel = Child(box, "Days").AddComponent<UILabel>();
            extra.RePlaceScript = Child(box, "Items").AddComponent<FUIItemsCenterOnUI>();
            extra.GetAwadeBtn = Child(box, "Get").AddComponent<UIButton>();
            Assert.True(RunUntil(() => login.monthSignInfo != null && login.monthSignCfgInfo != null, 200));
            // Signs in for today first, so the signed-day count includes today.
            month.OnClickConfirm();
            Assert.True(RunUntil(() => login.IsMonthSignToday == 1, 200));
            Assert.Equal(2, login.monthSignCfgInfo.iExtraCount);
            MonthSignAwardExtraCfg first = login.monthSignCfgInfo.astMonthSignAwardExtraCfgs[0], later = login.monthSignCfgInfo.astMonthSignAwardExtraCfgs[1];
            // The first extra award needs no more days than are signed, and the later one needs
            // more, giving one claimable case and one refused case.
            Assert.True(first.iAddDay <= login.monthSignInfo.chNum && later.iAddDay > login.monthSignInfo.chNum);
            Assert.Equal(11001, (int)first.astItemInfo[0].dwResID);
            int items = StorageModule.Instance.GetItemCount(11001);

            // ShowPanel selects which award the Get button claims.
            extra.ShowPanel(first, true);
            extra.OnGetAwardBtnCilcked();
            // The server's answer lists the claimed award's id in monthSignInfo.IDList.
            Assert.True(RunUntil(() => login.monthSignInfo.iCount == 1 && login.monthSignInfo.IDList[0] == first.iID, 200));
            Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(11001) == items + first.astItemInfo[0].wNum, 200));

            extra.ShowPanel(first, true);
            extra.OnGetAwardBtnCilcked();
            // Claiming the same award again is refused as already received.
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.ROLE_OP_ERR_SIGINGED_RECEIVED), 200));
            FPopMsgMgr.Instance.ClearAll();
            extra.ShowPanel(later, true);
            extra.OnGetAwardBtnCilcked();
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_SIGING_DAY), 200));
            // Only the first award's items were given, once, and only its id is stored on the
            // account.
            Assert.Equal(items + first.astItemInfo[0].wNum, account.ItemCount(11001));
            Assert.Equal(new uint[] { (uint)first.iID }, account.MonthSignExtras.ToArray());
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ARolesDetailCarriesItsMainRoleAndHandsAndARoleNobodyPlaysIsRefused()
        {
            // Mira has her own openid, so she is a second role that nobody is signed in as.
            GuestAccount mira = server.GetAccount("weapons-vehicle-tests-mira");
            server.CreateRole(mira, "Mira");
            LogIn();
            FFriendSysManager friends = FFriendSysManager.Instance;
            // RoleGID + 777 is a role id no account has, which makes the request fail with
            // FRIEND_ERR_NOTEXIT.
            friends.ReqFriendOperation(string.Empty, mira.RoleGID + 777, (int)FriendOperation.EView);
            Assert.True(RunUntil(() => Tip() == Text((int)FriendErrCode.FRIEND_ERR_NOTEXIT), 200));
            // A refused view leaves nothing cached under that id.
            Assert.False(friends.AreaPlayerDetailList.ContainsKey(mira.RoleGID + 777));

            friends.ReqFriendOperation(string.Empty, mira.RoleGID, (int)FriendOperation.EView);
            Assert.True(RunUntil(() => friends.AreaPlayerDetailList.ContainsKey(mira.RoleGID), 200));
            FriendDetailRes detail = friends.AreaPlayerDetailList[mira.RoleGID];
            Assert.Equal(mira.MainRole.iResId, detail.stFriendRoleInfo.iResId);
            Assert.Equal(mira.MainRole.iLevel, detail.stFriendRoleInfo.iLevel);
            // The hands carry resource ids, a different number space from the weapon gids 101 and
            // 102 that the plan manager reports.
            Assert.Equal(10101, detail.stFriendRoleInfo.stMainHand.iResId);
            Assert.Equal(10102, detail.stFriendRoleInfo.stOffHand.iResId);
            Assert.Equal(1, detail.iLansquenetNum);
            Assert.Equal(201, detail.astFriendLansquenetInfo[0].iId);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        /// <summary>A level started and won as ProgressJobTests plays one.</summary>
        void Pass(int levelID)
        {
            EventCatcher started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success);
            // Set before the start request so that the request is for levelID.
            FGlobalMiscData.ProgressInfo.CurLevelID = levelID;
            FGameRoot.Instance.levelMgr.HandleGameStartReq();
            Assert.True(RunUntil(() => started.count > 0, 200));
            GameObject manager = Child(scene, "GameManager");
            manager.AddComponent<FGameManager>();
            // One frame lets the new FGameManager run before its Instance is used.
            PlayerLoop.RunFrame();
            // Its answer reaches the client before the level is left.
            bool won = false;
            // Only an end answer with iEno 0 counts as won.
            HandlePackage end = delegate(ushort msgID, ref CSMsgBody pkg) { won = pkg.stGameEndRsp.iEno == 0; return false; };
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GAME_END_RSP, end);
            // The true argument ends the level as won.
            FGameManager.Instance.GameEndReq_C2S(true);
            Assert.True(RunUntil(() => won, 200));
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GAME_END_RSP, end);
            // Leaves the level the way TearDown does, then runs a frame so the front end resumes.
            UnityEngine.Object.Destroy(manager);
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
            PlayerLoop.RunFrame();
        }

        [Fact]
        public void TheVehicleComesAfterItsLevelIsPassedAndIsRefittedAndFedForItsCostButNotBeyondTheGoldOrCardsHeld()
        {
            // The account records level 4001001 as passed before the role signs in.
            LogIn(a => a.LevelScores[4001001] = new LevelScore { iLevelId = 4001001, chPass = 1 });
            FVehicleManager vehicles = FVehicleManager.Instance;
            // A role has no vehicle until its unlock level is passed.
            Assert.Null(vehicles.GetVehicleData());
            Pass(FGlobalMiscData.Instance.vehicleUnlockLevel);
            // The vehicle given by the win reaches the client through the next login data.
            Assert.True(SignInAgain());
            FTempVehicleData vehicle = vehicles.GetVehicleData();
            Assert.Equal(1, vehicle.Level);
            Assert.Equal(10401, vehicle.ResId);
            // GetGoldCost(0) is the gold for refining from refine level 0, which matches the
            // refine level that is still 0 at this point.
            int gold = FGlobalPlayerData.Instance.Gold, points = FGlobalPlayerData.Instance.AttrPoint, cost = vehicle.GetGoldCost(0);
            Assert.True(points > 0 && cost > 0);

            // The refit screen's bullet-proof button (FVehicleRefinePanel.OnClickRefine).
            EventCatcher refitted = Catch(FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
            Assert.True(vehicles.ReqStrength(vehicle.Id, VehicleTypeMacros.VEHTYPE_BULLETPROOF));
            // True from ReqStrength only means the request was sent; the event and the gold drop
            // show that the server applied it.
            Assert.True(RunUntil(() => refitted.count == 1 && FGlobalPlayerData.Instance.Gold == gold - cost, 200));
            Assert.Equal(1, vehicles.GetVehicleData().RefineLevels[(int)VehicleTypeMacros.BULLET_PROOF]);
            // Each refit also spends one attribute point.
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.AttrPoint == points - 1, 200));

            // The level-up screen's cards: the two the level dropped, their exp and a tenth of it in gold.
            int cards = StorageModule.Instance.GetItemCount(11201), exp = cards * StorageModule.Instance.GetLocalItemDescByResID(11201).iExp;
            Assert.Equal(2, cards);
            vehicles.UpdateExpCard(11201);
            // Each call selects one more card, so the two held cards are both fed.
            vehicles.UpdateExpCard(11201);
            // Works out upTargetLevel from the selected cards' exp.
            vehicles.UpdateVehicleLevelUpInfo();
            int level = vehicles.upTargetLevel;
            Assert.True(level > 1);
            EventCatcher fed = Catch(FEventDefine.FE_VEHICLE_LEVEL_UP);
            gold = FGlobalPlayerData.Instance.Gold;
            Assert.True(vehicles.ReqAddExp());
            Assert.True(RunUntil(() => fed.count == 1, 200));
            Assert.Equal(level, vehicles.GetVehicleData().Level);
            // Exp afterwards equals the total exp fed.
            Assert.Equal(exp, vehicles.GetVehicleData().Exp);
            Assert.True(RunUntil(() => StorageModule.Instance.GetItemCount(11201) == 0 && FGlobalPlayerData.Instance.Gold == gold - exp / 10, 200));

            // A card no longer held, and a refit the account's gold does not cover: refused, nothing changes.
            vehicles.UpdateExpCard(11201);
            Assert.True(vehicles.ReqAddExp());
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.ROLE_OP_ERR_CONSUME_ITEM_LESS), 200));
            FPopMsgMgr.Instance.ClearAll();
            // Taken under the account's lock, so the change cannot interleave with other code that
            // locks the same account.
            lock (account)
            {
                account.Gold = 0;
            }
            Assert.True(vehicles.ReqStrength(vehicle.Id, VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH));
            Assert.True(RunUntil(() => Tip() == Text(protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD), 200));
            // The refused armour refit leaves its level at 0 and the server's vehicle exp
            // unchanged.
            Assert.Equal(0, vehicles.GetVehicleData().RefineLevels[(int)VehicleTypeMacros.ARMOUR_STRENG]);
            Assert.Equal(exp, account.Vehicles[0].iExp);
            // Only the first refit raised the success event.
            Assert.Equal(1, refitted.count);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
