/*
 * Defines the integer codes that the protocol layer uses for request operations, state and type
 * tags, bit masks, and error replies for each feature. The file holds only enums, with no methods
 * and no shared state, so each type stands alone. Many enums give two or more names to one value,
 * so turning a number back into a name yields just one of them. Most feature error enums use their
 * own negative block, such as -60001 to -60023 for buying and -69001 to -69020 for chat. ErrorCode
 * and GetFriendOnlineErroref use positive codes instead.
 */
namespace protocol {
    /// <summary>
    /// Buy failures form one unbroken block from -60001 (BUY_OP_ERR_NO_ENOUGH_GOLD) down to -60023.
    /// The next unused value below the block is -60024.
    /// </summary>
    public enum BuyOpErrorReasonDef {
        BUY_OP_ERR_BUY_NEWER_NO_CONFORM = -60023,   
        BUY_OP_ERR_BUY_LEVEL_NO_CONFORM = -60022,   
        BUY_OP_ERR_BUY_NO_ENOUGH_GUILD_MONEY = -60021,   
        BUY_OP_ERR_SKIPCHLG_MAX = -60020,   
        BUY_OP_ERR_CD_GIFT_ACTIVITY_NO_OPEN = -60019,   
        BUY_OP_ERR_SIGING_GEM_POOR = -60018,   
        BUY_OP_ERR_BUY_PAY_FAIL = -60017,   
        BUY_OP_ERR_BUY_NO_ENOUGH_PAY_ITEM = -60016,   
        BUY_OP_ERR_BUY_NO_ENOUGH_CHLG_MONEY = -60015,   
        BUY_OP_ERR_BUY_NO_ENOUGH_PVP_MONEY = -60014,   
        BUY_OP_ERR_BUY_COUNT_LIMIT = -60013,   
        BUY_OP_ERR_VIP_LEVEL_NO_MATCH = -60012,    
        BUY_OP_ERR_SELL_OUT = -60011,   
        BUY_OP_ERR_OFF_STORE = -60010,   
        BUY_OP_ERR_NOT_MATCH_CFG = -60009,  
        BUY_OP_ERR_BUY_TIME_LIMIT = -60008,   
        BUY_OP_ERR_INVALID_TYPE = -60007,    
        BUY_OP_ERR_INVALID_RESID = -60006,   
        BUY_OP_ERR_BAG_FULL = -60005,   
        BUY_OP_ERR_NO_IN_ITEM_CFG = -60004,    
        BUY_OP_ERR_NO_IN_SHOP_CFG = -60003,    
        BUY_OP_ERR_NO_ENOUGH_GEM = -60002,    
        BUY_OP_ERR_NO_ENOUGH_GOLD = -60001,   
    }
    /// <summary>
    /// Each value from 1 to 33 has a primary name, and every other member is an alias of one of
    /// them: BUY_WEAPON, ITEM_TYPE_WEAPON and EBuyType_VirtualWeapon all equal BUY_TYPE_WEAPON (5).
    /// Because aliases share a value, a C# switch cannot hold separate case labels for
    /// BUY_TYPE_WEAPON and BUY_WEAPON. Enum.ToString on 5 also returns only one of those names.
    /// </summary>
    public enum BuyType {
        BUY_TYPE_GEM = 1,   
        BUY_TYPE_GOLD = 2,   
        BUY_TYPE_VIGOR = 3,   
        BUY_TYPE_ATTRPOINT = 4,   
        BUY_TYPE_WEAPON = 5,   
        BUY_TYPE_LANSQUENET = 6,   
        BUY_TYPE_CONSUM = 7,   
        BUY_TYPE_WAR_BLESSING = 8,   
        BUY_TYPE_GIFT_PACKAGE = 9,   
        BUY_TYPE_FRAGMENT = 10,   
        BUY_TYPE_MATERIAL = 11,   
        BUY_TYPE_SKIN = 12,   
        BUY_TYPE_SKIP_CHLG = 13,   
        BUY_TYPE_ARMER = 14,   
        BUY_TYPE_WEAPON_SKIN = 15,   
        /// <summary>
        /// BT_ChipConsume reuses 10 from BUY_TYPE_FRAGMENT, while BT_MixWeaponProp through
        /// BT_WeaponCompose add the new values 16 to 19.
        /// </summary>
        BT_ChipConsume = BUY_TYPE_FRAGMENT,
        BT_MixWeaponProp = 16,
        BT_WeaponAvatar = 17,
        BT_WeaponAvatarCompose = 18,
        BT_WeaponCompose = 19,
        BUY_ACTION = 20,
        BUY_AVATOR = BUY_TYPE_SKIN,
        BUY_BAG = BUY_TYPE_GIFT_PACKAGE,
        BUY_CONSUMABLE_ITEM = BUY_TYPE_CONSUM,
        BUY_HEADICON = 21,
        BUY_IDIP = 22,
        BUY_LANSQUENET = BUY_TYPE_LANSQUENET,
        BUY_ONE_CONSUME = BUY_TYPE_CONSUM,
        BUY_ONE_WEAPON = BUY_TYPE_WEAPON,
        BUY_SHOP = 23,
        BUY_THEME = 24,
        BUY_TYPE_GOU_PACK = 25,
        BUY_TYPE_HOT_SALE = 26,
        BUY_TYPE_MONTH_CARD = 27,
        BUY_TYPE_YINBI_PACK = 28,
        BUY_TYPE_YINBI_PACK_VIP = 29,
        BUY_TYPE__WEEK_CARD = 30,
        BUY_WEAPON = BUY_TYPE_WEAPON,
        BUY_WEAPONMOUDLE = BUY_TYPE_MATERIAL,
        BUY_WEAPON_AVATOR = BUY_TYPE_WEAPON_SKIN,
        BUY_WEAPON_HAND_ARMOR = BUY_TYPE_ARMER,
        BUY_WEAPON_SKIN = BUY_TYPE_WEAPON_SKIN,
        EBuyType_VirtualAvatar = BUY_TYPE_SKIN,
        EBuyType_VirtualConsum = BUY_TYPE_CONSUM,
        EBuyType_VirtualGift = BUY_TYPE_GIFT_PACKAGE,
        EBuyType_VirtualWeapon = BUY_TYPE_WEAPON,
        EBuyType_WeaponDecorateSkin = BUY_TYPE_WEAPON_SKIN,
        /// <summary>
        /// ESBT_DESTINY, ESBT_MONEY and ESBT_SOUL hold 31 to 33, the highest values in the type. A
        /// new primary entry would take 34 to avoid sharing a value.
        /// </summary>
        ESBT_DESTINY = 31,
        ESBT_MONEY = 32,
        ESBT_SOUL = 33,
        ITEM_TYPE_CONSUME = BUY_TYPE_CONSUM,
        ITEM_TYPE_GIFT = BUY_TYPE_GIFT_PACKAGE,
        ITEM_TYPE_LANSQUENT = BUY_TYPE_LANSQUENET,
        ITEM_TYPE_ROLE_SKIN = BUY_TYPE_SKIN,
        ITEM_TYPE_WEAPON = BUY_TYPE_WEAPON,
        ITEM_TYPE_WEAPON_SKIN = BUY_TYPE_WEAPON_SKIN,
    }
    /// <summary>
    /// The primary damage kinds run from 0 to 14, and DAMAGETYPE_UNKNOW (0) is also
    /// default(CSDamageType). Members from CDT_Explode onward are aliases: CDT_Explode and
    /// CSDamageType_Bomb both equal 2, and CSDAMAGETYPE_HEALHP and SKILL_REMEDY both equal 9.
    /// </summary>
    public enum CSDamageType {
        DAMAGETYPE_UNKNOW = 0,    
                DAMAGETYPE_BULLET = 1,    
                DAMAGETYPE_EXPLOSION = 2,    
                DAMAGETYPE_BLOCK = 3,    
                DAMAGETYPE_MELEE = 4,    
                DAMAGETYPE_POISON = 5,    
                DAMAGETYPE_RPG = 6,    
                DAMAGETYPE_GRENADE = 7,    
                DAMAGETYPE_SUICIDE = 8,    
                DAMAGETYPE_HEAL = 9,     
                DAMAGETYPE_PARALLEL = 10, 
                DAMAGETYPE_LAVA = 11,    
                DAMAGETYPE_MEDIC_KIT_HEAL = 12, 
                DAMAGETYPE_HOWITZER = 13,    
                DAMAGETYPE_IMPACT = 14,    
                CDT_Explode = DAMAGETYPE_EXPLOSION,
                CSDAMAGETYPE_HEALHP = DAMAGETYPE_HEAL,
                CSDamageType_Bomb = DAMAGETYPE_EXPLOSION,
                CSDamageType_Bullet = DAMAGETYPE_BULLET,
                CSDamageType_Grenade = DAMAGETYPE_GRENADE,
                CSDamageType_RPG = DAMAGETYPE_RPG,
                CSDamageType_Unknow = DAMAGETYPE_UNKNOW,
                CS_DAMAGE_TYPE_BULLET = DAMAGETYPE_BULLET,
                CS_DMGTYPE_BULLET = DAMAGETYPE_BULLET,
                CS_DMGTYPE_ROCKET_IMPACT = DAMAGETYPE_IMPACT,
                E_CSDAMAGE_ARTILLERY = DAMAGETYPE_HOWITZER,
                E_CSDAMAGE_PARALLEL_BULLET = DAMAGETYPE_PARALLEL,
                SKILL_REMEDY = DAMAGETYPE_HEAL,
    }

    /// <summary>
    /// Status 4 has no name, because values run 0 to 3 and then 5 and 6. Casting 4 to
    /// CSFriendStatus gives a value that Enum.IsDefined reports as undefined.
    /// </summary>
    public enum CSFriendStatus {
        FRIEND_STATUS_CAN_INVITE = 0,   
                FRIEND_STATUS_IN_OFFLINE = 1,   
                FRIEND_STATUS_IN_PVE = 2,   
                FRIEND_STATUS_IN_PVP = 3,     
                        FRIEND_STATUS_IN_FORBIT_INVITE = 5,   
                FRIEND_STATUS_NOT_SAME_VERSIOn = 6,     										 
    }

    /// <summary>
    /// The real modes are 1 to 5, with CS_GAME_MODE_INVALID as 0. The CS_GAMEMODE_* names alias
    /// them: CS_GAMEMODE_STAND_ALONE_PVE equals CS_GAME_MODE_PASS (1), and CS_GAMEMODE_MULTIPLE_PVE
    /// equals CS_GAME_MODE_TEAM_PVE (5).
    /// </summary>
    public enum CSGameMode {
        CS_GAME_MODE_INVALID = 0,   
                CS_GAME_MODE_PASS = 1,    
                        CS_GAME_MODE_CHLG = 2,    
                                        CS_GAME_MODE_FIX_PVP = 3,   
                                                        CS_GAME_MODE_FREE_MOVE_PVP = 4, 
                                                                        CS_GAME_MODE_TEAM_PVE = 5, 
                                                                        CS_GAMEMODE_CHALLENGE = CS_GAME_MODE_CHLG,
                                                                        CS_GAMEMODE_FREEMOVE_PVP = CS_GAME_MODE_FREE_MOVE_PVP,
                                                                        CS_GAMEMODE_MULTIPLE_PVE = CS_GAME_MODE_TEAM_PVE,
                                                                        CS_GAMEMODE_STAND_ALONE_PVE = CS_GAME_MODE_PASS,
                                                                        CS_GAMEMODE_STAND_ALONE_PVP = CS_GAME_MODE_FIX_PVP,
    }

    /// <summary>
    /// There are two guide operations, 1 and 2. Because 0 has no name, a field of this type left at
    /// its default matches neither.
    /// </summary>
    public enum CSGuideOPDef {
        CS_GUIDE_OP_EXIT_GUIDE = 1,   
            CS_GUIDE_OP_GO_ON_GUIDE = 2,   
    }

    /// <summary>
    /// The operation selector runs from 1 to 3. It is paired in naming with CSLbsType, which
    /// instead starts at 0.
    /// </summary>
    public enum CSLbsOp {
        CSLbsOp_Report = 1,   
        CSLbsOp_Switch = 2,   
        CSLbsOp_Search = 3,   
    }

    public enum CSLbsType {
        CSLbsType_Near = 0,   
        CSLbsType_Shake = 1,   
    }

    /// <summary>
    /// These ids, 7004 to 7006, are the same numbers as CSUseNewSynSkillIds. A skill id cast to
    /// either enum therefore lands on the TRANSFORM_1, _2 or _3 member with the same suffix.
    /// </summary>
    public enum CSNeedServerRspSkillIds {
        NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_1 = 7004,   
        NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_2 = 7005,   
        NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_3 = 7006,   

    }

    /// <summary>
    /// Gift states run from 0 to 2. The NEWYEAR_* aliases map NEWYEAR_CAN_GET to 1,
    /// NEWYEAR_CAN_NOT_GET to 0 and NEWYEAR_HAVE_GOT to 2, so their declaration order is not
    /// numeric order.
    /// </summary>
    public enum CSNewyearGiftState {
        CS_NEWYEAR_GIFT_STATE_DISABLE = 0,          
                CS_NEWYEAR_GIFT_STATE_CANAWARD = 1,        
                CS_NEWYEAR_GIFT_STATE_AWARDED = 2,        
                NEWYEAR_CAN_GET = CS_NEWYEAR_GIFT_STATE_CANAWARD,
                NEWYEAR_CAN_NOT_GET = CS_NEWYEAR_GIFT_STATE_DISABLE,
                NEWYEAR_HAVE_GOT = CS_NEWYEAR_GIFT_STATE_AWARDED,
    }

    /// <summary>
    /// Each flag is its own bit (1, 2, 4, 8), so flags combine with bitwise OR and are tested with
    /// AND. All four together give 0x0F (15), and 0 means none of the listed disables is set.
    /// </summary>
    public enum CSPVPGameFlag {
        CS_PVP_GAME_FLAG_DISABLE_IN_GAME_RECONNECT = 0x01,      
                        CS_PVP_GAME_FLAG_DISABLE_SHOOT_DATA_DELAY_OPTIMIZE = 0x02, 
                                        CS_PVP_GAME_FLAG_DISABLE_ROUTE_MOVE_OPTIMIZE = 0x04,   
                                                        CS_PVP_GAME_FLAG_DISABLE_FREE_MOVE_PATH_OPTIMIZE = 0x08,  
    }

    /// <summary>
    /// Blasting operations take 1 to 4 and the other operations take 11 to 20, leaving 5 to 10
    /// unnamed. Most later names alias earlier values, but CSPVPMODE_OP_FREE_BOMB (18),
    /// CS_PVP_MODE_OP_TYPE_START_SKILL (19) and CS_PVP_MODE_OP_TYPE_STOP (20) add new ones.
    /// </summary>
    public enum CSPVPModeOpType {
        PVPModeOpType_BlastingOpBombStart = 1,   
        PVPModeOpType_BlastingOpBombEnd = 2,   
        PVPModeOpType_BlastingOpBombStop = 3,    
        PVPModeOpType_BlastingExplosion = 4,    
        PVPModeOpType_ControlPawn = 11,    
        PVPModeOpType_DisablePawn = 12,     
        PVPModeOpType_SynResPoint = 13,     
        PVPModeOpType_SynResPointScore = 14,   
        PVPModeOpType_SelectLansquenet = 15,   
        PVPModeOpType_ResPointSubWin = 16,    
        PVPModeOpType_ShowingResPt = 17,   
        /// <summary>
        /// This is the first member that introduces a value instead of aliasing one; 18 comes right
        /// after PVPModeOpType_ShowingResPt (17).
        /// </summary>
        CSPVPMODE_OP_FREE_BOMB = 18,
        CSPVPMODE_OP_TYPE_CONTROL_PAWN = PVPModeOpType_ControlPawn,
        CS_PVPMODE_BLAST_BMB_NTF = PVPModeOpType_BlastingExplosion,
        CS_PVPMODE_BLAST_OP_BMB_END_NTF = PVPModeOpType_BlastingOpBombEnd,
        CS_PVPMODE_BLAST_OP_BMB_START_NTF = PVPModeOpType_BlastingOpBombStart,
        CS_PVPMODE_BLAST_STOP_OP_BMB_NTF = PVPModeOpType_BlastingOpBombStop,
        CS_PVPMODE_CONTROL_PAWN_NTF = PVPModeOpType_ControlPawn,
        CS_PVPMODE_DISABLE_PAWN_NTF = PVPModeOpType_DisablePawn,
        CS_PVPMODE_GETRES_POINT_SCORE_NTF = PVPModeOpType_SynResPointScore,
        CS_PVPMODE_GETRES_RESPOINT_REFRESH_NTF = PVPModeOpType_SynResPoint,
        CS_PVPMODE_GETRES_RESPOINT_SHOWING_NTF = PVPModeOpType_ShowingResPt,
        CS_PVPMODE_GETRES_SUBWIN_NTF = PVPModeOpType_ResPointSubWin,
        CS_PVPMODE_SELECT_LANSQUENET_NTF = PVPModeOpType_SelectLansquenet,
        CS_PVP_MODE_OP_TYPE_BMB_STOP = PVPModeOpType_BlastingOpBombStop,
        CS_PVP_MODE_OP_TYPE_START_SKILL = 19,
        CS_PVP_MODE_OP_TYPE_STOP = 20,
        SELECT_LANSQUENET = PVPModeOpType_SelectLansquenet,
    }

    /// <summary>
    /// The bits are shifted from 1, so the first flag is 1 and the in-game reconnect flag is 2, and
    /// both together give 3. Test a single flag with (value &amp; flag) != 0 rather than with
    /// equality.
    /// </summary>
    public enum CSPVPParamFlag {
        CS_PVP_PARAM_FLAG_DISABLE_SIMPLE_FREEMOVE_MSG = (1 << 0),   
        // 是否为游戏中重连接对局
        CS_PVP_PARAM_FLAG_INGAME_RECONN = (1 << 1)
    }

    /// <summary>
    /// The values are implicit: 0 for CS_PVP_TIP_HIGH_NET_DELAY, then 1 and 2 in line order.
    /// Inserting or reordering members renumbers everything after the change, and EEndMatchReason
    /// relies on these numbers for its non-negative range.
    /// </summary>
    public enum CSPVPTipType {
        CS_PVP_TIP_HIGH_NET_DELAY = 0,   
                CS_PVP_HEART_BEAT_TIMEOUT,      
                        CS_PVP_TIP_HACK_USER,     
    }

    /// <summary>
    /// The levels rise from 0 to 2, so a check of value &gt;= CSQQVipFlg_Vip matches both Vip and
    /// SuperVip.
    /// </summary>
    public enum CSQQVipFlg {
        CSQQVipFlg_NotVip = 0,   
        CSQQVipFlg_Vip = 1,      
                        CSQQVipFlg_SuperVip = 2, 
    }

    /// <summary>
    /// Report kinds run from 1 to 8. Some aliases share values, such as CSREPORT_TYPE_PVP and
    /// CS_REPORT_PVP, which both equal 2. CSREPORT_TYPE_MULPVE through REPORT_TYPE_PVE add the
    /// values 4 to 8.
    /// </summary>
    public enum CSReportType {
        CSReportType_Chat = 1,   
        CSReportType_Pvp = 2,   
        CSReportType_Team = 3,   
        CSREPORT_TYPE_CHAT = CSReportType_Chat,
        CSREPORT_TYPE_MULPVE = 4,
        CSREPORT_TYPE_PVP = CSReportType_Pvp,
        CS_REPORTTYPE_GAME = 5,
        CS_REPORT_PVP = CSReportType_Pvp,
        PVP_RESULT = 6,
        REPORT_TYPE_PLAYER = 7,
        REPORT_TYPE_PVE = 8,
        ReportType_Chat = CSReportType_Chat,
    }

    /// <summary>
    /// Results run without gaps from 1 to 10, so 0 names no result. A field of this type left at
    /// its default is therefore not any listed member.
    /// </summary>
    public enum CSSpicielSkillResult {
        SPECIAL_SKILL_RESULT_UNKOWN = 1,         
                SPECIAL_SKILL_RESULT_BARRAL_EXPLOSION = 2, 
                SPECIAL_SKILL_RESULT_SELF_EXPLOSION = 3, 
                SPECIAL_SKILL_RESULT_ZOMBIE_EXPLOSION = 4, 
                SPECIAL_SKILL_RESULT_BLAST_EXPLOSION = 5, 
                        SPECIAL_SKILL_RESULT_RESERVER_2 = 6,
                        CS_SPICIEL_SKILL_RESULT_EXPLODE = 7,
                        RESULT_EXPLODE_AND_BLOOD = 8,
                        RESULT_EXPLODE_AND_ZOMBIE = 9,
                        SpicielSkillType_AreaDamage = 10,
    }

    public enum CSUseNewSynSkillIds {
        USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_1 = 7004,   
                USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_2 = 7005,   
                USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_3 = 7006,   
    }

    /// <summary>
    /// Reason 0 (CANT_PVP_REASON_NA) comes first and the specific refusals take 1 to 7. Comparing
    /// against 0 separates "no reason" from any refusal.
    /// </summary>
    public enum CantPVPReason {
        CANT_PVP_REASON_NA = 0,   
                CANT_PVP_REASON_SVR_CLOSE = 1,   
                CANT_PVP_REASON_BAN_PVP = 2,   
                CANT_PVP_REASON_VER_LIMIT = 3,   
                CANT_PVP_REASON_SEASON_LIMIT = 4,  
                CANT_PVP_REASON_NOT_MATCH_RANKLVL = 5,  
                CANT_PVP_REASON_LOCKED = 6,  
                CANT_PVP_ROOM_LOCKED = 7,     
    }

    /// <summary>
    /// The five systems take 0 to 4, and MAX_CARRY_ITEM_SYS_NUM is 5, one past the last. This lets
    /// it size an array indexed by the others. A new system must go before it, and its value must
    /// rise to match.
    /// </summary>
    public enum CarryItemSysType {
        CARRY_ITEM_SYS_PVE = 0,
                CARRY_ITEM_SYS_PVE_VEHICLE = 1,
                CARRY_ITEM_SYS_PVP = 2,
                CARRY_ITEM_SYS_CHLG = 3,
                CARRY_ITEM_SYS_TEAM_PVE = 4,
                MAX_CARRY_ITEM_SYS_NUM = 5,
    }

    /// <summary>
    /// The lansquenet change operations are 1 to 4 (add, delete, change, unlock); 0 is not a named
    /// operation.
    /// </summary>
    public enum ChangeLansOpType {
        ChgOp_Add = 1,   
                ChgOp_Del = 2,   
                ChgOp_Chg = 3,   
                        ChgOp_unlock = 4,   
    }

    /// <summary>
    /// These are plain codes, not bits: MAIN_AND_OFF_HAND is 5, while MAIN_HAND | OFF_HAND would
    /// give 3, which is ROLE_CHANGE. The CHANGE_TYPE_* and CTM_* names alias 1 and 2 only.
    /// </summary>
    public enum ChangeTypeMacros {
        MAIN_HAND = 1,   
                OFF_HAND = 2,   
                ROLE_CHANGE = 3,  
                LANSQUENET_CHANGE = 4,   
                        MAIN_AND_OFF_HAND = 5,   
                        CHANGE_TYPE_MAINHAND = MAIN_HAND,
                        CHANGE_TYPE_VICEHAND = OFF_HAND,
                        CTM_MainHand = MAIN_HAND,
                        CTM_OffHand = OFF_HAND,
    }

    /// <summary>
    /// The single member has value 0, which is also the default for the type.
    /// </summary>
    public enum ChatAttachType {
        ChatAttachType_Invite = 0,   
    }

    /// <summary>
    /// Chat errors form an unbroken block from -69001 down to -69020.
    /// </summary>
    public enum ChatErrCode {
        CHAT_ERR_IN_OTHER_BLACK_LIST = -69020,     
                        CHAT_ERR_OFFFRI_CD = -69019,    
                CHAT_ERR_GAG = -69018,     
                                CHAT_ERR_SYS_CLOSED = -69017,    
                CHAT_ERR_ZONE_CHAT_ITEM_NUM = -69016,    
                CHAT_ERR_ZONE_CHAT_ITEM_ID = -69015,    
                CHAT_ERR_HORN_NO_ENOUGH = -69014,    
                CHAT_ERR_STRANGE_LIMIT = -69013,    
                CHAT_ERR_SEND_TO_SELF = -69012,    
                CHAT_ERR_PVE_LEVEL_NOT_ENOUGH = -69011,    
                CHAT_ERR_TSS_ERR = -69010,     
                                CHAT_ERR_SYS_ERR_1 = -69009,   
                                CHAT_ERR_CHAT_SYS_BUSY = -69008,   
                                CHAT_ERR_TOO_FAST = -69007,   
                                CHAT_ERR_CHAT_TYPE_ERR = -69006,   
                CHAT_ERR_PAY_TRANS_ERR = -69005,  
                CHAT_ERR_PRICE_CFG_ERR = -69004,
        CHAT_ERR_ZONE_CHAT_MGR_FULL = -69003,
                CHAT_ERR_ZONE_CHAT_QUEUE_FULL = -69002,
                CHAT_ERR_OBJECT_NOT_ONLINE = -69001,
    }

    /// <summary>
    /// The three channels take 0 to 2, and ChatType_Num (3) is their count, usable for sizing
    /// per-channel arrays.
    /// </summary>
    public enum ChatType {
        ChatType_Private = 0,
                ChatType_Zone = 1,
                ChatType_Guild = 2,
                ChatType_Num = 3,
    }

    /// <summary>
    /// Challenge operations run from 1 to 11. EN_REQ_START_GAME, EN_RESP_REPORT_GAME and
    /// EN_RESP_START_GAME2 alias 2, 4 and 10 and add no values.
    /// </summary>
    public enum ChlgOp {
        ChlgOp_Get = 1,
                ChlgOp_Start = 2,
                ChlgOp_Reborn = 3,
                ChlgOp_Report = 4,
                ChlgOp_End = 5,
                ChlgOp_Next = 6,
                ChlgOp_GetLevelList = 7,
                ChlgOp_Forgo = 8,
                ChlgOp_GetDisableItemsFlag = 9,
                ChlgOp_Start2 = 10, // V10起的新接口：包含玩法灵活性，是否续战等详细数据
                ChlgOp_GetEx = 11,  // 根据是否有灵活性下发 ChlgEx 或者 Get
                EN_REQ_START_GAME = ChlgOp_Start,
                EN_RESP_REPORT_GAME = ChlgOp_Report,
                EN_RESP_START_GAME2 = ChlgOp_Start2,
    }

    /// <summary>
    /// The labels take 0 to 4 in declaration order, so COMMODITYTYPE_LABLE_WEALTH (0) is also the
    /// default.
    /// </summary>
    public enum CommodityLable {
        COMMODITYTYPE_LABLE_WEALTH = 0, /*茅草屋(8)-wealthprotect*/
                COMMODITYTYPE_LABLE_RESOURCE = 1,/*矿场(9)-resourceprotect*/
                COMMODITYTYPE_LABLE_ARMY = 2, /*兵营(10)-army*/
                COMMODITYTYPE_LABLE_DEFENCE = 3, /*厂房(11)-defenceblock*/
                COMMODITYTYPE_LABLE_ADORNMENT = 4,/*摆设(13)-adornment*/
    }

    /// <summary>
    /// There are three compose errors, -22001 to -22003, one per failing check.
    /// </summary>
    public enum ComposeWeaponError {
        ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH = -22003,
        ERROR_COMPOSE_WEAPON_RESID_CFG_NO_FIND = -22002,
        ERROR_COMPOSE_WEAPON_RESID_ERROR = -22001,
    }

    /* 小怪攻城错误码 */
    public enum CrusadeErrCode {
        CRUSADE_PLAYER_BANNED = -125014,  /* Banned */
        CRUSADE_UNIT_HP_CHECKFAIL = -125013,  /* 血量校验失败 */
        CRUSADE_DUP_EMPLOY_FRIEND = -125012,  /* 重复雇佣 */
        CRUSADE_ALREADY_AWARD = -125011,  /* 已经领取过 */
        CRUSADE_LEVEL_UNCOMPLETED = -125010,  /* 关卡未完成 */
        CRUSADE_UNIT_NOTMATCH = -125009,  /* 部署的单位和提交的不一致 */
        CRUSADE_ITEMCNT_NOTMATCH = -125008,  /* 错误的道具数量 */
        CRUSADE_NOTSTART = -125007,  /* 小怪攻城未开始 */
        CRUSADE_ITEM_EXCEED_LIMIT = -125006,   /* 道具数量太多 */
        CRUSADE_FRIEND_CHANGE_FORBIDDEN = -125005,  /* 往日碎片期间禁止切换切换好友 */
        CRUSADE_ITEM_NOTENOUGH = -125004,  /* 道具不足 */
        CRUSADE_NOTFRIEND = -125003,  /* 非好友 */
        CRUSADE_CONFIG_ERR = -125002,   /* 配置错误 */
        CRUSADE_DAILY_RESET_EXCEED = -125001,  /* 超过每日重置次数。 */
    }

    // 小怪攻城
    public enum CrusadeOp {
        CrusadeOp_GetState = 1,
                CrusadeOp_Start = 2,
                CrusadeOp_Reborn = 3,
                CrusadeOp_Report = 4,
                CrusadeOp_End = 5,
                CrusadeOp_Reset = 6,
                CrusadeOp_GetAward = 7,
                CrusadeOp_FriendPlay = 8,
                CRUSADE_OP_END = CrusadeOp_End,
                CRUSADE_OP_FREIND_BATTLE = CrusadeOp_FriendPlay,
                CRUSADE_OP_GET_AWARD = CrusadeOp_GetAward,
                CRUSADE_OP_GET_STATE = CrusadeOp_GetState,
                CRUSADE_OP_REBORN = CrusadeOp_Reborn,
                CRUSADE_OP_REPORT = CrusadeOp_Report,
                CRUSADE_OP_RESET = CrusadeOp_Reset,
                CRUSADE_OP_START = CrusadeOp_Start,
    }

    /// <summary>
    /// There are three report results, 1 to 3; 0 is unnamed.
    /// </summary>
    public enum CrusadeReportResultType {
        CRUSADE_REPORT_RESTYPE_CONTINUE = 1, /* 继续，重新发起 */
                CRUSADE_REPORT_RESTYPE_REPEAT_BYDEAD = 2, /* 重打，开始请求 */
                CRUSADE_REPORT_RESTYPE_REPEAT_BYNORMAL = 3,  /* 重打，剩余请求 */
    }

    /// <summary>
    /// 0 means unknown, and 1 and 2 are the two named device systems.
    /// </summary>
    public enum DEVICE_TYPE {
        DEVICE_TYPE_UNKNOWN = 0,
                DEVICE_TYPE_IOS = 1,
                DEVICE_TYPE_ANDROID = 2,
    }

    /// <summary>
    /// The four store kinds take 0 to 3, and MAX_DAILY_STORE_COUNT (4) is their count.
    /// </summary>
    public enum DailyStoreType {
        DAILY_STORE_TYPE_PVP = 0,
                DAILY_STORE_TYPE_CHLG = 1,
                DAILY_STORE_TYPE_PVE = 2,
                DAILY_STORE_TYPE_GUILD = 3,
                MAX_DAILY_STORE_COUNT = 4,
    }

    /// <summary>
    /// Read as divisors, these scale a stored integer to a ratio. For example, 2500 /
    /// DENOMINATOR_10000 and 25 / DENOMINATOR_100 both give 0.25, so the same ratio is stored 100
    /// times larger under the 10000 scale.
    /// </summary>
    public enum DenominatorType {
        DENOMINATOR_100 = 100,
        // 默认值：比例（1.0f = 100%）
        DENOMINATOR_10000 = 10000,   // 大概率10000，4位小数
    }

    /// <summary>
    /// The kinds are single bits (1, 2 and 4), so they can be combined: weapon | armer is 5, and
    /// all three give 7.
    /// </summary>
    public enum DestroyType {
        DESTROY_TYPE_WEAPON = (1 << 0),   // 销毁武器
                DESTROY_TYPE_LANSQUENET = (1 << 1),   // 销毁角色
                DESTROY_TYPE_ARMER = (1 << 2)     // 销毁装甲
    }

    /// <summary>
    /// The two directions of a health change are 0 and 1, and 0 is also the default.
    /// </summary>
    public enum EChangeHealthType {
        CHANGE_HEALTH_DMG = 0,   //伤害 health 减 
        CHANGE_HEALTH_HEAL = 1,
    }

    /* PVP玩法关局原因：>=0的请对齐CSPVPTipType里的值 */
    public enum EEndMatchReason {
        END_MATCH_ROOM_EMPTY = -9,   /* 房间无人 */
                END_MATCH_MULTIPVE_QUIT = -8,    /* 对局取消，组队竞技请求竞技服务器强制解散对局（此时无论什么类型都需要发关局包，发战报） */
                END_MATCH_MULTIPVE_SUBLVL_OUT_OF_TIME = -7,    /* 对局取消，组队竞技重连等待超时（此时无论什么类型都需要发关局包） */
                END_MATCH_MULTIPVE_ALLDEAD_OUT_OF_TIME = -6,    /* 组队竞技全灭超时 */
                END_MATCH_HEART_OTHER_REASON = -5,    /* -5 心跳超时（cext异常导致，包含数据收发等） */
                END_MATCH_HEART_BEAT_TIME_OUT = -4,    /* -4 心跳超时（无包或cext异常） */
                END_MATCH_OTHER_PLAYER_LEAVE = -3,    /* -3 有其他玩家离开（用于限时组队竞技，有玩家（包括外援）超时退出房间，房间关局服务器不发战报） */
                END_MATCH_OTHER_PLAYER_TIME_OUT = -2,    /* -2 有其他玩家超时（用于限时组队竞技，有玩家（包括外援）超时退出房间，房间关局服务器不发战报） */
                PAWN_BODY_OTHER_PLAYER_NOT_ENTER = -1,    /* -1 有其他玩家没进入（用于限时组队竞技，有玩家（包括外援）超时退出房间，房间关局服务器不发战报） */
                END_MATCH_NORMAL = 0,    /* 普通关局 */
                /// <summary>
                /// The EMR_* reasons start right after END_MATCH_NORMAL and run without gaps from 1
                /// to 5.
                /// </summary>
                EMR_DAMAGE_TIMEOUT = 1,
                EMR_INTERNAL_ERROR = 2,
                EMR_PVE_NOT_CHALLENGED = 3,
                EMR_PVE_TIMEOUT = 4,
                EMR_SAME_TEAM_OFFLINE = 5,
                EMR_SUCCESS = END_MATCH_NORMAL,
    }

    /// <summary>
    /// Battle types run from 0 to 5, with NULL as 0. ENM_PVPTYPE numbers differently: NORMAL is 1
    /// here but 0 there, so casting between the two types does not match name to name.
    /// </summary>
    public enum ENM_BATTLETYPE {
        ENM_BATTLETYPE_NULL = 0,
                ENM_BATTLETYPE_NORMAL = 1,   //1v1的匹配
                ENM_BATTLETYPE_FRIEND = 2,   //1V1的约战
                ENM_BATTLETYPE_BOUNTY = 3,  //赏金猎人获取敌人信息和发送约战匹配：判断是否成功，成功之后，退款
                ENM_BATTLETYPE_PVE = 4,  //多人PVE，只需要记录战报发送给录像服
                ENM_BATTLETYPE_ATTACKGID = 5,   //GID  采用赏金猎人的命令，通过将LLL转换为GID后进行操作的； 
    }
    /// <summary>
    /// Status values rise with a battle's progress, from 0 (NULL) to 4 (ENDBATTLE).
    /// </summary>
    public enum ENM_BATTLE_STATUS {  //对战状态
        ENM_BATTLE_STATUS_NULL = 0,
                ENM_BATTLE_STATUS_WAITMATCHRESULT = 1,    //等待匹配结果
                ENM_BATTLE_STATUS_READY = 2,    //已获取匹配结果
                ENM_BATTLE_STATUS_RUNING = 3,    //开始对局
                ENM_BATTLE_STATUS_ENDBATTLE = 4,    //对战结束
    }

    /// <summary>
    /// PvP types run from 0 to 5, starting with ENM_PVPTYPE_NORMAL at 0.
    /// </summary>
    public enum ENM_PVPTYPE {
        ENM_PVPTYPE_NORMAL = 0,//匹配
                ENM_PVPTYPE_FRIEND = 1,//好友约战
                ENM_PVPTYPE_BOUNTY = 2,//
                ENM_PVPTYPE_FREEMOVE = 3,//自由赛模式
                ENM_PVPTYPE_LANSKOF = 4,//雇佣兵
                ENM_PVPTYPE_JOYMODE = 5,//休闲模式
    }

    /// <summary>
    /// The defined ids are -1, 1, 2 and 3, with MAX at 300; 0 and 4 to 299 have no name.
    /// </summary>
    public enum ENM_ROLE_OFFLINE_MSG_TYPEID {
        ENM_ROLE_OFFLINE_MSG_TYPEID_UNDEF = -1,      // 废弃不用
                ENM_ROLE_OFFLINE_MSG_TYPEID_TEST = 1,
                ENM_ROLE_OFFLINE_MSG_TYPEID_GIVE_BOX = 2, // 获得宝箱
                ENM_ROLE_OFFLINE_MSG_TYPEID_ADDNEWBATTLEMAIl = 3, // 新邮件

                ENM_ROLE_OFFLINE_MSG_TYPEID_MAX = 300    // 非法的类型
    }

    /// <summary>
    /// ENM_USE_COUNT_TYPE_MAX is 13 while the named counters stop at 3. An array sized by the max
    /// therefore has 13 slots, and only indices 0 to 3 are named.
    /// </summary>
    public enum ENM_USE_COUNT_TYPE {    //当日可以使用[]用 
        ENM_USE_COUNT_TYPE_DAY_SEND_FRIEND_COUNT = 0,   //可以送给好友次数
                ENM_USE_COUNT_TYPE_DAY_OPEN_BOX_COUNT = 1,   //宝箱可以打开的次数
                ENM_USE_COUNT_TYPE_DAY_FRIENDLEARN_GETAWARD_COUNT = 2,   //好友可以获取指导奖励的次数
                ENM_USE_COUNT_TYPE_DAY_TRAINFREE_COUNT = 3,   //免费使用训练的次数; 
                ENM_USE_COUNT_TYPE_MAX = 13,
    }

    /// <summary>
    /// The values are implicit, 0 to 4 from PAWN_BODY_HEAD to PAWN_BODY_WIDGET. Reordering the
    /// lines changes what each number means.
    /// </summary>
    public enum EPawnBodyType {
        PAWN_BODY_HEAD,              //head
                PAWN_BODY_CHEST,              //body
                PAWN_BODY_CHRUNK,             //body
                PAWN_BODY_LIMBS,              //LimBs
                PAWN_BODY_WIDGET,             //Widget
    }

    /// <summary>
    /// The values are implicit, from PAWN_PLAYER at 0 through PAWN_UNKNOWN at 10 in line order. A
    /// new implicit member inserted before PAWN_UNKNOWN would move it to 11, the same value as
    /// PC_Char. Many later names are aliases; PAWN_CAT_FLYER and PAWN_CAT_FLYING, for example, both
    /// equal PAWN_AIRCRAFT (6).
    /// </summary>
    public enum EPawnCategory {
        PAWN_PLAYER,
                PAWN_BOT,                   // 对接执行
                PAWN_HOSTAGE,               // 人质
                PAWN_LANSQUENET,            // 雇佣兵
                PAWN_BARREL,                // 爆炸桶
                PAWN_ZOMBIE,                // 丧尸
                PAWN_AIRCRAFT,              // 飞机
                PAWN_PLAYER_VEHICLE,				// 玩家载具
                PAWN_ENEMY_VEHICLE,         // 敌方载具
                PAWN_PLAYER_SUMMON_UNIT,			// 玩家召唤单位
                PAWN_UNKNOWN,
                CAT_ZOMBIE = PAWN_ZOMBIE,
                EPC_PlayerPawn = PAWN_PLAYER,
                EPC_PlayerVehicle = PAWN_PLAYER_VEHICLE,
                EPC_Summon = PAWN_PLAYER_SUMMON_UNIT,
                PAWNCAT_BOT = PAWN_BOT,
                PAWN_CATEGORY_LANSQUENET = PAWN_LANSQUENET,
                PAWN_CAT_BARREL = PAWN_BARREL,
                PAWN_CAT_FLYER = PAWN_AIRCRAFT,
                PAWN_CAT_FLYING = PAWN_AIRCRAFT,
                PAWN_CAT_HOSTAGE = PAWN_HOSTAGE,
                PAWN_CAT_NONE = PAWN_UNKNOWN,
                PAWN_CAT_SUMMON = PAWN_PLAYER_SUMMON_UNIT,
                /// <summary>
                /// PC_Char through VEHICLE take explicit values 11 to 14, just past PAWN_UNKNOWN
                /// (10).
                /// </summary>
                PC_Char = 11,
                PC_Lansquenet = PAWN_LANSQUENET,
                PC_TargetNPC = 12,
                PC_Vehicle = 13,
                VEHICLE = 14,
    }

    /// <summary>
    /// Each outcome has one bit (1, 2, 4, 8, 16), so a hit that is both critical and killing
    /// carries 3. Test each outcome with AND.
    /// </summary>
    public enum EShootAntiMaskType {
        ShootMask_Critical = 1,     /* 暴击 */
                ShootMask_Killed = 2,     /* 杀死 */
                ShootMask_Pentrate = 4,	/* 穿透 */
                ShootMask_FirstRayCast = 8,	/* 纯射线不模拟飞行时命中第一个单位 */
                ShootMask_PawnDiedBeforeDamage = 16,	/* 伤害前单位死亡 */
    };

    /// <summary>
    /// The phases run from 1 to 6. The first three carry comments, and 4 to 6 add the FreeMove, Sim
    /// and Take phases.
    /// </summary>
    public enum EThrowGrenadeSkillPhase {
        ThrowGrenadePhase_ArmAnimation = 1,		/* 手臂出现动画（气体） */
                ThrowGrenadePhase_ThrowGrenade = 2,		/* 投掷道具（手榴弹） */
                ThrowGrenadePhase_GetStartPos = 3,		/* 拿道具（手雷） */
                EThrowGrenadeSkillPhase_FreeMoveThrowGrenade = 4,
                EThrowGrenadeSkillPhase_SimThrowGrenade = 5,
                EThrowGrenadeSkillPhase_TakeGrenade = 6,
    }

    /// <summary>
    /// There are eleven single bits from 1 to 1024. stateNone is bit 256, not 0, so test it with
    /// (mask &amp; stateNone) != 0 rather than mask == 0.
    /// </summary>
    public enum EWeaponStateMask {
        StateMask_Change = 1,				// 掩体转换
                StateMask_Oper1 = 2,				// 操作指令一（快速拉栓）
                StateMask_Oper2 = 4,				// 操作指令二(快速切枪)
                EWSMask_SkillNormal = 8,
                EWSMask_SuperMode = 16,
                LJGrenadeCSShootStateFire = 32,
                LJGrenadeCSShootStateShoot = 64,
                LJGrenadeSimLaunchBullet = 128,
                stateNone = 256,
                statePostFire = 512,
                statePreFire = 1024,

    }

    /// <summary>
    /// These are sequential codes from 0 to 2, not bits. EffectFlag_Skill is 0, so it cannot be
    /// detected with AND.
    /// </summary>
    public enum EffectFlag {
        EffectFlag_Skill = 0,						// 本单位技能
                EffectFlag_Projectile = 1,						// 穿透和弹飞效果
                EffectFlag_ContinuousHurt = 2,						// 跳血效果
    }

    /* 请求雇佣错误码 */
    public enum EmployErrCode {
        EMPLOY_ERR_MAIN_HAND_EXPRID = -64009,  /* Exprid错误 */
                EMPLOY_ERR_NULL_MAIN_HAND = -64008,  /* 主手位置为空 */
                EMPLOY_ERR_HAVE_NOT_EMPLOY = -64007,  /* 没有雇佣 */
                EMPLOY_ERR_VIPCFGERR = -64006,  /* VIP雇佣配置 */
                EMPLOY_ERR_BASECFGERR = -64005,  /* 雇佣基础配置 */
                EMPLOY_ERR_LIMITCFGERR = -64004,  /* 雇佣虚弱配置 */
                EMPLOY_ERR_OVERLIMIT = -64003,  /* 超过上限 */
                EMPLOY_ERR_PRICE = -64002,  /* 钻石不足 */
                EMPLOY_ERR_FULL = -64001,
    }

    /// <summary>
    /// These are positive result codes, 1 and 2, kept apart from the negative EmployErrCode block.
    /// </summary>
    public enum EmployResultCodeDef {
        DIAMOND_NOT_ENOUGH = 1,//钻石不足
                EMPLOY_SYS_ERR = 2,//雇佣系统异常
    }

    /// <summary>
    /// 0 marks an invalid source, and 1 is the only named source.
    /// </summary>
    public enum EmploySourceType {
        EMPLOY_SRCTYPE_INVALID = 0,
                EMPLOY_SRCTYPE_CRUSADE = 1,    // 小恶魔
    }

    /// <summary>
    /// Equip-scheme errors span -92000 to -92005, so unlike most blocks here, the
    /// smallest-magnitude code ends in 000.
    /// </summary>
    public enum EquipSchemeErrCode {
        EQUIPSCHEME_PAY_FAILED = -92005,
        EQUIPSCHEME_NOT_ENOUGH_DIAMOND = -92004,   /* 钻石不足 */
                EQUIPSCHEME_INTERNAL_ERROR = -92003,
        EQUIPSCHEME_CANNOT_UNLOCK = -92002,   /* 不可解锁 */
                EQUIPSCHEME_HAS_UNLOCKED = -92001,   /* 已解锁 */
                EQUIPSCHEME_INVALID_PARAMETERS = -92000,
    }

    // 装备方案
    public enum EquipSchemeOpType {
        EquipSchemeOpType_Query = 1,
                EquipSchemeOpType_Update = 2,
                EquipSchemeOpType_Set = 3,
                EquipSchemeOpType_Unlock = 4,
    }

    /// <summary>
    /// The hand slots are 1 and 2, the same numbers as ChangeTypeMacros MAIN_HAND and OFF_HAND.
    /// </summary>
    public enum EquipSchemeUpdateType {
        EquipSchemeUpdate_MainHand = 1,
        EquipSchemeUpdate_OffHand = 2,
    }

    /// <summary>
    /// The five equipment slots take 1 to 5, and 0 names no slot.
    /// </summary>
    public enum EquipmentTypeMacros {
        HELMET = 1,   
                JACKET = 2,   
                TROUSERS = 3,   
                SHOES = 4,   
                GLOVES = 5,   
    };

    /* 错误码 [泛用型错误码定义在本文件中] */
    public enum ErrorCode {
        RC_NOERR = 0,
                RC_NO_ROLEINDB = 1000,
                ERR_FAILED = 1001,
                ERR_SUCCESS = RC_NOERR,
                ERR_WORLD_ONLINE_OTHERPLACE = 1002,
                ERR_WORLD_ONLY_ONE_ROLE = 1003,
    }

    /// <summary>
    /// The two values, 0 and 1, mark outside or inside the schedule.
    /// </summary>
    public enum FActivityStatus {
        OUT_FACTIVITY_CHLG = 0,                           /* 不在进度日程内 */
                IN_FACTIVITY_CHLG = 1,                            /* 处在进度日程内 */
    }

    public enum FKGetTaskListType {
        TASKGETLIST_IS_FIRST_TIME = 0,               /* 是否是第一次获取任务 */
    }

    /// <summary>
    /// Task types are 1, 2 and 4, with 3 unnamed. DAILY and IDX_TASK_TYPE_DAILY alias 1, and
    /// IDX_TASK_TYPE_MAIN aliases 2.
    /// </summary>
    public enum FKTaskType {
        TASKTYPE_DAILY = 1,                         /*任务类型:日常任务*/
                TASKTYPE_MAINLINE = 2,                           /*任务类型:主线任务*/
                DAILY = TASKTYPE_DAILY,
                IDX_TASK_TYPE_DAILY = TASKTYPE_DAILY,
                IDX_TASK_TYPE_MAIN = TASKTYPE_MAINLINE,
                ftWeekMission = 4,
    }

    /// <summary>
    /// There are two chest errors, -66001 and -66002.
    /// </summary>
    public enum FestivalChestErrCode {
        FESTIVAL_ERR_CHEST_NOT_ENOUGH = -66002,					/* 宝箱数量不足 */
                FESTIVAL_ERR_CHEST_CFG = -66001					/* 宝箱不存在 */
    }

    /* 好友在线状态类型 */
    public enum FriStatusType {
        FRI_OFFLINE = 0x1,    /* 好友离线 */
                FRI_ONLINE = 0x2,    /* 好友在线 */
                FRI_PVE = 0x4,    /* 好友PVE */
                FRI_CHLG = 0x8,    /* 好友挑战模式 */
                FRI_MULTIPVE = 0x10,    /* 好友多人模式组队中 */
                FRI_PVP = 0x20,    /* 好友PVP */
                FRI_MANUAL = 0x40,    /* 手动挡 */
    }

    /* 好友类型 */
    public enum FriType {
        FRIEND_INNER = 0,  /* 站内好友 */
                FRIEND_PLAT = 1   /* 平台好友 */
    }

    // 好友CS 交互公共类型定义
    public enum FriendCSOpDef {
        FRIEND_REQ_TIME_INTERVAL = 500,  // 每个角色两次上CS请求的最小时间间隔(毫秒)
    }

    /// <summary>
    /// Friend errors form an unbroken block from -62001 down to -62018.
    /// </summary>
    public enum FriendErrCode {
        FRIEND_ERR_BLACK_LIST_ADDNPC = -62018,     /* 黑名单添加NPC */
                FRIEND_ERR_BLACK_LIST_CLOSED = -62017,     /* 黑名单关闭 */
                FRIEND_ERR_CREATE_TRANS_FAIL = -62016,  /* 创建交易失败 */
                FRIEND_ERR_REFRESH_FRI_FAST = -62015,     /* 刷新好友过快 */
                FRIEND_ERR_NOT_IN_BLAXK = -62014,     /* 不在黑名单 */
                FRIEND_ERR_BLACK_FULL = -62013,     /* 黑名单满 */
                FRIEND_ERR_AREADY_BLACK = -62012,     /* 已在黑名单 */
                FRIEND_ERR_IN_BLACK_LIST = -62011,     /* 不能加入黑名单 */
                FRIEND_ERR_GET_PLAT_FRIEND_FAILED = -62010,     /* 获取平台好友失败(多次拉取平台好友都失败则报错) */
                FRIEND_ERR_LOADING = -62009,     /* 正在获取 */
                FRIEND_ERR_REPEATADD = -62008,     /* 不能重复添加 */
                FRIEND_ERR_ADDQUICKLEY = -62007,    /* 不能快速添加(20s) */
                FRIEND_ERR_ADDSELF = -62006,    /* 不能添加自己为好友 */
                FRIEND_ERR_NOTFRIEND = -62005,    /* 该好友不存在 */
                FRIEND_ERR_BUFFERFULL = -62004,    /* 好友申请列表已满 */
                FRIEND_ERR_NOTEXIT = -62003,    /* 对方不存在 */
                FRIEND_ERR_ALREADYFRIEND = -62002,    /* 已为好友 */
                FRIEND_ERR_FULL = -62001     /* 好友已满！ */
    }

    /// <summary>
    /// The single code, -51001, sits outside every other friend error block.
    /// </summary>
    public enum FriendOpErrorReasonDef {
        FRIEND_OP_ERR_TOO_BUSY = -51001,  // 系统繁忙
    }

    /* 好友功能类型 */
    public enum FriendOpType {
        FriendOpType_GiveFriendVigor = 3,  /* 赠送好友体力 */
                FriendOpType_SetRefuseVigorStatus = 4,  /* 设置拒绝状态 好友体力（礼物） */

                FriendOpType_Share = 5,  /* 请求分享 */
                FriendOpType_FriendDetail = 7,  /* 好友详细  */

                FriendOpType_Add = 8,  /* 好友添加  */
                FriendOpType_Del = 9,  /* 好友删除  */

                FriendOpType_GetInfo = 10,  /* 获得好友信息 */
                FriendOpType_Notify = 11, /* 通知好友完善资料 */

                FriendOpType_Recommend = 12, /* 推荐好友 */
                FriendOpType_ChlgTopAward = 13, /* 好友挑战排行榜奖励  */

                FriendOpType_IdListNotify = 14, /* 好友戳id列表*/
                FriendOpType_GetInfoById = 15, /* 通过openidlist获取  */
                FriendOpType_MultPveTopAward = 16, /* 好友多人模式通关排行榜奖励*/
                FriendOpType_OffFriReport = 17, /* 离线对战上报接口*/
                FriendOpType_AddBlackList = 18, /* 添加黑名单 */
                FriendOpType_RemoveBlackList = 19, /* 移除黑名单 */
                FriendOpType_UpdateBlackList = 20, /* 刷新黑名单 */
                FriendOpType_RefreshList = 21, /* 获取好友并刷新列表 */
                FriendOpType_BatchGiveFriendVigor = 22, /* 批量赠送好友体力 */
                FriendOpType_AddToBlackList = FriendOpType_AddBlackList,
                FriendOpType_DelFriend = FriendOpType_Del,
                FriendOpType_FriendAdd = FriendOpType_Add,
                FriendOpType_FriendDetailInfo = FriendOpType_FriendDetail,
                FriendOpType_GetBranchList = 24,
                FriendOpType_GetFriendIdList = FriendOpType_IdListNotify,
                FriendOpType_GetFriendInfoList = FriendOpType_GetInfo,
                FriendOpType_OffFriInviteReport = FriendOpType_OffFriReport,
                FriendOpType_RefreshFriLstState = FriendOpType_RefreshList,
                FriendOpType_RemoveFromBlackList = FriendOpType_RemoveBlackList,
                FriendOpType_UpdateFriendInfo = FriendOpType_Notify,
    }

    /// <summary>
    /// PlatFriend is 0 and InnerFriend is 1, the reverse of FriType.
    /// </summary>
    public enum FriendType {
        PlatFriend = 0,      //平台好友
                InnerFriend = 1,   //站内好友
    }

    /// <summary>
    /// The send error is -82001, while the receive errors are -81002 and -81003; -81001 has no name
    /// here.
    /// </summary>
    public enum FriendVigorErrorReasonDef {
        SEND_FRIEND_VIGOR_ERR_DAILY_LIMIT = -82001,  // 赠送体力超过每日上限
        RECEIVE_FRIEND_VIGOR_ERR_REJECTED = -81003,  // 拒绝接受好友赠送的体力
        RECEIVE_FRIEND_VIGOR_ERR_DAILY_LIMIT = -81002,  // 接受好友赠送体力超过每日上限
    }

    /// <summary>
    /// The rank styles are 1 to 3.
    /// </summary>
    public enum FriendsRankStyle {
        FRIENDS_BY_ENDLESS = 1,
                FRIENDS_BY_NORMAL = 2,
                FRIENDS_BY_POWER = 3,
    }

    /// <summary>
    /// The platforms are 1 to 4, and 0 has no name.
    /// </summary>
    public enum CALSARIA_PLATFORM_TYPE {
        GA_PLATFORM_CALSARIA = 1,             /*  Calsaria       */
                GA_PLATFORM_BEETALK = 2,            /*  Beetalk      */
                GA_PLATFORM_FACEBOOK = 3,           /*  facebook     */
                GA_PLATFORM_GUEST = 4,              /*  Guest        */
    };

    /* GM管理员的指令权限 */
    public enum GM_POWER {
        GM_POWER_NONE = 0,        /* 没有任何GM权限 */
                GM_POWER_FIRST = 1,        /* 第一权限GM，可以操作所有指令 */
                GM_POWER_SECOND = 2         /* 第二权限可操作非敏感指令 */
    }

    /// <summary>
    /// The modes are 1 to 4. GAME_MODE_PVP aliases 1 and GAME_MODE_TEAM aliases 3.
    /// </summary>
    public enum GameModeType {
        Normal_PVP = 1,
                Manual_PVP = 2,
                Multi_PVE = 3,
                GAME_MODE_DEFAULT = 4,
                GAME_MODE_PVP = Normal_PVP,
                GAME_MODE_TEAM = Multi_PVE,
    }

    /// <summary>
    /// Difficulty runs from 1 to 4, in the order the member comments describe.
    /// </summary>
    public enum GameRatioType {
        GAME_EASY = 1,   //难度系数---简单模式
                GAME_NORMAL = 2,   //难度适中
                GAME_HARD = 3,   //
                GAME_SPHARD = 4,   //修罗模式
    }

    /* 下MATCH通用错误码 */
    public enum GetFriendOnlineErroref {
        MATCH_ENO_FRIEND_GET_FAIL = 10801,    /* 好友获取失败 */
                MATCH_ENO_FRIEND_GET_TOO_FRENQUENT = 10802,    /* 好友获取过于频繁 */
                MATCH_ENO_FRIEND_SERVER_FORBIT_PVP = 10803,    /* 大区禁止PVP */
                MATCH_ENO_MAX_PVP_FRIEND_ERROR = 10849,    /* 最大好友错误 */
                GET_FRIEND_ONLINE_LIST_SUCCEED = 10804,
                GET_FRIEND_ONLINE_LIST_SYSTEM_ERROR = 10805,
                GET_FRIEND_ONLINE_LIST_VALIUE_INVALID = 10806,
                GET_FRIEND_ONLINE_LIST_XXXXX = 10807,
    }

    /* 邀请奖励错误码 */
    public enum GiftInvitationErrCode {
        GIFTINVITATION_SERVER_BUSY = -93012,					/* 服务器繁忙 */
                GIFTINVITATION_NOT_ACTIVE = -93011,					/* 活动没有进行 */
                GIFTINVITATION_PARTITION_ID_WRONG = -93010,					/* 分区ID错误 */
                GIFTINVITATION_IS_RECEIVED = -93009,					/* 不能领取礼包 */
                GIFTINVITATION_HIGH_LEVEL = -93008,					/* 等级不合法 */
                GIFTINVITATION_LOW_LEVEL = -93007,					/* 等级不合法 */
                GIFTINVITATION_INTERNAL_ERROR = -93006,                  /* 内部错误 */
                GIFTINVITATION_INVITED = -93005,					/* 已经被邀请过 */
                GIFTINVITATION_CODE_NOT_EXISTS = -93004,					/* 邀请码不存在 */
                GIFTINVITATION_DB_ERROR = -93003,					/* 数据库错误 */
                GIFTINVITATION_RETRY = -93002,					/* 请重试 */
                GIFTINVITATION_INVALID_PARAMETER = -93001,					/* 邀请参数不合法 */
                GIFTINVITATION_INVITATION_EXCEED = -93000,					/* 超过邀请次数 */
    }

    /* 邀请礼包操作类型 */
    public enum GiftInvitationOpType {
        GiftInvitationOpType_GetInvitationInfo = 1,				/* 获取邀请信息 */
                GiftInvitationOpType_AcceptInvitation = 2,				/* 接受邀请 */
                GiftInvitationOpType_ReceiveGift = 3,				/* 领取礼包 */
                GiftInvitationOpType_InviteNotify = 4,				/* 邀请者通知 */
                GiftInvitationOpType_SetInvitationTime = 5,   /* 设置邀请时间 */
                InvitationOpType_AcceptInvitation = GiftInvitationOpType_AcceptInvitation,
                InvitationOpType_GetInvitationInfo = GiftInvitationOpType_GetInvitationInfo,
                InvitationOpType_ReceiveGift = GiftInvitationOpType_ReceiveGift,
                InvitationOpType_Set_Invitation_Time = GiftInvitationOpType_SetInvitationTime,
    }

    /// <summary>
    /// Gift kinds cover 1 to 43. The first 28 are declared first, the EN_GIFT_PACKAGE_* names and
    /// some GIFT_EXCHANG_* names alias those, and the remaining GIFT_EXCHANG_* names add 29 to 43.
    /// </summary>
    public enum GiftPackageType {
        SHOP_GIFT_NEW_PLAYER = 1,   // 新手礼包
                SHOP_GIFT_VIP = 2,   // VIP礼包
                SHOP_GIFT_OPERATION = 3,   // 运营礼包
                SHOP_GIFT_RECRUIT = 4,   // 招募礼包
                SHOP_GIFT_EXP = 5,   // 派系经验
                SHOP_GIFT_SHOTGUN = 6,  // 霰弹枪运营礼包
                SHOP_GIFT_MACHINE_CARBINE = 7,  // 卡宾枪运营礼包
                SHOP_GIFT_MACHINE_GUN = 8,  // 机枪运营礼包
                SHOP_GIFT_SNIPER = 9,  // 狙击枪运营礼包
                SHOP_GIFT_GREENWEAOPN = 10, // 武器绿打九折
                SHOP_GIFT_BLUEWEAOPN = 11, // 武器蓝打九折
                SHOP_GIFT_PURPLEWEAOPN = 12, // 武器紫打九折
                SHOP_GIFT_ORANGEWEAOPN = 13, // 武器橙打九折
                SHOP_GIFT_GREENGOODS = 14, // 配件绿打九折
                SHOP_GIFT_BLUEGOODS = 15, // 配件蓝打九折
                SHOP_GIFT_PURPLEGOODS = 16, // 配件紫打九折
                SHOP_GIFT_ORANGEGOODS = 17, // 配件橙打九折
                SHOP_GIFT_CD_GOLD = 18, // 点击加速-部队改组加速
                SHOP_GIFT_CD_DIAMOND = 19, // 点击加速-部队改组加速
                SHOP_GIFT_EQUIP = 20, // 装备礼包
                SHOP_GIFT_WEAPON_EXP = 21, // 武器经验
                SHOP_GIFT_LANSQUENET_EXP = 22, // 个人经验
                SHOP_GIFT_VEHICLE_EXP = 23, // 坦克移动工程车炮台直升机特训显示红点
                SHOP_GIFT_GOLD = 24, // 加金币购买界面的礼包推荐
                SHOP_GIFT_COMPLEX = 25, // 综合礼包部分
                SHOP_GIFT_VIP_EQUIP = 26,//VIP装备礼包
                SHOP_GIFT_VIP_EXP = 27, // VIP派系经验
                SHOP_GIFT_VIP_PARTS = 28, // VIP配件
                EN_GIFT_PACKAGE_CHIP_BLUE = SHOP_GIFT_BLUEWEAOPN,
                EN_GIFT_PACKAGE_CHIP_GREEN = SHOP_GIFT_GREENWEAOPN,
                EN_GIFT_PACKAGE_CHIP_ORANGE = SHOP_GIFT_ORANGEWEAOPN,
                EN_GIFT_PACKAGE_CHIP_PURPLE = SHOP_GIFT_PURPLEWEAOPN,
                EN_GIFT_PACKAGE_EQUIPMENT = SHOP_GIFT_EQUIP,
                EN_GIFT_PACKAGE_EXCHANGE_DIAMOND = SHOP_GIFT_CD_DIAMOND,
                EN_GIFT_PACKAGE_EXCHANGE_GOLD = SHOP_GIFT_CD_GOLD,
                EN_GIFT_PACKAGE_EXP = SHOP_GIFT_EXP,
                EN_GIFT_PACKAGE_EXPCARRIER = SHOP_GIFT_VEHICLE_EXP,
                EN_GIFT_PACKAGE_EXPLANSQUENT = SHOP_GIFT_LANSQUENET_EXP,
                EN_GIFT_PACKAGE_EXPWEAPOON = SHOP_GIFT_WEAPON_EXP,
                EN_GIFT_PACKAGE_GOLD = SHOP_GIFT_GOLD,
                EN_GIFT_PACKAGE_ITEM_BLUE = SHOP_GIFT_BLUEGOODS,
                EN_GIFT_PACKAGE_ITEM_GREEN = SHOP_GIFT_GREENGOODS,
                EN_GIFT_PACKAGE_ITEM_ORANGE = SHOP_GIFT_ORANGEGOODS,
                EN_GIFT_PACKAGE_ITEM_PURPLE = SHOP_GIFT_PURPLEGOODS,
                EN_GIFT_PACKAGE_MACHINECARBINE = SHOP_GIFT_MACHINE_CARBINE,
                EN_GIFT_PACKAGE_MACHINEGUN = SHOP_GIFT_MACHINE_GUN,
                EN_GIFT_PACKAGE_NEWPLAYER = SHOP_GIFT_NEW_PLAYER,
                EN_GIFT_PACKAGE_OPERATION = SHOP_GIFT_OPERATION,
                EN_GIFT_PACKAGE_RECRUITGIFE = SHOP_GIFT_RECRUIT,
                EN_GIFT_PACKAGE_SHOTGUN = SHOP_GIFT_SHOTGUN,
                EN_GIFT_PACKAGE_SNIPER = SHOP_GIFT_SNIPER,
                EN_GIFT_PACKAGE_VIP = SHOP_GIFT_VIP,
                EN_GIFT_PACKAGE_VIPACCESSORIES = SHOP_GIFT_VIP_PARTS,
                EN_GIFT_PACKAGE_VIPEQUIPMENT = SHOP_GIFT_VIP_EQUIP,
                EN_GIFT_PACKAGE_VIPEXP = SHOP_GIFT_VIP_EXP,
                EN_GIFT_PACKAGE_VIPINTEGRATED = SHOP_GIFT_COMPLEX,
                /// <summary>
                /// GIFT_EXCHANG_ACTIVITY starts the new values at 29, while GIFT_EXCHANG_EQUIPMENT,
                /// _EQUIPMENT_VIP, _EXPERIENCE and _PART_VIP reuse 20, 26, 5 and 28.
                /// </summary>
                GIFT_EXCHANG_ACTIVITY = 29,
                GIFT_EXCHANG_AUXILIARYFIRE = 30,
                GIFT_EXCHANG_ENDLESS = 31,
                GIFT_EXCHANG_EQUIPMENT = SHOP_GIFT_EQUIP,
                GIFT_EXCHANG_EQUIPMENT_NEWER = 32,
                GIFT_EXCHANG_EQUIPMENT_VIP = SHOP_GIFT_VIP_EQUIP,
                GIFT_EXCHANG_EXPERIENCE = SHOP_GIFT_EXP,
                GIFT_EXCHANG_GATLING = 33,
                GIFT_EXCHANG_GEMSTONE = 34,
                GIFT_EXCHANG_GEMSTONE_NEWER = 35,
                GIFT_EXCHANG_GEMSTONE_VIP = 36,
                GIFT_EXCHANG_GENERAL_OFFICER = 37,
                GIFT_EXCHANG_GRENADELAUNCHER = 38,
                GIFT_EXCHANG_HOMINGROCKET = 39,
                GIFT_EXCHANG_LIEUTENANT_OFFICER = 40,
                GIFT_EXCHANG_LIGHT_OFFICER = 41,
                GIFT_EXCHANG_OFFICER_VIP = 42,
                GIFT_EXCHANG_PART_VIP = SHOP_GIFT_VIP_PARTS,
                GIFT_EXCHANG_SPECIAL_VIP = 43,
    }

    /* 全局配置错误码 */
    public enum GlobalCfgErrCode {
        GLOBAL_CFG_INTERNAL_ERROR = -93301,						/* 内部错误 */
                GLOBAL_CFG_INVALID_PARAMETER = -93300						/* 全局配置参数不合法 */
    }

    /* 公会申请 */
    public enum GuildApplyState {
        GUILD_APPLY_STATE_NOT_AUDIT = 0,  //未审核
        GUILD_APPLY_STATE_DISAGREE = 1,  //不同意
        GUILD_APPLY_STATE_AGREE = 2,  //同意
        AGREE = GUILD_APPLY_STATE_AGREE,
        INIT = GUILD_APPLY_STATE_NOT_AUDIT,
        REVIEW = GUILD_APPLY_STATE_DISAGREE,
    }

    /* 公会确认 */
    public enum GuildConfirmApply {
        GUILD_CONFIRM_APPLY_DISAGREE = 0,  //不同意
        GUILD_CONFIRM_APPLY_AGREE = 1,  //同意
    }

}
