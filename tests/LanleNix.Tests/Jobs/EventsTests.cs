/*
 * Tests for the client's festival, welfare, lock-code, nearby-player and invitation managers, run
 * against an in-process GameServer. Each test starts from a role signed in by the constructor.
 * SignInAs can be called again to switch the device to another guest: a new one, or a stored
 * openid. That lets one test drive two accounts and keep their GuestAccount objects in locals.
 * Each step calls a manager's request method and then polls frames with RunUntil until the
 * answer's effect appears. It then checks both the client's data and the server-side account.
 * Every test ends by asserting that no "[Exception]" was written to the output.
 */
using System;
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// A guest's new role, signed in as LoginTests does, playing the festival's battle and opening
    /// its chest, reading the welfare activities, setting its lock code, searching for nearby
    /// players and accepting an invitation, the server stand-in answering from the festival, loot,
    /// chest and invitation tables and the accounts it keeps.
    /// </summary>
    public class EventsTests : JobTest
    {
        /// <summary>
        /// PlayerPrefs key that SignInAs writes or deletes before tapping the guest button. The tap
        /// either reuses the stored guest id or, when none is stored, gets a new guest.
        /// </summary>
        const string GUEST_KEY = "GMSDKWrapper.guestOpenID";
        /// <summary>
        /// Level id put into CurLevelID before the festival start request.
        /// </summary>
        const int FESTIVAL_LEVEL = 40001001;
        const int BRONZE_KEY = 3164;
        readonly GameObject scene = new GameObject("Scene");
        /// <summary>
        /// Server-side account of whichever guest SignInAs signed in last. It is reassigned on
        /// every sign-in, so tests copy it into locals (first, second, inviter, invitee) before
        /// switching.
        /// </summary>
        GuestAccount me;

        public EventsTests()
        {
            // Kept through the front end's level load that each sign-in starts, so the login
            // screens made under it go with it at the end.
            UnityEngine.Object.DontDestroyOnLoad(scene);
            // Started before the first sign-in, because the guest button and the start press both
            // wait on the server's answers.
            server.Start();
            // Null means no stored guest, so this is a new account whose role is named "Lantern".
            SignInAs(null, "Lantern");
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
            // Clears the position set by the nearby-search test so that it does not carry into the
            // next test.
            Environment.SetEnvironmentVariable("UNITY_LOCATION", null);
            // A level entered here ends with its loading screen, a scene not built in these tests.
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
        }

        /// <summary>
        /// The login screen's guest button on this device (its stored guest, or none: a second
        /// phone's first start), a role named as the create-role panel asks, the channel panel's start.
        /// </summary>
        void SignInAs(string openID, string name)
        {
            // Drops the previous sign-in's connection and runs a frame, so a repeated call logs in
            // again rather than staying on the earlier session.
            FGameRoot.Instance.gcpConnection.CloseConnection();
            PlayerLoop.RunFrame();
            // The openid before the tap, used below to tell when a new login result has arrived.
            string before = MSDK.Instance.loginRetInfo == null ? null : MSDK.Instance.loginRetInfo.openid;
            if (openID == null)
            {
                // No stored guest, so the guest button behaves as on a device starting for the
                // first time.
                PlayerPrefs.DeleteKey(GUEST_KEY);
            }
            else
            {
                // Stores an earlier guest's openid so the tap signs in as that same account.
                PlayerPrefs.SetString(GUEST_KEY, openID);
            }
            TapGuestButton(Child(scene, "LoginScreen"));
            // The wait is skipped when the requested openID equals the one recorded before the
            // tap. Otherwise it polls up to 100 frames for loginRetInfo to carry a different
            // openid, so that me below is read from the new login and not the old one.
            Assert.True(openID == before || RunUntil(() => MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != before, 100));
            me = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            // A returning guest already has a role, which is why the re-sign-in calls pass a null
            // name.
            if (!me.HasRole)
            {
                server.CreateRole(me, name);
            }
            // Made before PressStart so the login event cannot be missed.
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            // Also waits for PlayerGid to equal this account's role, so player data from an
            // earlier sign-in is not mistaken for this one's.
            Assert.True(RunUntil(() => loggedIn.count > 0 && FGlobalPlayerData.Instance.PlayerGid == me.RoleGID, 300));
            PlayerLoop.RunFrame();
        }

        static string ShownTip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            // Null while the tip view is inactive, so a comparison against an expected message
            // only succeeds once the tip is shown.
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        static CSGameEndRsp GameEndAnswer()
        {
            // Both the normal and the festival end answer are read from the same cache slot:
            // rspData for a normal end, festivalRspData for a festival end. Each is null until the
            // slot is filled.
            FTempCacheGameEnd cache = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA) as FTempCacheGameEnd;
            return cache == null ? null : cache.rspData;
        }

        static CSFestivalEndChlgRsp FestivalEndAnswer()
        {
            FTempCacheGameEnd cache = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA) as FTempCacheGameEnd;
            return cache == null ? null : cache.festivalRspData;
        }

        /// <summary>The festival battle panel's level chosen and its start (FFestivalBattleNewPanel.SelectLevel, StartGame).</summary>
        static FFestivalDetailItem StartFestivalBattle()
        {
            FFestivalManager festival = FFestivalManager.Instance;
            // Waits for the festival list and then uses its first battle.
            Assert.True(RunUntil(() => festival.festivalItemList.Count > 0, 200));
            FFestivalDetailItem battle = festival.festivalItemList[0];
            festival.curFestivalDetailItem = battle;
            // Chapter and level are set in progress info, because HandleFestivalStartChlgReq takes
            // no level arguments.
            FGlobalMiscData.ProgressInfo.CurChapterID = battle.festivalIndexItem.iSectionId;
            FGlobalMiscData.ProgressInfo.CurLevelID = FESTIVAL_LEVEL;
            FGameRoot.Instance.levelMgr.HandleFestivalStartChlgReq();
            return battle;
        }

        [Fact]
        public void AFestivalBattleGivesItsChestAndKeyAtItsEndOnceAndTheChestOpensWithTheKey()
        {
            FFestivalManager festival = FFestivalManager.Instance;
            EventCatcher started = Catch(FEventDefine.ENTER_LEVEL_REQ_RESPONSED);
            FFestivalDetailItem battle = StartFestivalBattle();
            Assert.True(RunUntil(() => started.count > 0, 200));
            // One start counts one try.
            Assert.Equal(1, battle.festivalIndexItem.iCurrChlgTimes);
            Assert.Equal(me.BattleID, FGlobalMiscData.Instance.BattleId);

            // The level's end, won (what the cutscene's game end calls in a festival).
            Child(scene, "GameManager").AddComponent<FGameManager>();
            // A frame runs after adding the component and before FGameManager.Instance is used.
            PlayerLoop.RunFrame();
            FGameManager.Instance.FestivalGameEndReq_C2S(true);
            // Waits for the answer and for the key count to reach 1, so the items have been
            // applied on the client as well.
            Assert.True(RunUntil(() => FestivalEndAnswer() != null && festival.GetChestOrKeyNum(BRONZE_KEY) == 1, 200));
            CSFestivalEndChlgRsp end = FestivalEndAnswer();
            Assert.Equal(0, end.iEno);
            // The server subtracts the one try just spent; with a maximum of 5, for example, 4
            // remain.
            Assert.Equal(battle.festivalIndexItem.iChlgMaxTimes - 1, end.iCanChlgTimes);
            // Only the first chRewardCnt entries of astRewards are valid. They must be the bronze
            // chest and then the key, in that order.
            Assert.Equal(new[] { FFestivalManager.BRONZE_CHEST_RESID, BRONZE_KEY }, end.astRewards.Take(end.chRewardCnt).Select(r => r.iResId).ToArray());
            Assert.Equal(1, festival.GetChestOrKeyNum(FFestivalManager.BRONZE_CHEST_RESID));

            // The same end again gives nothing.
            FGameManager.Instance.FestivalGameEndReq_C2S(true);
            // A fresh answer object, different from end, shows the second request was answered.
            Assert.True(RunUntil(() => FestivalEndAnswer() != null && FestivalEndAnswer() != end, 200));
            // The second end is refused because the server no longer holds a matching battle
            // level, so the chest count stays at 1.
            Assert.Equal((int)PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR, FestivalEndAnswer().iEno);
            Assert.Equal(1, me.ItemCount(FFestivalManager.BRONZE_CHEST_RESID));
            // The result screen's leave: the front end again, the settlement's pause lifted.
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
            // The settlement's pause holds timeScale below 1 until the exit lifts it.
            Assert.True(RunUntil(() => Time.timeScale == 1f, 100));

            // The chest panel's open with the key held (FFestivalChestItem.OnBtnBuyClick).
            EventCatcher dropped = Catch(5081u);
            int gold = FGlobalPlayerData.Instance.Gold;
            // Opens one bronze chest with its key.
            festival.HandleFestivalChestOnReq(FFestivalManager.BRONZE_CHEST_RESID, BRONZE_KEY, 1);
            Assert.True(RunUntil(() => dropped.count > 0, 200));
            // The drop event's param1 carries the LotteryResult; its first goods node must be
            // gold.
            GoodsNode[] drops = ((LotteryResult)dropped.param1).stLotteryGoods.astNode;
            Assert.Equal(GameServer.GOLD_RESID, drops[0].iGoodsId);
            // Gold rises by exactly that node's iNum, for example 200 more if iNum is 200.
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Gold == gold + drops[0].iNum, 100));
            // The open uses up both the chest and the key, on the client and on the account.
            Assert.Equal(0, festival.GetChestOrKeyNum(FFestivalManager.BRONZE_CHEST_RESID));
            Assert.Equal(0, festival.GetChestOrKeyNum(BRONZE_KEY));
            Assert.Equal(0, me.ItemCount(BRONZE_KEY));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ABattleWithNoTryLeftTodayAndAChestNotHeldAreRefused()
        {
            // The role has played the battle's five tries today.
            lock (me)
            {
                // Changed under the account's lock, so the two writes are seen together by any
                // code that locks on the account.
                me.FestivalTriesToday(1);
                me.FestivalTries[1] = 5;
            }
            // A refused start only closes the wait panel; the level-entered event must never fire.
            EventCatcher refused = Catch(FEventDefine.CLOSE_WAIT_PANEL_EVENT), started = Catch(FEventDefine.ENTER_LEVEL_REQ_RESPONSED);
            StartFestivalBattle();
            Assert.True(RunUntil(() => refused.count > 0, 200));
            Assert.Equal(0, started.count);
            // A zero BattleLevelID shows the server recorded no battle for the refused start.
            Assert.Equal(0, me.BattleLevelID);

            // A silver chest opened for its diamonds with none held.
            int diamond = FGlobalPlayerData.Instance.Diamond;
            // Asks to open a silver chest paying diamonds while holding none.
            FFestivalManager.Instance.HandleFestivalChestOnReq(FFestivalManager.SILVER_CHEST_RESID, FFestivalManager.DIAMOND_RESID, 50);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)FestivalChestErrCode.FESTIVAL_ERR_CHEST_NOT_ENOUGH), 200));
            // The refused open leaves the account's diamonds as they were.
            Assert.Equal(diamond, me.Diamond);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheMonthsActivitiesAreOnTheWelfareMenuAndAStateGivesEachTierReachedOnce()
        {
            FIDIPActiveMgr activities = FGameRoot.Instance.idipActiveMgr;
            activities.HandleActityReq();
            Assert.True(RunUntil(() => activities.GetActivity(WFActivityType.WFACTIVITY_TYPE_LOGIN) != null, 200));
            // Of the menu entries that are neither local nor Midas and have a positive id, exactly
            // ids 2 and 1 are expected, in that order.
            Assert.Equal(new[] { 2, 1 }, FWelfareMgr.Instance.GetWelfareMenuList().Where(m => !m.isLocal && !m.isMidas && m.idipAct.id > 0).Select(m => m.idipAct.id).ToArray());

            // A row tapped asks its state: one login day reaches the first tier, whose gold is given.
            int gold = me.Gold;
            activities.ReqGetActityState(1);
            Assert.True(RunUntil(() => activities.GetIdipActivityState(1) != null, 200));
            FIDIPActiveState state = activities.GetIdipActivityState(1);
            // iMiscData counts the role's login days: 1 for a new role, which reaches the first
            // tier only.
            Assert.Equal(1, state.iMiscData);
            Assert.Equal(new[] { 1 }, state.activityUDOne.Select(u => u.iCon1).ToArray());
            Assert.True(activities.CheckAwardIsGetted(1, 1, 0));
            // The tier's 200 gold reaches the client a few frames after the state answer.
            Assert.True(RunUntil(() => FGlobalPlayerData.Instance.Gold == gold + 200, 100));

            // Asked again, the tier is not given again; no PVP match reaches none of the other's.
            activities.ReqGetActityState(1);
            // Activity 2 counts PVP matches; with none played, no tier is listed.
            activities.ReqGetActityState(2);
            Assert.True(RunUntil(() => activities.GetIdipActivityState(2) != null, 200));
            Assert.Empty(activities.GetIdipActivityState(2).activityUDOne);
            // The account's gold shows activity 1 was not paid a second time.
            Assert.Equal(gold + 200, me.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALockCodeIsChangedOnlyWithItsOldCodeAndItsCancelLastsAcrossASignIn()
        {
            FTreasureCodeManager codes = FTreasureCodeManager.Instance;
            EventCatcher changed = Catch(2785u);
            // Sets the first code; SettingCode means a code is in force.
            codes.HandleSetCodeReq("7391");
            Assert.True(RunUntil(() => codes.GetSecCodeState() == SecondCodeState.SettingCode, 200));

            // The wrong old code is refused and the stored code stays unchanged.
            codes.HandleChangeCodeReq("1234", "2580");
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.PASSWD_WRONG_PASSWD), 200));
            Assert.Equal("7391", me.LockCode);
            codes.HandleChangeCodeReq("7391", "2580");
            // Event 2785 fires once, for the accepted change only.
            Assert.True(RunUntil(() => changed.count == 1, 200));
            Assert.Equal("2580", me.LockCode);

            // The cancel's countdown is the account's: signed in again, it still runs.
            codes.HandleCancelCodeReq();
            Assert.True(RunUntil(() => codes.GetSecCodeState() == SecondCodeState.CancelingCode, 200));
            SignInAs(me.OpenID, null);
            Assert.Equal(SecondCodeState.CancelingCode, codes.GetSecCodeState());
            // The remaining cancel time must still be above LOCK_CODE_CANCEL_SECONDS minus 60,
            // which allows up to a minute for the sign-in.
            Assert.True(codes.GetPasswdCancelTime() > GuestAccount.LOCK_CODE_CANCEL_SECONDS - 60);

            codes.HandleStopCancelCodeReq();
            Assert.True(RunUntil(() => codes.GetSecCodeState() == SecondCodeState.SettingCode, 200));
            // With no cancel running, a second stop is refused.
            codes.HandleStopCancelCodeReq();
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.PASSWD_IS_NOT_CANCELING), 200));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        /// <summary>What the near friends panel's show does: the device's position, then the near search.</summary>
        static CSLbsRole SearchNear(ulong other)
        {
            FLbsManager lbs = FLbsManager.Instance;
            // GPS is stopped first so the new start reads the location now set in UNITY_LOCATION.
            lbs.StopGps();
            lbs.GetStartGPS(false, true);
            Assert.True(RunUntil(() => lbs.isGetNearRole, 200));
            return lbs.GetNearFriendRoleInfo(other);
        }

        [Fact]
        public void TwoRolesSearchesListEachOtherAtTheDistanceBetweenTheirPositions()
        {
            // Two phones a kilometre apart along a meridian (the engine's location setting).
            Environment.SetEnvironmentVariable("UNITY_LOCATION", "31.230400,121.473700");
            GuestAccount first = me;
            // The first role searches alone and finds no one.
            Assert.Null(SearchNear(0));
            Assert.Empty(FLbsManager.Instance.lbsNearRoleDic);

            // 0.008993 degrees of latitude north at about 111.2 km per degree is roughly 1000 m,
            // which is why 995 to 1005 is accepted below.
            Environment.SetEnvironmentVariable("UNITY_LOCATION", "31.239393,121.473700");
            SignInAs(null, "Wren");
            CSLbsRole found = SearchNear(first.RoleGID);
            Assert.Equal("Lantern", FTableMgr.BytesToString(ref found.szName));
            Assert.InRange(found.iDistance, 995, 1005);
            // A role's own search never lists itself.
            Assert.False(FLbsManager.Instance.lbsNearRoleDic.ContainsKey(me.RoleGID));

            GuestAccount second = me;
            Environment.SetEnvironmentVariable("UNITY_LOCATION", "31.230400,121.473700");
            SignInAs(first.OpenID, null);
            // Searching from the first role gives the same distance as from the second.
            Assert.Equal(found.iDistance, SearchNear(second.RoleGID).iDistance);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void TheDaysShakesAreCountedAndAFourthIsRefused()
        {
            FLbsManager lbs = FLbsManager.Instance;
            EventCatcher counted = Catch(FEventDefine.LBS_SHAKE_NOTIFY);
            lbs.HandleShakeDailyTimesReq();
            // Waits until the daily total equals LBS_SHAKE_USEDTIMES_NUM, with none used yet.
            Assert.True(RunUntil(() => counted.count > 0 && lbs.totalShakeTimes == protocolMacros.LBS_SHAKE_USEDTIMES_NUM, 200));
            Assert.Equal(0, lbs.usedShakeTimes);
            for (int i = 1; i <= 3; i++)
            {
                lbs.HandleShakeReq();
                // Copied into a local so the lambda reads this iteration's count.
                int shakes = i;
                Assert.True(RunUntil(() => lbs.usedShakeTimes == shakes && lbs.isGetShakeRole, 200));
            }
            // The request after three used shakes is refused with the daily-limit tip.
            lbs.HandleShakeReq();
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr((int)LbsErrCode.PLAYER_SHAKE_DAILY_TIMES_EXCEED), 200));
            // Counts the answers so far, so the refresh below is told apart from the earlier ones.
            int answers = counted.count;
            lbs.HandleShakeDailyTimesReq();
            Assert.True(RunUntil(() => counted.count > answers, 200));
            Assert.Equal(3, lbs.usedShakeTimes);
            // The refusal did not count as a shake on the account.
            Assert.Equal(3, me.ShakesToday);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void AnInvitationCodeIsAcceptedOnceAndItsTierGiftClaimedOnceWhileTheOwnCodeIsRefused()
        {
            FFriendSysManager friends = FFriendSysManager.Instance;
            // Kept before the second sign-in replaces me.
            GuestAccount inviter = me;
            SignInAs(null, "Wren");
            GuestAccount invitee = me;
            EventCatcher page = Catch(FEventDefine.JalvoLiaEvent_InvitationPageRefresh);

            // The code view's OK (FInvitePlayerView.SendCode): the role's own code, then the inviter's.
            friends.HandleAcceptPlayerInviteReq(invitee.RoleGID);
            // A role's own code is rejected as an invalid parameter, leaving InviterCode at 0.
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.GIFTINVITATION_INVALID_PARAMETER), 200));
            Assert.Equal(0UL, invitee.InviterCode);
            int diamond = FGlobalPlayerData.Instance.Diamond;
            friends.HandleAcceptPlayerInviteReq(inviter.RoleGID);
            // Accepted once the invitation info names the inviter, at which point the accept
            // award's first item has been added.
            Assert.True(RunUntil(() => friends.invitationInfo != null && friends.invitationInfo.ullInviterCode == inviter.RoleGID, 200));
            tdrStruct.ResPullNewerAcceptAwardCfg award = FTableMgr.Instance.pullNewerAcceptAwardCfg.GetRecord(0);
            Assert.Equal(diamond + award.astAwards[0].iNum, FGlobalPlayerData.Instance.Diamond);
            // A second accept is refused because the role is already invited.
            friends.HandleAcceptPlayerInviteReq(inviter.RoleGID);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.GIFTINVITATION_INVITED), 200));

            // The invitee passes the first tier's level.
            tdrStruct.ResPullNewerCfg tier = FTableMgr.Instance.pullNewerCfg.GetRecord(1);
            EventCatcher started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success);
            // Plays the level that unlocks tier record 1.
            FGlobalMiscData.ProgressInfo.CurLevelID = tier.iLockLevelId;
            FGameRoot.Instance.levelMgr.HandleGameStartReq();
            Assert.True(RunUntil(() => started.count > 0, 200));
            Child(scene, "GameManager").AddComponent<FGameManager>();
            PlayerLoop.RunFrame();
            FGameManager.Instance.GameEndReq_C2S(true);
            // HasPassed confirms the server recorded the pass for the invitee.
            Assert.True(RunUntil(() => GameEndAnswer() != null && invitee.HasPassed(tier.iLockLevelId), 200));

            // The inviter's page lists the invitee with the tier passed; its chest's award button claims it once.
            SignInAs(inviter.OpenID, null);
            // Invitation info is requested after signing back in as the inviter.
            friends.HandleInviteInfoReq();
            // Null until exactly one invitee is listed, so the checks wait for a full answer.
            Func<GiftInvitationInfo> row = () => friends.invitationInfo == null || friends.invitationInfo.iInviteeNum != 1 ? null : friends.invitationInfo.astGiftInvitationInfo[0];
            // Entry 1 of the invitee's receive info must show the tier as passed before its award
            // is claimed.
            Assert.True(RunUntil(() => row() != null && row().astReceiveInfo[1].chIsPass == 1, 200));
            Assert.Equal("Wren", FTableMgr.BytesToString(ref row().szName));
            int gold = FGlobalPlayerData.Instance.Gold;
            // The award button claims the tier, identified by its lock level and the invitee's
            // role.
            friends.HandleInvitePlayerAwardReq(tier.iLockLevelId, invitee.RoleGID);
            Assert.True(RunUntil(() => row() != null && row().astReceiveInfo[1].chIsReceive == 1, 200));
            Assert.Equal(gold + tier.astAwards[0].iNum, FGlobalPlayerData.Instance.Gold);
            // A second claim is refused as already received.
            friends.HandleInvitePlayerAwardReq(tier.iLockLevelId, invitee.RoleGID);
            Assert.True(RunUntil(() => ShownTip() == FTableMgr.Instance.GetPopMsgStr(protocolMacros.GIFTINVITATION_IS_RECEIVED), 200));
            // The account's gold confirms the tier's first award was paid only once.
            Assert.Equal(gold + tier.astAwards[0].iNum, inviter.Gold);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
