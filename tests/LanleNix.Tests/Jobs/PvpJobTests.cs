using System;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The PVP and team PVE jobs after a guest's login: the game's managers ask the server stand-in
    /// for a match, which hands out its match server's url; the match connection connects there and
    /// plays the match's start and end.
    /// </summary>
    public class PvpJobTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly JalvoLiaMode mode;
        readonly GuestAccount account;
        int joins;

        public PvpJobTests()
        {
            mode = FGlobalMiscData.Instance.gameMode;
            server.Start();
            FMatchMsgManager.Instance.RegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            // The login screen's guest button; a new guest has no role: it names one first, as the
            // create-role panel asks it to.
            TapGuestButton(scene);
            account = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(account, "Ranger");
        }

        protected override void TearDown()
        {
            FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_packet_id.ID_CS_MATCH_RES, CountJoin);
            FGameRoot.Instance.matchGCPConnection.CloseConnection();
            UnityEngine.Object.Destroy(scene);
            // The matches' modes end with the test, as leaving the PVP and team screens ends them.
            FGlobalMiscData.Instance.gameMode = mode;
            FTeamPVEMgr.Instance.ResetData();
            // A match started here ends with its loading screen, a scene not built in these tests,
            // and a reconnect with it.
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
            FMultiPVEConnectMgr.Instance.isPveTeamReconnectting = false;
            FMultiPVEConnectMgr.Instance.handlePopUIEnd = false;
        }

        /// <summary>
        /// The match server's answers to a join, which the client sends once its handshake is
        /// answered.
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
        /// The channel panel's start button, up to the login's answer and the armour it brings.
        /// </summary>
        static void Login()
        {
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && ArmorDataSource.Instance.GetCurArmorScheme().Count > 0, 300));
        }

        /// <summary>
        /// What the PVP entrance's 1v1 button does once the entrance state has made the game mode PVP.
        /// </summary>
        static void TapSingleMatch1V1()
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            FPVPManger.Instance.IsTeamPVP = false;
            FPVPManger.Instance.roomType = RoomType.RoomType_1V1;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
            FPVPManger.Instance.JoinPVPGameWrapper(0);
        }

        [Fact]
        public void ASingleMatchConnectsToTheMatchServerHandedOutAndAForfeitIsShownAsALoss()
        {
            // A role that won a match before: the login brings its record.
            account.Pvp.iPVPTotalFight = account.Pvp.iPVPTotalWin = 1;
            account.Pvp.iEloValue = MatchSession.WIN_ELO;
            account.Pvp.iMilitaryRankExp = account.MatchRankExp(true);
            Login();
            Assert.Equal(account.MatchRankExp(true), FPVPManger.Instance.ResultMgr.BaseData.iMilitaryRankExp);
            Assert.True(ArmorDataSource.Instance.CheckAllEquiped());
            EventCatcher begun = Catch(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN);
            EventCatcher connected = Catch(FEventDefine.OnPVPNetConnected);
            FMatchGCPConnection match = FGameRoot.Instance.matchGCPConnection;
            TapSingleMatch1V1();
            Assert.True(RunUntil(() => joins > 0, 300));
            Assert.Equal(1, begun.count);
            Assert.Equal(NetState.Connected, match.GetNetState());
            Assert.StartsWith("tcp://127.0.0.1:", match.GetServerUrls());
            Assert.NotEqual(new Uri(GMSDK.Instance.cdnConfig.serverInfo.serverURL).Port, new Uri(match.GetServerUrls()).Port);
            Assert.True(connected.count > 0);
            Assert.Equal(EMatchPlayerState.MATCH_PLAYER_STATE_JOINGAME, FPVPManger.Instance.PlayerState);

            EventCatcher result = Catch(PvpEventDefs.PVP_RESULT_NOTIFY);
            ushort me = FPVPManger.Instance.CharactorId;
            FPVPManger.Instance.JoinManager.SendLeaveMatchReq();
            Assert.True(RunUntil(() => result.count > 0, 300));
            Assert.NotNull(FPVPManger.Instance.ResultMgr.FindPvpValueData(me));
            PvpBaseData shown = FPVPManger.Instance.ResultMgr.BaseData;
            Assert.Equal(1, shown.iPVPTotalWin);
            Assert.Equal(0, shown.iEloValue);
            Assert.Equal(account.MatchRankExp(true) + account.MatchRankExp(false), shown.iMilitaryRankExp);
            Assert.Equal(2, account.Pvp.iPVPTotalFight);
            Assert.Equal(shown.iMilitaryRankExp, account.Pvp.iMilitaryRankExp);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ATeamPVETeamIsCreatedForItsLevelAndItsStartOpensTheMatchConnection()
        {
            Login();
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
            FTeamPVEMgr team = FTeamPVEMgr.Instance;
            EventCatcher members = Catch(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE);
            team.NetDataMgr.SendCreatePVETeam(60001001, 1, RoomType.ROOM_MULTIPVE, PVPMatchSubType.EMPS_MULTIPVE);
            Assert.True(RunUntil(() => members.count > 0, 300));
            Assert.Equal(60001001, team.teamInfo.iMapID);
            Assert.True(team.IsPVEMode());
            Assert.Equal(FGlobalPlayerData.Instance.PlayerGid, team.GetMySelfTeamMember().ullRoleID);
            Assert.Equal(FGlobalPlayerData.Instance.PlayerName, FTableMgr.BytesToString(ref team.GetMySelfTeamMember().szPlayerName));
            Assert.True(team.nowleaveTime > 0);

            EventCatcher begun = Catch(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN);
            team.NetDataMgr.SendStartMatch(true);
            // Up to the match connection's start: once connected, the team's join starts the match,
            // which leaves for its map.
            FMatchGCPConnection match = FGameRoot.Instance.matchGCPConnection;
            Assert.True(RunUntil(() => begun.count > 0 && match.GetNetState() != NetState.Disconnected, 300));
            Assert.Equal(1, begun.count);
            Assert.Equal(RoomType.RoomType_TeamPVE, FPVPManger.Instance.roomType);
            Assert.StartsWith("tcp://127.0.0.1:", match.GetServerUrls());
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void ARoleSigningInAgainWhileItsTeamPVEMatchRunsIsAskedBackAndGetsItsPlaceAgain()
        {
            Login();
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
            FTeamPVEMgr team = FTeamPVEMgr.Instance;
            EventCatcher members = Catch(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE);
            team.NetDataMgr.SendCreatePVETeam(60001002, 1, RoomType.ROOM_MULTIPVE, PVPMatchSubType.EMPS_MULTIPVE);
            Assert.True(RunUntil(() => members.count > 0, 300));
            team.NetDataMgr.SendStartMatch(true);
            // The team of one joins its match, which starts.
            Assert.True(RunUntil(() => joins > 0, 300));
            ushort me = FPVPManger.Instance.CharactorId;

            // The game connection is lost; the top bar's reconnect button signs in again once the
            // main page has let the reconnect prompt up.
            FMultiPVEConnectMgr reconnect = FMultiPVEConnectMgr.Instance;
            reconnect.handlePopUIEnd = true;
            FGameRoot.Instance.gcpConnection.CloseConnection();
            FNetMsgManager.Instance.BeginReconnect(false);
            FPopMsgBox box = FPopMsgMgr.Instance.popMsgBox;
            Assert.True(RunUntil(() => reconnect.isPveTeamReconnectting && box.gameObject.activeSelf, 300));
            Assert.Equal(FTableMgr.Instance.GetPopMsgStr(FMultiPVEConnectMgr.MULTI_PVE_RECONNECT_TIPS_ID), box.labContent.text);

            // Its OK: back on the match server, which gives the team's level and the player's own
            // character.
            box.btnConfirm.SendMessage("OnClick");
            Assert.True(RunUntil(() => reconnect.reconnectMapID != 0, 300));
            Assert.Equal(60001002, reconnect.reconnectMapID);
            Assert.Equal(me, FPVPManger.Instance.CharactorId);
            Assert.Equal(1, team.curHardType);
            Assert.DoesNotContain("[Exception]", output.ToString());
        }

        [Fact]
        public void WithArmourOffASingleMatchIsNotAskedForUntilTheArmourIsPutOnAgain()
        {
            Login();
            ArmorDataSource armour = ArmorDataSource.Instance;
            armour.UpdateCurEquipScheme(tdrStruct.ARMOR_SYSTEM_TYPE.ARMOR_SYSTEM_TYPE_TOU_KUI, 0);
            Assert.False(armour.CheckAllEquiped());
            Assert.Equal(0, armour.GetCurAromorSchemeToSrv().ArmerSet[0]);
            EventCatcher begun = Catch(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN);
            TapSingleMatch1V1();
            Assert.False(RunUntil(() => begun.count > 0, 50));

            armour.OneKeyEquipDefault();
            Assert.True(armour.CheckAllEquiped());
            TapSingleMatch1V1();
            Assert.True(RunUntil(() => begun.count > 0, 300));
        }
    }
}
