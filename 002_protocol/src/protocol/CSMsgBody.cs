/*
 * Maps message numbers to per-message records and passes construction and serialization to the
 * record it picks. select takes a number from 1 to 854 and subtracts one to reach a switch case.
 * On the first call for a number it creates the record in that number's field, and it returns that
 * field. construct, pack and unpack each call select first and then call the same-named method on
 * the returned record. The byte-array pack and unpack overloads wrap the caller's array in a
 * TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads, which check cutVer against
 * BASEVERSION and CURRVERSION before selecting. Records live in instance fields, so one CSMsgBody
 * keeps state across calls, and a number with no case turns every operation into a no-op that
 * still reports TDR_NO_ERROR.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
	/// <summary>
	/// Message body of the protocol. Each message number from 1 to 854 maps to one field, and that
	/// field holds the record for the number. A record is created on first use and then kept. Later
	/// calls for the same number get the same instance back, so each unpack overwrites it in place,
	/// and a caller holding a reference sees the new contents.
	/// </summary>
	public class CSMsgBody
	{
		/// <summary>
		/// Lowest cutVer that pack and unpack accept. The comparison is made after the
		/// zero-and-overflow replacement, so a cutVer that was replaced by CURRVERSION passes as
		/// long as BASEVERSION does not exceed CURRVERSION. If the check fails, the methods return
		/// TDR_ERR_CUTVER_TOO_SMALL before select runs, so no record is created or touched.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Upper bound for cutVer. The buffer overloads of pack and unpack replace a cutVer of 0,
		/// or any cutVer above this value, with it. Passing 0 therefore means the same as passing
		/// 687, and passing 700 also becomes 687, while 500 is kept as 500 and handed to the record
		/// unchanged.
		/// </summary>
		public static readonly uint CURRVERSION = 687;
		/// <summary>
		/// Each VERSION_ constant's name is "VERSION_" followed by a record field's exact name,
		/// including its spelling, so a search for the field name finds its constant. All values
		/// lie between 8 and 678, inside the 1 to 687 window that pack and unpack allow for cutVer.
		/// Being static readonly, they are fixed once the type is initialised and are shared by
		/// every CSMsgBody.
		/// </summary>
		public static readonly uint VERSION_stGetRoleDataReq = 8;
		public static readonly uint VERSION_stGetRoleDataRes = 8;
		public static readonly uint VERSION_stGetPunishRuleReq = 67;
		public static readonly uint VERSION_stGetPunishRuleRes = 67;
		public static readonly uint VERSION_stPingAddrReq = 191;
		public static readonly uint VERSION_stPingAddrRes = 191;
		public static readonly uint VERSION_stPvpDataReq = 65;
		public static readonly uint VERSION_stPvpDataRes = 65;
		public static readonly uint VERSION_stAntiCheatPunishNotify = 82;
		public static readonly uint VERSION_stGuestTransferOutReq = 165;
		public static readonly uint VERSION_stGuestTransferOutRsp = 165;
		public static readonly uint VERSION_stWeaponCannotReloadReport = 199;
		public static readonly uint VERSION_stUseItemReq = 133;
		public static readonly uint VERSION_stUseItemRsp = 133;
		public static readonly uint VERSION_stAwardNotify = 133;
		public static readonly uint VERSION_stQueryGuildRankDetailReq = 513;
		public static readonly uint VERSION_stQueryGuildRankDetailRsp = 513;
		public static readonly uint VERSION_stPVPNetConditionReport = 132;
		/// <summary>
		/// The chat request and response constants from here on share the value 149.
		/// VERSION_stChatRemoveUsrChatMsgNotify below has its own value and does not follow that
		/// pattern.
		/// </summary>
		public static readonly uint VERSION_stChatPrivateReq = 149;
		public static readonly uint VERSION_stChatPrivateRes = 149;
		public static readonly uint VERSION_stChatZoneReq = 149;
		public static readonly uint VERSION_stChatZoneRes = 149;
		public static readonly uint VERSION_stChatSelectReq = 149;
		public static readonly uint VERSION_stChatSelectRes = 149;
		public static readonly uint VERSION_stChatMsgNotify = 149;
		public static readonly uint VERSION_stChatRemoveUsrChatMsgNotify = 384;
		public static readonly uint VERSION_stRoomReq = 153;
		public static readonly uint VERSION_stRoomRsp = 153;
		public static readonly uint VERSION_stRoomNotify = 153;
		public static readonly uint VERSION_stChatGuildReq = 149;
		public static readonly uint VERSION_stChatGuildRes = 149;
		public static readonly uint VERSION_stChatSwitchReq = 149;
		public static readonly uint VERSION_stChatSwitchRes = 149;
		public static readonly uint VERSION_stTeamReq = 164;
		public static readonly uint VERSION_stTeamRsp = 164;
		public static readonly uint VERSION_stTeamNotify = 164;
		public static readonly uint VERSION_stMttGameReq = 249;
		public static readonly uint VERSION_stMttGameRsp = 249;
		public static readonly uint VERSION_stMttGameNotify = 249;
		public static readonly uint VERSION_stPvpSvrHandShakeReq = 353;
		public static readonly uint VERSION_stPvpSvrHandShakeRsp = 353;
		public static readonly uint VERSION_stInGameReconnectReq = 353;
		public static readonly uint VERSION_stInGameReconnectRsp = 353;
		public static readonly uint VERSION_stReconnectReq = 210;
		public static readonly uint VERSION_stReconnectRsp = 210;
		public static readonly uint VERSION_stReconnectNotify = 210;
		public static readonly uint VERSION_stMultiPveSubLevelSettleNotify = 214;
		public static readonly uint VERSION_stMultiPveEndSettleNotify = 214;
		public static readonly uint VERSION_stJumpReq = 241;
		public static readonly uint VERSION_stJumpNotify = 241;
		public static readonly uint VERSION_stSimpleFreeMoveReq = 247;
		public static readonly uint VERSION_stSimpleFreeMoveNotify = 247;
		public static readonly uint VERSION_stSkipChlgRsp = 168;
		public static readonly uint VERSION_stReportReq = 257;
		public static readonly uint VERSION_stReportRes = 257;
		public static readonly uint VERSION_stCrusadeReq = 261;
		public static readonly uint VERSION_stCrusadeRes = 261;
		public static readonly uint VERSION_stUpdateQQPlatVIP = 262;
		public static readonly uint VERSION_stGetPlatActivityReq = 277;
		public static readonly uint VERSION_stGetPlatActivityRsp = 277;
		public static readonly uint VERSION_stReportAntiCheatDataReq = 282;
		public static readonly uint VERSION_stNotifyReportAntiCheatData = 282;
		public static readonly uint VERSION_stWxSwiftReq = 298;
		/// <summary>
		/// This name, VERSION_stWxSwfitRsp, matches the field stWxSwfitRsp letter for letter. The
		/// request constant uses the other spelling, "Swift", just as its field does.
		/// </summary>
		public static readonly uint VERSION_stWxSwfitRsp = 298;
		public static readonly uint VERSION_stEquipSchemeReq = 356;
		public static readonly uint VERSION_stEquipSchemeRsp = 356;
		public static readonly uint VERSION_stGiftInvitationReq = 360;
		public static readonly uint VERSION_stGiftInvitationRsp = 360;
		public static readonly uint VERSION_stLbsDailyTimesReq = 361;
		public static readonly uint VERSION_stLbsDailyTimesRes = 361;
		public static readonly uint VERSION_stGlobalFuncSwitchReq = 382;
		public static readonly uint VERSION_stGlobalFuncSwitchRes = 382;
		public static readonly uint VERSION_stGiftInvitationNotify = 398;
		public static readonly uint VERSION_stGlobalCfgReq = 401;
		public static readonly uint VERSION_stGlobalCfgRsp = 401;
		public static readonly uint VERSION_stArmerSchemeReq = 433;
		public static readonly uint VERSION_stArmerSchemeRsp = 433;
		public static readonly uint VERSION_stBatchSellReq = 441;
		public static readonly uint VERSION_stBatchSellRsp = 441;
		public static readonly uint VERSION_stBatchWeaponDecomposeReq = 441;
		public static readonly uint VERSION_stBatchWeaponDecomposeRsp = 441;
		public static readonly uint VERSION_stListReplayFileReq = 445;
		public static readonly uint VERSION_stListReplayFileRsp = 445;
		public static readonly uint VERSION_stGetReplayDetailReq = 445;
		public static readonly uint VERSION_stGetReplayDetailRsp = 445;
		public static readonly uint VERSION_stRoleChageNotify = 446;
		public static readonly uint VERSION_stEquipSchemeNotify = 447;
		public static readonly uint VERSION_stQueryLevelIdForbiddenReq = 465;
		public static readonly uint VERSION_stQueryLevelIdForbiddenRsp = 465;
		public static readonly uint VERSION_stInGameOnlookChangeTargetReq = 472;
		public static readonly uint VERSION_stInGameOnlookChangeTargetRsp = 472;
		public static readonly uint VERSION_stInGameOnlookChangeTargetNotify = 472;
		public static readonly uint VERSION_stInGameOnlookChangeTargetReport = 472;
		public static readonly uint VERSION_stInGamesOnlookBatchTransitReport = 472;
		public static readonly uint VERSION_stInGameOnlookBatchTransitNotify = 472;
		public static readonly uint VERSION_stInGameOnlookStopBatchTransitNotify = 472;
		public static readonly uint VERSION_stInGameOnlookLeaveGameNotify = 472;
		public static readonly uint VERSION_stInGameOnlookFinishLoadMapReport = 472;
		public static readonly uint VERSION_stInGameOnlookFinishLoadMapNotify = 472;
		public static readonly uint VERSION_stInGameOnlookHeartBeatNotify = 486;
		public static readonly uint VERSION_stRoleSetOBFlagReq = 486;
		public static readonly uint VERSION_stRoleSetOBFlagRsp = 486;
		public static readonly uint VERSION_stWeaponSkinBindReq = 497;
		public static readonly uint VERSION_stWeaponSkinBindRsp = 497;
		public static readonly uint VERSION_stWeaponSkinStateNotify = 497;
		public static readonly uint VERSION_stBatchGetImageUrlReq = 512;
		public static readonly uint VERSION_stBatchGetImageUrlNotify = 512;
		public static readonly uint VERSION_stOtherComposeDailyLimitReq = 519;
		public static readonly uint VERSION_stOtherComposeDailyLimitRsp = 519;
		public static readonly uint VERSION_stPVPModeReq = 540;
		public static readonly uint VERSION_stPVPModeRsp = 540;
		public static readonly uint VERSION_stPVPModeNtf = 540;
		public static readonly uint VERSION_stMatExchangeTableReq = 545;
		public static readonly uint VERSION_stMatExchangeTableRsp = 545;
		/// <summary>
		/// The SavePlayer constants below all share the value 592. VERSION_stSavePlayerGetAwradRsp
		/// keeps the field's spelling, stSavePlayerGetAwradRsp.
		/// </summary>
		public static readonly uint VERSION_stSavePlayerSetInviteTimeReq = 592;
		public static readonly uint VERSION_stSavePlayerSetInviteTimeRsp = 592;
		public static readonly uint VERSION_stSavePlayerGetPlayerListReq = 592;
		public static readonly uint VERSION_stSavePlayerGetPlayerListRsp = 592;
		public static readonly uint VERSION_stSavePlayerGetSavedDataReq = 592;
		public static readonly uint VERSION_stSavePlayerGetSavedDataRsp = 592;
		public static readonly uint VERSION_stSavePlayerGetAwardReq = 592;
		public static readonly uint VERSION_stSavePlayerGetAwradRsp = 592;
		public static readonly uint VERSION_stSavePlayerGetDailyAwardReq = 592;
		public static readonly uint VERSION_stSavePlayerGetDailyAwardRsp = 592;
		public static readonly uint VERSION_stRandTaskGetAwardReq = 593;
		public static readonly uint VERSION_stRandTaskGetAwardRes = 593;
		public static readonly uint VERSION_stRandTaskOneNotify = 593;
		public static readonly uint VERSION_stTitleGetListReq = 607;
		public static readonly uint VERSION_stTitleGetListRsp = 607;
		public static readonly uint VERSION_stTitleEquipReq = 607;
		public static readonly uint VERSION_stTitleEquipRsp = 607;
		public static readonly uint VERSION_stTitleNotify = 607;
		public static readonly uint VERSION_stLansOptSchemeChangeReq = 615;
		public static readonly uint VERSION_stLansOptSchemeChangeNtf = 615;
		public static readonly uint VERSION_stPVPLansOptKOFChgReq = 619;
		public static readonly uint VERSION_stPVPLansOptKOFChgNtf = 619;
		public static readonly uint VERSION_stAlarmGetInfoReq = 644;
		public static readonly uint VERSION_stAlarmGetInfoRsp = 644;
		public static readonly uint VERSION_stAlarmAcceptReq = 644;
		public static readonly uint VERSION_stAlarmAcceptRsp = 644;
		public static readonly uint VERSION_stSetPasswdReq = 649;
		public static readonly uint VERSION_stSetPasswdRsp = 649;
		public static readonly uint VERSION_stModifyPasswdReq = 649;
		public static readonly uint VERSION_stModifyPasswdRsp = 649;
		public static readonly uint VERSION_stCancelPasswdReq = 649;
		public static readonly uint VERSION_stCancelPasswdRsp = 649;
		public static readonly uint VERSION_stStopCancelPasswdReq = 649;
		public static readonly uint VERSION_stStopCancelPasswdRsp = 649;
		public static readonly uint VERSION_stNewyearActivityReq = 655;
		public static readonly uint VERSION_stNewyearActivityRsp = 655;
		public static readonly uint VERSION_stNewyearActivityRewardRsp = 656;
		public static readonly uint VERSION_stTitleSetShowFlagReq = 674;
		public static readonly uint VERSION_stTitleSetShowFlagRsp = 674;
		public static readonly uint VERSION_stAlarmResultNotify = 678;
		/// <summary>
		/// Every record field from here down starts as null. select fills a field the first time
		/// its number is requested. Because the fields are public, a caller may also assign one,
		/// and select then returns that object rather than making a new one. Setting a field back
		/// to null makes the next select for that number create a fresh default record.
		/// </summary>
		public CSLoginReq stLoginReq;
		public CSLoginRes stLoginRes;
		/// <summary>
		/// Numbers 4 and 5 both use the type CSAttrList but keep separate fields. Unpacking a
		/// response into stCSAttrListRes therefore leaves the request held in stCSAttrListReq
		/// intact.
		/// </summary>
		public CSAttrList stCSAttrListReq;
		public CSAttrList stCSAttrListRes;
		public CSGMC stGMReq;
		public CSGMS stGMRes;
		/// <summary>
		/// Filled for number 8.
		/// </summary>
		public CSCodeRes stCSCodeRes;
		/// <summary>
		/// Numbers 9 and 10 land in this pair.
		/// </summary>
		public CSGetProtoVerReq stGetProtoVersionReq;
		public CSGetProtoVerRes stGetProtoVersionRes;
		public CSFriendReq stFriendReq;
		public CSFriendRes stFriendRes;
		public CSBuyReq stBuyReq;
		public CSBuyRes stBuyRes;
		public CSAchievementReq stAchievementReq;
		public CSAchievementRes stAchievementRes;
		/// <summary>
		/// Numbers 17 and 18 use TaskReq and TaskRes, and numbers 19 and 20 use MailReq and
		/// MailRes. None of these four type names carries the CS prefix, but select handles them
		/// the same way as the others.
		/// </summary>
		public TaskReq stTaskReq;
		public TaskRes stTaskRes;
		public MailReq stMailReq;
		public MailRes stMailRes;
		/// <summary>
		/// Number 21 stores a CSClientData in stClientDataReq, and number 22 stores a
		/// CSClientDataRes in stClientDataRes.
		/// </summary>
		public CSClientData stClientDataReq;
		public CSClientDataRes stClientDataRes;
		public CSHeartBeatReq stHeartBeatReq;
		public CSHeartBeatRes stHeartBeatRes;
		public CSGuideReq stGuideReq;
		public CSGuideRes stGuideRes;
		public CSQQVipRes stQQVipRes;
		public CSSysMsgS stSysMsgRes;
		public CSPlayerRankTopReq stPlayerRankTopReq;
		public CSPlayerRankTopRes stPlayerRankTopRes;
		/// <summary>
		/// Number 31 creates a SelfProfileNotify here.
		/// </summary>
		public SelfProfileNotify stSelfProfileNotify;
		public CSPayRelatedReq stPayRelatedReq;
		public CSPayRelatedRes stPayRelatedRes;
		public CSGetLoginAwardReq stGetLoginAwardReq;
		public CSTransAntiData stTransAntiData;
		public CSActivityReq stActivityReq;
		public CSActivityRes stActivityRes;
		public CSSvrCurTimeNotify stCSSvrCurTimeNotify;
		public CSGameEndReq stGameEndReq;
		public CSGameEndRsp stGameEndRsp;
		public CSGameStartReq stGameStartReq;
		public CSGameStartRsp stGameStartRsp;
		public CSGameEndRandReq stGameEndRandReq;
		public CSGameEndRandRsp stGameEndRandRsp;
		public CSGameConsumeReq stGameConsumeReq;
		public CSGameConsumeRes stGameConsumeRes;
		/// <summary>
		/// Numbers 48 and 49 use the fields stGameForbidResReq and stGameForbidResRsp, holding
		/// CSGameForbidReq and CSGameForbidRes respectively.
		/// </summary>
		public CSGameForbidReq stGameForbidResReq;
		public CSGameForbidRes stGameForbidResRsp;
		public CSCreateRoleReq stCreateRoleReq;
		public CSCreateRoleRes stCreateRoleRes;
		public CSGetRoleDataReq stGetRoleDataReq;
		public CSGetRoleDataRes stGetRoleDataRes;
		public CSGetPunishRuleReq stGetPunishRuleReq;
		public CSGetPunishRuleRes stGetPunishRuleRes;
		public CSPingAddrReq stPingAddrReq;
		public CSPingAddrRes stPingAddrRes;
		/// <summary>
		/// Number 60 fills this field. Numbers 58 and 59 have no case, so select returns null for
		/// them.
		/// </summary>
		public CSUpdateRoleData stUpdateRoleData;
		public CSWeaponLevelUpReq stWeaponLevelUpReq;
		public CSWeaponLevelUpRsp stWeaponLevelUpRsp;
		public CSWeaponPartLevelUpReq stWeaponPartLevelUpReq;
		public CSWeaponPartLevelUpRsp stWeaponPartLevelUpRsp;
		public CSWeaponPromptReq stWeaponPromptReq;
		public CSWeaponPromptRsp stWeaponPromptRsp;
		public CSChangePlayListReq stChangePlayListReq;
		public CSChangePlayListRsp stChangePlayListRsp;
		public CSStrengthenRoleReq stStrengthenRoleReq;
		public CSStrengthenRoleRsp stStrengthenRoleRsp;
		public CSAddLansquenetRsp stAddLansquenetRsp;
		public CSStrengthenLansquenetReq stStrengthenLansquenetReq;
		public CSStrengthenLansquenetRsp stStrengthenLansquenetRsp;
		public CSAddLansquenetEXPReq stAddLansquenetEXPReq;
		public CSAddLansquenetEXPRsp stAddLansquenetEXPRsp;
		public CSUpgradeGradeReq stUpgradeGradeReq;
		public CSUpgradeGradeRsp stUpgradeGradeRsp;
		public CSStrengthenEquipmentReq stStrengthenEquipmentReq;
		public CSStrengthenEquipmentRsp stStrengthenEquipmentRsp;
		public CSAddPlayListReq stAddPlayListReq;
		public CSAddPlayListRsp stAddPlayListRsp;
		public CSSetDefaultItemReq stSetDefaultItemReq;
		/// <summary>
		/// The field is called stSetDefaultItemRsp, but its type is spelled CSSetDeafultItemRsp.
		/// Number 88 creates it.
		/// </summary>
		public CSSetDeafultItemRsp stSetDefaultItemRsp;
		public CSChangeMainhandAndOffhandReq stChangeMainhandAndOffhandReq;
		public CSChangeMainhandAndOffhandRsp stChangeMainhandAndOffhandRsp;
		public CSZoneRoleInfoRsp stZoneRoleInfoRsp;
		public CSWarBlessingChangeNotifyRsp stWarBlessingChangeNotifyRsp;
		/// <summary>
		/// Numbers 93 and 94 each hold their own CSEmptyMsg. A single shared instance is not used
		/// for both, so each number keeps its own object reference.
		/// </summary>
		public CSEmptyMsg stTestAwardReq;
		public CSEmptyMsg stTestAwardRes;
		public CSUploadLogFileNtf stUploadLogFileNtf;
		public CSTlogShareReport stCSTlogShareReport;
		public CSAttrPointChangeRsp stAttrPointChangeRsp;
		public CSStrengthenVehicleReq stStrengthenVehicleReq;
		public CSStrengthenVehicleRsp stStrengthenVehicleRsp;
		public CSAddVehicleEXPReq stAddVehicleEXPReq;
		public CSAddVehicleEXPRsp stAddVehicleEXPRsp;
		public CSSellReq stSellReq;
		public CSSellRes stSellRes;
		public CSResNotify stResNotify;
		public CSGetLoginRewardReq stGetLoginRewardReq;
		public CSGetLoginRewardRsp stGetLoginRewardRsp;
		public CSVigorChangeRsp stVigorChangeRsp;
		public CSVipInfoChangeRsp stVipInfoChangeRsp;
		public CSVipGiveGiftRsp stVipGiveGiftRsp;
		public CSIDIPShopCfgReq stIDIPShopCfgReq;
		public CSIDIPShopCfgRsp stIDIPShopCfgRsp;
		public CSIDIPShopCountLimitCfgReq stIDIPShopCountLimitCfgReq;
		public CSIDIPShopCountLimitCfgRsp stIDIPShopCountLimitCfgRsp;
		public CSQueryShopCountLimitReq stQueryShopCountLimitReq;
		public CSQueryShopCountLimitRsp stQueryShopCountLimitRsp;
		public CSIDIPShopTipsCfgReq stIDIPShopTipsCfgReq;
		public CSIDIPShopTipsCfgRsp stIDIPShopTipsCfgRsp;
		public CSVigorGoldBuyCountChangeRsp stVigorGoldBuyCountChangeRsp;
		public CSComposeWeaponReq stComposeWeaponReq;
		public CSComposeWeaponRsp stComposeWeaponRsp;
		public CSLansquenetLatticeUnlockReq stLansquenetLatticeUnlockReq;
		public CSLansquenetLatticeUnlockRsp stLansquenetLatticeUnlockRsp;
		public CSSweepInfoChangeRsp stSweepInfoChangeRsp;
		public CSPvpBuyReq stPvpBuyReq;
		public CSPvpBuyRsp stPvpBuyRsp;
		public CSCloudLogCfgReq stCloudLogCfgReq;
		public CSCloudLogCfgRes stCloudLogCfgRes;
		public CSCloudLogReq stCloudLogReq;
		public CSCloudLogRes stCloudLogRes;
		/// <summary>
		/// Numbers 138 and 146 both create a CSChlgReq, in stNewChlgReq and stChlgReq respectively.
		/// Numbers 139 and 147 pair them with CSChlgRes in the same way. The two pairs do not share
		/// objects.
		/// </summary>
		public CSChlgReq stNewChlgReq;
		public CSChlgRes stNewChlgRes;
		public CSChlgOpReq stChlgOpReq;
		public CSChlgOpRes stChlgOpRes;
		public CSChlgStartGameReq stChlgStartGameReq;
		public CSChlgStartGameRes stChlgStartGameRes;
		public CSChlgEndGameReq stChlgEndGameReq;
		public CSChlgEndGameRes stChlgEndGameRes;
		public CSChlgReq stChlgReq;
		public CSChlgRes stChlgRes;
		public CSPlayerRecordReport stPlayerRecordReport;
		public CSQueryShopBuyCountReq stQueryShopBuyCoutReq;
		public CSQueryShopBuyCountRsp stQueryShopBuyCoutRsp;
		public CSRaidsReq stRaidsReq;
		public CSRaidsRes stRaidsRes;
		public CSRoleSigingReq stRoleSigingReq;
		public CSRoleSigingRes stRoleSigingRes;
		public CSRoleAddMonthSigingAwardReq stRoleAddMonthSigingAwardReq;
		public CSRoleAddMonthSigingAwardRes stRoleAddMonthSigingAwardRes;
		public CSRoleTotalLoginReq stRoleTotalLoginReq;
		public CSRoleTotalLoginRes stRoleTotalLoginRes;
		public CSGetBroadcastReq stGetBroadcastReq;
		public CSGetBroadcastRes stGetBroadcastRes;
		public CSIDIPHotShopCfgReq stIDIPHotShopCfgReq;
		public CSIDIPHotShopCfgRsp stIDIPHotShopCfgRsp;
		public CSPvpDataReq stPvpDataReq;
		public CSPvpDataRes stPvpDataRes;
		public CSWeaponLockReq stWeaponLockReq;
		public CSWeaponLockRsp stWeaponLockRsp;
		/// <summary>
		/// Number 183 stores a CSWeaponLockReq here, the same type that number 181 uses for
		/// stWeaponLockReq. Likewise numbers 184 and 182 both use CSWeaponLockRsp. Lock and unlock
		/// keep separate instances.
		/// </summary>
		public CSWeaponLockReq stWeaponUnlockReq;
		public CSWeaponLockRsp stWeaponUnlockRsp;
		public CSLansquenetLockReq stLansquenetLockReq;
		public CSLansquenetLockRsp stLansquenetLockRsp;
		/// <summary>
		/// The lansquenet unlock fields, numbers 187 and 188, reuse the lock types
		/// CSLansquenetLockReq and CSLansquenetLockRsp, as the weapon pair above does.
		/// </summary>
		public CSLansquenetLockReq stLansquenetUnlockReq;
		public CSLansquenetLockRsp stLansquenetUnlockRsp;
		public CSWeaponDrawReq stWeaponDrawReq;
		public CSWeaponDrawRsp stWeaponDrawRsp;
		public CSWeaponDecomposeReq stWeaponDecomposeReq;
		public CSWeaponDecomposeRsp stWeaponDecomposeRsp;
		public CSWeaponComposeReq stWeaponComposeReq;
		public CSWeaponComposeRsp stWeaponComposeRsp;
		public CSOtherComposeReq stOtherComposeReq;
		public CSOtherComposeRsp stOtherComposeRsp;
		public CSLotteryRoleInfoReq stLotteryRoleInfoReq;
		public CSLotteryRoleInfoRsp stLotteryRoleInfoRsp;
		public CSLotteryCfgInfoReq stLotteryCfgInfoReq;
		public CSLotteryCfgInfoRsp stLotteryCfgInfoRsp;
		public CSLotteryReq stLotteryReq;
		public CSLotteryRsp stLotteryRsp;
		public CSGetAnnouncementCfgReq stGetAnnouncementCfgReq;
		public CSGetAnnouncementCfgRsp stGetAnnouncementCfgRsp;
		public CSEmployRoleReq stEmployRoleReq;
		public CSEmployRoleRsp stEmployRoleRsp;
		public CSFriendsRankListReq stFriendsRankListReq;
		public CSFriendsRankListRsp stFriendsRankListRsp;
		public CSGetFriendOnlineListReq stGetFriendOnlineListReq;
		public CSGetFriendOnlineListRsp stGetFriendOnlineListRsp;
		public CSFriendsLevelListReq stFriendsLevelListReq;
		public CSFriendsLevelListRsp stFriendsLevelListRsp;
		public CSGetGuildMemberOnlineListReq stGetGuildMemberOnlineListReq;
		public CSGetGuildMemberOnlineListRsp stGetGuildMemberOnlineListRsp;
		public CSBuyPveTimesReq stBuyPveTimesReq;
		public CSBuyPveTimesRes stBuyPveTimesRes;
		public CSItemNumNotify stItemNumNotify;
		public CSDestroyNotify stDestroyNotify;
		public CSTransferRoleDataReq stTransferRoleDataReq;
		public CSTransferRoleDataRsp stTransferRoleDataRsp;
		public CSRenameGuestRoleNameReq stRenameGuestRoleNameReq;
		public CSRenameGuestRoleNameRsp stRenameGuestRoleNameRsp;
		public CSPopMsgNotify stPopMsgNotify;
		public CSAntiCheatPunishNotify stAntiCheatPunishNotify;
		public CSGuestTransferOutReq stGuestTransferOutReq;
		public CSGuestTransferOutRsp stGuestTransferOutRsp;
		public CSWeaponCannotReloadReport stWeaponCannotReloadReport;
		public CSOffLinePvpReq stOffLinePvpReq;
		public CSOffLinePvpRsp stOffLinePvpRsp;
		public CSOffLinePvpEndGameReq stOffLinePvpEndGameReq;
		public CSOffLinePvpEndGameRsp stOffLinePvpEndGameRsp;
		public CSSwitchChangeReq stSwitchChangeReq;
		public CSSwitchChangeNotify stSwitchChangeNotify;
		public CSUseItemReq stUseItemReq;
		public CSUseItemRsp stUseItemRsp;
		public CSAwardNotify stAwardNotify;
		public CSUseItemNotify stUseItemNotify;
		public CSQueryGuildListReq stQueryGuildListReq;
		public CSQueryGuildListRsp stQueryGuildListRsp;
		public CSNewCreateGuildReq stNewCreateGuildReq;
		public CSNewCreateGuildRsp stNewCreateGuildRsp;
		public CSManagementGuildReq stManagementGuildReq;
		public CSManagementGuildRsp stManagementGuildRsp;
		public CSQueryGuildDetailReq stQueryGuildDetailReq;
		public CSQueryGuildDetailRsp stQueryGuildDetailRsp;
		public CSGuildHRReq stGuildHRReq;
		public CSGuildHRRsp stGuildHRRsp;
		public CSGuildHRNotify stGuildHRNotify;
		public CSQueryGuildRankListReq stQueryGuildRankListReq;
		public CSQueryGuildRankListRsp stQueryGuildRankListRsp;
		public CSQueryGuildLogReq stQueryGuildLogReq;
		public CSQueryGuildLogRsp stQueryGuildLogRsp;
		public CSGuildLogNotify stGuildLogNotify;
		public CSQueryGuildMemberReq stQueryGuildMemberReq;
		public CSQueryGuildMemberRsp stQueryGuildMemberRsp;
		public CSQueryGuildIDReq stQueryGuildIDReq;
		public CSQueryGuildIDRsp stQueryGuildIDRsp;
		public CSGuildMemberSignReq stGuildMemberSignReq;
		public CSGuildMemberSignRsp stGuildMemberSignRsp;
		public CSGuildMemberDonateReq stGuildMemberDonateReq;
		public CSGuildMemberDonateRsp stGuildMemberDonateRsp;
		/// <summary>
		/// The field name stGuildMemberExpenddiamodRsp is spelled this way and holds a
		/// CSGuildMemberExpendDiamondRsp. Number 284 creates it.
		/// </summary>
		public CSGuildMemberExpendDiamondRsp stGuildMemberExpenddiamodRsp;
		public CSGuildMemberMatchFightRsp stGuildMemberMatchFightRsp;
		public CSManagementGuildNotify stManagementGuildNotify;
		public CSGuildLivenessChangeNotify stGuildLivenessChangeNotify;
		public CSQueryGuildCfgReq stQueryGuildCfgReq;
		public CSQueryGuildCfgRsp stQueryGuildCfgRsp;
		public CSGuildMemberLivenessChangeNotify stGuildMemberLivenessChangeNotify;
		public CSGuildRenameReq stGuildRenameReq;
		public CSGuildRenameRsp stGuildRenameRsp;
		public CSGuildDilatationReq stGuildDilatationReq;
		public CSGuildDilatationRsp stGuildDilatationRsp;
		public CSGuildDilatationNotify stGuildDilatationNotify;
		public CSQueryGuildRankDetailReq stQueryGuildRankDetailReq;
		public CSQueryGuildRankDetailRsp stQueryGuildRankDetailRsp;
		public CSSevenTaskReq stSevenTaskReq;
		public CSSevenTaskRes stSevenTaskRes;
		public CSOlderTaskReq stOlderTaskReq;
		public CSOlderTaskRes stOlderTaskRes;
		public CSActivityUDReq stActivityUDReq;
		public CSActivityUDRes stActivityUDRes;
		public CSSkinReq stSkinTaskReq;
		public CSSkinRes stSkinTaskRes;
		public CSPVPNetConditionReport stPVPNetConditionReport;
		public CSHandbookNotify stHandbookNotify;
		public CSGuildLivenessGiftCfgReq stGuildLivenessGiftCfgReq;
		public CSGuildLivenessGiftCfgRsp stGuildLivenessGiftCfgRsp;
		public CSGuildGetLivenessGiftReq stGuildGetLivenessGiftReq;
		public CSGuildGetLivenessGiftRsp stGuildGetLivenessGiftRsp;
		public CSRoleRenameReq stRoleRenameReq;
		public CSRoleRenameRsp stRoleRenameRsp;
		public CSChatPrivateReq stChatPrivateReq;
		public CSChatPrivateRes stChatPrivateRes;
		public CSChatZoneReq stChatZoneReq;
		public CSChatZoneRes stChatZoneRes;
		public CSChatSelectReq stChatSelectReq;
		public CSChatSelectRes stChatSelectRes;
		/// <summary>
		/// Number 358 creates a ChatMsgNotify, a type name without the CS prefix.
		/// </summary>
		public ChatMsgNotify stChatMsgNotify;
		public CSChatRemoveUsrChatMsgNotify stChatRemoveUsrChatMsgNotify;
		public CSRoomReq stRoomReq;
		public CSRoomRsp stRoomRsp;
		public CSRoomNotify stRoomNotify;
		public CSChatGuildReq stChatGuildReq;
		public CSChatGuildRes stChatGuildRes;
		public CSChatSwitchReq stChatSwitchReq;
		public CSChatSwitchRes stChatSwitchRes;
		public CSTeamReq stTeamReq;
		public CSTeamRsp stTeamRsp;
		public CSTeamNotify stTeamNotify;
		public CSMttGameReq stMttGameReq;
		public CSMttGameRsp stMttGameRsp;
		public CSMttGameNotify stMttGameNotify;
		public CSPvpSvrHandShakeReq stPvpSvrHandShakeReq;
		public CSPvpSvrHandShakeRsp stPvpSvrHandShakeRsp;
		/// <summary>
		/// Number 388 stores a CSPvpInGameReconnectReq in stInGameReconnectReq, and number 389
		/// stores the matching Rsp.
		/// </summary>
		public CSPvpInGameReconnectReq stInGameReconnectReq;
		public CSPvpInGameReconnectRsp stInGameReconnectRsp;
		public CSMatchReq stMatchReq;
		public CSMatchRes stMatchRes;
		public CSMatchNotify stMatchNotify;
		public CSReconnectReq stReconnectReq;
		public CSReconnectRsp stReconnectRsp;
		/// <summary>
		/// Numbers 506 and 854 both resolve to this single field. Unpacking one of them overwrites
		/// what the other unpacked earlier, and a reference obtained through either number reflects
		/// both.
		/// </summary>
		public CSReconnectNotify stReconnectNotify;
		public CSMultiPveSubLevelSettleNotify stMultiPveSubLevelSettleNotify;
		public CSMultiPveEndSettleNotify stMultiPveEndSettleNotify;
		public CSGetPvPBattleRecordReq stGetPvpBattleRecordReq;
		public CSGetPvPBattleRecordRsp stGetPvpBattleRecordRsp;
		public CSPvpDailyShopCfgReq stPvpDailyShopCfgReq;
		public CSPvpDailyShopCfgRsp stPvpDailyShopCfgRsp;
		public CSPvpWeeklyShopCfgReq stPvpWeeklyShopCfgReq;
		public CSPvpWeeklyShopCfgRsp stPvpWeeklyShopCfgRsp;
		public CSPvpDailyShopCfgUpdateReq stPvpDailyShopCfgUpdateReq;
		public CSPvpDailyShopCfgUpdateRsp stPvpDailyShopCfgUpdateRsp;
		public CSOflnEvtReq stOflnEvtReq;
		public CSOflnEvtRes stOflnEvtRes;
		public CSFreeMoveReq stFreeMoveReq;
		public CSFreeMoveRsp stFreeMoveRsp;
		public CSFreeMoveNotify stFreeMoveNotify;
		public CSSceneRaycastReq stSceneRaycastReq;
		public CSSceneRaycastRsp stSceneRaycastRsp;
		public CSNavRaycastReq stNavRaycastReq;
		public CSNavRaycastRsp stNavRaycastRsp;
		public CSJumpReq stJumpReq;
		public CSJumpNotify stJumpNotify;
		public CSSimpleFreeMoveReq stSimpleFreeMoveReq;
		public CSSimpleFreeMoveNotify stSimpleFreeMoveNotify;
		public CSBatchFreeMoveNotify stBatchFreeMoveNotify;
		public CSFestivalActivityCfgReq stFActivityCfgReq;
		public CSFestivalActivityCfgRsp stFActivityCfgRsp;
		public CSFestivalStartChlgReq stFActivityChlgReq;
		public CSFestivalStartChlgRsp stFActivityChlgRsp;
		public CSFestivalEndChlgReq stFActivityChlgEndReq;
		public CSFestivalEndChlgRsp stFActivityChlgEndRsp;
		public CSFestivalChestOnReq stFActivityChestOnReq;
		public CSFestivalChestOnRsp stFActivityChestOnRsp;
		public CSFActivityReliveReq stFActivityReliveReq;
		public CSFActivityReliveRsp stFActivityReliveRsp;
		public CSUsrSettingQueryReq stUsrSettingQueryReq;
		public CSUsrSettingQueryRsp stUsrSettingQueryRsp;
		public CSUsrSettingUploadReq stUsrSettingUploadReq;
		public CSUsrSettingUploadRsp stUsrSettingUploadRsp;
		public CSUsrSpecialVersionReq stUsrSpecialVersionReq;
		public CSUsrSpecialVersionRsp stUsrSpecialVersionRsp;
		public CSUsrMonthSignCfgReq stMonthSignAwardCfgReq;
		public CSUsrMonthSignCfgRsp stMonthSignAwardCfgRsp;
		public CSUsrVipGiftFlagReq stUsrVipGiftFlagReq;
		public CSUsrVipGiftFlagRsp stUsrVipGiftFlagRsp;
		public CSUsrVipGiftGetReq stUsrVipGiftGetReq;
		public CSUsrVipGiftGetRsp stUsrVipGiftGetRsp;
		public CSSkipChlgRsp stSkipChlgRsp;
		public CSReportReq stReportReq;
		public CSReportRes stReportRes;
		public CSCrusadeReq stCrusadeReq;
		public CSCrusadeRes stCrusadeRes;
		/// <summary>
		/// Number 680 stores a CSUpdateQQPlatVIPReq in stUpdateQQPlatVIP. The field name has no Req
		/// suffix.
		/// </summary>
		public CSUpdateQQPlatVIPReq stUpdateQQPlatVIP;
		public CSGetPlatActivityReq stGetPlatActivityReq;
		public CSGetPlatActivityRsp stGetPlatActivityRsp;
		public CSReportAntiCheatDataReq stReportAntiCheatDataReq;
		public CSNotifyReportAntiCheatData stNotifyReportAntiCheatData;
		public CSWxSwiftGameReq stWxSwiftReq;
		/// <summary>
		/// The field stWxSwfitRsp holds a CSWxSwiftGameRsp and is filled by number 686.
		/// </summary>
		public CSWxSwiftGameRsp stWxSwfitRsp;
		public CSLbsReq stLbsReq;
		public CSLbsRes stLbsRes;
		public CSEquipSchemeGameReq stEquipSchemeReq;
		public CSEquipSchemeGameRsp stEquipSchemeRsp;
		public CSGiftInvitationGameReq stGiftInvitationReq;
		public CSGiftInvitationGameRsp stGiftInvitationRsp;
		public CSLbsDailyTimesReq stLbsDailyTimesReq;
		public CSLbsDailyTimesRes stLbsDailyTimesRes;
		public CSGlobalFuncSwitchReq stGlobalFuncSwitchReq;
		public CSGlobalFuncSwitchRes stGlobalFuncSwitchRes;
		public CSLbsShakeNotify stLbsShakeNotify;
		public CSGiftInvitationGameNotify stGiftInvitationNotify;
		public CSGlobalCfgReq stGlobalCfgReq;
		public CSGlobalCfgRsp stGlobalCfgRsp;
		public CSArmerSchemeReq stArmerSchemeReq;
		public CSArmerSchemeRsp stArmerSchemeRsp;
		public CSBatchSellReq stBatchSellReq;
		public CSBatchSellRsp stBatchSellRsp;
		public CSBatchWeaponDecomposeReq stBatchWeaponDecomposeReq;
		public CSBatchWeaponDecomposeRsp stBatchWeaponDecomposeRsp;
		public CSListReplayFileReq stListReplayFileReq;
		public CSListReplayFileRsp stListReplayFileRsp;
		public CSGetReplayDetailReq stGetReplayDetailReq;
		public CSGetReplayDetailRsp stGetReplayDetailRsp;
		/// <summary>
		/// The field stRoleChageNotify holds a CSRoleChangeNotifyRes and is filled by number 711.
		/// </summary>
		public CSRoleChangeNotifyRes stRoleChageNotify;
		public CSEquipSchemeGameNotify stEquipSchemeNotify;
		public CSShareAddReq stShareAddReq;
		public CSShareAddRsp stShareAddRsp;
		public CSQueryLevelIdForbiddenReq stQueryLevelIdForbiddenReq;
		public CSQueryLevelIdForbiddenRsp stQueryLevelIdForbiddenRsp;
		public CSInGameOnlookChangeTargetReq stInGameOnlookChangeTargetReq;
		public CSInGameOnlookChangeTargetRsp stInGameOnlookChangeTargetRsp;
		public CSInGameOnlookChangeTargetNotify stInGameOnlookChangeTargetNotify;
		public CSInGameOnlookChangeTargetReport stInGameOnlookChangeTargetReport;
		public CSInGamesOnlookBatchTransitReport stInGamesOnlookBatchTransitReport;
		public CSInGameOnlookBatchTransitNotify stInGameOnlookBatchTransitNotify;
		public CSInGameOnlookStopBatchTransitNotify stInGameOnlookStopBatchTransitNotify;
		public CSInGameOnlookLeaveGameNotify stInGameOnlookLeaveGameNotify;
		public CSInGameOnlookFinishLoadMapReport stInGameOnlookFinishLoadMapReport;
		public CSInGameOnlookFinishLoadMapNotify stInGameOnlookFinishLoadMapNotify;
		public CSInGameOnlookHeartBeatNotify stInGameOnlookHeartBeatNotify;
		public CSRoleSetOBFlagReq stRoleSetOBFlagReq;
		public CSRoleSetOBFlagRsp stRoleSetOBFlagRsp;
		public CSLmOpReq stLmOpReq;
		public CSLmOpRsp stLmOpRsp;
		/// <summary>
		/// Numbers 755 and 758 both create a RecvingInfo, stored in stSetRecvingInfoReq and
		/// stGetRecvingInfoRes respectively. They are separate objects, so the outgoing set request
		/// and the incoming get result never alias.
		/// </summary>
		public RecvingInfo stSetRecvingInfoReq;
		/// <summary>
		/// Number 756 creates this record. Its field name ends in Ret rather than Res.
		/// </summary>
		public CSSetRecvingInfoRes stSetRecvingInfoRet;
		public CSGetRecvingInfoReq stGetRecvingInfoReq;
		public RecvingInfo stGetRecvingInfoRes;
		public CSWeaponSkinBindReq stWeaponSkinBindReq;
		public CSWeaponSkinBindRsp stWeaponSkinBindRsp;
		public CSWeaponSkinStateNotify stWeaponSkinStateNotify;
		public CSBatchGetImageUrlReq stBatchGetImageUrlReq;
		public CSBatchGetImageUrlNotify stBatchGetImageUrlNotify;
		public CSOneclickUpgradeInfoReq stOneclickUpgradeInfoReq;
		public CSOneclickUpgradeInfoRsp stOneclickUpgradeInfoRsp;
		public CSOneclickUpgradeGradeReq stOneclickUpgradeGradeReq;
		public CSOneclickUpgradeGradeRsp stOneclickUpgradeGradeRsp;
		public CSOtherComposeDailyLimitReq stOtherComposeDailyLimitReq;
		public CSOtherComposeDailyLimitRsp stOtherComposeDailyLimitRsp;
		public CSPVPModeReq stPVPModeReq;
		public CSPVPModeRsp stPVPModeRsp;
		public CSPVPModeNtf stPVPModeNtf;
		public CSMatExchangeTableReq stMatExchangeTableReq;
		public CSMatExchangeTableRsp stMatExchangeTableRsp;
		public CSSavePlayerSetInviteTimeReq stSavePlayerSetInviteTimeReq;
		public CSSavePlayerSetInviteTimeRsp stSavePlayerSetInviteTimeRsp;
		public CSSavePlayerGetPlayerListReq stSavePlayerGetPlayerListReq;
		public CSSavePlayerGetPlayerListRsp stSavePlayerGetPlayerListRsp;
		public CSSavePlayerGetSavedDataReq stSavePlayerGetSavedDataReq;
		public CSSavePlayerGetSavedDataRsp stSavePlayerGetSavedDataRsp;
		public CSSavePlayerGetAwardReq stSavePlayerGetAwardReq;
		/// <summary>
		/// The field stSavePlayerGetAwradRsp holds a CSSavePlayerGetAwardRsp and is filled by
		/// number 785.
		/// </summary>
		public CSSavePlayerGetAwardRsp stSavePlayerGetAwradRsp;
		public CSSavePlayerGetDailyAwardReq stSavePlayerGetDailyAwardReq;
		public CSSavePlayerGetDailyAwardRsp stSavePlayerGetDailyAwardRsp;
		public CSRandTaskGetAwardReq stRandTaskGetAwardReq;
		public CSRandTaskGetAwardRes stRandTaskGetAwardRes;
		public CSRandTaskOneNotify stRandTaskOneNotify;
		public CSGetAnniversaryDescReq stGetAnniversaryDescReq;
		public CSGetAnniversaryDescRsp stGetAnniversaryDescRsp;
		public CSGetAnniversaryPlanReq stGetAnniversaryPlanReq;
		public CSGetAnniversaryPlanRsp stGetAnniversaryPlanRsp;
		public CSTitleGetListReq stTitleGetListReq;
		public CSTitleGetListRsp stTitleGetListRsp;
		public CSTitleEquipReq stTitleEquipReq;
		public CSTitleEquipRsp stTitleEquipRsp;
		public CSTitleNotify stTitleNotify;
		public CSAnniversaryWishReq stAnniversaryWishReq;
		public CSAnniversaryWishRsp stAnniversaryWishRsp;
		public CSMatchHistoryReq stMatchHistoryReq;
		public CSMatchHistoryRsp stMatchHistoryRsp;
		public CSLansOptSchemeChangeReq stLansOptSchemeChangeReq;
		public CSLansOptSchemeChangeNtf stLansOptSchemeChangeNtf;
		public CSPVPLansOptKOFChgReq stPVPLansOptKOFChgReq;
		public CSPVPLansOptKOFChgNtf stPVPLansOptKOFChgNtf;
		public CSAlarmGetInfoReq stAlarmGetInfoReq;
		public CSAlarmGetInfoRsp stAlarmGetInfoRsp;
		public CSAlarmAcceptReq stAlarmAcceptReq;
		public CSAlarmAcceptRsp stAlarmAcceptRsp;
		public CSSetPasswdReq stSetPasswdReq;
		public CSSetPasswdRsp stSetPasswdRsp;
		public CSModifyPasswdReq stModifyPasswdReq;
		public CSModifyPasswdRsp stModifyPasswdRsp;
		public CSCancelPasswdReq stCancelPasswdReq;
		public CSCancelPasswdRsp stCancelPasswdRsp;
		public CSStopCancelPasswdReq stStopCancelPasswdReq;
		public CSStopCancelPasswdRsp stStopCancelPasswdRsp;
		public CSNewyearActivityReq stNewyearActivityReq;
		public CSNewyearActivityRsp stNewyearActivityRsp;
		public CSNewyearActivityRewardRsp stNewyearActivityRewardRsp;
		public CSTitleSetShowFlagReq stTitleSetShowFlagReq;
		public CSTitleSetShowFlagRsp stTitleSetShowFlagRsp;
		public CSAlarmResultNotify stAlarmResultNotify;
		public CSBetSoloCfgReq stBetSoloCfgReq;
		public CSBetSoloCfgRsp stBetSoloCfgRsp;
		public CSBetSoloDetailReq stBetSoloDetailReq;
		public CSBetSoloDetailRsp stBetSoloDetailRsp;
		public CSBetSoloMatchReq stBetSoloMatchReq;
		public CSBetSoloMatchRsp stBetSoloMatchRsp;
		public CSBetSoloSettlReq stBetSoloSettlReq;
		public CSBetSoloSettlRsp stBetSoloSettlRsp;
		public CSBetSoloCancelMatchReq stBetSoloCancelMatchReq;
		public CSBetSoloCancelMatchRsp stBetSoloCancelMatchRsp;
		public CSBetSoloTestInfoReq stBetSoloTestInfoReq;
		public CSBetSoloTestInfoRsp stBetSoloTestInfoRsp;
		/// <summary>
		/// The constructor creates no records. A fresh CSMsgBody holds only null fields until
		/// select, construct, pack or unpack is called with a number that has a case.
		/// </summary>
		public CSMsgBody()
		{
		}
		/// <summary>
		/// Returns the record for a message number and creates it if it does not exist yet. Returns
		/// null for any number outside 1 to 854, and for any number inside that range that has no
		/// case below. Callers must treat null as "no body for this number".
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			// The value is copied into a local before the range test and the switch, so both work
			// on the same long.
			long selector_ = selector;
			// The test is done on the long value before narrowing to int. That keeps a selector
			// such as 4294967297, which could wrap to a small number after the cast, from being
			// taken for a valid message number. Zero and negative numbers stop here too.
			if ((selector_ >= 1)
			 && (selector_ <= 854))
			{
				// Subtracting one turns number 1 into case 0 and number 854 into case 853. The
				// range test above guarantees the result lies between 0 and 853, so the int cast
				// cannot overflow. Each case label below is therefore its message number minus
				// one.
				switch ((int)(selector_ - 1))
				{
					// Number 1 reaches this case. The null test below, which repeats in every
					// case, creates the record at most once per CSMsgBody until the field is
					// cleared. A caller that unpacks number 1 and then calls select(1) gets back
					// the same object that was filled.
					case 0:
						if (null == this.stLoginReq)
						{
							// Runs only on the first request for number 1, or after a caller has
							// set stLoginReq back to null.
							this.stLoginReq = new CSLoginReq();
						}
						// The stored reference itself is returned, not a copy, so changes made
						// through it are seen by later pack calls for number 1.
						return this.stLoginReq;
					// Number 2 maps here. The next label is case 3, so number 3 falls through the
					// switch and select returns null.
					case 1:
						if (null == this.stLoginRes)
						{
							this.stLoginRes = new CSLoginRes();
						}
						return this.stLoginRes;
					// Numbers 4 and 5, in this case and the next, each create a separate
					// CSAttrList.
					case 3:
						if (null == this.stCSAttrListReq)
						{
							this.stCSAttrListReq = new CSAttrList();
						}
						return this.stCSAttrListReq;
					case 4:
						if (null == this.stCSAttrListRes)
						{
							this.stCSAttrListRes = new CSAttrList();
						}
						return this.stCSAttrListRes;
					// Numbers 6 and 7 use the types CSGMC and CSGMS, stored in stGMReq and
					// stGMRes.
					case 5:
						if (null == this.stGMReq)
						{
							this.stGMReq = new CSGMC();
						}
						return this.stGMReq;
					case 6:
						if (null == this.stGMRes)
						{
							this.stGMRes = new CSGMS();
						}
						return this.stGMRes;
					// Number 8 has a single case with no neighbouring request entry. The CSCodeRes
					// is created here.
					case 7:
						if (null == this.stCSCodeRes)
						{
							this.stCSCodeRes = new CSCodeRes();
						}
						return this.stCSCodeRes;
					// Numbers 9 and 10 map to the protocol version request and response fields.
					case 8:
						if (null == this.stGetProtoVersionReq)
						{
							this.stGetProtoVersionReq = new CSGetProtoVerReq();
						}
						return this.stGetProtoVersionReq;
					case 9:
						if (null == this.stGetProtoVersionRes)
						{
							this.stGetProtoVersionRes = new CSGetProtoVerRes();
						}
						return this.stGetProtoVersionRes;
					// Numbers 11 through 16, in this case and the five that follow, go to the
					// friend, buy and achievement pairs, each with its own field.
					case 10:
						if (null == this.stFriendReq)
						{
							this.stFriendReq = new CSFriendReq();
						}
						return this.stFriendReq;
					case 11:
						if (null == this.stFriendRes)
						{
							this.stFriendRes = new CSFriendRes();
						}
						return this.stFriendRes;
					case 12:
						if (null == this.stBuyReq)
						{
							this.stBuyReq = new CSBuyReq();
						}
						return this.stBuyReq;
					case 13:
						if (null == this.stBuyRes)
						{
							this.stBuyRes = new CSBuyRes();
						}
						return this.stBuyRes;
					case 14:
						if (null == this.stAchievementReq)
						{
							this.stAchievementReq = new CSAchievementReq();
						}
						return this.stAchievementReq;
					case 15:
						if (null == this.stAchievementRes)
						{
							this.stAchievementRes = new CSAchievementRes();
						}
						return this.stAchievementRes;
					// Numbers 17 and 18 create TaskReq and TaskRes objects.
					case 16:
						if (null == this.stTaskReq)
						{
							this.stTaskReq = new TaskReq();
						}
						return this.stTaskReq;
					case 17:
						if (null == this.stTaskRes)
						{
							this.stTaskRes = new TaskRes();
						}
						return this.stTaskRes;
					case 18:
						if (null == this.stMailReq)
						{
							this.stMailReq = new MailReq();
						}
						return this.stMailReq;
					case 19:
						if (null == this.stMailRes)
						{
							this.stMailRes = new MailRes();
						}
						return this.stMailRes;
					// Number 21 creates a CSClientData, not a CSClientDataReq. The field name and
					// the type name differ here.
					case 20:
						if (null == this.stClientDataReq)
						{
							this.stClientDataReq = new CSClientData();
						}
						return this.stClientDataReq;
					case 21:
						if (null == this.stClientDataRes)
						{
							this.stClientDataRes = new CSClientDataRes();
						}
						return this.stClientDataRes;
					// Numbers 23 and 24 map to the heartbeat pair.
					case 22:
						if (null == this.stHeartBeatReq)
						{
							this.stHeartBeatReq = new CSHeartBeatReq();
						}
						return this.stHeartBeatReq;
					case 23:
						if (null == this.stHeartBeatRes)
						{
							this.stHeartBeatRes = new CSHeartBeatRes();
						}
						return this.stHeartBeatRes;
					case 24:
						if (null == this.stGuideReq)
						{
							this.stGuideReq = new CSGuideReq();
						}
						return this.stGuideReq;
					case 25:
						if (null == this.stGuideRes)
						{
							this.stGuideRes = new CSGuideRes();
						}
						return this.stGuideRes;
					// Number 27 fills stQQVipRes, and number 28 creates a CSSysMsgS in
					// stSysMsgRes.
					case 26:
						if (null == this.stQQVipRes)
						{
							this.stQQVipRes = new CSQQVipRes();
						}
						return this.stQQVipRes;
					case 27:
						if (null == this.stSysMsgRes)
						{
							this.stSysMsgRes = new CSSysMsgS();
						}
						return this.stSysMsgRes;
					case 28:
						if (null == this.stPlayerRankTopReq)
						{
							this.stPlayerRankTopReq = new CSPlayerRankTopReq();
						}
						return this.stPlayerRankTopReq;
					case 29:
						if (null == this.stPlayerRankTopRes)
						{
							this.stPlayerRankTopRes = new CSPlayerRankTopRes();
						}
						return this.stPlayerRankTopRes;
					// Number 31 creates a SelfProfileNotify in stSelfProfileNotify.
					case 30:
						if (null == this.stSelfProfileNotify)
						{
							this.stSelfProfileNotify = new SelfProfileNotify();
						}
						return this.stSelfProfileNotify;
					case 31:
						if (null == this.stPayRelatedReq)
						{
							this.stPayRelatedReq = new CSPayRelatedReq();
						}
						return this.stPayRelatedReq;
					case 32:
						if (null == this.stPayRelatedRes)
						{
							this.stPayRelatedRes = new CSPayRelatedRes();
						}
						return this.stPayRelatedRes;
					case 33:
						if (null == this.stGetLoginAwardReq)
						{
							this.stGetLoginAwardReq = new CSGetLoginAwardReq();
						}
						return this.stGetLoginAwardReq;
					case 34:
						if (null == this.stTransAntiData)
						{
							this.stTransAntiData = new CSTransAntiData();
						}
						return this.stTransAntiData;
					case 35:
						if (null == this.stActivityReq)
						{
							this.stActivityReq = new CSActivityReq();
						}
						return this.stActivityReq;
					case 36:
						if (null == this.stActivityRes)
						{
							this.stActivityRes = new CSActivityRes();
						}
						return this.stActivityRes;
					// Number 38 is the last label in its run. Case 38 is not present, so number 39
					// returns null, and the labels resume with case 39 for number 40.
					case 37:
						if (null == this.stCSSvrCurTimeNotify)
						{
							this.stCSSvrCurTimeNotify = new CSSvrCurTimeNotify();
						}
						return this.stCSSvrCurTimeNotify;
					// Number 40 maps here. From 40 to 57 every number has a case.
					case 39:
						if (null == this.stGameEndReq)
						{
							this.stGameEndReq = new CSGameEndReq();
						}
						return this.stGameEndReq;
					case 40:
						if (null == this.stGameEndRsp)
						{
							this.stGameEndRsp = new CSGameEndRsp();
						}
						return this.stGameEndRsp;
					case 41:
						if (null == this.stGameStartReq)
						{
							this.stGameStartReq = new CSGameStartReq();
						}
						return this.stGameStartReq;
					case 42:
						if (null == this.stGameStartRsp)
						{
							this.stGameStartRsp = new CSGameStartRsp();
						}
						return this.stGameStartRsp;
					case 43:
						if (null == this.stGameEndRandReq)
						{
							this.stGameEndRandReq = new CSGameEndRandReq();
						}
						return this.stGameEndRandReq;
					case 44:
						if (null == this.stGameEndRandRsp)
						{
							this.stGameEndRandRsp = new CSGameEndRandRsp();
						}
						return this.stGameEndRandRsp;
					case 45:
						if (null == this.stGameConsumeReq)
						{
							this.stGameConsumeReq = new CSGameConsumeReq();
						}
						return this.stGameConsumeReq;
					case 46:
						if (null == this.stGameConsumeRes)
						{
							this.stGameConsumeRes = new CSGameConsumeRes();
						}
						return this.stGameConsumeRes;
					// Numbers 48 and 49 create the CSGameForbidReq and CSGameForbidRes objects in
					// stGameForbidResReq and stGameForbidResRsp.
					case 47:
						if (null == this.stGameForbidResReq)
						{
							this.stGameForbidResReq = new CSGameForbidReq();
						}
						return this.stGameForbidResReq;
					case 48:
						if (null == this.stGameForbidResRsp)
						{
							this.stGameForbidResRsp = new CSGameForbidRes();
						}
						return this.stGameForbidResRsp;
					case 49:
						if (null == this.stCreateRoleReq)
						{
							this.stCreateRoleReq = new CSCreateRoleReq();
						}
						return this.stCreateRoleReq;
					case 50:
						if (null == this.stCreateRoleRes)
						{
							this.stCreateRoleRes = new CSCreateRoleRes();
						}
						return this.stCreateRoleRes;
					// Numbers 52 and 53 create the role data pair. These cases do not read
					// VERSION_stGetRoleDataReq or any other VERSION_ value, so the cutVer passed
					// to pack or unpack is the only version the record receives.
					case 51:
						if (null == this.stGetRoleDataReq)
						{
							this.stGetRoleDataReq = new CSGetRoleDataReq();
						}
						return this.stGetRoleDataReq;
					case 52:
						if (null == this.stGetRoleDataRes)
						{
							this.stGetRoleDataRes = new CSGetRoleDataRes();
						}
						return this.stGetRoleDataRes;
					case 53:
						if (null == this.stGetPunishRuleReq)
						{
							this.stGetPunishRuleReq = new CSGetPunishRuleReq();
						}
						return this.stGetPunishRuleReq;
					case 54:
						if (null == this.stGetPunishRuleRes)
						{
							this.stGetPunishRuleRes = new CSGetPunishRuleRes();
						}
						return this.stGetPunishRuleRes;
					case 55:
						if (null == this.stPingAddrReq)
						{
							this.stPingAddrReq = new CSPingAddrReq();
						}
						return this.stPingAddrReq;
					// Number 57 is the last case before another gap. Numbers 58 and 59 have no
					// label and return null.
					case 56:
						if (null == this.stPingAddrRes)
						{
							this.stPingAddrRes = new CSPingAddrRes();
						}
						return this.stPingAddrRes;
					// Number 60 maps here, after the gap at 58 and 59.
					case 59:
						if (null == this.stUpdateRoleData)
						{
							this.stUpdateRoleData = new CSUpdateRoleData();
						}
						return this.stUpdateRoleData;
					case 60:
						if (null == this.stWeaponLevelUpReq)
						{
							this.stWeaponLevelUpReq = new CSWeaponLevelUpReq();
						}
						return this.stWeaponLevelUpReq;
					case 61:
						if (null == this.stWeaponLevelUpRsp)
						{
							this.stWeaponLevelUpRsp = new CSWeaponLevelUpRsp();
						}
						return this.stWeaponLevelUpRsp;
					case 62:
						if (null == this.stWeaponPartLevelUpReq)
						{
							this.stWeaponPartLevelUpReq = new CSWeaponPartLevelUpReq();
						}
						return this.stWeaponPartLevelUpReq;
					case 63:
						if (null == this.stWeaponPartLevelUpRsp)
						{
							this.stWeaponPartLevelUpRsp = new CSWeaponPartLevelUpRsp();
						}
						return this.stWeaponPartLevelUpRsp;
					case 64:
						if (null == this.stWeaponPromptReq)
						{
							this.stWeaponPromptReq = new CSWeaponPromptReq();
						}
						return this.stWeaponPromptReq;
					case 65:
						if (null == this.stWeaponPromptRsp)
						{
							this.stWeaponPromptRsp = new CSWeaponPromptRsp();
						}
						return this.stWeaponPromptRsp;
					case 66:
						if (null == this.stChangePlayListReq)
						{
							this.stChangePlayListReq = new CSChangePlayListReq();
						}
						return this.stChangePlayListReq;
					case 67:
						if (null == this.stChangePlayListRsp)
						{
							this.stChangePlayListRsp = new CSChangePlayListRsp();
						}
						return this.stChangePlayListRsp;
					case 68:
						if (null == this.stStrengthenRoleReq)
						{
							this.stStrengthenRoleReq = new CSStrengthenRoleReq();
						}
						return this.stStrengthenRoleReq;
					case 69:
						if (null == this.stStrengthenRoleRsp)
						{
							this.stStrengthenRoleRsp = new CSStrengthenRoleRsp();
						}
						return this.stStrengthenRoleRsp;
					// Number 71 creates a CSAddLansquenetRsp. Numbers 72 through 74 have no label.
					case 70:
						if (null == this.stAddLansquenetRsp)
						{
							this.stAddLansquenetRsp = new CSAddLansquenetRsp();
						}
						return this.stAddLansquenetRsp;
					// Number 75 maps here, after the gap at 72 to 74.
					case 74:
						if (null == this.stStrengthenLansquenetReq)
						{
							this.stStrengthenLansquenetReq = new CSStrengthenLansquenetReq();
						}
						return this.stStrengthenLansquenetReq;
					case 75:
						if (null == this.stStrengthenLansquenetRsp)
						{
							this.stStrengthenLansquenetRsp = new CSStrengthenLansquenetRsp();
						}
						return this.stStrengthenLansquenetRsp;
					// Number 79 maps here. Numbers 77 and 78 fall between this case and the one
					// above, so select returns null for them.
					case 78:
						if (null == this.stAddLansquenetEXPReq)
						{
							this.stAddLansquenetEXPReq = new CSAddLansquenetEXPReq();
						}
						return this.stAddLansquenetEXPReq;
					case 79:
						if (null == this.stAddLansquenetEXPRsp)
						{
							this.stAddLansquenetEXPRsp = new CSAddLansquenetEXPRsp();
						}
						return this.stAddLansquenetEXPRsp;
					case 80:
						if (null == this.stUpgradeGradeReq)
						{
							this.stUpgradeGradeReq = new CSUpgradeGradeReq();
						}
						return this.stUpgradeGradeReq;
					case 81:
						if (null == this.stUpgradeGradeRsp)
						{
							this.stUpgradeGradeRsp = new CSUpgradeGradeRsp();
						}
						return this.stUpgradeGradeRsp;
					case 82:
						if (null == this.stStrengthenEquipmentReq)
						{
							this.stStrengthenEquipmentReq = new CSStrengthenEquipmentReq();
						}
						return this.stStrengthenEquipmentReq;
					case 83:
						if (null == this.stStrengthenEquipmentRsp)
						{
							this.stStrengthenEquipmentRsp = new CSStrengthenEquipmentRsp();
						}
						return this.stStrengthenEquipmentRsp;
					case 84:
						if (null == this.stAddPlayListReq)
						{
							this.stAddPlayListReq = new CSAddPlayListReq();
						}
						return this.stAddPlayListReq;
					case 85:
						if (null == this.stAddPlayListRsp)
						{
							this.stAddPlayListRsp = new CSAddPlayListRsp();
						}
						return this.stAddPlayListRsp;
					case 86:
						if (null == this.stSetDefaultItemReq)
						{
							this.stSetDefaultItemReq = new CSSetDefaultItemReq();
						}
						return this.stSetDefaultItemReq;
					// Number 88 creates a CSSetDeafultItemRsp and stores it in
					// stSetDefaultItemRsp.
					case 87:
						if (null == this.stSetDefaultItemRsp)
						{
							this.stSetDefaultItemRsp = new CSSetDeafultItemRsp();
						}
						return this.stSetDefaultItemRsp;
					case 88:
						if (null == this.stChangeMainhandAndOffhandReq)
						{
							this.stChangeMainhandAndOffhandReq = new CSChangeMainhandAndOffhandReq();
						}
						return this.stChangeMainhandAndOffhandReq;
					case 89:
						if (null == this.stChangeMainhandAndOffhandRsp)
						{
							this.stChangeMainhandAndOffhandRsp = new CSChangeMainhandAndOffhandRsp();
						}
						return this.stChangeMainhandAndOffhandRsp;
					case 90:
						if (null == this.stZoneRoleInfoRsp)
						{
							this.stZoneRoleInfoRsp = new CSZoneRoleInfoRsp();
						}
						return this.stZoneRoleInfoRsp;
					case 91:
						if (null == this.stWarBlessingChangeNotifyRsp)
						{
							this.stWarBlessingChangeNotifyRsp = new CSWarBlessingChangeNotifyRsp();
						}
						return this.stWarBlessingChangeNotifyRsp;
					// Numbers 93 and 94 each build their own CSEmptyMsg. Unpacking one does not
					// change the other's object.
					case 92:
						if (null == this.stTestAwardReq)
						{
							this.stTestAwardReq = new CSEmptyMsg();
						}
						return this.stTestAwardReq;
					case 93:
						if (null == this.stTestAwardRes)
						{
							this.stTestAwardRes = new CSEmptyMsg();
						}
						return this.stTestAwardRes;
					// Number 95 is the last case in this run. Numbers 96 through 99 have no label.
					case 94:
						if (null == this.stUploadLogFileNtf)
						{
							this.stUploadLogFileNtf = new CSUploadLogFileNtf();
						}
						return this.stUploadLogFileNtf;
					// Number 100 maps here, after the gap at 96 to 99. From 100 to 133 the numbers
					// are continuous.
					case 99:
						if (null == this.stCSTlogShareReport)
						{
							this.stCSTlogShareReport = new CSTlogShareReport();
						}
						return this.stCSTlogShareReport;
					case 100:
						if (null == this.stAttrPointChangeRsp)
						{
							this.stAttrPointChangeRsp = new CSAttrPointChangeRsp();
						}
						return this.stAttrPointChangeRsp;
					case 101:
						if (null == this.stStrengthenVehicleReq)
						{
							this.stStrengthenVehicleReq = new CSStrengthenVehicleReq();
						}
						return this.stStrengthenVehicleReq;
					case 102:
						if (null == this.stStrengthenVehicleRsp)
						{
							this.stStrengthenVehicleRsp = new CSStrengthenVehicleRsp();
						}
						return this.stStrengthenVehicleRsp;
					case 103:
						if (null == this.stAddVehicleEXPReq)
						{
							this.stAddVehicleEXPReq = new CSAddVehicleEXPReq();
						}
						return this.stAddVehicleEXPReq;
					case 104:
						if (null == this.stAddVehicleEXPRsp)
						{
							this.stAddVehicleEXPRsp = new CSAddVehicleEXPRsp();
						}
						return this.stAddVehicleEXPRsp;
					case 105:
						if (null == this.stSellReq)
						{
							this.stSellReq = new CSSellReq();
						}
						return this.stSellReq;
					case 106:
						if (null == this.stSellRes)
						{
							this.stSellRes = new CSSellRes();
						}
						return this.stSellRes;
					// Number 108 creates a CSResNotify here.
					case 107:
						if (null == this.stResNotify)
						{
							this.stResNotify = new CSResNotify();
						}
						return this.stResNotify;
					case 108:
						if (null == this.stGetLoginRewardReq)
						{
							this.stGetLoginRewardReq = new CSGetLoginRewardReq();
						}
						return this.stGetLoginRewardReq;
					case 109:
						if (null == this.stGetLoginRewardRsp)
						{
							this.stGetLoginRewardRsp = new CSGetLoginRewardRsp();
						}
						return this.stGetLoginRewardRsp;
					case 110:
						if (null == this.stVigorChangeRsp)
						{
							this.stVigorChangeRsp = new CSVigorChangeRsp();
						}
						return this.stVigorChangeRsp;
					case 111:
						if (null == this.stVipInfoChangeRsp)
						{
							this.stVipInfoChangeRsp = new CSVipInfoChangeRsp();
						}
						return this.stVipInfoChangeRsp;
					case 112:
						if (null == this.stVipGiveGiftRsp)
						{
							this.stVipGiveGiftRsp = new CSVipGiveGiftRsp();
						}
						return this.stVipGiveGiftRsp;
					case 113:
						if (null == this.stIDIPShopCfgReq)
						{
							this.stIDIPShopCfgReq = new CSIDIPShopCfgReq();
						}
						return this.stIDIPShopCfgReq;
					case 114:
						if (null == this.stIDIPShopCfgRsp)
						{
							this.stIDIPShopCfgRsp = new CSIDIPShopCfgRsp();
						}
						return this.stIDIPShopCfgRsp;
					case 115:
						if (null == this.stIDIPShopCountLimitCfgReq)
						{
							this.stIDIPShopCountLimitCfgReq = new CSIDIPShopCountLimitCfgReq();
						}
						return this.stIDIPShopCountLimitCfgReq;
					case 116:
						if (null == this.stIDIPShopCountLimitCfgRsp)
						{
							this.stIDIPShopCountLimitCfgRsp = new CSIDIPShopCountLimitCfgRsp();
						}
						return this.stIDIPShopCountLimitCfgRsp;
					case 117:
						if (null == this.stQueryShopCountLimitReq)
						{
							this.stQueryShopCountLimitReq = new CSQueryShopCountLimitReq();
						}
						return this.stQueryShopCountLimitReq;
					case 118:
						if (null == this.stQueryShopCountLimitRsp)
						{
							this.stQueryShopCountLimitRsp = new CSQueryShopCountLimitRsp();
						}
						return this.stQueryShopCountLimitRsp;
					case 119:
						if (null == this.stIDIPShopTipsCfgReq)
						{
							this.stIDIPShopTipsCfgReq = new CSIDIPShopTipsCfgReq();
						}
						return this.stIDIPShopTipsCfgReq;
					case 120:
						if (null == this.stIDIPShopTipsCfgRsp)
						{
							this.stIDIPShopTipsCfgRsp = new CSIDIPShopTipsCfgRsp();
						}
						return this.stIDIPShopTipsCfgRsp;
					case 121:
						if (null == this.stVigorGoldBuyCountChangeRsp)
						{
							this.stVigorGoldBuyCountChangeRsp = new CSVigorGoldBuyCountChangeRsp();
						}
						return this.stVigorGoldBuyCountChangeRsp;
					case 122:
						if (null == this.stComposeWeaponReq)
						{
							this.stComposeWeaponReq = new CSComposeWeaponReq();
						}
						return this.stComposeWeaponReq;
					case 123:
						if (null == this.stComposeWeaponRsp)
						{
							this.stComposeWeaponRsp = new CSComposeWeaponRsp();
						}
						return this.stComposeWeaponRsp;
					case 124:
						if (null == this.stLansquenetLatticeUnlockReq)
						{
							this.stLansquenetLatticeUnlockReq = new CSLansquenetLatticeUnlockReq();
						}
						return this.stLansquenetLatticeUnlockReq;
					case 125:
						if (null == this.stLansquenetLatticeUnlockRsp)
						{
							this.stLansquenetLatticeUnlockRsp = new CSLansquenetLatticeUnlockRsp();
						}
						return this.stLansquenetLatticeUnlockRsp;
					case 126:
						if (null == this.stSweepInfoChangeRsp)
						{
							this.stSweepInfoChangeRsp = new CSSweepInfoChangeRsp();
						}
						return this.stSweepInfoChangeRsp;
					case 127:
						if (null == this.stPvpBuyReq)
						{
							this.stPvpBuyReq = new CSPvpBuyReq();
						}
						return this.stPvpBuyReq;
					case 128:
						if (null == this.stPvpBuyRsp)
						{
							this.stPvpBuyRsp = new CSPvpBuyRsp();
						}
						return this.stPvpBuyRsp;
					case 129:
						if (null == this.stCloudLogCfgReq)
						{
							this.stCloudLogCfgReq = new CSCloudLogCfgReq();
						}
						return this.stCloudLogCfgReq;
					case 130:
						if (null == this.stCloudLogCfgRes)
						{
							this.stCloudLogCfgRes = new CSCloudLogCfgRes();
						}
						return this.stCloudLogCfgRes;
					case 131:
						if (null == this.stCloudLogReq)
						{
							this.stCloudLogReq = new CSCloudLogReq();
						}
						return this.stCloudLogReq;
					// Number 133 closes this run. Numbers 134 through 137, cases 133 to 136, have
					// no label and select returns null for them.
					case 132:
						if (null == this.stCloudLogRes)
						{
							this.stCloudLogRes = new CSCloudLogRes();
						}
						return this.stCloudLogRes;
					// Number 138 creates a CSChlgReq in stNewChlgReq. Number 146 further down uses
					// the same type but the field stChlgReq, so the two numbers never share an
					// object.
					case 137:
						if (null == this.stNewChlgReq)
						{
							this.stNewChlgReq = new CSChlgReq();
						}
						return this.stNewChlgReq;
					case 138:
						if (null == this.stNewChlgRes)
						{
							this.stNewChlgRes = new CSChlgRes();
						}
						return this.stNewChlgRes;
					case 139:
						if (null == this.stChlgOpReq)
						{
							this.stChlgOpReq = new CSChlgOpReq();
						}
						return this.stChlgOpReq;
					case 140:
						if (null == this.stChlgOpRes)
						{
							this.stChlgOpRes = new CSChlgOpRes();
						}
						return this.stChlgOpRes;
					case 141:
						if (null == this.stChlgStartGameReq)
						{
							this.stChlgStartGameReq = new CSChlgStartGameReq();
						}
						return this.stChlgStartGameReq;
					case 142:
						if (null == this.stChlgStartGameRes)
						{
							this.stChlgStartGameRes = new CSChlgStartGameRes();
						}
						return this.stChlgStartGameRes;
					case 143:
						if (null == this.stChlgEndGameReq)
						{
							this.stChlgEndGameReq = new CSChlgEndGameReq();
						}
						return this.stChlgEndGameReq;
					case 144:
						if (null == this.stChlgEndGameRes)
						{
							this.stChlgEndGameRes = new CSChlgEndGameRes();
						}
						return this.stChlgEndGameRes;
					// Number 146 creates the second CSChlgReq, separate from the one in
					// stNewChlgReq at number 138.
					case 145:
						if (null == this.stChlgReq)
						{
							this.stChlgReq = new CSChlgReq();
						}
						return this.stChlgReq;
					case 146:
						if (null == this.stChlgRes)
						{
							this.stChlgRes = new CSChlgRes();
						}
						return this.stChlgRes;
					case 147:
						if (null == this.stPlayerRecordReport)
						{
							this.stPlayerRecordReport = new CSPlayerRecordReport();
						}
						return this.stPlayerRecordReport;
					// Numbers 149 and 150 fill stQueryShopBuyCoutReq and stQueryShopBuyCoutRsp,
					// which hold CSQueryShopBuyCountReq and CSQueryShopBuyCountRsp.
					case 148:
						if (null == this.stQueryShopBuyCoutReq)
						{
							this.stQueryShopBuyCoutReq = new CSQueryShopBuyCountReq();
						}
						return this.stQueryShopBuyCoutReq;
					case 149:
						if (null == this.stQueryShopBuyCoutRsp)
						{
							this.stQueryShopBuyCoutRsp = new CSQueryShopBuyCountRsp();
						}
						return this.stQueryShopBuyCoutRsp;
					case 150:
						if (null == this.stRaidsReq)
						{
							this.stRaidsReq = new CSRaidsReq();
						}
						return this.stRaidsReq;
					case 151:
						if (null == this.stRaidsRes)
						{
							this.stRaidsRes = new CSRaidsRes();
						}
						return this.stRaidsRes;
					case 152:
						if (null == this.stRoleSigingReq)
						{
							this.stRoleSigingReq = new CSRoleSigingReq();
						}
						return this.stRoleSigingReq;
					case 153:
						if (null == this.stRoleSigingRes)
						{
							this.stRoleSigingRes = new CSRoleSigingRes();
						}
						return this.stRoleSigingRes;
					case 154:
						if (null == this.stRoleAddMonthSigingAwardReq)
						{
							this.stRoleAddMonthSigingAwardReq = new CSRoleAddMonthSigingAwardReq();
						}
						return this.stRoleAddMonthSigingAwardReq;
					// Number 156 closes this run. Numbers 157 through 159, cases 156 to 158, have
					// no label.
					case 155:
						if (null == this.stRoleAddMonthSigingAwardRes)
						{
							this.stRoleAddMonthSigingAwardRes = new CSRoleAddMonthSigingAwardRes();
						}
						return this.stRoleAddMonthSigingAwardRes;
					// Number 160 maps here, after the gap at 157 to 159.
					case 159:
						if (null == this.stRoleTotalLoginReq)
						{
							this.stRoleTotalLoginReq = new CSRoleTotalLoginReq();
						}
						return this.stRoleTotalLoginReq;
					case 160:
						if (null == this.stRoleTotalLoginRes)
						{
							this.stRoleTotalLoginRes = new CSRoleTotalLoginRes();
						}
						return this.stRoleTotalLoginRes;
					case 161:
						if (null == this.stGetBroadcastReq)
						{
							this.stGetBroadcastReq = new CSGetBroadcastReq();
						}
						return this.stGetBroadcastReq;
					case 162:
						if (null == this.stGetBroadcastRes)
						{
							this.stGetBroadcastRes = new CSGetBroadcastRes();
						}
						return this.stGetBroadcastRes;
					case 163:
						if (null == this.stIDIPHotShopCfgReq)
						{
							this.stIDIPHotShopCfgReq = new CSIDIPHotShopCfgReq();
						}
						return this.stIDIPHotShopCfgReq;
					// Number 165 is the last in its run. Numbers 166 through 170 have no label.
					case 164:
						if (null == this.stIDIPHotShopCfgRsp)
						{
							this.stIDIPHotShopCfgRsp = new CSIDIPHotShopCfgRsp();
						}
						return this.stIDIPHotShopCfgRsp;
					// Number 171 maps here, after the gap at 166 to 170.
					case 170:
						if (null == this.stPvpDataReq)
						{
							this.stPvpDataReq = new CSPvpDataReq();
						}
						return this.stPvpDataReq;
					// Number 172 is followed by another gap: numbers 173 through 180, cases 172 to
					// 179, return null.
					case 171:
						if (null == this.stPvpDataRes)
						{
							this.stPvpDataRes = new CSPvpDataRes();
						}
						return this.stPvpDataRes;
					// Number 181 starts the lock group. It is followed by number 182 for the
					// response, and numbers 183 and 184 reuse the same two types for unlock.
					case 180:
						if (null == this.stWeaponLockReq)
						{
							this.stWeaponLockReq = new CSWeaponLockReq();
						}
						return this.stWeaponLockReq;
					case 181:
						if (null == this.stWeaponLockRsp)
						{
							this.stWeaponLockRsp = new CSWeaponLockRsp();
						}
						return this.stWeaponLockRsp;
					// Number 183 creates a CSWeaponLockReq, but stores it in stWeaponUnlockReq.
					case 182:
						if (null == this.stWeaponUnlockReq)
						{
							this.stWeaponUnlockReq = new CSWeaponLockReq();
						}
						return this.stWeaponUnlockReq;
					case 183:
						if (null == this.stWeaponUnlockRsp)
						{
							this.stWeaponUnlockRsp = new CSWeaponLockRsp();
						}
						return this.stWeaponUnlockRsp;
					case 184:
						if (null == this.stLansquenetLockReq)
						{
							this.stLansquenetLockReq = new CSLansquenetLockReq();
						}
						return this.stLansquenetLockReq;
					case 185:
						if (null == this.stLansquenetLockRsp)
						{
							this.stLansquenetLockRsp = new CSLansquenetLockRsp();
						}
						return this.stLansquenetLockRsp;
					// Numbers 187 and 188 give the lansquenet unlock fields their own
					// CSLansquenetLockReq and CSLansquenetLockRsp.
					case 186:
						if (null == this.stLansquenetUnlockReq)
						{
							this.stLansquenetUnlockReq = new CSLansquenetLockReq();
						}
						return this.stLansquenetUnlockReq;
					case 187:
						if (null == this.stLansquenetUnlockRsp)
						{
							this.stLansquenetUnlockRsp = new CSLansquenetLockRsp();
						}
						return this.stLansquenetUnlockRsp;
					// Number 191 maps here. Numbers 189 and 190, cases 188 and 189, have no label.
					case 190:
						if (null == this.stWeaponDrawReq)
						{
							this.stWeaponDrawReq = new CSWeaponDrawReq();
						}
						return this.stWeaponDrawReq;
					case 191:
						if (null == this.stWeaponDrawRsp)
						{
							this.stWeaponDrawRsp = new CSWeaponDrawRsp();
						}
						return this.stWeaponDrawRsp;
					case 192:
						if (null == this.stWeaponDecomposeReq)
						{
							this.stWeaponDecomposeReq = new CSWeaponDecomposeReq();
						}
						return this.stWeaponDecomposeReq;
					case 193:
						if (null == this.stWeaponDecomposeRsp)
						{
							this.stWeaponDecomposeRsp = new CSWeaponDecomposeRsp();
						}
						return this.stWeaponDecomposeRsp;
					case 194:
						if (null == this.stWeaponComposeReq)
						{
							this.stWeaponComposeReq = new CSWeaponComposeReq();
						}
						return this.stWeaponComposeReq;
					case 195:
						if (null == this.stWeaponComposeRsp)
						{
							this.stWeaponComposeRsp = new CSWeaponComposeRsp();
						}
						return this.stWeaponComposeRsp;
					case 196:
						if (null == this.stOtherComposeReq)
						{
							this.stOtherComposeReq = new CSOtherComposeReq();
						}
						return this.stOtherComposeReq;
					// Number 198 is the last before a one-number gap. Number 199, case 198,
					// returns null.
					case 197:
						if (null == this.stOtherComposeRsp)
						{
							this.stOtherComposeRsp = new CSOtherComposeRsp();
						}
						return this.stOtherComposeRsp;
					// Number 200 maps here. From 200 to 205 every number has a case.
					case 199:
						if (null == this.stLotteryRoleInfoReq)
						{
							this.stLotteryRoleInfoReq = new CSLotteryRoleInfoReq();
						}
						return this.stLotteryRoleInfoReq;
					case 200:
						if (null == this.stLotteryRoleInfoRsp)
						{
							this.stLotteryRoleInfoRsp = new CSLotteryRoleInfoRsp();
						}
						return this.stLotteryRoleInfoRsp;
					case 201:
						if (null == this.stLotteryCfgInfoReq)
						{
							this.stLotteryCfgInfoReq = new CSLotteryCfgInfoReq();
						}
						return this.stLotteryCfgInfoReq;
					case 202:
						if (null == this.stLotteryCfgInfoRsp)
						{
							this.stLotteryCfgInfoRsp = new CSLotteryCfgInfoRsp();
						}
						return this.stLotteryCfgInfoRsp;
					case 203:
						if (null == this.stLotteryReq)
						{
							this.stLotteryReq = new CSLotteryReq();
						}
						return this.stLotteryReq;
					case 204:
						if (null == this.stLotteryRsp)
						{
							this.stLotteryRsp = new CSLotteryRsp();
						}
						return this.stLotteryRsp;
					// Number 208 maps here. Numbers 206 and 207, cases 205 and 206, have no label.
					case 207:
						if (null == this.stGetAnnouncementCfgReq)
						{
							this.stGetAnnouncementCfgReq = new CSGetAnnouncementCfgReq();
						}
						return this.stGetAnnouncementCfgReq;
					case 208:
						if (null == this.stGetAnnouncementCfgRsp)
						{
							this.stGetAnnouncementCfgRsp = new CSGetAnnouncementCfgRsp();
						}
						return this.stGetAnnouncementCfgRsp;
					case 209:
						if (null == this.stEmployRoleReq)
						{
							this.stEmployRoleReq = new CSEmployRoleReq();
						}
						return this.stEmployRoleReq;
					case 210:
						if (null == this.stEmployRoleRsp)
						{
							this.stEmployRoleRsp = new CSEmployRoleRsp();
						}
						return this.stEmployRoleRsp;
					// Number 214 maps here, after the gap at 212 and 213. Number 216, case 215, is
					// also missing below.
					case 213:
						if (null == this.stFriendsRankListReq)
						{
							this.stFriendsRankListReq = new CSFriendsRankListReq();
						}
						return this.stFriendsRankListReq;
					case 214:
						if (null == this.stFriendsRankListRsp)
						{
							this.stFriendsRankListRsp = new CSFriendsRankListRsp();
						}
						return this.stFriendsRankListRsp;
					// Number 217 maps here. Number 216 has no label and returns null.
					case 216:
						if (null == this.stGetFriendOnlineListReq)
						{
							this.stGetFriendOnlineListReq = new CSGetFriendOnlineListReq();
						}
						return this.stGetFriendOnlineListReq;
					case 217:
						if (null == this.stGetFriendOnlineListRsp)
						{
							this.stGetFriendOnlineListRsp = new CSGetFriendOnlineListRsp();
						}
						return this.stGetFriendOnlineListRsp;
					case 218:
						if (null == this.stFriendsLevelListReq)
						{
							this.stFriendsLevelListReq = new CSFriendsLevelListReq();
						}
						return this.stFriendsLevelListReq;
					case 219:
						if (null == this.stFriendsLevelListRsp)
						{
							this.stFriendsLevelListRsp = new CSFriendsLevelListRsp();
						}
						return this.stFriendsLevelListRsp;
					case 220:
						if (null == this.stGetGuildMemberOnlineListReq)
						{
							this.stGetGuildMemberOnlineListReq = new CSGetGuildMemberOnlineListReq();
						}
						return this.stGetGuildMemberOnlineListReq;
					case 221:
						if (null == this.stGetGuildMemberOnlineListRsp)
						{
							this.stGetGuildMemberOnlineListRsp = new CSGetGuildMemberOnlineListRsp();
						}
						return this.stGetGuildMemberOnlineListRsp;
					case 222:
						if (null == this.stBuyPveTimesReq)
						{
							this.stBuyPveTimesReq = new CSBuyPveTimesReq();
						}
						return this.stBuyPveTimesReq;
					case 223:
						if (null == this.stBuyPveTimesRes)
						{
							this.stBuyPveTimesRes = new CSBuyPveTimesRes();
						}
						return this.stBuyPveTimesRes;
					// Number 225 creates a CSItemNumNotify. Numbers 226 and 227 have no label.
					case 224:
						if (null == this.stItemNumNotify)
						{
							this.stItemNumNotify = new CSItemNumNotify();
						}
						return this.stItemNumNotify;
					// Number 228 maps here, after the gap at 226 and 227.
					case 227:
						if (null == this.stDestroyNotify)
						{
							this.stDestroyNotify = new CSDestroyNotify();
						}
						return this.stDestroyNotify;
					case 228:
						if (null == this.stTransferRoleDataReq)
						{
							this.stTransferRoleDataReq = new CSTransferRoleDataReq();
						}
						return this.stTransferRoleDataReq;
					case 229:
						if (null == this.stTransferRoleDataRsp)
						{
							this.stTransferRoleDataRsp = new CSTransferRoleDataRsp();
						}
						return this.stTransferRoleDataRsp;
					case 230:
						if (null == this.stRenameGuestRoleNameReq)
						{
							this.stRenameGuestRoleNameReq = new CSRenameGuestRoleNameReq();
						}
						return this.stRenameGuestRoleNameReq;
					case 231:
						if (null == this.stRenameGuestRoleNameRsp)
						{
							this.stRenameGuestRoleNameRsp = new CSRenameGuestRoleNameRsp();
						}
						return this.stRenameGuestRoleNameRsp;
					case 232:
						if (null == this.stPopMsgNotify)
						{
							this.stPopMsgNotify = new CSPopMsgNotify();
						}
						return this.stPopMsgNotify;
					case 233:
						if (null == this.stAntiCheatPunishNotify)
						{
							this.stAntiCheatPunishNotify = new CSAntiCheatPunishNotify();
						}
						return this.stAntiCheatPunishNotify;
					case 234:
						if (null == this.stGuestTransferOutReq)
						{
							this.stGuestTransferOutReq = new CSGuestTransferOutReq();
						}
						return this.stGuestTransferOutReq;
					// Number 236 closes this run. Numbers 237 through 239 have no label.
					case 235:
						if (null == this.stGuestTransferOutRsp)
						{
							this.stGuestTransferOutRsp = new CSGuestTransferOutRsp();
						}
						return this.stGuestTransferOutRsp;
					// Number 240 creates a CSWeaponCannotReloadReport. Numbers 241 through 249,
					// cases 240 to 248, then have no label.
					case 239:
						if (null == this.stWeaponCannotReloadReport)
						{
							this.stWeaponCannotReloadReport = new CSWeaponCannotReloadReport();
						}
						return this.stWeaponCannotReloadReport;
					// Number 250 maps here, after the gap at 241 to 249. From here through number
					// 297 every number has a case.
					case 249:
						if (null == this.stOffLinePvpReq)
						{
							this.stOffLinePvpReq = new CSOffLinePvpReq();
						}
						return this.stOffLinePvpReq;
					case 250:
						if (null == this.stOffLinePvpRsp)
						{
							this.stOffLinePvpRsp = new CSOffLinePvpRsp();
						}
						return this.stOffLinePvpRsp;
					case 251:
						if (null == this.stOffLinePvpEndGameReq)
						{
							this.stOffLinePvpEndGameReq = new CSOffLinePvpEndGameReq();
						}
						return this.stOffLinePvpEndGameReq;
					case 252:
						if (null == this.stOffLinePvpEndGameRsp)
						{
							this.stOffLinePvpEndGameRsp = new CSOffLinePvpEndGameRsp();
						}
						return this.stOffLinePvpEndGameRsp;
					case 253:
						if (null == this.stSwitchChangeReq)
						{
							this.stSwitchChangeReq = new CSSwitchChangeReq();
						}
						return this.stSwitchChangeReq;
					case 254:
						if (null == this.stSwitchChangeNotify)
						{
							this.stSwitchChangeNotify = new CSSwitchChangeNotify();
						}
						return this.stSwitchChangeNotify;
					case 255:
						if (null == this.stUseItemReq)
						{
							this.stUseItemReq = new CSUseItemReq();
						}
						return this.stUseItemReq;
					case 256:
						if (null == this.stUseItemRsp)
						{
							this.stUseItemRsp = new CSUseItemRsp();
						}
						return this.stUseItemRsp;
					// Number 258 creates a CSAwardNotify. It is the notify that follows the
					// use-item pair at 256 and 257.
					case 257:
						if (null == this.stAwardNotify)
						{
							this.stAwardNotify = new CSAwardNotify();
						}
						return this.stAwardNotify;
					case 258:
						if (null == this.stUseItemNotify)
						{
							this.stUseItemNotify = new CSUseItemNotify();
						}
						return this.stUseItemNotify;
					case 259:
						if (null == this.stQueryGuildListReq)
						{
							this.stQueryGuildListReq = new CSQueryGuildListReq();
						}
						return this.stQueryGuildListReq;
					case 260:
						if (null == this.stQueryGuildListRsp)
						{
							this.stQueryGuildListRsp = new CSQueryGuildListRsp();
						}
						return this.stQueryGuildListRsp;
					case 261:
						if (null == this.stNewCreateGuildReq)
						{
							this.stNewCreateGuildReq = new CSNewCreateGuildReq();
						}
						return this.stNewCreateGuildReq;
					case 262:
						if (null == this.stNewCreateGuildRsp)
						{
							this.stNewCreateGuildRsp = new CSNewCreateGuildRsp();
						}
						return this.stNewCreateGuildRsp;
					case 263:
						if (null == this.stManagementGuildReq)
						{
							this.stManagementGuildReq = new CSManagementGuildReq();
						}
						return this.stManagementGuildReq;
					case 264:
						if (null == this.stManagementGuildRsp)
						{
							this.stManagementGuildRsp = new CSManagementGuildRsp();
						}
						return this.stManagementGuildRsp;
					case 265:
						if (null == this.stQueryGuildDetailReq)
						{
							this.stQueryGuildDetailReq = new CSQueryGuildDetailReq();
						}
						return this.stQueryGuildDetailReq;
					case 266:
						if (null == this.stQueryGuildDetailRsp)
						{
							this.stQueryGuildDetailRsp = new CSQueryGuildDetailRsp();
						}
						return this.stQueryGuildDetailRsp;
					case 267:
						if (null == this.stGuildHRReq)
						{
							this.stGuildHRReq = new CSGuildHRReq();
						}
						return this.stGuildHRReq;
					case 268:
						if (null == this.stGuildHRRsp)
						{
							this.stGuildHRRsp = new CSGuildHRRsp();
						}
						return this.stGuildHRRsp;
					case 269:
						if (null == this.stGuildHRNotify)
						{
							this.stGuildHRNotify = new CSGuildHRNotify();
						}
						return this.stGuildHRNotify;
					case 270:
						if (null == this.stQueryGuildRankListReq)
						{
							this.stQueryGuildRankListReq = new CSQueryGuildRankListReq();
						}
						return this.stQueryGuildRankListReq;
					case 271:
						if (null == this.stQueryGuildRankListRsp)
						{
							this.stQueryGuildRankListRsp = new CSQueryGuildRankListRsp();
						}
						return this.stQueryGuildRankListRsp;
					case 272:
						if (null == this.stQueryGuildLogReq)
						{
							this.stQueryGuildLogReq = new CSQueryGuildLogReq();
						}
						return this.stQueryGuildLogReq;
					case 273:
						if (null == this.stQueryGuildLogRsp)
						{
							this.stQueryGuildLogRsp = new CSQueryGuildLogRsp();
						}
						return this.stQueryGuildLogRsp;
					case 274:
						if (null == this.stGuildLogNotify)
						{
							this.stGuildLogNotify = new CSGuildLogNotify();
						}
						return this.stGuildLogNotify;
					case 275:
						if (null == this.stQueryGuildMemberReq)
						{
							this.stQueryGuildMemberReq = new CSQueryGuildMemberReq();
						}
						return this.stQueryGuildMemberReq;
					case 276:
						if (null == this.stQueryGuildMemberRsp)
						{
							this.stQueryGuildMemberRsp = new CSQueryGuildMemberRsp();
						}
						return this.stQueryGuildMemberRsp;
					case 277:
						if (null == this.stQueryGuildIDReq)
						{
							this.stQueryGuildIDReq = new CSQueryGuildIDReq();
						}
						return this.stQueryGuildIDReq;
					case 278:
						if (null == this.stQueryGuildIDRsp)
						{
							this.stQueryGuildIDRsp = new CSQueryGuildIDRsp();
						}
						return this.stQueryGuildIDRsp;
					case 279:
						if (null == this.stGuildMemberSignReq)
						{
							this.stGuildMemberSignReq = new CSGuildMemberSignReq();
						}
						return this.stGuildMemberSignReq;
					case 280:
						if (null == this.stGuildMemberSignRsp)
						{
							this.stGuildMemberSignRsp = new CSGuildMemberSignRsp();
						}
						return this.stGuildMemberSignRsp;
					case 281:
						if (null == this.stGuildMemberDonateReq)
						{
							this.stGuildMemberDonateReq = new CSGuildMemberDonateReq();
						}
						return this.stGuildMemberDonateReq;
					case 282:
						if (null == this.stGuildMemberDonateRsp)
						{
							this.stGuildMemberDonateRsp = new CSGuildMemberDonateRsp();
						}
						return this.stGuildMemberDonateRsp;
					// Number 284 creates a CSGuildMemberExpendDiamondRsp, stored under the field
					// name stGuildMemberExpenddiamodRsp.
					case 283:
						if (null == this.stGuildMemberExpenddiamodRsp)
						{
							this.stGuildMemberExpenddiamodRsp = new CSGuildMemberExpendDiamondRsp();
						}
						return this.stGuildMemberExpenddiamodRsp;
					case 284:
						if (null == this.stGuildMemberMatchFightRsp)
						{
							this.stGuildMemberMatchFightRsp = new CSGuildMemberMatchFightRsp();
						}
						return this.stGuildMemberMatchFightRsp;
					case 285:
						if (null == this.stManagementGuildNotify)
						{
							this.stManagementGuildNotify = new CSManagementGuildNotify();
						}
						return this.stManagementGuildNotify;
					case 286:
						if (null == this.stGuildLivenessChangeNotify)
						{
							this.stGuildLivenessChangeNotify = new CSGuildLivenessChangeNotify();
						}
						return this.stGuildLivenessChangeNotify;
					case 287:
						if (null == this.stQueryGuildCfgReq)
						{
							this.stQueryGuildCfgReq = new CSQueryGuildCfgReq();
						}
						return this.stQueryGuildCfgReq;
					case 288:
						if (null == this.stQueryGuildCfgRsp)
						{
							this.stQueryGuildCfgRsp = new CSQueryGuildCfgRsp();
						}
						return this.stQueryGuildCfgRsp;
					case 289:
						if (null == this.stGuildMemberLivenessChangeNotify)
						{
							this.stGuildMemberLivenessChangeNotify = new CSGuildMemberLivenessChangeNotify();
						}
						return this.stGuildMemberLivenessChangeNotify;
					case 290:
						if (null == this.stGuildRenameReq)
						{
							this.stGuildRenameReq = new CSGuildRenameReq();
						}
						return this.stGuildRenameReq;
					case 291:
						if (null == this.stGuildRenameRsp)
						{
							this.stGuildRenameRsp = new CSGuildRenameRsp();
						}
						return this.stGuildRenameRsp;
					case 292:
						if (null == this.stGuildDilatationReq)
						{
							this.stGuildDilatationReq = new CSGuildDilatationReq();
						}
						return this.stGuildDilatationReq;
					case 293:
						if (null == this.stGuildDilatationRsp)
						{
							this.stGuildDilatationRsp = new CSGuildDilatationRsp();
						}
						return this.stGuildDilatationRsp;
					case 294:
						if (null == this.stGuildDilatationNotify)
						{
							this.stGuildDilatationNotify = new CSGuildDilatationNotify();
						}
						return this.stGuildDilatationNotify;
					case 295:
						if (null == this.stQueryGuildRankDetailReq)
						{
							this.stQueryGuildRankDetailReq = new CSQueryGuildRankDetailReq();
						}
						return this.stQueryGuildRankDetailReq;
					// Number 297 closes this run. Numbers 298 and 299 have no label.
					case 296:
						if (null == this.stQueryGuildRankDetailRsp)
						{
							this.stQueryGuildRankDetailRsp = new CSQueryGuildRankDetailRsp();
						}
						return this.stQueryGuildRankDetailRsp;
					// Number 300 maps here. It is followed by a continuous run up to number 305.
					case 299:
						if (null == this.stSevenTaskReq)
						{
							this.stSevenTaskReq = new CSSevenTaskReq();
						}
						return this.stSevenTaskReq;
					case 300:
						if (null == this.stSevenTaskRes)
						{
							this.stSevenTaskRes = new CSSevenTaskRes();
						}
						return this.stSevenTaskRes;
					case 301:
						if (null == this.stOlderTaskReq)
						{
							this.stOlderTaskReq = new CSOlderTaskReq();
						}
						return this.stOlderTaskReq;
					case 302:
						if (null == this.stOlderTaskRes)
						{
							this.stOlderTaskRes = new CSOlderTaskRes();
						}
						return this.stOlderTaskRes;
					case 303:
						if (null == this.stActivityUDReq)
						{
							this.stActivityUDReq = new CSActivityUDReq();
						}
						return this.stActivityUDReq;
					// Number 305 closes this run. Numbers 306 through 309 have no label.
					case 304:
						if (null == this.stActivityUDRes)
						{
							this.stActivityUDRes = new CSActivityUDRes();
						}
						return this.stActivityUDRes;
					// Number 310 maps here. The fields stSkinTaskReq and stSkinTaskRes hold
					// CSSkinReq and CSSkinRes.
					case 309:
						if (null == this.stSkinTaskReq)
						{
							this.stSkinTaskReq = new CSSkinReq();
						}
						return this.stSkinTaskReq;
					case 310:
						if (null == this.stSkinTaskRes)
						{
							this.stSkinTaskRes = new CSSkinRes();
						}
						return this.stSkinTaskRes;
					// Number 312 creates a CSPVPNetConditionReport. Numbers 313 through 319 then
					// have no label.
					case 311:
						if (null == this.stPVPNetConditionReport)
						{
							this.stPVPNetConditionReport = new CSPVPNetConditionReport();
						}
						return this.stPVPNetConditionReport;
					// Number 320 is a single case between two gaps. Numbers 321 to 324 also have
					// no label.
					case 319:
						if (null == this.stHandbookNotify)
						{
							this.stHandbookNotify = new CSHandbookNotify();
						}
						return this.stHandbookNotify;
					// Number 325 maps here and starts the liveness gift group, which runs to
					// number 328.
					case 324:
						if (null == this.stGuildLivenessGiftCfgReq)
						{
							this.stGuildLivenessGiftCfgReq = new CSGuildLivenessGiftCfgReq();
						}
						return this.stGuildLivenessGiftCfgReq;
					case 325:
						if (null == this.stGuildLivenessGiftCfgRsp)
						{
							this.stGuildLivenessGiftCfgRsp = new CSGuildLivenessGiftCfgRsp();
						}
						return this.stGuildLivenessGiftCfgRsp;
					case 326:
						if (null == this.stGuildGetLivenessGiftReq)
						{
							this.stGuildGetLivenessGiftReq = new CSGuildGetLivenessGiftReq();
						}
						return this.stGuildGetLivenessGiftReq;
					case 327:
						if (null == this.stGuildGetLivenessGiftRsp)
						{
							this.stGuildGetLivenessGiftRsp = new CSGuildGetLivenessGiftRsp();
						}
						return this.stGuildGetLivenessGiftRsp;
					// Number 330 maps here. Number 329, case 328, has no label.
					case 329:
						if (null == this.stRoleRenameReq)
						{
							this.stRoleRenameReq = new CSRoleRenameReq();
						}
						return this.stRoleRenameReq;
					// Number 331 is followed by the widest gap so far. Numbers 332 through 350,
					// cases 331 to 349, all return null.
					case 330:
						if (null == this.stRoleRenameRsp)
						{
							this.stRoleRenameRsp = new CSRoleRenameRsp();
						}
						return this.stRoleRenameRsp;
					// Number 351 maps here and starts the chat group, after the gap at 332 to 350.
					case 350:
						if (null == this.stChatPrivateReq)
						{
							this.stChatPrivateReq = new CSChatPrivateReq();
						}
						return this.stChatPrivateReq;
					case 351:
						if (null == this.stChatPrivateRes)
						{
							this.stChatPrivateRes = new CSChatPrivateRes();
						}
						return this.stChatPrivateRes;
					case 352:
						if (null == this.stChatZoneReq)
						{
							this.stChatZoneReq = new CSChatZoneReq();
						}
						return this.stChatZoneReq;
					case 353:
						if (null == this.stChatZoneRes)
						{
							this.stChatZoneRes = new CSChatZoneRes();
						}
						return this.stChatZoneRes;
					case 354:
						if (null == this.stChatSelectReq)
						{
							this.stChatSelectReq = new CSChatSelectReq();
						}
						return this.stChatSelectReq;
					// Number 356 closes the chat select pair. Number 357, case 356, has no label.
					case 355:
						if (null == this.stChatSelectRes)
						{
							this.stChatSelectRes = new CSChatSelectRes();
						}
						return this.stChatSelectRes;
					// Number 358 creates a ChatMsgNotify in stChatMsgNotify.
					case 357:
						if (null == this.stChatMsgNotify)
						{
							this.stChatMsgNotify = new ChatMsgNotify();
						}
						return this.stChatMsgNotify;
					case 358:
						if (null == this.stChatRemoveUsrChatMsgNotify)
						{
							this.stChatRemoveUsrChatMsgNotify = new CSChatRemoveUsrChatMsgNotify();
						}
						return this.stChatRemoveUsrChatMsgNotify;
					case 359:
						if (null == this.stRoomReq)
						{
							this.stRoomReq = new CSRoomReq();
						}
						return this.stRoomReq;
					case 360:
						if (null == this.stRoomRsp)
						{
							this.stRoomRsp = new CSRoomRsp();
						}
						return this.stRoomRsp;
					case 361:
						if (null == this.stRoomNotify)
						{
							this.stRoomNotify = new CSRoomNotify();
						}
						return this.stRoomNotify;
					case 362:
						if (null == this.stChatGuildReq)
						{
							this.stChatGuildReq = new CSChatGuildReq();
						}
						return this.stChatGuildReq;
					case 363:
						if (null == this.stChatGuildRes)
						{
							this.stChatGuildRes = new CSChatGuildRes();
						}
						return this.stChatGuildRes;
					case 364:
						if (null == this.stChatSwitchReq)
						{
							this.stChatSwitchReq = new CSChatSwitchReq();
						}
						return this.stChatSwitchReq;
					// Number 366 closes this run. Numbers 367 through 369 have no label.
					case 365:
						if (null == this.stChatSwitchRes)
						{
							this.stChatSwitchRes = new CSChatSwitchRes();
						}
						return this.stChatSwitchRes;
					// Number 370 maps here and starts the team group of three, running to number
					// 372.
					case 369:
						if (null == this.stTeamReq)
						{
							this.stTeamReq = new CSTeamReq();
						}
						return this.stTeamReq;
					case 370:
						if (null == this.stTeamRsp)
						{
							this.stTeamRsp = new CSTeamRsp();
						}
						return this.stTeamRsp;
					// Number 372 closes the team group. Numbers 373 through 379 have no label.
					case 371:
						if (null == this.stTeamNotify)
						{
							this.stTeamNotify = new CSTeamNotify();
						}
						return this.stTeamNotify;
					// Number 380 maps here. The Mtt group runs to number 382.
					case 379:
						if (null == this.stMttGameReq)
						{
							this.stMttGameReq = new CSMttGameReq();
						}
						return this.stMttGameReq;
					case 380:
						if (null == this.stMttGameRsp)
						{
							this.stMttGameRsp = new CSMttGameRsp();
						}
						return this.stMttGameRsp;
					// Number 382 closes the Mtt group. Numbers 383 through 385 have no label.
					case 381:
						if (null == this.stMttGameNotify)
						{
							this.stMttGameNotify = new CSMttGameNotify();
						}
						return this.stMttGameNotify;
					// Number 386 maps here. The handshake and in-game reconnect cases run to
					// number 389.
					case 385:
						if (null == this.stPvpSvrHandShakeReq)
						{
							this.stPvpSvrHandShakeReq = new CSPvpSvrHandShakeReq();
						}
						return this.stPvpSvrHandShakeReq;
					case 386:
						if (null == this.stPvpSvrHandShakeRsp)
						{
							this.stPvpSvrHandShakeRsp = new CSPvpSvrHandShakeRsp();
						}
						return this.stPvpSvrHandShakeRsp;
					// Number 388 creates a CSPvpInGameReconnectReq and stores it in
					// stInGameReconnectReq.
					case 387:
						if (null == this.stInGameReconnectReq)
						{
							this.stInGameReconnectReq = new CSPvpInGameReconnectReq();
						}
						return this.stInGameReconnectReq;
					// Number 389 is the last case before the largest gap. Numbers 390 through 500,
					// cases 389 to 499, are 111 numbers that all return null.
					case 388:
						if (null == this.stInGameReconnectRsp)
						{
							this.stInGameReconnectRsp = new CSPvpInGameReconnectRsp();
						}
						return this.stInGameReconnectRsp;
					// Number 501 maps here, after the 111-number gap. From 501 to 508 every number
					// has a case.
					case 500:
						if (null == this.stMatchReq)
						{
							this.stMatchReq = new CSMatchReq();
						}
						return this.stMatchReq;
					case 501:
						if (null == this.stMatchRes)
						{
							this.stMatchRes = new CSMatchRes();
						}
						return this.stMatchRes;
					case 502:
						if (null == this.stMatchNotify)
						{
							this.stMatchNotify = new CSMatchNotify();
						}
						return this.stMatchNotify;
					case 503:
						if (null == this.stReconnectReq)
						{
							this.stReconnectReq = new CSReconnectReq();
						}
						return this.stReconnectReq;
					case 504:
						if (null == this.stReconnectRsp)
						{
							this.stReconnectRsp = new CSReconnectRsp();
						}
						return this.stReconnectRsp;
					// Number 506 creates the CSReconnectNotify that number 854 also returns.
					// Whichever of the two is requested first creates it.
					case 505:
						if (null == this.stReconnectNotify)
						{
							this.stReconnectNotify = new CSReconnectNotify();
						}
						return this.stReconnectNotify;
					case 506:
						if (null == this.stMultiPveSubLevelSettleNotify)
						{
							this.stMultiPveSubLevelSettleNotify = new CSMultiPveSubLevelSettleNotify();
						}
						return this.stMultiPveSubLevelSettleNotify;
					// Number 508 closes this run. Numbers 509 through 590, cases 508 to 589, are
					// 82 numbers with no label.
					case 507:
						if (null == this.stMultiPveEndSettleNotify)
						{
							this.stMultiPveEndSettleNotify = new CSMultiPveEndSettleNotify();
						}
						return this.stMultiPveEndSettleNotify;
					// Number 591 maps here. Numbers 591 and 592 form a pair, followed by a gap at
					// 593 to 600.
					case 590:
						if (null == this.stGetPvpBattleRecordReq)
						{
							this.stGetPvpBattleRecordReq = new CSGetPvPBattleRecordReq();
						}
						return this.stGetPvpBattleRecordReq;
					case 591:
						if (null == this.stGetPvpBattleRecordRsp)
						{
							this.stGetPvpBattleRecordRsp = new CSGetPvPBattleRecordRsp();
						}
						return this.stGetPvpBattleRecordRsp;
					// Number 601 maps here. From 601 through 630 every number has a case.
					case 600:
						if (null == this.stPvpDailyShopCfgReq)
						{
							this.stPvpDailyShopCfgReq = new CSPvpDailyShopCfgReq();
						}
						return this.stPvpDailyShopCfgReq;
					case 601:
						if (null == this.stPvpDailyShopCfgRsp)
						{
							this.stPvpDailyShopCfgRsp = new CSPvpDailyShopCfgRsp();
						}
						return this.stPvpDailyShopCfgRsp;
					case 602:
						if (null == this.stPvpWeeklyShopCfgReq)
						{
							this.stPvpWeeklyShopCfgReq = new CSPvpWeeklyShopCfgReq();
						}
						return this.stPvpWeeklyShopCfgReq;
					case 603:
						if (null == this.stPvpWeeklyShopCfgRsp)
						{
							this.stPvpWeeklyShopCfgRsp = new CSPvpWeeklyShopCfgRsp();
						}
						return this.stPvpWeeklyShopCfgRsp;
					case 604:
						if (null == this.stPvpDailyShopCfgUpdateReq)
						{
							this.stPvpDailyShopCfgUpdateReq = new CSPvpDailyShopCfgUpdateReq();
						}
						return this.stPvpDailyShopCfgUpdateReq;
					case 605:
						if (null == this.stPvpDailyShopCfgUpdateRsp)
						{
							this.stPvpDailyShopCfgUpdateRsp = new CSPvpDailyShopCfgUpdateRsp();
						}
						return this.stPvpDailyShopCfgUpdateRsp;
					case 606:
						if (null == this.stOflnEvtReq)
						{
							this.stOflnEvtReq = new CSOflnEvtReq();
						}
						return this.stOflnEvtReq;
					case 607:
						if (null == this.stOflnEvtRes)
						{
							this.stOflnEvtRes = new CSOflnEvtRes();
						}
						return this.stOflnEvtRes;
					case 608:
						if (null == this.stFreeMoveReq)
						{
							this.stFreeMoveReq = new CSFreeMoveReq();
						}
						return this.stFreeMoveReq;
					case 609:
						if (null == this.stFreeMoveRsp)
						{
							this.stFreeMoveRsp = new CSFreeMoveRsp();
						}
						return this.stFreeMoveRsp;
					case 610:
						if (null == this.stFreeMoveNotify)
						{
							this.stFreeMoveNotify = new CSFreeMoveNotify();
						}
						return this.stFreeMoveNotify;
					case 611:
						if (null == this.stSceneRaycastReq)
						{
							this.stSceneRaycastReq = new CSSceneRaycastReq();
						}
						return this.stSceneRaycastReq;
					case 612:
						if (null == this.stSceneRaycastRsp)
						{
							this.stSceneRaycastRsp = new CSSceneRaycastRsp();
						}
						return this.stSceneRaycastRsp;
					case 613:
						if (null == this.stNavRaycastReq)
						{
							this.stNavRaycastReq = new CSNavRaycastReq();
						}
						return this.stNavRaycastReq;
					case 614:
						if (null == this.stNavRaycastRsp)
						{
							this.stNavRaycastRsp = new CSNavRaycastRsp();
						}
						return this.stNavRaycastRsp;
					case 615:
						if (null == this.stJumpReq)
						{
							this.stJumpReq = new CSJumpReq();
						}
						return this.stJumpReq;
					case 616:
						if (null == this.stJumpNotify)
						{
							this.stJumpNotify = new CSJumpNotify();
						}
						return this.stJumpNotify;
					case 617:
						if (null == this.stSimpleFreeMoveReq)
						{
							this.stSimpleFreeMoveReq = new CSSimpleFreeMoveReq();
						}
						return this.stSimpleFreeMoveReq;
					case 618:
						if (null == this.stSimpleFreeMoveNotify)
						{
							this.stSimpleFreeMoveNotify = new CSSimpleFreeMoveNotify();
						}
						return this.stSimpleFreeMoveNotify;
					case 619:
						if (null == this.stBatchFreeMoveNotify)
						{
							this.stBatchFreeMoveNotify = new CSBatchFreeMoveNotify();
						}
						return this.stBatchFreeMoveNotify;
					case 620:
						if (null == this.stFActivityCfgReq)
						{
							this.stFActivityCfgReq = new CSFestivalActivityCfgReq();
						}
						return this.stFActivityCfgReq;
					case 621:
						if (null == this.stFActivityCfgRsp)
						{
							this.stFActivityCfgRsp = new CSFestivalActivityCfgRsp();
						}
						return this.stFActivityCfgRsp;
					case 622:
						if (null == this.stFActivityChlgReq)
						{
							this.stFActivityChlgReq = new CSFestivalStartChlgReq();
						}
						return this.stFActivityChlgReq;
					case 623:
						if (null == this.stFActivityChlgRsp)
						{
							this.stFActivityChlgRsp = new CSFestivalStartChlgRsp();
						}
						return this.stFActivityChlgRsp;
					case 624:
						if (null == this.stFActivityChlgEndReq)
						{
							this.stFActivityChlgEndReq = new CSFestivalEndChlgReq();
						}
						return this.stFActivityChlgEndReq;
					case 625:
						if (null == this.stFActivityChlgEndRsp)
						{
							this.stFActivityChlgEndRsp = new CSFestivalEndChlgRsp();
						}
						return this.stFActivityChlgEndRsp;
					case 626:
						if (null == this.stFActivityChestOnReq)
						{
							this.stFActivityChestOnReq = new CSFestivalChestOnReq();
						}
						return this.stFActivityChestOnReq;
					case 627:
						if (null == this.stFActivityChestOnRsp)
						{
							this.stFActivityChestOnRsp = new CSFestivalChestOnRsp();
						}
						return this.stFActivityChestOnRsp;
					case 628:
						if (null == this.stFActivityReliveReq)
						{
							this.stFActivityReliveReq = new CSFActivityReliveReq();
						}
						return this.stFActivityReliveReq;
					// Number 630 closes this run. Numbers 631 through 650, cases 630 to 649, have
					// no label.
					case 629:
						if (null == this.stFActivityReliveRsp)
						{
							this.stFActivityReliveRsp = new CSFActivityReliveRsp();
						}
						return this.stFActivityReliveRsp;
					// Number 651 maps here. The user setting, version, month sign and VIP gift
					// cases run to number 662.
					case 650:
						if (null == this.stUsrSettingQueryReq)
						{
							this.stUsrSettingQueryReq = new CSUsrSettingQueryReq();
						}
						return this.stUsrSettingQueryReq;
					case 651:
						if (null == this.stUsrSettingQueryRsp)
						{
							this.stUsrSettingQueryRsp = new CSUsrSettingQueryRsp();
						}
						return this.stUsrSettingQueryRsp;
					case 652:
						if (null == this.stUsrSettingUploadReq)
						{
							this.stUsrSettingUploadReq = new CSUsrSettingUploadReq();
						}
						return this.stUsrSettingUploadReq;
					case 653:
						if (null == this.stUsrSettingUploadRsp)
						{
							this.stUsrSettingUploadRsp = new CSUsrSettingUploadRsp();
						}
						return this.stUsrSettingUploadRsp;
					case 654:
						if (null == this.stUsrSpecialVersionReq)
						{
							this.stUsrSpecialVersionReq = new CSUsrSpecialVersionReq();
						}
						return this.stUsrSpecialVersionReq;
					case 655:
						if (null == this.stUsrSpecialVersionRsp)
						{
							this.stUsrSpecialVersionRsp = new CSUsrSpecialVersionRsp();
						}
						return this.stUsrSpecialVersionRsp;
					case 656:
						if (null == this.stMonthSignAwardCfgReq)
						{
							this.stMonthSignAwardCfgReq = new CSUsrMonthSignCfgReq();
						}
						return this.stMonthSignAwardCfgReq;
					case 657:
						if (null == this.stMonthSignAwardCfgRsp)
						{
							this.stMonthSignAwardCfgRsp = new CSUsrMonthSignCfgRsp();
						}
						return this.stMonthSignAwardCfgRsp;
					case 658:
						if (null == this.stUsrVipGiftFlagReq)
						{
							this.stUsrVipGiftFlagReq = new CSUsrVipGiftFlagReq();
						}
						return this.stUsrVipGiftFlagReq;
					case 659:
						if (null == this.stUsrVipGiftFlagRsp)
						{
							this.stUsrVipGiftFlagRsp = new CSUsrVipGiftFlagRsp();
						}
						return this.stUsrVipGiftFlagRsp;
					case 660:
						if (null == this.stUsrVipGiftGetReq)
						{
							this.stUsrVipGiftGetReq = new CSUsrVipGiftGetReq();
						}
						return this.stUsrVipGiftGetReq;
					// Number 662 closes this run. Numbers 663 and 664, cases 662 and 663, have no
					// label.
					case 661:
						if (null == this.stUsrVipGiftGetRsp)
						{
							this.stUsrVipGiftGetRsp = new CSUsrVipGiftGetRsp();
						}
						return this.stUsrVipGiftGetRsp;
					// Number 665 is a single case, followed by a gap at 666 to 670.
					case 664:
						if (null == this.stSkipChlgRsp)
						{
							this.stSkipChlgRsp = new CSSkipChlgRsp();
						}
						return this.stSkipChlgRsp;
					// Number 671 maps here. The report and crusade pairs run to number 674.
					case 670:
						if (null == this.stReportReq)
						{
							this.stReportReq = new CSReportReq();
						}
						return this.stReportReq;
					case 671:
						if (null == this.stReportRes)
						{
							this.stReportRes = new CSReportRes();
						}
						return this.stReportRes;
					case 672:
						if (null == this.stCrusadeReq)
						{
							this.stCrusadeReq = new CSCrusadeReq();
						}
						return this.stCrusadeReq;
					// Number 674 closes this run. Numbers 675 through 679 have no label.
					case 673:
						if (null == this.stCrusadeRes)
						{
							this.stCrusadeRes = new CSCrusadeRes();
						}
						return this.stCrusadeRes;
					// Number 680 creates a CSUpdateQQPlatVIPReq in stUpdateQQPlatVIP. From 680
					// through 712 every number has a case.
					case 679:
						if (null == this.stUpdateQQPlatVIP)
						{
							this.stUpdateQQPlatVIP = new CSUpdateQQPlatVIPReq();
						}
						return this.stUpdateQQPlatVIP;
					case 680:
						if (null == this.stGetPlatActivityReq)
						{
							this.stGetPlatActivityReq = new CSGetPlatActivityReq();
						}
						return this.stGetPlatActivityReq;
					case 681:
						if (null == this.stGetPlatActivityRsp)
						{
							this.stGetPlatActivityRsp = new CSGetPlatActivityRsp();
						}
						return this.stGetPlatActivityRsp;
					case 682:
						if (null == this.stReportAntiCheatDataReq)
						{
							this.stReportAntiCheatDataReq = new CSReportAntiCheatDataReq();
						}
						return this.stReportAntiCheatDataReq;
					case 683:
						if (null == this.stNotifyReportAntiCheatData)
						{
							this.stNotifyReportAntiCheatData = new CSNotifyReportAntiCheatData();
						}
						return this.stNotifyReportAntiCheatData;
					case 684:
						if (null == this.stWxSwiftReq)
						{
							this.stWxSwiftReq = new CSWxSwiftGameReq();
						}
						return this.stWxSwiftReq;
					// Number 686 fills stWxSwfitRsp with a CSWxSwiftGameRsp.
					case 685:
						if (null == this.stWxSwfitRsp)
						{
							this.stWxSwfitRsp = new CSWxSwiftGameRsp();
						}
						return this.stWxSwfitRsp;
					case 686:
						if (null == this.stLbsReq)
						{
							this.stLbsReq = new CSLbsReq();
						}
						return this.stLbsReq;
					case 687:
						if (null == this.stLbsRes)
						{
							this.stLbsRes = new CSLbsRes();
						}
						return this.stLbsRes;
					case 688:
						if (null == this.stEquipSchemeReq)
						{
							this.stEquipSchemeReq = new CSEquipSchemeGameReq();
						}
						return this.stEquipSchemeReq;
					case 689:
						if (null == this.stEquipSchemeRsp)
						{
							this.stEquipSchemeRsp = new CSEquipSchemeGameRsp();
						}
						return this.stEquipSchemeRsp;
					case 690:
						if (null == this.stGiftInvitationReq)
						{
							this.stGiftInvitationReq = new CSGiftInvitationGameReq();
						}
						return this.stGiftInvitationReq;
					case 691:
						if (null == this.stGiftInvitationRsp)
						{
							this.stGiftInvitationRsp = new CSGiftInvitationGameRsp();
						}
						return this.stGiftInvitationRsp;
					case 692:
						if (null == this.stLbsDailyTimesReq)
						{
							this.stLbsDailyTimesReq = new CSLbsDailyTimesReq();
						}
						return this.stLbsDailyTimesReq;
					case 693:
						if (null == this.stLbsDailyTimesRes)
						{
							this.stLbsDailyTimesRes = new CSLbsDailyTimesRes();
						}
						return this.stLbsDailyTimesRes;
					case 694:
						if (null == this.stGlobalFuncSwitchReq)
						{
							this.stGlobalFuncSwitchReq = new CSGlobalFuncSwitchReq();
						}
						return this.stGlobalFuncSwitchReq;
					case 695:
						if (null == this.stGlobalFuncSwitchRes)
						{
							this.stGlobalFuncSwitchRes = new CSGlobalFuncSwitchRes();
						}
						return this.stGlobalFuncSwitchRes;
					case 696:
						if (null == this.stLbsShakeNotify)
						{
							this.stLbsShakeNotify = new CSLbsShakeNotify();
						}
						return this.stLbsShakeNotify;
					case 697:
						if (null == this.stGiftInvitationNotify)
						{
							this.stGiftInvitationNotify = new CSGiftInvitationGameNotify();
						}
						return this.stGiftInvitationNotify;
					case 698:
						if (null == this.stGlobalCfgReq)
						{
							this.stGlobalCfgReq = new CSGlobalCfgReq();
						}
						return this.stGlobalCfgReq;
					case 699:
						if (null == this.stGlobalCfgRsp)
						{
							this.stGlobalCfgRsp = new CSGlobalCfgRsp();
						}
						return this.stGlobalCfgRsp;
					case 700:
						if (null == this.stArmerSchemeReq)
						{
							this.stArmerSchemeReq = new CSArmerSchemeReq();
						}
						return this.stArmerSchemeReq;
					case 701:
						if (null == this.stArmerSchemeRsp)
						{
							this.stArmerSchemeRsp = new CSArmerSchemeRsp();
						}
						return this.stArmerSchemeRsp;
					case 702:
						if (null == this.stBatchSellReq)
						{
							this.stBatchSellReq = new CSBatchSellReq();
						}
						return this.stBatchSellReq;
					case 703:
						if (null == this.stBatchSellRsp)
						{
							this.stBatchSellRsp = new CSBatchSellRsp();
						}
						return this.stBatchSellRsp;
					case 704:
						if (null == this.stBatchWeaponDecomposeReq)
						{
							this.stBatchWeaponDecomposeReq = new CSBatchWeaponDecomposeReq();
						}
						return this.stBatchWeaponDecomposeReq;
					case 705:
						if (null == this.stBatchWeaponDecomposeRsp)
						{
							this.stBatchWeaponDecomposeRsp = new CSBatchWeaponDecomposeRsp();
						}
						return this.stBatchWeaponDecomposeRsp;
					case 706:
						if (null == this.stListReplayFileReq)
						{
							this.stListReplayFileReq = new CSListReplayFileReq();
						}
						return this.stListReplayFileReq;
					case 707:
						if (null == this.stListReplayFileRsp)
						{
							this.stListReplayFileRsp = new CSListReplayFileRsp();
						}
						return this.stListReplayFileRsp;
					case 708:
						if (null == this.stGetReplayDetailReq)
						{
							this.stGetReplayDetailReq = new CSGetReplayDetailReq();
						}
						return this.stGetReplayDetailReq;
					case 709:
						if (null == this.stGetReplayDetailRsp)
						{
							this.stGetReplayDetailRsp = new CSGetReplayDetailRsp();
						}
						return this.stGetReplayDetailRsp;
					// Number 711 creates a CSRoleChangeNotifyRes in stRoleChageNotify.
					case 710:
						if (null == this.stRoleChageNotify)
						{
							this.stRoleChageNotify = new CSRoleChangeNotifyRes();
						}
						return this.stRoleChageNotify;
					// Number 712 closes this run. Numbers 713 through 720 have no label.
					case 711:
						if (null == this.stEquipSchemeNotify)
						{
							this.stEquipSchemeNotify = new CSEquipSchemeGameNotify();
						}
						return this.stEquipSchemeNotify;
					// Number 721 maps here. The pair at 721 and 722 is followed by a gap at 723 to
					// 730.
					case 720:
						if (null == this.stShareAddReq)
						{
							this.stShareAddReq = new CSShareAddReq();
						}
						return this.stShareAddReq;
					case 721:
						if (null == this.stShareAddRsp)
						{
							this.stShareAddRsp = new CSShareAddRsp();
						}
						return this.stShareAddRsp;
					// Number 731 maps here. The forbidden-level and onlook cases run without a gap
					// to number 743.
					case 730:
						if (null == this.stQueryLevelIdForbiddenReq)
						{
							this.stQueryLevelIdForbiddenReq = new CSQueryLevelIdForbiddenReq();
						}
						return this.stQueryLevelIdForbiddenReq;
					case 731:
						if (null == this.stQueryLevelIdForbiddenRsp)
						{
							this.stQueryLevelIdForbiddenRsp = new CSQueryLevelIdForbiddenRsp();
						}
						return this.stQueryLevelIdForbiddenRsp;
					case 732:
						if (null == this.stInGameOnlookChangeTargetReq)
						{
							this.stInGameOnlookChangeTargetReq = new CSInGameOnlookChangeTargetReq();
						}
						return this.stInGameOnlookChangeTargetReq;
					case 733:
						if (null == this.stInGameOnlookChangeTargetRsp)
						{
							this.stInGameOnlookChangeTargetRsp = new CSInGameOnlookChangeTargetRsp();
						}
						return this.stInGameOnlookChangeTargetRsp;
					case 734:
						if (null == this.stInGameOnlookChangeTargetNotify)
						{
							this.stInGameOnlookChangeTargetNotify = new CSInGameOnlookChangeTargetNotify();
						}
						return this.stInGameOnlookChangeTargetNotify;
					case 735:
						if (null == this.stInGameOnlookChangeTargetReport)
						{
							this.stInGameOnlookChangeTargetReport = new CSInGameOnlookChangeTargetReport();
						}
						return this.stInGameOnlookChangeTargetReport;
					case 736:
						if (null == this.stInGamesOnlookBatchTransitReport)
						{
							this.stInGamesOnlookBatchTransitReport = new CSInGamesOnlookBatchTransitReport();
						}
						return this.stInGamesOnlookBatchTransitReport;
					case 737:
						if (null == this.stInGameOnlookBatchTransitNotify)
						{
							this.stInGameOnlookBatchTransitNotify = new CSInGameOnlookBatchTransitNotify();
						}
						return this.stInGameOnlookBatchTransitNotify;
					case 738:
						if (null == this.stInGameOnlookStopBatchTransitNotify)
						{
							this.stInGameOnlookStopBatchTransitNotify = new CSInGameOnlookStopBatchTransitNotify();
						}
						return this.stInGameOnlookStopBatchTransitNotify;
					case 739:
						if (null == this.stInGameOnlookLeaveGameNotify)
						{
							this.stInGameOnlookLeaveGameNotify = new CSInGameOnlookLeaveGameNotify();
						}
						return this.stInGameOnlookLeaveGameNotify;
					case 740:
						if (null == this.stInGameOnlookFinishLoadMapReport)
						{
							this.stInGameOnlookFinishLoadMapReport = new CSInGameOnlookFinishLoadMapReport();
						}
						return this.stInGameOnlookFinishLoadMapReport;
					case 741:
						if (null == this.stInGameOnlookFinishLoadMapNotify)
						{
							this.stInGameOnlookFinishLoadMapNotify = new CSInGameOnlookFinishLoadMapNotify();
						}
						return this.stInGameOnlookFinishLoadMapNotify;
					// Number 743 closes the onlook group. Numbers 744 through 750, cases 743 to
					// 749, have no label.
					case 742:
						if (null == this.stInGameOnlookHeartBeatNotify)
						{
							this.stInGameOnlookHeartBeatNotify = new CSInGameOnlookHeartBeatNotify();
						}
						return this.stInGameOnlookHeartBeatNotify;
					// Number 751 maps here. From 751 through 763 every number has a case.
					case 750:
						if (null == this.stRoleSetOBFlagReq)
						{
							this.stRoleSetOBFlagReq = new CSRoleSetOBFlagReq();
						}
						return this.stRoleSetOBFlagReq;
					case 751:
						if (null == this.stRoleSetOBFlagRsp)
						{
							this.stRoleSetOBFlagRsp = new CSRoleSetOBFlagRsp();
						}
						return this.stRoleSetOBFlagRsp;
					case 752:
						if (null == this.stLmOpReq)
						{
							this.stLmOpReq = new CSLmOpReq();
						}
						return this.stLmOpReq;
					case 753:
						if (null == this.stLmOpRsp)
						{
							this.stLmOpRsp = new CSLmOpRsp();
						}
						return this.stLmOpRsp;
					// Number 755 creates a RecvingInfo for stSetRecvingInfoReq. Number 758 below
					// creates a second RecvingInfo in its own field.
					case 754:
						if (null == this.stSetRecvingInfoReq)
						{
							this.stSetRecvingInfoReq = new RecvingInfo();
						}
						return this.stSetRecvingInfoReq;
					case 755:
						if (null == this.stSetRecvingInfoRet)
						{
							this.stSetRecvingInfoRet = new CSSetRecvingInfoRes();
						}
						return this.stSetRecvingInfoRet;
					case 756:
						if (null == this.stGetRecvingInfoReq)
						{
							this.stGetRecvingInfoReq = new CSGetRecvingInfoReq();
						}
						return this.stGetRecvingInfoReq;
					// Number 758 creates its own RecvingInfo, so the get result never overwrites
					// the set request held from number 755.
					case 757:
						if (null == this.stGetRecvingInfoRes)
						{
							this.stGetRecvingInfoRes = new RecvingInfo();
						}
						return this.stGetRecvingInfoRes;
					case 758:
						if (null == this.stWeaponSkinBindReq)
						{
							this.stWeaponSkinBindReq = new CSWeaponSkinBindReq();
						}
						return this.stWeaponSkinBindReq;
					case 759:
						if (null == this.stWeaponSkinBindRsp)
						{
							this.stWeaponSkinBindRsp = new CSWeaponSkinBindRsp();
						}
						return this.stWeaponSkinBindRsp;
					case 760:
						if (null == this.stWeaponSkinStateNotify)
						{
							this.stWeaponSkinStateNotify = new CSWeaponSkinStateNotify();
						}
						return this.stWeaponSkinStateNotify;
					case 761:
						if (null == this.stBatchGetImageUrlReq)
						{
							this.stBatchGetImageUrlReq = new CSBatchGetImageUrlReq();
						}
						return this.stBatchGetImageUrlReq;
					// Number 763 closes this run. Number 764, case 763, has no label.
					case 762:
						if (null == this.stBatchGetImageUrlNotify)
						{
							this.stBatchGetImageUrlNotify = new CSBatchGetImageUrlNotify();
						}
						return this.stBatchGetImageUrlNotify;
					// Number 765 maps here. The one-click upgrade group runs to number 768, and
					// number 769 then has no label.
					case 764:
						if (null == this.stOneclickUpgradeInfoReq)
						{
							this.stOneclickUpgradeInfoReq = new CSOneclickUpgradeInfoReq();
						}
						return this.stOneclickUpgradeInfoReq;
					case 765:
						if (null == this.stOneclickUpgradeInfoRsp)
						{
							this.stOneclickUpgradeInfoRsp = new CSOneclickUpgradeInfoRsp();
						}
						return this.stOneclickUpgradeInfoRsp;
					case 766:
						if (null == this.stOneclickUpgradeGradeReq)
						{
							this.stOneclickUpgradeGradeReq = new CSOneclickUpgradeGradeReq();
						}
						return this.stOneclickUpgradeGradeReq;
					case 767:
						if (null == this.stOneclickUpgradeGradeRsp)
						{
							this.stOneclickUpgradeGradeRsp = new CSOneclickUpgradeGradeRsp();
						}
						return this.stOneclickUpgradeGradeRsp;
					// Number 770 maps here, after the one-number gap at 769.
					case 769:
						if (null == this.stOtherComposeDailyLimitReq)
						{
							this.stOtherComposeDailyLimitReq = new CSOtherComposeDailyLimitReq();
						}
						return this.stOtherComposeDailyLimitReq;
					case 770:
						if (null == this.stOtherComposeDailyLimitRsp)
						{
							this.stOtherComposeDailyLimitRsp = new CSOtherComposeDailyLimitRsp();
						}
						return this.stOtherComposeDailyLimitRsp;
					case 771:
						if (null == this.stPVPModeReq)
						{
							this.stPVPModeReq = new CSPVPModeReq();
						}
						return this.stPVPModeReq;
					case 772:
						if (null == this.stPVPModeRsp)
						{
							this.stPVPModeRsp = new CSPVPModeRsp();
						}
						return this.stPVPModeRsp;
					// Number 774 creates a CSPVPModeNtf. Number 775, case 774, has no label.
					case 773:
						if (null == this.stPVPModeNtf)
						{
							this.stPVPModeNtf = new CSPVPModeNtf();
						}
						return this.stPVPModeNtf;
					// Number 776 maps here. From 776 through 799 every number has a case.
					case 775:
						if (null == this.stMatExchangeTableReq)
						{
							this.stMatExchangeTableReq = new CSMatExchangeTableReq();
						}
						return this.stMatExchangeTableReq;
					case 776:
						if (null == this.stMatExchangeTableRsp)
						{
							this.stMatExchangeTableRsp = new CSMatExchangeTableRsp();
						}
						return this.stMatExchangeTableRsp;
					case 777:
						if (null == this.stSavePlayerSetInviteTimeReq)
						{
							this.stSavePlayerSetInviteTimeReq = new CSSavePlayerSetInviteTimeReq();
						}
						return this.stSavePlayerSetInviteTimeReq;
					case 778:
						if (null == this.stSavePlayerSetInviteTimeRsp)
						{
							this.stSavePlayerSetInviteTimeRsp = new CSSavePlayerSetInviteTimeRsp();
						}
						return this.stSavePlayerSetInviteTimeRsp;
					case 779:
						if (null == this.stSavePlayerGetPlayerListReq)
						{
							this.stSavePlayerGetPlayerListReq = new CSSavePlayerGetPlayerListReq();
						}
						return this.stSavePlayerGetPlayerListReq;
					case 780:
						if (null == this.stSavePlayerGetPlayerListRsp)
						{
							this.stSavePlayerGetPlayerListRsp = new CSSavePlayerGetPlayerListRsp();
						}
						return this.stSavePlayerGetPlayerListRsp;
					case 781:
						if (null == this.stSavePlayerGetSavedDataReq)
						{
							this.stSavePlayerGetSavedDataReq = new CSSavePlayerGetSavedDataReq();
						}
						return this.stSavePlayerGetSavedDataReq;
					case 782:
						if (null == this.stSavePlayerGetSavedDataRsp)
						{
							this.stSavePlayerGetSavedDataRsp = new CSSavePlayerGetSavedDataRsp();
						}
						return this.stSavePlayerGetSavedDataRsp;
					case 783:
						if (null == this.stSavePlayerGetAwardReq)
						{
							this.stSavePlayerGetAwardReq = new CSSavePlayerGetAwardReq();
						}
						return this.stSavePlayerGetAwardReq;
					// Number 785 creates a CSSavePlayerGetAwardRsp, stored under
					// stSavePlayerGetAwradRsp.
					case 784:
						if (null == this.stSavePlayerGetAwradRsp)
						{
							this.stSavePlayerGetAwradRsp = new CSSavePlayerGetAwardRsp();
						}
						return this.stSavePlayerGetAwradRsp;
					case 785:
						if (null == this.stSavePlayerGetDailyAwardReq)
						{
							this.stSavePlayerGetDailyAwardReq = new CSSavePlayerGetDailyAwardReq();
						}
						return this.stSavePlayerGetDailyAwardReq;
					case 786:
						if (null == this.stSavePlayerGetDailyAwardRsp)
						{
							this.stSavePlayerGetDailyAwardRsp = new CSSavePlayerGetDailyAwardRsp();
						}
						return this.stSavePlayerGetDailyAwardRsp;
					case 787:
						if (null == this.stRandTaskGetAwardReq)
						{
							this.stRandTaskGetAwardReq = new CSRandTaskGetAwardReq();
						}
						return this.stRandTaskGetAwardReq;
					case 788:
						if (null == this.stRandTaskGetAwardRes)
						{
							this.stRandTaskGetAwardRes = new CSRandTaskGetAwardRes();
						}
						return this.stRandTaskGetAwardRes;
					case 789:
						if (null == this.stRandTaskOneNotify)
						{
							this.stRandTaskOneNotify = new CSRandTaskOneNotify();
						}
						return this.stRandTaskOneNotify;
					case 790:
						if (null == this.stGetAnniversaryDescReq)
						{
							this.stGetAnniversaryDescReq = new CSGetAnniversaryDescReq();
						}
						return this.stGetAnniversaryDescReq;
					case 791:
						if (null == this.stGetAnniversaryDescRsp)
						{
							this.stGetAnniversaryDescRsp = new CSGetAnniversaryDescRsp();
						}
						return this.stGetAnniversaryDescRsp;
					case 792:
						if (null == this.stGetAnniversaryPlanReq)
						{
							this.stGetAnniversaryPlanReq = new CSGetAnniversaryPlanReq();
						}
						return this.stGetAnniversaryPlanReq;
					case 793:
						if (null == this.stGetAnniversaryPlanRsp)
						{
							this.stGetAnniversaryPlanRsp = new CSGetAnniversaryPlanRsp();
						}
						return this.stGetAnniversaryPlanRsp;
					case 794:
						if (null == this.stTitleGetListReq)
						{
							this.stTitleGetListReq = new CSTitleGetListReq();
						}
						return this.stTitleGetListReq;
					case 795:
						if (null == this.stTitleGetListRsp)
						{
							this.stTitleGetListRsp = new CSTitleGetListRsp();
						}
						return this.stTitleGetListRsp;
					case 796:
						if (null == this.stTitleEquipReq)
						{
							this.stTitleEquipReq = new CSTitleEquipReq();
						}
						return this.stTitleEquipReq;
					case 797:
						if (null == this.stTitleEquipRsp)
						{
							this.stTitleEquipRsp = new CSTitleEquipRsp();
						}
						return this.stTitleEquipRsp;
					// Number 799 closes this run. Numbers 800 and 801, cases 799 and 800, have no
					// label.
					case 798:
						if (null == this.stTitleNotify)
						{
							this.stTitleNotify = new CSTitleNotify();
						}
						return this.stTitleNotify;
					// Number 802 maps here. The anniversary wish and match history cases run to
					// number 805.
					case 801:
						if (null == this.stAnniversaryWishReq)
						{
							this.stAnniversaryWishReq = new CSAnniversaryWishReq();
						}
						return this.stAnniversaryWishReq;
					case 802:
						if (null == this.stAnniversaryWishRsp)
						{
							this.stAnniversaryWishRsp = new CSAnniversaryWishRsp();
						}
						return this.stAnniversaryWishRsp;
					case 803:
						if (null == this.stMatchHistoryReq)
						{
							this.stMatchHistoryReq = new CSMatchHistoryReq();
						}
						return this.stMatchHistoryReq;
					// Number 805 closes this run. Numbers 806 through 810 have no label.
					case 804:
						if (null == this.stMatchHistoryRsp)
						{
							this.stMatchHistoryRsp = new CSMatchHistoryRsp();
						}
						return this.stMatchHistoryRsp;
					// Number 811 maps here. The scheme, alarm and password cases run without a gap
					// to number 826.
					case 810:
						if (null == this.stLansOptSchemeChangeReq)
						{
							this.stLansOptSchemeChangeReq = new CSLansOptSchemeChangeReq();
						}
						return this.stLansOptSchemeChangeReq;
					case 811:
						if (null == this.stLansOptSchemeChangeNtf)
						{
							this.stLansOptSchemeChangeNtf = new CSLansOptSchemeChangeNtf();
						}
						return this.stLansOptSchemeChangeNtf;
					case 812:
						if (null == this.stPVPLansOptKOFChgReq)
						{
							this.stPVPLansOptKOFChgReq = new CSPVPLansOptKOFChgReq();
						}
						return this.stPVPLansOptKOFChgReq;
					case 813:
						if (null == this.stPVPLansOptKOFChgNtf)
						{
							this.stPVPLansOptKOFChgNtf = new CSPVPLansOptKOFChgNtf();
						}
						return this.stPVPLansOptKOFChgNtf;
					case 814:
						if (null == this.stAlarmGetInfoReq)
						{
							this.stAlarmGetInfoReq = new CSAlarmGetInfoReq();
						}
						return this.stAlarmGetInfoReq;
					case 815:
						if (null == this.stAlarmGetInfoRsp)
						{
							this.stAlarmGetInfoRsp = new CSAlarmGetInfoRsp();
						}
						return this.stAlarmGetInfoRsp;
					case 816:
						if (null == this.stAlarmAcceptReq)
						{
							this.stAlarmAcceptReq = new CSAlarmAcceptReq();
						}
						return this.stAlarmAcceptReq;
					case 817:
						if (null == this.stAlarmAcceptRsp)
						{
							this.stAlarmAcceptRsp = new CSAlarmAcceptRsp();
						}
						return this.stAlarmAcceptRsp;
					case 818:
						if (null == this.stSetPasswdReq)
						{
							this.stSetPasswdReq = new CSSetPasswdReq();
						}
						return this.stSetPasswdReq;
					case 819:
						if (null == this.stSetPasswdRsp)
						{
							this.stSetPasswdRsp = new CSSetPasswdRsp();
						}
						return this.stSetPasswdRsp;
					case 820:
						if (null == this.stModifyPasswdReq)
						{
							this.stModifyPasswdReq = new CSModifyPasswdReq();
						}
						return this.stModifyPasswdReq;
					case 821:
						if (null == this.stModifyPasswdRsp)
						{
							this.stModifyPasswdRsp = new CSModifyPasswdRsp();
						}
						return this.stModifyPasswdRsp;
					case 822:
						if (null == this.stCancelPasswdReq)
						{
							this.stCancelPasswdReq = new CSCancelPasswdReq();
						}
						return this.stCancelPasswdReq;
					case 823:
						if (null == this.stCancelPasswdRsp)
						{
							this.stCancelPasswdRsp = new CSCancelPasswdRsp();
						}
						return this.stCancelPasswdRsp;
					case 824:
						if (null == this.stStopCancelPasswdReq)
						{
							this.stStopCancelPasswdReq = new CSStopCancelPasswdReq();
						}
						return this.stStopCancelPasswdReq;
					// Number 826 closes this run. Numbers 827 through 829, cases 826 to 828, have
					// no label.
					case 825:
						if (null == this.stStopCancelPasswdRsp)
						{
							this.stStopCancelPasswdRsp = new CSStopCancelPasswdRsp();
						}
						return this.stStopCancelPasswdRsp;
					// Number 830 maps here. From 830 through 835 every number has a case.
					case 829:
						if (null == this.stNewyearActivityReq)
						{
							this.stNewyearActivityReq = new CSNewyearActivityReq();
						}
						return this.stNewyearActivityReq;
					case 830:
						if (null == this.stNewyearActivityRsp)
						{
							this.stNewyearActivityRsp = new CSNewyearActivityRsp();
						}
						return this.stNewyearActivityRsp;
					case 831:
						if (null == this.stNewyearActivityRewardRsp)
						{
							this.stNewyearActivityRewardRsp = new CSNewyearActivityRewardRsp();
						}
						return this.stNewyearActivityRewardRsp;
					case 832:
						if (null == this.stTitleSetShowFlagReq)
						{
							this.stTitleSetShowFlagReq = new CSTitleSetShowFlagReq();
						}
						return this.stTitleSetShowFlagReq;
					case 833:
						if (null == this.stTitleSetShowFlagRsp)
						{
							this.stTitleSetShowFlagRsp = new CSTitleSetShowFlagRsp();
						}
						return this.stTitleSetShowFlagRsp;
					// Number 835 creates a CSAlarmResultNotify. Numbers 836 through 840 then have
					// no label.
					case 834:
						if (null == this.stAlarmResultNotify)
						{
							this.stAlarmResultNotify = new CSAlarmResultNotify();
						}
						return this.stAlarmResultNotify;
					// Number 841 maps here and starts the BetSolo group, whose six request and
					// response pairs run to number 852.
					case 840:
						if (null == this.stBetSoloCfgReq)
						{
							this.stBetSoloCfgReq = new CSBetSoloCfgReq();
						}
						return this.stBetSoloCfgReq;
					case 841:
						if (null == this.stBetSoloCfgRsp)
						{
							this.stBetSoloCfgRsp = new CSBetSoloCfgRsp();
						}
						return this.stBetSoloCfgRsp;
					case 842:
						if (null == this.stBetSoloDetailReq)
						{
							this.stBetSoloDetailReq = new CSBetSoloDetailReq();
						}
						return this.stBetSoloDetailReq;
					case 843:
						if (null == this.stBetSoloDetailRsp)
						{
							this.stBetSoloDetailRsp = new CSBetSoloDetailRsp();
						}
						return this.stBetSoloDetailRsp;
					case 844:
						if (null == this.stBetSoloMatchReq)
						{
							this.stBetSoloMatchReq = new CSBetSoloMatchReq();
						}
						return this.stBetSoloMatchReq;
					case 845:
						if (null == this.stBetSoloMatchRsp)
						{
							this.stBetSoloMatchRsp = new CSBetSoloMatchRsp();
						}
						return this.stBetSoloMatchRsp;
					case 846:
						if (null == this.stBetSoloSettlReq)
						{
							this.stBetSoloSettlReq = new CSBetSoloSettlReq();
						}
						return this.stBetSoloSettlReq;
					case 847:
						if (null == this.stBetSoloSettlRsp)
						{
							this.stBetSoloSettlRsp = new CSBetSoloSettlRsp();
						}
						return this.stBetSoloSettlRsp;
					case 848:
						if (null == this.stBetSoloCancelMatchReq)
						{
							this.stBetSoloCancelMatchReq = new CSBetSoloCancelMatchReq();
						}
						return this.stBetSoloCancelMatchReq;
					case 849:
						if (null == this.stBetSoloCancelMatchRsp)
						{
							this.stBetSoloCancelMatchRsp = new CSBetSoloCancelMatchRsp();
						}
						return this.stBetSoloCancelMatchRsp;
					case 850:
						if (null == this.stBetSoloTestInfoReq)
						{
							this.stBetSoloTestInfoReq = new CSBetSoloTestInfoReq();
						}
						return this.stBetSoloTestInfoReq;
					// Number 852 closes the BetSolo group. Number 853, case 852, has no label and
					// returns null.
					case 851:
						if (null == this.stBetSoloTestInfoRsp)
						{
							this.stBetSoloTestInfoRsp = new CSBetSoloTestInfoRsp();
						}
						return this.stBetSoloTestInfoRsp;
					// The observer's reconnect notice carries the same record as the player's (number
					// 506) under its own number, so both read stReconnectNotify.
					case 853:
						// This test is shared with number 506, so whichever of the two numbers is
						// requested first creates the CSReconnectNotify, and the other returns it.
						// Number 854 is the top of the accepted range, so no higher number reaches
						// the switch.
						if (null == this.stReconnectNotify)
						{
							this.stReconnectNotify = new CSReconnectNotify();
						}
						return this.stReconnectNotify;
				}
			}
			// Reached for selectors below 1 or above 854, and for gaps inside the range.
			return null;
		}
		/// <summary>
		/// Resolves the record through select, which creates it if absent, then calls the record's
		/// own construct and returns its result. For a number without a case there is nothing to
		/// construct, and the method reports TDR_NO_ERROR. A caller cannot tell from the result
		/// alone whether the number was known.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			// The default result, returned only when select yields null.
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// Calling select here means construct for a number never used before creates the
			// record first, then constructs it.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				// The record's own result is returned as is, so an error from the record passes
				// straight to the caller.
				return o.construct();
			}
			// Reached for numbers outside 1 to 854 and for gaps, such as number 3 or 39.
			return ret;
		}
		/// <summary>
		/// Serializes the selected record into the caller's array. The array is wrapped in a
		/// TdrWriteBuf limited to size bytes, and the work is passed to the TdrWriteBuf overload,
		/// which is where cutVer is checked. On success the caller's buffer and usedSize are
		/// updated. On failure usedSize is not written and buffer keeps the caller's reference.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects an empty array, or a size larger than the array, before any buffer is built
			// or any record selected. For a 1024-byte array, a size of 1024 passes and 2048
			// returns TDR_ERR_INVALID_BUFFER_PARAMETER. No record is created when this check
			// fails.
			if ((buffer.GetLength(0) == 0)
			 || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// The buffer object is created over the caller's array, with size as the limit for
			// writing.
			tsf4g_tdr_csharp.TdrWriteBuf destBuf_obj = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			// The cutVer adjustment to CURRVERSION happens inside this call, so passing 0 here
			// packs with 687.
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf_obj, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// buffer is reassigned to whatever the write buffer reports as its start. This
				// happens only on success, so on failure the caller's array reference is left
				// alone.
				buffer = destBuf_obj.getBeginPtr();
				// The count of bytes written is copied out only on success. After an error,
				// usedSize still holds the caller's value.
				usedSize = destBuf_obj.getUsedSize();
			}
			return iRet;
		}
		/// <summary>
		/// Checks cutVer and then packs the record for selector into destBuf. select runs after the
		/// version check, so a rejected cutVer creates no record. A number that has a case but was
		/// never filled gets a newly created record, and that fresh record is the one packed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			// The cast to int gives 0 only when cutVer is 0, so this replaces cutVer both for 0
			// and for anything above 687. For example, 0 becomes 687, 900 becomes 687, and 400
			// stays 400.
			if ((0 == (int)(cutVer))
			 || ((uint)(CURRVERSION) < cutVer))
			{
				cutVer = CURRVERSION;
			}
			// Compared after the replacement above, so a cutVer that was 0 is already 687 when it
			// reaches this test.
			if ((uint)(BASEVERSION) > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// select creates the record if it does not exist yet. Packing a number that was never
			// unpacked or assigned therefore writes a default record rather than failing.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				// The record writes itself at the adjusted cutVer, and its result is returned
				// unchanged.
				return o.pack(ref destBuf, cutVer);
			}
			// For numbers with no case, nothing is written to destBuf and TDR_NO_ERROR is
			// returned.
			return ret;
		}
		/// <summary>
		/// Reads the selected record from the caller's array. The array is wrapped in a TdrReadBuf
		/// limited to size bytes, and the work is passed to the TdrReadBuf overload. Unlike pack,
		/// this overload copies out usedSize whatever the result, and it never reassigns buffer.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Same guard as in pack. An empty array, or a size beyond the array's length, returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER before any record is selected.
			if ((buffer.GetLength(0) == 0)
			 || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// The read buffer covers the first size bytes of the caller's array.
			tsf4g_tdr_csharp.TdrReadBuf srcBuf_obj = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			// cutVer is checked and adjusted inside this call, as in pack.
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf_obj, cutVer);
			// Assigned whether unpack succeeded or failed, so after an error usedSize holds
			// whatever the read buffer reports at that point. The pack overload, by contrast,
			// leaves usedSize alone on error.
			usedSize = srcBuf_obj.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// Checks cutVer, then reads into the record for selector. The data goes into the object
		/// held in this CSMsgBody's field, so the caller fetches the result afterwards with
		/// select(selector), which returns that same object.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// Same adjustment as in pack. A cutVer of 0, or any value above 687, is read as 687.
			if ((0 == (int)(cutVer))
			 || ((uint)(CURRVERSION) < cutVer))
			{
				cutVer = CURRVERSION;
			}
			// With the adjustment done first, a cutVer that started as 0 has already become 687 by
			// this test.
			if ((uint)(BASEVERSION) > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// The record is created if absent and then overwritten in place. For number 854 this
			// is the CSReconnectNotify shared with number 506, so unpacking either replaces what
			// the other held.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				// The record reads itself from srcBuf at the adjusted cutVer, and its result is
				// returned unchanged.
				return o.unpack(ref srcBuf, cutVer);
			}
			// A number with no case reads nothing from srcBuf and reports TDR_NO_ERROR, so the
			// caller's bytes go unconsumed by this method.
			return ret;
		}
	}
}
