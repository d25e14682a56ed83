/// <summary>
/// The event keys of the root dispatcher that the other key classes (GameLogicEventDefs,
/// LobbyUIEventDefs, PvpEventDefs and the rest) do not hold, in one key space from 30000. Each key
/// has a value of its own, clear of the other classes' ranges, but for a key that names another
/// class's event; listeners match on the number.
/// </summary>
public class FEventDefine
{
    // named so by their callers
    public const uint AVATAR_CHANGE = 30000u;
    /// <summary>
    /// Plain keys take the next number in written order: 30000, 30001, 30002, 30003. A key set to
    /// another key, such as EVENT_COMPOSE_WEAPON_SUCCESS below, still uses up its place in the
    /// count. So 30004 appears nowhere in this class, and the next plain key reads 30005. The same
    /// skip happens at every alias further down. A new plain key needs a number that no key here or
    /// in the other key classes already carries.
    /// </summary>
    public const uint CameraFadeInEvent = 30001u;
    public const uint CameraFadeOutEvent = 30002u;
    public const uint CameraResetEvent = 30003u;
    /// <summary>
    /// This key is an alias, not a number of its own. It is a compile-time constant equal to
    /// LobbyUIEventDefs.Lobby_Storage_Fragile_Change, so firing either name reaches listeners
    /// registered under the other. Giving it a fresh number would split those listeners apart
    /// without any compile error.
    /// </summary>
    public const uint EVENT_COMPOSE_WEAPON_SUCCESS = LobbyUIEventDefs.Lobby_Storage_Fragile_Change;
    public const uint EVENT_ENABLEPLAYER_SHOW_UI = 30005u;
    public const uint EVENT_ENTER_NEW_LEVEL = 30006u;
    public const uint EVENT_FRIEND_INVITESTATE_UPDATE = 30007u;
    public const uint EVENT_LANSQUENET_STATE_CHANGE = 30008u;
    public const uint EVENT_MULTI_PVE_ALL_LOGIN_SUCCED = 30009u;
    public const uint EVENT_MULTI_PVE_BOSS_APEAR = 30010u;
    public const uint EVENT_MULTI_PVE_BOSS_DIE = 30011u;
    public const uint EVENT_MULTI_PVE_CUT_SCENE_END = 30012u;
    public const uint EVENT_MULTI_PVE_CUT_SCENE_START = 30013u;
    public const uint EVENT_MULTI_PVE_KILL_SCORE = 30014u;
    public const uint EVENT_MULTI_PVE_PLAYER_DIED = 30015u;
    public const uint EVENT_MULTI_PVE_REFRESH_REVIVE_COIN = 30016u;
    public const uint EVENT_MULTI_PVE_REFRESH_TEAMMATE_INFO = 30017u;
    public const uint EVENT_MULTI_PVE_SELF_REBORN_NTF = 30018u;
    public const uint EVENT_MULTI_PVE_TEAMMATE_REBORN = 30019u;
    public const uint EVENT_ON_IMAGE_URL_NTF = 30020u;
    public const uint EVENT_ON_SINGLE_IMAGE_URL_NTF = 30021u;
    public const uint EVENT_REFRESH_TACTICS_ITEM_COUNT = 30022u;
    public const uint EVENT_SHOW_BUY_GOLD_UI = 30023u;
    public const uint EVENT_SHOW_MUTI_KILL = 30024u;
    public const uint EVENT_SHOW_RECHARGE_UI = 30025u;
    public const uint EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE = 30026u;
    public const uint EVENT_TEAMPVE_BEINVITE_UPDATE = 30027u;
    public const uint EVENT_TEAMPVE_CANCLEMATCH_BACK = 30028u;
    public const uint EVENT_TEAMPVE_FRIENDINVITE_UPDATE = 30029u;
    public const uint EVENT_TEAMPVE_FRONT_PANEL_STATE = 30030u;
    /// <summary>
    /// GAME_EVENT_PVP_NETWORK_OK further down is set to this key. That makes 30031 one event under
    /// a team PVE name and a PVP name, and a listener on either one runs on fires of both.
    /// </summary>
    public const uint EVENT_TEAMPVE_MATCHSTATE_BEGIN = 30031u;
    public const uint EVENT_TEAMPVE_MEMBER_NETDELAY = 30032u;
    public const uint EVENT_TEAMPVE_UPDATESTATEINTRO = 30033u;
    public const uint EVENT_TEAM_PVE_FINISH = 30034u;
    public const uint EVENT_UPDATE_LANSQUENET_STORAGE = 30035u;
    public const uint EVENT_UPDATE_PLAYERVIP = 30036u;
    public const uint EVENT_USE_GIFT_CARD_ITEM = 30037u;
    public const uint ExitInstanceUIEvent = 30038u;
    public const uint FED_ChargeBuyDiamond = 30039u;
    public const uint FED_CloseMailDetail = 30040u;
    public const uint FED_ConfirmBuyGold = 30041u;
    public const uint FED_DiamondChange = 30042u;
    public const uint FED_EnergyChange = 30043u;
    public const uint FED_EnterState = 30044u;
    public const uint FED_GoldChange = 30045u;
    public const uint FED_OnTaskUpdate = 30046u;
    public const uint FED_OnWelfareChange = 30047u;
    public const uint FED_OpenBuyGold = 30048u;
    public const uint FED_Reconnect = 30049u;
    public const uint FED_RspBuyGold = 30050u;
    public const uint FED_WhenPopMsgJump = 30051u;
    // The change FLansquenetManager fires as GameInfoDataEventDefs.BATTLE_POWER_CHANGE, with the power change (3815).
    public const uint FE_BATTLE_POWER_CHANGED = GameInfoDataEventDefs.BATTLE_POWER_CHANGE;
    public const uint FE_OPEN_MATERIAL_GUIDE = 30053u;
    public const uint FE_SELECT_STORAGE_EXP_CARDS_CANCEL = 30054u;
    /// <summary>
    /// This key equals GameInfoDataEventDefs.VEHICLE_LEVEL_UP, and EVNET_SYNC_VEHICLE_EXP near the
    /// end is set to this key. Three names therefore fold to one number at compile time. Repointing
    /// this line also moves EVNET_SYNC_VEHICLE_EXP, because it follows this key.
    /// </summary>
    public const uint FE_VEHICLE_LEVEL_UP = GameInfoDataEventDefs.VEHICLE_LEVEL_UP;
    public const uint HERO_CHANGE = 30056u;
    public const uint InterruptSkill = 30057u;
    public const uint JoyStickMove = 30058u;
    /// <summary>
    /// This key refers to Lobby_LM_HistoryConfig, which is declared far below as 30657. C# lets a
    /// const use a later const of the same class as long as the chain never loops back to itself.
    /// LMGRADECHANGED is therefore 30657, and its own place in the count, 30059, is skipped.
    /// </summary>
    public const uint LMGRADECHANGED = Lobby_LM_HistoryConfig;
    public const uint LOGIN_OUT = 30060u;
    public const uint MAIN_RESTART_NEWUSER_GUIDE = 30061u;
    public const uint RestartInstanceUIEvent = 30062u;
    public const uint SHOW_LEVELUP = 30063u;
    // The share success FShareManager fires and the result panels take as GameLogicEventDefs.EVENT_SHARED_SUCCESS (2701).
    public const uint ShareResultEvent = GameLogicEventDefs.EVENT_SHARED_SUCCESS;
    public const uint ShowOffAct = 30065u;
    public const uint TITLE_SHARE_SUCCESS = 30066u;
    public const uint UpdateBulletData = 30067u;

    // once named FGameEvent, GameEvent
    public const uint EGVE_GUILD_ADD_MEMBER_TIP = 30068u;
    public const uint EGVE_GUILD_ICON_SELECT = 30069u;
    public const uint EGVE_GUILD_LIST_ITEM_UPDATE = 30070u;
    public const uint EGVE_GUILD_LIST_UPDATE = 30071u;
    /// <summary>
    /// This key shares GuildEventDefs.Event_Guild_RefreshLogView with
    /// APPLICATION_EVENT_GUILD_MEMBER_LOGVIEW_SUCCESS further down. A listener on either name also
    /// runs when the other is fired.
    /// </summary>
    public const uint EGVE_GUILD_LOG_LIST_UPDATE = GuildEventDefs.Event_Guild_RefreshLogView;
    /// <summary>
    /// Three names carry GuildEventDefs.Event_Guild_RefreshMemberInfo: this one,
    /// APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE and FES_REFRESH_GUILD_MEMBER. Firing any of them
    /// wakes the listeners of all three, because the dispatcher sees only the number.
    /// </summary>
    public const uint EGVE_GUILD_MEMBER_INFO_LIST_UPDATE = GuildEventDefs.Event_Guild_RefreshMemberInfo;
    public const uint EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE = 30074u;
    /// <summary>
    /// This key pairs with APPLICATION_EVENT_GUILD_MEMBER_ACTIVITY_UPDATE through
    /// GuildEventDefs.Event_Guild_UpdateMemberItemInfo. The single-item key just above keeps a
    /// number of its own, 30074, so the two member-item keys never reach each other's listeners.
    /// </summary>
    public const uint EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE_ALL = GuildEventDefs.Event_Guild_UpdateMemberItemInfo;
    public const uint EGVT_FATIGUE_VALUE_CHANGED = 30076u;
    public const uint EGVT_GUILD_ADD_MEMBER_APPLY_UPDATE = 30077u;
    public const uint EGVT_GUILD_APPLY_LIST_UPDATE = 30078u;
    /// <summary>
    /// This key is set to GuildEventDefs.Event_Guild_LeaveSuccess, as is
    /// APPLICATION_EVENT_GUILD_LEAVE. A listener here runs whenever that guild number is fired,
    /// under either name or under GuildEventDefs' own.
    /// </summary>
    public const uint EGVT_GUILD_DIALOG_CLOSE = GuildEventDefs.Event_Guild_LeaveSuccess;
    public const uint EGVT_GUILD_DILATATION_POINT_UPDATE = 30080u;
    /// <summary>
    /// This key and the next two each match an APPLICATION_EVENT_GUILD_* key further down through
    /// one shared GuildEventDefs constant. This one shares Event_Guild_RefreshSelfRankMemberList
    /// with APPLICATION_EVENT_GUILD_SELF_RANK_DETAIL_UPDATE.
    /// </summary>
    public const uint EGVT_GUILD_EXPERIENCE_UPDATE = GuildEventDefs.Event_Guild_RefreshSelfRankMemberList;
    /// <summary>
    /// This key shares Event_Guild_GetLivenessGiftCfg with
    /// APPLICATION_EVENT_GUILD_REWARD_GIFT_GET_CONFIG.
    /// </summary>
    public const uint EGVT_GUILD_GET_LIVENESS_GIFT = GuildEventDefs.Event_Guild_GetLivenessGiftCfg;
    /// <summary>
    /// This key shares Event_Guild_GetLivenessGift_Done with
    /// APPLICATION_EVENT_GUILD_REWARD_GIFT_CHECK_GOT. The plain keys on either side, 30080 and
    /// 30084, are not shared with anything.
    /// </summary>
    public const uint EGVT_GUILD_GET_LIVENESS_GIFT_AWARD = GuildEventDefs.Event_Guild_GetLivenessGift_Done;
    public const uint EGVT_GUILD_RANK_LIST_UPDATE = 30084u;
    public const uint EGVT_GUILD_SETTING_STATE_REFRESH = 30085u;
    public const uint EGVT_GUILD_SHOP_GET_INFO_UPDATE = 30086u;
    public const uint EGVT_GUILD_SHOP_INFO_RESULT = 30087u;
    /// <summary>
    /// This key matches APPLICATION_EVENT_GUILD_UPDATE_NUM through
    /// GuildEventDefs.Event_Guild_Dilatation_Done. Its place in the count is 30088: the key before
    /// it is 30087 and the key after it is 30089.
    /// </summary>
    public const uint EGVT_GUILD_USE_DILATATION_POINT = GuildEventDefs.Event_Guild_Dilatation_Done;
    public const uint EGVT_REFRESH_PLAYER_INFO = 30089u;
    public const uint EGVT_SHOW_PVP_STATE_CHANGED = 30090u;
    public const uint EGVT_STORE_SHOP_BUY_SUCCESSED_UPDATE = 30091u;
    public const uint EGVT_STORE_SHOP_BUY_TIPS = 30092u;
    public const uint EGVT_STORE_SHOP_CRIT_ITEM_UPDATE = 30093u;
    public const uint FEvent_RefreshGuildApplyRedPoint = 30094u;
    public const uint FGC_ON_DEALWITH_ON_ECHO_INVITE = 30095u;
    public const uint FGC_PARALLEL_ATTR_CHANGE = 30096u;
    public const uint FGC_PVE_TEAM_EVENT_TOGGLE_INVITE_ADD = 30097u;
    /// <summary>
    /// This is one of three names for PvpEventDefs.PVPBATTLE_RECORD_UPDATE, along with
    /// LOAD_BATTLERED_SUC and GAME_EVENT_RECEIVE_PVP_BATTLE_RECORD. A listener cannot tell which of
    /// them was fired.
    /// </summary>
    public const uint FGC_PVP_BATTLE_RECORD_UPDATE = PvpEventDefs.PVPBATTLE_RECORD_UPDATE;
    public const uint FGC_WORLD_ENTITY_ENTER = 30099u;
    public const uint FGC_WORLD_ENTITY_LEAVE = 30100u;
    public const uint GameEvent_LansquenetParallelAttrUseSuccess = 30101u;
    public const uint GameEvent_PawnReborn = 30102u;
    public const uint GameEvent_TriggerPawnParallelAttr = 30103u;
    public const uint GameEvent_UpdateItemLeft = 30104u;
    public const uint JalvoLiaEvent_ApplyList = 30105u;
    public const uint JalvoLiaEvent_ClosenPopMsg = 30106u;
    public const uint JalvoLiaEvent_DelFriend = 30107u;
    public const uint JalvoLiaEvent_FriendList = 30108u;
    public const uint JalvoLiaEvent_FriendStateRefresh = 30109u;
    public const uint JalvoLiaEvent_HireSucccess = 30110u;
    public const uint JalvoLiaEvent_HireWeaponListShow = 30111u;
    public const uint JalvoLiaEvent_OfflineFriendRes = 30112u;
    public const uint JalvoLiaEvent_ReChlgRefreshPlatUI = 30113u;
    public const uint JalvoLiaEvent_UpdateFriendItemInfo = 30114u;

    // once named GameEvent
    public const uint BOUNTY_CONFIG_RSP = BOUNTY_CFG_LIST_UPDATE;
    /// <summary>
    /// This key equals BOUNTY_DETAIL_LIST_UPDATE, 30734, which is declared further down.
    /// BOUNTY_CONFIG_RSP just above is set the same way to BOUNTY_CFG_LIST_UPDATE, 30733, so each
    /// reply name and its update name are one event.
    /// </summary>
    public const uint BOUNTY_DETAIL_RSP = BOUNTY_DETAIL_LIST_UPDATE;
    /// <summary>
    /// This key is BOUNTY_TEST_UPDATE, 30736. Of the bounty update keys further down, only
    /// BOUNTY_RESULT_UPDATE has no twin here.
    /// </summary>
    public const uint BOUNTY_TEST_RSP = BOUNTY_TEST_UPDATE;
    public const uint BUFF_RemoveByModificationAttr = 30118u;
    public const uint BUFF_Update = 30119u;
    public const uint Buff_AddPawnEffect = 30120u;
    public const uint CHANGE_MIAN_BOTTOM_TWEEN_POS = 30121u;
    public const uint CLIENT_KICK_OUT = 30122u;
    public const uint CONSEQUENCE_ON_LEVEL_LOAD_COMPLETE = 30123u;
    public const uint DATE_ON_MOPUP_CHANGE_RESPONSE = 30124u;
    public const uint DATE_ON_MOPUP_RESPONSE = 30125u;
    public const uint DATE_ON_RESPONSE_MOPUP = 30126u;
    public const uint DATE_ON_RESPONSE_PLAYER_EXPEDITION_INFO = 30127u;
    public const uint DOWNLOAD_FILE_PROGRESS = 30128u;
    public const uint EID_CutScenCameraAnimation = 30129u;
    public const uint EID_CutScenCameraAnimationEnd = 30130u;
    public const uint EID_CutScenCameraBulletTime = 30131u;
    public const uint EID_CutScenCameraBulletTimeEnd = 30132u;
    public const uint EID_HIDE_EFFECT = 30133u;
    public const uint EID_SHOW_EFFECT = 30134u;
    public const uint EID_WAVE_PASSED = 30135u;
    public const uint FRESH_LOTTERY_SHOW = 30136u;
    public const uint JalvoLiaEvent_BeyondFriend_MultPve = 30137u;
    public const uint JalvoLiaEvent_FriendRoleDetail = 30138u;
    public const uint JalvoLiaEvent_InvitationPageRefresh = 30139u;
    public const uint JalvoLiaEvent_OnFriendChlgTopAward = 30140u;
    /// <summary>
    /// This key is LobbyUIEventDefs.Lobby_LM_Award_Refresh. LM_DETAIL_INFO_RSP on the next line is
    /// a plain 30142 and does not share a number with Lobby_LMDetail_Refresh.
    /// </summary>
    public const uint LM_AWARD_RSP = LobbyUIEventDefs.Lobby_LM_Award_Refresh;
    public const uint LM_DETAIL_INFO_RSP = 30142u;
    public const uint MOPUP_UPDATE_TICKET_UI = 30143u;
    /// <summary>
    /// Only acceptance is tied to GameLogicEventDefs, through Event_Alarm_Accept. The other
    /// ON_ALARM_* keys around it are plain numbers of this class and are heard only under these
    /// names.
    /// </summary>
    public const uint ON_ALARM_ACCEPT = GameLogicEventDefs.Event_Alarm_Accept;
    public const uint ON_ALARM_INFO_CHANGE = 30145u;
    public const uint ON_ALARM_RANK_CHANGE = 30146u;
    public const uint ON_ALARM_SELF_FIN = 30147u;
    public const uint ON_LEVEL_UP = 30148u;
    public const uint ON_SVR_ATTR_NOTIFY = 30149u;
    public const uint PT_SERVER_CLIENT_CHANGESTATEINFO = 30150u;
    public const uint Special_PlayerUseTechSmash = 30151u;
    /// <summary>
    /// GE_NET_LOGIN_SUCCESSED further down is set to this key, so 30152 is fired and heard under
    /// both names.
    /// </summary>
    public const uint UIEVENT_CHANGE_CHN = 30152u;
    public const uint UIEVENT_CONNECT_TO_SERVER = 30153u;
    /// <summary>
    /// NETWORK_UPDATE_ROLE_NAME near the end is set to this key, so both names are 30154.
    /// </summary>
    public const uint UIEVENT_CREATE_ROLE = 30154u;
    public const uint UIEVENT_CREATE_ROLE_OPEN = 30155u;
    public const uint UIEVENT_MOPUP_REFRESH_TICKET = 30156u;
    public const uint UIEVENT_OPEN_LOGIN = 30157u;

    // once named EEvent
    public const uint AllowChatSuccess = 30158u;
    public const uint AllowLocationChange = 30159u;
    /// <summary>
    /// This key is GameLogicEventDefs.EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS. It is separate from
    /// NOTIFY_BOSS_DIED (30237) and EVENT_MULTI_PVE_BOSS_DIE (30011), which carry numbers of their
    /// own, so a listener on one of these three does not hear the other two.
    /// </summary>
    public const uint BossDied = GameLogicEventDefs.EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS;
    public const uint DelayCall = 30161u;
    public const uint EEvent_FireButtonClick = 30162u;
    public const uint EEvent_StandingUp = 30163u;
    public const uint FreeMove_3p_SC_Added = 30164u;
    public const uint FreeMove_3p_SC_Removed = 30165u;
    public const uint KillAllBoss = 30166u;
    public const uint NearFocusHotPointRefresh = 30167u;
    public const uint NearFriend_ClickFiend = 30168u;
    public const uint NearFriend_RefreshFriend = 30169u;
    public const uint NearFriend_RefreshFriendList = 30170u;
    public const uint NearFriend_RefreshFriendRow = 30171u;
    public const uint NearFriend_RefreshMask = 30172u;
    public const uint NearFriend_RefreshSetSwitch = 30173u;
    public const uint NearFriend_ShakeActiveShow = 30174u;
    public const uint NearFriend_ShakeFailNoPerson = 30175u;
    public const uint NearFriend_ShakePush = 30176u;
    public const uint NotifyPlayerController = 30177u;
    /// <summary>
    /// This is a forward alias to GAME_EVENT_PVP_FIND_SERVER_OK, declared much lower as 30720. Its
    /// place in the count, 30178, is skipped.
    /// </summary>
    public const uint OnBeginConnectPVPServer = GAME_EVENT_PVP_FIND_SERVER_OK;
    public const uint OnMatchConnectPvpSvrNetError = 30179u;
    public const uint OnMatchEnd = 30180u;
    public const uint OnMatchJoinFailed = 30181u;
    public const uint OnMatchPvpSvrConnectFailed = 30182u;
    public const uint OnMatchingTimeOut = 30183u;
    /// <summary>
    /// This key is the general NetEventDefs.Connect_Success rather than a PVP-only number. A
    /// listener here runs on every fire of that number, whichever connection it came from.
    /// </summary>
    public const uint OnPVPNetConnected = NetEventDefs.Connect_Success;
    /// <summary>
    /// This key is likewise NetEventDefs.Connect_Failed. The other match failures next to it, 30179
    /// to 30183, are plain numbers of this class.
    /// </summary>
    public const uint OnPVPNetDisconnected = NetEventDefs.Connect_Failed;
    public const uint PVP_PlayerCreated = 30186u;
    public const uint PawnCreated = 30187u;
    public const uint PlayerStateChangeCmpOk = 30188u;
    public const uint ShakeDailyTimesRestore = 30189u;
    public const uint ShowBossHealthBar = 30190u;
    public const uint SimControllerCreated = 30191u;
    public const uint SimControllerDestroyed = 30192u;

    // once named EventID
    public const uint E_CLOSED_EQUIPUPDATRE_PANEL = 30193u;
    public const uint E_EQUIPUPGRADEINFO = 30194u;
    public const uint E_EQUIPUPGRADEINFO_END = 30195u;
    public const uint E_UI_EQUIPUPGRADE_RETURN_CLICK = 30196u;
    public const uint E_UI_EQUIPUPGRADE_USEDIAMOND = 30197u;
    public const uint E_UI_MAINPLAYER_UPGRADEINFO = 30198u;
    public const uint E_UI_MAIN_ROLE_INFOOK_CLICK = 30199u;
    public const uint EventID_RedLightNotify_Off = 30200u;
    public const uint EventID_RedLightNotify_On = 30201u;
    public const uint GAMEROOT_NEWROLE_BEHAVIOR = 30202u;
    public const uint Game_ObOtherPlayer = 30203u;
    public const uint Game_ObOtherSheild = 30204u;
    public const uint Game_ObSwitchPerson = 30205u;
    public const uint Game_Respawn = 30206u;
    public const uint Game_Revived = 30207u;
    public const uint HAVE_Substitution_Chg_Lan = 30208u;
    public const uint ON_CUR_Lan_KnGB_Props_Change_LansData = 30209u;
    public const uint SCBeginPlantBomb = 30210u;
    public const uint SCBomeCanPlant = 30211u;
    public const uint SCBomeNoPlant = 30212u;
    public const uint SCEndPlantBomb = 30213u;
    public const uint SCInBombArea = 30214u;
    public const uint SCNoInBombArea = 30215u;
    public const uint SCPawnPickupSwitch = 30216u;
    public const uint STRENGTHE_DA_LansKnGT_LANSETDATA = 30217u;
    public const uint STRENGTHE_DA_LansKnGT_QUALITY = 30218u;
    public const uint STRENGTHE_DA_LansKnSE_LEVEL = 30219u;
    public const uint STRENGTHE_DA_LansKnSE_LEVELEXP = 30220u;
    public const uint STRENGTHE_UP_Confirm_END_LansKnGT = 30221u;
    public const uint STRENGTHE_UP_Confirm_LansKnGT = 30222u;

    // once named FGameEvents
    public const uint FGAME_EVENT_KEY_BOSS_BIRTH_CUTCENE_HINT = 30223u;
    public const uint FGAME_EVENT_KEY_CHLG_REVIVE = 30224u;
    public const uint FGAME_EVENT_KEY_CONFIRMGUN_UI_SHOW = 30225u;
    public const uint FGAME_EVENT_KEY_FESTIVAL_JOIN_MEMBER_C2S = 30226u;
    public const uint FGAME_EVENT_KEY_LAST_TARGET_POS = 30227u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND = 30228u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND2 = 30229u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENES = 30230u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENESEND = 30231u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENESSTART = 30232u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENES_END = 30233u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENES_END_PAWN = 30234u;
    public const uint FGAME_EVENT_KEY_PLAYER_CUTSCENES_PAUSEMUSIC = 30235u;
    public const uint MULTI_PVE_SYNC_BOSSHURRT_TIME = 30236u;
    public const uint NOTIFY_BOSS_DIED = 30237u;
    public const uint NOTIFY_BOSS_SPAWN = 30238u;
    public const uint NOTIFY_CLEAR_MULTIKILLNUM = 30239u;
    public const uint NOTIFY_PVE_MOVE_SUPPEND_STATE = 30240u;
    public const uint Show_Count_Hint = 30241u;
    public const uint TEAMPVE_ALLDEAD_BROAD = 30242u;
    public const uint TEAMPVE_BOSS_SPAWN = 30243u;
    public const uint TEAMPVE_EXTRA_SCORE_BROAD = 30244u;
    public const uint TEAMPVE_HIT_TIP_BROAD = 30245u;
    public const uint TEAMPVE_PLAYERDIED_BROAD = 30246u;
    public const uint TEAMPVE_PLAYERREVIVE_BROAD = 30247u;
    public const uint TEAMPVE_REFRESH_PLAYERINFO_EVENT = 30248u;
    public const uint TEAMPVE_REFRESH_PLAYER_RELIVE_INFO = 30249u;
    public const uint TEAMPVE_REFRESH_RESIST_COIN_COUNT = 30250u;
    public const uint TEAMPVE_REVIVE_RESPONSE_CLIENT = 30251u;
    public const uint UNLOCK_BOSS_BUTTON = 30252u;

    // once named NFrontEnd
    public const uint BroadCastBaodiRefresh = 30253u;
    /// <summary>
    /// This key has the same number as EMCD_BUYITEM_FAILED further down,
    /// LobbyUIEventDefs.Lobby_BuyItem_Error. BuySucceed on the next line pairs with
    /// EMCD_BUYITEM_SUCCESS in the same way.
    /// </summary>
    public const uint BuyError = LobbyUIEventDefs.Lobby_BuyItem_Error;
    public const uint BuySucceed = LobbyUIEventDefs.Lobby_BuyItem_Success;
    /// <summary>
    /// This key and EMCD_LOTTERYINFO_RET are both LobbyUIEventDefs.Lobby_Lottery_Refresh.
    /// LotteryResult below is the separate Lobby_Lottery_Award.
    /// </summary>
    public const uint GetLotteryRoleInfo = LobbyUIEventDefs.Lobby_Lottery_Refresh;
    public const uint GetVipAwardSucceed = 30257u;
    public const uint IDIP_Tips_Cfg_Change = 30258u;
    public const uint Idip_Cfg_Change = 30259u;
    public const uint LotteryResult = LobbyUIEventDefs.Lobby_Lottery_Award;
    public const uint Newer_tGoalAward_Show = 30261u;
    public const uint OldGoal_FetchAward_Show = 30262u;
    public const uint QueryDailyShopInfo = 30263u;
    public const uint QueryOldAwardGoal = 30264u;
    public const uint QueryVipAwardInfo = 30265u;
    public const uint QueryWeeklyShopInfo = 30266u;
    public const uint ReFreshDailyShop = 30267u;
    public const uint ReFreshPVPDailyShop = 30268u;
    public const uint RefreshLotteryWeaponInfo = 30269u;
    public const uint RefreshRechargeInfo = 30270u;
    public const uint RefreshShowPVP = 30271u;
    public const uint Return = 30272u;
    public const uint RqstLotteryWeaponInfo = 30273u;
    public const uint ShowFlauntView = 30274u;
    public const uint ShowLimitView = 30275u;
    public const uint UpdateDailyShopInfo = 30276u;
    public const uint UpdatePVPDailyShopInfo = 30277u;
    public const uint UpdateVipInfo = 30278u;

    // once named FRootEventType
    public const uint CameraInterpolatioFinished = 30279u;
    public const uint ChallengePlayerRealDiedEvent = 30280u;
    public const uint ChargeBegin = 30281u;
    // The end FUICountdownMenu fires.
    public const uint CountdownFinished = GameLogicEventDefs.UI_COUNTDOWNMENU_FINISHED;
    public const uint CutsceneBegin = 30283u;
    public const uint CutsceneFinished = 30284u;
    public const uint Ending = 30285u;
    public const uint FestivalPlayerRealDiedEvent = 30286u;
    public const uint GameResultShowUI = 30287u;
    public const uint HeavenlyLightEnter = 30288u;
    public const uint HeavenlyLightNotify = 30289u;
    public const uint HidePauseBtn = 30290u;
    public const uint PlayerReborn = 30291u;
    /// <summary>
    /// This key is not a number of this class: a fire of
    /// GameLogicEventDefs.Event_Player_State_Supend reaches listeners registered here. Its place in
    /// the count, 30292, falls between PlayerReborn (30291) and ReCalcBunker (30293).
    /// </summary>
    public const uint PlayerStateSuspend = GameLogicEventDefs.Event_Player_State_Supend;
    public const uint ReCalcBunker = 30293u;
    public const uint ReloadCDFinished = 30294u;
    public const uint ShowGamePassInfo = 30295u;
    public const uint ShowPauseBtn = 30296u;
    public const uint Touch_Begin = 30297u;
    public const uint Touch_End = 30298u;
    public const uint Touch_Moved = 30299u;

    // once named GameEventKey
    public const uint AvatarCancelCamera = 30300u;
    public const uint AvatarChangeSkinAction = 30301u;
    public const uint AvatarCutsceneGameEnd = 30302u;
    public const uint AvatarCutsceneGameStart = 30303u;
    public const uint AvatarFetchCutscene = 30304u;
    public const uint AvatarGameEnd = 30305u;
    public const uint AvatarTackCutsceneGameEnd = 30306u;
    public const uint EndClassicVictoryPose = 30307u;
    public const uint EventGameWin = 30308u;
    public const uint NotifyAvatarEndMove = 30309u;
    public const uint NotifyAvatarStartMove = 30310u;
    public const uint NotifyFadeOverlayIn = 30311u;
    public const uint NotifyFadeOverlayOut = 30312u;
    public const uint NotifyFriendlyNPCHasFindedPath = 30313u;
    public const uint NotifyFriendlyNPCHasntFindedPath = 30314u;
    public const uint ResetUIStatu = 30315u;
    public const uint RetryLevel = 30316u;
    public const uint SetBossEndCutscenePawnId = 30317u;
    public const uint StartClassicVictoryPose = 30318u;
    public const uint StopFindPath = 30319u;

    // once named JalvoLiaEvent
    public const uint EEVT_COMPETITIONS_CONFIG_INFO = LobbyUIEventDefs.Lobby_LM_Config_Refresh;
    /// <summary>
    /// This key and the three below it (and EEVT_COMPETITIONS_CONFIG_INFO just above) are
    /// LobbyUIEventDefs league keys. Lobby_LMConfig_Refresh, Lobby_LMDetail_Refresh,
    /// Lobby_LM_AreaRank_Refresh, Lobby_RankStatistics_Refresh and Lobby_LMTest_Refresh further
    /// down equal them one for one.
    /// </summary>
    public const uint EEVT_COMPETITIONS_DETAIL_INFO = LobbyUIEventDefs.Lobby_LM_Detail_Refresh;
    public const uint EEVT_COMPETITIONS_RETURN_AREA_RANK_INFO = LobbyUIEventDefs.Lobby_LM_Area_Rank_Refresh;
    public const uint EEVT_COMPETITIONS_RETURN_MY_RANK_INFO = LobbyUIEventDefs.Lobby_LM_My_Rank_Refresh;
    public const uint EEVT_LM_TESTDATA = LobbyUIEventDefs.Lobby_LM_Test_Info_Refresh;
    public const uint EEVT_WEB_GET_USER_INFO_RESPONSE = 30325u;
    public const uint EVENT_FREEMOVE_PLAYER_JOIN_GAME = 30326u;
    public const uint EVENT_NOTIFY_GOTO_CASTLE_WITHOUT_FADE = 30327u;
    public const uint EVENT_PVP_FREEMODE_BOMB_SETVISIABLE = 30328u;
    public const uint EVENT_PVP_FREEMODE_TIMP_SETVISIABLE = 30329u;
    public const uint EVENT_PVP_PAWN_CREATED = 30330u;
    public const uint GE_BROADCAST_STATUSUPDATE = 30331u;
    /// <summary>
    /// This key is GameLogicEventDefs.EVENT_BROADCAST_UPDATE. GE_BROADCAST_STATUSUPDATE just above
    /// is a plain 30331, so the two broadcast keys have separate listeners.
    /// </summary>
    public const uint GE_BROADCAST_UPDATE = GameLogicEventDefs.EVENT_BROADCAST_UPDATE;
    public const uint GE_CTRL_GAMEFUNCSWITCH_UPDATED = 30333u;
    public const uint GE_CTRL_GLOBALCFG_GET = 30334u;
    public const uint GE_GLOBAL_UPDATEPOPMSG = 30335u;
    /// <summary>
    /// This is an alias of UIEVENT_CHANGE_CHN, so GE_NET_LOGIN_SUCCESSED is 30152.
    /// </summary>
    public const uint GE_NET_LOGIN_SUCCESSED = UIEVENT_CHANGE_CHN;
    public const uint GE_NET_OFFLINEINGAMEREPLACE = 30337u;
    public const uint GE_PRIORITY_MARQUEE = 30338u;
    public const uint GE_XUANYAO_IS_CHANGE = 30339u;

    // once named FEventKey
    public const uint FEK_CHANGE_NOW_MEMBER = 30340u;
    public const uint FEK_CLICK_END = 30341u;
    public const uint FEK_CLOSE_LANSQUENET_UPGRADE = 30342u;
    public const uint FEK_ENTER_UPGRADE_FEATURE = 30343u;
    public const uint FEK_FTUE_STEP_START = 30344u;
    public const uint FEK_FTUE_WEAPON_SELECT_STEP = 30345u;
    public const uint FEK_LOGIN_RESULT_RESPONSE = 30346u;
    public const uint FEK_MATERIALGUIDE_SELECTED = 30347u;
    public const uint FEK_SHOW_CHANGE_BODY = 30348u;
    public const uint FEK_TEAM_BACK = 30349u;
    public const uint FEK_WEAPON_UPGRADE_START = 30350u;
    public const uint FRIEND_HEALTH_NTF = 30351u;
    public const uint FestivalEndEvt = 30352u;
    public const uint FestivalOpenEvt = 30353u;
    public const uint IDIPBackInfo = 30354u;
    public const uint IDIP_HP = 30355u;
    /// <summary>
    /// FAPP_EVENT_POPUI_SHOW_END near the end is set to this key, so 30356 carries both names.
    /// </summary>
    public const uint POP_ACTOK = 30356u;
    /// <summary>
    /// This key has the same number as ShareResultEvent further up,
    /// GameLogicEventDefs.EVENT_SHARED_SUCCESS. The two names are one event, and a listener on one
    /// also runs for the other.
    /// </summary>
    public const uint ShareSuccess = GameLogicEventDefs.EVENT_SHARED_SUCCESS;
    public const uint UI_ENTERED = 30358u;

    // once named GlobalEvents
    public const uint FEVENT_CHALLENGE_REFRSH_DNA_STATE = 30359u;
    public const uint FEVENT_CHALLENGE_REQ_IDIP_INFO = 30360u;
    /// <summary>
    /// ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE further down is set to this key, so 30361 has two names.
    /// </summary>
    public const uint FEVENT_CHALLENGE_UPDATE_DATA = 30361u;
    public const uint FEVENT_CHLG_NORMAL_BUY_ITEM_FAILED = 30362u;
    public const uint FEVENT_CHLG_NORMAL_BUY_ITEM_SUCCESSED = 30363u;
    public const uint FEVENT_CLEAR_COUNT_SUCCESS = 30364u;
    public const uint FEVENT_FESTIVAL_BATTLE_REFRESH_SHOW = 30365u;
    public const uint FEVENT_FESTIVAL_CHEST_PANEL_CLOSE_AWARD = 30366u;
    public const uint FEVENT_FESTIVAL_CHEST_PANEL_REFRESH_DATA = 30367u;
    public const uint FEVENT_FESTIVAL_NEW_FREE_COUNT = 30368u;
    public const uint FEVENT_FESTIVAL_REFRESH_ALL_DOT = 30369u;
    public const uint FEVENT_IDIP_DAILY_CHLG_BUY_SUCCESS = 30370u;
    public const uint FEVENT_IDIP_DAILY_CHLG_COIN = 30371u;
    public const uint FEVENT_IDIP_REQUEST_SUCCESSED = 30372u;
    public const uint FEVENT_REFRESH_CHLG_STORE_UI = 30373u;
    /// <summary>
    /// ROOTEVENT_CHLGFIGHT_UPDATE_RESULT is set to this key (30374), and
    /// ROOTEVENT_CHLGFIGHT_UPDATE_HISTORY is set to the next one (30375).
    /// </summary>
    public const uint FEVEN_CHALLENGE_RANKING_UPDATE = 30374u;
    public const uint FEVEN_CHALLENGE_RECORD_LIST_UPDATE = 30375u;
    public const uint FEVEN_CHALLENGE_VS_RESULT_UPDATE = 30376u;

    // once named EEvents
    public const uint Amount_Of_HAPPY_WIN_CHANGE = 30377u;
    public const uint Amount_Of_New_Mail = 30378u;
    public const uint ChlgVS_Show_Action = 30379u;
    public const uint FriendData = 30380u;
    public const uint Get_Identity_OK = 30381u;
    public const uint IDIPUpdate_Event = 30382u;
    public const uint MultiPVE_New = 30383u;
    public const uint NEWER_AWARD = 30384u;
    public const uint NEW_ACHEVEMNET = 30385u;
    public const uint OLDER_AWARD = 30386u;
    public const uint PAY_FOR_PACKAGE_EVENT = 30387u;
    public const uint Plat_Chat_Event = 30388u;
    /// <summary>
    /// FChatMgr.AddChat fires this with a null argument for a private line. It does so after moving
    /// the partner to the front of listPrivatePlayer and before CHAT_UPDATE_SHOW for the same line.
    /// </summary>
    public const uint Private_Chat_Event = 30389u;
    public const uint SYN_MAIN_PLAYER_AVATAR = 30390u;
    public const uint Tutorial_Click = 30391u;
    public const uint WFActivity = 30392u;

    // once named FGameEventID
    public const uint AttrPointCtrlPanelUpdateCalAtrr = 30393u;
    public const uint Battle_Process_RSPSTRENGTHROLE = 30394u;
    public const uint CHLG_REFRESH_REMAIN_COUNT = 30395u;
    public const uint CHLG_SHOW_HISTORIC_HIGH_AFTER_ENTERGAME = 30396u;
    public const uint CHLG_STOP_WAITING_NET_RSP = 30397u;
    public const uint DNA_TASK_ALARM_RANK_UPDATE = 30398u;
    public const uint DNA_TASK_EXE_FINISH = 30399u;
    public const uint DNA_TASK_UPLOAD_START = 30400u;
    public const uint EL_AvatarSuit_Change_Result = 30401u;
    public const uint EL_UPGRADE_ROLE_LEVEL = 30402u;
    public const uint EnergyPointChange = 30403u;
    public const uint RefineSuccess = 30404u;
    public const uint SG_Blessing_Change = 30405u;
    public const uint SG_STORAGE_CHLG_JUMP_INFO_CHANGE = 30406u;
    public const uint SomethingChanged = 30407u;
    public const uint UPDATE_IDIPACT_BUTTON = 30408u;

    // once named GameEventID
    public const uint BLOODY_KILL_START = 30409u;
    public const uint BLOODY_SERVER_START_SHOOT = 30410u;
    public const uint BLOODY_SERVER_STOP_BANANA_SHOOT = 30411u;
    public const uint BLOODY_SERVER_STOP_SHOOT = 30412u;
    public const uint BLOODY_SERVER_STOP_SNIPE_SHOOT = 30413u;
    public const uint BLOODY_TRIGGER_WEAPON_PARALLEL = 30414u;
    public const uint FIRE_WEAPON_END_FIRING = 30415u;
    public const uint FIRE_WEAPON_START_FIRING = 30416u;
    public const uint GCP_CONNECTION_ENABLED = 30418u;
    /// <summary>
    /// This is the second of three names for PvpEventDefs.PVPBATTLE_RECORD_UPDATE. It fills the
    /// place of 30419: GCP_CONNECTION_ENABLED before it is 30418 and LOGIN_GLOGIN_OVER after it is
    /// 30420.
    /// </summary>
    public const uint LOAD_BATTLERED_SUC = PvpEventDefs.PVPBATTLE_RECORD_UPDATE;
    public const uint LOGIN_GLOGIN_OVER = 30420u;
    public const uint LOGIN_GMSDK_OVER = 30421u;
    public const uint MSGDISPATCHER_ON_CACELED_RECONNECT = 30422u;
    public const uint MSGDISPATCHER_ON_RECONNECTED = 30423u;
    public const uint NOTIFY_STOP_FIRING = 30424u;

    // once named GameLogicDef
    public const uint GE_PVP_MATCH_CANCEL = 30425u;
    public const uint GE_PVP_MATCH_ERR_CD = 30426u;
    public const uint GE_PVP_MATCH_ERR_GLOW = 30427u;
    public const uint GE_PVP_MATCH_ERR_GMOBILE = 30428u;
    public const uint GE_PVP_MATCH_ERR_PENALTY = 30429u;
    public const uint GE_PVP_MATCH_ERR_UNKNOW = 30430u;
    public const uint GE_PVP_MATCH_OK = 30431u;
    public const uint GE_TEAMPVE_CREAT_INVITE = 30432u;
    public const uint GE_TEAMPVE_MEMBER_CANCEL = 30433u;
    public const uint GE_UISKILLEFFNECTUI = 30434u;
    public const uint GVIE_ARMOR_CHANGE_RESULT = 30435u;
    public const uint GVIE_ARMOR_DATA_RECV = 30436u;
    public const uint GVIE_ARMOR_INFO_REFRESH = 30437u;
    public const uint GVIE_ARMOR_TIP_ONCLICK = 30438u;
    public const uint GVIE_TUTORIAL_SYNCHOR = 30439u;
    public const uint GVIE_UPDATE_DEFAULT_ARMOR = 30440u;

    // once named FPVPRoomNetManager.EPVPNetManagerEvent
    public const uint ChangeMap = 30441u;
    public const uint ChangeRoom = 30442u;
    public const uint Connect = 30443u;
    // The room list opens the room screen on the create answer, takes the recommended server
    // and redraws its rooms by the keys it listens on (FPVPUIRoomListPanel).
    public const uint CreateRoom = PvpEventKey_BTN_CREATEROOM_CLICKED;
    /// <summary>
    /// This key equals PvpEventKey_UPDATESERVERLIST (30495). The next line equals UPDATEROOMLIST
    /// (30496), so the net manager's names and the PvpEventKey names fire and hear the same two
    /// numbers.
    /// </summary>
    public const uint GetRecommend = PvpEventKey_UPDATESERVERLIST;
    public const uint GetRoomList = UPDATEROOMLIST;
    public const uint GetServerList = 30447u;
    public const uint InviteFriend = 30448u;
    public const uint JoinRoom = 30449u;
    public const uint OtherPlayerJoinRoom = 30450u;
    public const uint OtherRejectInvite = 30451u;
    // The room screen redraws its teams on the key it listens on (FPVPUICreateRoomPanel).
    public const uint PlayListChanged = USER_ENTER_ROOM_EVENT_KEY_ID;
    public const uint ResetRoom = 30453u;
    // The room manager leaves the room when the role kicked is its own (FPVPRoomManager).
    public const uint RoomKickPlayerOff = RoomMemberKicked;
    public const uint RoomReset = 30455u;

    // once named EventKeys
    public const uint EVENT_ADDBUF = 30456u;
    public const uint EVENT_BULLET_KILLED = 30457u;
    public const uint EVENT_CUTTHROAT_PLAYER_SUICID = 30458u;
    public const uint EVENT_EXEC_CUTSCENES_DEAD = 30459u;
    public const uint EVENT_GENERATE_SPECIAL_TIP = 30460u;
    public const uint EVENT_LEVEL_DROPITEM = 30461u;
    public const uint EVENT_MSGID_BUFFTIPS = 30462u;
    public const uint EVENT_PAWN_NAME_CHANGED = 30463u;
    public const uint EVENT_PLAYER_GAME_END = 30464u;
    public const uint EVENT_PLAYER_HEALTH_CHANGE = 30465u;
    public const uint EVENT_PLAYER_SHIELD_CHANGED = 30466u;
    public const uint EVENT_PLAY_VOICE = 30467u;
    public const uint EVENT_SHOW_PICKUP_ITEM = 30468u;
    public const uint EVENT_STOP_VOICE = 30469u;

    // once named FEvents
    public const uint FEVENTS_LBS_UPDATE_NEAR_PERSON = 30470u;
    public const uint FEVENTS_UPDATE_SNS_PAGE = 30471u;
    public const uint FRIEND_RESFRESH_INVITE_LIST = 30472u;
    public const uint FUNC_gamecenter_action = 30473u;
    public const uint FireCallBack = 30474u;
    public const uint GUILD_UPDATE_MEMBER_VIP_INFO = 30475u;
    public const uint InLevelEvent = 30476u;
    public const uint LBS_GETING_LOCATION_FAILURE = GameLogicEventDefs.EVENT_LBS_GETLOCATION_FAILED;
    public const uint LBS_GETING_LOCATION_SUCCEED = GameLogicEventDefs.EVENT_LBS_GETLOCATION_SUCCEED;
    public const uint LBS_GETING_SEARCH_NEAR_PERSON_SUCCEED = 30479u;
    public const uint PVE_PVP_CREATE_SUC = 30480u;
    public const uint PVE_TEAM_INVITE_CANCELED_OR_REJECTED = 30481u;
    public const uint PassengerGetonVehicle = 30482u;
    public const uint PlayerMoveTrigger = 30483u;

    // once named PvpEventKey
    public const uint NTF_CONNECT_PVPSERVER_FAIL = 30484u;
    public const uint PVPCONNECT_CONNECTED = 30485u;
    public const uint PVPCONNECT_DISCONNECTED = 30486u;
    public const uint PVPCONNECT_FULLWRONGPASSWORD = 30487u;
    public const uint PVPCONNECT_INIT_DISCONNECTED = 30488u;
    public const uint PVP_OPERATE_DENY = 30489u;
    public const uint PVP_ROOM_READY = 30490u;
    /// <summary>
    /// CreateRoom further up is set to this key. A listener registered here therefore also runs
    /// whenever CreateRoom is fired.
    /// </summary>
    public const uint PvpEventKey_BTN_CREATEROOM_CLICKED = 30491u;
    public const uint PvpEventKey_BTN_ENTERROOM_CLICKED = 30492u;
    public const uint PvpEventKey_BTN_WRONGPASSWORD = 30493u;
    public const uint PvpEventKey_UPDATEROOMLIST_TIMER = 30494u;
    public const uint PvpEventKey_UPDATESERVERLIST = 30495u;
    public const uint UPDATEROOMLIST = 30496u;

    // once named FEnum
    public const uint CHAT_SELECTGUILDICONINDEX = 30497u;
    public const uint CLEAR_INVITE_LIST = 30498u;
    public const uint FRIEND_INVITE_JOINROOM = 30499u;
    public const uint PVP_CLOSE_ROOMLIST = 30500u;
    public const uint PVP_INVITE_ROOM_FAILED = 30501u;
    /// <summary>
    /// EVENT_MATCH_ENTER_OB near the end is set to this key, so both are 30502.
    /// </summary>
    public const uint PVP_JoinRoomName = 30502u;
    public const uint PVP_UPDATE_ONEMEMBERINFO = 30503u;
    public const uint PVP_UpdatePlayerDetail = 30504u;
    public const uint PWET_CREATE_RESET = 30505u;
    // The quit answer the room manager leaves the room on (FPVPRoomNetManager.QuitRoomRsp).
    public const uint PvpRoomBackEvent = ROOM_QUIT_ROOM_EVENT_KEY_ID;
    /// <summary>
    /// RoomKickPlayerOff further up is set to this key, so both names are 30507.
    /// </summary>
    public const uint RoomMemberKicked = 30507u;
    public const uint SERVERLIST_CLOSED = 30508u;

    // once named RootEventConfig
    public const uint FETCH_SELF_ROLE_RSP = 30509u;
    public const uint LBS_FUNTION_RESULT = 30510u;
    public const uint LBS_LOCATION_FAILED = 30511u;
    public const uint LBS_LOCATION_FINISH = 30512u;
    public const uint LBS_RED_POINT_STATE_CHANGED = 30513u;
    public const uint LBS_REPORT_RSP = 30514u;
    public const uint LBS_SEARCH_NEAR_RSP = 30515u;
    public const uint LBS_SHAKE_NOTIFY = 30516u;
    public const uint LBS_SHAKE_RSP = 30517u;
    public const uint LBS_SWITCH_RSP = 30518u;
    public const uint SHAKE_RED_POINT_STATE_CHANGED = 30519u;
    public const uint UPDATE_LBS_FUNCTION_LOCK = 30520u;

    // once named EUIEventID
    public const uint DNA_Level_Start = 30521u;
    public const uint IS_CHLG_SKIP_OPEN_REQ = 30522u;
    public const uint NEW_CHLG_ENTER = 30523u;
    public const uint NEW_CHLG_ENTER_LEVEL = 30524u;
    public const uint NEW_CHLG_ENTER_LEVEL_END = 30525u;
    public const uint NEW_CHLG_GOBLIN_DROP_ITEMS = 30526u;
    public const uint NEW_CHLG_LOAD_SAME_SCENE = 30527u;
    public const uint PopMsgLight = 30528u;
    public const uint RefreshNewChallenge = 30529u;
    public const uint SYS_ACCESS_UPDATE = 30530u;
    public const uint StartGame = 30531u;

    // once named FEkeyIDDefine
    public const uint INIT_PLAYER_AFTER_USER_ENTER_ROOM_EVENT_KEY_ID = 30532u;
    public const uint ROOM_CHANGE_PASSWORD_EVENT_KEY_ID = 30533u;
    public const uint ROOM_CHANGE_ROOM_MASTER_EVENT_KEY_ID = 30534u;
    /// <summary>
    /// PvpRoomBackEvent is set to this key, so both names are 30535.
    /// </summary>
    public const uint ROOM_QUIT_ROOM_EVENT_KEY_ID = 30535u;
    public const uint ROOM_REFRESH_PLAYER_INFO_EVENT_ROOM_CHGGUN = 30536u;
    public const uint ROOM_SWITCH_OB_ROOM_NOTICE_EVENT_KEY_ID = 30537u;
    public const uint UIEvent_OnGetClientReadyRes = 30538u;
    public const uint UIEvent_OnGetGunUseRes = 30539u;
    public const uint UIEvent_OnSearchRoomIdListRes = 30540u;
    public const uint UIEvent_OnUIClickShowBg = 30541u;
    /// <summary>
    /// PlayListChanged is set to this key, so both names are 30542.
    /// INIT_PLAYER_AFTER_USER_ENTER_ROOM_EVENT_KEY_ID, although similarly named, is a separate
    /// 30532.
    /// </summary>
    public const uint USER_ENTER_ROOM_EVENT_KEY_ID = 30542u;

    // once named FEventID
    public const uint BeginStageSwith = 30543u;
    public const uint CompassLevelChange = 30544u;
    public const uint EVENT_STATE_POST_ENTER = 30545u;
    public const uint EVENT_TUTORIAL_OPTION = 30546u;
    public const uint EVENT_TUTORIAL_SELECT_LEVEL = 30547u;
    public const uint EVENT_TUTORIAL_TRY_AGAIN = 30548u;
    public const uint EndStageSwith = 30549u;
    public const uint OnTaskLevelLoadFinish = 30550u;
    public const uint TriggleActionNotifyHUDLevelChanged = 30551u;
    public const uint TriggleActionNotifyPlayerMoveing = 30552u;
    public const uint TryFreeResource = 30553u;

    // once named GameEventFacade
    public const uint EMCD_BUYITEM_FAILED = LobbyUIEventDefs.Lobby_BuyItem_Error;
    /// <summary>
    /// This key and EMCD_BUYITEM_FAILED above repeat the BuyError and BuySucceed numbers.
    /// EMCD_LOTTERYINFO_RET below repeats GetLotteryRoleInfo, so each of these pairs is a single
    /// event.
    /// </summary>
    public const uint EMCD_BUYITEM_SUCCESS = LobbyUIEventDefs.Lobby_BuyItem_Success;
    public const uint EMCD_DISMANTLE_RETURN = 30556u;
    public const uint EMCD_IDIPTIPS_CFG_RET = 30557u;
    public const uint EMCD_IDIP_CFG_REQ = 30558u;
    public const uint EMCD_LOTTERYINFO_RET = LobbyUIEventDefs.Lobby_Lottery_Refresh;
    public const uint EMCD_LOTTERY_ONECLICK_SWITCH = 30560u;
    public const uint EMCD_RDMBAGITEM_RETURN_SIGLE = 30561u;
    public const uint EMCD_VIPCONFIG_RETURN = 30562u;
    public const uint EMCD_WXPAY_AWARD = 30563u;
    public const uint EMCD_WXPAY_MSG = 30564u;

    // once named EventKey
    public const uint OnFreshShakeNearFriend = 30565u;
    public const uint OnShakePanelRefesh = 30566u;
    public const uint PlayerStartPVPMatching = 30567u;
    public const uint PvpInviteeChange = 30568u;
    public const uint Pvp_RoomConnectSuccess = 30569u;
    public const uint Pvp_SelectServer = 30570u;
    public const uint Pvp_SelectServerSuccess = 30571u;
    public const uint TeamPVE_MemberChanged = 30572u;
    public const uint TeamPVE_MemberStatusChanged = 30573u;
    public const uint TeamPVE_MyselfLeaveTeam = 30574u;

    // once named FEventDef
    public const uint EEvent_DisplayDynEffect = 30575u;
    public const uint EEvent_PlayerLastAlive = 30576u;
    public const uint EVENT_GLOBAL_BROADCAST_UI_DEACTIVIATED = 30577u;
    public const uint EVENT_GLOBAL_PLAYER_SWITCH_WEAPON_COMPLETE = 30578u;
    public const uint EVENT_GLOBAL_SHOW_SLIDE_MOVE_CONSTROLLER = 30579u;
    public const uint Event_PlayerGameEnd_State = 30580u;
    public const uint FE_BUTTON_UP_CENTRAL_AIM = 30581u;
    public const uint FE_SET_PLAYER_CONTROLLER = 30582u;
    public const uint FE_SET_WEAPON_INFO = 30583u;
    public const uint FE_SWITCH_WEAPON = 30584u;

    // once named FGlobalLogicEvent
    public const uint CHLL_CAN_NOT_CHLLPVP = 30585u;
    public const uint CLOSE_NET_UPDATE_WEAPON = 30586u;
    public const uint PLAYERFIGHT_SHOW_MESSAGE_BOX = 30587u;
    public const uint PLAYERFIGHT_UPDATE_BLESSING = 30588u;
    public const uint PLAYERFIGHT_UPDATE_ITEM = 30589u;
    public const uint TUTORIAL_BUY_BLESS = 30590u;
    public const uint TUTORIAL_BUY_RELIVEBI = 30591u;
    public const uint TUTORIAL_INTELLECT_PVEONLY = 30592u;
    public const uint TUTORIAL_PLAYERARENA_FORSHOW = 30593u;
    public const uint UPDATE_WEAPON_MAIN_INFO = 30594u;

    // once named FApplicationEventEnum
    public const uint APPLICATION_EVENT_GUILD_LEAVE = GuildEventDefs.Event_Guild_LeaveSuccess;
    /// <summary>
    /// Every key in this group except APPLICATION_EVENT_GUILD_OPEN_SET (Event_Guild_GetID_Done)
    /// shares a GuildEventDefs number with a guild key elsewhere in this class. All nine are
    /// aliases, so the count jumps from 30594 before the group to 30604 after it.
    /// </summary>
    public const uint APPLICATION_EVENT_GUILD_MEMBER_ACTIVITY_UPDATE = GuildEventDefs.Event_Guild_UpdateMemberItemInfo;
    public const uint APPLICATION_EVENT_GUILD_MEMBER_LOGVIEW_SUCCESS = GuildEventDefs.Event_Guild_RefreshLogView;
    public const uint APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE = GuildEventDefs.Event_Guild_RefreshMemberInfo;
    public const uint APPLICATION_EVENT_GUILD_OPEN_SET = GuildEventDefs.Event_Guild_GetID_Done;
    public const uint APPLICATION_EVENT_GUILD_REWARD_GIFT_CHECK_GOT = GuildEventDefs.Event_Guild_GetLivenessGift_Done;
    public const uint APPLICATION_EVENT_GUILD_REWARD_GIFT_GET_CONFIG = GuildEventDefs.Event_Guild_GetLivenessGiftCfg;
    public const uint APPLICATION_EVENT_GUILD_SELF_RANK_DETAIL_UPDATE = GuildEventDefs.Event_Guild_RefreshSelfRankMemberList;
    public const uint APPLICATION_EVENT_GUILD_UPDATE_NUM = GuildEventDefs.Event_Guild_Dilatation_Done;

    // once named FEvent
    public const uint FGE_CutsceneEnd = 30604u;
    public const uint FGE_DeadCloseUp = 30605u;
    public const uint FGE_GameStart = 30606u;
    public const uint FGE_OnPropsEffectSoundPowerSet = 30607u;
    public const uint FGE_OnTaskStartSoundPowerSet = 30608u;
    public const uint FGE_OnTrainningTaskStart = 30609u;
    public const uint FGE_SpawnIntroduceNew = 30610u;
    public const uint FGE_StartTracePlayerEvent = 30611u;
    public const uint IGE_ForceKillAll = 30612u;

    // once named RootEvents
    public const uint CHALLENGE_ENTER_FAILED = 30613u;
    public const uint CHLG_LEVEL_FORBID = 30614u;
    public const uint CLOSE_WAIT_PANEL_EVENT = 30615u;
    /// <summary>
    /// This key is LobbyUIEventDefs.Lobby_GameStart_Success. CHALLENGE_ENTER_FAILED and the other
    /// keys around it are plain numbers of this class.
    /// </summary>
    public const uint ENTER_LEVEL_REQ_RESPONSED = LobbyUIEventDefs.Lobby_GameStart_Success;
    // The drop detail FLevelMgr fires, which the team level map redraws its award boxes on (5078).
    public const uint EVENT_TEAM_PVE_DROP_DETAIL_RSP = LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh;
    public const uint GoldRaid_End_RESET_TIMES = 30618u;
    public const uint GoldRaid_RESPONSED = 30619u;
    public const uint LOTTERY_DISCOUNT_UPDATE = 30620u;
    public const uint TUTORIAL_TRACE_CONTROLLER = 30621u;

    // once named ccUIEvent
    public const uint CHAT_CLOSEPANEL_GROUP_REQ = 30622u;
    public const uint CHAT_CLOSE_PANEL = 30623u;
    public const uint CHAT_HORN_SUCCESS = 30624u;
    public const uint CHAT_ROOM_MESSAGE_SEND_REQ = 30625u;
    /// <summary>
    /// FChatMgr.OnChatRes fires this with a null argument when the server's answer carries a
    /// nonzero error, after adding the reason as a line on the channel. The pending text has
    /// already been removed by then, so nothing is kept to resend.
    /// </summary>
    public const uint CHAT_SEND_FAIL = 30626u;
    /// <summary>
    /// FChatMgr.AddOwnChat fires this with the channel as argument. It runs after the sent line has
    /// gone into the records, and so after CHAT_UPDATE_SHOW for that line.
    /// </summary>
    public const uint CHAT_SEND_SUCCESS = 30627u;
    public const uint CHAT_SET_INPUT_SELECT_CHN = 30628u;
    /// <summary>
    /// FChatMgr fires this with the EChatChn that changed. AddChat and AddErrTips pass the line's
    /// own channel, and removing a player's lines from every record passes EChatChn.All.
    /// </summary>
    public const uint CHAT_UPDATE_SHOW = 30629u;
    public const uint SYSNOTICE_UPDATE = 30630u;

    // once named EventEnum
    public const uint EventType_SessionEndThrowGrenadeSkill = 30631u;
    public const uint EventType_StartThrowGrenade = 30632u;
    public const uint EventType_TakeGrenade = 30633u;
    public const uint GAME_BACKGROUND = 30634u;
    public const uint KEY_CODE_KEY_INPUT = 30635u;
    public const uint LOADING_START_BACK = 30636u;
    public const uint NETWORK_RECONNECT = 30637u;
    public const uint ON_CAMERA_SHAKE = 30638u;

    // once named ClientEventID
    public const uint LEVEL_CHANGE_STATUS_OK = 30639u;
    public const uint SHOW_UIPIECE = 30640u;
    public const uint TEMPORARY_MODULE_CLOSE = 30641u;
    public const uint UIMSG_GAMESTATE_SWITCH_OK = 30642u;
    public const uint UIMSG_TUTORIAL_CHALLENGE_END = 30643u;
    public const uint UIMSG_TUTORIAL_CLOSE = 30644u;
    public const uint UIMSG_TUTORIAL_END = 30645u;

    // once named EEventKey
    public const uint AccpetPowerUpdate = 30646u;
    /// <summary>
    /// KG_LETME_LOOK_SWITCH_RESP near the end is set to this key, so both names are 30647.
    /// </summary>
    public const uint AllowLookUpdate = 30647u;
    public const uint AllowPosiUpdate = 30648u;
    public const uint CancelSecCodeStop = 30649u;
    public const uint CancelSecCodeSuccess = 30650u;
    public const uint ChangeSecCodeSuccess = 30651u;
    public const uint SetSecCodeSuccess = 30652u;

    // once named FGameSynchorEventType
    public const uint Lobby_LMConfig_Refresh = LobbyUIEventDefs.Lobby_LM_Config_Refresh;
    public const uint Lobby_LMDetail_Refresh = LobbyUIEventDefs.Lobby_LM_Detail_Refresh;
    public const uint Lobby_LMTest_Refresh = LobbyUIEventDefs.Lobby_LM_Test_Info_Refresh;
    public const uint Lobby_LM_AreaRank_Refresh = LobbyUIEventDefs.Lobby_LM_Area_Rank_Refresh;
    /// <summary>
    /// This is the plain number that LMGRADECHANGED near the top is set to. Changing it here moves
    /// both names together.
    /// </summary>
    public const uint Lobby_LM_HistoryConfig = 30657u;
    /// <summary>
    /// CompetitionClientStartShowBroadcast near the end is set to this key. That gives three names
    /// for LobbyUIEventDefs.Lobby_LM_Broadcast_Info_Refresh.
    /// </summary>
    public const uint Lobby_LM_Marquee_Refresh = LobbyUIEventDefs.Lobby_LM_Broadcast_Info_Refresh;
    public const uint Lobby_RankStatistics_Refresh = LobbyUIEventDefs.Lobby_LM_My_Rank_Refresh;

    // once named EventName
    public const uint EPN_ClickBattleResultButton = 30660u;
    /// <summary>
    /// The first parameter carries a click number, taken from FClickUIControl.UIEventType:
    /// BUYSOLDIER is 1 and SIGNALMAN is 2.
    /// </summary>
    public const uint EPN_ClickInGameUIEvent = 30661u;
    public const uint EPN_ClickPropertyInfoPanel = 30662u;
    public const uint EPN_ClickShowTeamPanel = 30663u;
    public const uint EPN_OpenBattleOverTurn = 30664u;
    public const uint EPN_UIConfirmPanelReset = 30665u;

    // once named FEVENT
    public const uint AFTER_SHARE_SUCCESS = 30666u;
    public const uint FREPORT_SUC = 30667u;
    public const uint GUILD_ACTION_CHANGE = 30668u;
    public const uint GUILD_SHOW_FIGHT = 30669u;
    public const uint IMGE_GET_SUCCESS = 30670u;
    public const uint PVE_SHARECLOSE = 30671u;

    // once named FGameObjectMessageKey
    public const uint GOMK_PLAYER_JOIN_TEAM = 30672u;
    public const uint GOMK_PLAYER_LOGOUT = 30673u;
    public const uint GOMK_PLAYER_OBSER_CHANGE = 30674u;
    public const uint GOMK_PLAYER_ON_CARE = 30675u;
    public const uint GOMK_PLAYER_ON_HURT = 30676u;
    public const uint GOMK_PLAYER_ON_OBJECT_RELIVE = 30677u;

    // once named FGlobalEvents
    public const uint BOT_WEAPON_RELOAD_BEGIN = 30678u;
    public const uint EVENT_PLAYER_WEAPON_BEGIN_LOADING = 30679u;
    public const uint EVENT_PLAYER_WEAPON_SKILL = 30680u;
    public const uint EVENT_PLAYER_WEAPON_SKILL_END = 30681u;
    public const uint PLAYER_WEAPON_RELOAD_BEGIN = 30682u;
    public const uint PLAYER_WEAPON_STARTRELOAD = 30683u;

    // once named FrontEvent
    public const uint ArmorEquipAttackDefense = 30684u;
    public const uint ArmorEquipBodyArmor = 30685u;
    public const uint ArmorEquipDefense = 30686u;
    public const uint ArmorEquipHeadArmor = 30687u;
    public const uint ArmorEquipHeadAttack = 30688u;
    public const uint ArmorEquipReturn = 30689u;

    // once named GameLogicEventDefs
    public const uint EVENT_GET_MULTI_TALK_HISTROY_INFO = 30690u;
    public const uint EVENT_HIDE_OTHER_ACTOR = 30691u;
    public const uint EVENT_HIDE_OTHER_ACTOR_DISAPPEAR = 30692u;
    public const uint EVENT_HUD_HIDE = 30693u;
    public const uint EVENT_HUD_SHOW = 30694u;
    public const uint EVENT_UNINIT_MULTI_TALK_END_TRIGGER_RESTART = 30695u;

    // once named GameRootEventEnum
    public const uint gainAward = 30696u;
    public const uint gainNewAchievement = 30697u;
    public const uint getAwardEnd = 30698u;
    public const uint notifyAchievement = 30699u;
    public const uint notifySharedAchievement = 30700u;
    public const uint notifyTitle = 30701u;

    // once named GlobalEventType
    public const uint CLICK_PVETEAM_DIF = 30702u;
    public const uint CLICK_PVETEAM_EASY = 30703u;
    public const uint CORRECTTIME = 30704u;
    public const uint SHOW_PVE_LIST = 30705u;
    public const uint TUTORIAL_SKIP_PVE = 30706u;
    /// <summary>
    /// This key has the same number as EVENT_TEAM_PVE_DROP_DETAIL_RSP,
    /// LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh. Its listeners therefore run on that drop detail
    /// too.
    /// </summary>
    public const uint UGCRSP_CS_MULTI_PVE_SUB_DROP_SHOW = LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh;

    // once named FEngineEventID
    public const uint FRIENDSYS_CHANGED = 30708u;
    public const uint FRIENDSYS_SIMPLEINFO_CHANGED = 30709u;
    public const uint RANK_CHANGED = 30710u;
    public const uint RANK_CHANGED_CHALG = 30711u;
    public const uint RANK_CHANGED_MULTPVE = 30712u;

    // once named FEventNames
    public const uint ActorPanelRefresh = 30713u;
    public const uint RequestHandExitTutorialPhase = 30714u;
    public const uint ShowActorPanel = 30715u;
    public const uint UpdateActorInfo = 30716u;
    public const uint UpdateLockInfo = 30717u;

    // once named FGameEventsDefine
    public const uint GAME_EVENT_FIND_SERVER_ERROR = 30718u;
    public const uint GAME_EVENT_HIDE_PVPMATCH_UI = 30719u;
    /// <summary>
    /// OnBeginConnectPVPServer further up is set to this key, so both names are 30720.
    /// </summary>
    public const uint GAME_EVENT_PVP_FIND_SERVER_OK = 30720u;
    /// <summary>
    /// This key equals EVENT_TEAMPVE_MATCHSTATE_BEGIN, 30031, so it is a PVP name on a number
    /// declared among the team PVE keys.
    /// </summary>
    public const uint GAME_EVENT_PVP_NETWORK_OK = EVENT_TEAMPVE_MATCHSTATE_BEGIN;
    /// <summary>
    /// This is the third name for PvpEventDefs.PVPBATTLE_RECORD_UPDATE. Its place in the count,
    /// 30722, is skipped.
    /// </summary>
    public const uint GAME_EVENT_RECEIVE_PVP_BATTLE_RECORD = PvpEventDefs.PVPBATTLE_RECORD_UPDATE;

    // once named FMinorEventKeys
    public const uint FES_NOTIFY_PVPINVITE_CB = 30723u;
    /// <summary>
    /// This is the third name for GuildEventDefs.Event_Guild_RefreshMemberInfo.
    /// </summary>
    public const uint FES_REFRESH_GUILD_MEMBER = GuildEventDefs.Event_Guild_RefreshMemberInfo;
    public const uint FES_REQUEST_GET_NEAR_PERSON_FAILED = 30725u;
    public const uint FGE_INPUT_LOCATION_INFO_CHANGED = 30726u;
    public const uint FGE_LOCATION_INFO_CHANGED = 30727u;

    // once named GLOBAL_EVENT
    public const uint PAWN_DEATH_EVENT = 30728u;
    public const uint PAWN_HP_LOW_TRIGGER_SCRIPT_EVENT = 30729u;
    public const uint PVPLansquenetPKRetain = 30730u;
    public const uint PVPLansquenetPKSelect = 30731u;
    public const uint PVPLansquentNewJoin = 30732u;

    // once named GlobalEvent
    public const uint BOUNTY_CFG_LIST_UPDATE = 30733u;
    /// <summary>
    /// BOUNTY_DETAIL_RSP further up is set to this key, and BOUNTY_TEST_RSP is set to
    /// BOUNTY_TEST_UPDATE two lines down.
    /// </summary>
    public const uint BOUNTY_DETAIL_LIST_UPDATE = 30734u;
    /// <summary>
    /// Unlike the other three bounty updates here, which are plain numbers, this key is
    /// LobbyUIEventDefs.Lobby_Bounty_PVP_Result_Refresh.
    /// </summary>
    public const uint BOUNTY_RESULT_UPDATE = LobbyUIEventDefs.Lobby_Bounty_PVP_Result_Refresh;
    public const uint BOUNTY_TEST_UPDATE = 30736u;
    public const uint MATCH_GAVE_UP = 30737u;

    // once named RootEventType
    public const uint ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE = FEVENT_CHALLENGE_UPDATE_DATA;
    /// <summary>
    /// This key is LobbyUIEventDefs.Lobby_ChlgSession_Start.
    /// ROOTEVENT_CHLGFIGHT_UNREAD_RESULT_REMIND below is a plain 30740.
    /// </summary>
    public const uint ROOTEVENT_CHLGFIGHT_SESSION_GAME_START = LobbyUIEventDefs.Lobby_ChlgSession_Start;
    public const uint ROOTEVENT_CHLGFIGHT_UNREAD_RESULT_REMIND = 30740u;
    /// <summary>
    /// The history and result keys reuse FEVEN_CHALLENGE_RECORD_LIST_UPDATE (30375) and
    /// FEVEN_CHALLENGE_RANKING_UPDATE (30374) from further up.
    /// </summary>
    public const uint ROOTEVENT_CHLGFIGHT_UPDATE_HISTORY = FEVEN_CHALLENGE_RECORD_LIST_UPDATE;
    public const uint ROOTEVENT_CHLGFIGHT_UPDATE_RESULT = FEVEN_CHALLENGE_RANKING_UPDATE;

    // once named CTsMessage
    public const uint JalvoLiaPauseResume = 30743u;
    public const uint ON_FIRE_STOP = 30744u;
    public const uint SKILL_ENDED_SUCCESS = 30745u;
    public const uint SKILL_USED_SUCCESS = 30746u;

    // once named EventSystem
    public const uint EVT_OLDER_WELFARE_AWARD_REFRESH = 30747u;
    public const uint EVT_SUMMON_FRIENDS_LIST_REFRESH = 30748u;
    public const uint EVT_TASK_CHANGE = 30749u;
    public const uint EVT_TASK_REFRESH_LIST = 30750u;

    // once named FEVENT_ID
    public const uint EQUIPMENT_KEY_IMPROVE_LEVEL_END = 30751u;
    public const uint EQUIPMENT_KEY_IMPROVE_LEVEL_START = 30752u;
    public const uint EQUIPMENT_MATERIAL_DESTROY = 30753u;
    public const uint EQUIPMENT_STRENGTHEN_OVER = 30754u;

    // once named FEventEnums
    public const uint BackToDeskTop = 30755u;
    public const uint YearFestivalDesc = 30756u;
    public const uint YearFestivalProcess = 30757u;
    public const uint YearFestivalWish = 30758u;

    // once named FEventId
    public const uint EVENT_SHOW_MATERIAL_GUIDE = 30759u;
    public const uint EVENT_TUTORIAL_WEAPON_UPGRADE_OP = 30760u;
    public const uint EVENT_WEAPON_RSP_LEVEL_SUCC = 30761u;
    public const uint EVENT_WEAPON_RSP_QUALITY_SUCC = 30762u;

    // once named FEventType
    public const uint FireBeforeUpdateResourceVersion = 30763u;
    public const uint OnDragScreenView = 30764u;
    public const uint OnEnableGrenadeBtn = 30765u;
    public const uint OnFreeMoveOperationID = 30766u;

    // once named FFEEventID
    public const uint EVENT_OnWeaponDecomposeSuccess = 30767u;
    public const uint EVENT_OnWeaponLearnSuccess = 30768u;
    public const uint EVENT_ShowMsgBoxBegin = 30769u;
    public const uint EVENT_SwitchStateBegin = 30770u;

    // once named gameEventID
    public const uint E_REWARD_GET_GOLD = 30771u;
    public const uint E_TUTORIAL_ITEM_CHECK = 30772u;
    public const uint E_TUTORIAL_ITEM_CHECK_ENTER = 30773u;
    // The screen change FFEStateManager fires with the new screen's type (the tutorials' 5520).
    public const uint E_TUTORIAL_UI_PAGECHANGE = TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING;

    // once named EEventType
    public const uint OnAttackStartEvent = 30775u;
    public const uint OnAttackStopEvent = 30776u;
    /// <summary>
    /// This key is GameLogicEventDefs.EVENT_UNIT_ARRIVE_WAYPOINT. It is separate from
    /// UNIT_ARRIVEWAYPOINT_EVENT (30887) near the end.
    /// </summary>
    public const uint UnitArriveWayPoint = GameLogicEventDefs.EVENT_UNIT_ARRIVE_WAYPOINT;

    // once named ENUM_IDIPCloud_PushN2C
    public const uint ENUM_IDIPCloud_PushN2C_PurchaseBuyStore = 30778u;
    public const uint ENUM_IDIPCloud_PushN2C_PurchaseComposeActivity = 30779u;
    public const uint ENUM_IDIPCloud_PushN2C_PurchaseComposeWeapon = 30780u;

    // once named EUIEvent
    public const uint ActorCangetPanelClose = 30781u;
    public const uint EUIEvent_ShowNormalOP = 30782u;
    /// <summary>
    /// This key is LobbyUIEventDefs.Lobby_MaterialGuide_Show. It is separate from
    /// EVENT_SHOW_MATERIAL_GUIDE (30759) and FE_OPEN_MATERIAL_GUIDE (30053).
    /// </summary>
    public const uint MaterialGuideShow = LobbyUIEventDefs.Lobby_MaterialGuide_Show;

    // once named EventIds, FEVENTID
    public const uint LMREWARD_SHOW = 30784u;
    public const uint PVP_LM_WIN = 30785u;
    // The report success the other result panels take as LobbyUIEventDefs.Lobby_Report_Success (5083).
    public const uint REPORT_SUCCESS = LobbyUIEventDefs.Lobby_Report_Success;

    // once named EventType
    public const uint EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP = 30787u;
    public const uint EVT_FESTIVAL_GET_GIFT_RSP = 30788u;
    public const uint EVT_HIDE_ACTIVITY_PANEL = 30789u;

    // once named Events
    public const uint EVENT_OPRIGHTPANEL = 30790u;
    public const uint Event_ReceiveProtocol_14001 = 30791u;
    public const uint Event_SynchroPlayerData = 30792u;

    // once named FEventProto
    public const uint FEP_FEUIClosePanel = 30793u;
    public const uint FEP_FEUIOpenPanel = 30794u;
    public const uint FEP_WeaponUpgradeUIOp = 30795u;

    // once named FGameRoot.ClientEvent
    public const uint CheckListEnd = 30796u;
    public const uint CheckListStart = 30797u;
    public const uint CheckListStep = 30798u;

    // once named FTutorialConditionEvent
    public const uint CONDITION_TASK_AWARD = 30799u;
    public const uint CONDITION_TASK_AWARD_SURE = 30800u;
    public const uint CONDITION_UI_CLICK = 30801u;

    // once named FUIEventName
    public const uint IsPlayMusicChange = 30802u;
    public const uint StopSpringObjectSound = 30803u;
    public const uint StopSteelBoardObjectSound = 30804u;

    // once named LogicEventIDS
    public const uint EVENT_SYNC_PLAYERDB_STRENGTH = 30805u;
    /// <summary>
    /// The chain runs EVNET_SYNC_VEHICLE_EXP to FE_VEHICLE_LEVEL_UP to
    /// GameInfoDataEventDefs.VEHICLE_LEVEL_UP, and the compiler folds it to that one number.
    /// </summary>
    public const uint EVNET_SYNC_VEHICLE_EXP = FE_VEHICLE_LEVEL_UP;
    /// <summary>
    /// This key is set to EFE_VEHICLE_REFINE_SUCCESS, which is declared below as 30879.
    /// </summary>
    public const uint EVNET_SYNC_VEHICLE_REFINE_LEVEL = EFE_VEHICLE_REFINE_SUCCESS;

    // once named MKEvent
    public const uint AIMING_BUTTON_DOWN = 30808u;
    public const uint FORCELOSE_SECOND_CONFIRM = 30809u;
    public const uint PLAYER_HIDE_END = 30810u;

    // once named ProtoDefine
    public const uint PROTO_CS_SC_ITEM_SKILL_FULL = 30811u;
    public const uint PROTO_CS_SC_ITEM_UPDATE = 30812u;
    public const uint PROTO_CS_SC_PICKUP_ITEM = 30813u;

    // once named USR_MISC_SYSTEM_MESSAGE_TYPE
    public const uint ON_SHOW_NEW_ITEM_COMPLETE = 30814u;
    public const uint SHARE_EVENT = 30815u;
    public const uint WEAPON_SHARE_SHOW_END = 30816u;

    // once named UnitAction
    public const uint EActorJoinGame = 30817u;
    public const uint EGoOffVehicle = 30818u;
    public const uint EGoOnVehicle = 30819u;

    // once named XScriptEvent
    public const uint BULLET_END = 30820u;
    public const uint BULLET_GOTO = 30821u;
    public const uint BULLET_TIME_START = 30822u;

    // once named ASYNCHOR_EVENT
    public const uint NETWORK_UPDATE_ROLE_NAME = UIEVENT_CREATE_ROLE;
    public const uint ONLINE_QUERY_ROLE = 30824u;

    // once named ClientLogicEvent
    public const uint ClientLogicEvent_ChangeAllTitleState = 30825u;
    public const uint ClientLogicEvent_PauseGame = 30826u;

    // once named ECommonEvent
    public const uint GuildShare = 30827u;
    public const uint MedalShare = 30828u;

    // once named EEventName
    public const uint InGameCinemaStart = 30829u;
    public const uint InGameCinemaStop = 30830u;

    // once named EKEvent
    public const uint EKE_FPK_FituionEnd = 30831u;
    public const uint EKE_FightPreItemLoaded = 30832u;

    // once named EventDef
    public const uint TUTORIAL_WEAPONSELECT = 30833u;
    public const uint TUTORIAL_WEAPONUPGRADE = 30834u;

    // once named EventIDDefine
    public const uint StartPlayPVEVoice = 30835u;
    public const uint StopPlayPVEVoice = 30836u;

    // once named FEventTable
    public const uint eHIDE_SKILLNAME_DISPLAY = 30837u;
    public const uint eSHOW_SKILLNAME_DISPLAY = 30838u;

    // once named FGameAsynchorEventType
    public const uint HIDE_PVP_LANE_CHOOSE_PANEL = 30839u;
    public const uint LOBBY_MATCH_CANCEL_SUCC = 30840u;

    // once named FGameEventDefine
    public const uint EVENT_AI_WAYPOINT_LEAVED = 30841u;
    public const uint EVENT_AI_WAYPOINT_OCCUPIED = 30842u;

    // once named FGameEventIDs
    public const uint PawnReborn = 30843u;
    public const uint SelectLan = 30844u;

    // once named FGameEventTypes
    public const uint FGameEvent_NaveMeshMover_End = 30845u;
    public const uint FGameEvent_PathMover_End = 30846u;

    // once named FGlobalEventType
    public const uint KG_LETME_LOOK_SWITCH_RESP = AllowLookUpdate;
    public const uint KG_REPORT_TIMES_RESET = 30848u;

    // once named FTDEventId
    public const uint BATCH_DELETE_WEAPON = 30849u;
    public const uint STORAGE_WEAPON_DECOMPOSE_SUC = 30850u;

    // once named FUIEventKeyDefine
    public const uint EVENT_PVP_KOF_ATTR_CHANGE = 30851u;
    public const uint EVNET_USERINFO_REFRESH = 30852u;

    // once named GameEventsEnum
    public const uint GAME_LEVEL_INGAME_DONE = 30853u;
    public const uint GUIDE_OP_MACHINEGUN_CROUCHDOWN = 30854u;

    // once named GameLogicEvent
    public const uint GAME_VICTORY_REQUEST_LEAVE = 30855u;
    public const uint GameLogicEvent_GamePause = 30856u;

    // once named NetReceiveEvent
    public const uint HAULBACK_MESSAGE = 30857u;
    public const uint TASK_FINISHED_REWARD = 30858u;

    // once named PvpEvent
    public const uint PVP_EVENT_BOMB_ACTIVE = 30859u;
    public const uint PVP_EVENT_BOMB_KILLED = 30860u;

    // once named ROOT_EVENTS
    public const uint ROOT_EVENT_MSDKTEST = 30861u;
    public const uint ROOT_EVENT_TEST_LOGIN = 30862u;

    // once named SystemEventID
    public const uint ON_BUY_EQUEMENT = 30863u;
    /// <summary>
    /// From here on, each group holds one or two keys. The highest number written in the class is
    /// 30901, at EnableMouseEvent.
    /// </summary>
    public const uint ON_CLICK_EQUIP_BUTTON = 30864u;

    // once named BasicEventID
    public const uint BASIC_ON_BUNKER_ROUTE_MOVER_END = 30865u;

    // once named EFRIEND
    public const uint FRIEND_ONEHEALTHTIMEEND_EVENT = 30866u;

    // once named E_GAME_EVENT
    public const uint E_OnShareCallBackEvent = 30867u;

    // once named EngineEventType
    public const uint ENGINE_TASK_NUM_CHANGE = 30868u;

    // once named EventDefineSynchorInGame
    public const uint UpdateAchievement = 30869u;

    // once named FAppEventDef
    public const uint FAPP_EVENT_POPUI_SHOW_END = POP_ACTOK;

    // once named FBaseEventID
    public const uint EN_FriendTabChange = 30871u;

    // once named FBetterKeyDefine
    public const uint GCP_CONN_CLOSE = 30872u;

    // once named FDEventDefine
    // A handshake with no match to join: the room manager sends the join a search, an invitation
    // or a friend's room it looks on asked for (FPVPRoomManager).
    public const uint EVENT_MATCH_ENTER_OB = PVP_JoinRoomName;

    // once named FEVENTID
    public const uint UpdateBtnState = 30874u;

    // once named FEngineGameEvent
    public const uint EngineGameEvent_GLOBAL_ACTIVITY_POSTCHANGE = 30875u;

    // once named FEventDefine2
    public const uint FE_GMResponse = 30876u;

    // once named FEventDispatcher
    public const uint ShowLaunchWeapon_Confirm = 30877u;

    // once named FEventEnumDef
    public const uint FMSG_SHOW_UI_SOECIALTIP = 30878u;

    // once named FEventFrontEnd
    public const uint EFE_VEHICLE_REFINE_SUCCESS = 30879u;

    // once named FEventGameMisc
    public const uint EGM_ATTR_POINT_CHANGE = 30880u;

    // once named FEventKeyID
    public const uint EnterRoomMatchState = 30881u;

    // once named FEventTypes
    public const uint OWN_AIR_CRAFT_ANI_END = 30882u;

    // once named FFrontEndEvent
    public const uint CHECK_CAN_RECIVE_WELFARE = 30883u;

    // once named FGameEventsKey
    public const uint CompetitionClientStartShowBroadcast = Lobby_LM_Marquee_Refresh;

    // once named FGameRoot.RootEvent
    public const uint TOGGLE_VISIBLE_TITLE = 30885u;

    // once named FGlobalGameLogicEventDefine
    public const uint SHARING_FINSHALL_EVENT = 30886u;

    // once named FKEvent
    public const uint UNIT_ARRIVEWAYPOINT_EVENT = 30887u;

    // once named FShareEventKeys
    public const uint FES_EXECUTE_SHARE_CB = 30888u;

    // once named FUIEventID_FrontEnd
    public const uint UI_MONTH_SIGN_PANEL_CLOSE = 30889u;

    // once named GAME_EVENT_ID
    public const uint GE_FINISH_SHOPSYS_OP = 30890u;

    // once named GameEventFilterKeys
    public const uint BARREL_DESTORYED = 30891u;

    // once named IDIP_APP_SYSTEMMSG_ENUM
    public const uint ENUM_IDIP_COSTMONEY = 30892u;

    // once named INTERNAL_EVENT_ENUM
    public const uint INTERNAL_EVENT_PVE_FRIEND_INFO = 30893u;

    // once named JalvoLiaRootDispatchId
    public const uint EGDI_HideStoreTip = 30894u;

    // once named SC_EVENTS
    public const uint SC_EVENT_RESOURCE = 30895u;

    // once named SYNCHOR_EVENT
    public const uint SHOW_LOGIN_CHOOSE = 30896u;

    // once named TutorialEvent
    public const uint TE_CLICK = 30897u;

    // once named UEventID
    public const uint ScenePVE_DestroyWidget = 30898u;

    // once named UI_FEKEY
    public const uint COMMON_WIDGET_UP = 30899u;

    // once named US_EVENTS
    public const uint CURLANGUAGE_SETTED = 30900u;

    // once named UnityGameEvents
    public const uint EnableMouseEvent = 30901u;
}
