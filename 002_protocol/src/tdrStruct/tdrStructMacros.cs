/*
 * Defines the integer codes of the tdrStruct protocol as public compile-time constants: category
 * values, bit masks, fixed sizes and counts, configuration keys, and a few specific resource ids.
 * Each name prefix forms its own small value set, and most sets start again at 0 or 1. The same
 * number therefore recurs across unrelated groups, and a value only means something next to the
 * field that holds it. Members are listed roughly alphabetically by name, not by value, so related
 * values are often far apart. The class holds no logic and no state beyond the constants
 * themselves.
 */
namespace tdrStruct
{
    /// <summary>
    /// Every member is a C# const, so the compiler copies each value as a literal into any assembly
    /// that uses it. A changed value therefore reaches code built against the old one only after
    /// that code is recompiled. The codes are plain int, not enum types, so the compiler will not
    /// stop a value from one group being passed where another group is expected.
    /// </summary>
    public class tdrStructMacros
    {
        /// <summary>
        /// Wish types run from 1 to 3. No member is 0, so a zero-initialized int field matches none
        /// of them.
        /// </summary>
        public const int ANNIVERSARY_WISH_TYPE_NORMAL = 1;
        public const int ANNIVERSARY_WISH_TYPE_BETTER = 2;
        public const int ANNIVERSARY_WISH_TYPE_ADDITION = 3;
        /// <summary>
        /// Attribute types 1 to 3; DENFENCE is the member's spelling as it stands. The same numbers
        /// 1 to 3 reappear in several other small groups below.
        /// </summary>
        public const int ARMOR_SYSTEM_ATTRTYPE_ATTACK = 1;
        public const int ARMOR_SYSTEM_ATTRTYPE_DENFENCE = 2;
        public const int ARMOR_SYSTEM_ATTRTYPE_AID = 3;
        /// <summary>
        /// One of six specific weapon resource ids, together with JINSUN, LIESUN, M416, QBZ97 and
        /// T2. They are six-digit numbers, far above any of the small category codes, so they are
        /// only useful in equality tests against a full id.
        /// </summary>
        public const int BARRETT_M95_WEAPON_RESID = 102018;
        /// <summary>
        /// Blessing types run from 1 to 15 with no gaps. Role, lansquenet and vehicle bonuses are
        /// interleaved by value, so no numeric sub-range selects one of those kinds. For example,
        /// role armor is 6, but lansquenet armor is 10 and vehicle HP is 13.
        /// </summary>
        public const int BLESSING_TYPE_ROLE_DAMAGE_BONUS = 1;
        public const int BLESSING_TYPE_ROLE_BLOOD_BONUS = 2;
        public const int BLESSING_TYPE_SCORE_BONUS = 3;
        public const int BLESSING_TYPE_EXPIERENCE_BONUS = 4;
        public const int BLESSING_TYPE_ROLE_CRIT_RATE_BONUS = 5;
        public const int BLESSING_TYPE_ROLE_ARMOR_BONUS = 6;
        public const int BLESSING_TYPE_LANSQUENET_DAMAGE_BONUS = 7;
        public const int BLESSING_TYPE_LANSQUENET_BLOOD_BONUS = 8;
        public const int BLESSING_TYPE_ROLE_CONSUM_BONUS = 9;
        public const int BLESSING_TYPE_LANSQUENET_ARMOR_BONUS = 10;
        public const int BLESSING_TYPE_LANSQUENET_CRIT_RATE_BONUS = 11;
        public const int BLESSING_TYPE_VEHICLE_MACHINE_GUN_DAMAGE_BONUS = 12;
        public const int BLESSING_TYPE_VEHICLE_HP_BONUS = 13;
        public const int BLESSING_TYPE_VEHICLE_MACHINE_GUN_BULLET_BONUS = 14;
        public const int BLESSING_TYPE_VEHICLE_CRIT_RATE_BONUS = 15;
        /// <summary>
        /// Boss is 3. ZaBing (0), JingYing (1) and TouMu (2) fill in 0 to 2 beside it. ChlgAward
        /// and One_Kill are also 3, so the value alone cannot tell which of these names a field
        /// means.
        /// </summary>
        public const int Boss = 3;
        /// <summary>
        /// Stack rules 1 to 3. No member is 0, so a zero-initialized field matches no rule.
        /// </summary>
        public const int BUFF_STACK_NULL = 1;
        public const int BUFF_STACK_OVERLAP = 2;
        public const int BUFF_STACK_COVER = 3;
        /// <summary>
        /// Buff subtypes run from 1 to 39, one name per value with no gaps. The last value, 39,
        /// therefore also equals the number of subtypes.
        /// </summary>
        public const int BUFF_SUBTYPE_TIMER = 1;
        public const int BUFF_SUBTYPE_EXHURT = 2;
        public const int BUFF_SUBTYPE_EXCRIT = 3;
        public const int BUFF_SUBTYPE_PIERCING = 4;
        public const int BUFF_SUBTYPE_ARMOR = 5;
        public const int BUFF_SUBTYPE_SUNDER = 6;
        public const int BUFF_SUBTYPE_SHIELD = 7;
        public const int BUFF_SUBTYPE_ATTACK = 8;
        public const int BUFF_SUBTYPE_SLOWDOWN = 9;
        public const int BUFF_SUBTYPE_SPEEDUP = 10;
        public const int BUFF_SUBTYPE_ATTACKHEALTH = 11;
        public const int BUFF_SUBTYPE_BURNING = 12;
        public const int BUFF_SUBTYPE_HEADSHOTHURT = 13;
        public const int BUFF_SUBTYPE_DISABILITY = 14;
        public const int BUFF_SUBTYPE_TAUNT = 15;
        public const int BUFF_SUBTYPE_WEAKNESSATTACK = 16;
        public const int BUFF_SUBTYPE_EXPERTISE = 17;
        public const int BUFF_SUBTYPE_EXPLODE = 18;
        public const int BUFF_SUBTYPE_OTHER = 19;
        public const int BUFF_SUBTYPE_WUDI = 20;
        public const int BUFF_SUBTYPE_DRAGON = 21;
        public const int BUFF_SUBTYPE_VEHICLE = 22;
        public const int BUFF_SUBTYPE_ENHANCEROCKETEXPLODEHURT = 23;
        public const int BUFF_SUBTYPE_REDUCEEXPLODEHURT = 24;
        public const int BUFF_SUBTYPE_ENHANCEEXPLODERANGE = 25;
        public const int BUFF_SUBTYPE_REDUCECRITDAMAGE = 26;
        public const int BUFF_SUBTYPE_ADDITEM_ROCKET = 27;
        public const int BUFF_SUBTYPE_ADDITEM_GEN = 28;
        public const int BUFF_SUBTYPE_ADDITEM_MEDICKIT = 29;
        public const int BUFF_SUBTYPE_REDUCESUBMACHINEHURT = 30;
        public const int BUFF_SUBTYPE_REDUCESNIPERHURT = 31;
        public const int BUFF_SUBTYPE_REDUCESHORGUNHURT = 32;
        public const int BUFF_SUBTYPE_REDUCEMACHINEGUNHURT = 33;
        public const int BUFF_SUBTYPE_ENHANCEHEALHEALTH_30 = 34;
        public const int BUFF_SUBTYPE_REDUCEALLGUNHURT = 35;
        public const int BUFF_SUBTYPE_ENHANCEGENEXPLODEHURT = 36;
        public const int BUFF_SUBTYPE_ENHANCESNIPERHEADHURT = 37;
        public const int BUFF_SUBTYPE_ENHANCEHMAXHPRATE_FOR_TLOG = 38;
        public const int BUFF_SUBTYPE_ENHANCECRITICLERATE_FOR_TLOG = 39;
        /// <summary>
        /// Target kinds 1 to 3, and the buff types just below also use 1 to 3. Pawn and permanent
        /// are both 1, so a target value and a type value cannot be told apart without knowing the
        /// field.
        /// </summary>
        public const int BUFF_TARGET_PAWN = 1;
        public const int BUFF_TARGET_WEAPON = 2;
        public const int BUFF_TARGET_VEHICLE = 3;
        public const int BUFF_TYPE_PERMANENT = 1;
        public const int BUFF_TYPE_LAST = 2;
        public const int BUFF_TYPE_HALO = 3;
        /// <summary>
        /// ChlgAward is 3, the same value as Boss and One_Kill. HireFriend is 2, PVP is 1 and
        /// Even_Kill is 4, so together with ChlgAward these names cover 1 to 4.
        /// </summary>
        public const int ChlgAward = 3;
        /// <summary>
        /// Seven is also the value of STAGE_INFO_COUNT and CRUSADE_MAX_STAGE_CNT. These are
        /// separate constants, so changing one leaves the others at 7.
        /// </summary>
        public const int CHLG_RAND_LIST_SIZE = 7;
        /// <summary>
        /// Color codes skip values: 1, 2, 3, 6, 10. They rise in the listed order, so a test such
        /// as value &gt;= COLOR_BLUE is true for blue, purple and orange. A loop over 1 to 10
        /// would, however, also reach 4, 5, 7, 8 and 9, which have no name.
        /// </summary>
        public const int COLOR_WHITE = 1;
        public const int COLOR_GREEN = 2;
        public const int COLOR_BLUE = 3;
        public const int COLOR_PURPLE = 6;
        public const int COLOR_ORANGE = 10;
        /// <summary>
        /// Crusade sizes and counts. CRUSADE_MAX_MAPINFO_CNT and CRUSADE_MAX_DROPPACK_CNT are both
        /// 10 but are independent of each other.
        /// </summary>
        public const int CRUSADE_RAND_LIST_SIZE = 12;
        public const int CRUSADE_MAX_DROP_NUM = 5;
        public const int CRUSADE_MAX_STAGE_CNT = 7;
        public const int CRUSADE_MAX_MAPINFO_CNT = 10;
        public const int CRUSADE_MAX_DROPPACK_CNT = 10;
        /// <summary>
        /// Drop kinds 1 and 2, with no member at 0.
        /// </summary>
        public const int DROP_TYPE_SKILLITEM = 1;
        public const int DROP_TYPE_BUFF = 2;
        /// <summary>
        /// Achievement task types run from 1 to 16. The prefix changes from ENACHI_TASKTYPE_ to
        /// ENACHI_TASK_ at 13, but the values continue the same sequence, so any search for the
        /// whole set needs both prefixes.
        /// </summary>
        public const int ENACHI_TASKTYPE_LANSQUENT_TOTAL = 1;
        public const int ENACHI_TASKTYPE_WEAPON_TOTAL = 2;
        public const int ENACHI_TASKTYPE_PRESENT_VIGOR = 3;
        public const int ENACHI_TASKTYPE_BLESSING = 4;
        public const int ENACHI_TASKTYPE_HIRE_FRIEND = 5;
        public const int ENACHI_TASKTYPE_CHLG_SCORE_TOTAL = 6;
        public const int ENACHI_TASKTYPE_MAINROLE_LV = 7;
        public const int ENACHI_TASKTYPE_LANSQUENT_LV = 8;
        public const int ENACHI_TASKTYPE_WEAPON_LV = 9;
        public const int ENACHI_TASKTYPE_FINISH_CHLG = 10;
        public const int ENACHI_TASKTYPE_THREESTAR_FINISH_CHAPTER = 11;
        public const int ENACHI_TASKTYPE_PVE_TEAM = 12;
        public const int ENACHI_TASK_STANDPVP_WINCOUNT = 13;
        public const int ENACHI_TASK_STANDPVP_KILLCOUNT = 14;
        public const int ENACHI_TASK_MOVEPVP_WINCOUNT = 15;
        public const int ENACHI_TASK_MOVEPVP_KILLCOUNT = 16;
        /// <summary>
        /// BEGIN (0) and END (15) bracket the named series 1 to 14. A check of BEGIN &lt; value
        /// &lt; END accepts exactly the named series: for example, 14 (KOF_PK) passes and 15 fails.
        /// </summary>
        public const int ENDAILY_TASK_SERIES_BEGIN = 0;
        public const int ENDAILY_TASK_SERIES_PVE = 1;
        public const int ENDAILY_TASK_SERIES_PVP = 2;
        public const int ENDAILY_TASK_SERIES_SYSTEM = 3;
        public const int ENDAILY_TASK_SERIES_MCARD = 4;
        public const int ENDAILY_TASK_SERIES_WCARD = 5;
        public const int ENDAILY_TASK_SERIES_VIGOR = 6;
        public const int ENDAILY_TASK_SERIES_VIP = 7;
        public const int ENDAILY_TASK_SERIES_VIGOR_DINNER = 8;
        public const int ENDAILY_TASK_SERIES_LOTTERY = 9;
        public const int ENDAILY_TASK_SERIES_EMPLOY = 10;
        public const int ENDAILY_TASK_SERIES_GIVING_VIGOR = 11;
        public const int ENDAILY_TASK_SERIES_NORMAL_PVE = 12;
        public const int ENDAILY_TASK_SERIES_TEAM_PVE = 13;
        public const int ENDAILY_TASK_SERIES_KOF_PK = 14;
        public const int ENDAILY_TASK_SERIES_END = 15;
        /// <summary>
        /// BEGIN is 0 and END is 50, but the highest named type is 43 (LANSKOF_WIN). A check of
        /// BEGIN &lt; value &lt; END therefore also accepts 44 to 49, which have no name here.
        /// </summary>
        public const int ENDAILY_TASKTYPE_BEGIN = 0;
        public const int ENDAILY_TASKTYPE_PURCASE_MONEY = 1;
        public const int ENDAILY_TASKTYPE_LOTTERY = 2;
        public const int ENDAILY_TASKTYPE_PURCASE_ITEM = 3;
        public const int ENDAILY_TASKTYPE_EMPLOY_FRIEND = 4;
        public const int ENDAILY_TASKTYPE_PRESENT_VIGOR = 5;
        public const int ENDAILY_TASKTYPE_GET_DAILY_DIAMOND = 6;
        public const int ENDAILY_TASKTYPE_USE_PRAY = 7;
        public const int ENDAILY_TASKTYPE_FINISH_NORMAL_MAINLAND = 8;
        public const int ENDAILY_TASKTYPE_FINISH_HARD_MAINLAND = 9;
        public const int ENDAILY_TASKTYPE_FINISH_HORRIBLE_MAINLAND = 10;
        public const int ENDAILY_TASKTYPE_JOIN_CHALLENGE = 11;
        public const int ENDAILY_TASKTYPE_ROLE_ATTR_STREN = 12;
        public const int ENDAILY_TASKTYPE_ROLE_EQUIP_LEVELUP = 13;
        public const int ENDAILY_TASKTYPE_LANDSQUENE_ATTR_STREN = 14;
        public const int ENDAILY_TASKTYPE_LANDSQUENE_LEVELUP = 15;
        public const int ENDAILY_TASKTYPE_LANDSQUENE_EQUIP_LEVELUP = 16;
        public const int ENDAILY_TASKTYPE_WEAPON_LEVELUP = 17;
        public const int ENDAILY_TASKTYPE_WEAPON_PART_LEVELUP = 18;
        public const int ENDAILY_TASKTYPE_VEHICLE_LEVELUP = 19;
        public const int ENDAILY_TASKTYPE_VEHICLE_WEAPON_LEVELUP = 20;
        public const int ENDAILY_TASKTYPE_FINISH_COMBO_KILL = 21;
        public const int ENDAILY_TASKTYPE_FINISH_HEADSHOTS = 22;
        public const int ENDAILY_TASKTYPE_USE_ITEM = 23;
        public const int ENDAILY_TASKTYPE_VIP = 24;
        public const int ENDAILY_TASKTYPE_VIGOR_SEND_NOON = 25;
        public const int ENDAILY_TASKTYPE_VIGOR_SEND_NIGHT = 26;
        public const int ENDAILY_TASKTYPE_PVP_WIN = 27;
        public const int ENDAILY_TASKTYPE_CHARGE_MCARD = 28;
        public const int ENDAILY_TASKTYPE_CHARGE_WCARD = 29;
        public const int ENDAILY_TASKTYPE_PVP_HEADSHOTS = 30;
        public const int ENDAILY_TASKTYPE_PVP_USEITEM = 31;
        public const int ENDAILY_TASKTYPE_FINISH_PVP = 32;
        public const int ENDAILY_TASKTYPE_CHLG_COMBO_KILL = 33;
        public const int ENDAILY_TASKTYPE_CHLG_HEADSHOT = 34;
        public const int ENDAILY_TASKTYPE_CHLG_USEITEM = 35;
        public const int ENDAILY_TASKTYPE_CHLG_CHECKPOINT = 36;
        public const int ENDAILY_TASKTYPE_CHLG_SPECIAL_LEVEL = 37;
        public const int ENDAILY_TASKTYPE_CHLG_KILL_COUNT = 38;
        public const int ENDAILY_TASKTYPE_PVP_KILL_COUNT = 39;
        public const int ENDAILY_TASKTYPE_PVE_RAIDS = 40;
        public const int ENDAILY_TASKTYPE_PVE_FINISH = 41;
        public const int ENDAILY_TASKTYPE_TEAMPVE_KILLBOSS = 42;
        public const int ENDAILY_TASKTYPE_LANSKOF_WIN = 43;
        public const int ENDAILY_TASKTYPE_END = 50;
        /// <summary>
        /// BEGIN (0) and END (14) bracket main task types 1 to 13 with no gaps, so END also equals
        /// the number of named types plus one.
        /// </summary>
        public const int ENMAIN_TASKTYPE_BEGIN = 0;
        public const int ENMAIN_TASKTYPE_UNLOCK_NORMAL_MAINLAND = 1;
        public const int ENMAIN_TASKTYPE_UNLOCK_HARD_MAINLAND = 2;
        public const int ENMAIN_TASKTYPE_UNLOCK_HORRIBLE_MAINLAND = 3;
        public const int ENMAIN_TASKTYPE_HAVE_LANDSQUENE_NUM = 4;
        public const int ENMAIN_TASKTYPE_HAVE_WEAPON_NUM = 5;
        public const int ENMAIN_TASKTYPE_ROLE_ACHIEVE_LEVEL = 6;
        public const int ENMAIN_TASKTYPE_LANDSQUENE_MAXQUALITY = 7;
        public const int ENMAIN_TASKTYPE_WEAPON_MAXQUALITY = 8;
        public const int ENMAIN_TASKTYPE_LANDSQUENE_MAXLEVEL = 9;
        public const int ENMAIN_TASKTYPE_WEAPON_MAXLEVEL = 10;
        public const int ENMAIN_TASKTYPE_NORMAL_STAR_TOTAL = 11;
        public const int ENMAIN_TASKTYPE_HARD_STAR_TOTAL = 12;
        public const int ENMAIN_TASKTYPE_HORRIBLE_STAR_TOTAL = 13;
        public const int ENMAIN_TASKTYPE_END = 14;
        /// <summary>
        /// Newer-player task types run from 1 to 9 with no gaps. The numbers themselves are
        /// unrelated to the ENOLDER_ values that follow.
        /// </summary>
        public const int ENNEWER_TASKTYPE_MAINROLE_LEVEUP = 1;
        public const int ENNEWER_TASKTYPE_LOGIN_CNT = 2;
        public const int ENNEWER_TASKTYPE_FINISH_NORMAL_LEVEL = 3;
        public const int ENNEWER_TASKTYPE_FINISH_PVP_1V1 = 4;
        public const int ENNEWER_TASKTYPE_FINISH_PVP_2V2 = 5;
        public const int ENNEWER_TASKTYPE_FINISH_CHLG = 6;
        public const int ENNEWER_TASKTYPE_LEVEL_STAR_TOTAL = 7;
        public const int ENNEWER_TASKTYPE_CHLG_SCORE_TOTAL = 8;
        public const int ENNEWER_TASKTYPE_THREESTAR_NORMAL_LEVEL = 9;
        /// <summary>
        /// Older-player task types skip numbers: 1–8, 10–14, 20–22, 30–35 and 40. The values 9,
        /// 15–19, 23–29 and 36–39 have no name, so these codes cannot index a dense array without
        /// translation.
        /// </summary>
        public const int ENOLDER_TASKTYPE_REPORT = 1;
        public const int ENOLDER_TASKTYPE_LOGIN_ACCU = 2;
        public const int ENOLDER_TASKTYPE_HIRE_FRIEND = 3;
        public const int ENOLDER_TASKTYPE_PURCASE_MONEY = 4;
        public const int ENOLDER_TASKTYPE_FINISH_LEVEL = 5;
        public const int ENOLDER_TASKTYPE_THREESTAR_NORMAL_LEVEL = 6;
        public const int ENOLDER_TASKTYPE_LEVEL_STAR_TOTAL = 7;
        public const int ENOLDER_TASKTYPE_FINISH_ONE = 8;
        public const int ENOLDER_TASKTYPE_FINISH_CHLG = 10;
        public const int ENOLDER_TASKTYPE_CHLG_SCORE_TOTAL = 11;
        public const int ENOLDER_TASKTYPE_CHLG_ONE_HEADSHOT = 12;
        public const int ENOLDER_TASKTYPE_CHLG_ONE_KILL_COUNT = 13;
        public const int ENOLDER_TASKTYPE_CHLG_ACCU_HEADSHOT = 14;
        public const int ENOLDER_TASKTYPE_FINISH_STANDPVP_1V1 = 20;
        public const int ENOLDER_TASKTYPE_FINISH_STANDPVP_2V2 = 21;
        public const int ENOLDER_TASKTYPE_FINISH_STANDPVP_4V4 = 22;
        public const int ENOLDER_TASKTYPE_PVP_ONE_KILL_COUNT = 30;
        public const int ENOLDER_TASKTYPE_PVP_KILL_COUNT = 31;
        public const int ENOLDER_TASKTYPE_PK_WIN = 32;
        public const int ENOLDER_TASKTYPE_PK_ONE_HEADSHOT = 33;
        public const int ENOLDER_TASKTYPE_PK_HEADSHOT = 34;
        public const int ENOLDER_TASKTYPE_STAND4V4_ONE_HEADSHOT = 35;
        public const int ENOLDER_TASKTYPE_PVE_TEAM = 40;
        /// <summary>
        /// Even_Kill is 4, and One_Kill, further down, is 3. These two are the only Kill names
        /// here.
        /// </summary>
        public const int Even_Kill = 4;
        /// <summary>
        /// Festival battle kinds 1 to 4, with no member at 0.
        /// </summary>
        public const int FESTIVAL_GOLD_BATTLE = 1;
        public const int FESTIVAL_EXP_BATTLE = 2;
        public const int FESTIVAL_DIAMOND_BATTLE = 3;
        public const int FESTIVAL_PROP_BATTLE = 4;
        /// <summary>
        /// Although its prefix spelling places it here in the listing, its value 37 fills the one
        /// gap in the GLOBALFUNC_SWITCH_ sequence, between NEW_CHLG (36) and TITLE_SYSTEM (38). A
        /// search for the switch ids needs this exact spelling too.
        /// </summary>
        public const int GLBOALFUNC_SWITCH_SAVE_PLAYER = 37;
        /// <summary>
        /// GLOBALCFG_ ids are numbered from 50001 upward, far from the small category codes. Some
        /// numbers in that range are unused, for example 50035 to 50038, 50044, 50055, 50056 and
        /// 50065.
        /// </summary>
        public const int GLOBALCFG_ADV_SHOW_NEED_LEVEL = 50064;
        public const int GLOBALCFG_ALARM_DURATION = 50077;
        public const int GLOBALCFG_ALARM_LEVEL_LIMIT = 50090;
        public const int GLOBALCFG_ALARM_TASK_NUM = 50089;
        /// <summary>
        /// These hex-written ids lie in the same range as the decimal ones. 0xc350 is 50000, so
        /// 0xc396 is 50000 + 0x46 = 50070. The BLAST_ group covers 50070 to 50076, split across
        /// 0xc396 to 0xc39c. A search by decimal value will miss them unless the hex form is also
        /// searched.
        /// </summary>
        public const int GLOBALCFG_BLAST_BOMB_TICKTIME = 0xc396;
        public const int GLOBALCFG_BLAST_CLR_BOMB_SCORE = 0xc398;
        public const int GLOBALCFG_BLAST_CLR_BOMB_TIME = 0xc39c;
        public const int GLOBALCFG_BLAST_EXPLOSION_SCORE = 0xc399;
        public const int GLOBALCFG_BLAST_PUT_BOMB_SCORE = 0xc397;
        public const int GLOBALCFG_BLAST_PUT_BOMB_TIME = 0xc39b;
        public const int GLOBALCFG_BONUS_SHARE_QQ_URL = 50052;
        public const int GLOBALCFG_BONUS_SHARE_WX_URL = 50051;
        public const int GLOBALCFG_CANSEE_LOTTERYEX_VIPLV = 50030;
        public const int GLOBALCFG_CHAT_OPEN_PVE_LEVEL_ID = 50033;
        public const int GLOBALCFG_CHAT_ZONE_PRICE = 50031;
        public const int GLOBALCFG_CHAT_ZONE_PRICE_TYPE = 50032;
        public const int GLOBALCFG_CHECKSUM_FLOAT_FRACTOR = 50069;
        public const int GLOBALCFG_CHLG_ONEDAY_CHLGMONEY_MAX = 50023;
        public const int GLOBALCFG_CHLG_ONEDAY_GOLD_MAX = 50022;
        public const int GLOBALCFG_CHLG_WEEK_SCORE_RESET_TIME = 50029;
        public const int GLOBALCFG_CHLGINVINCIBLETIME = 50018;
        public const int GLOBALCFG_CHLGLEVELPOWER = 50013;
        public const int GLOBALCFG_CHLGMAXPOWER = 50012;
        public const int GLOBALCFG_CHLGTIMELIMIT = 50001;
        public const int GLOBALCFG_CRUSADE_VIGOR_CONSUME = 50086;
        public const int GLOBALCFG_EMPLOYGOLDBASE = 50014;
        public const int GLOBALCFG_EMPLOYGOLDDAILYLIMIT = 50015;
        /// <summary>
        /// 0xc3a7 is 50087, which sits between CRUSADE_VIGOR_CONSUME (50086) and
        /// PLAYER_PASSWD_CANCEL_INTERVAL (50088).
        /// </summary>
        public const int GLOBALCFG_FIRSTTIME_EACHDAY_CHLG = 0xc3a7;
        public const int GLOBALCFG_GIFT_INVITATION_CD = 50067;
        public const int GLOBALCFG_GIFTINVITATION_CURR_INVITE_NUM = 50046;
        public const int GLOBALCFG_GIFTINVITATION_MAX_INVITE_NUM = 50047;
        public const int GLOBALCFG_GIFTINVITATION_SHARE_QQ_URL = 50050;
        public const int GLOBALCFG_GIFTINVITATION_SHARE_WX_URL = 50049;
        /// <summary>
        /// 0xc394 is 50068, just below CHECKSUM_FLOAT_FRACTOR (50069).
        /// </summary>
        public const int GLOBALCFG_GUILD_PVP_RANK_MEMBER_NUM = 0xc394;
        public const int GLOBALCFG_LANSQUENET_CROUCH_DAMAGE_REDUCE_RATE = 50019;
        public const int GLOBALCFG_LANSQUENET_DAMAGE_MAX_RATE = 50020;
        public const int GLOBALCFG_LANSQUENET_STAND_DAMAGE_REDUCE_RATE = 50021;
        public const int GLOBALCFG_MAX_ARMER_EXPIREDAY = 50054;
        public const int GLOBALCFG_MAXREBORNTIMES = 50002;
        public const int GLOBALCFG_MONTH_CARD_CHLG_SCORE_ADDED = 50083;
        public const int GLOBALCFG_MONTHSINGINGREMEDYCOUNT = 50016;
        public const int GLOBALCFG_MONTHSINGINGRREMEDYGOLD = 50017;
        /// <summary>
        /// MULTI_RAIDS_DROP is 0xc3ac (50092) and MULTI_RAIDS_TICKET is 0xc3ab (50091). They are
        /// next to ALARM_LEVEL_LIMIT (50090) and PASSWD_WRONG_DAY_LIMIT (50093).
        /// </summary>
        public const int GLOBALCFG_MULTI_RAIDS_DROP = 0xc3ac;
        public const int GLOBALCFG_MULTI_RAIDS_TICKET = 0xc3ab;
        public const int GLOBALCFG_NEGATIVE_BATTLE_PUNISH4MON_COND = 50063;
        /// <summary>
        /// 0xc39e is 50078 and 0xc39a is 50074. By number, NEW_CHALLENGE_LEVEL_COUNT therefore lies
        /// inside the BLAST_ block, between EXPLOSION_SCORE (50073) and PUT_BOMB_TIME (50075).
        /// </summary>
        public const int GLOBALCFG_NEW_AWARD_LEVEL_COUNT = 0xc39e;
        public const int GLOBALCFG_NEW_CHALLENGE_LEVEL_COUNT = 0xc39a;
        public const int GLOBALCFG_PASSWD_WRONG_DAY_LIMIT = 50093;
        public const int GLOBALCFG_PLAT_LOGIN_CHLG_SCORE_ADD_FACTOR = 50066;
        public const int GLOBALCFG_PLAYER_NEWER_STORE_TIME = 50084;
        public const int GLOBALCFG_PLAYER_PASSWD_CANCEL_INTERVAL = 50088;
        /// <summary>
        /// The four PLAYER_SAVE_ ids written in hex cover 50079 to 50082: 0xc39f is CD, 0xc3a0 is
        /// ACTIVITY_TIME, 0xc3a1 is TIME_LIMIT, and 0xc3a2 is ONE_DAY_LIMIT.
        /// </summary>
        public const int GLOBALCFG_PLAYER_SAVE_ACTIVITY_TIME = 0xc3a0;
        public const int GLOBALCFG_PLAYER_SAVE_CD = 0xc39f;
        public const int GLOBALCFG_PLAYER_SAVE_ONE_DAY_LIMIT = 0xc3a2;
        public const int GLOBALCFG_PLAYER_SAVE_TIME_LIMIT = 0xc3a1;
        public const int GLOBALCFG_PLAYER_SHAKE_TIMES = 50039;
        public const int GLOBALCFG_PLAYER_VIP_STORE_LEVEL = 50085;
        public const int GLOBALCFG_PVE_DOUBLE_EXP_LOWER_LEVEL = 50048;
        public const int GLOBALCFG_QQTQ_CHLG_SCORE_RATE = 50024;
        public const int GLOBALCFG_QQVIP_REWARD_RATE = 50026;
        public const int GLOBALCFG_QUIT_WIPEOUT_VIP_LEVEL = 50053;
        public const int GLOBALCFG_RAIDSNEEDITEMID = 50009;
        public const int GLOBALCFG_RAIDSPRICE = 50008;
        public const int GLOBALCFG_RAIDSVIPLIMIT1 = 50006;
        public const int GLOBALCFG_RAIDSVIPLIMIT10 = 50007;
        public const int GLOBALCFG_REBORNPRICE1 = 50003;
        public const int GLOBALCFG_REBORNPRICE2 = 50004;
        public const int GLOBALCFG_REBORNPRICE3 = 50005;
        public const int GLOBALCFG_RESETPVETIMESVIPLV = 50010;
        public const int GLOBALCFG_ROLE_MAX_LEVEL = 50011;
        public const int GLOBALCFG_SCORE_FACTOR_DEAD_ATTACK = 50057;
        public const int GLOBALCFG_SHAKE_PLAYER_EXPIRE_TIME = 50043;
        public const int GLOBALCFG_SHAKE_PLAYER_LEVEL = 50041;
        public const int GLOBALCFG_SHAKE_PLAYER_MAX_DINSTANCE = 50045;
        public const int GLOBALCFG_SHAKE_PLAYER_TASKS = 50042;
        public const int GLOBALCFG_SHAKE_ROLELIST_NUM = 50040;
        public const int GLOBALCFG_SHAKE_SPECI_DROP_ID = 50059;
        public const int GLOBALCFG_SHAKE_SPECI_DROP_RATE = 50060;
        public const int GLOBALCFG_SHAKE_SPECI_DROP_TIMES = 50058;
        public const int GLOBALCFG_TEAMPVE_NETWORKDELAY_MAX = 50034;
        public const int GLOBALCFG_UNLOCK_LOTTERYEX_VIPLV = 50028;
        public const int GLOBALCFG_VOIP_COOL_DOWN_TIME_MS = 50062;
        public const int GLOBALCFG_VOIP_TALKING_TIME_MS = 50061;
        public const int GLOBALCFG_WXTQ_RANK_EXP_RATE = 50025;
        public const int GLOBALCFG_WXVIP_REWARD_RATE = 50027;
        /// <summary>
        /// Switch states run from 1 to 3; the OPEN name drops the TYPE_ part of the prefix. The
        /// module ids below also start at 1, so state 1 (FORBID) and module 1 (MOD_OFFFRI) share a
        /// value and can only be told apart by the field that holds them.
        /// </summary>
        public const int GLOBALFUNC_SWITCH_TYPE_FORBID = 1;
        public const int GLOBALFUNC_SWITCH_TYPE_LOCK = 2;
        public const int GLOBALFUNC_SWITCH_OPEN = 3;
        /// <summary>
        /// Module ids run from 1 to 55, counting 37 from the GLBOALFUNC_SWITCH_SAVE_PLAYER line
        /// above. Names mix the MOD_ infix and plain forms within the one sequence.
        /// </summary>
        public const int GLOBALFUNC_SWITCH_MOD_OFFFRI = 1;
        public const int GLOBALFUNC_SWITCH_MOD_FREEMOVE5V5 = 2;
        public const int GLOBALFUNC_SWITCH_MOD_CHLGNEWSKIP = 3;
        public const int GLOBALFUNC_SWITCH_MOD_LBSSHAKE = 4;
        public const int GLOBALFUNC_SWITCH_MOD_INVITEACT = 5;
        public const int GLOBALFUNC_SWITCH_MOD_LBSSEARCH = 6;
        public const int GLOBALFUNC_SWITCH_MOD_ROOMMODE = 7;
        public const int GLOBALFUNC_SWITCH_EQUIP_SCHEME = 8;
        public const int GLOBALFUNC_SWITCH_MULT_PVE = 9;
        public const int GLOBALFUNC_SWITCH_ACHIEVEMENT = 10;
        public const int GLOBALFUNC_SWITCH_GUILD = 11;
        public const int GLOBALFUNC_SWITCH_MTT = 12;
        public const int GLOBALFUNC_SWITCH_WEAPONDRAW = 13;
        public const int GLOBALFUNC_SWITCH_PASSHARD = 14;
        public const int GLOBALFUNC_SWITCH_PASSHELL = 15;
        public const int GLOBALFUNC_SWITCH_MOD_CHLGOLDSKIP = 16;
        public const int GLOBALFUNC_SWITCH_VOIP_IWX = 17;
        public const int GLOBALFUNC_SWITCH_VOIP_IQQ = 18;
        public const int GLOBALFUNC_SWITCH_VOIP_AWX = 19;
        public const int GLOBALFUNC_SWITCH_VOIP_AQQ = 20;
        public const int GLOBALFUNC_SWITCH_GUILD_STORE = 21;
        public const int GLOBALFUNC_SWITCH_ARMER = 22;
        public const int GLOBALFUNC_SWITCH_BATCH_OP = 23;
        public const int GLOBALFUNC_SWITCH_BLACKLIST = 24;
        public const int GLOBALFUNC_SWITCH_RENAME_CARD = 25;
        public const int GLOBALFUNC_SWITCH_FREEMOVE = 26;
        public const int GLOBALFUNC_SWITCH_LOOKON = 27;
        public const int GLOBALFUNC_SWITCH_HIGH_FRAME = 28;
        public const int GLOBALFUNC_SWITCH_GUILD_DILATATION = 29;
        public const int GLOBALFUNC_SWITCH_GUILD_PVP_RANK = 30;
        public const int GLOBALFUNC_SWITCH_FESTIVAL_FIRST = 31;
        public const int GLOBALFUNC_SWITCH_FESTIVAL_SECOND = 32;
        public const int GLOBALFUNC_SWITCH_GUILD_LIVENESS_GIFT = 33;
        public const int GLOBALFUNC_SWITCH_BLAST_EXPLOSION = 34;
        public const int GLOBALFUNC_SWITCH_LANQ_SUBSTISUTION = 35;
        public const int GLOBALFUNC_SWITCH_NEW_CHLG = 36;
        public const int GLOBALFUNC_SWITCH_TITLE_SYSTEM = 38;
        public const int GLOBALFUNC_SWITCH_FIRST_TIME_NEW_CHLG = 39;
        public const int GLOBALFUNC_SWITCH_KOF_MODE = 40;
        public const int GLOBALFUNC_SWITCH_SAVE_PLAYER_CALL = 41;
        public const int GLOBALFUNC_SWITCH_SAVE_PLAYER_BACK = 42;
        public const int GLOBALFUNC_SWITCH_CHLG_MODE = 43;
        public const int GLOBALFUNC_SWITCH_WEEKMONTH_CARD = 44;
        public const int GLOBALFUNC_SWITCH_WXVIP_AWARD = 45;
        public const int GLOBALFUNC_SWITCH_GUEST_AWARD = 46;
        public const int GLOBALFUNC_SWITCH_EXP_ADDITION = 47;
        public const int GLOBALFUNC_SWITCH_PVPJOY_BIGHEAD = 48;
        public const int GLOBALFUNC_SWITCH_PVPJOY_RESPT_FIGHT = 49;
        public const int GLOBALFUNC_SWITCH_PVPJOY_NEUTRAL_ROCKET = 50;
        public const int GLOBALFUNC_SWITCH_PVPJOY_SELECT_LANS = 51;
        public const int GLOBALFUNC_SWITCH_QQ_LOGIN_PRI = 52;
        public const int GLOBALFUNC_SWITCH_BET_SOLO = 53;
        public const int GLOBALFUNC_SWITCH_MATCH_GATE = 54;
        public const int GLOBALFUNC_SWITCH_CRUSADE = 55;
        /// <summary>
        /// GuDingBaiFenBi is 2. Wu (0) and XianXing (1), at the end of the class, fill in 0 and 1,
        /// and other names here also carry 2.
        /// </summary>
        public const int GuDingBaiFenBi = 2;
        /// <summary>
        /// Liveness sources 1 to 8. Sources 5 to 8 are the four team PVE difficulties in the same
        /// order as SUBLEVEL_HARDMODE 1 to 4, offset by 4.
        /// </summary>
        public const int GUILD_LIVENESS_SOURCE_SIGN = 1;
        public const int GUILD_LIVENESS_SOURCE_MATCHFIGHT_WIN = 2;
        public const int GUILD_LIVENESS_SOURCE_EXPENDDIAMOND = 3;
        public const int GUILD_LIVENESS_SOURCE_DONATE = 4;
        public const int GUILD_LIVENESS_SOURCE_TEAMPVE_NORMAL = 5;
        public const int GUILD_LIVENESS_SOURCE_TEAMPVE_HARD = 6;
        public const int GUILD_LIVENESS_SOURCE_TEAMPVE_NIGHTMARE = 7;
        public const int GUILD_LIVENESS_SOURCE_TEAMPVE_HELL = 8;
        /// <summary>
        /// Rank types run from NONE (0) to K_DIAMOND (6). NUM (7) counts all seven values including
        /// NONE, and MAX_GUILD_RANK (6) equals the highest. A zero-initialized field reads as NONE.
        /// </summary>
        public const int GUILD_RANK_TYPE_NONE = 0;
        public const int GUILD_RANK_TYPE_BRONZE = 1;
        public const int GUILD_RANK_TYPE_SILVER = 2;
        public const int GUILD_RANK_TYPE_GOLD = 3;
        public const int GUILD_RANK_TYPE_PLATINUM = 4;
        public const int GUILD_RANK_TYPE_DIAMOND = 5;
        public const int GUILD_RANK_TYPE_K_DIAMOND = 6;
        public const int GUILD_RANK_TYPE_NUM = 7;
        /// <summary>
        /// HireFriend is 2, the same value as SEND_HEART, TouMu and GuDingBaiFenBi.
        /// </summary>
        public const int HireFriend = 2;
        /// <summary>
        /// Composite maximum of 6. It has the same value as WEAPON_WIDGET_NUM but is a separate
        /// constant.
        /// </summary>
        public const int ITEM_COMPOSITE_MAXNUM = 6;
        /// <summary>
        /// Item restriction flags are the eight single bits 1 to 128, so together they fit in one
        /// byte and combine with bitwise OR. For example, DISABLE_UPGRADE | DISABLE_SELL is 1 + 16
        /// = 17, and (flags &amp; ITEM_REV_FLAG_DISABLE_SELL) != 0 tests one bit. All eight set
        /// gives 255.
        /// </summary>
        public const int ITEM_REV_FLAG_DISABLE_UPGRADE = 1;
        public const int ITEM_REV_FLAG_DISABLE_PROMOTE = 2;
        public const int ITEM_REV_FLAG_DISABLE_UPGRADE_PART = 4;
        public const int ITEM_REV_FLAG_DISABLE_AS_MATERIAL = 8;
        public const int ITEM_REV_FLAG_DISABLE_SELL = 16;
        public const int ITEM_REV_FLAG_DISABLE_MAX_ATTR_IN_SHOP = 32;
        public const int ITEM_REV_FLAG_DISABLE_RESV2 = 64;
        public const int ITEM_REV_FLAG_DISABLE_RESV3 = 128;
        /// <summary>
        /// JINSUN (103018) and LIESUN (103017) differ by one. Both are compared as whole resource
        /// ids.
        /// </summary>
        public const int JINSUN_WEAPON_RESID = 103018;
        /// <summary>
        /// JingYing is 1, between ZaBing (0) and TouMu (2).
        /// </summary>
        public const int JingYing = 1;
        /// <summary>
        /// Lansquenet skill types 1 to 4; DEFENd is the member's casing as it stands. SKILL_TYPE_
        /// below is a different, eight-value set.
        /// </summary>
        public const int LANSQUENET_SKILLTYPE_CURE = 1;
        public const int LANSQUENET_SKILLTYPE_DEFENd = 2;
        public const int LANSQUENET_SKILLTYPE_ATTACK = 3;
        public const int LANSQUENET_SKILLTYPE_SKILL = 4;
        /// <summary>
        /// Length 1024 matches several other text limits here, such as RES_MAX_ANNOUNCE_LEN, but
        /// each constant is set on its own.
        /// </summary>
        public const int LEVEL_LOADTIPS_LEN = 1024;
        public const int LEVEL_MAP_INFO_COUNT = 20;
        public const int LIESUN_WEAPON_RESID = 103017;
        /// <summary>
        /// Loading-tip modes 1 and 2, with no member at 0.
        /// </summary>
        public const int LOADINGTIPS_MODE_OTHER = 1;
        public const int LOADINGTIPS_MODE_MULTPVE = 2;
        /// <summary>
        /// Loot modes start at 0, so a zero-initialized field reads as LOOT_MODE_RANDOM.
        /// </summary>
        public const int LOOT_MODE_RANDOM = 0;
        public const int LOOT_MODE_SEQUENCE = 1;
        public const int M416_WEAPON_RESID = 101024;
        /// <summary>
        /// Mail types run from 1 to 58 with gaps at 37, 38, 43 and 44. MAIL_VIP1_GIFT to
        /// MAIL_VIP10_GIFT are 6 to 15, so the VIP level equals the value minus 5: for example,
        /// VIP3 is 8.
        /// </summary>
        public const int MAIL_VIGOR = 1;
        public const int MAIL_BAG_FULL = 2;
        public const int MAIL_SYSTEM_REWARD = 3;
        public const int MAIL_ACTIVITY_REWARD = 4;
        public const int MAIL_EXP_RETURN = 5;
        public const int MAIL_VIP1_GIFT = 6;
        public const int MAIL_VIP2_GIFT = 7;
        public const int MAIL_VIP3_GIFT = 8;
        public const int MAIL_VIP4_GIFT = 9;
        public const int MAIL_VIP5_GIFT = 10;
        public const int MAIL_VIP6_GIFT = 11;
        public const int MAIL_VIP7_GIFT = 12;
        public const int MAIL_VIP8_GIFT = 13;
        public const int MAIL_VIP9_GIFT = 14;
        public const int MAIL_VIP10_GIFT = 15;
        public const int MAIL_MONTH_SIGING = 16;
        public const int MAIL_FRIEND_HELP_FIGHT = 17;
        public const int MAIL_PVP_WEEKLY_AWARD = 18;
        public const int MAIL_USR_GIFT_FEEDBACK = 19;
        public const int MAIL_PVP_SEASON = 20;
        public const int MAIL_SYSTEM_SEND_WEAPON = 21;
        public const int MAIL_SYSTEM_SEND_LANSQUENET = 22;
        public const int MAIL_SYSTEM_SEND_EXPENDABLE = 23;
        public const int MAIL_SYSTEM_SEND_PROPS = 24;
        public const int MAIL_SYSTEM_SEND_SAFETY_NOTICE = 25;
        public const int MAIL_CHALL_SEASON = 26;
        public const int MAIL_WEAPON_OUT_DATE = 27;
        public const int MAIL_FRIEND_CHLG_TOP_AWARD = 28;
        public const int MAIL_MULTIPVE_REWARD = 29;
        public const int MAIL_MULTIPVEZONERANK_REWARD = 30;
        public const int MAIL_FRIEND_MULTPVE_TOP_AWARD = 31;
        public const int MAIL_VIGOR_FULL = 32;
        public const int MAIL_PLATVIP_NEWER_GIFT = 33;
        public const int MAIL_PLATVIP_GIFT = 34;
        public const int MAIL_PLATVIP_SUPER_NEWER_GIFT = 35;
        public const int MAIL_PLATVIP_SUPER_GIFT = 36;
        public const int MAIL_LBS_SHAKE_AWARD = 39;
        public const int MAIL_SKIN_OUT_DATE = 40;
        public const int MAIL_OLDER_TASK = 41;
        public const int MAIL_ARMER_OUT_DATE = 42;
        public const int MAIL_WEAPON_SKIN_OUT_DATE = 45;
        public const int MAIL_WEIXIN_PRI_REWARD = 46;
        public const int MAIL_SAVE_PLAYER_DAILY_AWARD = 47;
        public const int MAIL_SAVE_PLAYER_AWARD = 48;
        public const int MAIL_WCARD_REMIND = 49;
        public const int MAIL_MCARD_REMIND = 50;
        public const int MAIL_BLESSING_ACT = 51;
        public const int MAIL_GUEST_PRI_REWARD = 52;
        public const int MAIL_ALARM_SYSTEM_TASK_AWARD = 53;
        public const int MAIL_FRIEND_ALARM_TIMES_TOP_AWARD = 54;
        public const int MAIL_FRIEND_ALARM_SPEED_TOP_AWARD = 55;
        public const int MAIL_ALARM_TIMES_REWARD = 56;
        public const int MAIL_ALARM_SPEED_REWARD = 57;
        public const int MAIL_QQ_PRI_REWARD = 58;
        /// <summary>
        /// Two unrelated sets share values: the upgrade kinds run from 1 to 6 and the GOTO_ targets
        /// from 1 to 8. So MATERIALGUIDE_WEAPON_LEVELUP and MATERIALGUIDE_GOTO_LEVEL are both 1.
        /// </summary>
        public const int MATERIALGUIDE_WEAPON_LEVELUP = 1;
        public const int MATERIALGUIDE_WEAPON_QUALITYUP = 2;
        public const int MATERIALGUIDE_LANSQUENT_LEVELUP = 3;
        public const int MATERIALGUIDE_LANSQUENT_QUALITYUP = 4;
        public const int MATERIALGUIDE_LANSQUENT_BATTLE = 5;
        public const int MATERIALGUIDE_CARRIER_LEVELUP = 6;
        public const int MATERIALGUIDE_GOTO_LEVEL = 1;
        public const int MATERIALGUIDE_GOTO_CHLG = 2;
        public const int MATERIALGUIDE_GOTO_PVP = 3;
        public const int MATERIALGUIDE_GOTO_LOTTERY = 4;
        public const int MATERIALGUIDE_GOTO_SHOP_WEAPON = 5;
        public const int MATERIALGUIDE_GOTO_SHOP_LANSQUENT = 6;
        public const int MATERIALGUIDE_GOTO_SHOP_CONSUM = 7;
        public const int MATERIALGUIDE_GOTO_SHOP_PROPBAG = 8;
        /// <summary>
        /// Fixed caps for list and array sizes. Several share values, such as 5, 10 and 3, but each
        /// is independent.
        /// </summary>
        public const int MAX_ALARM_SPEED_AWARD_TYPE = 5;
        public const int MAX_ALARM_TIMES_AWARD_TYPE = 5;
        public const int MAX_CHLG_SPEC_DROP_NUM = 10;
        public const int MAX_GLOBAL_CFG_STRING_LEN = 256;
        public const int MAX_GOBLINS_DROP_COUNT = 4;
        public const int MAX_GOBLINS_RAND_COUNT = 3;
        public const int MAX_GUILD_RANK = 6;
        /// <summary>
        /// These limits differ from the similarly named RES_MAX_MAIL_TITLE__LEN (128) and
        /// RES_MAX_MAIL_CONTENT_LEN (1024). A mail title cap is 64 under this name but 128 under
        /// the RES_ name.
        /// </summary>
        public const int MAX_MAIL_CONTENT_LEN = 128;
        public const int MAX_MAIL_TITLE_LEN = 64;
        public const int MAX_MULT_PVE_SPEC_DROP_NUM = 10;
        public const int MAX_OPENID_LEN = 64;
        public const int MAX_RAND_PAWN_COUNT = 10;
        public const int MAX_RAND_TASKAWARD_TYPE = 3;
        public const int MAX_SAVE_PLAYER_AWARD_TYPE = 3;
        /// <summary>
        /// 0x100 is 256, the same as MAX_GLOBAL_CFG_STRING_LEN and MAX_TITLE_ICON_SIZE.
        /// </summary>
        public const int MAX_SAVE_PLAYER_DAILY_AWARD_DESC_LEN = 0x100;
        public const int MAX_SAVE_PLAYER_DAILY_AWARD_TYPE = 3;
        public const int MAX_SWITCH_DESC_LEN = 64;
        public const int MAX_TITLE_ICON_SIZE = 256;
        public const int MAX_TITLE_ICONFACE_SIZE = 8;
        public const int MAX_TITLE_NAME_SIZE = 1024;
        public const int MAX_TITLE_REQUIREMENT_SIZE = 1024;
        /// <summary>
        /// PVP modes run from 0 to 2, so a zero-initialized field reads as MODE_PVP_COMM.
        /// </summary>
        public const int MODE_PVP_COMM = 0;
        public const int MODE_PVP_BLAST = 1;
        public const int MODE_PVP_RESPOINT = 2;
        public const int NAME_MAX_DESC_LEN = 64;
        /// <summary>
        /// Count of 70. This constant has no link to the CHLG_ list sizes above.
        /// </summary>
        public const int NEW_CFG_CHLG_LEVELS_COUNT = 70;
        /// <summary>
        /// 1001 is also the value of PARRALLEL_WEAPON_ATTR_DAMAGE, so the two cannot be told apart
        /// by number alone.
        /// </summary>
        public const int NEWYEARACTIVITY_GIFT_ID = 1001;
        /// <summary>
        /// One_Kill is 3, the same as Boss and ChlgAward. Even_Kill is 4.
        /// </summary>
        public const int One_Kill = 3;
        /// <summary>
        /// Despite the Flag name, these run from 1 to 15 in sequence and are not single bits.
        /// Combining two with OR would produce another member's value: for example, Male | Female
        /// is 1 | 2 = 3, which is Normal.
        /// </summary>
        public const int ParallelFlag_Male = 1;
        public const int ParallelFlag_Female = 2;
        public const int ParallelFlag_Normal = 3;
        public const int ParallelFlag_Elite = 4;
        public const int ParallelFlag_Leader = 5;
        public const int ParallelFlag_Boss = 6;
        public const int ParallelFlag_Terrorist = 7;
        public const int ParallelFlag_Zombie = 8;
        public const int ParallelFlag_JungleBiology = 9;
        public const int ParallelFlag_Worm = 10;
        public const int ParallelFlag_ET = 11;
        public const int ParallelFlag_Machine = 12;
        public const int ParallelFlag_Vehicle = 13;
        public const int ParallelFlag_Building = 14;
        public const int ParallelFlag_IslandBiology = 15;
        /// <summary>
        /// Unlike ParallelFlag_, these are distinct single bits (1, 2, 4, 8, 16), listed out of
        /// value order, and can be combined. For example, LEVEL_FLAG | TEAMPVE is 1 | 4 = 5, and
        /// FREEMOVEPVP_FLAG is 0x10, which is 16.
        /// </summary>
        public const int PARRALLELATTR_CHLG_FLAG = 2;
        public const int PARRALLELATTR_FIXMOVEPVP_FLAG = 8;
        public const int PARRALLELATTR_FREEMOVEPVP_FLAG = 0x10;
        public const int PARRALLELATTR_LEVEL_FLAG = 1;
        public const int PARRALLELATTR_TEAMPVE = 4;
        /// <summary>
        /// Attribute codes run from 1000 to 1029 with no gaps, including PARRALLEL_VALUE (1027)
        /// and, in hex, PARRALLEL_WEAPON_FASTRELOAD (1029). This range does not overlap any
        /// GLOBALCFG_ id.
        /// </summary>
        public const int PARRALLEL_BUFF_ADD = 1000;
        public const int PARRALLEL_WEAPON_ATTR_DAMAGE = 1001;
        public const int PARRALLEL_WEAPON_ATTR_CRIT = 1002;
        public const int PARRALLEL_WEAPON_ATTR_FIRERATE = 1003;
        public const int PARRALLEL_WEAPON_ATTR_CLIP = 1004;
        public const int PARRALLEL_WEAPON_HEADSHOTHURT = 1005;
        public const int PARRALLEL_WEAPON_WEAKNESSHURT = 1006;
        public const int PARRALLEL_WEAPON_RANGEHURT = 1007;
        public const int PARRALLEL_TIME_COOLDOWN = 1008;
        public const int PARRALLEL_PAWN_HEALTH = 1009;
        public const int PARRALLEL_PAWN_SPEED = 1010;
        public const int PARRALLEL_PAWN_EXTRALHURT = 1011;
        public const int PARRALLEL_PAWN_EXTRALCRIT = 1012;
        public const int PARRALLEL_PAWN_AWARDGOLD_HEADHIT = 1013;
        public const int PARRALLEL_PAWN_AWARDGOLD_MULTIHIT = 1014;
        public const int PARRALLEL_PAWN_AWARDGOLD_HIT = 1015;
        public const int PARRALLEL_PAWN_AWARDSCORE_HEADHIT = 1016;
        public const int PARRALLEL_PAWN_AWARDSCORE_MULTIHIT = 1017;
        public const int PARRALLEL_PAWN_AWARDSCORE_HIT = 1018;
        public const int PARRALLEL_PAWN_HITPERCENT = 1019;
        public const int PARRALLEL_PAWN_SUNDER = 1020;
        public const int PARRALLEL_PAWN_PIERCING = 1021;
        public const int PARRALLEL_PAWN_ARMOR = 1022;
        public const int PARRALLEL_PAWN_ATTACKSPEED = 1023;
        public const int PARRALLEL_PAWN_TAUNT = 1024;
        public const int PARRALLEL_PAWN_EXPERTISE = 1025;
        public const int PARRALLEL_PAWN_MAXHEALTH = 1026;
        /// <summary>
        /// PARRALLEL_VALUE sits inside the pawn attribute run, between MAXHEALTH (1026) and SUICIDE
        /// (1028).
        /// </summary>
        public const int PARRALLEL_VALUE = 1027;
        public const int PARRALLEL_PAWN_SUICIDE = 1028;
        /// <summary>
        /// 0x405 is 1024 + 5 = 1029, the value just after PARRALLEL_PAWN_SUICIDE (1028).
        /// </summary>
        public const int PARRALLEL_WEAPON_FASTRELOAD = 0x405;
        /// <summary>
        /// Login platforms run from 0 to 2, so a zero-initialized field reads as PlatLoginQQ.
        /// </summary>
        public const int PlatLoginQQ = 0;
        public const int PlatLoginWX = 1;
        public const int PlatLoginGuest = 2;
        /// <summary>
        /// Gem is 1 and gold is 2, the same values as SHOP_TYPE_GEM and SHOP_TYPE_GOLD, though the
        /// two groups are defined separately.
        /// </summary>
        public const int PRICE_TYPE_GEM = 1;
        public const int PRICE_TYPE_GOLD = 2;
        /// <summary>
        /// PVP is 1, the same as RANK_LIST, JingYing and XianXing.
        /// </summary>
        public const int PVP = 1;
        /// <summary>
        /// Ladder tiers 1 to 6 rise in the listed order, so a plain numeric comparison orders them.
        /// Bronze to diamond use the same numbers as GUILD_RANK_TYPE_ 1 to 5.
        /// </summary>
        public const int PVP_LADDER_BRONZE = 1;
        public const int PVP_LADDER_SILVER = 2;
        public const int PVP_LADDER_GOLD = 3;
        public const int PVP_LADDER_PLATINUM = 4;
        public const int PVP_LADDER_DIAMOND = 5;
        public const int PVP_LADDER_GOLD_DIAMOND = 6;
        /// <summary>
        /// LOSE (2) is listed before WIN (1). Neither is 0, so a zero-initialized result field is
        /// neither win nor lose.
        /// </summary>
        public const int PVP_LOSE = 2;
        public const int PVP_WIN = 1;
        public const int QBZ97_WEAPON_RESID = 101023;
        /// <summary>
        /// Subtypes are bracketed by MIN (0) and MAX (100), but only 1 to 35 are named. They fall
        /// in blocks matching the RAND_TASKTYPE_ order: PVE 1–10, CHL 11–18, PVP 19–31 and MPVE
        /// 32–35. Note that the PVP block pairs with the type named PK.
        /// </summary>
        public const int RAND_TASKSUBTYPE_MIN = 0;
        public const int RAND_TASKSUBTYPE_PVE_KILLALL = 1;
        public const int RAND_TASKSUBTYPE_PVE_KILLGOAL = 2;
        public const int RAND_TASKSUBTYPE_PVE_TIMELIMIT = 3;
        public const int RAND_TASKSUBTYPE_PVE_HEADSHOOT = 4;
        public const int RAND_TASKSUBTYPE_PVE_MULTIKILL = 5;
        public const int RAND_TASKSUBTYPE_PVE_VEHICLE_EXPLOSION = 6;
        public const int RAND_TASKSUBTYPE_PVE_JUSTUSE_WEAPON = 7;
        public const int RAND_TASKSUBTYPE_PVE_BLOOD_RATIOLIMIT = 8;
        public const int RAND_TASKSUBTYPE_PVE_USE_ITEMS = 9;
        public const int RAND_TASKSUBTYPE_PVE_WITHOUT_LANS = 10;
        public const int RAND_TASKSUBTYPE_CHL_LEVELPASS = 11;
        public const int RAND_TASKSUBTYPE_CHL_TIMELIMIT = 12;
        public const int RAND_TASKSUBTYPE_CHL_KILLGOAL = 13;
        public const int RAND_TASKSUBTYPE_CHL_USEITEMS = 14;
        public const int RAND_TASKSUBTYPE_CHL_MULTIKILL = 15;
        public const int RAND_TASKSUBTYPE_CHL_HEADSHOOT = 16;
        public const int RAND_TASKSUBTYPE_CHL_WITHOUT_LANS = 17;
        public const int RAND_TASKSUBTYPE_CHL_SCORE = 18;
        public const int RAND_TASKSUBTYPE_PVP_WINCOUNT = 19;
        public const int RAND_TASKSUBTYPE_PVP_ONE_HEADSHOOT = 20;
        public const int RAND_TASKSUBTYPE_PVP_ONE_USEITEMS = 21;
        public const int RAND_TASKSUBTYPE_PVP_ONE_KILLTIMES = 22;
        public const int RAND_TASKSUBTYPE_PVP_HEADSHOOT = 23;
        public const int RAND_TASKSUBTYPE_PVP_USEITEMS = 24;
        public const int RAND_TASKSUBTYPE_PVP_KILLTIMES = 25;
        public const int RAND_TASKSUBTYPE_PVP_PLAYTIMES = 26;
        public const int RAND_TASKSUBTYPE_PVP_ONE_KDRATIO = 27;
        public const int RAND_TASKSUBTYPE_PVP_TIMELIMIT = 28;
        public const int RAND_TASKSUBTYPE_PVP_WIN_USEWEAPON = 29;
        public const int RAND_TASKSUBTYPE_PVP_KILLTIMES_USEWEAPON = 30;
        public const int RAND_TASKSUBTYPE_PVP_HEADSHOOT_USEWEAPON = 31;
        public const int RAND_TASKSUBTYPE_MPVE_KILLGOAL = 32;
        public const int RAND_TASKSUBTYPE_MPVE_FINISHMAP = 33;
        public const int RAND_TASKSUBTYPE_MPVE_DEMAGE = 34;
        public const int RAND_TASKSUBTYPE_MPVE_SCORE = 35;
        public const int RAND_TASKSUBTYPE_MAX = 100;
        /// <summary>
        /// BEGIN (0) and END (5) bracket the four task types 1 to 4: PVE, CHL, PK and MPVE.
        /// </summary>
        public const int RAND_TASKTYPE_BEGIN = 0;
        public const int RAND_TASKTYPE_PVE = 1;
        public const int RAND_TASKTYPE_CHL = 2;
        public const int RAND_TASKTYPE_PK = 3;
        public const int RAND_TASKTYPE_MPVE = 4;
        public const int RAND_TASKTYPE_END = 5;
        /// <summary>
        /// RANK_LIST is 1 and SEND_HEART is 2.
        /// </summary>
        public const int RANK_LIST = 1;
        /// <summary>
        /// Recharge kinds 1 to 4, with no member at 0.
        /// </summary>
        public const int RECHARGE_WEEK = 1;
        public const int RECHARGE_MONTH = 2;
        public const int RECHARGE_DIAMOND = 3;
        public const int RECHARGE_PLATVIPPAY = 4;
        /// <summary>
        /// Fixed sizes for resource records. Double underscores such as RES_MAX_CRIT__LEN are the
        /// names as they stand, so a search must match them exactly.
        /// </summary>
        public const int RES_AI_MAX_PATH_LEN = 256;
        public const int RES_AWARD_ITEM_COUNT = 5;
        public const int RES_CHLGTOP_AWARD_ITEM_NUM = 5;
        /// <summary>
        /// RES_FIXSKIP_ID (1), RES_DYNCSKIP_ID (2), RES_NEW_CHLG_FIXSKIP_ID (3) and
        /// RES_NEW_CHLG_DYNCSKIP_ID (4) form one run of 1 to 4, split apart by the alphabetical
        /// listing.
        /// </summary>
        public const int RES_DYNCSKIP_ID = 2;
        public const int RES_FIXSKIP_ID = 1;
        public const int RES_MAX_ANNOUNCE_LEN = 1024;
        public const int RES_MAX_CONTENT_LEN = 512;
        public const int RES_MAX_CRIT__LEN = 3;
        public const int RES_MAX_DESC_LEN = 200;
        public const int RES_MAX_GUILD_LOG_LEN = 64;
        public const int RES_MAX_ICONNAME_LEN = 512;
        public const int RES_MAX_ITEMS__LEN = 5;
        public const int RES_MAX_LEVELSCORE__LEN = 6;
        public const int RES_MAX_MAIL_CONTENT_LEN = 1024;
        public const int RES_MAX_MAIL_TITLE__LEN = 128;
        public const int RES_MAX_NAME_LEN = 64;
        /// <summary>
        /// 0x80 is 128, equal to RES_MAX_PREFAB_PATH_LEN, while RES_AI_MAX_PATH_LEN is 256 and
        /// RES_Item_MAX_PATH_LEN is 80.
        /// </summary>
        public const int RES_MAX_PATH_LEN = 0x80;
        public const int RES_MAX_PREFAB_PATH_LEN = 128;
        public const int RES_MAX_URL_LEN = 256;
        /// <summary>
        /// 0x20 is 32, half of RES_MAX_NAME_LEN (64).
        /// </summary>
        public const int RES_Item_MAX_NAME_LEN = 0x20;
        public const int RES_Item_MAX_PATH_LEN = 80;
        public const int RES_MULTPVETOP_AWARD_ITEM_NUM = 5;
        public const int RES_NEW_CHLG_DYNCSKIP_ID = 4;
        public const int RES_NEW_CHLG_FIXSKIP_ID = 3;
        public const int RES_NPC_FRIEND_LANSQUENE_COUNT = 3;
        /// <summary>
        /// Shop gift kinds run from 1 to 23 with no gaps. The four weapon colours are 10 to 13 and
        /// the four goods colours are 14 to 17, in the same green, blue, purple, orange order.
        /// </summary>
        public const int RES_SHOP_GIFT_NEW_PLAYER = 1;
        public const int RES_SHOP_GIFT_VIP = 2;
        public const int RES_SHOP_GIFT_OPERATION = 3;
        public const int RES_SHOP_GIFT_RECRUIT = 4;
        public const int RES_SHOP_GIFT_EXP = 5;
        public const int RES_SHOP_GIFT_SHOTGUN = 6;
        public const int RES_SHOP_GIFT_MACHINE_CARBINE = 7;
        public const int RES_SHOP_GIFT_MACHINE_GUN = 8;
        public const int RES_SHOP_GIFT_SNIPER = 9;
        public const int RES_SHOP_GIFT_GREENWEAOPN = 10;
        public const int RES_SHOP_GIFT_BLUEWEAOPN = 11;
        public const int RES_SHOP_GIFT_PURPLEWEAOPN = 12;
        public const int RES_SHOP_GIFT_ORANGEWEAOPN = 13;
        public const int RES_SHOP_GIFT_GREENGOODS = 14;
        public const int RES_SHOP_GIFT_BLUEGOODS = 15;
        public const int RES_SHOP_GIFT_PURPLEGOODS = 16;
        public const int RES_SHOP_GIFT_ORANGEGOODS = 17;
        public const int RES_SHOP_GIFT_GOLD = 18;
        public const int RES_SHOP_GIFT_GEM = 19;
        public const int RES_SHOP_GIFT_NEWER_PLATVIP = 20;
        public const int RES_SHOP_GIFT_PLATVIP = 21;
        public const int RES_SHOP_GIFT_NEWER_SUPER_PLATVIP = 22;
        public const int RES_SHOP_GIFT_SUPER_PLATVIP = 23;
        /// <summary>
        /// A single item id of 3202. It is only meaningful in equality tests against a whole id.
        /// </summary>
        public const int RES_SKIP_ITEM_ID = 3202;
        /// <summary>
        /// Resource types run from 0 to 14 with 10 missing. ATTR is 0, so a zero-initialized type
        /// field reads as ATTR.
        /// </summary>
        public const int RESID_TYPE_ATTR = 0;
        public const int RESID_TYPE_WEAPON = 1;
        public const int RESID_TYPE_LANSQUENET = 2;
        public const int RESID_TYPE_CONSUME = 3;
        public const int RESID_TYPE_FRAGILE = 4;
        public const int RESID_TYPE_MATERIAL = 5;
        public const int RESID_TYPE_VEHICLE = 6;
        public const int RESID_TYPE_VEHICLE_WEAPON = 7;
        public const int RESID_TYPE_EQUIPMENT = 8;
        public const int RESID_TYPE_LOOT = 9;
        public const int RESID_TYPE_GIFT = 11;
        public const int RESID_TYPE_SKIPCHLG = 12;
        public const int RESID_TYPE_ARMER = 13;
        public const int RESID_TYPE_WEAPON_SKIN = 14;
        /// <summary>
        /// Subtype numbers restart at 1 for each resource type, so a subtype value only means
        /// something together with its RESID_TYPE_. For example, subtype 1 is TOUKUI under ARMER,
        /// but CHONGFENG under WEAPON.
        /// </summary>
        public const int RESID_SUBTYPE_ARMER_TOUKUI = 1;
        public const int RESID_SUBTYPE_ARMER_ZHUANGJIA = 2;
        public const int RESID_SUBTYPE_ARMER_HUTUI = 3;
        public const int RESID_SUBTYPE_ARMER_SHOUTAO = 4;
        public const int RESID_SUBTYPE_ARMER_ZHANXUE = 5;
        /// <summary>
        /// Consume subtypes run from 1 to 19, with 11, 12 and 15 missing.
        /// </summary>
        public const int RESID_SUBTYPE_CONSUME_YILIAOBAO = 1;
        public const int RESID_SUBTYPE_CONSUME_HUOJIANTONG = 2;
        public const int RESID_SUBTYPE_CONSUME_SHOULEI = 3;
        public const int RESID_SUBTYPE_CONSUME_JIHUO = 4;
        public const int RESID_SUBTYPE_CONSUME_WEAPON = 5;
        public const int RESID_SUBTYPE_CONSUME_LANSQUENET = 6;
        public const int RESID_SUBTYPE_CONSUME_VEHICLE = 7;
        public const int RESID_SUBTYPE_CONSUME_NUCLEAR = 8;
        public const int RESID_SUBTYPE_CONSUME_VHEALING = 9;
        public const int RESID_SUBTYPE_CONSUME_CRAZY = 10;
        public const int RESID_SUBTYPE_CONSUME_UAV = 13;
        public const int RESID_SUBTYPE_CONSUME_FIREBOMB = 14;
        public const int RESID_SUBTYPE_CONSUME_CHEST = 16;
        public const int RESID_SUBTYPE_CONSUME_KEY = 17;
        public const int RESID_SUBTYPE_CONSUME_LIQUID = 18;
        public const int RESID_SUBTYPE_CONSUME_SKIPCHLG = 19;
        public const int RESID_SUBTYPE_EQUIPMENT_TOUKUI = 1;
        public const int RESID_SUBTYPE_EQUIPMENT_FANDANYI = 2;
        public const int RESID_SUBTYPE_EQUIPMENT_ZUOZHANFU = 3;
        public const int RESID_SUBTYPE_EQUIPMENT_SHOUTAO = 4;
        public const int RESID_SUBTYPE_EQUIPMENT_JUNXUE = 5;
        /// <summary>
        /// FRAGILE subtypes 5 to 8 (_EX) mirror 1 to 4 in the same order, so each _EX value is its
        /// base plus 4: for example, JUJI 2 becomes JUJI_EX 6.
        /// </summary>
        public const int RESID_SUBTYPE_FRAGILE_CHONGFENG = 1;
        public const int RESID_SUBTYPE_FRAGILE_JUJI = 2;
        public const int RESID_SUBTYPE_FRAGILE_SANDAN = 3;
        public const int RESID_SUBTYPE_FRAGILE_QINGJI = 4;
        public const int RESID_SUBTYPE_FRAGILE_CHONGFENG_EX = 5;
        public const int RESID_SUBTYPE_FRAGILE_JUJI_EX = 6;
        public const int RESID_SUBTYPE_FRAGILE_SANDAN_EX = 7;
        public const int RESID_SUBTYPE_FRAGILE_QINGJI_EX = 8;
        /// <summary>
        /// MAINROLE (5) continues the lansquenet subtype numbering after the four lansquenet kinds
        /// 1 to 4.
        /// </summary>
        public const int RESID_SUBTYPE_LANSQUENET_CHONGFENG = 1;
        public const int RESID_SUBTYPE_LANSQUENET_JUJI = 2;
        public const int RESID_SUBTYPE_LANSQUENET_SANDAN = 3;
        public const int RESID_SUBTYPE_LANSQUENET_QINGJI = 4;
        public const int RESID_SUBTYPE_MAINROLE = 5;
        public const int RESID_SUBTYPE_MATERIAL_TOUKUI = 1;
        public const int RESID_SUBTYPE_MATERIAL_FANGDANYI = 2;
        public const int RESID_SUBTYPE_MATERIAL_ZUOZHAN = 3;
        public const int RESID_SUBTYPE_MATERIAL_SHOUTAO = 4;
        public const int RESID_SUBTYPE_MATERIAL_JUNXUE = 5;
        /// <summary>
        /// Material subtypes 6 to 29 form four blocks of six with the same suffix order in each
        /// block. Each block starts six after the previous one: CHONGFENG at 6, JUJI at 12, SANDAN
        /// at 18 and JIQIANG at 24.
        /// </summary>
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_QIANGTUO = 6;
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_QIANGSHEN = 7;
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_MIAOZHUNJING = 8;
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_XIAOSHENQI = 9;
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_DANJIA = 10;
        public const int RESID_SUBTYPE_MATERIAL_CHONGFENG_ZIDAN = 11;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_QIANGTUO = 12;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_QIANGSHEN = 13;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_MIAOZHUNJING = 14;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_XIAOSHENQI = 15;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_DANJIA = 16;
        public const int RESID_SUBTYPE_MATERIAL_JUJI_ZIDAN = 17;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_QIANGTUO = 18;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_QIANGSHEN = 19;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_MIAOZHUNJING = 20;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_XIAOSHENQI = 21;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_DANJIA = 22;
        public const int RESID_SUBTYPE_MATERIAL_SANDAN_ZIDAN = 23;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_QIANGTUO = 24;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_QIANGSHEN = 25;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_MIAOZHUNJING = 26;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_XIAOSHENQI = 27;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_DANJIA = 28;
        public const int RESID_SUBTYPE_MATERIAL_JIQIANG_ZIDAN = 29;
        /// <summary>
        /// The vehicle type and vehicle weapon type each have their own numbering from 1, so YUEYE
        /// and HUOPAO are both 1.
        /// </summary>
        public const int RESID_SUBTYPE_VEHICLE_YUEYE = 1;
        public const int RESID_SUBTYPE_VEHICLE_WEAPON_HUOPAO = 1;
        public const int RESID_SUBTYPE_VEHICLE_WEAPON_HUOJIANPAO = 2;
        public const int RESID_SUBTYPE_VEHICLE_WEAPON_JIGUANGPAO = 3;
        /// <summary>
        /// Weapon subtypes 5 to 8 (ENM_) mirror 1 to 4 in the same order, so each ENM_ value is its
        /// base plus 4: for example, SANDAN 3 becomes ENM_SANDAN 7.
        /// </summary>
        public const int RESID_SUBTYPE_WEAPON_CHONGFENG = 1;
        public const int RESID_SUBTYPE_WEAPON_JUJI = 2;
        public const int RESID_SUBTYPE_WEAPON_SANDAN = 3;
        public const int RESID_SUBTYPE_WEAPON_QINGJI = 4;
        public const int RESID_SUBTYPE_WEAPON_ENM_CHONGFENG = 5;
        public const int RESID_SUBTYPE_WEAPON_ENM_JUJI = 6;
        public const int RESID_SUBTYPE_WEAPON_ENM_SANDAN = 7;
        public const int RESID_SUBTYPE_WEAPON_ENM_QINGJI = 8;
        /// <summary>
        /// Risk-control categories 1 to 6, with no member at 0.
        /// </summary>
        public const int RISK_CONTROL_FIREARMS = 1;
        public const int RISK_CONTROL_LEVEL = 2;
        public const int RISK_CONTROL_TASK = 3;
        public const int RISK_CONTROL_MALL = 4;
        public const int RISK_CONTROL_MERCENARY = 5;
        public const int RISK_CONTROL_ACTIVEWEB = 6;
        /// <summary>
        /// 4048 equals STRATEGY_CONTENT_LENGTH, which is written as 0xfd0; the menu name limit is
        /// 256.
        /// </summary>
        public const int RULE_CONTENT_LENGTH = 4048;
        public const int RULE_MENU_NAME_LENGTH = 256;
        /// <summary>
        /// Section types 1 to 5, with no member at 0.
        /// </summary>
        public const int SECTION_TYPE_TUTORIAL = 1;
        public const int SECTION_TYPE_LEVEL = 2;
        public const int SECTION_TYPE_CHLG = 3;
        public const int SECTION_TYPE_FESTIVAL = 4;
        public const int SECTION_TYPE_TEAMPVE = 5;
        public const int SEND_HEART = 2;
        /// <summary>
        /// Shop types run from 1 to 15 with no gaps. Gem and gold match PRICE_TYPE_GEM and
        /// PRICE_TYPE_GOLD by value.
        /// </summary>
        public const int SHOP_TYPE_GEM = 1;
        public const int SHOP_TYPE_GOLD = 2;
        public const int SHOP_TYPE_VIGOR = 3;
        public const int SHOP_TYPE_ATTRPOINT = 4;
        public const int SHOP_TYPE_WEAPON = 5;
        public const int SHOP_TYPE_LANSQUENET = 6;
        public const int SHOP_TYPE_CONSUM = 7;
        public const int SHOP_TYPE_WAR_BLESSING = 8;
        public const int SHOP_TYPE_GIFT_PACKAGE = 9;
        public const int SHOP_TYPE_FRAGMENT = 10;
        public const int SHOP_TYPE_MATERIAL = 11;
        public const int SHOP_TYPE_AVATAR = 12;
        public const int SHOP_TYPE_SKIP_CHLG = 13;
        public const int SHOP_TYPE_ARMER_DEFINE = 14;
        public const int SHOP_TYPE_WEAPON_SKIN_DEFINE = 15;
        /// <summary>
        /// Skill targets run from 0 to 2, so a zero-initialized field reads as UNIT. Skill types
        /// below start at 1 and run to 8.
        /// </summary>
        public const int SKILL_TARGET_TYPE_UNIT = 0;
        public const int SKILL_TARGET_TYPE_POSITION = 1;
        public const int SKILL_TARGET_TYPE_BUNKER = 2;
        public const int SKILL_TYPE_GRENADE = 1;
        public const int SKILL_TYPE_CURE = 2;
        public const int SKILL_TYPE_ROCKET = 3;
        public const int SKILL_TYPE_ENGINEER = 4;
        public const int SKILL_TYPE_GRENADE_POISON = 5;
        public const int SKILL_TYPE_LIGHT_BALL = 6;
        public const int SKILL_TYPE_POISON_WATER = 7;
        public const int SKILL_TYPE_DOUBLE_ROCKET = 8;
        public const int STAGE_INFO_COUNT = 7;
        /// <summary>
        /// Speaker types 1 to 3, with no member at 0.
        /// </summary>
        public const int STORY_SPEAK_TYPE_COMMANDER = 1;
        public const int STORY_SPEAK_TYPE_XIAOSHIMEI = 2;
        public const int STORY_SPEAK_TYPE_ZHILANG = 3;
        /// <summary>
        /// 0xfd0 is 15·256 + 13·16 = 4048, the same as RULE_CONTENT_LENGTH.
        /// </summary>
        public const int STRATEGY_CONTENT_LENGTH = 0xfd0;
        /// <summary>
        /// Difficulty modes 1 to 4 rise with difficulty, so a plain numeric comparison orders them.
        /// </summary>
        public const int SUBLEVEL_HARDMODE_NORMAL = 1;
        public const int SUBLEVEL_HARDMODE_HARD = 2;
        public const int SUBLEVEL_HARDMODE_NIGHTMARE = 3;
        public const int SUBLEVEL_HARDMODE_HELL = 4;
        public const int T2_WEAPON_RESID = 104017;
        /// <summary>
        /// AS_WIN (1) is listed after AS_FAIL (2). TASK_PROGRESS_ONCE is 0, so a zero-initialized
        /// progress field reads as ONCE.
        /// </summary>
        public const int TASK_COND_TYPE_AS_FAIL = 2;
        public const int TASK_COND_TYPE_AS_WIN = 1;
        public const int TASK_MODE_DAILY = 1;
        public const int TASK_MODE_MAIN = 2;
        public const int TASK_PROGRESS_CUMULATIVE = 1;
        public const int TASK_PROGRESS_ONCE = 0;
        /// <summary>
        /// Task types 1 to 29 each appear exactly once, listed alphabetically and partly in hex.
        /// For example, 0x10 is 16 (FIGHT_ALONE) and 0x1d is 29 (GOLD_LIMIT), while 20
        /// (PLAYER_DEAD) is written in decimal.
        /// </summary>
        public const int TASK_TYPE_BARREL_EXPLOSION = 0x11;
        public const int TASK_TYPE_BLOOD_LIMIT = 3;
        public const int TASK_TYPE_BLOOD_RATIO_LIMIT = 0x17;
        public const int TASK_TYPE_BOMB_EXPLOSION = 0x13;
        public const int TASK_TYPE_BOSS_ESCAPE = 0x16;
        public const int TASK_TYPE_ESCAPE_UNIT = 0x1a;
        public const int TASK_TYPE_ESCAPE_UNIT_BOSS = 0x1b;
        public const int TASK_TYPE_FIGHT_ALONE = 0x10;
        public const int TASK_TYPE_GAME_TIME_REACHED = 0x15;
        public const int TASK_TYPE_GOLD_LIMIT = 0x1d;
        public const int TASK_TYPE_HEAD_SHOOT = 5;
        public const int TASK_TYPE_HIRE_FRIEND = 15;
        public const int TASK_TYPE_JUST_USE_WEAPON = 0x18;
        public const int TASK_TYPE_KILL_ALL = 1;
        public const int TASK_TYPE_KILL_TARGET = 13;
        public const int TASK_TYPE_MULTI_KILL = 4;
        public const int TASK_TYPE_PLAYER_DEAD = 20;
        public const int TASK_TYPE_REACHTIME_BYEVENT = 0x1c;
        public const int TASK_TYPE_SAVE_HOSTAGE = 14;
        public const int TASK_TYPE_TIME_LIMIT = 2;
        public const int TASK_TYPE_TIME_LIMIT_WARNNING = 0x19;
        public const int TASK_TYPE_USE_BOMB = 12;
        public const int TASK_TYPE_USE_FOCUSE_ATK = 11;
        public const int TASK_TYPE_USE_GRENADE = 7;
        public const int TASK_TYPE_USE_HEAL = 8;
        public const int TASK_TYPE_USE_PLANE = 10;
        public const int TASK_TYPE_USE_ROCKET = 9;
        public const int TASK_TYPE_USE_WEAPON = 6;
        public const int TASK_TYPE_VEHICLE_EXPLOSION = 0x12;
        /// <summary>
        /// MIN (0) and MAX (7) bracket the title types 1 to 6.
        /// </summary>
        public const int TITLE_TYPE_MIN = 0;
        public const int TITLE_TYPE_CHLG_RANK = 1;
        public const int TITLE_TYPE_PVP_RANK = 2;
        public const int TITLE_TYPE_FREEMOVE_RANK = 3;
        public const int TITLE_TYPE_GUN_GOD_RANK = 4;
        public const int TITLE_TYPE_LAST_MONTH_CHARGE = 5;
        public const int TITLE_TYPE_LM_LEGEND_RANK = 6;
        public const int TITLE_TYPE_MAX = 7;
        /// <summary>
        /// TouMu is 2, between JingYing (1) and Boss (3).
        /// </summary>
        public const int TouMu = 2;
        /// <summary>
        /// Trigger conditions 1 to 9, with no member at 0.
        /// </summary>
        public const int TRIGGER_COND_UNITCREATE = 1;
        public const int TRIGGER_COND_SHOT = 2;
        public const int TRIGGER_COND_HIT = 3;
        public const int TRIGGER_COND_WEAKNESSHIT = 4;
        public const int TRIGGER_COND_HEADHIT = 5;
        public const int TRIGGER_COND_UNITLIFE_CHANGE = 6;
        public const int TRIGGER_COND_UNITHURT = 7;
        public const int TRIGGER_COND_HALO = 8;
        public const int TRIGGER_COND_MANUAL = 9;
        /// <summary>
        /// Unit types run from 1 to 14 with no gaps. The vehicle kinds occupy 11 to 14.
        /// </summary>
        public const int UNIT_TYPE_INFANTRY = 1;
        public const int UNIT_TYPE_GRENADE = 2;
        public const int UNIT_TYPE_ASSULT = 3;
        public const int UNIT_TYPE_CURE = 4;
        public const int UNIT_TYPE_SNIPER = 5;
        public const int UNIT_TYPE_RPG_SNIPER = 6;
        public const int UNIT_TYPE_SHOTGUN = 7;
        public const int UNIT_TYPE_GRENADE_SHOTGUN = 8;
        public const int UNIT_TYPE_EXPLOSION_DOG = 9;
        public const int UNIT_TYPE_ENGINNER = 10;
        public const int UNIT_TYPE_HELICOPTER = 11;
        public const int UNIT_TYPE_TRUCK = 12;
        public const int UNIT_TYPE_TANK = 13;
        public const int UNIT_TYPE_ARMORED_CAR = 14;
        /// <summary>
        /// These are the four single bits 1, 2, 4 and 8, so they combine with OR. For example,
        /// ForbidNurse | ForbidCount is 5, and all four set is 15.
        /// </summary>
        public const int UnitFlagBit_ForbidNurse = 1;
        public const int UnitFlagBit_ForbidShield = 2;
        public const int UnitFlagBit_ForbidCount = 4;
        public const int UnitFlagBit_ForbidCommander = 8;
        /// <summary>
        /// Description length of 1024, the same as several other text limits here but set on its
        /// own.
        /// </summary>
        public const int VIP_DESCRIBLETION_LEN = 1024;
        /// <summary>
        /// Weapon attributes run from 1 to 11 but are listed alphabetically. By value the order is
        /// DAMAGE 1, PENTRATE 2, CRIT 3, FIRERATE 4, CLIP 5, RELOADTIME 6, PRECISE 7, KICKBACK 8,
        /// PVEFIRERANGE 9, PVPFIRERANGE 10 and SUNDER 11.
        /// </summary>
        public const int WEAPON_ATTR_CLIP = 5;
        public const int WEAPON_ATTR_CRIT = 3;
        public const int WEAPON_ATTR_DAMAGE = 1;
        public const int WEAPON_ATTR_FIRERATE = 4;
        public const int WEAPON_ATTR_KICKBACK = 8;
        public const int WEAPON_ATTR_PENTRATE = 2;
        public const int WEAPON_ATTR_PRECISE = 7;
        public const int WEAPON_ATTR_PVEFIRERANGE = 9;
        public const int WEAPON_ATTR_PVPFIRERANGE = 10;
        public const int WEAPON_ATTR_RELOADTIME = 6;
        public const int WEAPON_ATTR_SUNDER = 11;
        /// <summary>
        /// NULL is 4, not 0. A zero-initialized equip-type field therefore does not equal
        /// WEAPON_EQUIPTYPE_NULL and matches no member.
        /// </summary>
        public const int WEAPON_EQUIPTYPE_MAJOR = 1;
        public const int WEAPON_EQUIPTYPE_VICE = 2;
        public const int WEAPON_EQUIPTYPE_MERCENARY = 3;
        public const int WEAPON_EQUIPTYPE_NULL = 4;
        public const int WEAPON_PROPERTY_NUM = 10;
        /// <summary>
        /// Quality levels 1 to 10 rise in the listed order, so a plain numeric comparison orders
        /// them.
        /// </summary>
        public const int WEAPON_QUALITY_COMMON = 1;
        public const int WEAPON_QUALITY_ELITE = 2;
        public const int WEAPON_QUALITY_HERO = 3;
        public const int WEAPON_QUALITY_HEROPLUS1 = 4;
        public const int WEAPON_QUALITY_HEROPLUS2 = 5;
        public const int WEAPON_QUALITY_EPICPLUS = 6;
        public const int WEAPON_QUALITY_EPICPLUS1 = 7;
        public const int WEAPON_QUALITY_EPICPLUS2 = 8;
        public const int WEAPON_QUALITY_EPICPLUS3 = 9;
        public const int WEAPON_QUALITY_KING = 10;
        public const int WEAPON_QUALITY_NUM = 5;
        /// <summary>
        /// Ratings are listed alphabetically but valued in ascending rank: C 1, B 2, BPLUS 3, A 4,
        /// APLUS 5, S 6, SS 7, SSS 8. So value &gt;= WEAPON_RATING_S selects S, SS and SSS.
        /// </summary>
        public const int WEAPON_RATING_A = 4;
        public const int WEAPON_RATING_APLUS = 5;
        public const int WEAPON_RATING_B = 2;
        public const int WEAPON_RATING_BPLUS = 3;
        public const int WEAPON_RATING_C = 1;
        public const int WEAPON_RATING_S = 6;
        public const int WEAPON_RATING_SS = 7;
        public const int WEAPON_RATING_SSS = 8;
        /// <summary>
        /// Subtypes are listed out of value order: COMMON is 1, TWOSHOTS is 2 and THREESHOTS is 3.
        /// </summary>
        public const int WEAPON_SUBTYPE_COMMON = 1;
        public const int WEAPON_SUBTYPE_THREESHOTS = 3;
        public const int WEAPON_SUBTYPE_TWOSHOTS = 2;
        /// <summary>
        /// Weapon types 1 to 5 are listed in descending value; LIFGHTMACHINE is the member's
        /// spelling as it stands.
        /// </summary>
        public const int WEAPON_TYPE_LIFGHTMACHINE = 5;
        public const int WEAPON_TYPE_MACHINE = 4;
        public const int WEAPON_TYPE_SHORTGUN = 3;
        public const int WEAPON_TYPE_SNIPER = 2;
        public const int WEAPON_TYPE_SUBMACHINE = 1;
        /// <summary>
        /// Widget slots run from 1 to 6 with no gaps, and NUM (6) equals both the slot count and
        /// the highest value.
        /// </summary>
        public const int WEAPON_WIDGET_AMMING = 3;
        public const int WEAPON_WIDGET_BODY = 2;
        public const int WEAPON_WIDGET_BULLET = 6;
        public const int WEAPON_WIDGET_BUTT = 1;
        public const int WEAPON_WIDGET_CLIP = 4;
        public const int WEAPON_WIDGET_NUM = 6;
        public const int WEAPON_WIDGET_SILENCER = 5;
        /// <summary>
        /// Wu is 0, so a zero-initialized field holding one of Wu, XianXing or GuDingBaiFenBi reads
        /// as Wu.
        /// </summary>
        public const int Wu = 0;
        /// <summary>
        /// XianXing is 1, between Wu (0) and GuDingBaiFenBi (2).
        /// </summary>
        public const int XianXing = 1;
        /// <summary>
        /// ZaBing is 0, so a zero-initialized field holding one of ZaBing, JingYing, TouMu or Boss
        /// reads as ZaBing.
        /// </summary>
        public const int ZaBing = 0;

        /// <summary>
        /// The public parameterless constructor does nothing. An instance carries no state, because
        /// every member is a const that is read through the class name, not through an instance.
        /// </summary>
        public tdrStructMacros()
        {
        }
    }
}
