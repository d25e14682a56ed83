using System.Collections.Generic;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The PVP battle record and the KOF line-up after a guest's login: the record the rule panel's
    /// record tab asks for lists the matches the match-server stand-in finished, and the KOF
    /// prepare's line-up changes are answered by the server's line-up notice.
    /// </summary>
    public class PvpMoreJobTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly JalvoLiaMode mode;
        readonly GuestAccount account;
        /// <summary>
        /// Grows across matches in one test, so callers wait on it relative to a value they read
        /// first.
        /// </summary>
        int joins;

        public PvpMoreJobTests()
        {
            mode = FGlobalMiscData.Instance.gameMode;
            server.Start();
            // Must be in place before any join is sent, or the first join answer would go
            // uncounted.
            FMatchMsgManager.Instance.RegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            TapGuestButton(scene);
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Recorder");
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            // The wait also covers the armour scheme, since a single match is not asked for while
            // armour is off.
            Assert.True(RunUntil(() => loggedIn.count > 0 && ArmorDataSource.Instance.GetCurArmorScheme().Count > 0, 300));
        }

        protected override void TearDown()
        {
            FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            FGameRoot.Instance.matchGCPConnection.CloseConnection();
            UnityEngine.Object.Destroy(scene);
            // The game mode is restored because PlayAndForfeit switches it to PVP.
            FGlobalMiscData.Instance.gameMode = mode;
        }

        /// <summary>
        /// The match server's answers to a join.
        /// </summary>
        bool CountJoin(ushort msgID, ref CSMsgBody pkg)
        {
            if (pkg.stMatchRes.chOperation == (sbyte)MatchOpType.MATCH_OP_JOIN && pkg.stMatchRes.iEno == 0)
            {
                joins++;
            }
            return false;
        }

        /// <summary>
        /// The PVP entrance's 1v1 button, then the leave (a forfeit) once the match connection has
        /// joined; ends with the result.
        /// </summary>
        void PlayAndForfeit()
        {
            FPVPManger pvp = FPVPManger.Instance;
            // Snapshot of the count: after the first match joins is 1, so the second call waits
            // for joins > 1 instead of passing at once.
            int joined = joins;
            EventCatcher result = Catch(PvpEventDefs.PVP_RESULT_NOTIFY);
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            pvp.IsTeamPVP = false;
            pvp.roomType = RoomType.RoomType_1V1;
            pvp.matchSubType = PVPMatchSubType.MatchSubType_None;
            pvp.JoinPVPGameWrapper(0);
            Assert.True(RunUntil(() => joins > joined, 300));
            pvp.JoinManager.SendLeaveMatchReq();
            Assert.True(RunUntil(() => result.count > 0, 300));
            // The match connection is closed so the next call starts a fresh connection.
            pvp.JoinManager.DisconnectPVPServer();
            // The condition never holds, so this just lets 10 rounds of work run for the
            // disconnect to be handled; its result is ignored.
            RunUntil(() => false, 10);
        }

        [Fact]
        public void TwoFinishedMatchesAreListedInTheBattleRecord()
        {
            FPVPResultManger results = FPVPManger.Instance.ResultMgr;
            // What the rule panel's record tab asks; the panel redraws on LOAD_BATTLERED_SUC.
            EventCatcher record = Catch(FEventDefine.LOAD_BATTLERED_SUC);
            results.GetBattleRecord();
            Assert.True(RunUntil(() => record.count > 0, 200));
            Assert.Empty(results.pvpBattleRecordList);

            PlayAndForfeit();
            PlayAndForfeit();
            // Read after both matches; the range below accepts battle times from a minute before
            // this up to 5 seconds after.
            uint now = FGlobalPlayerData.Instance.NowServerTime;
            results.GetBattleRecord();
            Assert.True(RunUntil(() => record.count > 1, 200));
            List<PvpSingleBattleInfo> list = results.pvpBattleRecordList;
            Assert.Equal(2, list.Count);
            foreach (PvpSingleBattleInfo battle in list)
            {
                Assert.Equal((int)RoomType.RoomType_1V1, battle.chRoomType);
                Assert.Equal(0, battle.chReason);
                Assert.Equal(10101, battle.iWeaponId);
                Assert.InRange((uint)battle.iBattleTime, now - 60, now + 5);
                Assert.Equal(1, battle.iCountA);
                Assert.Equal(FGlobalPlayerData.Instance.PlayerGid, battle.astTeamA[0].ullRoleId);
            }
            // The server's own account also counts both forfeits as fought matches.
            Assert.Equal(2, account.Pvp.iPVPTotalFight);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ALineUpChangeWithAMercenaryTheRoleDoesNotOwnIsRefused()
        {
            FFightPrepareKOF kof = Child(scene, "FightPrepareKOF").AddComponent<FFightPrepareKOF>();
            FPVPManger pvp = FPVPManger.Instance;
            EventCatcher lineUp = Catch(GameLogicEventDefs.Event_KOF_Cfg_Update);
            // A kit mercenary to the first place, as its grid slot's tap sends it.
            kof.HandleKOFChangeReq(0, 201, 0);
            Assert.True(RunUntil(() => lineUp.count > 0, 200));
            Assert.Equal(201, pvp.tokenSoldier[0].iLansID);
            // Three line-up places in all, so slot 1 below is within range.
            Assert.Equal(3, StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT);

            // Mercenary 999 is not the role's, so the server refuses it, yet the line-up notice
            // still comes and slot 1 stays empty while slot 0 keeps 201.
            kof.HandleKOFChangeReq(1, 999, 0);
            Assert.True(RunUntil(() => lineUp.count > 1, 200));
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            Assert.True(tips.gameObject.activeSelf);
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr(protocolMacros.ROLE_OP_ERR_LANS_INVALID), tips.labTips.text);
            Assert.Equal(0, pvp.tokenSoldier[1].iLansID);
            Assert.Equal(201, pvp.tokenSoldier[0].iLansID);
            Assert.Equal(0, account.Kof.astLansOptKOFList[1].iLansID);
        }
    }
}
