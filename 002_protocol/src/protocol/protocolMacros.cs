/*
 * Collects the numeric constants the protocol layer shares as public const int members of one
 * partial class. They cover buffer and list limits, type and state codes, bit flags, message ids
 * and error codes. Nothing here runs; callers compare against or size buffers by these names
 * instead of writing literals. Many groups follow one of three patterns: a dense run closed by a
 * *_NUM, *_MAX or *_COUNT value one past the last member; powers of two meant to be ORed into one
 * flag field; or negative error codes numbered downward inside a block per subsystem. C# copies
 * const values into every assembly that reads them at build time, so a changed number takes effect
 * only in code rebuilt against it.
 */
namespace protocol
{
    public partial class protocolMacros
    {
        ///////////////////////////////////////////////////////////////
        // size
        public const int MAX_PLAYER_LEVEL                 = 200 ;  // 玩家级别（含军衔级别）
        /// <summary>
        /// The same 32 recurs in MAX_ROLE_NAME_LEN, NICKNAME_MAX_LEN and MAX_MSDK_NICKNAME_LEN,
        /// while MAX_NAME_LEN further down is a separate 128. Pick the constant that belongs to the
        /// field being sized. Only some of these limits happen to share a value, and changing one
        /// leaves the others where they are.
        /// </summary>
        public const int MAX_NAME_SIZE                    = 32  ;  // 名字缓冲大小
        public const int HIGH_NPC_ID                      = 10000;
        public const int LOW_NPC_ID                       = 10001;  // NPC ID范围

        
        /// <summary>
        /// 0x7080 is 28800 in decimal, which in seconds, as the name states, is eight hours. Both
        /// of these second counts are written in hex, so convert them before comparing with decimal
        /// figures.
        /// </summary>
        public const int TODAY_MAX_ONLINE_SECOND          = 0x7080;
        /// <summary>
        /// 0x258 is 600 in decimal, ten minutes when read as seconds. That is one fiftieth of the
        /// 0x7080 limit above: 28800 / 600 = 48.
        /// </summary>
        public const int BEKICK_OFFLINE_MIN_SECOND        = 0x258;
        /// <summary>
        /// The same 10 as CS_MAX_MATCH_PLAYER_COUNT and CS_MAX_PLAYER_PER_MATCH in the battle
        /// block, which is two sides of MAX_PVP_TEAM_SIZE (5) each. All three are separate
        /// literals, so a larger match size has to be changed in each of them.
        /// </summary>
        public const int MAX_PLAYER_MATCH                 = 10;


        /// <summary>
        /// This 1005 also appears as YSRESTYPE_FREEMOVE_SCORE_LIMIT and as RES_FIGHT_BLESS. The
        /// lists are unrelated, so a field is only ever compared against constants from its own
        /// group, never against a number that merely matches.
        /// </summary>
        public const int OPENID_PREFIX                    = 1005;               //// transaction id 前缀类型
        
        /// <summary>
        /// FRIENDS_MAX_NUM in the client protocol block and EMPLOY_MAX_NUM also hold 200, but they
        /// are literals, not references to this constant. Raising this one leaves them at 200.
        /// </summary>
        public const int MAX_FRIEND_NUM                   = 200 ;                               //// 好友数量上限
        /// <summary>
        /// Derived rather than literal: 200 × 10 = 2000. Raising MAX_FRIEND_NUM therefore raises
        /// this limit tenfold with it, and anything sized by this constant grows in step.
        /// </summary>
        public const int MAX_FRIEND_GET_PLAT_OPENID_NUM   = MAX_FRIEND_NUM * 10;                //// 获取好友openid数量上限
        /// <summary>
        /// A quarter of MAX_FRIEND_NUM, written as a literal, so it does not follow that constant
        /// if it changes.
        /// </summary>
        public const int MAX_PRESENT_FRIEND_NUM           = 50;                                 //// 送礼好友数量上限

        /// <summary>
        /// MAX_APPID_LEN and MAX_APPKEY_LEN below share this 64, while OPENID_KEY_LEN further down
        /// is a separate 128. Each field is sized by the constant for its own kind of identifier.
        /// </summary>
        public const int MAX_OPENID_LEN                   = 64  ;  // openID 最大长度[文档上说是32， 实际看到是56]
        public const int MAX_APPID_LEN                    = 64  ;  // appID 最大长度
        public const int MAX_APPKEY_LEN                   = 64  ;  // appKey 最大长度
        /// <summary>
        /// Token limits differ by kind: 256 here, 128 for MAX_DEVICE_TOKEN_LEN, and 64 for
        /// MAX_CPAY_TRANSFER_TOKEN_LEN and MAX_TOKEN_SCOPE_LEN. A token that fits one of these
        /// buffers may overflow another, so choose by the token's kind, not by the word "token".
        /// </summary>
        public const int MAX_TOKEN_LEN                    = 256 ;  // token 最大长度
        public const int MAX_MSDK_URL_LEN                 = 256 ;  // MSDK url 最大长度
        public const int MAX_DEVICE_TOKEN_LEN             = 128 ;  // device token 最大长度
        public const int MAX_MSDK_ERROR_MSG_LEN           = 64  ;  // msg 长度
        public const int MAX_MSDK_TITLE_LEN               = 64  ;  // msg 长度
        public const int MAX_MSDK_SUMMARY_LEN             = 64  ;  // msg 长度
        /// <summary>
        /// At 45 this is the smallest of the MSDK text limits. MAX_MSDK_WX_TEXT_LEN just below
        /// allows 128, so the same share text can fit one channel and be too long for the other.
        /// Check against the limit of the channel actually being used.
        /// </summary>
        public const int MAX_MSDK_QQ_TEXT_LEN             = 45  ;  // msg 长度
        public const int MAX_MSDK_WX_TEXT_LEN             = 128 ;  // msg 长度
        public const int MAX_MSDK_KEY_TYPE_LEN            = 32  ;  // key type长度
        public const int MAX_MSDK_TLOG_MSG_LEN            = 32  ;  // tlog msg长度
        public const int MAX_MSDK_PLATFORM_LEN            = 32  ;  // platform
        public const int MAX_MSDK_MEDIA_TAG_LEN           = 64  ;  // media tag
        public const int MAX_MSDK_THUMB_MEDIA_ID_LEN      = 128 ;  // thumb media id
        /// <summary>
        /// 256 ties with MAX_MSDK_URL_LEN and MAX_MSDK_FILE_NAME_LEN for the largest of the MSDK
        /// string limits.
        /// </summary>
        public const int MAX_MSDK_EXT_INFO_LEN            = 256 ;
        
        /// <summary>
        /// These four limits belong to the media fields of the MSDK group. The file name allows 256
        /// while the binary field allows only 32, so the two are not interchangeable buffers.
        /// </summary>
        public const int MAX_MSDK_MEDIA_TYPE_LEN          = 32  ;  // media type
        public const int MAX_MSDK_CONTENT_TYPE_LEN        = 64  ;  // content type
        public const int MAX_MSDK_FILE_NAME_LEN           = 256 ;  // file name
        public const int MAX_MSDK_FILE_BIN_LEN            = 32  ;  // file bin
        
        /// <summary>
        /// The nickname, province, city and picture limits in this run all hold 32.
        /// </summary>
        public const int MAX_MSDK_NICKNAME_LEN            = 32  ;  // 米大师昵称
        public const int MAX_MSDK_PROVINCE_LEN            = 32  ;  // 米大师省份
        public const int MAX_MSDK_CITY_LEN                = 32  ;  // 米大师城市
        public const int MAX_MSDK_PICTURE_LEN             = 32  ;

        /// <summary>
        /// Same 64 as MAX_CPAY_TRANSFER_TOKEN_LEN. That is a quarter of MAX_TOKEN_LEN, so a scope
        /// string does not have the room a full token has.
        /// </summary>
        public const int MAX_TOKEN_SCOPE_LEN              = 64  ;  // token scope 长度


        public const int MAX_VIP_INFO_LIST_SIZE           = 8   ;  //VIP礼包领取信息列表

        public const int MAX_IPADDR_LEN                   = 32  ;  // ip 地址长度[IPv4/6]

        /// <summary>
        /// An MD5 digest written as hexadecimal takes 32 characters, so 64 holds one with room to
        /// spare, including a terminating character if the buffer needs one.
        /// </summary>
        public const int MAX_MD5_STR_LEN                  = 64  ;  // md5 字符串长度
        public const int MAX_SOUND_NAME_LEN               = 64  ;  // sound name 长度

        /// <summary>
        /// Title-like limits vary across this class: this 128, MAX_MAIL_TITLE_LEN at 64,
        /// MAIL_TITLE_LEN at 128, CS_NOTICE_TITLE_LEN at 80 and MAX_FESTIVAL_TITLE_NAME at 128.
        /// Size each field by the constant named for it.
        /// </summary>
        public const int MAX_TITLE_LEN                    = 128 ;  // title 长度

        /// <summary>
        /// The same 64 as MAX_OPENID_LEN, but a separate constant, so an account id is not bounded
        /// by the open-id limit if either one moves.
        /// </summary>
        public const int MAX_ACCOUNT_ID_LEN               = 64  ;  // account_id 长度
        /// <summary>
        /// This bounds how many entries one give-box list holds. DAY_SEND_FRIEND_BOX_MAX_COUNT (10)
        /// and DAY_OPEN_BOX_MAX_COUNT (10) below cap the daily actions separately, so a full list
        /// of 100 is ten days of the sending cap.
        /// </summary>
        public const int MAX_FRIEND_GIVE_BOX_LIST_SIZE    = 100 ;  // 最大赠送宝箱数量
        public const int MAX_ROLE_NAME_LEN                = 32  ; // 角色名字长度限制
        public const int MAX_LAB_PAYMAGIC_LEN             = 10  ;
        /// <summary>
        /// Half of MAX_FRIEND_NUM. The two are independent literals, so a change to the overall
        /// friend cap does not move this stored-friend cap.
        /// </summary>
        public const int MAX_FRIEND_IN_DB_NUM             = 100 ;  // 内部好友最大长度
        
        //////////////////////////////////////////////////////////////////

        public const int MAX_ATTACH_NUM                   = 10  ;
        public const int MAX_TGW_URL_LEN                  = 128 ;
        /// <summary>
        /// MAX_NAME_LEN is 128, four times MAX_NAME_SIZE (32) above. The two names differ only in
        /// LEN versus SIZE, so check which one a field was declared with before reading or writing
        /// it.
        /// </summary>
        public const int MAX_NAME_LEN                     = 128 ;
        public const int MAX_CONTENT_LEN                  = 128 ;
        public const int MAX_TIME_LEN                     = 32  ;
        public const int MAX_COMMENT_LEN                  = 64  ;  // 物品
        /// <summary>
        /// The mail title and body limits here (64 and 128) are the smaller pair; MAIL_TITLE_LEN
        /// and MAIL_CONTENT_LEN further down hold 128 and 1024. The pairs are separate constants.
        /// </summary>
        public const int MAX_MAIL_TITLE_LEN               = 64  ;
        public const int MAX_MAIL_CONTENT_LEN             = 128 ;  // 邮件标题及内容
        /// <summary>
        /// Equals ROLE_MAIL_MAX_NUM and each of ROLE_SYS_MAIL_MAX_NUM, ROLE_USR_MAIL_MAX_NUM and
        /// ROLE_MUSTREAD_MAIL_MAX_NUM (all 100), so one batch of this size can cover a full mailbox
        /// of any single kind.
        /// </summary>
        public const int MAX_MAIL_BATCH_PROCESS_NUM       = 100 ;  // 单次批量处理邮件个数
        /// <summary>
        /// Argument lists cap at 10 while item lists cap at 5. A structure that carries both needs
        /// room for 10 + 5 = 15 entries.
        /// </summary>
        public const int MAX_ACTIVITYARGLIST_NUM          = 10  ;  // 活动参数列表最大数量
        public const int MAX_ACTIVITYITEMLIST_NUM         = 5   ;  // 活动物品列表最大数量
        
        
        /// <summary>
        /// 31 is the longest calendar month, so a per-day array with this many slots fits every
        /// month, indexed 1–31 with an offset or 0–30 directly. Shorter months leave their trailing
        /// slots unused. MAX_DAY_EACH_WEEK gives 7 for the same purpose over a week.
        /// </summary>
        public const int MAX_DAY_EACH_MONTH               = 31  ;
        public const int MAX_DAY_EACH_WEEK                = 7   ;
        /// <summary>
        /// 512 matches MAX_ACTIVITY_DESC_LEN and CS_MAX_POP_MSG_LEN. Broadcast text is bounded by
        /// this, not by CHAT_MSG_MAX_LEN (256), which is half as long.
        /// </summary>
        public const int MAX_BROADCAST_CONTENT_LEN        = 512 ; // 广播内容
        public const int GIVING_VIGOR_MAX_NUM             = 60  ;
        public const int GIVING_VIGOR_PER_NUM             = 3   ;
        public const int MONTH_REMEDY_SIGING_DAYS         = 5   ;
        

        /// <summary>
        /// The allowed span is 2000 − 700 = 1300 points. A score held inside this pair never drops
        /// below 700 or climbs above 2000, so code that adds or subtracts rating must clamp at both
        /// ends.
        /// </summary>
        public const int PLAYER_ELO_VALUE_MIN             = 700 ;//// pvp 段位分数探底
        public const int PLAYER_ELO_VALUE_MAX             = 2000;//// pvp 段位分数封顶

        public const int MAX_DAILY_SHOP_UPDATE_NUM        = 10  ;  //  商店刷新次数上限
        /// <summary>
        /// The cap for one stack. MAX_BAG_PROP_NUM (1024) bounds bag entries separately, and
        /// MAX_BATCH_SELL_ITEM_COUNT (1000) bounds a single batch sale.
        /// </summary>
        public const int MAX_ITEM_PILE_NUM                = 3000;  //  物品堆叠上限
        public const int MAX_COMPOSE_OTHER_ITEM_NUM       = 120 ;  //  其他碎片合成每日次数
        public const int MAX_LEVEL_ITEM_TYPE              = 8   ;  //  关卡道具作为物品类型的上限
        /// <summary>
        /// Not the room password limit: ROOM_PASSWD_MAXSIZE in the battle block is 10, and a room
        /// password longer than that does not fit there even though it fits here.
        /// </summary>
        public const int MAX_PASSWD_LEN                   = 64  ;  //  文字类型最大长度
        public const int MAX_SIGNATURE_LEN                = 128 ;

        /// <summary>
        /// These three daily caps have counters of matching names in
        /// ENM_USE_COUNT_TYPE_DAY_SEND_FRIEND_COUNT (0), ENM_USE_COUNT_TYPE_DAY_OPEN_BOX_COUNT (1)
        /// and ENM_USE_COUNT_TYPE_DAY_FRIENDLEARN_GETAWARD_COUNT (2). The slot index and the cap
        /// for one action share the same stem.
        /// </summary>
        public const int DAY_SEND_FRIEND_BOX_MAX_COUNT    = 10;    //  赠送好友宝箱数量限制
        public const int DAY_OPEN_BOX_MAX_COUNT           = 10;    //  好友赠送宝箱数量
        public const int DAY_FRIENDLEARN_GETAWARD_MAX_COUNT = 5;    //  友情修炼领取奖励数量

        /// <summary>
        /// Six part slots and two pinned attributes per weapon. Arrays for one weapon's parts hold
        /// WEAPON_PART_CNT entries, while MAX_WEAPON_PART_COUNT (50) further down counts parts
        /// across all weapons.
        /// </summary>
        public const int WEAPON_PART_CNT                  = 6;    // 武器部件
        public const int WEAPON_ATTR_CNT                  = 2;    // 武器置顶属性

        public const int WEAPON_TYPE_LEASE                = 1;    //  租赁角。
        
        //////////////////////////////////////////////////////////////////
        /// 数量上限

        public const int MAX_WEAPON_SKIN_NUM             = 300;   //  武器皮肤

        public const int MAX_TITLE_NUM                   = 100;   //  称号

        /// <summary>
        /// MAX_CARRIED_LAUSQUENETS_COUNT (5) is one tenth of this 50. A carried list is drawn from
        /// the owned pool, so it cannot be longer than the pool holds.
        /// </summary>
        public const int MAX_LAUSQUENETS_COUNT           = 50;    // 英灵库
        public const int MAX_CARRIED_LAUSQUENETS_COUNT   = 5;    // 携带英灵库

        public const int MAX_CARRIED_LANS_SUB_WEAPON_COUNT = 2; // 最多携带的英灵副武器个数

        /// <summary>
        /// BROADCAST_SRC_VIP8 and BROADCAST_SRC_GE_VIP9 further down name levels 8 and 9, both
        /// below this cap of 12.
        /// </summary>
        public const int MAX_VIP_LEVEL                   = 12;   // vip等级上限

        /// <summary>
        /// The shop limits pair a per-item list size (10) with a total of 100 exchangeable goods. A
        /// single count-limited list is one tenth of the whole.
        /// </summary>
        public const int MAX_SHOP_COUNT_LIMIT_SIZE       = 10;   // 兑换商店限量兑换物数量
        public const int MAX_LIMIT_BUY_COUNT_SHOP_NUM    = 100;  // 兑换商店兑换物数量上限

        public const int MAX_FACTIVITY_COUNT             = 12;  // 节日活动个数

        /// <summary>
        /// Weapons, weapon skins (MAX_WEAPON_SKIN_NUM) and achievements (ACHIEVEMENT_MAX_NUM) all
        /// cap at 300, while parts cap at 50 and vehicles at 10.
        /// </summary>
        public const int MAX_WEAPON_COUNT                = 300; // 拥有武器个数
        public const int MAX_WEAPON_PART_COUNT           = 50;  // 武器部件个数
        public const int MAX_VEHICLE_LIST_COUNT          = 10;  // 载具列表长度
        //////////////////////////////////////////////////////////////////
        public const int OPENID_KEY_LEN                  = 128;

        /// <summary>
        /// Twice MAX_PVP_TEAM_SIZE (5). It matches the ten players of a full two-team match,
        /// CS_MAX_PLAYER_PER_MATCH.
        /// </summary>
        public const int MAX_TEAM_SIZE                   = 10;

        public const int ACTOR_NATURE_INCREASE_PHYSICAL_STRENGTH_MAX_NUM = 5; // 玩家体力恢复时间为30分钟，如果表格里面配置的数量为5， 那么最大可存在体力值为104 
        /// <summary>
        /// If one point returns every ACTOR_RECOVER_PHYSICAL_STRENGTH_TIME, a full day of 86400
        /// seconds restores 86400 / 1800 = 48 points. Refilling all 104 from zero takes 104 × 1800
        /// = 187200 seconds, which is 52 hours.
        /// </summary>
        public const int ACTOR_STORE_PHYSICAL_STRENGTH_MAX_NUM           = 104;  // 玩家体力最大可存储数量
        public const int ACTOR_RECOVER_PHYSICAL_STRENGTH_TIME            = 1800; // 玩家体力恢复时间（60*30）
        /// <summary>
        /// Forty tasks with at most three award types each gives 40 × 3 = 120 award entries for one
        /// full task list.
        /// </summary>
        public const int MAX_ROLE_TASK_NUM                               = 40;   // 角色任务上限
        public const int MAX_AWARDTYPENUM_PERTASK                        = 3;    // 每个任务最多的奖励类型数

        /// <summary>
        /// Same 1024 as ROLEOFFLINEMSG_DATA_MAX_BUFFER and MAIL_CONTENT_LEN. Data larger than this
        /// has to be split or refused before sending.
        /// </summary>
        public const int CS_CLIENT_DATA_LEN                              = 1024; // 客户端自定义上传数据长度限制

        public const int MAX_PLAYER_TIME_ACT_ID_SAVE_NUM                 = 20;   // 可保存限时活动最大条目数量
        
        /// <summary>
        /// The history holds 20 entries, chests 50, offline defences 10 and enemies 30. Each list
        /// is sized independently, so filling one says nothing about room in another.
        /// </summary>
        public const int MAX_BATTLE_HISTORY_NUM                          = 20;   // 敌袭历史物资最大数量
        public const int MAX_BATTLE_CHEST_NUM                            = 50;   // 敌袭宝箱最大数量
        public const int MAX_BATTLE_OFFLINE_DEFENCE_NUM                  = 10;
        public const int MAX_BATTLE_ENEMY_NUM                            = 30;   // 敌方信息最大数量
        
        public const int ACHIEVEMENT_MAX_NUM                             = 300;  // 成就条目数量

        /// <summary>
        /// Eight difficulty slots. The named difficulties NormalLevel to HellLevel (1–3) and
        /// GAME_EASY to GAME_SPHARD (1–4) use fewer than that.
        /// </summary>
        public const int MAX_MULTI_PVE_DIFFICULTY_COUNT                  = 8;   // 多人pve难度定数上限
        
        /// <summary>
        /// Same 512 as MAX_LEVEL_COUNT in the client protocol block. The two are separate literals.
        /// </summary>
        public const int MAX_ROLE_LEVEL_CNT                              = 512;
        
        public const int MAX_SECTION_LEVEL_CNT                           = 12;

        public const int MAX_ROLE_IDENTITY_LEN                           = 64;   // 角色口令长度

        public const int MAX_START_ITEM_CNT                              = 5;

        public const int MAX_SKILL_ITEM_NUM                              = 8;

        public const int DEFAULT_ITEM_CNT                                = 3;

        /// <summary>
        /// At 1024 this is larger than MAX_ITEM_USE_RECORD (100) and MAX_BATCH_DECOMPOSE_NUM
        /// (1000). A full bag fits in one batch sell of MAX_BATCH_SELL_ITEM_COUNT (1000) only if it
        /// holds at most 1000 entries.
        /// </summary>
        public const int MAX_BAG_PROP_NUM                                = 1024;

        /// <summary>
        /// Payment session and account strings run from 32 to 64 here. MAX_CPAY_CALLBACK_DATA_LEN
        /// is the largest at 256 and MAX_CPAY_BILL_NO_LEN follows at 128.
        /// </summary>
        public const int MAX_CPAY_SESSION_ID_LEN                         = 32;
        public const int MAX_CPAY_SESSION_TYPE_LEN                       = 32; 
        public const int MAX_CPAY_PF_LEN                                 = 64; 
        public const int MAX_CPAY_PF_KEY_LEN                             = 64;
        public const int MAX_CPAY_ZONE_ID_LEN                            = 64; 
        public const int MAX_CPAY_ACCOUT_TYPE_LEN                        = 32;
        public const int MAX_CPAY_CALLBACK_DATA_LEN                      = 256;
        
        /// <summary>
        /// Bill numbers allow 128, twice the transfer-token, discount-id and gift-id limits of 64
        /// that follow.
        /// </summary>
        public const int MAX_CPAY_BILL_NO_LEN                            = 128;
        public const int MAX_CPAY_TRANSFER_TOKEN_LEN                     = 64; 
        public const int MAX_CPAY_DISCOUNT_ID_LEN                        = 64; 
        public const int MAX_CPAY_GIFT_ID_LEN                            = 64; 

        /// <summary>
        /// Same 1024 as CS_CLIENT_DATA_LEN and MSG_CONTENT_MAX_LEN. An offline message payload
        /// larger than this does not fit the buffer.
        /// </summary>
        public const int ROLEOFFLINEMSG_DATA_MAX_BUFFER                  = 1024;

        public const int MAX_IPROXY_NODE_NUM                             = 2;
        
        public const int MAX_CFG_NAME_LEN                                = 64; // 配置文件名长度
        public const int MAX_DATE_TIME_LEN                               = 24;


        public const int MAX_CALSARIA_APP_ID_LEN                           = 24;

        /// <summary>
        /// 1024 traced players, the same count as MAX_IDIP_SHOP_CFG_NUM and MAX_BAG_PROP_NUM.
        /// </summary>
        public const int MAX_CFG_TRACE_PLAYER                            = 1024;  // 追踪玩家列表
        
        /// <summary>
        /// Five columns (CS_NOTICE_NUM), each with a body of up to 1500 characters, allow 7500
        /// characters of notice text. Each column also carries an 80-character title and an
        /// 80-character image link.
        /// </summary>
        public const int CS_NOTICE_TITLE_LEN                             = 80;
        public const int CS_NOTICE_CONTENT_LEN                           = 1500;    // 公告内容
        public const int CS_NOTICE_URL_LEN                               = 80;      // 图片url
        public const int CS_NOTICE_NUM                                   = 5;       // 专栏数量
        
        public const int MAX_REMARK_LEN                                  = 128;     // 备注长度,备注字段以json 格式存储
                
        /// <summary>
        /// The larger mail pair: 1024 for the body and 128 for the title, against
        /// MAX_MAIL_CONTENT_LEN (128) and MAX_MAIL_TITLE_LEN (64) earlier. Read and write a field
        /// with the same pair it was sized by, or text that fits one side is cut on the other.
        /// </summary>
        public const int MAIL_CONTENT_LEN                                = 1024;
        public const int MAIL_TITLE_LEN                                  = 128;
        
        /// <summary>
        /// Two hundred configurable parameters per timed activity, ten times
        /// MAX_PLAYER_TIME_ACT_ID_SAVE_NUM (20) stored per player.
        /// </summary>
        public const int MAX_TIME_ACT_CFG_NUM                            = 200;     // 限时活动可配置参数长度
        public const int MAX_PRESENT_COMBAT_UNIT_NUM                     = 10;
        public const int MAX_MULTIPVE_PUNISHED_RECORD_CNT                = 10;
        public const int MAX_WX_VOIP_CODE_LEN                            = 128;     //微信 使用 语音code 长度

        public const int MAIL_DETAIL_MAX_LEN                             = 64;       // 邮件数量，邮件信息写库
        
        
        /// <summary>
        /// System, user and must-read mail each cap at 100, and ROLE_MAIL_MAX_NUM is a fourth 100.
        /// MAIL_COMMTYPE_SYS, MAIL_COMMTYPE_FRIEND and MAIL_COMMTYPE_MUSTREAD (1–3) further down
        /// name three mail kinds.
        /// </summary>
        public const int ROLE_SYS_MAIL_MAX_NUM                           = 100;   // 角色邮件信息
        public const int ROLE_USR_MAIL_MAX_NUM                           = 100;   // 角色邮件信息
        public const int ROLE_MUSTREAD_MAIL_MAX_NUM                      = 100;   // 角色邮件信息
        public const int ROLE_MAIL_MAX_NUM                               = 100; 
        /// <summary>
        /// Same 5 as MAX_PVP_TEAM_SIZE and MAX_MULTIPVE_PLAYER_COUNT. A team list sized by any of
        /// them holds five players.
        /// </summary>
        public const int MAX_PVP_TEAM_COUNT                              = 5;  // 组队pvp最大人数
        public const int MAX_PVP_RECORD_COUNT                            = 10;
        public const int MULTIPVE_DROP_QUALITY_MAX_CNT                   = 20;
        public const int MAX_PVP_BATTLE_RECORD_CNT                       = 30;
        public const int MAIL_MAX_CHEAT_LIST_COUNT                       = 10;  // 对战作弊信息存储个数

        /// <summary>
        /// Thirty-two PvE entries and 150 NPC kills are separate lists. The kill list is the
        /// larger, and a run that exceeds it has no room for further entries.
        /// </summary>
        public const int MAX_PVE_DATE_TO_GAMESVR_COUNT                   = 32;
        public const int MAX_PLAYER_KILL_NPC_COUNT                       = 150;

        /// <summary>
        /// Two weapons and six skills in one battle. CS_MATCH_MAX_SKILL_COUNT (4) in the battle
        /// block is a smaller, separate skill limit.
        /// </summary>
        public const int MAX_WEAPON_CNT_IN_BATTLE                        = 2;
        public const int MAX_SKILL_CNT_IN_BATTLE                         = 6;

        public const int MAX_MATCH_NAME_LEN                              = 64;    // 游戏名长度
        public const int MAX_MTT_HISTORY_NUM                             = 10;    // 最大历史战绩

        /// <summary>
        /// Same 100 as MAX_OFFLINE_INVITE_NUM and MAX_INVITEE_INFO_NUM, but each is its own
        /// literal.
        /// </summary>
        public const int OFFLINE_EVENT_MAX_NUM                           = 100;    // 离线事件最大数量

        /// <summary>
        /// MAX_LOTTERY_TYPE_NUM and MAX_LOTTERY_CLASS_NUM (5 each) size tables for LOTTERY_TYPE_*
        /// (1–3) and LOTTERY_CLASS_* (1–2) further down. Slots are left unused whether indexing
        /// starts at 0 or 1: types 1–3 in five slots leave indices 0 and 4 free.
        /// </summary>
        public const int MAX_LOTTERY_TYPE_NUM                            = 5;      // 抽奖类型
        public const int MAX_LOTTERY_CLASS_NUM                           = 5;      // 抽奖次数
        public const int MAX_LOTTERY_GOODS_NUM                           = 100;    // 抽奖物品
        public const int MAX_LOTTERY_ITEM_NUM                            = 10;     // 抽奖物品
        public const int MAX_LOTTERY_RECORD_NUM                          = 30;     // 抽奖记录

        /// <summary>
        /// Same 200 as MAX_FRIEND_NUM, as a separate literal.
        /// </summary>
        public const int EMPLOY_MAX_NUM                                  = 200;    // 好友最大雇佣数量

        public const int MAX_SHOP_ITEM_COUNT                             = 10;
        public const int ACTIVITY_SPECIAL_VALUE_FOR_FREEMOVE             = 3;
        
        /// <summary>
        /// One hundred activities overall, and MAX_ACTIVITY_COUNT_BY_ONE_TYPE (50) below caps any
        /// single type at half of that. ACTIVITY_TYPE_MAX (100) further down bounds type numbers,
        /// not activity counts.
        /// </summary>
        public const int ACTIVITY_MAX_NUM                                = 100;    // 活动最大数量
        public const int ACTIVITY_NEW_PLAYER_RECHARGE_INDATE             = 15;     // 新手充值礼包有效天数

        /// <summary>
        /// Activity and image URLs allow 1024, four times CS_MAX_COOKIE_LEN (256) and eight times
        /// CS_NOTICE_URL_LEN (80). A URL accepted here may not fit where those shorter limits
        /// apply.
        /// </summary>
        public const int MAX_ACTIVITY_URL_LEN                            = 1024;   // 活动URL长度
        public const int MAX_ACTIVITY_DESC_LEN                           = 512;    // 活动描述长度
        public const int MAX_ACTIVITY_NAME_LEN                           = 64;     // 活动名称长度
        public const int MAX_ACTIVITY_IMAGE_URL_LEN                      = 1024;   // 活动图片长度
        public const int MAX_ACTIVITY_AWARD_ITEM                         = 5;      // 活动物品最大数量
        public const int MAX_ACTIVITY_COUNT_BY_ONE_TYPE                  = 50;     // 单一类型活动最大数量

        /// <summary>
        /// Fifty broadcasts, each counted over BROADCAST_TIME_LENGTH of 60. CS_BROADCAST_MAX_NUM
        /// (10) in the client protocol block is a smaller, separate limit.
        /// </summary>
        public const int BROADCAST_MAX_NUM                               = 50;     // 广播最大数量
        public const int BROADCAST_TIME_LENGTH                           = 60;     // 广播计时
        

        public const int SIGING_AWARD_ITEM_COUNT                         = 5;
        
        /// <summary>
        /// Eighty weapon entries and twenty hero entries for the two handbooks. Each is its own
        /// list size.
        /// </summary>
        public const int MAX_WEAPON_BOOK_CNT                             = 80;     //图鉴英雄
        public const int MAX_LANSQUENET_BOOK_CNT                         = 20;
        
        public const int CHLG_MAX_ITEM_NUM                               = 5;

        /// <summary>
        /// Owning allows 100 here, while MAX_LAUSQUENETS_COUNT earlier allows 50 under a similar
        /// name. They are different literals, so code has to use the one tied to the list it fills.
        /// </summary>
        public const int MAX_ARMER_NUM                                   = 100;    // 拥有英灵库最大数量
        /// <summary>
        /// _NUM holds 5 and _LIMIT holds 3 despite describing the same kind of scheme count. They
        /// are distinct values, so each use names the one it means.
        /// </summary>
        public const int MAX_ARMER_EQUIP_SHEME_NUM                       = 5;	   // 每个英灵库连携带的TA自己的方案 最大数量  
        public const int MAX_ARMER_EQUIP_SHEME_LIMIT                     = 3;	   // 每个英灵库连携带的TA自己的方案 最大数量  
        /// <summary>
        /// A full set is five parts. There are also five PAWN_BODY_* positions (0–4) further down,
        /// and MAX_ARMER_PART_NUM allows ten entries, twice a full set.
        /// </summary>
        public const int TOTAL_ARMER_PART_NUM                            = 5;      // 整套英灵部件数量
        public const int MAX_ARMER_PART_NUM                              = 10;      // 英灵部件数量
        /// <summary>
        /// Fifteen fight lists against ten play lists. An index valid for the first may be out of
        /// range for the second, so check against the list's own limit.
        /// </summary>
        public const int MAX_FIGHTLIST_COUNT                             = 15;      // 出战方案数量
        public const int MAX_PLAYLIST_COUNT                              = 10;      // 备用方案数量

        /// <summary>
        /// MAX_CHLG_LEVEL_CNT (128) is twice MAX_CHLG_LARGE_LEVEL_CNT (64), and
        /// MAX_CHLG_OLD_LEVEL_CNT (26) is twice MAX_OLD_CHLG_LARGE_LEVEL_CNT (13). By the numbers,
        /// both sets fit two levels per large level.
        /// </summary>
        public const int MAX_CHLG_LEVEL_HISTORY_CNT                      = 22;     //挑战历史记录关卡数量(22层之后没有三星)
        public const int MAX_CHLG_LEVEL_CNT                              = 128;    // 挑战活动层数   

        public const int MAX_CHLG_OLD_LEVEL_CNT                          = 26;     //(关联MAX_CHLG_LEVEL_HISTORY_CNT 涉及兼容性修改)
        /// <summary>
        /// 64 large levels against 13 in the smaller count below. Arrays sized by one must not be
        /// indexed with positions valid only for the other.
        /// </summary>
        public const int MAX_CHLG_LARGE_LEVEL_CNT                        = 64;     // 挑战活动大层数
        public const int MAX_OLD_CHLG_LARGE_LEVEL_CNT                    = 13;     // 旧版挑战活动大层数
        /// <summary>
        /// The two special-drop limits and MAX_CHLG_DROP_CNT all hold 10, while MAX_REWARD_CNT
        /// (100) is ten times that.
        /// </summary>
        public const int MAX_SPECIAL_DROP_ID_COUNT                       = 10;     //不能选择跳过挑战时随机掉落表的最大数量
        public const int MAX_CHLG_SPECIAL_DROP_CNT                       = 10;     // 挑战不允许跳过的掉落物最大数量
        public const int MAX_CHLG_DROP_CNT                               = 10;
        public const int MAX_REWARD_CNT                                  = 100;

        public const int MAX_CRUSADE_DEFAULT_RESETCNT                    = 1;     //十字军挑战每天可以重置的次数，以后可能会改
        /// <summary>
        /// Six drops per crusade step, the same as CS_BET_SOLO_CFG_NUM plus two. It stands as a
        /// separate literal.
        /// </summary>
        public const int MAX_CRUSADE_DROP_CNT                            = 6;     // 十字军掉落物最大数量
        /// <summary>
        /// Twenty levels per daily pool against 15 configured levels, five fewer than the pool
        /// holds.
        /// </summary>
        public const int CRUSADE_TOTAL_LEVEL                             = 20;     // 十字军每日内池层数
        public const int CRUSADE_CONFIG_MAXLEVEL                         = 15;     // 十字军配置层数
        public const int MAX_CRUSADE_HISPROGRESS_CNT                     = 10; //十字军历史进度区间最大数量

        /// <summary>
        /// Daily and weekly PvP drop lists each hold 16. BUY_DAILY_PVP_ITEM and BUY_WEEKLY_PVP_ITEM
        /// in the operation block pick which of the two lists a purchase targets.
        /// </summary>
        public const int MAX_PVP_DAILY_ITEM_CNT                          = 16;     // 每日掉落数量
        public const int MAX_PVP_WEEKLY_ITEM_CNT                         = 16;     // 每周掉落数量
        
        /// <summary>
        /// Twenty-eight is SEVENTASK_DAYS × 4. A per-sub-task counter has to accept values up to
        /// 28.
        /// </summary>
        public const int SEVENTASK_DAYS                                  = 7;     // 七日任务
        public const int SEVENTASK_MAX_COUNT                             = 28;     // 七日任务的一个子任务最大次数
        
        /// <summary>
        /// Thirty-one sections of up to four each gives 31 × 4 = 124 entries when every section is
        /// filled.
        /// </summary>
        public const int OLDERTASK_SECTIONS                              = 31;
        public const int OLDERTASK_SECTION_MAX_COUNT                     = 4;     // 资深玩家回归

        public const int MAX_ITEM_USE_RECORD                             = 100;

        public const int MAX_SKIN_COUNT                                  = 30;    //整体皮肤数量

        /// <summary>
        /// 255 is the largest count one unsigned byte can hold. The slogan and announcement share
        /// this limit, twice MAX_TITLE_LEN's 128 less one.
        /// </summary>
        public const int MAX_GUILD_SLOGON_LEN                            = 255;   // 公会口号长度
        public const int MAX_GUILD_ANNOUNCEMENT_LEN                      = 255;   // 公会公告长度
        public const int MAX_GUILD_LOG_NUM                               = 50;    // 公会操作日志长度
        /// <summary>
        /// Thirty applicants per guild and ten guilds per applicant.
        /// MAX_JOIN_GUILD_APPLY_GUILD_LIST (30) in the client protocol block is a separate, larger
        /// list size.
        /// </summary>
        public const int MAX_JOIN_GUILD_APPLY_PLAYER_LIST                = 30;    // 申请入会列表最大长度
        public const int MAX_JOIN_GUILD_APPLY_GUILD_NUM                  = 10;    // 申请入会公会数量上限
        /// <summary>
        /// Two hundred members per guild, equal to MAX_FRIEND_NUM. GUILD_RANK_MAX_LEN and
        /// GUILD_RANK_DETAIL_LEN below cap rank caches at 50.
        /// </summary>
        public const int MAX_GUILD_MEMBER_NUM                            = 200;   // 公会成员数量上限
        public const int GUILD_PVP_RANK_NUM                              = 2;     // pvp排行榜显示数量
        /// <summary>
        /// The rank cache keeps 50 entries and the detail cache another 50, while
        /// GUILD_PVP_RANK_NUM shows 2.
        /// </summary>
        public const int GUILD_RANK_MAX_LEN                              = 50;   // 排行榜缓存最大长度
        public const int GUILD_RANK_DETAIL_LEN                           = 50;   // 排行榜缓存详细信息长度
        public const int RES_AWARD_ITEM_COUNT                            = 5;     // 物品最大类型数量

        /// <summary>
        /// Twenty-nine days is the longest validity a skip-challenge item may carry. Anything
        /// longer is rejected with BAG_ERR_MAX_SKIPCHLG_EXPIRE or a similar code.
        /// </summary>
        public const int SKIP_CHLG_MAX_DAYS                              = 29;    // 跳过不同类型挑战物品有效期最大时长

        /// <summary>
        /// NA is 0 and SKIPCHLG and DYNCSKIPCHLG are 1 and 2. CS_FLAG_TODAY_FIRST_NEW_CHLG below
        /// takes the next bit, 4, so the three can share one field: 1 | 4 = 5 sets SKIPCHLG
        /// together with that flag. Once more than one may be set, test each with a bitwise AND,
        /// not with equality.
        /// </summary>
        public const int CS_DISABLE_ITEM_FLAG_NA                         = 0;
        public const int CS_DISABLE_ITEM_FLAG_SKIPCHLG                   = 1;
        public const int CS_DISABLE_ITEM_FLAG_DYNCSKIPCHLG               = 2;
        
        /// <summary>
        /// Four is bit 2, clear of the 1 and 2 above, so ORing it in does not change how those
        /// flags read.
        /// </summary>
        public const int CS_FLAG_TODAY_FIRST_NEW_CHLG                    = 4;

        /// <summary>
        /// Three recommended players per shake, a level floor of 10 and three daily tasks before
        /// shaking. PLAYER_SHAKE_DAILY_TASKS_LESS and PLAYER_SHAKE_GAMELEVEL_JUNIOR in the error
        /// block are the codes named for those unmet conditions.
        /// </summary>
        public const int LBS_SHAKE_ROLE_MAX_NUM                          = 3;     // 摇一摇附近推荐玩家数量
        public const int LBS_SHAKE_USEDTIMES_NUM                         = 3; // 如果LBC的每日次数大于该值则每日次数设置为该值
        public const int LBS_SHAKE_ROLE_LEVEL_LIMIT                      = 10;    // 摇一摇等级限制
        public const int LBS_SHAKE_ROLE_DAILYTASK_LIMIT                  = 3;     // 摇一摇每日任务完成数量
        public const int LBS_SHAKE_ROLE_DATA_EXP                         = 5;     // 摇一摇潜在属性数量
        public const int LBS_SHAKE_MAX_DISTANCE                          = 10000; // 摇一摇最大距离
        /// <summary>
        /// Fifty players per shake search against 200 for recent chat. The two result lists are
        /// sized differently, so a buffer for one does not hold the other.
        /// </summary>
        public const int LBS_ROLE_MAX_NUM                                = 50;    // 每次“摇一摇”搜索到的最大玩家数量
        public const int LBS_CHAT_FRIEND_ROLE_MAX_NUM                    = 200;   // 每次最近聊天搜索到的最大数量

        /// <summary>
        /// Four equipment schemes. EquipSchemeOpType_Unlock and the EQUIPSCHEME_* error codes act
        /// on these slots.
        /// </summary>
        public const int MAX_EQUIP_SCHEME_COUNT                          = 4;     //装备方案最大数量

        public const int MAX_GIFT_INVITATION_GIFT_NUM                    = 10;    // 礼包邀请礼物种类上限

        /// <summary>
        /// Invitee summaries and received offline invites each cap at 100.
        /// </summary>
        public const int MAX_INVITEE_INFO_NUM                            = 100;   // 被邀请的玩家概要信息最大数量
        public const int MAX_OFFLINE_INVITE_NUM                          = 100;   // 收到的离线邀请最大条数

        public const int MAX_SECTION_NUM                                 = 100;   //header: ysbasedef defines valid section number(20) and invalid section number(100)
        
        /// <summary>
        /// Fifty switchable functions, each with a 64-character description.
        /// </summary>
        public const int MAX_GLOBALFUNC_SWITCH_NUM                       = 50;   // 可调节功能个数
        public const int MAX_GLOBALFUNC_SWITCH_DESC_LEN                  = 64;  // 可调节功能描述长度

        public const int BLACKLIST_NUM                                   = 100;  // 黑名单数量

        /// <summary>
        /// Ten db keys and ten seasons, each a separate literal.
        /// </summary>
        public const int LM_DB_KEY_MAX_NUM                               = 10;    //db key最大数量
        public const int LM_SEASON_MAX_COUNT                             = 10;   // 赛季最大数量

        /// <summary>
        /// A promotion needs 5 wins in at most 10 games. Once 6 losses are recorded, at most 4 wins
        /// remain possible, so the run can no longer succeed.
        /// </summary>
        public const int LM_PROMOTION_MATCH_NUM                          = 5;     // 登神塔，主动冲关需要赢的场数
        public const int LM_PROMOTION_MATCH_MAXNUM                       = 10;    // 登神塔，主动冲关赛的最大场数
        public const int LM_DISTRICT_MAEX_PLAYER_NUM                     = 100;   // 单个大区内最大玩家数
        /// <summary>
        /// A refresh puts the score at 40 of the possible 100, leaving 60 points between a
        /// refreshed score and the cap.
        /// </summary>
        public const int LM_WIN_SCORE_MAX_VALUE                          = 100;   //登神塔 胜场积分最大值
        public const int LM_WIN_SCORE_FRESH_MIN_VALUE                    = 40;   //登神塔 每次刷新为 40分
        /// <summary>
        /// LM_GRADE_LEGEND_1 (25) sits one below this top grade (26). Any grade number above 26 is
        /// outside the ladder.
        /// </summary>
        public const int LM_GRADE_GOD                                    = 26; // 最高级别
        public const int LM_GRADE_LEGEND_1                               = 25; // 传奇甲级别
        /// <summary>
        /// Derived as 26 + 1 = 27, so an array of this size indexed by grade has LM_GRADE_GOD as
        /// its last valid index. Raising LM_GRADE_GOD grows this count with it.
        /// </summary>
        public const int LM_GRADE_MAX_NUM                                = (LM_GRADE_GOD + 1); // 级别数

        /// <summary>
        /// Twenty past matches, twice MAX_MTT_HISTORY_NUM (10).
        /// </summary>
        public const int LM_MAX_HISTORY_NUM                              = 20;   // 历史战绩最大场次数

        public const int MAX_BATCHGET_IMAGEURL_NUM                       = 100; // 批量获取图片URL能放入一个包的数量 

        public const int MAX_ONLOOKER_PLAYER_COUNT                       = 10; // 观战内部最大观察数

        /// <summary>
        /// Ten gift grades with up to three awards each gives 10 × 3 = 30 award entries.
        /// </summary>
        public const int MAX_GUILD_LIVENESS_GIFT_GRADE_COUNT             = 10;    // 公会活跃度礼包档次数量
        public const int MAX_GUILD_LIVENESS_GIFT_AWARD_COUNT             = 3;    // 公会活跃度礼包奖励数量
        
        public const int MAX_RANDTASK_NUM_PERSET                         = 10;
        
        /// <summary>
        /// Five ordinary option slots against sixteen in KOF mode. An index valid in one list is
        /// not always valid in the other.
        /// </summary>
        public const int MAX_LANS_OPT_COUNT                              = 5;   
        public const int MAX_LANS_KOF_OPT_COUNT                          = 16;//KOF模式 16libiao
        /// <summary>
        /// Index 10 lies inside the 16 KOF slots (0–15) but outside the five ordinary ones (0–4),
        /// so it only addresses an entry in a KOF list.
        /// </summary>
        public const int KOF_CHG_SUB_WEAPON_IDX                          = 10;
        
        // 预警值存储键
        public const int ALARM_VALUE_STORE_KEY                           = 10001001;
        
        /// <summary>
        /// Matches CS_BET_SOLO_CFG_NUM (4) in the client protocol block. The two are separate
        /// literals, so keeping them equal means changing both.
        /// </summary>
        public const int BET_SOLO_MAX_NUM                                = 4;     // 竞答模式下单个时段阶梯竞答配置数量变大了，原先上限3扩充为4
        
        ///////////////////////////////////////////////////////////////
        /// 函数计算分母(技能伤害， buff持续时间，影响路径)
        public const int DENOMINATOR_100                                 = 100; // 100分之一

        /// <summary>
        /// A value scaled by this is read as parts per ten thousand: a stored 2500 applied to 800
        /// gives 800 × 2500 / 10000 = 200, a quarter. DENOMINATOR_100 works the same way in
        /// hundredths, so 25 / 100 expresses that quarter. Multiply before dividing in integer
        /// math, or small results round to zero.
        /// </summary>
        public const int DENOMINATOR_10000                               = 10000; // 万分之一

        ///////////////////////////////////////////////////////////////
        /// 道具资源类型
        public const int ISPUBLIC_NO                                     = 0; // 不。
        /// <summary>
        /// ISPUBLIC_NO is 0 and ISPUBLIC_YES is 1, the same mapping a boolean has when stored as an
        /// integer.
        /// </summary>
        public const int ISPUBLIC_YES                                    = 1;    // 是

        /// <summary>
        /// UNUSED at 0 lets a zero-filled record read as "no resource type" rather than as gold.
        /// </summary>
        public const int YSRESTYPE_UNUSED                                = 0; // 未知，初始值
        public const int YSRESTYPE_GOLD                                  = 1; // 金币玩法收入
        public const int YSRESTYPE_GEM                                   = 2; // 钻石玩法收入
        public const int YSRESTYPE_GIFT_GEM                              = 3; // 不可充值钻
        public const int YSRESTYPE_PVP_MONEY                             = 4; // 对战专用货币
        public const int YSRESTYPE_CHG_MONEY                             = 5; // 挑战专用货币
        public const int YSRESTYPE_GUILD_MONEY                           = 6;    // 公会专用货币
        /// <summary>
        /// With UNUSED at 0, the values 0–6 give seven slots, so arrays indexed by resource type
        /// need no offset. A new currency takes 7, and this count moves to 8 with it.
        /// </summary>
        public const int YSRESTYPE_NUM                                   = 7; // 资源种类， 新增货币在这里上方增加

        /// <summary>
        /// Each _LIMIT name for a currency reuses that currency's own number (gold 1, gift gem 3,
        /// PvP 4, challenge 5, guild 6). A limit table can therefore be indexed by currency type
        /// directly. YSRESTYPE_GEM (2) has no _LIMIT alias here.
        /// </summary>
        public const int YSRESTYPE_GOLD_LIMIT                            = YSRESTYPE_GOLD;  // 金币累计获得上限
        public const int YSRESTYPE_GIFT_GEM_LIMIT                        = YSRESTYPE_GIFT_GEM;  // 不可充值钻石替换
        public const int YSRESTYPE_PVP_MONEY_LIMIT                       = YSRESTYPE_PVP_MONEY;  // 对战货币累计获得上限
        public const int YSRESTYPE_CHG_MONEY_LIMIT                       = YSRESTYPE_CHG_MONEY;  // 挑战货币累计获得上限
        public const int YSRESTYPE_GUILD_MONEY_LIMIT                     = YSRESTYPE_GUILD_MONEY; // 公会货币累计上限

        /// <summary>
        /// Non-currency limits start at 1001, clear of the currency numbers 0–6, so both kinds of
        /// key can live in one lookup without colliding. RES_GEM and the other RES_* ids use
        /// 1000–1011 in a different list, so a limit key is never mistaken for one of those only
        /// because the numbers match.
        /// </summary>
        public const int YSRESTYPE_EXP_LIMIT                             = 1001; // 经验累计获得上限
        public const int YSRESTYPE_VIGOR_LIMIT                           = 1002; // 体力累计获得总上限
        public const int YSRESTYPE_PVP_SCORE_LIMIT                       = 1003; // 对战积分累计获得上限
        public const int YSRESTYPE_RANK_EXP_LIMIT                        = 1004; // 军衔经验累计获得上限
        public const int YSRESTYPE_FREEMOVE_SCORE_LIMIT                  = 1005; // 自由移动战力累计获得上限

        /// <summary>
        /// Share types run 1–5, overlapping the currency numbers 2–5 above despite the YSRESTYPE_
        /// prefix on four of them. Which list a value belongs to depends on the field it is read
        /// from.
        /// </summary>
        public const int SHARETYPE_RANK                                  = 1; // 杀敌排行分享
        public const int YSRESTYPE_ACHI                                  = 2; // 成就分享
        public const int YSRESTYPE_RECORD                                = 3; // 成绩分享
        public const int YSRESTYPE_WEEKBEST                              = 4; // 周最佳混战排名分享
        public const int YSRESTYPE_GIVENOTIFY                            = 5; // 赠礼
        ////////////////////////////////////////////////////////////////
        /// 技能类型值
        public const int MAGICTYPE_NUCLEAR                               = 0;    // 核弹类技能
        /// <summary>
        /// Skill types run 0–3, so MAGICTYPE_NUM (4) sizes an array with one slot per type and no
        /// offset.
        /// </summary>
        public const int MAGICTYPE_CURE                                  = 1;    // 治疗类技能
        public const int MAGICTYPE_WILD                                  = 2;    // 狂暴类技能
        public const int MAGICTYPE_CONVEY                                = 3;    // 增援类技能
        /// <summary>
        /// One past MAGICTYPE_CONVEY (3). A new skill type takes 4 and this count moves to 5.
        /// </summary>
        public const int MAGICTYPE_NUM                                   = 4;    // 技能数量

        ///////////////////////////////////////////////////////////////
        /// 商品类型的值
        public const int COMMODITYTYPE_LABLE_WEALTH                      = 0;    // 财富标签
        /// <summary>
        /// Labels count from 0 (wealth) to 4 (adornment), while COMMODITY_TYPE_* below counts from
        /// 1. The lists are separate, and a label value is not a commodity type even where the
        /// numbers coincide.
        /// </summary>
        public const int COMMODITYTYPE_LABLE_RESOURCE                    = 1;    // 资源标签
        public const int COMMODITYTYPE_LABLE_ARMY                        = 2;    // 部队标签
        public const int COMMODITYTYPE_LABLE_DEFENCE                     = 3;    // 防御标签
        public const int COMMODITYTYPE_LABLE_ADORNMENT                   = 4;    // 装饰标签

        /// <summary>
        /// Commodity types start at 1, leaving 0 free as an unset value.
        /// </summary>
        public const int COMMODITY_TYPE_GEM                              = 1;    // 钻石类商品
        public const int COMMODITY_TYPE_RESOURCE                         = 2;    // 资源类商品
        public const int COMMODITY_TYPE_SHIELD                           = 3;    // 防御类商品
        public const int COMMODITY_TYPE_BUILDING                         = 4;    // 建筑类商品

        /// <summary>
        /// An idle tech building is 0 and an upgrading one is 1, so a zero-filled status reads as
        /// idle.
        /// </summary>
        public const int TECHBUILDINGSTATUS_IDLE                         = 0;    // 科技建筑为闲置状态
        public const int TECHBUILDINGSTATUS_UPGRADE                      = 1;    // 科技建筑为升级状态

        ///////////////////////////////////////////////////////////////
        /// 全局参数
        public const int YS_GLOBAL_MATCH_LEFT                            = 5;    // 匹配左值
        /// <summary>
        /// These are keys that name global parameters, not the parameter values: 5 through 22 each
        /// select one parameter whose value is a rate, cap or ratio. Rates marked 万分比 are parts per
        /// ten thousand, the scale of DENOMINATOR_10000, so a stored 250 means 2.5%.
        /// </summary>
        public const int YS_GLOBAL_MATCH_RIGHT                           = 6;    // 匹配右值
        /// <summary>
        /// Three box-rate keys (7, 8, 9) each name a value on the ten-thousand scale. A stored
        /// 10000 under any of them means certainty.
        /// </summary>
        public const int YS_GLOBAL_FIGHT_GEN_BOX_RATE                    = 7;    // 模拟器对战获得宝箱的概率（万分比）
        public const int YS_GLOBAL_UNIT_GEN_BOX_RATE                     = 8;    // 部队升级获得宝箱的最低概率（万分比）
        public const int YS_GLOBAL_FIGHT_BOX_LIMIT                       = 9;    // 模拟器对战获得宝箱的最高概率（万分比）
        /// <summary>
        /// A count, not a rate: the value under key 10 is a number of boxes per day.
        /// </summary>
        public const int YS_GLOBAL_DAY_BOX_LIMIT                         = 10;    // 一天能够获得的宝箱上限
        public const int YS_GLOBAL_UPSPEED_MAKE_SOLDIER_MULTIPLE         = 11;    // 加速训练士兵时训练时间的倍数
        public const int YS_GLOBAL_LIMIT_TIME_ATTACK_TWICE_AWARD         = 12;    // 一周之内,攻击敌方两次，玩家获得的奖励（钻石）
        public const int YS_GLOBAL_LIMIT_TIME_ATTACK_FIVE_AWARD          = 13;    // 一周之内，攻击敌方五次，玩家获得的奖励（钻石）
        public const int YS_GLOBAL_LIMIT_TIME_ATTACK_TEN_AWARD           = 14;    // 一周之内，攻击敌方十次，玩家获得的奖励（钻石）
        /// <summary>
        /// Keys 15–17 name level thresholds. The comments give "above this level" as the test for
        /// PvE and bounty checks, and for PvP add a stake-count condition on top.
        /// </summary>
        public const int YS_GLOBAL_PVE_LOW_LEVEL                         = 15;    // 高于此级别，将进行滑翔伞检测
        public const int YS_GLOBAL_PVP_LOW_LEVEL                         = 16;    // 对战将进行反外挂检测，在达到级别以上且注码数量大于检测数量时被检测
        public const int YS_GLOBAL_BOUNTY_LOW_LEVEL                      = 17;    // 高于此级别，将进行反外挂检测
        public const int YS_GLOBAL_MAMAGE_FINANCES_PRICE                 = 18;    // 专款账户超时转金额的价格/小时
        /// <summary>
        /// Keys 19–22 name exchange ratios between gems and other resources. Each selects a
        /// separate ratio, so a gem-to-gold value says nothing about gem-to-time.
        /// </summary>
        public const int YS_GLOBAL_GEM_TO_GOLD_RATIO                     = 19;    // 钻石转换成金币时的比例
        public const int YS_GLOBAL_GEM_TO_OIL_RATIO                      = 20;    // 钻石转换成石油时的比例
        public const int YS_GLOBAL_GEM_TO_BLACKCRYSTAL_RATIO             = 21;    // 钻石转换成黑晶时的比例
        public const int YS_GLOBAL_GEM_TO_TIME_RATIO                     = 22;    // 钻石转换成时间时的比例（钻石和时间之间换算用）

        ///////////////////////////////////////////////////////////////
        /// 活动参数
        public const int ACTIVITY_CONFIGTYPE_VALID                       = 0;    // 当前系统正在使用中的参数
        /// <summary>
        /// ACTIVITY_CONFIGTYPE_VALID (0) and the bounty keys 1–8 share one numbering. Each is a
        /// distinct key in the same set, with 0 reserved for the configuration currently in use.
        /// </summary>
        public const int ACTIVITY_BOUNTY_MAX_DAILY_COUNT                 = 1;    // 赏金赛每类型每天挑战次数上限
        public const int ACTIVITY_BOUNTY_FIRST_MATCH_FEE                 = 2;    // 赏金赛一类型注码至少几百万
        public const int ACTIVITY_BOUNTY_SECOND_MATCH_FEE                = 3;    // 赏金赛二类型注码至少几百万
        public const int ACTIVITY_BOUNTY_THIRD_MATCH_FEE                 = 4;    // 赏金赛三类型注码至少几百万
        public const int ACTIVITY_BOUNTY_FOURTH_MATCH_FEE                = 5;    // 赏金赛四类型注码至少几百万
        public const int ACTIVITY_BOUNTY_FIFTH_MATCH_FEE                 = 6;    // 赏金赛五类型注码至少几百万
        public const int ACTIVITY_BOUNTY_SIXTH_MATCH_FEE                 = 7;    // 赏金赛六类型注码至少几百万
        /// <summary>
        /// Key 8 closes the activity parameter keys. A new parameter takes 9.
        /// </summary>
        public const int ACTIVITY_DAILY_IMM_TRAIN                        = 8;    // 每天发放的立即训练个数， 展示活动使用

        /// <summary>
        /// GM power levels run 0–2, with 0 as the default non-admin value so a zero-filled field
        /// grants nothing.
        /// </summary>
        public const int GM_POWER_NONE                                   = 0;    // 默认为非管理员权限
        public const int GM_POWER_FIRST                                  = 1;    // 小黑屋的管理员权限
        public const int GM_POWER_SECOND                                 = 2;    // 总账户长官组的权限
        
        ///////////////////////////////////////////////////////////////
        /// 资源类型
        public const int RES_GOLD                                        = 1000;
        /// <summary>
        /// Resource ids run 1000–1011, and RES_MAX (1012) is one past the last. A loop from
        /// RES_GOLD while id &lt; RES_MAX visits twelve ids, and an array of RES_MAX − RES_GOLD =
        /// 12 slots holds them at index id − 1000. These are not the YSRESTYPE_* numbers: gold is
        /// 1000 here and 1 there.
        /// </summary>
        public const int RES_GEM                                         = 1001;
        public const int RES_VIGOR                                       = 1002;
        public const int RES_EXP                                         = 1003;
        public const int RES_ATTRIBUTE                                   = 1004;
        public const int RES_FIGHT_BLESS                                 = 1005;
        public const int RES_RAID                                        = 1006;
        public const int RES_PVP_MONEY                                   = 1007;
        public const int RES_FRIEND_MONEY                                = 1008;
        public const int RES_CHLG_MONEY                                  = 1009;
        public const int RES_CHLG_SKIP                                   = 1010;
        public const int RES_GUILD_MONEY                                 = 1011;
        /// <summary>
        /// One past RES_GUILD_MONEY (1011). A new resource takes 1012 and this bound moves to 1013.
        /// </summary>
        public const int RES_MAX                                         = 1012;
        
        ///////////////////////////////////////////////////////////////
        /// 道具次数类型
        public const int ENM_USE_COUNT_TYPE_DAY_SEND_FRIEND_COUNT        = 0;
        /// <summary>
        /// Counter slots start at 0. ENM_USE_COUNT_TYPE_MAX below (13) is larger than the four
        /// slots named here, so arrays sized by it have 13 entries with 0–3 named in this group.
        /// </summary>
        public const int ENM_USE_COUNT_TYPE_DAY_OPEN_BOX_COUNT           = 1;
        public const int ENM_USE_COUNT_TYPE_DAY_FRIENDLEARN_GETAWARD_COUNT= 2;
        public const int ENM_USE_COUNT_TYPE_DAY_TRAINFREE_COUNT          = 3;
        /// <summary>
        /// Sizes per-type counter arrays at 13 slots. Any new counter type must take a value below
        /// 13 or this count must grow.
        /// </summary>
        public const int ENM_USE_COUNT_TYPE_MAX                          = 13;

        /// <summary>
        /// Role, hero and vehicle types 1–3. MAX_FRIEND_ROLE_SIZE (1), MAX_FRIEND_LANSQUENET_SIZE
        /// (3) and MAX_FRIEND_VEHICLE_SIZE (1) in the client protocol block give per-kind counts
        /// under the same three stems.
        /// </summary>
        public const int ROLE_TYPE                                       = 1;
        public const int LANSQUENE_TYPE                                  = 2;
        public const int VEHICLE_TYPE                                    = 3;
        
        /////////////////////////////////////////////////////////////////
        /// 难度定数
        public const int NormalLevel                                     = 1;//简单难度
        /// <summary>
        /// These 1–3 run parallel to GAME_EASY, GAME_NORMAL and GAME_HARD (1–3) in the operation
        /// block, which adds GAME_SPHARD at 4. AI_DIFFICULT_LEVEL_* counts from 0 instead.
        /// </summary>
        public const int HardLevel                                       = 2;//普通难度
        public const int HellLevel                                       = 3;//困难难度
        //原先的残狱难度
        /////////////////////////////////////////////////////
        //// 多人3v3模式ID设计
        //// ATTACK[1, 1000]
        public const int YS_ATTACKER_UNIT_ID_START                       = 1;
        /// <summary>
        /// Attackers take ids 1–1000, 1000 slots. An id of 0 lies outside every range in this
        /// group.
        /// </summary>
        public const int YS_ATTACKER_UNIT_ID_END                         = 1000;
        //// DEFEND[1,1000]
        public const int YS_DEFENDER_UNIT_ID_START                       = 1001;
        /// <summary>
        /// Defenders take 1001–2000, directly after the attackers, so one test id &lt;=
        /// YS_DEFENDER_UNIT_ID_END covers both sides' units and id &lt;= YS_ATTACKER_UNIT_ID_END
        /// picks out attackers.
        /// </summary>
        public const int YS_DEFENDER_UNIT_ID_END                         = 2000;
        //// StaticBuilding [10000,13000]
        public const int YS_STATIC_BUILDING_ID_START                     = 10001;
        /// <summary>
        /// Static buildings take 10001–13000 (3000 ids). The ids 2001–10000 between the unit and
        /// building ranges belong to no range in this group.
        /// </summary>
        public const int YS_STATIC_BUILDING_ID_END                       = 13000;
        //// Wall [13001,15000]
        public const int YS_WALL_ID_START                                = 13001;
        /// <summary>
        /// Walls take 13001–15000 (2000 ids). For example, id 14500 passes YS_WALL_ID_START &lt;=
        /// id &lt;= YS_WALL_ID_END and fails the static and dynamic building checks on either side.
        /// </summary>
        public const int YS_WALL_ID_END                                  = 15000;
        //// DynameicBuilding [15001, 20000]
        public const int YS_DYNAMIC_BUILDING_ID_START                    = 15001;
        /// <summary>
        /// Dynamic buildings take 15001–20000 (5000 ids), so static buildings, walls and dynamic
        /// buildings together span 10001–20000 without gaps.
        /// </summary>
        public const int YS_DYNAMIC_BUILDING_ID_END                      = 20000;
        //// Building Recerve [20001, 30000] 
        public const int YS_BUILDING_ID_RESERVE_START                    = 20001;
        /// <summary>
        /// The reserve block 20001–30000 holds 10000 ids. YS_TOMB_ID (30001) and YS_BATTLE_CHEST_ID
        /// (30002) below sit just past it as single fixed ids.
        /// </summary>
        public const int YS_BUILDING_ID_RESERVE_END                      = 30000;
        //// 墓碑
        public const int YS_TOMB_ID                                      = 30001;
        ///电子宝箱
        public const int YS_BATTLE_CHEST_ID                              = 30002;
        //// Client display 只作为表现使用, 不会上传给服务器 [50001,60000] 
        public const int YS_CLIENT_DISPLAY_ID_START                      = 50001;
        /// <summary>
        /// Client display ids 50001–60000 are kept well clear of everything above. The numbers
        /// 30003–50000 fall in no range of this group.
        /// </summary>
        public const int YS_CLIENT_DISPLAY_ID_END                        = 60000;
        
        
        ///////////////////////////////////////////////////////////////////
        public const int SEXTYPE_MAN                                     = 1;
        /// <summary>
        /// SEXTYPE_MAN is 1 and SEXTYPE_WOMAN is 2, so 0 remains free as an unset value.
        /// </summary>
        public const int SEXTYPE_WOMAN                                   = 2;

        /// <summary>
        /// Reminder types 1 and 2 select how a prompt is shown, an error line or a message box.
        /// </summary>
        public const int REMINDTYPE_ERR                                  = 1;   // 提示类型为错误
        public const int REMINDTYPE_MESSAGEBOX                           = 2;   // 提示类型为messagebox

        /// <summary>
        /// The same two friend kinds appear as FRIEND_INNER (0) and FRIEND_PLAT (1) in the
        /// operation block with the numbers swapped. A value from one list must not be read through
        /// the other.
        /// </summary>
        public const int PlatFriend                                      = 0;
        /// <summary>
        /// InnerFriend is 1 here but FRIEND_INNER is 0, so converting between the two lists means
        /// mapping each value, not copying it.
        /// </summary>
        public const int InnerFriend                                     = 1;




        /// punish index


        public const int PUNISH_RULE_BAN_CHAT                            = 0;// 禁言（包含聊天）
        /// <summary>
        /// Punish rules are indices 0–15 with PUNISH_RULE_MAX (16) one past the last. Rules 6–8 and
        /// 9–11 each name the same three modes (challenge, PvP, multiplayer PvE) for the friend
        /// rank and the server rank in turn.
        /// </summary>
        public const int PUNISH_RULE_BAN_CHLG                            = 1;// 封闲（挑战（跳过挑战））
        public const int PUNISH_RULE_BAN_PVP                             = 2;// 禁pvp
        public const int PUNISH_RULE_BAN_PVE                             = 3;// 禁pve
        public const int PUNISH_RULE_ZERO_INCOME                         = 4;// 0金币收入
        public const int PUNISH_RULE_BAN_ROLE                            = 5;        // 封角色
        public const int PUNISH_RULE_BAN_CHLG_FRI_RANK                   = 6;        // 在好友排行榜挑战排行榜屏蔽
        public const int PUNISH_RULE_BAN_PVP_FRI_RANK                    = 7;        // 在好友排行榜对战排行榜屏蔽
        public const int PUNISH_RULE_BAN_MULTPVE_FRI_RANK                = 8;        // 在好友排行榜联机排行榜屏蔽
        public const int PUNISH_RULE_BAN_CHLG_SVR_RANK                   = 9;        // 在服务器排行榜屏蔽
        public const int PUNISH_RULE_BAN_PVP_SVR_RANK                    = 10;        // 在服务器排行榜屏蔽
        public const int PUNISH_RULE_BAN_MULTPVE_SVR_RANK                = 11;        // 在服务器排行榜屏蔽
        public const int PUNISH_RULE_BAN_ACT                             = 12;        // 禁止活动
        public const int PUNISH_RULE_BAN_LM                              = 13;        // 禁止登神塔
        public const int PUNISH_RULE_BAN_BET_SOLO                        = 14;       // 禁止竞答
        public const int PUNISH_RULE_BAN_CRUSADE                         = 15;       // 禁止十字军挑战
        
        /// <summary>
        /// One past PUNISH_RULE_BAN_CRUSADE (15). Arrays of per-rule state need 16 entries, and a
        /// new rule takes 16 and moves this to 17.
        /// </summary>
        public const int PUNISH_RULE_MAX                                 = 16;
        
        /// <summary>
        /// Reasons run 0–7 with NA at 0. Zero therefore means no particular reason was recorded,
        /// not that PvP is allowed.
        /// </summary>
        public const int CANT_PVP_REASON_NA                              = 0; // 不可pvp, 无原因
        public const int CANT_PVP_REASON_SVR_CLOSE                       = 1; // 登神塔未开启玩家不能pvp
        public const int CANT_PVP_REASON_BAN_PVP                         = 2; // 账户及角色被禁止pvp
        public const int CANT_PVP_REASON_VER_LIMIT                       = 3; // 版本号过低，不能pvp
        public const int CANT_PVP_REASON_SEASON_LIMIT                    = 4; // 上赛季外挂（在登神塔里面保存玩家的段位信息）     
        public const int CANT_PVP_REASON_NOT_MATCH_RANKLVL               = 5;    // 段位锁定
        public const int CANT_PVP_REASON_LOCKED                          = 6;    // 玩家锁定
        public const int CANT_PVP_ROOM_LOCKED                            = 7;

        /// <summary>
        /// Rank-ban reasons run 0–6, and SS_TOP_PLAYER_NUM (7) is one past the last.
        /// SS_TOP_PLAYER_INVALID at 0 marks an unset entry.
        /// </summary>
        public const int SS_TOP_PLAYER_INVALID                           = 0;
        public const int SS_TOP_PLAYER_ENDLESS                           = 1; // 无尽挑战活动失败
        public const int SS_TOP_PLAYER_MULTPVE                           = 2; // 联机pve失败
        public const int SS_TOP_PLAYER_PVP                               = 3; // 数据不合法，对战失败
        public const int SS_TOP_PLAYER_FREEMOVE                          = 4;
        public const int SS_TOP_PLAYER_ALARM_TIMES                       = 5; // 预警军团次数排名
        public const int SS_TOP_PLAYER_ALARM_SPEED                       = 6; // 预警军团速度排名
        /// <summary>
        /// One past SS_TOP_PLAYER_ALARM_SPEED (6). A new reason takes 7 and this count moves to 8.
        /// </summary>
        public const int SS_TOP_PLAYER_NUM                               = 7; // 排行榜封禁原由人员数量

        /// <summary>
        /// Weapon skin states, title states and SKIN_STATE_* further down share one shape: 0 not
        /// owned, 1 owned, 2 equipped, 3 removed. The lists are separate constants with equal
        /// values.
        /// </summary>
        public const int WEAPON_SKIN_STATE_NO_BUY                        = 0;
        public const int WEAPON_SKIN_STATE_HAVE_BUY                      = 1;
        public const int WEAPON_SKIN_STATE_ON                            = 2;
        public const int WEAPON_SKIN_STATE_DEL                           = 3;

        /// <summary>
        /// Title states use the same 0–3 ladder as the skin states. A title at 2 is equipped, and
        /// one at 3 is gone.
        /// </summary>
        public const int TITLE_STATE_NOT_YET_GOT                         = 0; // 尚未获得
        public const int TITLE_STATE_HAVE_GOT                            = 1; // 已获得
        public const int TITLE_STATE_ON                                  = 2; // 装备
        public const int TITLE_STATE_DEL                                 = 3; // 已放弃，称号消失

        /// <summary>
        /// VIP_GIFT_NO_GET (0) and VIP_GIFT_HAVE_GET (1) mark whether the gift was taken, with 0 as
        /// the zero-filled default.
        /// </summary>
        public const int VIP_GIFT_NO_GET                                 = 0;    // vip登录附赠礼物状态（不用这种网络导入导出方式了）
        public const int VIP_GIFT_HAVE_GET                               = 1;

        /// <summary>
        /// 0 and 1 cover offline and plainly online, and values from 3 onward name what an online
        /// role is doing.
        /// </summary>
        public const int ROLE_OFF_LINE                                   = 0;
        public const int ROLE_ONLINE                                     = 1;
        /// <summary>
        /// Values 3–12 each name one activity state. A role in PvE is 4, not 1, so code that checks
        /// only ROLE_ONLINE misses roles in these states.
        /// </summary>
        public const int ROLE_ONLINE_IDIP                                = 3;//IDIP 指令操作禁止原因
        public const int ROLE_ONLINE_PVE                                 = 4;//角色正常游戏中
        public const int ROLE_ONLINE_CHLG                                = 5;//角色挑战之中
        public const int ROLE_ONLINE_PVP                                 = 6;//角色对战中
        public const int ROLE_ONLINE_TPVE                                = 7;//组队模式联机进行中
        public const int ROLE_ONLINE_MATCH                               = 8;//角色对战匹配中
        public const int ROLE_ONLINE_TEAM                                = 9;//角色对战匹配中
        public const int ROLE_ONLINE_ROOM_PVP                            = 10;//房间匹配中
        public const int ROLE_STAT_NUM                                   = 11;
        public const int ROLE_ONLINE_LM_MATCH                            = 12;//登神塔匹配中

        /// <summary>
        /// Powers of two from 0x01 to 0x40, one bit each, so several can be combined in one mask.
        /// FRI_ONLINE | FRI_PVP = 0x22 sets both the online and PvP bits. Test membership with AND;
        /// 0x7F covers all seven.
        /// </summary>
        public const int FRI_OFFLINE                                     = 0x01; // custom (client can only see enum 1, 2)
        public const int FRI_ONLINE                                      = 0x02; // custom//好友在线
        public const int FRI_PVE                                         = 0x04; // custom//PVE中
        public const int FRI_CHLG                                        = 0x08; // custom//挑战中
        public const int FRI_MULTIPVE                                    = 0x10; // custom//组队联机中
        public const int FRI_PVP                                         = 0x20; // custom//PVP中
        /// <summary>
        /// FRI_MANUAL takes bit 6 (0x40), the highest of the seven. A new flag takes 0x80.
        /// </summary>
        public const int FRI_MANUAL                                      = 0x40;

        /// <summary>
        /// 0 means outside a festival activity level and 1 inside, so a zero-filled field reads as
        /// outside.
        /// </summary>
        public const int OUT_FACTIVITY_CHLG                              = 0;
        public const int IN_FACTIVITY_CHLG                               = 1;  /// 0:节日活动关卡外，1:节日活动关卡内

        ////////////////////////////////////////////////////
        /// 各种操作返回码
        public const int RC_NOERR                                        = 0;
        /// <summary>
        /// 1000 is a return code, not a count. RC_NOERR (0) is the success value that any failure
        /// is compared against.
        /// </summary>
        public const int RC_NO_ROLEINDB                                  = 1000;
        
        ////////////////////////////////////////////////////
        /// 任务系统
        public const int TASKTYPE_DAILY                                  = 1;  // 任务类型之日常任务return
        /// <summary>
        /// Daily tasks are 1 and main-line tasks are 2.
        /// </summary>
        public const int TASKTYPE_MAINLINE                               = 2;  // 任务类型之主线任务return
        
        /// <summary>
        /// Zero marks a task list request as the first one, so a zero-filled flag reads as first.
        /// </summary>
        public const int TASKGETLIST_IS_FIRST_TIME                       = 0; // taskgetlist第一次
        
        /// <summary>
        /// Achievement states climb 1 → 2 → 3: on, finished, rewarded. A reward can only follow a
        /// finished state, so a value of 3 implies both earlier steps passed.
        /// </summary>
        public const int ACHIEVEMENT_STATE_ON                            = 1;  // 成就状态-开启
        public const int ACHIEVEMENT_STATE_FINISH                        = 2;  // 成就状态-达成
        public const int ACHIEVEMENT_STATE_REWARD                        = 3;  // 成就状态-已奖励
        /////////////////////////////////////////////////////
        /// 平台类型
        public const int    PLATFORM_WX                                  = 1;
        /// <summary>
        /// Platform types fall in two blocks: 1–3 and 1000–1004. A range test such as value &gt;=
        /// 1000 splits them.
        /// </summary>
        public const int    PLATFORM_QQ                                  = 2;
        public const int    PLATFORM_GUEST                               = 3; 
        /// <summary>
        /// The second block starts at 1000 and runs to PLATFORM_CALSARIA_GUEST (1004).
        /// </summary>
        public const int    PLATFORM_KAKAO                               = 1000;       
        public const int    PLATFORM_FACEBOOK                            = 1001;        
        public const int    PLATFORM_CALSARIA                              = 1002; // 登陆平台类型: 临时账号
        public const int    PLATFORM_KOREA_GUEST                         = 1003; // 登陆平台类型: 韩国临时账号
        public const int    PLATFORM_CALSARIA_GUEST                        = 1004; // 登陆平台类型: 泰国临时账号

        /// <summary>
        /// A separate numbering from PLATFORM_*. GA_PLATFORM_CALSARIA is 1, the same value as
        /// PLATFORM_WX.
        /// </summary>
        public const int    GA_PLATFORM_CALSARIA                           = 1; //calsaria 登陆类型
        /// <summary>
        /// GA_PLATFORM_* runs 1–4, so its values overlap PLATFORM_WX through PLATFORM_GUEST (1–3).
        /// A platform number only means something together with the list it was written from.
        /// </summary>
        public const int    GA_PLATFORM_BEETALK                          = 2; //beetalk 登陆类型
        public const int    GA_PLATFORM_FACEBOOK                         = 3; //facebook 登陆类型
        public const int    GA_PLATFORM_GUEST                            = 4; //快速登陆类型
        /////////////////////////////////////////////////////
        /// 设备类型
        public const int    DEVICE_TYPE_UNKNOWN                          = 0; // UNKNOWN
        /// <summary>
        /// Device types 0–2, with DEVICE_TYPE_UNKNOWN at 0 so a zero-filled field reads as unknown.
        /// </summary>
        public const int    DEVICE_TYPE_IOS                              = 1; // IOS
        public const int    DEVICE_TYPE_ANDROID                          = 2; // ANDROID
        ///分享送礼类型
        public const int    SHARE_IMAGE_PRESENT_VIGOR                    = 1; // 礼物礼包-体力     openid_charge_server元宝限制
        public const int    SHARE_IMAGE_PRESENT_EXCEED                   = 2; // 超出战力战定制     openid_charge_server元宝限制

        ////////////////////////////////////////////////////
        /// 好友类型

        ////////////////////////////////////////////////////
        /// 关系输状态
        public const int    ServerFriendStatus_GetOpenID                 = 1;//获取openID状态
        /// <summary>
        /// Five numbered states run 1–5, with ServerFriendStatus_Ready the highest.
        /// </summary>
        public const int    ServerFriendStatus_GetGID                    = 2;//获取GID状态
        public const int    ServerFriendStatus_GetGameData               = 3;//获取GameData状态
        public const int    ServerFriendStatus_GetCreateRole             = 4;
        /// <summary>
        /// Ready is 5, the highest of these status numbers.
        /// </summary>
        public const int    ServerFriendStatus_Ready                     = 5;//准备状态

        ////////////////////////////////////////////////////
        /// 赠送体力类型
        public const int    RefuseVigorStatus_Off                        = 0;//拒绝体力赠送开关信号
        /// <summary>
        /// Off is 0 and on is 1, so a zero-filled switch reads as accepting vigor gifts.
        /// </summary>
        public const int    RefuseVigorStatus_On                         = 1;

        ////////////////////////////////////////////////////
        /// 物品类型
        public const int    ITEM_TYPE_PROP                               = 1;

        //--------------------------------------------------
        // 玩家离线消息定义──────────────────────────────  
        public const int    ENM_ROLE_OFFLINE_MSG_TYPEID_UNDEF            = -1;    // 无效消息ID，用于初始化
        /// <summary>
        /// Real message types start at 1 and ENM_ROLE_OFFLINE_MSG_TYPEID_MAX is 300, so a valid
        /// type satisfies 1 &lt;= id &lt; 300. The -1 initial value fails that test by
        /// construction.
        /// </summary>
        public const int    ENM_ROLE_OFFLINE_MSG_TYPEID_TEST             = 1;     // 测试消息ID
        public const int    ENM_ROLE_OFFLINE_MSG_TYPEID_GIVE_BOX         = 2;     // 礼物宝箱
        public const int    ENM_ROLE_OFFLINE_MSG_TYPEID_ADDNEWBATTLEMAIl  = 3;    // 发送敌袭战报邮件
        /// <summary>
        /// Three hundred is an upper bound on type ids, not a count of types; only 1–3 are named
        /// here.
        /// </summary>
        public const int    ENM_ROLE_OFFLINE_MSG_TYPEID_MAX              = 300;
        ///////////////////////////////////////////////////////////////
        /// 对战类型
        public const int ENM_PVPTYPE_NORMAL                             = 0;   //  组队pvp对战
        /// <summary>
        /// PvP types run 0–5. ENM_BATTLETYPE_* below uses another numbering in which friend battles
        /// are 2, not 1, so a PvP type must not be stored where a battle type is expected.
        /// </summary>
        public const int ENM_PVPTYPE_FRIEND                             = 1;   //  好友对战
        public const int ENM_PVPTYPE_BOUNTY                             = 2;   //  赏金赛
        public const int ENM_PVPTYPE_FREEMOVE                           = 3;   // 自由移动PVP
        public const int ENM_PVPTYPE_LANSKOF                            = 4;// 英灵KOF
        public const int ENM_PVPTYPE_JOYMODE                            = 5;// JOYMODE

        ///////////////////////////////////////////////////////////////
        /// 战局类型
        public const int    ENM_BATTLETYPE_NULL                          = 0; // 待定
        /// <summary>
        /// Battle types run 0–5 with 0 as undecided. Friend is 2 here and ENM_PVPTYPE_FRIEND is 1,
        /// so the two lists need explicit mapping.
        /// </summary>
        public const int    ENM_BATTLETYPE_NORMAL                        = 1; // 常规对战
        public const int    ENM_BATTLETYPE_FRIEND                        = 2; // 好友对战
        public const int    ENM_BATTLETYPE_BOUNTY                        = 3; // 赏金赛
        public const int    ENM_BATTLETYPE_PVE                           = 4; // PVE战斗
        public const int    ENM_BATTLETYPE_ATTACKGID                     = 5; // 敌袭战斗

        ///////////////////////////////////////////////////////////////
        /// 战局状态
        public const int    ENM_BATTLE_STATUS_NULL                       = 0; // 待定
        /// <summary>
        /// Statuses climb 0 → 1 → 2 → 3 → 4 in the order of a battle's life, so a comparison such
        /// as status &gt;= ENM_BATTLE_STATUS_RUNING covers running and ended battles.
        /// </summary>
        public const int    ENM_BATTLE_STATUS_WAITMATCHRESULT            = 1; // 等待对战结果中
        public const int    ENM_BATTLE_STATUS_READY                      = 2; // 对战准备就绪
        public const int    ENM_BATTLE_STATUS_RUNING                     = 3; // 对战中
        public const int    ENM_BATTLE_STATUS_ENDBATTLE                  = 4; // 对战结束

        ///////////////////////////////////////////////////////////////
        /// 奖励周期
        public const int    EMPT_NULL                                    = 0; // 没有周期
        /// <summary>
        /// Periods 0–4. EMPT_NULL (0) means no repeat, and EMPT_TIME (4) is a single point in time
        /// rather than a cycle.
        /// </summary>
        public const int    EMPT_EVERYDAY                                = 1; // 每日
        public const int    EMPT_WEEKLY                                  = 2; // 每周
        public const int    EMPT_MONTHLY                                 = 3; // 每月
        public const int    EMPT_TIME                                    = 4; // 时间点

        ///////////////////////////////////////////////////////////////
        /// 离线事件常量
        public const int    ETAT_INVALID                                 = 0; // 离线事件状态：无效状态
        /// <summary>
        /// Event states run 0–4 with ETAT_INVALID at 0. ETAT_MAX (5) is one past the last.
        /// </summary>
        public const int    ETAT_SPEED_UP_BUILDING                       = 1; // 离线事件状态：离线建筑升级加速
        public const int    ETAT_NOTICE                                  = 2; // 离线事件状态：通用的logic send notice 离线的群发漂浮框通知
        public const int    ETAT_MAIL                                    = 3; // 离线事件状态：通用的logic send mail 用于给离线玩家发送邮件    
        public const int    ETAT_PERIOD_MESSAGE                          = 4; // 离线事件状态：通用的周期消息处理
        /// <summary>
        /// One past ETAT_PERIOD_MESSAGE (4). A new event state takes 5 and this bound moves to 6.
        /// </summary>
        public const int    ETAT_MAX                                     = 5;

        ////////////////////////////////////////////////////////////////
        // res增加操作原因
        public const int    RES_OP_REASON_NULL                           = 0;
        /// <summary>
        /// Reason codes for resource changes run 1–43, then 49 onward. 0 means no reason, 10000
        /// marks composing, and the entries between RES_OP_REASON_PRODUCE_BEGIN and
        /// RES_OP_REASON_PRODUCE_END form their own range.
        /// </summary>
        public const int    RES_OP_REASON_FIRST_MEET_GIFT                = 1;
        public const int    RES_OP_REASON_DAILY_LOGIN_REWARD             = 2;
        public const int    RES_OP_REASON_VIP_GIFT                       = 3;
        public const int    RES_OP_REASON_CHARGE_GIFT                    = 4;
        public const int    RES_OP_REASON_ACTIVITY_GIFT                  = 5;
        public const int    RES_OP_REASON_LOTTERY_GIFT                   = 6;
        public const int    RES_OP_REASON_MONTHLY_CARD_GIFT              = 7;
        public const int    RES_OP_REASON_WEEKLY_CARD_GIFT               = 8;
        public const int    RES_OP_REASON_ACTIVITY                       = 9;
        public const int    RES_OP_REASON_CHARGE                         = 10;
        public const int    RES_OP_REASON_GIFT_PACK                      = 11;
        public const int    RES_OP_REASON_BUY_GOLD                       = 12;
        public const int    RES_OP_REASON_CHLG                           = 13;
        public const int    RES_OP_REASON_LEVEL                          = 14;
        public const int    RES_OP_REASON_SELL                           = 15;
        public const int    RES_OP_REASON_MAIN_TASK                      = 16;
        public const int    RES_OP_REASON_DAILY_TASK                     = 17;
        public const int    RES_OP_REASON_FRIEND_SYS                     = 18;
        public const int    RES_OP_REASON_DISMISS                        = 19;
        public const int    RES_OP_REASON_WELFARE                        = 20;
        public const int    RES_OP_REASON_SYS_GIFT                       = 21;
        public const int    RES_OP_REASON_FOR_TEST                       = 22;
        public const int    RES_OP_REASON_MAIL                           = 23;
        public const int    RES_OP_REASON_PVP                            = 24;
        public const int    RES_OP_REASON_PAY_RETRY                      = 25;
        public const int    RES_OP_REASON_SWEEP                          = 26;
        public const int    RES_OP_REASON_CHLG_TOP_AWARD                 = 27;
        public const int    RES_OP_REASON_SEVENTASK                      = 28;
        public const int    RES_OP_REASON_AQ_ADD                         = 29;
        public const int    RES_OP_REASON_USR_GIFT_TYPE1                 = 30;
        public const int    RES_OP_REASON_USR_GIFT_TYPE2                 = 31;
        public const int    RES_OP_REASON_USR_GIFT_TYPE3                 = 32;
        public const int    RES_OP_REASON_COMPOSE_WEAPON                 = 33;
        public const int    RES_OP_REASON_ACHIEVEMENT                    = 34;
        public const int    RES_OP_REASON_COMSUMRAIDS                    = 35;
        public const int    RES_OP_REASON_WEAPON_DRAW_GET                = 36;
        public const int    RES_OP_REASON_WEAPON_DECOMPOSE_GET           = 37;
        public const int    RES_OP_REASON_WEAPON_COMPOSE_GET             = 38;
        public const int    RES_OP_REASON_MULTIPVE_PROPDROP              = 39;
        public const int    RES_OP_REASON_MULTPVE_TOP_AWARD              = 40;
        public const int    RES_OP_REASON_MULTIPVE_GOLD_AWARD            = 41;
        public const int    RES_OP_REASON_OLDERTASK                      = 42;
        public const int    RES_OP_REASON_ANNIVERSARY                    = 43;

        /// <summary>
        /// No constant here takes 44–48. RES_OP_REASON_PRODUCE_ETC at 49 stands just below the run
        /// that starts at 50.
        /// </summary>
        public const int    RES_OP_REASON_PRODUCE_ETC                    = 49;


        /// <summary>
        /// Reasons 50–100 follow one another with no gaps. Many name a spending action (upgrade,
        /// buy, reborn), in contrast to the gains listed before 49.
        /// </summary>
        public const int    RES_OP_REASON_PILOT_FIFTY                    = 50;
        public const int    RES_OP_REASON_UPGRADE_WEAPON_LEVEL           = 51;
        public const int    RES_OP_REASON_PROMOTE_WEAPON_QUALITY         = 52;
        public const int    RES_OP_REASON_UPGRADE_WEAPON_PART            = 53;
        public const int    RES_OP_REASON_UPGRADE_ROLE_ARMOR             = 54;
        public const int    RES_OP_REASON_PROMOTE_LANSQUENET_QUALITY     = 55;
        public const int    RES_OP_REASON_UPGRADE_LANSQUENET_LEVEL       = 56;
        public const int    RES_OP_REASON_UPGRADE_LANSQUENET_ARMOR       = 57;
        public const int    RES_OP_REASON_UPGRADE_VEHICLE_LEVEL          = 58;
        public const int    RES_OP_REASON_STRENGTHEN_VEHICLE_ATTR        = 59;
        
        public const int    RES_OP_REASON_UNLOCK_LANSQUENET_SOCK         = 60;
        public const int    RES_OP_REASON_EMPLOY_LANSQUENET              = 61;
        public const int    RES_OP_REASON_MAIN_SHOP                      = 62;
        public const int    RES_OP_REASON_PVP_SHOP                       = 63;
        public const int    RES_OP_REASON_CHLG_SHOP                      = 64;
        public const int    RES_OP_REASON_REFRESH_PVP_SHOP               = 65;
        public const int    RES_OP_REASON_LOTTERY                        = 66;
        public const int    RES_OP_REASON_BUY_VIGOR                      = 67;
        public const int    RES_OP_REASON_CHLG_REBORN                    = 68;
        public const int    RES_OP_REASON_CHLG_RESET                     = 69;
        public const int    RES_OP_REASON_LEVEL_RESET                    = 70;
        public const int    RES_OP_REASON_CONSUME                        = 71;
        public const int    RES_OP_REASON_BLESS                          = 72;
        public const int    RES_OP_REASON_HIRE_FRIEND                    = 73;
        public const int    RES_OP_REASON_WEAPON_EXPIRED                 = 74;
        public const int    RES_OP_REASON_PVP_USE_ITEM                   = 75;
        public const int    RES_OP_REASON_AQ_DEL                         = 76;
        public const int    RES_OP_REASON_TRANSFER_ROLE                  = 77;
        public const int    RES_OP_REASON_FESTIVAL_CHEST_ON              = 78;
        public const int    RES_OP_REASON_FESTIVAL_REBORN                = 79;
        public const int    RES_OP_REASON_ZONE_CHAT                      = 80;
        public const int    RES_OP_REASON_WEAPON_DRAW                    = 81;
        public const int    RES_OP_REASON_WEAPON_DECOMPOSE               = 82;
        public const int    RES_OP_REASON_WEAPON_COMPOSE                 = 83;
        public const int    RES_OP_REASON_MTT_SIGNUP                     = 84;
        public const int    RES_OP_REASON_SHAKE_REWARD                   = 85;
        public const int    RES_OP_REASON_GUILD_AWARD                    = 86;
        public const int    RES_OP_REASON_ROLE_RENAME                    = 87;
        public const int    RES_OP_REASON_GUILD_RENAME                   = 88;
        public const int    RES_OP_REASON_GUILD_ACTION                   = 89;
        public const int    RES_OP_REASON_EQUIP_SCHEME                   = 90;
        public const int    RES_OP_REASON_ARMER_SHOP                     = 91;
        public const int    RES_OP_REASON_FREE_MOVE_LADDER_AWARD        = 92;
        public const int    RES_OP_REASON_FREE_MOVE_RANK_AWARD           = 93;
        public const int    RES_OP_REASON_GUILD_SHOP                     = 94;
        public const int    RES_OP_REASON_LMRANK_AWARD                   = 95;
        public const int    RES_OP_REASON_GUILD_CONSUM                   = 96; // 消耗公会专款
        public const int    RES_OP_REASON_UPGRADE_ONECLICK_LANS          = 97;
        public const int    RES_OP_REASON_BET_SOLO_PAY                   = 98;
        public const int    RES_OP_REASON_CONSUME_ETC                    = 99;
        /// <summary>
        /// RES_OP_REASON_PILOT_HUNDRED at 100 closes the 50–100 run, just as
        /// RES_OP_REASON_PILOT_FIFTY opens it at 50.
        /// </summary>
        public const int    RES_OP_REASON_PILOT_HUNDRED                  = 100;

        /// <summary>
        /// Reasons 102–110 lie between PRODUCE_BEGIN (101) and PRODUCE_END (500). A test BEGIN &lt;
        /// reason &lt; END picks them out and leaves 111–499 free for new entries of this range.
        /// </summary>
        public const int    RES_OP_REASON_PRODUCE_BEGIN                  = 101;
        public const int    RES_OP_REASON_LM_GRADE_AWARD                 = 102;
        public const int    RES_OP_REASON_LM_GOD_AWARD                   = 103;
        public const int    RES_OP_REASON_GUILD_LIVENESS_GIFT            = 104;
        public const int    RES_OP_REASON_ALARM_TASK                     = 105;   // 预警任务领取
        public const int    RES_OP_REASON_BACKFLOW_TASK                  = 106;   // 回流任务领取任务奖励
        public const int    RES_OP_REASON_NEWER_SHOP                     = 107;   // 新手周期性商店积分兑换物品
        public const int    RES_OP_REASON_BLESSING_ACT                   = 108;   // 参与庆典活动预约获得的奖励，兑换物（限购）
        public const int    RES_OP_REASON_CRUSADE                        = 109;   // 十字军挑战奖励
        public const int    RES_OP_REASON_BET_SOLO                       = 110;   // 百万竞技活动奖励

        /// <summary>
        /// Upper bound of the produce range. New produce reasons must stay below 500 to pass the
        /// range test.
        /// </summary>
        public const int    RES_OP_REASON_PRODUCE_END                    = 500;

        /// <summary>
        /// 10000 lies far outside every range above, so no range test on 0–500 ever catches it.
        /// </summary>
        public const int    RES_OP_REASON_COMPOSE                        = 10000;

        ////////////////////////////////////////////////////////////////
        // exp增加操作原因
        public const int    XP_OP_REASON_NULL                            = 0;
        /// <summary>
        /// Experience reasons 0–6, separate from the resource reasons above even where the numbers
        /// coincide; XP_OP_REASON_GM is 3 while RES_OP_REASON_VIP_GIFT is also 3.
        /// </summary>
        public const int    XP_OP_REASON_ADD_BUILDING                    = 1;
        public const int    XP_OP_REASON_UPGRADE_BUILDING                = 2;
        public const int    XP_OP_REASON_GM                              = 3;
        public const int    XP_OP_REASON_ACHIEVE                         = 4;
        public const int    XP_OP_REASON_TASK                            = 5;
        public const int    XP_OP_REASON_REMOVE_DEBRIS                   = 6;

        ////////////////////////////////////////////////////////////////
        // Trophy增加操作原因
        public const int    Trophy_OP_REASON_NULL                        = 0;
        /// <summary>
        /// Trophy reasons pair wins and losses: PvP win 1 and fail 2, bounty win 3 and fail 4, plus
        /// 5 for GM changes.
        /// </summary>
        public const int    Trophy_OP_REASON_PVPWIN                      = 1;
        public const int    Trophy_OP_REASON_PVPFAIL                     = 2;
        public const int    Trophy_OP_REASON_BOUNTYWIN                   = 3;
        public const int    Trophy_OP_REASON_BOUNTYFAIL                  = 4;
        public const int    Trophy_OP_REASON_GM                          = 5;

        ///////////////////////////////////////////////////////////
        public const int    PVP_RESULT_PVP_LOSE                          = 0;
        /// <summary>
        /// Lose is 0 and win is 1, so a result field reads as a win flag.
        /// </summary>
        public const int    PVP_RESULT_PVP_WIN                           = 1;

        //////////////////////////////////////////////////////////////////
        /// 邮件类型
        public const int    MAIL_TYPE_FRIEND_PRESENT_VIGOR               = 1;
        /// <summary>
        /// Mail types run 1–44 with no gaps. A new type takes 45.
        /// </summary>
        public const int    MAIL_TYPE_ACTIVITY_AWARD                     = 2;
        public const int    MAIL_TYPE_IDIP_AWARD                         = 3;
        public const int    MAIL_TYPE_SYS_NOTICE                         = 4;
        public const int    MAIL_TYPE_BAG_FULL                           = 5;
        public const int    MAIL_TYPE_EXP_RETURN                         = 6;
        public const int    MAIL_TYPE_PVP_EXP                            = 7;
        public const int    MAIL_TYPE_FRIEND_HELP_FIGHT                  = 8;
        public const int    MAIL_TYPE_PVP_USE_ITEM                       = 9;
        public const int    MAIL_TYPE_USR_GIFT_FEEDBACK                  = 10;
        public const int    MAIL_TYPE_USR_GIFT_ETC                       = 11;
        public const int    MAIL_TYPE_PVP_ANTI_CHEAT                     = 12;
        public const int    MAIL_TYPE_SEASON_AWARD                       = 13;
        public const int    MAIL_TYPE_USR_GIFT_TYPE1                     = 14;
        public const int    MAIL_TYPE_USR_GIFT_TYPE2                     = 15;
        public const int    MAIL_TYPE_USR_GIFT_TYPE3                     = 16;
        public const int    MAIL_TYPE_PVE_SYS_DATA                       = 17;
        public const int    MAIL_TYPE_PVE_USR_DATA                       = 18;
        public const int    MAIL_TYPE_CHLG_FRIEND_TOP_AWARD              = 19;
        public const int    MAIL_TYPE_MULTPVE_FRIEND_TOP_AWARD           = 20;
        public const int    MAIL_TYPE_PVE_SYS_END_NOTIFY                 = 21;
        public const int    MAIL_TYPE_MTT_HISTORY_DATA                   = 22;
        public const int    MAIL_TYPE_MTTGAME_SIGNUOUT                   = 23;
        public const int    MAIL_TYPE_MTTGAME_WITHDRAW                   = 24;
        public const int    MAIL_TYPE_MTTGAME_RESULT                     = 25;
        public const int    MAIL_TYPE_PLATVIP_GIFT                       = 26;
        public const int    MAIL_TYPE_GUILD_RANK_AWARD                   = 27;
        public const int    MAIL_TYPE_GIFT_INVITATION_ACCEPT_AWARD       = 28;
        public const int    MAIL_TYPE_PVP_SYS_END_NOTIFY                 = 29;
        public const int    MAIL_TYPE_MONTH_SIGN                         = 30;
        public const int    MAIL_TYPE_GIFT_INVITATION_RECEIVE_AWARD      = 31;
        public const int    MAIL_TYPE_LBS_SHAKE_AWARD                    = 32;
        public const int    MAIL_TYPE_FREEMOVE_LADDER_REWARD             = 33;
        public const int    MAIL_TYPE_FREEMOVE_RANK_REWARD               = 34;
        public const int    MAIL_TYPE_LM_RANK_REWARD                     = 35;
        public const int    MAIL_TYPE_PLAT_LOGIN_REWARD                  = 36;
        public const int    MAIL_TYPE_LM_GRADE_REWARD                    = 37;
        public const int    MAIL_TYPE_LM_GOD_REWARD                      = 38;
        public const int    MAIL_TYPE_SAVE_PLAYER_DAILY_AWARD            = 39;
        public const int    MAIL_TYPE_SAVE_PLAYER_AWARD                  = 40;
        public const int    MAIL_TYPE_BLESSING_AWARD                     = 41;
        public const int    MAIL_TYPE_ALARM_SYSTEM_TASK_AWARD            = 42;   // 预警系统任务奖励
        public const int    MAIL_TYPE_ALARM_TIMES_RANK_REWARD            = 43;   // 预警任务次数排行奖励
        public const int    MAIL_TYPE_ALARM_SPEED_RANK_REWARD            = 44;   // 预警任务速度排行奖励
        

        /// <summary>
        /// Multiplayer PvE values 1–4 name vigor, base experience, challenge count and gold award
        /// as separate items.
        /// </summary>
        public const int    MULTIPVE_VIGOR                               = 1;
        public const int    MULTIPVE_BASEEXP                             = 2;
        public const int    MULTIPVE_CHLGTIMES                           = 3;
        public const int    MULTIPVE_GOLDAWARD                           = 4;

        /// <summary>
        /// Mail categories 1–3 are separate from the 1–44 mail types above. A mail has a type from
        /// that list and a category from this one.
        /// </summary>
        public const int    MAIL_COMMTYPE_SYS                            = 1;
        public const int    MAIL_COMMTYPE_FRIEND                         = 2;
        public const int    MAIL_COMMTYPE_MUSTREAD                       = 3;

        //////////////////////////////////////////////////////////////////
        ///离线事件
        //////////////////////////////////////////////////////////////////
        public const int    OflnEvtType_AddFriReq                        = 0;
        /// <summary>
        /// Offline event types run 0–11 and OflnEvtType_Num (12) is one past the last. Types 11 and
        /// 10 both carry the same LM comment but are distinct values.
        /// </summary>
        public const int    OflnEvtType_AddFriRes                        = 1;
        public const int    OflnEvtType_DelFriReq                        = 2;//删除好友通知
        public const int    OflnEvtType_ChangeRes                        = 3;//资源变化通知
        public const int    OflnEvtType_ConsumZCItem                     = 4;
        public const int    OflnEvtType_InvOffFriReq                     = 5;
        public const int    OflnEvtType_AcceptInvitation                 = 6;//礼包邀请
        public const int    OflnEvtType_BanChatRoleReq                   = 7;//禁言
        public const int    OflnEvtType_PlayerSaved                      = 8; // 召回玩家邀请
        public const int    OflnEvtType_RankResult                       = 9;   // 预警进军速度排名达成
        public const int    OflnEvtType_GunGodRank                       = 10;   // 登神塔
        public const int    OflnEvtType_LmGrade                          = 11;   // 登神塔
        /// <summary>
        /// One past OflnEvtType_LmGrade (11). Per-type arrays need 12 entries, and a new type takes
        /// 12.
        /// </summary>
        public const int    OflnEvtType_Num                              = 12;

        //////////////////////////////////////////////////////////////////
        ///抽奖系统
        //////////////////////////////////////////////////////////////////
        public const int    LOTTERY_TYPE_GOLD                            = 1;
        /// <summary>
        /// Three lottery types. LOTTERY_TYPE_GOLD_ONE to LOTTERY_TYPE_DIAMOND_TEN further down use
        /// the same 1–2 values for a different split, so the two lists do not translate one to one.
        /// </summary>
        public const int    LOTTERY_TYPE_DIAMOND                         = 2;
        public const int    LOTTERY_TYPE_EXPENSIVE                       = 3; // 昂贵抽奖

        /// <summary>
        /// One draw is class 1 and ten draws are class 2. The class is not the number of draws.
        /// </summary>
        public const int    LOTTERY_CLASS_ONE                            = 1;
        public const int    LOTTERY_CLASS_TEN                            = 2;

        public const int    LOTTERY_CONTINUE_NULL                        = 0; // 不可连续
        public const int    LOTTERY_CONTINUE_YES                         = 1; // 可连续

        /// <summary>
        /// Mutex draws are 1 and independent draws are 2, so 0 is free to mean unset.
        /// </summary>
        public const int    LOTTERY_RANDOM_MUTEX                         = 1;
        public const int    LOTTERY_RANDOM_INDEPENDENT                   = 2;

        //////////////////////////////////////////////////////////////////
        ///战备增益类型
        //////////////////////////////////////////////////////////////////
        public const int    WAR_BLESSING_SYS_TYPE_PASS                   = 0;    //pve加成
        /// <summary>
        /// Bless systems 0–4 with MAX_BLESS_SYSTEM_NUM (5) one past the last, so arrays indexed by
        /// system need five slots and no offset.
        /// </summary>
        public const int    WAR_BLESSING_SYS_TYPE_VEHICLE                = 1;    //战车加成
        public const int    WAR_BLESSING_SYS_TYPE_CHLG                   = 2;    //无尽加成
        public const int    WAR_BLESSING_SYS_TYPE_MUTIL_PLAYER_CHLG      = 3; //联机加成
        public const int    WAR_BLESSING_SYS_TYPE_CRUSADE                = 4; //十字军加成
        /// <summary>
        /// One past WAR_BLESSING_SYS_TYPE_CRUSADE (4). A new system takes 5 and this moves to 6.
        /// </summary>
        public const int    MAX_BLESS_SYSTEM_NUM                         = 5;

        //////////////////////////////////////////////////////////////////
        ///兑换商店
        //////////////////////////////////////////////////////////////////
        public const int    SHOP_TYPE_GEM_DEFINE                         = 1;
        /// <summary>
        /// Shop types 1–15 line up one for one with BUY_TYPE_* (1–15) in the operation block: GEM
        /// 1, GOLD 2, VIGOR 3 and so on through WEAPON_SKIN 15. Keep both lists in step when adding
        /// a type.
        /// </summary>
        public const int    SHOP_TYPE_GOLD_DEFINE                        = 2;
        public const int    SHOP_TYPE_VIGOR_DEFINE                       = 3;
        public const int    SHOP_TYPE_ATTRPOINT_DEFINE                   = 4;
        public const int    SHOP_TYPE_WEAPON_DEFINE                      = 5;
        public const int    SHOP_TYPE_LANSQUENET_DEFINE                  = 6;
        public const int    SHOP_TYPE_CONSUM_DEFINE                      = 7;
        public const int    SHOP_TYPE_WAR_BLESSIN_DEFINEG                = 8;
        public const int    SHOP_TYPE_GIFT_PACKAGE_DEFINE                = 9;
        public const int    SHOP_TYPE_FRAGMENT_DEFINE                    = 10;
        public const int    SHOP_TYPE_MATERIAL_DEFINE                    = 11;
        public const int    SHOP_TYPE_SKIN                               = 12;
        public const int    SHOP_TYPE_SKIPCHLG                           = 13;
        public const int    SHOP_TYPE_ARMER                              = 14;
        public const int    SHOP_TYPE_WEAPON_SKIN                        = 15;

        /// <summary>
        /// 0 is a normal shop entry. 1 and 2 are single bits, and 3 below sets both of them.
        /// </summary>
        public const int    SHOP_ACTIVITY_TYPE_NOMAL                     = 0;
        public const int    SHOP_ACTIVITY_TYPE_COUNT_LIMIT               = 1;
        public const int    SHOP_ACTIVITY_TYPE_BUY_COUNT_LIMIT           = 2;
        /// <summary>
        /// 3 equals SHOP_ACTIVITY_TYPE_COUNT_LIMIT (1) | SHOP_ACTIVITY_TYPE_BUY_COUNT_LIMIT (2), so
        /// code that tests each bit with AND treats this entry as carrying both limits.
        /// </summary>
        public const int    SHOP_ACTIVITY_TYPE_BUY_COUNT_AND_TOTAL_COUNT_LIMIT = 3;

        /// <summary>
        /// Normal 0, new 1, hot 2. The zero-filled value is the plain state.
        /// </summary>
        public const int    SHOP_STATUS_NOMAL                            = 0;
        public const int    SHOP_STATUS_NEW                              = 1;
        public const int    SHOP_STATUS_HOT                              = 2;

        /// <summary>
        /// Gift kinds run 1–28 with no gaps, so a new kind takes 29.
        /// </summary>
        public const int    SHOP_GIFT_NEW_PLAYER                         = 1;
        public const int    SHOP_GIFT_VIP                                = 2;
        public const int    SHOP_GIFT_OPERATION                          = 3;
        public const int    SHOP_GIFT_RECRUIT                            = 4;
        public const int    SHOP_GIFT_EXP                                = 5;
        public const int    SHOP_GIFT_SHOTGUN                            = 6;
        public const int    SHOP_GIFT_MACHINE_CARBINE                    = 7;
        public const int    SHOP_GIFT_MACHINE_GUN                        = 8;
        public const int    SHOP_GIFT_SNIPER                             = 9;
        public const int    SHOP_GIFT_GREENWEAOPN                        = 10;
        public const int    SHOP_GIFT_BLUEWEAOPN                         = 11;
        public const int    SHOP_GIFT_PURPLEWEAOPN                       = 12;
        public const int    SHOP_GIFT_ORANGEWEAOPN                       = 13;
        public const int    SHOP_GIFT_GREENGOODS                         = 14;
        public const int    SHOP_GIFT_BLUEGOODS                          = 15;
        public const int    SHOP_GIFT_PURPLEGOODS                        = 16;
        public const int    SHOP_GIFT_ORANGEGOODS                        = 17;
        public const int    SHOP_GIFT_CD_GOLD                            = 18;
        public const int    SHOP_GIFT_CD_DIAMOND                         = 19;
        public const int    SHOP_GIFT_EQUIP                              = 20;
        public const int    SHOP_GIFT_WEAPON_EXP                         = 21;
        public const int    SHOP_GIFT_LANSQUENET_EXP                     = 22;
        public const int    SHOP_GIFT_VEHICLE_EXP                        = 23;
        public const int    SHOP_GIFT_GOLD                               = 24;
        public const int    SHOP_GIFT_COMPLEX                            = 25;
        public const int    SHOP_GIFT_VIP_EQUIP                          = 26;
        public const int    SHOP_GIFT_VIP_EXP                            = 27;
        public const int    SHOP_GIFT_VIP_PARTS                          = 28;  //vip零件礼包

        /// <summary>
        /// Cycle type 0 means no cycle and 1 a daily cycle. SHOP_BUY_TYPE_* below uses the same 0/1
        /// for a separate field.
        /// </summary>
        public const int    SHOP_CYCLETYPE_NOT_CYCLE                     = 0;
        public const int    SHOP_CYCLETYPE_DAILY_CYCLE                   = 1;
        /// <summary>
        /// Normal purchase is 0 and the daily purchase is 1, so a zero-filled buy type is the
        /// normal one.
        /// </summary>
        public const int    SHOP_BUY_TYPE_NORMAL                         = 0;
        public const int    SHOP_BUY_TYPE_DAILY                          = 1; //每日一元
        // 小红点
        public const int    SHOP_TIPS_TYPE_NEW                           = 1;
        /// <summary>
        /// Tip types run 1–39 with no gaps. Most come in HOT/NEW pairs for one shop area; 15–18, 30
        /// and 31–32 stand alone.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_HOT                           = 2;
        public const int    SHOP_TIPS_TYPE_LOTTERY_NEW                   = 3;
        public const int    SHOP_TIPS_TYPE_LOTTERY_HOT                   = 4;
        public const int    SHOP_TIPS_TYPE_ITEM_HOT                      = 5;
        public const int    SHOP_TIPS_TYPE_ITEM_NEW                      = 6;
        public const int    SHOP_TIPS_TYPE_WEAPON_HOT                    = 7;
        public const int    SHOP_TIPS_TYPE_WEAPON_NEW                    = 8;
        public const int    SHOP_TIPS_TYPE_LAUSQUENETS_HOT               = 9;
        public const int    SHOP_TIPS_TYPE_LAUSQUENETS_NEW               = 10;
        public const int    SHOP_TIPS_TYPE_CONSUM_HOT                    = 11;
        public const int    SHOP_TIPS_TYPE_CONSUM_NEW                    = 12;
        public const int    SHOP_TIPS_TYPE_GIFT_PACKAGE_HOT              = 13;
        public const int    SHOP_TIPS_TYPE_GIFT_PACKAGE_NEW              = 14;
        public const int    SHOP_TIPS_TYPE_ADVERT_WEAPON                 = 15;
        public const int    SHOP_TIPS_TYPE_ADVERT_LAUSQUENETS            = 16;
        public const int    SHOP_TIPS_TYPE_ADVERT_CONSUM                 = 17;
        public const int    SHOP_TIPS_TYPE_ADVERT_GIFT_PACKAGE           = 18;

        /// <summary>
        /// 19–23 each name one shop area without a HOT/NEW split.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_ACT_POINT                     = 19; //记分点兑换商店小红点
        public const int    SHOP_TIPS_TYPE_RECHARGE                      = 20; //充值商店商品小红点
        public const int    SHOP_TIPS_TYPE_RECHARGE_RETURN               = 21; //返佣商店商品小红点
        public const int    SHOP_TIPS_TYPE_TARGET_RPACTICE_GEM           = 22; //钻石靶场商店小红点
        public const int    SHOP_TIPS_TYPE_TARGET_RPACTICE_GOLD          = 23; //金币靶场商店小红点

        /// <summary>
        /// 24 and 25 are a HOT/NEW pair for single items.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_ONE_ITEM_HOT                  = 24;
        public const int    SHOP_TIPS_TYPE_ONE_ITEM_NEW                  = 25;

        /// <summary>
        /// 26–29 cover the in-battle shop and its entrance, each with NEW before HOT.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_PK_SHOP_NEW                   = 26; //对战内商店有新商品小红点
        public const int    SHOP_TIPS_TYPE_PK_SHOP_HOT                   = 27; //对战内商店有热销小红点
        public const int    SHOP_TIPS_TYPE_PK_SHOP_ENTRACE_NEW           = 28; //对战内商店入口有新商品小红点
        public const int    SHOP_TIPS_TYPE_PK_SHOP_ENTRACE_HOT           = 29; //对战内商店入口有热销小红点
        public const int    SHOP_TIPS_TYPE_PK_SHOP_TIPS                  = 30; //对战性内商店跑马灯

        /// <summary>
        /// 31 and 32 mark the two loading-screen ads, and 33–35 the appearance shop.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_LOADING_BG_AD                 = 31; //loading界面大图广告
        public const int    SHOP_TIPS_TYPE_LOADING_FG_AD                 = 32; //loading界面广告牌
        public const int    SHOP_TIPS_TYPE_AVATAR_SHOP_NEW               = 33;   // 外观商店有新皮肤
        public const int    SHOP_TIPS_TYPE_AVATAR_SHOP_HOT               = 34;   // 外观商店有热销皮肤
        public const int    SHOP_TIPS_TYPE_AVATAR_SHOP_TIPS              = 35;   // 外观商店气泡提示

        /// <summary>
        /// 36–39 repeat the in-battle shop's entrance and goods pattern for the challenge shop.
        /// </summary>
        public const int    SHOP_TIPS_TYPE_CHLG_SHOP_ENTRACE_NEW            = 36; //挑战内商店入口有新商品小红点
        public const int    SHOP_TIPS_TYPE_CHLG_SHOP_ENTRACE_HOT            = 37; //挑战内商店入口有热销小红点
        public const int    SHOP_TIPS_TYPE_CHLG_SHOP_NEW                    = 38; //挑战内商店商品有热销小红点
        public const int    SHOP_TIPS_TYPE_CHLG_SHOP_HOT                    = 39; //挑战内商店商品有热销小红点

        //////////////////////////////////////////////////////////////////
        ///活动类型
        //////////////////////////////////////////////////////////////////
        public const int    ACTIVITY_TYPE_UNVALID                        = 0;
        /// <summary>
        /// Activity types run from 1 to 67. No constant takes 10 or 60, and ACTIVITY_TYPE_MAX (100)
        /// bounds the numbering, leaving 68–99 for new types.
        /// </summary>
        public const int    ACTIVITY_TYPE_FIRSTPAYCASH                   = 1;
        public const int    ACTIVITY_TYPE_LOTTERYREWARD                  = 2;
        public const int    ACTIVITY_TYPE_LOGINREWARD                    = 3;
        public const int    ACTIVITY_TYPE_THROUGHPASS                    = 4;
        public const int    ACTIVITY_TYPE_SXTHROUGHPASS                  = 5;
        public const int    ACTIVITY_TYPE_JOINPK                         = 6;
        public const int    ACTIVITY_TYPE_PKWIN                          = 7;
        public const int    ACTIVITY_TYPE_PASSDOUBLEEXP                  = 8;
        public const int    ACTIVITY_TYPE_ADDRECENDLESSSCORE             = 9;
        /// <summary>
        /// 11 follows 9 here; no activity type in this list is numbered 10.
        /// </summary>
        public const int    ACTIVITY_TYPE_CONSUMEREWARD                  = 11;
        public const int    ACTIVITY_TYPE_ROLEUPGRADE                    = 12;
        public const int    ACTIVITY_TYPE_WEAPONUPGRADE                  = 13;
        public const int    ACTIVITY_TYPE_LANSQUENETUPGRADE              = 14;
        public const int    ACTIVITY_TYPE_TOTALLOGIN                     = 15;
        public const int    ACTIVITY_TYPE_NEWLOGIN                       = 16;
        public const int    ACTIVITY_TYPE_EMPLOYFRIEND                   = 17;
        public const int    ACTIVITY_TYPE_CHALLENGE                      = 18;
        public const int    ACTIVITY_TYPE_PASSMONEY                      = 19;
        public const int    ACTIVITY_TYPE_PVPSCORE                       = 20;
        public const int    ACTIVITY_TYPE_CHLGTHROUGHPASS                = 21;
        /// <summary>
        /// Types 22 and 41 both name a lottery discount, one plain and one continuous.
        /// </summary>
        public const int    ACTIVITY_TYPE_CLOTTERY_DISCOUNT              = 22; // 昂贵抽奖打折
        public const int    ACTIVITY_TYPE_PAYCASH_REWARD                 = 23; // 累积充值
        public const int    ACTIVITY_TYPE_ACCUMUL_PAYCASH_REWARD         = 24; // 累计充值领奖
        public const int    ACTIVITY_TYPE_WEAPONUPGRADE_TOXX             = 25; // 武器升级到某个级别（策划配置）
        public const int    ACTIVITY_TYPE_LANSQUENETUPGRADE_TOXX         = 26; // 英灵升级到某个级别（策划配置）
        public const int    ACTIVITY_TYPE_REGRESSION_REWARD              = 27; // 玩家归来活动
        public const int    ACTIVITY_TYPE_CHLG_LEVEL                     = 28; // 挑战战区到达层数
        public const int    ACTIVITY_TYPE_UPDATEVERSION_REWARD           = 29;   // 更新版本奖励
        public const int    ACTIVITY_TYPE_FREEMOVE_PVP_OPEN              = 30;   // 自由移动pvp开启活动
        public const int    ACTIVITY_TYPE_LOTTERY_WEIGHT_UP              = 31;
        public const int    ACTIVITY_TYPE_CD_GIFT                          = 32;
        public const int    ACTIVITY_TYPE_FESTIVAL                       = 33;
        public const int    ACTIVITY_TYPE_PVETEAM_CLOSE                  = 34;
        public const int    ACTIVITY_TYPE_PVETEAM_REWARD                 = 35;
        public const int    ACTIVITY_TYPE_PVETEAM_SCORE                  = 36; //联机化积分双倍
        public const int    ACTIVITY_TYPE_ONLINE_REWARD                  = 37;
        public const int    ACTIVITY_TYPE_JOIN_MTTGAME                   = 38;   // 参加登神塔决赛
        public const int    ACTIVITY_TYPE_CHLG_SPECIALDROP               = 39; //挑战特殊掉落
        public const int    ACTIVITY_TYPE_PVETEAM_SPECIALDROP            = 40; //联机特殊掉落
        public const int    ACTIVITY_TYPE_CLOTTERY_DISCOUNT_CONTINUE     = 41; //持续抽奖
        public const int    ACTIVITY_TYPE_CASH_BONUS                     = 42; //兑换红包
        public const int    ACTIVITY_TYPE_OLDER_TASK                     = 43; // 资深玩家回归       
        public const int    ACTIVITY_TYPE_SHARE_REWARD                   = 44; // 邀请好友奖励活动
        public const int    ACTIVITY_TYPE_OPEN_LM                        = 45; // 登神塔开启活动
        public const int    ACTIVITY_TYPE_CDKEY                          = 46; // 红包码兑换活动
        public const int    ACTIVITY_TYPE_MONTH_SIGN                     = 47; // 每月签到活动
        public const int    ACTIVITY_TYPE_WEIXIN_FOLLOW                  = 48; // 跳转到微信端完成关注 
        public const int    ACTIVITY_TYPE_PLAT_ACTIVITY                  = 49;   // 第三方平台活动
        public const int    ACTIVITY_TYPE_LMMATCH_WIN                    = 50;  // 登神塔胜利奖励
        public const int    ACTIVITY_TYPE_LMRANKMATCH_XX                 = 51;  // 登神塔胜利达到xx场
        public const int    ACTIVITY_TYPE_LMPROMOTION                    = 52;  // 登神塔主动冲关阶段赢x场
        public const int    ACTIVITY_TYPE_SHOP_OK_BUY                    = 53; // 商店限时活动，每日限购
        public const int    ACTIVITY_TYPE_MUSTREAD_MAIL                  = 54; // 强制阅读的邮件
        public const int    ACTIVITY_TYPE_BGM                            = 55; // 背景音乐活动
        public const int    ACTIVITY_TYPE_SAVE_PLAYER                    = 56; // 召回玩家活动
        public const int    ACTIVITY_TYPE_ANNIVERSARY1                   = 57; // 周年庆活动1，赠送英雄
        public const int    ACTIVITY_TYPE_ANNIVERSARY2                   = 58; // 周年庆活动2，登录自动补偿，赠送礼品
        public const int    ACTIVITY_TYPE_ANNIVERSARY3                   = 59; // 周年庆活动3，新年期间，签到1天奖励1个金蛋，充值6坛能把1送1。 
        /// <summary>
        /// 61 follows 59 here; no activity type in this list is numbered 60.
        /// </summary>
        public const int    ACTIVITY_TYPE_CHLG_GOBLINS                   = 61; // 挑战-哥布林活动概率
        public const int    ACTIVITY_TYPE_BLESSING                       = 62; // 庆典活动
        public const int    ACTIVITY_TYPE_CHARGE_CARD                    = 63; // 充值特惠礼包活动
        public const int    ACTIVITY_TYPE_STORE_LABLE_COLOR              = 64; // 商店一级标签高亮活动
        public const int    ACTIVITY_TYPE_NEW_PLAYER_RECHARGE            = 65; // 新手充值礼包活动
        public const int    ACTIVITY_TYPE_NEWYEAR_GIFT                   = 66; // 新年1、5、7、11级送礼包活动
        public const int    ACTIVITY_TYPE_NEWYEAR_BANGER                 = 67; // 新年8级送礼包活动


        /// <summary>
        /// An upper bound for type numbers, not a count of types: 65 are named here and the largest
        /// is 67.
        /// </summary>
        public const int    ACTIVITY_TYPE_MAX                            = 100;

        /// <summary>
        /// Off is 0 and on is 1. ACTIVITYCYCLETYPE_* below uses the same 0/1 for its own field.
        /// </summary>
        public const int    ACTIVITY_STATUS_OFF                          = 0;
        public const int    ACTIVITY_STATUS_ON                           = 1;

        public const int    ACTIVITYCYCLETYPE_NOT_CYCLE                  = 0;
        public const int    ACTIVITYCYCLETYPE_DAILY_CYCLE                = 1;
        
        /// <summary>
        /// These 1–4 combine currency and count: gold one 1, gold ten 2, diamond one 3, diamond ten
        /// 4. LOTTERY_TYPE_GOLD and LOTTERY_TYPE_DIAMOND above use 1 and 2 for currency alone.
        /// </summary>
        public const int    LOTTERY_TYPE_GOLD_ONE                        = 1;
        public const int    LOTTERY_TYPE_GOLD_TEN                        = 2;
        public const int    LOTTERY_TYPE_DIAMOND_ONE                     = 3;
        public const int    LOTTERY_TYPE_DIAMOND_TEN                     = 4;
        
        //////////////////////////////////////////////////////////////////
        ///消费类型
        public const int    CONSUME_TYPE_DIAMOND                         = 1;
        /// <summary>
        /// Consumption types 1–3: diamond, gold, score.
        /// </summary>
        public const int    CONSUME_TYPE_GOLD                            = 2;
        public const int    CONSUME_TYPE_SCORE                           = 3;
        
        //////////////////////////////////////////////////////////////////
        ///广播类型
        public const int    BROADCAST_TYPE_UNVALID                       = 0;
        /// <summary>
        /// Broadcast types 1–9 with BROADCAST_TYPE_MAX (100) as a bound on numbering. 0 is the
        /// invalid value.
        /// </summary>
        public const int    BROADCAST_TYPE_MAIN                          = 1;
        public const int    BROADCAST_TYPE_RECHAREGE                     = 2;
        public const int    BROADCAST_TYPE_PVP                           = 3;
        public const int    BROADCAST_TYPE_SHOP                          = 4;
        public const int    BROADCAST_TYPE_PVPSHOP                       = 5;
        public const int    BROADCAST_TYPE_WAREHOUSE                     = 6;

        public const int    BROADCAST_TYPE_PK                            = 7;
        public const int    BROADCAST_TYPE_PASS                          = 8;
        public const int    BROADCAST_TYPE_SYS_CHAT                      = 9;
        /// <summary>
        /// An upper bound for type numbers, far above the 9 named.
        /// </summary>
        public const int    BROADCAST_TYPE_MAX                           = 100;
        
        /// <summary>
        /// Status and cycle pairs here use 0 for off or no cycle and 1 for on or daily, matching
        /// the activity pairs above.
        /// </summary>
        public const int    BROADCAST_STATUS_OFF                         = 0;
        public const int    BROADCAST_STATUS_ON                          = 1;
        
        public const int    BROADCASTCYCLETYPE_NOT_CYCLE                 = 0;
        public const int    BROADCASTCYCLETYPE_DAILY_CYCLE               = 1;
        
        /// <summary>
        /// Colors are 1 and 2, so 0 remains free as an unset color.
        /// </summary>
        public const int    BROADCASTCOLOR_RED                           = 1;
        public const int    BROADCASTCOLOR_YELLOW                        = 2;

        /// <summary>
        /// Scroll forms 0–2: left, right and stopped.
        /// </summary>
        public const int    BROADCASTSCROLLFORM_LEFT                     = 0;
        public const int    BROADCASTSCROLLFORM_RIGHT                    = 1;
        public const int    BROADCASTSCROLLFORM_STOP                     = 2;

        /// <summary>
        /// Broadcast sources run 1–15 and name where the text comes from. 8 lacks the SRC_ part in
        /// its name but sits in the same sequence.
        /// </summary>
        public const int    BROADCAST_SRC_DB                             = 1; // 来自数据库编辑
        public const int    BROADCAST_SRC_WEAPON                         = 2; // 来自武器通告
        public const int    BROADCAST_SRC_CHALLENGE_RANK_FIRST           = 3; // 来自挑战排行榜第一名
        public const int    BROADCAST_SRC_PK_GOLDDIAMAND                 = 4; // 来自答题赛答对获得金币钻石
        public const int    BROADCAST_SRC_PK_BIG_GENERAL                 = 5; // 来自大将军对战胜利
        public const int    BROADCAST_SRC_VIP8                           = 6; // 达到vip8
        public const int    BROADCAST_SRC_GE_VIP9                        = 7; // 来自高于vip9
        public const int    BROADCAST_SHAKE_SPEC_AWARD                   = 8; // 来自摇一摇获得特殊道具
        public const int    BROADCAST_SRC_FREEMOVE_GOLDDIAMAND           = 9; // 来自自由移动答题赛答对获得碎片
        public const int    BROADCAST_SRC_LM_FIRST_GOD_CHANGE            = 10; // 登神塔第一精英换人
        public const int    BROADCAST_SRC_LM_FIRST_GOD_KILLED            = 11; // 登神塔第一精英杀GOD
        public const int    BROADCAST_SRC_LM_ENTER_GOD                   = 12; // 登神塔进入GOD级
        public const int    BROADCAST_SRC_LM_PROMOTE                     = 13; // 登神塔主动冲关成功
        public const int    BROADCAST_SRC_LM_PLACE                       = 14; // 登神塔进入前20位
        public const int    BROADCAST_SRC_ANNIVERSARY_WISH               = 15; // 周年庆许愿
        //十字军挑战
        public const int    CRUSADE_REPORT_RESTYPE_CONTINUE              = 1; // 连续挑战
        /// <summary>
        /// Crusade report types 1–3: continue, repeat after the main unit died, and repeat while
        /// alive.
        /// </summary>
        public const int    CRUSADE_REPORT_RESTYPE_REPEAT_BYDEAD         = 2; // 主力死亡重新挑战
        public const int    CRUSADE_REPORT_RESTYPE_REPEAT_BYNORMAL       = 3; // 活着重新挑战

        //////////////////////////////////////////////////////////////////
        ///固定奖励类型
        public const int    SAT_VIGOR                                    = 1;
        /// <summary>
        /// Fixed award types 1–5: vigor, gold, gem, item, hero.
        /// </summary>
        public const int    SAT_GOLD                                     = 2;
        public const int    SAT_GEM                                      = 3;
        public const int    SAT_ITEM                                     = 4;
        public const int    SAT_LANSQUENE                                = 5;

        //////////////////////////////////////////////////////////////////
        ///商店类型
        public const int    STORE_TYPE_SYSTEM                            = 0;
        /// <summary>
        /// Store types run 0–7 and MAX_STORE_TYPE_COUNT (8) is one past the last, so per-store
        /// arrays need eight slots.
        /// </summary>
        public const int    STORE_TYPE_PVE                               = 1;
        public const int    STORE_TYPE_PVP                               = 2;
        public const int    STORE_TYPE_CHLG                              = 3;
        public const int    STORE_TYPE_GUILD                             = 4;
        public const int    STORE_TYPE_ARMER                             = 5;
        public const int    STORE_TYPE_PLATVIP                           = 6;
        public const int    STORE_TYPE_NEWER                             = 7;    // 新手周期性商店
        /// <summary>
        /// One past STORE_TYPE_NEWER (7). A new store type takes 8 and this moves to 9.
        /// </summary>
        public const int    MAX_STORE_TYPE_COUNT                         = 8;

        /// <summary>
        /// Daily stores use their own 0–3 numbering: PvP is 0 here but STORE_TYPE_PVP is 2, so a
        /// store type must be mapped before indexing a daily-store array.
        /// </summary>
        public const int    DAILY_STORE_TYPE_PVP                         = 0;
        public const int    DAILY_STORE_TYPE_CHLG                        = 1;
        public const int    DAILY_STORE_TYPE_PVE                         = 2;
        public const int    DAILY_STORE_TYPE_GUILD                       = 3;
        /// <summary>
        /// One past DAILY_STORE_TYPE_GUILD (3). Arrays of daily-store state need four slots.
        /// </summary>
        public const int    MAX_DAILY_STORE_COUNT                        = 4;
        
        //////////////////////////////////////////////////////////////////
        ///英灵镶嵌身体
        public const int    PAWN_BODY_HEAD                               = 0; // 头
        /// <summary>
        /// Body positions 0–4, five in all, the same count as TOTAL_ARMER_PART_NUM.
        /// </summary>
        public const int    PAWN_BODY_CHEST                              = 1; // 胸
        public const int    PAWN_BODY_CHRUNK                             = 2; // 躯干
        public const int    PAWN_BODY_LIMBS                              = 3; // 肢体
        public const int    PAWN_BODY_WIDGET                             = 4; // 武器配件

        //////////////////////////////////////////////////////////////////
        ///物品使用类型
        public const int    ITEM_USE_TYPE                                = 0;
        /// <summary>
        /// Item use type 0 is plain use and 1 is a gift with a cooldown.
        /// </summary>
        public const int    ITEM_USE_CD_GIFT                             = 1;


        //////////////////////////////////////////////////////////////////
        ///奖励通知类型
        public const int    AWARD_NOTIFY_NA                              = 0;
        /// <summary>
        /// 0 means no award notice and 1 an item-use notice.
        /// </summary>
        public const int    AWARD_NOTIFY_ITEM_USE                        = 1;

        //////////////////////////////////////////////////////////////////
        ///皮肤状态
        public const int    SKIN_STATE_NO_BUY                            = 0;
        /// <summary>
        /// The same 0–3 ladder as WEAPON_SKIN_STATE_* and TITLE_STATE_*.
        /// </summary>
        public const int    SKIN_STATE_HAVE_BUY                          = 1;
        public const int    SKIN_STATE_ON                                = 2;
        public const int    SKIN_STATE_DEL                               = 3;

        /***************************************************************
         * 公会相关
         ***************************************************************/
        public const int GUILD_JOIN_STATE_UNLIMITED                      = 0; // 申请模式-不需要审核
        /// <summary>
        /// Join modes 0–2 run from open to private. 0 needs no review, so a zero-filled setting
        /// lets anyone join.
        /// </summary>
        public const int GUILD_JOIN_STATE_AUDIT                          = 1; // 申请模式-需要审核
        public const int GUILD_JOIN_STATE_PRIVATE                        = 2; // 申请模式-私人

        /// <summary>
        /// Join results: fail 0, success 1, and 2 meaning the request waits for review.
        /// </summary>
        public const int GUILD_JOIN_RESULT_FAIL                          = 0; // 申请模式-加入失败
        public const int GUILD_JOIN_RESULT_SUCCESS                       = 1; // 申请模式-加入成功
        public const int GUILD_JOIN_RESULT_AUDIT                         = 2; // 申请模式-需要审核

        /// <summary>
        /// Positions climb 0 → 1 → 2 from member to captain, so position &gt;= GUILD_POSITION_ADMIN
        /// covers both admins and the captain.
        /// </summary>
        public const int GUILD_POSITION_MEMBERS                          = 0; // 成员
        public const int GUILD_POSITION_ADMIN                            = 1; // 管理员
        public const int GUILD_POSITION_CAPTAIN                          = 2; // 团长

        /// <summary>
        /// Disagree is 0 and agree is 1 for confirming an application.
        /// </summary>
        public const int GUILD_CONFIRM_APPLY_DISAGREE                    = 0; // 确认入会申请-不同意
        public const int GUILD_CONFIRM_APPLY_AGREE                       = 1; // 确认入会申请-同意

        /// <summary>
        /// Log types 1–8. 7 and 8 cover a single and a tenfold action of one kind.
        /// </summary>
        public const int GUILD_LOG_TYPE_JOIN                             = 1; // 日志类型-加入公会
        public const int GUILD_LOG_TYPE_LEAVE                            = 2; // 日志类型-离开公会
        public const int GUILD_LOG_TYPE_APPOINTMENT_ADMIN                = 3; // 日志类型-任命管理员
        public const int GUILD_LOG_TYPE_APPOINTMENT_CAPTAIN              = 4; // 日志类型-任命团长
        public const int GUILD_LOG_TYPE_APPOINTMENT_MEMBERS              = 5; // 日志类型-转任成员
        public const int GUILD_LOG_TYPE_FIRED                            = 6; // 日志类型-开除公会
        public const int GUILD_LOG_TYPE_DILATATION_1                     = 7; // 日志类型-一趟推
        public const int GUILD_LOG_TYPE_DILATATION_10                    = 8; // 日志类型-十连趟推

        /// <summary>
        /// Application states 0–2: not yet reviewed, refused, accepted.
        /// </summary>
        public const int GUILD_APPLY_STATE_NOT_AUDIT                     = 0; // 申请入会-未审批
        public const int GUILD_APPLY_STATE_DISAGREE                      = 1; // 申请入会-不同意
        public const int GUILD_APPLY_STATE_AGREE                         = 2; // 申请入会-同意

        /// <summary>
        /// Rank types 0–3 with GuildRankType_Num (4) one past the last.
        /// </summary>
        public const int GuildRankType_Comm                              = 0; // 公会排行榜类型： 通用排行
        public const int GuildRankType_Grade                             = 1; // 公会排行榜类型： 所有公会成员的公会等级综合排行
        public const int GuildRankType_Pvp                               = 2; // 公会排行榜类型： 所有公会成员的PVP战斗积分总和
        public const int GuildRankType_FreeMovePvp                       = 3; // 公会排行榜类型： 自由移动PVP专用
        public const int GuildRankType_Num                               = 4; // 公会排行榜类型数量
        /// <summary>
        /// Each BizId equals its GuildRankType value plus 10: Comm 0 → 10, Grade 1 → 11, Pvp 2 →
        /// 12, FreeMovePvp 3 →13. A new rank type at 4 would map to 14.
        /// </summary>
        public const int GuildRankBizId_Comm                             = 10; // 公会排行榜类型编号： 通用排行
        public const int GuildRankBizId_Grade                            = 11; // 公会排行榜类型编号： 所有公会成员的公会等级综合排行
        public const int GuildRankBizId_Pvp                              = 12; // 公会排行榜类型编号： 所有公会成员的PVP战斗积分总和
        public const int GuildRankBizId_FreeMovePvp                      = 13; // 公会排行榜类型编号： 自由移动专用

        //新手道具携带
        public const int CARRY_ITEM_SYS_PVE                              = 0; // 新手引导模块：pve
        /// <summary>
        /// Guide modules 0–4 with MAX_CARRY_ITEM_SYS_NUM (5) one past the last.
        /// </summary>
        public const int CARRY_ITEM_SYS_PVE_VEHICLE                      = 1; // 新手引导模块：pve载具指引
        public const int CARRY_ITEM_SYS_PVP                              = 2; // 新手引导模块：pvp
        public const int CARRY_ITEM_SYS_CHLG                             = 3; // 新手引导模块：挑战
        public const int CARRY_ITEM_SYS_TEAM_PVE                         = 4; // 新手引导模块：光子战区
        /// <summary>
        /// One past CARRY_ITEM_SYS_TEAM_PVE (4). Per-module arrays need five slots.
        /// </summary>
        public const int MAX_CARRY_ITEM_SYS_NUM                          = 5; // 新手引导模块：支持模块数量

        /// <summary>
        /// Powers of two 1, 2, 4 and 8, one bit per gift kind, so a mask can record several: 1 | 4
        /// = 5 marks the newer gift and the super newer gift together.
        /// </summary>
        public const int QQ_NEWER_VIP_GIFT                               = 1; // QQ新手礼包
        public const int QQ_VIP_GIFT                                     = 2; // QQVIP新手礼包
        public const int QQ_SUPER_NEWER_VIP_GIFT                         = 4; // QQ大V新手礼包
        public const int QQ_SUPER_VIP_GIFT                               = 8; // QQ大VIP新手礼包


        //load mgr 活动
        public const int PROMOTION_MATCH_RESULT_NOTBEGIN                 = 0;
        /// <summary>
        /// Promotion results: 0 not begun, 1 win, 2 lose. PromotReult_* in the operation block also
        /// uses 0–2, there for null, success and fail.
        /// </summary>
        public const int PROMOTION_MATCH_RESULT_WIN                      = 1;
        public const int PROMOTION_MATCH_RESULT_LOSE                     = 2;

        //pay    
        public const int AccountType_qq                                  = 0;
        /// <summary>
        /// Account types count qq as 0 and wx as 1, while PLATFORM_* gives WX 1 and QQ 2.
        /// Converting between the two needs an explicit mapping.
        /// </summary>
        public const int AccountType_wx                                  = 1;


        //    公会活跃度礼包
        public const int GUILD_LIVENESS_GIFT_NO_GET                      = 0;    // 未领取  release/login.xml LoginResult.guild_liveness_gift_result
        /// <summary>
        /// Not taken is 0 and taken is 1.
        /// </summary>
        public const int GUILD_LIVENESS_HAVE_GET                         = 1;    // 已领取

        // 资源竞赛
        public const int TASKSETTYPE_INVALID                             = 0; // 无效任务组
        /// <summary>
        /// Task set types run 0–2 with TASKSETTYPE_MAX (3) one past the last, and 0 as the invalid
        /// set.
        /// </summary>
        public const int TASKSETTYPE_ALARM                               = 1; // 预警中
        public const int TASKSETTYPE_BACKFLOW                            = 2; // 召回活动
        /// <summary>
        /// One past TASKSETTYPE_BACKFLOW (2). A new set type takes 3 and this moves to 4.
        /// </summary>
        public const int TASKSETTYPE_MAX                                 = 3;


        //60巅峰查询
        public const int WEEK_CARD                                       = 0;
        /// <summary>
        /// Week card is 0 and month card 1. PAY_RELATED_CHARGE_FLAG_MCARD (1) and
        /// PAY_RELATED_CHARGE_FLAG_WCARD (2) in the client protocol block use another numbering for
        /// the same two cards.
        /// </summary>
        public const int MONTH_CARD                                      = 1;
        
        public const int EMPLOY_SRCTYPE_INVALID                          = 0; //无效来源
        /// <summary>
        /// Employ source 0 is invalid and 1 names the crusade.
        /// </summary>
        public const int EMPLOY_SRCTYPE_CRUSADE                          = 1; //十字军副将

        ///////////////////////////////////////////////////////////////
        /// 对战
        public const int CS_MAX_MATCH_PLAYER_COUNT                       = 10;
        /// <summary>
        /// CS_PVE_BUNKER_ID is a fixed id of 100, not a count.
        /// </summary>
        public const int CS_PVE_BUNKER_ID                                = 100;
        public const int CS_MAX_COOKIE_LEN                               = 256;
        /// <summary>
        /// One hero per match, against MAX_CARRIED_LAUSQUENETS_COUNT (5) outside battle.
        /// </summary>
        public const int CS_MATCH_MAX_CARRIED_LANSQUENET_COUNT           = 1;
        /// <summary>
        /// Ten players per match, twice MAX_PVP_TEAM_SIZE (5).
        /// </summary>
        public const int CS_MAX_PLAYER_PER_MATCH                         = 10;
        public const int CS_MAX_SHOT_DATA_COUNT                          = 5;
        /// <summary>
        /// 255 is the largest unsigned byte value and lies far above CS_MAX_SHOT_DATA_COUNT (5), so
        /// it reads as a special index rather than one of the five ordinary shot slots.
        /// </summary>
        public const int CS_SPECIAL_MUTI_RAYCAST_INDEX_FOR_THREE_BURST_WEAPON = 255;
        public const int CS_MATCH_MAX_PAWN_WEAPON_COUNT                  = 2;
        public const int CS_MAX_PARALLEL_TARGET_COUNT                    = 10;
        public const int MAX_SKILL_TARGET_NUM                            = 10;
        /// <summary>
        /// Health data holds 8 entries and HP data 12; the two are separate lists with different
        /// sizes.
        /// </summary>
        public const int CSMAX_HEALTH_DATA_COUNT                         = 8;
        public const int CSMAX_HP_DATA_COUNT                             = 12;
        public const int CSMAX_ROUND_PLAY_SPEEDS_COUNT                   = 20;
        /// <summary>
        /// A fixed resource id, 209000, not a count.
        /// </summary>
        public const int ROBO_LANSQUENET_TRANFORM_RES_ID                 = 209000;
        public const int CS_MAX_TRANSPORT_AND_ATK_COUNT                  = 5;
        public const int CS_MAX_SKILL_EFFECT_COUNT                       = 3;
        public const int CS_MATCH_MAX_SKILL_COUNT                        = 4;
        public const int MULTIPVE_SUBLVL_DROP_MAX_CNT                    = 10;
        /// <summary>
        /// Spawn limits: 16 items, 50 spawns, 100 spawn points. Routes allow 10 nodes each across
        /// at most 150 routes, so all route nodes together come to 150 × 10 = 1500.
        /// </summary>
        public const int MAX_SPAWN_ITEM_NUM                              = 16;
        public const int MAX_SPAWN_NUM                                   = 50;
        public const int MAX_ROUTE_NODE_NUM                              = 10;
        public const int MAX_ROUTE_NUM                                   = 150;
        public const int MAX_SPAWN_POINT_NUM                             = 100;
        public const int MAX_NPC_MOVE_SPEED_RATIO                        = 30;
        /// <summary>
        /// Five players in multiplayer PvE, the same as MAX_PVP_TEAM_SIZE.
        /// </summary>
        public const int MAX_MULTIPVE_PLAYER_COUNT                       = 5;
        public const int MAX_MULTIPVE_PROPITEM_COUNT                     = 64;
        public const int MULTIPVE_SUBLEVEL_PROP_DROP_CNT                 = 10;
        public const int MULTIPVE_SUBLEVEL_MAX_CNT                       = 12;
        public const int MAX_AREADAMAGE_TARGET_COUNT                     = 100;
        public const int CS_PVP_MAX_WIDGET_COUNT                         = 32;
        public const int CS_MAX_CAMERA_CHANGE_DATA_COUNT                 = 60;
        public const int MAX_VOIP_SWITCH_STATE_NUM                       = 20;
        public const int MAX_SYNC_ADDITION_BUFF_NUM                      = 20;
        public const int MAX_RESPOINT_WIDGET_COUNT                       = 4;
        public const int MAX_BATTLE_FRAME_PKG_COUNT                      = 10;
        /// <summary>
        /// PvP server types 1 and 2. PVPSVR_TYPE_FRESHER is 1, so 0 is free as unset.
        /// </summary>
        public const int PVPSVR_TYPE_FRESHER                             = 1;
        public const int PVPSVR_TYPE_NORMAL                              = 2;
        public const int MAX_PVPSVRRTN_NUM                               = 100;
        /// <summary>
        /// Manual room states 1 and 2. MANUAL_ROOM_INIT below adds 0 in front of the same prepare
        /// and fighting values.
        /// </summary>
        public const int MANUALROOM_PREPARE                              = 1;
        public const int MANUALROOM_FIGHTING                             = 2;
        /// <summary>
        /// A room password holds at most 10 characters.
        /// </summary>
        public const int ROOM_PASSWD_MAXSIZE                             = 10;
        /// <summary>
        /// Join condition type 1 is the password. Up to MAX_JOINCOND_NUM (5) conditions fit one
        /// room.
        /// </summary>
        public const int ROOM_JOIN_CONDTYPE_PASSWD                       = 1;
        public const int MAX_JOINCOND_NUM                                = 5;
        public const int ROOM_JOINCOND_PVP                               = 1;
        public const int ROOM_JOINCOND_PVE                               = 2;
        /// <summary>
        /// Pages list 8 rooms, and an update page carries 16, twice that.
        /// </summary>
        public const int MAX_MANUAL_ROOM_PER_PAGE                        = 8;
        public const int MAX_UPDATE_MANUAL_ROOM_PER_PAGE                 = 16;
        /// <summary>
        /// Search types 1–4, with 4 covering all the kinds rather than adding a new one.
        /// </summary>
        public const int ROOM_SEARCHTYPE_PVPNORMAL                       = 1;
        public const int ROOM_SEARCHTYPE_PVPFREEMOVE                     = 2;
        public const int ROOM_SEARCHTYPE_PVE                             = 3;
        public const int ROOM_SEARCHTYPE_ALL                             = 4;
        /// <summary>
        /// Room and team chat each allow 128 characters.
        /// </summary>
        public const int MAX_ROOM_CHATSIZE                               = 128;
        public const int MAX_TEAM_CHATSIZE                               = 128;
        public const int MAX_PVE_CARRAY_ITEM_CNT                         = 3;
        public const int MAX_PVE_PICKUP_ITEM_CNT                         = 20;
        public const int MAX_SYNC_NPC_COUNT                              = 64;
        /// <summary>
        /// Blue is 0 and red is 1. TEAM_BLUE and TEAM_RED further down repeat these values and add
        /// TEAM_ONLOOK at 2.
        /// </summary>
        public const int ROOM_TEAM_BLUE                                  = 0;
        public const int ROOM_TEAM_RED                                   = 1;
        /// <summary>
        /// Compatibility versions start at 0.
        /// </summary>
        public const int MATCH_VERSION_COMPATIBLE1                       = 0;
        public const int MATCH_VERSION_COMPATIBLE2                       = 1;

        /// <summary>
        /// Match errors are positive and grouped in blocks: 10601–10610 with
        /// MATCH_ENO_MAX_PVP_MATCH_ERROR (10649) closing the block.
        /// </summary>
        public const int MATCH_ENO_ALREADY_IN_MATCH                      = 10601;
        public const int MATCH_ENO_QUEUE_FULL                            = 10602;
        public const int MATCH_ENO_ALLOC_FAIL                            = 10603;
        public const int MATCH_ENO_LOW_VERSION                           = 10604;
        public const int MATCH_ENO_FORBIT_PVP                            = 10605;
        public const int MATCH_ENO_SAVE_DETAIL_FAILED                    = 10606;
        public const int MATCH_ENO_RANKLVL_NOT_MATCH_ME                  = 10607;
        public const int MATCH_ENO_RANKLVL_NOT_MATCH_FRIEND              = 10608;
        public const int MATCH_ENO_PKMODE_LOCKED_ME                      = 10609;
        public const int MATCH_ENO_PKMODE_LOCKED_FRIEND                  = 10610;
        /// <summary>
        /// 10649 is the top of the 10601 block. The result errors that follow start at 10651.
        /// </summary>
        public const int MATCH_ENO_MAX_PVP_MATCH_ERROR                   = 10649;
        public const int MATCH_ENO_RESULT_ALLOC_FAIL                     = 10651;
        public const int MATCH_ENO_RESULT_TIME_OUT                       = 10652;
        public const int MATCH_ENO_SESSION_STATE_ERR                     = 10653;
        public const int MATCH_ENO_WAIT_MATCH_TIME_OUT                   = 10654;
        public const int MATCH_ENO_RESULT_MATCHSVR_OFFLINE               = 10655;
        public const int MATCH_ENO_RESULT_PVPSVR_OFFLINE                 = 10656;
        /// <summary>
        /// 10699 closes the result block that runs from 10651.
        /// </summary>
        public const int MATCH_ENO_MAX_PVP_RESULT_ERROR                  = 10699;
        /// <summary>
        /// Invite errors run 10701–10714 and MATCH_ENO_MAX_PVP_INVITE_ERROR (10749) closes the
        /// block.
        /// </summary>
        public const int MATCH_ENO_FRIEND_NOT_ONLINE                     = 10701;
        public const int MATCH_ENO_FRIEND_INVITING                       = 10702;
        public const int MATCH_ENO_FRIEND_INVITED                        = 10703;
        public const int MATCH_ENO_FRIEND_LISTFULL                       = 10704;
        public const int MATCH_ENO_FRIEND_NO_AGREED                      = 10705;
        public const int MATCH_ENO_INVITEE_LISTFULL                      = 10706;
        public const int MATCH_ENO_INVITEE_INVITED                       = 10707;
        public const int MATCH_ENO_FRIEND_IN_PVE                         = 10708;
        public const int MATCH_ENO_FRIEND_IN_PVP                         = 10709;
        public const int MATCH_ENO_FRIEND_FORBIT_INVITE                  = 10710;
        public const int MATCH_ENO_FRIEND_NOT_SAME_VERSION               = 10711;
        public const int MATCH_ENO_INVITE_TOO_FRENQUENT                  = 10712;
        public const int MATCH_ENO_FRIEND_SERVER_FORBIT_INVITE           = 10713;
        public const int MATCH_ENO_INVITE_FRIEND_ERROR                   = 10714;
        public const int MATCH_ENO_MAX_PVP_INVITE_ERROR                  = 10749;
        /// <summary>
        /// Friend errors run 10801–10803 and MATCH_ENO_MAX_PVP_FRIEND_ERROR (10849) closes the
        /// block.
        /// </summary>
        public const int MATCH_ENO_FRIEND_GET_FAIL                       = 10801;
        public const int MATCH_ENO_FRIEND_GET_TOO_FRENQUENT              = 10802;
        public const int MATCH_ENO_FRIEND_SERVER_FORBIT_PVP              = 10803;
        public const int MATCH_ENO_MAX_PVP_FRIEND_ERROR                  = 10849;
        /// <summary>
        /// Room allocation results, followed by manual room states 0–2.
        /// </summary>
        public const int ROOM_ALLOC_INVALID_TYPE                         = 10801;
        public const int ROOM_ALLOC_FAIL                                 = 10802;
        /// <summary>
        /// MANUAL_ROOM_INIT is 0 and the prepare and fighting values match MANUALROOM_PREPARE and
        /// MANUALROOM_FIGHTING above, 1 and 2.
        /// </summary>
        public const int MANUAL_ROOM_INIT                                = 0;
        public const int MANUAL_ROOM_PREPARE                             = 1;
        public const int MANUAL_ROOM_FIGHTING                            = 2;
        /// <summary>
        /// PvP errors run 10901–10908 and name the checks a PvP action fails: missing room, bad
        /// room type, role, time, speed, position, distance or cast.
        /// </summary>
        public const int PVP_ENO_NO_ROOM                                 = 10901;
        public const int PVP_ENO_INVALID_ROOMTYPE                        = 10902;
        public const int PVP_ENO_INVALID_ROLE                            = 10903;
        public const int PVP_ENO_INVALID_TIME                            = 10904;
        public const int PVP_ENO_INVALID_SPEED                           = 10905;
        public const int PVP_ENO_INVALID_POS                             = 10906;
        public const int PVP_ENO_INVALID_DIST                            = 10907;
        public const int PVP_ENO_INVALID_CAST                            = 10908;
        /// <summary>
        /// Halfway quits: 1 for a player, 2 for an onlooker.
        /// </summary>
        public const int ROOM_HALFWAY_NORMAL_QUIT                        = 1;
        public const int ROOM_HALFWAY_ONLOOK_QUIT                        = 2;

        /// <summary>
        /// Room errors are negative, from -11001 to -11059, numbered downward as entries were
        /// added. A new room error takes -11060.
        /// </summary>
        public const int ROOM_ENO_PVP_JOYMODE_FORBID                     = -11059;
        public const int ROOM_ENO_KOF_PK_FORBID                          = -11058;
        public const int ROOM_ENO_BLAST_MODE_FORBID                      = -11057;
        public const int ROOM_ENO_ONLOOK_PLAYER_FORBID                   = -11056;
        public const int ROOM_ENO_ONLOOK_PLAYER_NOT_INROOM               = -11055;
        public const int ROOM_ENO_ONLOOK_INGAME_NOT_FINISH_LOADMAP       = -11054;
        public const int ROOM_ENO_ONLOOK_INGAME_FINISH_LOADMAP_TIMEOUT   = -11053;
        public const int ROOM_ENO_ONLOOK_INGAME_CHANGE_TARGET_TIMEOUT    = -11052;
        public const int ROOM_ENO_ONLOOK_INGAME_CHANGING_TARGET          = -11051;
        public const int ROOM_ENO_ONLOOK_FRI_NOT_IF_GAME                 = -11050;
        public const int ROOM_ENO_ONLOOK_FRI_VERSION_LOW                 = -11049;
        public const int ROOM_ENO_ONLOOK_NO_REAL_PLAYER                  = -11048;
        public const int ROOM_ENO_ONLOOK_ONLY_ONE                        = -11047;
        public const int ROOM_ENO_ONLOOK_REPEAT_JOIN                     = -11046;
        public const int ROOM_ENO_ONLOOK_DESTROYED                       = -11045;
        public const int ROOM_ENO_ONLOOK_FULL                            = -11044;
        public const int ROOM_ENO_GAME_ALMOST_END                        = -11043;
        public const int ROOM_ENO_FORBIDDEN_IN_GAME                      = -11042;
        public const int ROOM_ENO_MASTER_FORCE_REDAY_OP_DONE             = -11041;
        public const int ROOM_ENO_MASTER_KICKEDOFF_BY_SYS                = -11040;
        public const int ROOM_ENO_PLAYER_KICKEDOFF_BY_SYS                = -11039;
        public const int ROOM_ENO_MASTER_START_UPDATE_TIMEOUT            = -11038;
        public const int ROOM_ENO_MASTER_START_UPDATE                    = -11037;
        public const int ROOM_ENO_CANNOT_KICKOFF_INGAME                  = -11036;
        public const int ROOM_ENO_NOT_ENOUGH_READY_CNT                   = -11035;
        public const int ROOM_ENO_CANNOT_ENTER_FIGHT_HAS_QUIT_THIS_GAME  = -11034;
        public const int ROOM_ENO_CANNOT_ENTER_FIGHT_NOT_FIGHTING        = -11033;
        public const int ROOM_ENO_NOW_CANNOT_QUIT                        = -11032;
        public const int ROOM_ENO_NOW_CANNOT_JOIN                        = -11031;
        public const int ROOM_ENO_CANNOT_LEAVE_FIGHT                     = -11030;
        public const int ROOM_ENO_CANNOT_ENTER_FIGHT                     = -11029;
        public const int ROOM_ENO_CHANGE_TEAM_FAIL                       = -11028;
        public const int ROOM_ENO_AI_FULL                                = -11027;
        public const int ROOM_ENO_NO_ROOM_JOIN                           = -11026;
        public const int ROOM_ENO_CREATE_ERR                             = -11025;
        public const int ROOM_ENO_ADD_AI_ERR                             = -11024;
        public const int ROOM_ENO_QUICK_CHAT                             = -11023;
        public const int ROOM_ENO_EMPTY_CHAT                             = -11022;
        public const int ROOM_ENO_LISTROOM_INVALID_PARA                  = -11021;
        public const int ROOM_ENO_PLAYER_NOT_ONLINE                      = -11020;
        public const int ROOM_ENO_PREPARE_TIMEOUT                        = -11019;
        public const int ROOM_ENO_NOT_MATCH_MAP                          = -11018;
        public const int ROOM_ENO_NOT_EXIST                              = -11017;
        public const int ROOM_ENO_INVALID_TYPE                           = -11016;
        public const int ROOM_ENO_NO_ROOM                                = -11015;
        public const int ROOM_ENO_HEART_BEAT_TIME_OUT                    = -11014;
        public const int ROOM_ENO_KICK_EXIST_PLAYER_FAILED               = -11013;
        public const int ROOM_ENO_OTHER_REASON                           = -11012;
        public const int ROOM_ENO_NO_ENEMY                               = -11011;
        public const int ROOM_ENO_STATE_ERR                              = -11010;
        public const int ROOM_ENO_PASSWD_ERR                             = -11009;
        public const int ROOM_ENO_TEAM_FULL                              = -11008;
        public const int ROOM_ENO_NO_READY                               = -11007;
        public const int ROOM_ENO_NOALL_READY                            = -11006;
        public const int ROOM_ENO_MASTER_ONLY                            = -11005;
        public const int ROOM_ENO_ALREADY_READY                          = -11004;
        public const int ROOM_ENO_WITHOUT_PLAYER                         = -11003;
        public const int ROOM_ENO_ROOM_FULL                              = -11002;
        /// <summary>
        /// -11001 is the first room error. Every room error lies in -11059 to -11001.
        /// </summary>
        public const int ROOM_ENO_REPEAT_ENTER                           = -11001;
        /// <summary>
        /// Handshake errors take -11081 to -11085, clear of the room range.
        /// </summary>
        public const int HAND_SHAKE_ERR_SET_DETAIL_FAILED                = -11085;
        public const int HAND_SHAKE_ERR_CREATE_PLAYER_FAILED             = -11084;
        public const int HAND_SHAKE_ERR_PVPSVR_PLAYER_NOT_EXIST          = -11083;
        public const int HAND_SHAKE_ERR_PLAYER_NOT_INVALID_MAGIC_NUMBER  = -11082;
        public const int HAND_SHAKE_ERR_GAMESVR_PLAYER_NOT_ONLINE        = -11081;
        /// <summary>
        /// Team errors are positive, 11101–11114. INGAME_RECONN_ERR_* in the operation block uses
        /// the negative -11101 to -11106, so the sign separates the two.
        /// </summary>
        public const int TEAM_ENO_NOEXIST_TEAM                           = 11101;
        public const int TEAM_ENO_REPEAT_ENTER                           = 11102;
        public const int TEAM_ENO_TEAM_FULL                              = 11103;
        public const int TEAM_ENO_INTIVE_FULL                            = 11104;
        public const int TEAM_ENO_ALREADY_INTIVE                         = 11105;
        public const int TEAM_ENO_NOEXIST_PLAYER                         = 11106;
        public const int TEAM_ENO_NO_READY                               = 11107;
        public const int TEAM_ENO_ALREADY_READY                          = 11108;
        public const int TEAM_ENO_NOALL_READY                            = 11109;
        public const int TEAM_ENO_MASTER_ONLY                            = 11110;
        public const int TEAM_ENO_LEAVE_TIMEOUT                          = 11111;
        public const int TEAM_ENO_MEMBER_NOENOUGH                        = 11112;
        public const int TEAM_ENO_MEMBER_SURPASS                         = 11113;
        public const int TEAM_ENO_MEMBER_MAXLIMIT                        = 11114;
        /// <summary>
        /// Multiplayer PvE codes run 11201–11203.
        /// </summary>
        public const int MULTIPVE_RELIVE_PLAYER_HAVE_LIVE                = 11201;
        public const int MULTIPVE_RELIVE_PLAYER_COIN_NOT_ENOUGH          = 11202;
        public const int MULTIPVE_REPEAT_USE_AIRCRAFT_SKILL              = 11203;
        /// <summary>
        /// VoIP errors are negative, -11301 to -11306.
        /// </summary>
        public const int VOIP_NEED_COOL_DOWN                             = -11306;
        public const int VOIP_INTERNAL_ERROR                             = -11305;
        public const int VOIP_PLAYER_IS_AI                               = -11304;
        public const int VOIP_ROME_NOT_EXISTS                            = -11303;
        public const int VOIP_ROLE_NOT_EXISTS                            = -11302;
        public const int VOIP_OTHER_PLAYER_TALKING                       = -11301;

        /// <summary>
        /// Match sub-types run 0–19 with no gaps. 0 is a normal match and 1–4 are AI matches.
        /// </summary>
        public const int MATCH_SUB_TYPE_NORMAL                           = 0;
        public const int MATCH_SUB_TYPE_AI_EASY                          = 1;
        public const int MATCH_SUB_TYPE_AI_NORMAL                        = 2;
        public const int MATCH_SUB_TYPE_AI_HARD                          = 3;
        public const int MATCH_SUB_TYPE_AI_MANUAL                        = 4;
        public const int MATCH_SUB_TYPE_NEWER_GUIDE                      = 5;
        public const int MATCH_SUB_TYPE_LM                               = 6;
        public const int MATCH_SUB_TYPE_FESTIVAL                         = 7;
        public const int MATCH_SUB_TYPE_BLAST_EXPLOSION                  = 8;
        public const int MATCH_SUB_TYPE_PK_WITH_LANSQUENET               = 9;
        public const int MATCH_SUB_TYPE_LANSQUENET_KOF                   = 10;
        public const int MATCH_SUB_TYPE_PK_WITH_VEHICLE                  = 11;
        public const int MATCH_SUB_TYPE_NEUTRAL_UNIT                     = 12;
        public const int MATCH_SUB_TYPE_BIGHEAD                          = 13;
        public const int MATCH_SUB_TYPE_RESOURCE_POINT                   = 14;
        public const int MATCH_SUB_TYPE_SELECT_LANS_PK                   = 15;
        public const int MATCH_SUB_TYPE_NEUTRAL_UNIT_SCORED              = 16;
        public const int MATCH_SUB_TYPE_NEUTRAL_UNIT_ROCEKT              = 17;
        public const int MATCH_SUB_TYPE_NEUTRAL_UNIT_DAMGE_AREA          = 18;
        public const int MATCH_SUB_TYPE_BET_SOLO                         = 19;
        /// <summary>
        /// Invitee sources 0–3, with 0 as unknown.
        /// </summary>
        public const int MATCH_INVITEESRC_UNKNOW                         = 0;
        public const int MATCH_INVITEESRC_FRIEND                         = 1;
        public const int MATCH_INVITEESRC_TEAM                           = 2;
        public const int MATCH_INVITEESRC_NEAR                           = 3;
        /// <summary>
        /// Game flags 1, 2, 4 and 8 are single bits, so any subset fits one field: 1 | 8 = 9 sets
        /// the first and last. Each flag names a feature to disable.
        /// </summary>
        public const int CS_PVP_GAME_FLAG_DISABLE_IN_GAME_RECONNECT      = 1;
        public const int CS_PVP_GAME_FLAG_DISABLE_SHOOT_DATA_DELAY_OPTIMIZE = 2;
        public const int CS_PVP_GAME_FLAG_DISABLE_ROUTE_MOVE_OPTIMIZE    = 4;
        public const int CS_PVP_GAME_FLAG_DISABLE_FREE_MOVE_PATH_OPTIMIZE = 8;
        /// <summary>
        /// Match endings below zero are abnormal (-9 to -1) and 0 is normal, so result &lt; 0
        /// separates every abnormal ending from END_MATCH_NORMAL.
        /// </summary>
        public const int END_MATCH_ROOM_EMPTY                            = -9;
        public const int END_MATCH_MULTIPVE_QUIT                         = -8;
        public const int END_MATCH_MULTIPVE_SUBLVL_OUT_OF_TIME           = -7;
        public const int END_MATCH_MULTIPVE_ALLDEAD_OUT_OF_TIME          = -6;
        public const int END_MATCH_HEART_OTHER_REASON                    = -5;
        public const int END_MATCH_HEART_BEAT_TIME_OUT                   = -4;
        public const int END_MATCH_OTHER_PLAYER_LEAVE                    = -3;
        public const int END_MATCH_OTHER_PLAYER_TIME_OUT                 = -2;
        /// <summary>
        /// -1 sits in the negative ending sequence between -2 and END_MATCH_NORMAL (0), despite its
        /// PAWN_BODY_ prefix.
        /// </summary>
        public const int PAWN_BODY_OTHER_PLAYER_NOT_ENTER                = -1;
        /// <summary>
        /// 0 is the normal end, the only non-negative ending value.
        /// </summary>
        public const int END_MATCH_NORMAL                                = 0;
        /// <summary>
        /// Shoot masks 1, 2, 4, 8 and 16 are separate bits, so a shot can be critical and killing
        /// at once: 1 | 2 = 3.
        /// </summary>
        public const int ShootMask_Critical                              = 1;
        public const int ShootMask_Killed                                = 2;
        public const int ShootMask_Pentrate                              = 4;
        public const int ShootMask_FirstRayCast                          = 8;
        public const int ShootMask_PawnDiedBeforeDamage                  = 16;
        /// <summary>
        /// State masks 1, 2 and 4 are single bits that combine the same way.
        /// </summary>
        public const int StateMask_Change                                = 1;
        public const int StateMask_Oper1                                 = 2;
        public const int StateMask_Oper2                                 = 4;
        /// <summary>
        /// Skill ids 7004–7006 appear in both the NEED_SERVER_RSP_ and USE_NEW_SYNC_ lists, so each
        /// id belongs to both.
        /// </summary>
        public const int NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_1       = 7004;
        public const int NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_2       = 7005;
        public const int NEED_SERVER_RSP_SKILL_ROBOCON_TRANSFORM_3       = 7006;
        /// <summary>
        /// The same three values, 7004–7006, as the NEED_SERVER_RSP_ list just above.
        /// </summary>
        public const int USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_1          = 7004;
        public const int USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_2          = 7005;
        public const int USE_NEW_SYNC_SKILL_ROBOCON_TRANSFORM_3          = 7006;
        /// <summary>
        /// Grenade phases 1–3 in order: arm animation, throw, start position.
        /// </summary>
        public const int ThrowGrenadePhase_ArmAnimation                  = 1;
        public const int ThrowGrenadePhase_ThrowGrenade                  = 2;
        public const int ThrowGrenadePhase_GetStartPos                   = 3;
        /// <summary>
        /// Damage is 0 and heal is 1.
        /// </summary>
        public const int CHANGE_HEALTH_DMG                               = 0;
        public const int CHANGE_HEALTH_HEAL                              = 1;
        /// <summary>
        /// Suicide reasons 0–6, with 0 as unknown.
        /// </summary>
        public const int SUICIDE_REASON_UNKOWN                           = 0;
        public const int SUICIDE_REASON_VEHICLE_DIE                      = 1;
        public const int SUICIDE_REASON_BOSS_DIE                         = 2;
        public const int SUICIDE_REASON_BOMD_TIME_OVER                   = 3;
        public const int SUICIDE_REASON_HOSTAGE_MURDERED                 = 4;
        public const int SUICIDE_REASON_BOMD_MOVE_PATH_END               = 5;
        public const int SUICIDE_REASON_TASK_LEVEL_KILL_ALL              = 6;
        /// <summary>
        /// Pawn kinds 0–10, with PAWN_UNKNOWN at 10 as the last value rather than 0.
        /// </summary>
        public const int PAWN_PLAYER                                     = 0;
        public const int PAWN_BOT                                        = 1;
        public const int PAWN_HOSTAGE                                    = 2;
        public const int PAWN_LANSQUENET                                 = 3;
        public const int PAWN_BARREL                                     = 4;
        public const int PAWN_ZOMBIE                                     = 5;
        public const int PAWN_AIRCRAFT                                   = 6;
        public const int PAWN_PLAYER_VEHICLE                             = 7;
        public const int PAWN_ENEMY_VEHICLE                              = 8;
        public const int PAWN_PLAYER_SUMMON_UNIT                         = 9;
        /// <summary>
        /// Unlike most lists here, unknown is the highest value, 10, so a zero-filled pawn kind
        /// reads as a player.
        /// </summary>
        public const int PAWN_UNKNOWN                                    = 10;
        /// <summary>
        /// Damage types 0–14 with 0 as unknown. Heal (9) and medic-kit heal (12) sit among the
        /// damage kinds.
        /// </summary>
        public const int DAMAGETYPE_UNKNOW                               = 0;
        public const int DAMAGETYPE_BULLET                               = 1;
        public const int DAMAGETYPE_EXPLOSION                            = 2;
        public const int DAMAGETYPE_BLOCK                                = 3;
        public const int DAMAGETYPE_MELEE                                = 4;
        public const int DAMAGETYPE_POISON                               = 5;
        public const int DAMAGETYPE_RPG                                  = 6;
        public const int DAMAGETYPE_GRENADE                              = 7;
        public const int DAMAGETYPE_SUICIDE                              = 8;
        public const int DAMAGETYPE_HEAL                                 = 9;
        public const int DAMAGETYPE_PARALLEL                             = 10;
        public const int DAMAGETYPE_LAVA                                 = 11;
        public const int DAMAGETYPE_MEDIC_KIT_HEAL                       = 12;
        public const int DAMAGETYPE_HOWITZER                             = 13;
        public const int DAMAGETYPE_IMPACT                               = 14;
        /// <summary>
        /// Special skill results start at 1, so 0 is free as unset.
        /// </summary>
        public const int SPECIAL_SKILL_RESULT_UNKOWN                     = 1;
        public const int SPECIAL_SKILL_RESULT_BARRAL_EXPLOSION           = 2;
        public const int SPECIAL_SKILL_RESULT_SELF_EXPLOSION             = 3;
        public const int SPECIAL_SKILL_RESULT_ZOMBIE_EXPLOSION           = 4;
        public const int SPECIAL_SKILL_RESULT_BLAST_EXPLOSION            = 5;
        public const int SPECIAL_SKILL_RESULT_RESERVER_2                 = 6;
        /// <summary>
        /// Sync types 1–10, then 30 and 31 for skill start and finish, clear of the first run.
        /// </summary>
        public const int SyncType_DoPhase                                = 1;
        public const int SyncType_DamageList                             = 2;
        public const int SyncType_AddBuff                                = 3;
        public const int SyncType_RemoveBuff                             = 4;
        public const int SyncType_SummonPawn                             = 5;
        public const int SyncType_PawnTransform                          = 6;
        public const int SyncType_PawnTransport                          = 7;
        public const int SyncType_BreakSkill                             = 8;
        public const int SyncType_TransportAndAtk                        = 9;
        public const int SyncType_AllocateSummonPawnId                   = 10;
        /// <summary>
        /// Start and finish take 30 and 31, well above the 1–10 run, so a new sync type below 30
        /// does not collide with them.
        /// </summary>
        public const int SyncType_StartSkill                             = 30;
        public const int SyncType_FinishSkill                            = 31;
        /// <summary>
        /// Buff sources 1–9.
        /// </summary>
        public const int BUFF_SRC_TYPE_WEAPON_PARALLEL                   = 1;
        public const int BUFF_SRC_TYPE_LANSQUENET_PARALLEL               = 2;
        public const int BUFF_SRC_TYPE_USE_SKILL                         = 3;
        public const int BUFF_SRC_TYPE_KILL_ENEMY                        = 4;
        public const int BUFF_SRC_TYPE_REBORN                            = 5;
        public const int BUFF_SRC_TYPE_CUT_SENCE                         = 6;
        public const int BUFF_SRC_TYPE_OTHER                             = 7;
        public const int BUFF_SRC_TYPE_SUB_WEAPON_PARALLEL               = 8;
        public const int BUFF_SRC_TYPE_WAR_BLESS                         = 9;
        /// <summary>
        /// Success is 0 and failure 1.
        /// </summary>
        public const int ManageAISuccess                                 = 0;
        public const int ManageAIFailed                                  = 1;
        /// <summary>
        /// PvP tips 0–2: high delay, heartbeat timeout, suspected cheat.
        /// </summary>
        public const int CS_PVP_TIP_HIGH_NET_DELAY                       = 0;
        public const int CS_PVP_HEART_BEAT_TIMEOUT                       = 1;
        public const int CS_PVP_TIP_HACK_USER                            = 2;
        /// <summary>
        /// Room types 0–8 with RoomType_MaxType (9) one past the last. SUPPORT_ROOM_TYPE_FLAG_*
        /// further down gives each type its own bit.
        /// </summary>
        public const int RoomType_None                                   = 0;
        public const int RoomType_1V1                                    = 1;
        public const int RoomType_2V2                                    = 2;
        public const int RoomType_FreeMove_1V1                           = 3;
        public const int RoomType_FreeMove_2V2                           = 4;
        public const int RoomType_FreeMove_3V3                           = 5;
        public const int RoomType_FreeMove_5V5                           = 6;
        public const int RoomType_TeamPVE                                = 7;
        public const int RoomType_4V4                                    = 8;
        public const int RoomType_MaxType                                = 9;
        /// <summary>
        /// One match is 0 and multi is 1.
        /// </summary>
        public const int MatchPvpType_One                                = 0;
        public const int MatchPvpType_Multi                              = 1;
        /// <summary>
        /// Spawn activation 0–3. 3 names the event and auto cases together.
        /// </summary>
        public const int SpawnActivieType_Auto                           = 0;
        public const int SpawnActivieType_Timer                          = 1;
        public const int SpawnActivieType_Event                          = 2;
        public const int SpawnActivieType_Event_Auto                     = 3;
        /// <summary>
        /// Tag value 1 marks an NPC not counted. The boss and shield tags are large fixed ids
        /// (5110201–5110203), not counts.
        /// </summary>
        public const int NpcUseTagValueNotCount                          = 1;
        /// <summary>
        /// Three consecutive tag ids, 5110201–5110203, for boss A, boss B and shield.
        /// </summary>
        public const int NpcUseTagValueBossA                             = 5110201;
        public const int NpcUseTagValueBossB                             = 5110202;
        public const int NpcUseTagValueShield                            = 5110203;
        /// <summary>
        /// Trigger events 0–5, with NpcTriggerEventType_Max set at 32 as an upper bound.
        /// </summary>
        public const int NpcTriggerEventType_Invalid                     = 0;
        public const int NpcTriggerEventType_AllClonedDead               = 1;
        public const int NpcTriggerEventType_DiedTiggerBossA             = 2;
        public const int NpcTriggerEventType_ReliveBossA                 = 3;
        public const int NpcTriggerEventType_AddHPPercent                = 4;
        public const int NpcTriggerEventType_Shield                      = 5;
        /// <summary>
        /// An upper bound of 32 on event numbers, well above the 5 used.
        /// </summary>
        public const int NpcTriggerEventType_Max                         = 32;
        /// <summary>
        /// Queue and activation values here both start at 0 and 1.
        /// </summary>
        public const int SpawnQueueType_Squad                            = 0;
        public const int SpawnActivieType_Queue_OnebyOne                 = 1;
        /// <summary>
        /// Spawn types 0–10 with Spawn_Type_MAX (11) one past the last.
        /// </summary>
        public const int Spawn_Type_None                                 = 0;
        public const int Spawn_Type_Genade                               = 1;
        public const int Spawn_Type_Rocket                               = 2;
        public const int Spawn_Type_Assault                              = 3;
        public const int Spawn_Type_Sniper                               = 4;
        public const int Spawn_Type_Cure                                 = 5;
        public const int Spawn_Type_Boss                                 = 6;
        public const int Spawn_Type_Fixbomb                              = 7;
        public const int Spawn_Type_Kidnapper                            = 8;
        public const int Spawn_Type_Hostage                              = 9;
        public const int Spawn_Type_Aircraft                             = 10;
        public const int Spawn_Type_MAX                                  = 11;
        /// <summary>
        /// Network states 0–2: none, mobile, wifi.
        /// </summary>
        public const int NoneNetwork                                     = 0;
        public const int Mobile                                          = 1;
        public const int Wifi                                            = 2;
        /// <summary>
        /// Skill effect types 0–3.
        /// </summary>
        public const int SkillEffectType_Damage                          = 0;
        public const int SkillEffectType_AreaDamage                      = 1;
        public const int SkillEffectType_SkillBreak                      = 2;
        public const int SkillEffectType_Add_Hp                          = 3;
        /// <summary>
        /// Effect flags 0–2: skill, projectile, continuous hurt.
        /// </summary>
        public const int EffectFlag_Skill                                = 0;
        public const int EffectFlag_Projectile                           = 1;
        public const int EffectFlag_ContinuousHurt                       = 2;
        /// <summary>
        /// Param flags 1 and 2 are separate bits and can be set together as 3.
        /// </summary>
        public const int CS_PVP_PARAM_FLAG_DISABLE_SIMPLE_FREEMOVE_MSG   = 1;
        public const int CS_PVP_PARAM_FLAG_INGAME_RECONN                 = 2;
        /// <summary>
        /// Player states 0–4 with PLAYER_STATE_MAX (5) one past the last.
        /// </summary>
        public const int PLAYER_STATE_INIT                               = 0;
        public const int PLAYER_STATE_CROUCH                             = 1;
        public const int PLAYER_STATE_STAND                              = 2;
        public const int PLAYER_STATE_MOVING                             = 3;
        public const int PLAYER_STATE_DEAD                               = 4;
        public const int PLAYER_STATE_MAX                                = 5;
        /// <summary>
        /// Blast errors are negative, -123001 to -123008.
        /// </summary>
        public const int BLAST_ERR_REPEAT_OPERATION                      = -123008;
        public const int BLAST_ERR_BAN_CLR_BMB_SELF                      = -123007;
        public const int BLAST_ERR_NO_CLR_BMB                            = -123006;
        public const int BLAST_ERR_NO_PUT_BMB                            = -123005;
        public const int BLAST_ERR_NO_BMB_CLR                            = -123004;
        public const int BLAST_ERR_IS_CLEARING_BMB                       = -123003;
        public const int BLAST_ERR_IS_SET_BMB                            = -123002;
        public const int BLAST_ERR_IS_PUTTING_BMB                        = -123001;
        /// <summary>
        /// Blast scores 1–3: set, cleared, exploded.
        /// </summary>
        public const int BLAST_SCORE_SET_BMB_SUCC                        = 1;
        public const int BLAST_SCORE_CLR_BMB_SUCC                        = 2;
        public const int BLAST_SCORE_EXPLOSION_BMB_SUCC                  = 3;
        /// <summary>
        /// Hero PK errors are negative, -124001 to -124004.
        /// </summary>
        public const int LANS_PK_ERR_PLAYER_HAS_REBORN                   = -124004;
        public const int LANS_PK_ERR_INVALID_LANSQUENET_GID              = -124003;
        public const int LANS_PK_ERR_INVALID_TARGET                      = -124002;
        public const int LANS_PK_ERR_MODE_ERR                            = -124001;
        /// <summary>
        /// Mode operations 1–4 for blasting, then 11–17 for the other modes.
        /// </summary>
        public const int PVPModeOpType_BlastingOpBombStart               = 1;
        public const int PVPModeOpType_BlastingOpBombEnd                 = 2;
        public const int PVPModeOpType_BlastingOpBombStop                = 3;
        public const int PVPModeOpType_BlastingExplosion                 = 4;
        /// <summary>
        /// 11 starts the second run, clear of the blasting operations 1–4.
        /// </summary>
        public const int PVPModeOpType_ControlPawn                       = 11;
        public const int PVPModeOpType_DisablePawn                       = 12;
        public const int PVPModeOpType_SynResPoint                       = 13;
        public const int PVPModeOpType_SynResPointScore                  = 14;
        public const int PVPModeOpType_SelectLansquenet                  = 15;
        public const int PVPModeOpType_ResPointSubWin                    = 16;
        public const int PVPModeOpType_ShowingResPt                      = 17;
        /// <summary>
        /// Set bomb 1, clear bomb 2.
        /// </summary>
        public const int BLAST_SET_BOMB                                  = 1;
        public const int BLAST_CLR_BOMB                                  = 2;

        /// <summary>
        /// Match operations run from 1 to 127 with gaps; no constant takes 29, 46–49, 58–59, 89 or
        /// 118–119. Code that steps through the numbers must skip unnamed values.
        /// </summary>
        public const int MatchOpType_JoinMatch                           = 1;
        public const int MatchOpType_LeaveMatch                          = 2;
        public const int MatchOpType_FinishLoadMap                       = 3;
        public const int MatchOpType_MapInfo                             = 4;
        public const int MatchOpType_StartMatch                          = 5;
        public const int MatchOpType_EndMatch                            = 6;
        public const int MatchOpType_CookieData                          = 7;
        public const int MatchOpType_Shoot                               = 8;
        public const int MatchOpType_StopFire                            = 9;
        public const int MatchOpType_ReloadWeapon                        = 10;
        public const int MatchOpType_SwitchWeapon                        = 11;
        public const int MatchOpType_Crouch                              = 12;
        public const int MatchOpType_StandUp                             = 13;
        public const int MatchOpType_SwitchCoverStart                    = 14;
        public const int MatchOpType_SwitchCoverEnd                      = 15;
        public const int MatchOpType_DestroyWidget                       = 16;
        public const int MatchOpType_UseSkillStart                       = 17;
        public const int MatchOpType_ConfirmSkill                        = 18;
        public const int MatchOpType_UseSkillEnd                         = 19;
        public const int MatchOpType_ChangeHealth                        = 20;
        public const int MatchOpType_SwitchCoverWithPosStart             = 21;
        public const int MatchOpType_SimpleShootData                     = 22;
        public const int MatchOpType_MultiPveCanCostRelive               = 23;
        public const int MatchOpType_UseSkillStartRspNotify              = 24;
        public const int MatchOpType_StartLoadingMap                     = 25;
        public const int MatchOpType_SyncNewSkill                        = 26;
        public const int MatchOpType_SyncNewSkillEffectSet               = 27;
        public const int MatchOpType_UseMultiTargetSkillStart            = 28;
        /// <summary>
        /// 30 follows 28 here; no operation is numbered 29.
        /// </summary>
        public const int MatchOpType_KillRole                            = 30;
        public const int MatchOpType_Reborn                              = 31;
        public const int MatchOpType_FaceDirection                       = 32;
        public const int MatchOpType_ShotDataCount                       = 33;
        public const int MatchOpType_SyncServerTime                      = 34;
        public const int MatchOpType_SpawnPickup                         = 35;
        public const int MatchOpType_GainPickup                          = 36;
        public const int MatchOpType_DestroyPickup                       = 37;
        public const int MatchOpType_SyncScore                           = 38;
        public const int MatchOpType_DynamicCollider                     = 39;
        public const int MatchOpType_StartFire                           = 40;
        public const int MatchOpType_AddBuff                             = 41;
        public const int MatchOpType_RemoveBuff                          = 42;
        public const int MatchOpType_ChangeHp                            = 43;
        public const int MatchOpType_ChangeTarget                        = 44;
        public const int MatchOpType_TriggerParallel                     = 45;
        /// <summary>
        /// 50 follows 45 here; no operation takes 46–49.
        /// </summary>
        public const int MatchOpType_Pvp                                 = 50;
        public const int MatchOpType_PawnBorn                            = 51;
        public const int MatchOpType_Shoot_Anti                          = 52;
        public const int MatchOpType_SkillResult                         = 53;
        public const int MatchOpType_PvpCancel                           = 54;
        public const int MatchOpType_PvpResult                           = 55;
        public const int MatchOpType_HeadShoot                           = 56;
        public const int MatchOpType_PawnDied                            = 57;
        /// <summary>
        /// 60 follows 57 here; no operation takes 58 or 59.
        /// </summary>
        public const int MatchOpType_PvpInvite                           = 60;
        public const int MatchOpType_PvpBeInvited                        = 61;
        public const int MatchOpType_PvpMatchStart                       = 62;
        public const int MatchOpType_PvpValueNotify                      = 63;
        public const int MatchOpType_ManageAI                            = 64;
        public const int MatchOpType_ManageAIReply                       = 65;
        public const int MatchOpType_CancelTeamMatch                     = 66;
        public const int MatchOpType_LeaveTeam                           = 67;
        public const int MatchOpType_ForbitInvite                        = 68;
        public const int MatchOpType_PVPTips                             = 69;
        public const int MatchOpType_ChangeName                          = 70;
        public const int MatchOpType_CancelPvpInvite                     = 71;
        public const int MatchOpType_Transport                           = 72;
        public const int MatchOpType_SyncPosition                        = 73;
        public const int MatchOpType_SufferDamage                        = 74;
        public const int MatchOpType_Suicide                             = 75;
        public const int MatchOpType_ClientSecRoundEnd                   = 76;
        public const int MatchOpType_WeaponSuperMode                     = 77;
        public const int MatchOpType_MultiPveSubDropPreShow              = 78;
        public const int MatchOpType_PVPParam                            = 79;
        public const int MatchOpType_BatchFaceDirection                  = 80;
        public const int MatchOpType_OneSimpleShootData                  = 81;
        public const int MatchOpType_FreeMove                            = 82;
        public const int MatchOpType_BatchFreeMove                       = 83;
        public const int MatchOpType_FreeMoveJump                        = 84;
        public const int MatchOpType_SimpleFreeMove                      = 85;
        public const int MatchOpType_SyncCameraChange                    = 86;
        public const int MatchOpType_OnLookSyncNetDelay                  = 87;
        public const int MatchOpType_OnLookHeartBeat                     = 88;
        /// <summary>
        /// 90 follows 88 here; no operation takes 89.
        /// </summary>
        public const int MatchOpType_SyncNewUnitSpawn                    = 90;
        public const int MatchOpType_SyncUnitSpawnDied                   = 91;
        public const int MatchOpType_SyncSwitchNextLevel                 = 92;
        public const int MatchOpType_SyncKillAllUnitSpawn                = 93;
        public const int MatchOpType_PveRelive                           = 94;
        public const int MatchOpType_UnitSpawnCaseSkill                  = 95;
        public const int MatchOpType_UnitSpawnMove                       = 96;
        public const int MatchOpType_SyncUnitSpawnState                  = 97;
        public const int MatchOpType_MovePathNotify                      = 98;
        public const int MatchOpType_MoveToPosNotify                     = 99;
        public const int MatchOpType_AllDeadNotify                       = 100;
        public const int MatchOpType_AllDeadEndNotify                    = 101;
        public const int MatchOpType_SyncRandSpawnInfo                   = 102;
        public const int MatchOpType_SyncIrritableCountDownNotify        = 103;
        public const int MatchOpType_SyncPveScoreNotify                  = 104;
        public const int MatchOpType_NetworkStatusNotify                 = 105;
        public const int MatchOpType_NetworkStatusReq                    = 106;
        public const int MatchOpType_MoveEndNotify                       = 107;
        public const int MatchOpType_SyncSkillEffectNotify               = 108;
        public const int MatchOpType_SpawnWaveBeginNotify                = 109;
        public const int MatchOpType_NpcRelive                           = 110;
        public const int MatchOpType_InGameNpcDrop                       = 111;
        public const int MatchOpType_HalfWayJoinFinishLoad               = 112;
        public const int MatchOpType_SyncAllWidgtInfo                    = 113;
        public const int MatchOpType_SyncCurFramePlayerStatus            = 114;
        public const int MatchOpType_OnlookJoin                          = 115;
        public const int MatchOpType_OnlookQuit                          = 116;
        public const int MatchOpType_OnlookFriOp                         = 117;
        /// <summary>
        /// 120 follows 117 here; no operation takes 118 or 119.
        /// </summary>
        public const int MatchOpType_ChangeVoipState                     = 120;
        public const int MatchOpType_SyncAdditionBuff                    = 121;
        public const int MatchOpType_GetVoipSwitch                       = 122;
        public const int MatchOpType_VoipMask                            = 123;
        public const int MatchOpType_VoipInGameActive                    = 124;
        public const int MatchOpType_VoipOneGameActive                   = 125;
        public const int MatchOpType_WaveBotsInfo                        = 126;
        public const int MatchOpType_Transform                           = 127;

        /// <summary>
        /// Request 1, response 2, notify 3.
        /// </summary>
        public const int ONLOOK_REQ                                      = 1;
        public const int ONLOOK_RSP                                      = 2;
        public const int ONLOOK_NOTIFY                                   = 3;
        /// <summary>
        /// Join difficulty 0–2, from easy to impossible.
        /// </summary>
        public const int ROOM_EASY_TO_JOIN                               = 0;
        public const int ROOM_HARD_TO_JOIN                               = 1;
        public const int ROOM_CANNOT_JOIN                                = 2;
        /// <summary>
        /// Each flag equals 1 shifted left by the matching RoomType_* value: FIX_1V1 is 1 &lt;&lt;
        /// 1 = 2, FREEMOVE_1V1 is 1 &lt;&lt; 3 = 8, FIX_4V4 is 1 &lt;&lt; 8 = 256. Bit 0 belongs to
        /// RoomType_None and has no flag, so a mask of supported types is built by ORing 1 &lt;&lt;
        /// type for each supported type.
        /// </summary>
        public const int SUPPORT_ROOM_TYPE_FLAG_FIX_1V1                  = 2;
        public const int SUPPORT_ROOM_TYPE_FLAG_FIX_2V2                  = 4;
        public const int SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_1V1             = 8;
        public const int SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_2V2             = 16;
        public const int SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_3V3             = 32;
        public const int SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_5V5             = 64;
        public const int SUPPORT_ROOM_TYPE_FLAG_TEAM_PVE                 = 128;
        public const int SUPPORT_ROOM_TYPE_FLAG_FIX_4V4                  = 256;
        /// <summary>
        /// Waiting 1, fighting 2, and ROOMSTATUS_ALL 3, which equals 1 | 2.
        /// </summary>
        public const int ROOMSTATUS_WAITING                              = 1;
        public const int ROOMSTATUS_FIGHTIING                            = 2;
        public const int ROOMSTATUS_ALL                                  = 3;
        /// <summary>
        /// Teams 0–2 match ROOM_TEAM_BLUE and ROOM_TEAM_RED above and add 2 for onlookers.
        /// </summary>
        public const int TEAM_BLUE                                       = 0;
        public const int TEAM_RED                                        = 1;
        public const int TEAM_ONLOOK                                     = 2;
        /// <summary>
        /// Normal login is 0 and onlook login 1.
        /// </summary>
        public const int NORMAL_LOGIN                                    = 0;
        public const int ONLOOK_LOGIN                                    = 1;
        /// <summary>
        /// Difficulty 0–2 and 5 as the invalid marker. A range test 0 &lt;= level &lt;=
        /// AI_DIFFICULT_LEVEL_HARD accepts exactly the three valid levels.
        /// </summary>
        public const int AI_DIFFICULT_LEVEL_EASY                         = 0;
        public const int AI_DIFFICULT_LEVEL_NORMAL                       = 1;
        public const int AI_DIFFICULT_LEVEL_HARD                         = 2;
        public const int AI_DIFFICULT_LEVEL_INVALID                      = 5;
        /// <summary>
        /// Room list updates 1–9. 1–3 add, update or delete a whole room, and 4–9 each change one
        /// field.
        /// </summary>
        public const int UpdateRoomList_AddRoom                          = 1;
        public const int UpdateRoomList_UpdateRoom                       = 2;
        public const int UpdateRoomList_DeleteRoom                       = 3;
        public const int UpdateRoomList_ChangeMapId                      = 4;
        public const int UpdateRoomList_ChangeRoomType                   = 5;
        public const int UpdateRoomList_ChangePlayerNum                  = 6;
        public const int UpdateRoomList_ChangePassword                   = 7;
        public const int UpdateRoomList_ChangeRoomState                  = 8;
        public const int UpdateRoomList_ChangeRoomName                   = 9;
        /// <summary>
        /// Suggested actions 0–3, with 0 as none.
        /// </summary>
        public const int ROOM_SUGGUEST_ACTION_NONE                       = 0;
        public const int ROOM_SUGGUEST_ACTION_QUIT_ROOM                  = 1;
        public const int ROOM_SUGGUEST_ACTION_QUIT_PVPSVR                = 2;
        public const int ROOM_SUGGUEST_ACTION_FORCED_LEAVE               = 3;
        /// <summary>
        /// Room operations run 1–29 with no gaps, so a new operation takes 30.
        /// </summary>
        public const int RoomOpType_ListPvpSvr                           = 1;
        public const int RoomOpType_ListRoom                             = 2;
        public const int RoomOpType_CreateRoom                           = 3;
        public const int RoomOpType_ReadyStart                           = 4;
        public const int RoomOpType_MasterStartGame                      = 5;
        public const int RoomOpType_JoinRoom                             = 6;
        public const int RoomOpType_Invite                               = 7;
        public const int RoomOpType_Invited                              = 8;
        public const int RoomOpType_Chat                                 = 9;
        public const int RoomOpType_Kickoff                              = 10;
        public const int RoomOpType_AddAI                                = 11;
        public const int RoomOpType_QuitRoom                             = 12;
        public const int RoomOpType_SetMapOpt                            = 13;
        public const int RoomOpType_ChangeTeam                           = 14;
        public const int RoomOpType_ModCond                              = 15;
        public const int RoomOpType_SearchRoom                           = 16;
        public const int RoomOpType_ErrorNotify                          = 17;
        public const int RoomOpType_QuickJoin                            = 18;
        public const int RoomOpType_UpdateRoomList                       = 19;
        public const int RoomOpType_ResetRoom                            = 20;
        public const int RoomOpType_EnterFight                           = 21;
        public const int RoomOpType_LeaveFight                           = 22;
        public const int RoomOpType_BackToFrontEnd                       = 23;
        public const int RoomOpType_UpdateWeaponInfo                     = 24;
        public const int RoomOpType_ListSimplePvpSvrInfo                 = 25;
        public const int RoomOpType_GetRecommendPvpSvrInfo               = 26;
        public const int RoomOpType_KickoffWarning                       = 27;
        public const int RoomOpType_CancelKickoffWarning                 = 28;
        public const int RoomOpType_OnlookFriOp                          = 29;
        /// <summary>
        /// Team operations run 1–28. Most pairs put a request on an even number and its
        /// notification on the next odd one: join 2 and 3, quit 4 and 5.
        /// </summary>
        public const int TeamOpType_CreateTeam                           = 1;
        public const int TeamOpType_JoinTeam                             = 2;
        public const int TeamOpType_JoinTeamNtf                          = 3;
        public const int TeamOpType_QuitTeam                             = 4;
        public const int TeamOpType_QuitTeamNtf                          = 5;
        public const int TeamOpType_KickTeam                             = 6;
        public const int TeamOpType_KickTeamNtf                          = 7;
        public const int TeamOpType_ReadyStart                           = 8;
        public const int TeamOpType_ReadyStartNtf                        = 9;
        public const int TeamOpType_StartMatch                           = 10;
        public const int TeamOpType_StartMatchNtf                        = 11;
        public const int TeamOpType_TeamChat                             = 12;
        public const int TeamOpType_TeamChatNtf                          = 13;
        public const int TeamOpType_TeamInvite                           = 14;
        public const int TeamOpType_TeamInviteNtf                        = 15;
        public const int TeamOpType_TeamBeInvite                         = 16;
        public const int TeamOpType_TeamBeInviteNtf                      = 17;
        public const int TeamOpType_SyncDataNtf                          = 18;
        public const int TeamOpType_SingleMatch                          = 19;
        public const int TeamOpType_CancelMatch                          = 20;
        public const int TeamOpType_CancelMatchNtf                       = 21;
        public const int TeamOpType_TeamBreath                           = 22;
        public const int TeamOpType_RemoveInviteNtf                      = 23;
        public const int TeamOpType_RefreshInfo                          = 24;
        public const int TeamOpType_RefreshInfoNtf                       = 25;
        public const int TeamOpType_ChangeType                           = 26;
        public const int TeamOpType_ChangeTypeNtf                        = 27;
        public const int TeamOpType_MatchEventNtf                        = 28;
        /// <summary>
        /// NPC sync states 0–2: idle, moving to a position, following a path.
        /// </summary>
        public const int SYNC_NPC_STATUS_IDLE                            = 0;
        public const int SYNC_NPC_STATUS_TOPOS                           = 1;
        public const int SYNC_NPC_STATUS_PAHT                            = 2;
        /// <summary>
        /// Reconnect operations 1–9; no constant takes 5.
        /// </summary>
        public const int ReconnOpType_MatchReconnectNotify               = 1;
        public const int ReconnOpType_MatchReconnect                     = 2;
        public const int ReconnOpType_RelayReq                           = 3;
        public const int ReconnOpType_RelayRsp                           = 4;
        public const int ReconnOpType_Sync_Info                          = 6;
        public const int ReconnOpType_RelayLoadMapFinishedReq            = 7;
        public const int ReconnOpType_SyncPlayer2TeamersNotify           = 8;
        public const int ReconnOpType_SyncTeamers2PlayerNotify           = 9;

        ///////////////////////////////////////////////////////////////
        /// 客户端协议
        public const int MAX_MSGBODY_LENGTH                              = 163840;
        /// <summary>
        /// MAX_MSGBODY_LENGTH above is 163840 = 160 × 1024 bytes. The session key allows 44
        /// characters.
        /// </summary>
        public const int MAX_SESSIONKEY_LENGTH                           = 44;
        /// <summary>
        /// 4096 is the general string limit for this protocol, sixteen times STRING_MAX_NUM (256).
        /// </summary>
        public const int CS_MAX_STR_LEN                                  = 4096;
        public const int MAX_PVP_TEAM_SIZE                               = 5;
        /// <summary>
        /// 65400 sits 135 below 65535, the largest unsigned 16-bit value.
        /// </summary>
        public const int MAX_ANTI_DATA_LEN                               = 65400;
        /// <summary>
        /// Failure is -1 and success 0, so any negative return counts as an error.
        /// </summary>
        public const int CS_ENO_FAILED                                   = -1;
        public const int CS_ENO_NOERR                                    = 0;
        /// <summary>
        /// Login request flags 0, 1, 2, 4 and 8: zero means none, and the rest are single bits that
        /// combine, for example 1 | 4 = 5.
        /// </summary>
        public const int CS_LOGIN_REQ_FLAG_NA                            = 0;
        public const int CS_LOGIN_REQ_FLAG_RECONN                        = 1;
        public const int CS_LOGIN_REQ_FLAG_WEIXINPRI                     = 2;
        public const int CS_LOGIN_REQ_FLAG_UNITYEDITOR                   = 4;
        public const int CS_LOGIN_REQ_FLAG_QQPRI                         = 8;
        /// <summary>
        /// Login flags use bits 0–7, values 1 to 128, which fit in one byte.
        /// </summary>
        public const int CS_LOGIN_FLAG_NA                                = 0;
        public const int CS_LOGIN_FLAG_SANDBOX_PAYENV                    = 1;
        public const int CS_LOGIN_FLAG_DISABLE_AMS                       = 2;
        public const int CS_LOGIN_FLAG_ANTI_L1                           = 4;
        public const int CS_LOGIN_FLAG_APPLE_REVIEW                      = 8;
        public const int CS_LOGIN_FLAG_ZRRO_INCOME                       = 16;
        public const int CS_LOGIN_FLAG_GM_SWITCH                         = 32;
        public const int CS_LOGIN_FLAG_PLATFORM_SHARE                    = 64;
        public const int CS_LOGIN_FLAG_DISABLE_WAIT_LOGIN_MSG            = 128;
        /// <summary>
        /// The FLAG2 set uses bits 0–30, values 1 to 1073741824. The next bit, 31, would be
        /// int.MinValue as a signed int, and the _EX set below starts again at 1 in a separate
        /// field.
        /// </summary>
        public const int CS_LOGIN_FLAG2_NA                               = 0;
        public const int CS_LOGIN_FLAG2_EXPENSIVE_LOTTERY                = 1;
        public const int CS_LOGIN_FLAG2_DISABLE_MIDDLE_BUNER             = 2;
        public const int CS_LOGIN_FLAG2_DISABLE_NEW_BUNKER_ROUTE         = 4;
        public const int CS_LOGIN_FLAG2_DISABLE_UDP_PING                 = 8;
        public const int CS_LOGIN_FLAG2_DISABLE_TEAMPVE_BREAK_MOVE       = 16;
        public const int CS_LOGIN_FLAG2_DISABLE_MOBILE_NETDELY_DISPLAY   = 32;
        public const int CS_LOGIN_FLAG2_DISABLE_AMEND_TEAMPVE_MOVESPEED  = 64;
        public const int CS_LOGIN_FLAG2_DISABLE_PVP_ROUTE_MOVE           = 128;
        public const int CS_LOGIN_FLAG2_DISABLE_PVESHOOTMSG_OPTIMIZE     = 256;
        public const int CS_LOGIN_FLAG2_DISABLE_PVPCOORDINATES_OPTIMIZE  = 512;
        public const int CS_LOGIN_FLAG2_DISABLE_FESTIVAL_ACTIVITY        = 1024;
        public const int CS_LOGIN_FLAG2_DISABLE_PVE_NOTRECONN_IN_SHORTTIME = 2048;
        public const int CS_LOGIN_FLAG2_DISABLE_GUILD_SERVICE            = 4096;
        public const int CS_LOGIN_FLAG2_DISABLE_PVPSVR_LOGIN_OPTIMIZE    = 8192;
        public const int CS_LOGIN_FLAG2_DISABLE_PLAYER_SHAKE_FRIEND      = 16384;
        public const int CS_LOGIN_FLAG2_DISABLE_PLAYER_SHAKE_LIMIT       = 32768;
        public const int CS_LOGIN_FLAG2_LOWMEM_UNITPOOL_OPTIMIZE         = 65536;
        public const int CS_LOGIN_FLAG2_DISABLE_NEW_NOTICE               = 131072;
        public const int CS_LOGIN_FLAG2_DISABLE_NEW_IMAGE_NOTICE         = 262144;
        public const int CS_LOGIN_FLAG2_DISABLE_NET_MSG_LOG_OPTIMIZE     = 524288;
        public const int CS_LOGIN_FLAG2_RESERVE_1                        = 1048576;
        public const int CS_LOGIN_FLAG2_DISABLE_FIX_BUNKER_NOT_MOVE_BUG  = 2097152;
        public const int CS_LOGIN_FLAG2_DISABLE_UNIT_GPS                 = 4194304;
        public const int CS_LOGIN_FLAG2_DISABLE_RADAR_MAP_OPTIMIZE       = 8388608;
        public const int CS_LOGIN_FLAG2_DISABLE_UNIT_ANDROID_GPS         = 16777216;
        public const int CS_LOGIN_FLAG2_PLAT_LOGIN                       = 33554432;
        public const int CS_LOGIN_FLAG2_DISABLE_TRY_CONNECT_PVPSVR_TWICE = 67108864;
        public const int CS_LOGIN_FLAG2_DISABLE_PVP_NAGLE_ALGORITHM      = 134217728;
        public const int CS_LOGIN_FLAG2_DISABLE_FIX_PVP_MOVE_OPTIMIZE    = 268435456;
        public const int CS_LOGIN_FLAG2_DISABLE_FIX_BLOCK_IN_SLOPE       = 536870912;
        /// <summary>
        /// 1073741824 is 1 &lt;&lt; 30, the largest positive power of two an int holds.
        /// </summary>
        public const int CS_LOGIN_FLAG2_DISABLE_TEAM_INVITE_OPTIMIZE     = 1073741824;
        /// <summary>
        /// The _EX flags restart at 1 and run to 2048 (bit 11), so they live in a field of their
        /// own and must not be ORed into the FLAG2 field.
        /// </summary>
        public const int CS_LOGIN_FLAG2_EX_DISABLE_BLAST_EXPLOSION       = 1;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_KOF_MODE              = 2;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_FIX_PVP_UI_ROOT       = 4;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_PVP_UPDATE_FREQUENCY_OPTIMIZE = 8;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_PVE_UPDATE_FREQUENCY_OPTIMIZE = 16;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_PVP_SUMMON_UNIT_POOL  = 32;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_LANS_PK_DELAY_CREATE_SKILL = 64;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_PVP_LANSQUENET_POOL   = 128;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_1 = 256;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2 = 512;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_3 = 1024;
        public const int CS_LOGIN_FLAG2_EX_DISABLE_NET_PING_DISPLAY_OPTIMIZE = 2048;
        /// <summary>
        /// Switch flags use bits 0–12, values 1 to 4096. VOIP_GUIDE_1 and VOIP_GUIDE_2 take 256 and
        /// 512 as separate bits.
        /// </summary>
        public const int CS_SWITCH_FREE_PVP_GUIDE                        = 1;
        public const int CS_SWITCH_TEAM_PVE_GUIDE                        = 2;
        public const int CS_SWITCH_HIDE_GAME_VIP                         = 4;
        public const int CS_SWITCH_HIDE_SHARE_LOCATION                   = 8;
        public const int CS_SWITCH_HIDE_PRIVATE_CHAT                     = 16;
        public const int CS_SWITCH_OFFFRIEND_DISABLE                     = 32;
        public const int CS_SWITCH_ROOM_GUIDE                            = 64;
        public const int CS_SWITCH_ARMER_GUIDE                           = 128;
        public const int CS_SWITCH_VOIP_GUIDE_1                          = 256;
        public const int CS_SWITCH_VOIP_GUIDE_2                          = 512;
        public const int CS_SWITCH_FORBID_OB                             = 1024;
        public const int CS_SWITCH_PK_WATCH_GUIDE                        = 2048;
        public const int CS_SWITCH_NEW_CHLG_COURSE                       = 4096;
        /// <summary>
        /// Create-role errors are negative, -10001 and -10002.
        /// </summary>
        public const int CREATEROLE_ERR_HAVE_SAME_NAME                   = -10001;
        public const int CREATEROLE_ERR_NAME_IS_DIRTY                    = -10002;
        /// <summary>
        /// Int32 attributes run from CS_ATTR_INT32_BEGIN (0) to CS_ATTR_INT32_END (3), both
        /// inclusive, since END equals CS_ATTR_ROLE_RANK: four attributes. MAX_ATTR_INT32_NUM (20)
        /// leaves room for more.
        /// </summary>
        public const int CS_ATTR_INT32_BEGIN                             = 0;
        public const int CS_ATTR_ROLE_XP                                 = 0;
        public const int CS_ATTR_ROLE_POINT                              = 1;
        public const int CS_ATTR_ROLE_LEVEL                              = 2;
        public const int CS_ATTR_ROLE_RANK                               = 3;
        public const int CS_ATTR_INT32_END                               = 3;
        /// <summary>
        /// The int64 range starts at 100, clear of the int32 ids, with BEGIN and END both 100.
        /// </summary>
        public const int CS_ATTR_INT64_BEGIN                             = 100;
        public const int CS_ATTR_INT64_END                               = 100;
        /// <summary>
        /// Twenty int32 slots and five int64 slots.
        /// </summary>
        public const int MAX_ATTR_INT32_NUM                              = 20;
        public const int MAX_ATTR_INT64_NUM                              = 5;
        public const int MAX_DISCOUNT_URL_LEN                            = 256;
        public const int MAX_DISCOUNTTYPE_LEN                            = 128;
        /// <summary>
        /// Per-friend counts: one role, three heroes, one vehicle.
        /// </summary>
        public const int MAX_FRIEND_ROLE_SIZE                            = 1;
        public const int MAX_FRIEND_LANSQUENET_SIZE                      = 3;
        public const int MAX_FRIEND_VEHICLE_SIZE                         = 1;
        public const int OPEN_FRIEND_BOX_AWARD_NUM                       = 3;
        /// <summary>
        /// Same 200 as MAX_FRIEND_NUM, as a separate literal.
        /// </summary>
        public const int FRIENDS_MAX_NUM                                 = 200;
        /// <summary>
        /// NPC friend ids fall in 9000–10000.
        /// </summary>
        public const int FRIEND_NPC_MIN_VALUE                            = 9000;
        public const int FRIEND_NPC_MAX_VALUE                            = 10000;
        public const int FRIEND_RECOMMEND_MAX_NUM                        = 15;
        public const int FRIEND_CHLG_TOP_AWARD_ITEM_NUM                  = 5;
        public const int MAX_IDIP_SHOP_CFG_NUM                           = 1024;
        public const int MAX_IDIP_HOT_SHOP_CFG_NUM                       = 128;
        public const int MAX_IDIP_SHOP_TIPS_CFG_NUM                      = 16;
        public const int MAT_EXCHANGE_TABLE_MAX_NUM                      = 200;
        /// <summary>
        /// 1000 per batch sale, also the MAX_BATCH_DECOMPOSE_NUM limit.
        /// </summary>
        public const int MAX_BATCH_SELL_ITEM_COUNT                       = 1000;
        public const int CS_MAX_POP_MSG_LEN                              = 512;
        public const int CS_MAX_PUNISH_REASON_COUNT                      = 5;
        public const int CS_PULL_RANK_INFO_MAX_TOP_CLAN_COUNT            = 200;
        public const int CS_PULL_RANK_INFO_MAX_TOP_PLAYER_COUNT          = 200;
        public const int CS_PULL_RANK_INFO_MAX_NEARBY_CLAN_COUNT         = 5;
        /// <summary>
        /// Charge types 0–8, with 0 as none. START, SUCC and QUIT each have month and week forms.
        /// </summary>
        public const int PAY_RELATED_CHARGE_TYPE_NA                      = 0;
        public const int PAY_RELATED_CHARGE_TYPE_MONTHCARD_START         = 1;
        public const int PAY_RELATED_CHARGE_TYPE_WEEKCARD_START          = 2;
        public const int PAY_RELATED_CHARGE_TYPE_MONTHCARD_SUCC          = 3;
        public const int PAY_RELATED_CHARGE_TYPE_WEEKCARD_SUCC           = 4;
        public const int PAY_RELATED_CHARGE_TYPE_MONTHCARD_QUIT          = 5;
        public const int PAY_RELATED_CHARGE_TYPE_WEEKCARD_QUIT           = 6;
        public const int PAY_RELATED_CHARGE_TYPE_WEEK_MONTH_CARD_SUCC    = 7;
        public const int PAY_RELATED_CHARGE_TYPE_WEEK_MONTH_CARD_ACCU    = 8;
        /// <summary>
        /// Charge reasons 0–5, with 0 as none.
        /// </summary>
        public const int PAY_RELATED_CHARGE_REASON_NA                    = 0;
        public const int PAY_RELATED_CHARGE_REASON_CARD_OWNED            = 1;
        public const int PAY_RELATED_CHARGE_REASON_WINDOW                = 2;
        public const int PAY_RELATED_CHARGE_REASON_NOT_WINDOW            = 3;
        public const int PAY_RELATED_CHARGE_REASON_NOT_SYNC              = 4;
        public const int PAY_RELATED_CHARGE_REASON_TIMEOUT               = 5;
        /// <summary>
        /// Flags 0, 1 and 2: 1 month card, 2 week card, 1 | 2 = 3 for both.
        /// </summary>
        public const int PAY_RELATED_CHARGE_FLAG_NA                      = 0;
        public const int PAY_RELATED_CHARGE_FLAG_MCARD                   = 1;
        public const int PAY_RELATED_CHARGE_FLAG_WCARD                   = 2;
        public const int MAX_FORBID_RES_NUM                              = 200;
        public const int TASK_CNT                                        = 3;
        /// <summary>
        /// 60000 battle events.
        /// </summary>
        public const int MAX_BATTLE_EVENT                                = 60000;
        /// <summary>
        /// 153600 = 150 × 1024, just below MAX_MSGBODY_LENGTH (160 × 1024).
        /// </summary>
        public const int MAX_REPORT_LEN                                  = 153600;
        public const int MAX_CONSUME_CNT                                 = 6;
        public const int MAX_BATCH_DECOMPOSE_NUM                         = 1000;
        public const int MAX_RES_NOTYFY_NUM                              = 5;
        public const int MAX_ZONE_NUM                                    = 128;
        public const int PAYDATA_MAX_SIZE                                = 64;
        /// <summary>
        /// Chat: 256 characters per message, 100 messages, 16 per notify and 16 attachments.
        /// </summary>
        public const int CHAT_MSG_MAX_LEN                                = 256;
        public const int CHAT_MSG_MAX_NUM                                = 100;
        public const int CHAT_MSG_MAX_NOTIFY_NUM                         = 16;
        public const int CHAT_MSG_MAX_ATTACH_NUM                         = 16;
        public const int MAX_PLAYER_RECORD_REPORT_COUNT                  = 50;
        public const int STRING_MAX_NUM                                  = 256;
        /// <summary>
        /// Same 32 as MAX_NAME_SIZE and MAX_ROLE_NAME_LEN.
        /// </summary>
        public const int NICKNAME_MAX_LEN                                = 32;
        public const int ROLE_MAX_NUM                                    = 200;
        public const int MAX_FESTIVAL_SUB_ACTIVITY_COUNT                 = 16;
        public const int MAX_FESTIVAL_NAME                               = 64;
        public const int MAX_FESTIVAL_TITLE_NAME                         = 128;
        public const int MAX_FESTIVAL_ICON_NAME                          = 256;
        /// <summary>
        /// Update network types 0–2: any network, wifi, mobile.
        /// </summary>
        public const int UPDATE_NET_TYPE_ANY                             = 0;
        public const int UPDATE_NET_TYPE_WIFY                            = 1;
        public const int UPDATE_NET_TYPE_MONET                           = 2;
        public const int MSG_CONTENT_MAX_LEN                             = 1024;
        public const int MSG_MAX_NUM                                     = 128;
        /// <summary>
        /// A fixed section id, 9999, set apart from the 1–6 operation codes that follow.
        /// </summary>
        public const int CHLG_SECTION_ID                                 = 9999;
        /// <summary>
        /// Challenge operations 1–6. ChlgOp_* in the operation block is a separate list that runs
        /// 1–11.
        /// </summary>
        public const int CHLG_OP_GET_STATE                               = 1;
        public const int CHLG_OP_START                                   = 2;
        public const int CHLG_OP_RESTART                                 = 3;
        public const int CHLG_OP_REBORN                                  = 4;
        public const int CHLG_OP_GIVEUP                                  = 5;
        public const int CHLG_OP_GEN_TASK                                = 6;
        /// <summary>
        /// Raids: 8 drop items, at most 10 quick raids.
        /// </summary>
        public const int RAIDS_DOP_MAX_ITEM_NUM                          = 8;
        public const int RAIDS_QUICK_MAX_TIMES                           = 10;
        public const int CS_BROADCAST_MAX_NUM                            = 10;
        public const int MAX_NOTIFY_AWARD_NUM                            = 10;
        public const int MAX_QUERY_GUILD_LIST_NUM                        = 10;
        public const int MAX_JOIN_GUILD_APPLY_GUILD_LIST                 = 30;
        public const int CSREPORT_DESCRIPTION_LEN                        = 400;
        public const int CSRPORT_REASON_MAX_NUM                          = 6;
        /// <summary>
        /// Twelve MTT divisions.
        /// </summary>
        public const int MAX_MTT_DIVIDE_NUM                              = 12;
        public const int MAX_QQ_SIG_LEN                                  = 1024;
        public const int LBS_RES_AWARD_COUNT                             = 3;
        public const int MAX_SAVE_PLAYER_AWARD_TYPE                      = 3;
        public const int MAX_SAVE_PLAYER_DAILY_AWARD_TYPE                = 3;
        public const int MAX_SAVE_PLAYER_GIFT_NUM                        = 20;
        public const int MAX_SAVE_PLAYER_DAILY_AWARD_DESC_LEN            = 256;
        public const int MAX_SAVE_PLAYER_DAILY_AWARD_NUM                 = 10;
        /// <summary>
        /// Same 512 as MAX_ROLE_LEVEL_CNT.
        /// </summary>
        public const int MAX_LEVEL_COUNT                                 = 512;
        public const int MAX_GLOBAL_CFG_REQ_NUM                          = 10;
        public const int MAX_GLOBAL_CFG_STRING_LEN                       = 256;
        public const int CS_MAX_ROLEATTR_CHANGE_NUM                      = 16;
        public const int MAX_LIST_REPLAY_FILE_NUM                        = 50;
        /// <summary>
        /// LM names 64, picture paths 255.
        /// </summary>
        public const int LM_NAME_LEN                                     = 64;
        public const int LM_PICTURE_DIR_LEN                              = 255;
        public const int LM_RANK_REWARD_MAX_COUNT                        = 100;
        public const int CS_LM_RANK_INFO_MAX_NUM                         = 200;
        public const int CS_LM_RANK_GET_SELF_NEAR_ROLE_NUM               = 5;
        public const int LM_AWARD_MAX_ITEM_NUM                           = 5;
        public const int LM_GOD_AWARD_MAX_NUM                            = 20;
        public const int LM_GRADE_AWARD_MAX_NUM                          = 30;
        public const int LM_BROADCAST_NUM                                = 30;
        /// <summary>
        /// Gift packs: 5 packs with 5 items each and 10 for a single pack.
        /// </summary>
        public const int MAX_GIFTPACKS_COUNT                             = 5;
        public const int MAX_GIFTPACKS_ITEMS_COUNT                       = 5;
        public const int MAX_GIFTPACK_ITEMS_COUNT                        = 10;
        public const int MAX_GIFT_REWARD_COUNT                           = 10;
        /// <summary>
        /// Bet solo: 3 open time segments and 4 configurations, the same 4 as BET_SOLO_MAX_NUM.
        /// </summary>
        public const int CS_BET_SOLO_OPEN_TIME_SEG_NUM                   = 3;
        public const int CS_BET_SOLO_CFG_NUM                             = 4;

        ///////////////////////////////////////////////////////////////
        /// 消息ID
        public const int MSGID_LOGIN_REQ                                 = 1;
        /// <summary>
        /// Most requests and responses take adjacent numbers, request n and response n + 1.
        /// Notifications stand alone, and some numbers are skipped, so the ids are not contiguous.
        /// </summary>
        public const int MSGID_LOGIN_RES                                 = 2;
        public const int MSGID_LOGOUT_REQ                                = 3;
        public const int MSGID_ROLEATTR_REQ                              = 4;
        public const int MSGID_ROLEATTR_RES                              = 5;
        public const int MSGID_GM_REQ                                    = 6;
        public const int MSGID_GM_RES                                    = 7;
        public const int MSGID_CSCODE_RES                                = 8;
        public const int MSGID_GETPROTOVERSION_REQ                       = 9;
        public const int MSGID_GETPROTOVERSION_RES                       = 10;
        public const int MSGID_FRIEND_REQ                                = 11;
        public const int MSGID_FRIEND_RES                                = 12;
        public const int MSGID_BUY_REQ                                   = 13;
        public const int MSGID_BUY_RES                                   = 14;
        public const int MSGID_ACHIVEMENT_REQ                            = 15;
        public const int MSGID_ACHIVEMENT_RES                            = 16;
        public const int MSGID_TASK_REQ                                  = 17;
        public const int MSGID_TASK_RES                                  = 18;
        public const int MSGID_MAIL_REQ                                  = 19;
        public const int MSGID_MAIL_RES                                  = 20;
        public const int MSGID_CLIENT_DATA_REQ                           = 21;
        public const int MSGID_CLIENT_DATA_RES                           = 22;
        public const int MSGID_HEART_BEAT_REQ                            = 23;
        public const int MSGID_HEART_BEAT_RES                            = 24;
        public const int MSGID_GUIDE_REQ                                 = 25;
        public const int MSGID_GUIDE_RES                                 = 26;
        public const int MSGID_QQVIP_RES                                 = 27;
        public const int MSGID_SYS_MSG_RES                               = 28;
        public const int MSGID_PLAYER_RANK_TOP_REQ                       = 29;
        public const int MSGID_PLAYER_RANK_TOP_RES                       = 30;
        public const int MSGID_SELF_PROFILE_NOTIFY                       = 31;
        public const int MSGID_PAY_RELATED_REQ                           = 32;
        public const int MSGID_PAY_RELATED_RES                           = 33;
        public const int MSGID_GET_LOGIN_AWARD_REQ                       = 34;
        public const int MSGID_TRANS_ANTI_DATA                           = 35;
        public const int MSGID_ACTIVITY_REQ                              = 36;
        public const int MSGID_ACTIVITY_RES                              = 37;
        public const int MSGID_SVR_TIME_NOTIFY                           = 38;
        public const int MSGID_PAYTOKEN_EXPIRE_NOTIFY                    = 39;
        public const int MSGID_GAME_END_REQ                              = 40;
        public const int MSGID_GAME_END_RSP                              = 41;
        public const int MSGID_GAME_START_REQ                            = 42;
        public const int MSGID_GAME_START_RSP                            = 43;
        public const int MSGID_GAME_RAND_REQ                             = 44;
        public const int MSGID_GAME_RAND_RSP                             = 45;
        public const int MSGID_GAME_CONSUME_REQ                          = 46;
        public const int MSGID_GAME_CONSUME_RES                          = 47;
        public const int MSGID_GAME_FORBID_REQ                           = 48;
        public const int MSGID_GAME_FORBID_RES                           = 49;
        /// <summary>
        /// The create-role pair takes 50 and 51 under an MSGGID_ prefix but sits in the same
        /// numbering as the rest.
        /// </summary>
        public const int MSGGID_CREATE_ROLE_REQ                          = 50;
        public const int MSGGID_CREATE_ROLE_RES                          = 51;
        public const int MSGID_GET_ROLE_DATA_REQ                         = 52;
        public const int MSGID_GET_ROLE_DATA_RES                         = 53;
        public const int MSGID_GET_PUNISH_RULE_REQ                       = 54;
        public const int MSGID_GET_PUNISH_RULE_RES                       = 55;
        public const int MSGID_PING_ADDR_REQ                             = 56;
        public const int MSGID_PING_ADDR_RES                             = 57;
        /// <summary>
        /// 60 follows 57 here; no message id is 58 or 59.
        /// </summary>
        public const int MSGID_UPDATE_ROLE_DATA                          = 60;
        public const int MSGID_WEAPON_LEVELUP_REQ                        = 61;
        public const int MSGID_WEAPON_LEVELUP_RSP                        = 62;
        public const int MSGID_WEAPON_PART_LEVELUP_REQ                   = 63;
        public const int MSGID_WEAPON_PART_LEVELUP_RSP                   = 64;
        public const int MSGID_WEAPON_PROMOTE_REQ                        = 65;
        public const int MSGID_WEAPON_PROMOTE_RSP                        = 66;
        public const int MSGID_CHANGE_PLAY_LIST_REQ                      = 67;
        public const int MSGID_CHANGE_PLAY_LIST_RSP                      = 68;
        public const int MSGID_STRENGTHEN_ROLE_REQ                       = 69;
        public const int MSGID_STRENGTHEN_ROLE_RSP                       = 70;
        public const int MSGID_ADD_LANSQUENET_RSP                        = 71;
        public const int MSGID_EQUIP_WEAPONS_ROLE_REQ                    = 72;
        public const int MSGID_EQUIP_WEAPONS_ROLE_RSP                    = 73;
        public const int MSGID_STRENGTHEN_LANSQUENET_REQ                 = 75;
        public const int MSGID_STRENGTHEN_LANSQUENET_RSP                 = 76;
        public const int MSGID_EQUIP_WEAPONS_LANSQUENET_REQ              = 77;
        public const int MSGID_EQUIP_WEAPONS_LANSQUENET_RSP              = 78;
        public const int MSGID_ADD_LANSQUENET_EXP_REQ                    = 79;
        public const int MSGID_ADD_LANSQUENET_EXP_RSP                    = 80;
        public const int MSGID_UPGRADE_GRADE_REQ                         = 81;
        public const int MSGID_UPGRADE_GRADE_RSP                         = 82;
        public const int MSGID_STRENGTHEN_EQUIPMENT_REQ                  = 83;
        public const int MSGID_STRENGTHEN_EQUIPMENT_RSP                  = 84;
        public const int MSGID_ADD_PLAY_LIST_REQ                         = 85;
        public const int MSGID_ADD_PLAY_LIST_RSP                         = 86;
        public const int MSGID_SET_DEFAULT_ITEM_REQ                      = 87;
        public const int MSGID_SET_DEFAULT_ITEM_RSP                      = 88;
        public const int MSGID_CHANGE_MAINHAND_OFFHAND_REQ               = 89;
        public const int MSGID_CHANGE_MAINHAND_OFFHAND_RSP               = 90;
        public const int MSGID_ZONE_ROLE_INFO_RSP                        = 91;
        public const int MSGID_WAR_BLESSING_CHANGE_NOTIFY                = 92;
        public const int MSGID_TEST_AWARD_REQ                            = 93;
        public const int MSGID_TEST_AWARD_RES                            = 94;
        public const int MSGID_UPLOAD_LOGFILE_NTF                        = 95;
        /// <summary>
        /// 99 sits between 95 and 100 under a MsgID_ prefix.
        /// </summary>
        public const int MsgID_LOOP_AUTH                                 = 99;
        public const int MSGID_TLOG_SHARE_REPORT                         = 100;
        public const int MSGID_ATTR_POINT_CHANGE                         = 101;
        public const int MSGID_STRENGTHEN_VEHICLE_REQ                    = 102;
        public const int MSGID_STRENGTHEN_VEHICLE_RSP                    = 103;
        public const int MSGID_ADD_VEHICLE_EXP_REQ                       = 104;
        public const int MSGID_ADD_VEHICLE_EXP_RSP                       = 105;
        public const int MSGID_SELL_REQ                                  = 106;
        public const int MSGID_SELL_RES                                  = 107;
        public const int MSGID_RES_NOTIFY                                = 108;
        public const int MSGID_GET_LOGIN_REWARD_REQ                      = 109;
        public const int MSGID_GET_LOGIN_REWARD_RSP                      = 110;
        public const int MSGID_VIGOR_CHANGE                              = 111;
        public const int MSGID_VIP_INFO_CHANGE                           = 112;
        public const int MSGID_VIP_GIVE_GIFT                             = 113;
        public const int MSGID_IDIP_SHOP_CFG_REQ                         = 114;
        public const int MSGID_IDIP_SHOP_CFG_RSP                         = 115;
        public const int MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_REQ             = 116;
        public const int MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_RSP             = 117;
        public const int MSGID_IDIP_SHOP_COUNT_LIMIT_QUERY_REQ           = 118;
        public const int MSGID_IDIP_SHOP_COUNT_LIMIT_QUERY_RSP           = 119;
        public const int MSGID_IDIP_SHOP_TIPS_CFG_REQ                    = 120;
        public const int MSGID_IDIP_SHOP_TIPS_CFG_RSP                    = 121;
        public const int MSGID_VIGOR_GOLD_BUY_COUNT_CHANGE               = 122;
        public const int MSGID_COMPOSE_WEAPON_REQ                        = 123;
        public const int MSGID_COMPOSE_WEAPON_RSP                        = 124;
        public const int MSGID_LANSQUENET_LATTICE_UNLOCK_REQ             = 125;
        public const int MSGID_LANSQUENET_LATTICE_UNLOCK_RSP             = 126;
        public const int MSGID_SWEEP_INFO_CHANGE                         = 127;
        public const int MSGID_PVP_BUY_REQ                               = 128;
        public const int MSGID_PVP_BUY_RSP                               = 129;
        public const int MSGID_CLOUD_LOG_CFG_REQ                         = 130;
        public const int MSGID_CLOUD_LOG_CFG_RES                         = 131;
        public const int MSGID_CLOUD_LOG_REQ                             = 132;
        public const int MSGID_CLOUD_LOG_RES                             = 133;
        /// <summary>
        /// 138 follows 133 here; no message id takes 134–137.
        /// </summary>
        public const int MSGID_NEW_CHLG_REQ                              = 138;
        public const int MSGID_NEW_CHLG_RES                              = 139;
        public const int MSGID_CHLG_OP_REQ                               = 140;
        public const int MSGID_CHLG_OP_RES                               = 141;
        public const int MSGID_CHLG_START_GAME_REQ                       = 142;
        public const int MSGID_CHLG_START_GAME_RES                       = 143;
        public const int MSGID_CHLG_END_GAME_REQ                         = 144;
        public const int MSGID_CHLG_END_GAME_RES                         = 145;
        public const int MSGID_CHLG_REQ                                  = 146;
        public const int MSGID_CHLG_RES                                  = 147;
        public const int MSGID_PLAYER_RECORD_REPORT                      = 148;
        public const int MSGID_QUERY_SHOP_BUY_COUNT_REQ                  = 149;
        public const int MSGID_QUERY_SHOP_BUY_COUNT_RSP                  = 150;
        public const int MSGID_RAIDS_REQ                                 = 151;
        public const int MSGID_RAIDS_RES                                 = 152;
        public const int MSGID_ROLE_SIGING_REQ                           = 153;
        public const int MSGID_ROLE_SIGING_RSP                           = 154;
        public const int MSGID_ROLE_ADDMONTHSIGING_REQ                   = 155;
        public const int MSGID_ROLE_ADDMONTHSIGING_RSP                   = 156;
        public const int MSGID_ROLE_TOTAL_LOGIN_REQ                      = 160;
        public const int MSGID_ROLE_TOTAL_LOGIN_RSP                      = 161;
        public const int MSGID_GET_BROADCAST_REQ                         = 162;
        public const int MSGID_GET_BROADCAST_RSP                         = 163;
        public const int MSGID_IDIP_HOT_SHOP_CFG_REQ                     = 164;
        public const int MSGID_IDIP_HOT_SHOP_CFG_RSP                     = 165;
        public const int MSGID_PVP_DATA_REQ                              = 171;
        public const int MSGID_PVP_DATA_RSP                              = 172;
        public const int MSGID_WEAPON_LOCK_REQ                           = 181;
        public const int MSGID_WEAPON_LOCK_RSP                           = 182;
        public const int MSGID_WEAPON_UNLOCK_REQ                         = 183;
        public const int MSGID_WEAPON_UNLOCK_RSP                         = 184;
        public const int MSGID_LANSQUENET_LOCK_REQ                       = 185;
        public const int MSGID_LANSQUENET_LOCK_RSP                       = 186;
        public const int MSGID_LANSQUENET_UNLOCK_REQ                     = 187;
        public const int MSGID_LANSQUENET_UNLOCK_RSP                     = 188;
        public const int MSGID_WEAPON_DRAW_REQ                           = 191;
        public const int MSGID_WEAPON_DRAW_RSP                           = 192;
        public const int MSGID_WEAPON_DECOMPOSE_REQ                      = 193;
        public const int MSGID_WEAPON_DECOMPOSE_RSP                      = 194;
        public const int MSGID_WEAPON_COMPOSE_REQ                        = 195;
        public const int MSGID_WEAPON_COMPOSE_RSP                        = 196;
        public const int MSGID_OTHER_COMPOSE_REQ                         = 197;
        public const int MSGID_OTHER_COMPOSE_RSP                         = 198;
        public const int MSGID_LOTTERY_ROLE_INFO_REQ                     = 200;
        public const int MSGID_LOTTERY_ROLE_INFO_RSP                     = 201;
        public const int MSGID_LOTTERY_CFG_INFO_REQ                      = 202;
        public const int MSGID_LOTTERY_CFG_INFO_RSP                      = 203;
        public const int MSGID_LOTTERY_REQ                               = 204;
        public const int MSGID_LOTTERY_RSP                               = 205;
        public const int MSGID_GET_ANNOUNCEMENT_CFG_REQ                  = 208;
        public const int MSGID_GET_ANNOUNCEMENT_CFG_RSP                  = 209;
        public const int MSGID_EMPLOY_ROLE_REQ                           = 210;
        public const int MSGID_EMPLOY_ROLE_RSP                           = 211;
        public const int MSGID_FRIENDS_RANK_REQ                          = 214;
        public const int MSGID_FRIENDS_RANK_RSP                          = 215;
        public const int MSGID_FRIENDS_GET_ONLINE_REQ                    = 217;
        public const int MSGID_FRIENDS_GET_ONLINE_RSP                    = 218;
        public const int MSGID_FRIENDS_LEVEL_REQ                         = 219;
        public const int MSGID_FRIENDS_LEVEL_RSP                         = 220;
        public const int MSGID_GUILD_MEMBER_GET_ONLINE_REQ               = 221;
        public const int MSGID_GUILD_MEMBER_GET_ONLINE_RSP               = 222;
        public const int MSGID_BUY_PVE_TIMES_REQ                         = 223;
        public const int MSGID_BUY_PVE_TIMES_RES                         = 224;
        public const int MSGID_ITEM_NOTIFY                               = 225;
        public const int MSGID_DESTROY_NOTIFY                            = 228;
        public const int MSGID_TRANSFER_ROLE_DATA_REQ                    = 229;
        public const int MSGID_TRANSFER_ROLE_DATA_RSP                    = 230;
        public const int MSGID_RENAME_GUEST_ROLE_NAME_REQ                = 231;
        public const int MSGID_RENAME_GUEST_ROLE_NAME_RSP                = 232;
        public const int MSGID_POP_MSG_NOITFY                            = 233;
        public const int MSGID_ANTI_CHEAT_PUNISH_NOITFY                  = 234;
        public const int MSGID_GUEST_TRANSFER_OUT_REQ                    = 235;
        public const int MSGID_GUEST_TRANSFER_OUT_RSP                    = 236;
        public const int MSGID_WEAPON_CANNOT_RELOAD_REPORT               = 240;
        public const int MSGID_OFFLINE_PVP_REQ                           = 250;
        public const int MSGID_OFFLINE_PVP_RSP                           = 251;
        public const int MSGID_OFFLINE_PVP_GAME_END_REQ                  = 252;
        public const int MSGID_OFFLINE_PVP_GAME_END_RSP                  = 253;
        public const int MSGID_SWITCH_CHANGE_REQ                         = 254;
        public const int MSGID_SWITCH_CHANGE_NOTIFY                      = 255;
        public const int MSGID_USE_ITEM_REQ                              = 256;
        public const int MSGID_USE_ITEM_RSP                              = 257;
        public const int MSGID_AWARD_NOTIFY                              = 258;
        public const int MSGID_ITEM_USE_NOTIFY                           = 259;
        public const int MSGID_QUERY_GUILD_LIST_REQ                      = 260;
        public const int MSGID_QUERY_GUILD_LIST_RSP                      = 261;
        public const int MSGID_NEW_CREATE_GUILD_REQ                      = 262;
        public const int MSGID_NEW_CREATE_GUILD_RSP                      = 263;
        public const int MSGID_MANAGEMENT_GUILD_REQ                      = 264;
        public const int MSGID_MANAGEMENT_GUILD_RSP                      = 265;
        public const int MSGID_QUERY_GUILD_DETAIL_REQ                    = 266;
        public const int MSGID_QUERY_GUILD_DETAIL_RSP                    = 267;
        public const int MSGID_GUILD_HR_REQ                              = 268;
        public const int MSGID_GUILD_HR_RSP                              = 269;
        public const int MSGID_GUILD_HR_NOTIFY                           = 270;
        public const int MSGID_QUERY_GUILD_RANK_LIST_REQ                 = 271;
        public const int MSGID_QUERY_GUILD_RANK_LIST_RSP                 = 272;
        public const int MSGID_QUERY_GUILD_LOG_REQ                       = 273;
        public const int MSGID_QUERY_GUILD_LOG_RSP                       = 274;
        public const int MSGID_GUILD_LOG_NOTIFY                          = 275;
        public const int MSGID_QUERY_GUILD_MEMBER_REQ                    = 276;
        public const int MSGID_QUERY_GUILD_MEMBER_RSP                    = 277;
        public const int MSGID_QUERY_GUILD_ID_REQ                        = 278;
        public const int MSGID_QUERY_GUILD_ID_RSP                        = 279;
        public const int MSGID_QUERY_GUILD_SIGN_REQ                      = 280;
        public const int MSGID_QUERY_GUILD_SIGN_RSP                      = 281;
        public const int MSGID_QUERY_GUILD_DONATE_REQ                    = 282;
        public const int MSGID_QUERY_GUILD_DONATE_RSP                    = 283;
        public const int MSGID_QUERY_GUILD_EXPENDDIAMOND_RSP             = 284;
        public const int MSGID_QUERY_GUILD_MATHFIGHT_RSP                 = 285;
        public const int MSGID_MANAGEMENT_GUILD_NOTIFY                   = 286;
        public const int MSGID_GUILD_LIVENESS_CHANGE                     = 287;
        public const int MSGID_QUERY_GUILD_CFG_REQ                       = 288;
        public const int MSGID_QUERY_GUILD_CFG_RSP                       = 289;
        public const int MSGID_GUILD_MEMBER_LIVENESS_CHANGE              = 290;
        public const int MSGID_GUILD_RENAME_REQ                          = 291;
        public const int MSGID_GUILD_RENAME_RSP                          = 292;
        public const int MSGID_GUILD_DILATATION_REQ                      = 293;
        public const int MSGID_GUILD_DILATATION_RSP                      = 294;
        public const int MSGID_GUILD_DILATATION_NOTIFY                   = 295;
        public const int MSGID_GUILD_GET_RANK_DETAIL_REQ                 = 296;
        public const int MSGID_GUILD_GET_RANK_DETAIL_RSP                 = 297;
        public const int MSGID_SEVEN_TASK_REQ                            = 300;
        public const int MSGID_SEVEN_TASK_RES                            = 301;
        public const int MSGID_OLDER_TASK_REQ                            = 302;
        public const int MSGID_OLDER_TASK_RES                            = 303;
        public const int MSGID_UD_ACTIVITY_REQ                           = 304;
        public const int MSGID_UD_ACTIVITY_RES                           = 305;
        public const int MSGID_SKIN_REQ                                  = 310;
        public const int MSGID_SKIN_RES                                  = 311;
        public const int MSGID_PVP_NET_CONDITION_REPORT                  = 312;
        public const int MSGID_HANDBOOK_NOTIFY                           = 320;
        public const int MSGID_GUILD_LIVENESS_GIFT_CFG_REQ               = 325;
        public const int MSGID_GUILD_LIVENESS_GIFT_CFG_RSP               = 326;
        public const int MSGID_GUILD_GET_LIVENESS_GIFT_REQ               = 327;
        public const int MSGID_GUILD_GET_LIVENESS_GIFT_RSP               = 328;
        public const int MSGID_ROLE_RENAME_REQ                           = 330;
        public const int MSGID_ROLE_RENAME_RSP                           = 331;
        public const int MSGID_CHAT_PRIVATE_REQ                          = 351;
        public const int MSGID_CHAT_PRIVATE_RES                          = 352;
        public const int MSGID_CHAT_ZONE_REQ                             = 353;
        public const int MSGID_CHAT_ZONE_RES                             = 354;
        public const int MSGID_CHAT_SELECT_REQ                           = 355;
        public const int MSGID_CHAT_SELECT_RES                           = 356;
        public const int MSGID_CHAT_NEW_MSG_NOTIFY                       = 357;
        public const int MSGID_CHAT_MSG_NOTIFY                           = 358;
        public const int MSGID_CHAT_REMOVE_USR_CHAT_MSG_NOTIFY           = 359;
        /// <summary>
        /// Room operations use one request id (360), one response (361) and one notify (362). The
        /// operation itself is chosen by RoomOpType_*.
        /// </summary>
        public const int MSGID_ROOM_OP_REQ                               = 360;
        public const int MSGID_ROOM_OP_RSP                               = 361;
        public const int MSGID_ROOM_OP_NOTIFY                            = 362;
        public const int MSGID_CHAT_GUILD_REQ                            = 363;
        public const int MSGID_CHAT_GUILD_RES                            = 364;
        public const int MSGID_CHAT_SWITCH_REQ                           = 365;
        public const int MSGID_CHAT_SWITCH_RES                           = 366;
        public const int MSGID_TEAM_OP_REQ                               = 370;
        public const int MSGID_TEAM_OP_RSP                               = 371;
        public const int MSGID_TEAM_OP_NOTIFY                            = 372;
        public const int MSGID_MTT_OP_REQ                                = 380;
        public const int MSGID_MTT_OP_RSP                                = 381;
        public const int MSGID_MTT_OP_NOTIFY                             = 382;
        public const int MSGID_PVPSVR_HAND_SHAKE_REQ                     = 386;
        public const int MSGID_PVPSVR_HAND_SHAKE_RSP                     = 387;
        public const int MSGID_PVP_INGAME_RECONNECT_REQ                  = 388;
        public const int MSGID_PVP_INGAME_RECONNECT_RSP                  = 389;
        /// <summary>
        /// Match messages start at 501, clear of the 1–389 run before.
        /// </summary>
        public const int MSGID_MATCH_REQ                                 = 501;
        public const int MSGID_MATCH_RES                                 = 502;
        public const int MSGID_MATCH_NOTIFY                              = 503;
        public const int MSGID_RECONNECT_REQ                             = 504;
        public const int MSGID_RECONNECT_RSP                             = 505;
        public const int MSGID_RECONNECT_NOTIFY                          = 506;
        public const int MSGID_MUTIPVE_SUB_LEVEL_SETTLE_NOTIFY           = 507;
        public const int MSGID_MUTIPVE_PVE_END_SETTLE_NOTIFY             = 508;
        public const int MSGID_PVP_BATTLE_RECORD_REQ                     = 591;
        public const int MSGID_PVP_BATTLE_RECORD_RSP                     = 592;
        public const int MSGID_QUERY_PVP_DAILY_INFO_REQ                  = 601;
        public const int MSGID_QUERY_PVP_DAILY_INFO_RSP                  = 602;
        public const int MSGID_QUERY_PVP_WEEKLY_INFO_REQ                 = 603;
        public const int MSGID_QUERY_PVP_WEEKLY_INFO_RSP                 = 604;
        public const int MSGID_UPDATE_PVP_DAILY_INFO_REQ                 = 605;
        public const int MSGID_UPDATE_PVP_DAILY_INFO_RSP                 = 606;
        public const int MSGID_OFFLINEEVENT_REQ                          = 607;
        public const int MSGID_OFFLINEEVENT_RES                          = 608;
        public const int MSGID_FREEMOVE_REQ                              = 609;
        public const int MSGID_FREEMOVE_RSP                              = 610;
        public const int MSGID_FREEMOVE_NOTIFY                           = 611;
        public const int MSGID_SCENERAYCAST_REQ                          = 612;
        public const int MSGID_SCENERAYCAST_RSP                          = 613;
        public const int MSGID_NAVRAYCAST_REQ                            = 614;
        public const int MSGID_NAVRAYCAST_RSP                            = 615;
        public const int MSGID_JUMP_REQ                                  = 616;
        public const int MSGID_JUMP_NOTIFY                               = 617;
        public const int MSGID_SIMPLE_FREEMOVE_REQ                       = 618;
        public const int MSGID_SIMPLE_FREEMOVE_NOTIFY                    = 619;
        public const int MSGID_BATCH_FREEMOVE_NOTIFY                     = 620;
        public const int MSGID_FESTIVAL_ACTIVITY_CFG_REQ                 = 621;
        public const int MSGID_FESTIVAL_ACTIVITY_CFG_RSP                 = 622;
        public const int MSGID_FESTIVAL_ACTIVITY_CHLG_REQ                = 623;
        public const int MSGID_FESTIVAL_ACTIVITY_CHLG_RSP                = 624;
        public const int MSGID_FESTIVAL_ACTIVITY_CHLG_END_REQ            = 625;
        public const int MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP            = 626;
        public const int MSGID_FESTIVAL_ACTIVITY_CHESTON_REQ             = 627;
        public const int MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP             = 628;
        public const int MSGID_FESTIVAL_ACTIVITY_RELIVE_REQ              = 629;
        public const int MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP              = 630;
        public const int MSGID_USER_SETTING_QUERY_REQ                    = 651;
        public const int MSGID_USER_SETTING_QUERY_RSP                    = 652;
        public const int MSGID_USER_SETTING_UPLOAD_REQ                   = 653;
        public const int MSGID_USER_SETTING_UPLOAD_RSP                   = 654;
        public const int MSGID_USER_SPECIAL_VERSION_REQ                  = 655;
        public const int MSGID_USER_SPECIAL_VERSION_RSP                  = 656;
        public const int MSGID_USER_MONTH_SIGN_CFG_REQ                   = 657;
        public const int MSGID_USER_MONTH_SIGN_CFG_RSP                   = 658;
        public const int MSGID_USER_VIP_LEVEL_GIFTFLAG_REQ               = 659;
        public const int MSGID_USER_VIP_LEVEL_GIFTFLAG_RSP               = 660;
        public const int MSGID_USER_VIP_LEVEL_GET_GIFT_REQ               = 661;
        public const int MSGID_USER_VIP_LEVEL_GET_GIFT_RSP               = 662;
        public const int MSGID_SKIPCHLG_CHANGE_NOTIFY                    = 665;
        public const int MSGID_REPORT_REQ                                = 671;
        public const int MSGID_REPORT_RES                                = 672;
        public const int MSGID_CRUSADE_REQ                               = 673;
        public const int MSGID_CRUSADE_RES                               = 674;
        public const int MSGID_UPDATE_QQPLAT_VIP                         = 680;
        public const int MSGID_GET_PLAT_PAY_ACTIVITY_REQ                 = 681;
        public const int MSGID_GET_PLAT_PAY_ACTIVITY_RSP                 = 682;
        public const int MSGID_REPORT_ANTI_CHEAT_DATA_REQ                = 683;
        public const int MSGID_NOTIFY_REPORT_ANTI_CHEAT_DATA             = 684;
        public const int MSGID_WXSWIFT_REQ                               = 685;
        public const int MSGID_WXSWIFT_RSP                               = 686;
        public const int MSGID_LBS_REQ                                   = 687;
        public const int MSGID_LBS_RES                                   = 688;
        public const int MSGID_EQUIP_SCHEME_REQ                          = 689;
        public const int MSGID_EQUIP_SCHEME_RSP                          = 690;
        public const int MSGID_GIFT_INVITATION_REQ                       = 691;
        public const int MSGID_GIFT_INVITATION_RSP                       = 692;
        public const int MSGID_SHAKE_DAILYTIMES_REQ                      = 693;
        public const int MSGID_SHAKE_DAILYTIMES_RSP                      = 694;
        public const int MSGID_GLOBALFUNC_SWITCH_REQ                     = 695;
        public const int MSGID_GLOBALFUNC_SWITCH_RES                     = 696;
        public const int MSGID_LBS_SKIPSVC_NOTIFY                        = 697;
        public const int MSGID_GIFT_INVITATION_NOTIFY                    = 698;
        public const int MSGID_GLOBAL_CFG_REQ                            = 699;
        public const int MSGID_GLOBAL_CFG_RSP                            = 700;
        public const int MSGID_ARMER_EQUIP_REQ                           = 701;
        public const int MSGID_ARMER_EQUIP_RES                           = 702;
        public const int MSGID_BATCH_SELL_REQ                            = 703;
        public const int MSGID_BATCH_SELL_RSP                            = 704;
        public const int MSGID_BATCH_WEAPON_DECOMPOSE_REQ                = 705;
        public const int MSGID_BATCH_WEAPON_DECOMPOSE_RSP                = 706;
        public const int MSGID_LIST_REPLAY_FILE_REQ                      = 707;
        public const int MSGID_LIST_REPLAY_FILE_RSP                      = 708;
        public const int MSGID_GET_REPLAY_DETAIL_REQ                     = 709;
        public const int MSGID_GET_REPLAY_DETAIL_RSP                     = 710;
        public const int MSGID_ROLE_CHANGE_NOTIFY                        = 711;
        public const int MSGID_EQUIP_SCHEME_NOTIFY                       = 712;
        public const int MSGID_SHARE_ADD_REQ                             = 721;
        public const int MSGID_SHARE_ADD_RSP                             = 722;
        public const int MSGID_QUERY_LEVELID_FORBIDDEN_REQ               = 731;
        public const int MSGID_QUERY_LEVELID_FORBIDDEN_RSP               = 732;
        public const int MSGID_ONLOOK_INGAME_CHANGE_TARGET_REQ           = 733;
        public const int MSGID_ONLOOK_INGAME_CHANGE_TARGET_RSP           = 734;
        public const int MSGID_ONLOOK_INGAME_CHANGE_TARGET_NOTIFY        = 735;
        public const int MSGID_ONLOOK_INGAME_CHANGE_TARGET_REPORT        = 736;
        public const int MSGID_ONLOOK_INGAME_BATCH_REPORT                = 737;
        public const int MSGID_ONLOOK_INGAME_BATCH_NOTIFY                = 738;
        public const int MSGID_ONLOOK_INGAME_STOP_BATCH_NOTIFY           = 739;
        public const int MSGID_ONLOOK_INGAME_LEAVE_GAME_NOTIFY           = 740;
        public const int MSGID_ONLOOK_INGAME_FINISH_LOADMAP_REPORT       = 741;
        public const int MSGID_ONLOOK_INGAME_FINISH_LOADMAP_NOTIFY       = 742;
        public const int MSGID_ONLOOK_INGAME_HEARTBEAT_NOTIFY            = 743;
        public const int MSGID_ROLE_SET_OB_FLAG_REQ                      = 751;
        public const int MSGID_ROLE_SET_OB_FLAG_RSP                      = 752;
        public const int MSGID_LM_REQ                                    = 753;
        public const int MSGID_LM_RSP                                    = 754;
        public const int MSGID_RECVING_INFO_SET_REQ                      = 755;
        public const int MSGID_RECVING_INFO_SET_RES                      = 756;
        public const int MSGID_RECVING_INFO_GET_REQ                      = 757;
        public const int MSGID_RECVING_INFO_GET_RES                      = 758;
        public const int MSGID_WEAPON_SKIN_BIND_REQ                      = 759;
        public const int MSGID_WEAPON_SKIN_BIND_RES                      = 760;
        public const int MSGID_WEAPON_SKIN_STATE_NOTIFY                  = 761;
        public const int MSGID_BATCHGET_IMGAEURL_REQ                     = 762;
        public const int MSGID_BATCHGET_IMGAEURL_NOTIFY                  = 763;
        public const int MSGID_ONECLICK_UPGRADE_INFO_REQ                 = 765;
        public const int MSGID_ONECLICK_UPGRADE_INFO_RSP                 = 766;
        public const int MSGID_ONECLICK_UPGRADE_GRADE_REQ                = 767;
        public const int MSGID_ONECLICK_UPGRADE_GRADE_RSP                = 768;
        public const int MSGID_OTHER_COMPOSE_DAILYLIMIT_REQ              = 770;
        public const int MSGID_OTHER_COMPOSE_DAILYLIMIT_RSP              = 771;
        public const int MSGID_PVP_MODE_REQ                              = 772;
        public const int MSGID_PVP_MODE_RSP                              = 773;
        public const int MSGID_PVP_MODE_NTF                              = 774;
        public const int MSGID_MAT_EXCHANGE_TABLE_REQ                    = 776;
        public const int MSGID_MAT_EXCHANGE_TABLE_RSP                    = 777;
        public const int MSGID_SAVE_PLAYER_SET_INVITE_TIME_REQ           = 778;
        public const int MSGID_SAVE_PLAYER_SET_INVITE_TIME_RSP           = 779;
        public const int MSGID_SAVE_PLAYER_GET_PLAYER_LIST_REQ           = 780;
        public const int MSGID_SAVE_PLAYER_GET_PLAYER_LIST_RSP           = 781;
        public const int MSGID_SAVE_PLAYER_GET_SAVED_DATA_REQ            = 782;
        public const int MSGID_SAVE_PLAYER_GET_SAVED_DATA_RSP            = 783;
        public const int MSGID_SAVE_PLAYER_GET_AWARD_REQ                 = 784;
        public const int MSGID_SAVE_PLAYER_GET_AWARD_RSP                 = 785;
        public const int MSGID_SAVE_PLAYER_GET_DAILY_AWARD_REQ           = 786;
        public const int MSGID_SAVE_PLAYER_GET_DAILY_AWARD_RSP           = 787;
        public const int MSGID_RANDTASK_GETAWARD_REQ                     = 788;
        public const int MSGID_RANDTASK_GETAWARD_RES                     = 789;
        public const int MSGID_RANDTASK_ONE_NOTIFY                       = 790;
        public const int MSGID_GET_ANNIVERSARY_DESC_REQ                  = 791;
        public const int MSGID_GET_ANNIVERSARY_DESC_RSP                  = 792;
        public const int MSGID_GET_ANNIVERSARY_PLAN_REQ                  = 793;
        public const int MSGID_GET_ANNIVERSARY_PLAN_RSP                  = 794;
        public const int MSGID_TITLE_GET_LIST_REQ                        = 795;
        public const int MSGID_TITLE_GET_LIST_RSP                        = 796;
        public const int MSGID_TITLE_EQUIP_REQ                           = 797;
        public const int MSGID_TITLE_EQUIP_RSP                           = 798;
        public const int MSGID_TITLE_NOTIFY                              = 799;
        public const int MSGID_ANNIVERSARY_WISH_REQ                      = 802;
        public const int MSGID_ANNIVERSARY_WISH_RSP                      = 803;
        public const int MSGID_MATCH_HISTORY_REQ                         = 804;
        public const int MSGID_MATCH_HISTORY_RSP                         = 805;
        public const int MSGID_CHANGE_LANS_OPT_REQ                       = 811;
        public const int MSGID_CHANGE_LANS_OPT_NTF                       = 812;
        public const int MSGID_CHANGE_PVPLANS_OPT_REQ                    = 813;
        public const int MSGID_CHANGE_PVPLANS_OPT_NTF                    = 814;
        public const int MSGID_ALARM_GETINFO_REQ                         = 815;
        public const int MSGID_ALARM_GETINFO_RSP                         = 816;
        public const int MSGID_ALARM_ACCEPT_REQ                          = 817;
        public const int MSGID_ALARM_ACCEPT_RSP                          = 818;
        public const int MSGID_SET_PASSWD_REQ                            = 819;
        public const int MSGID_SET_PASSWD_RSP                            = 820;
        public const int MSGID_MODIFY_PASSWD_REQ                         = 821;
        public const int MSGID_MODIFY_PASSWD_RSP                         = 822;
        public const int MSGID_CANCEL_PASSWD_REQ                         = 823;
        public const int MSGID_CANCEL_PASSWD_RSP                         = 824;
        public const int MSGID_STOP_CANCEL_PASSWD_REQ                    = 825;
        public const int MSGID_STOP_CANCEL_PASSWD_RSP                    = 826;
        public const int MSGID_NEWYEAR_ACTIVITY_REQ                      = 830;
        public const int MSGID_NEWYEAR_ACTIVITY_RSP                      = 831;
        public const int MSGID_NEWYEAR_ACTIVITY_REWARD_RSP               = 832;
        public const int MSGID_TITLE_SET_SHOW_FLAG_REQ                   = 833;
        public const int MSGID_TITLE_SET_SHOW_FLAG_RSP                   = 834;
        public const int MSGID_ALARM_RESULT_NOTIFY                       = 835;
        public const int MSGID_BET_SOLO_CFG_REQ                          = 841;
        public const int MSGID_BET_SOLO_CFG_RSP                          = 842;
        public const int MSGID_BET_SOLO_DETAIL_REQ                       = 843;
        public const int MSGID_BET_SOLO_DETAIL_RSP                       = 844;
        public const int MSGID_BET_SOLO_MATCH_REQ                        = 845;
        public const int MSGID_BET_SOLO_MATCH_RSP                        = 846;
        public const int MSGID_BET_SOLO_SETTL_REQ                        = 847;
        public const int MSGID_BET_SOLO_SETTL_RSP                        = 848;
        public const int MSGID_BET_SOLO_CANCEL_MATCH_REQ                 = 849;
        public const int MSGID_BET_SOLO_CANCEL_MATCH_RSP                 = 850;
        public const int MSGID_BET_SOLO_TEST_INFO_REQ                    = 851;
        public const int MSGID_BET_SOLO_TEST_INFO_RSP                    = 852;
        /// <summary>
        /// Every listed id is below 1000, the largest being 852, so a table of MSGID_MAX entries
        /// indexed by id has a slot for each.
        /// </summary>
        public const int MSGID_MAX                                       = 1000;

        ///////////////////////////////////////////////////////////////
        /// 错误码
        public const int BAG_ERR_CD_GIFT_FULL                            = -20009;
        /// <summary>
        /// Errors are negative and grouped by thousands per subsystem, each counting downward from
        /// -X001: bag -20001 to -20009, lansquenet unlock -21001 to -21004, compose -22001 to
        /// -22003. A new code in a group takes the next unused number in that group's block, so
        /// blocks stay separate.
        /// </summary>
        public const int BAG_ERR_WEAPON_SKIN_FULL                        = -20008;
        public const int BAG_ERR_ITEM_HAVE_MAX                           = -20007;
        public const int BAG_ERR_MAX_SKIPCHLG_EXPIRE                     = -20006;
        public const int BAG_ERR_ITEM_NUM_TOO_MUCH                       = -20005;
        public const int BAG_ERR_FULL_SEND_MAIL                          = -20004;
        public const int BAG_ERR_VIGOR_FULL                              = -20003;
        public const int BAG_ERR_LAUSQUENETS_FULL                        = -20002;
        public const int BAG_ERR_WEAPON_FULL                             = -20001;
        /// <summary>
        /// Unlock errors use the -21000 block.
        /// </summary>
        public const int ERROR_UNLOCK_LANSQUENET_MAX                     = -21004;
        public const int ERROR_UNLOCK_LANSQUENET_NO_ENOUGH_GEM           = -21003;
        public const int ERROR_UNLOCK_LANSQUENET_CFG_NO_FIND             = -21002;
        public const int ERROR_UNLOCK_LANSQUENET_UNABLE                  = -21001;
        public const int ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH             = -22003;
        public const int ERROR_COMPOSE_WEAPON_RESID_CFG_NO_FIND          = -22002;
        public const int ERROR_COMPOSE_WEAPON_RESID_ERROR                = -22001;
        /// <summary>
        /// Login errors run -30001 to -30038; no constant takes -30026.
        /// </summary>
        public const int LOGIN_ERR_ONLINE_FULL                           = -30038;
        public const int LOGIN_ERR_REG_FULL                              = -30037;
        public const int LOGIN_ERR_ROLE_BAN                              = -30036;
        public const int LOGIN_ERR_CAN_NOT_TRANFER_GUEST_ROLE_DATA       = -30035;
        public const int LOGIN_ERR_SAVE_INNER_FRIEND_FAILED              = -30034;
        public const int LOGIN_ERR_CREATE_NAME_FAILED                    = -30033;
        public const int LOGIN_ERR_ROLE_LIST_FULL                        = -30032;
        public const int LOGIN_ERR_TODAY_REG_FULL                        = -30031;
        public const int LOGIN_ERR_USER_NO_GID                           = -30030;
        public const int LOGIN_ERR_LIMITED_USER                          = -30029;
        public const int LOGIN_ERR_OVER_DAILY_MAX_ONLINE_TIME            = -30028;
        public const int LOGIN_ERR_ALREADY_SEND_LOGIN_REQ                = -30027;
        /// <summary>
        /// -30025 follows -30027 here; -30026 is not used.
        /// </summary>
        public const int LOGIN_ERR_LOW_LOGIN_FILLDATA                    = -30025;
        public const int LOGIN_ERR_LOW_CLI_VER                           = -30024;
        public const int LOGIN_ERR_PLAYER_IDIP_LOCK                      = -30023;
        public const int LOGIN_ERR_SERVER_STOP                           = -30022;
        public const int LOGIN_ERR_KICKOFF_TIMEOUT                       = -30021;
        public const int LOGIN_ERR_INVALID_PARA                          = -30020;
        public const int LOGIN_ERR_KICKOFF_FAILED                        = -30019;
        public const int LOGIN_ERR_TIMEOUT                               = -30018;
        public const int LOGIN_ERR_NOT_PERMIT                            = -30017;
        public const int LOGIN_ERR_SERVER_BUSY                           = -30016;
        public const int LOGIN_ERR_PLAYER_BE_FIGHT                       = -30015;
        public const int LOGIN_ERR_KICK_PRE_SESSION                      = -30014;
        public const int LOGIN_ERR_PLAYER_WAITE                          = -30013;
        public const int LOGIN_ERR_PLAYER_GET_DETAIL_FAILED              = -30012;
        public const int LOGIN_ERR_PLAYER_GET_PROFILE_FAILED             = -30011;
        public const int LOGIN_ERR_PLAYER_SET_ONLINE_FAILED              = -30010;
        public const int LOGIN_ERR_PLAYER_CHECK_ONLINE_FAILED            = -30009;
        public const int LOGIN_ERR_PLAYER_ALREADY_ONLINE                 = -30008;
        public const int LOGIN_ERR_PLAYER_FULL                           = -30007;
        public const int LOGIN_ERR_SAVE_ROLEID_FAILED                    = -30006;
        public const int LOGIN_ERR_SAVE_DETAIL_FAILED                    = -30005;
        public const int LOGIN_ERR_SAVE_PROFILE_FAILED                   = -30004;
        public const int LOGIN_ERR_CREATE_NEW_ROLE_FAILED                = -30003;
        public const int LOGIN_ERR_GEN_ROLEID_FAILED                     = -30002;
        public const int LOGIN_ERR_GET_ROLEID_FAILED                     = -30001;
        /// <summary>
        /// Weapon errors run -40001 to -40034.
        /// </summary>
        public const int WEAPON_ERR_NOT_ENOUGH_DRAWLIQUID                = -40034;
        public const int WEAPON_ERR_DAILY_LIMIT_TIMES                    = -40033;
        public const int WEAPON_ERR_INVALID_COUNT                        = -40032;
        public const int WEAPON_ERR_DECOMPOSE_IN_PAY_GEM                 = -40031;
        public const int WEAPON_ERR_COMPOSE_ITEM_NO_ENOUGH               = -40030;
        public const int WEAPON_ERR_DECOMPOSE                            = -40029;
        public const int WEAPON_ERR_HAVE_NOT_GEM                         = -40028;
        public const int WEAPON_ERR_DECOMPOSE_CFG                        = -40027;
        public const int WEAPON_ERR_HAVE_LEVEL_1                         = -40026;
        public const int WEAPON_ERR_HAVE_INLIST                          = -40025;
        public const int WEAPON_ERR_HAVE_UNLOCK                          = -40024;
        public const int WEAPON_ERR_HAVE_LOCK                            = -40023;
        public const int WEAPON_ERR_DISABLE_AS_MATERIAL                  = -40022;
        public const int WEAPON_ERR_DISABLE_PROMOTE                      = -40021;
        public const int WEAPON_ERR_DISABLE_UPGRADE_PART                 = -40020;
        public const int WEAPON_ERR_DISABLE_UPGRADE                      = -40019;
        public const int WEAPON_ERR_CONSUME_QUALITY_HIGH                 = -40018;
        public const int WEAPON_ERR_MONEY_NEG                            = -40017;
        public const int WEAPON_ERR_INVALID_ITEM                         = -40016;
        public const int WEAPON_ERR_WIDGET_ITEM_CFG                      = -40015;
        public const int WEAPON_ERR_WIDGET_CFG                           = -40014;
        public const int WEAPON_ERR_INVALID_PART_ID                      = -40013;
        public const int WEAPON_ERR_QUALITY_REACH_LIMIT                  = -40012;
        public const int WEAPON_ERR_CONSUME_ITEM_LESS                    = -40011;
        public const int WEAPON_ERR_CONSUME_QUALITY_LOW                  = -40010;
        public const int WEAPON_ERR_QUALITY_CFG                          = -40009;
        public const int WEAPON_ERR_CONSUME_DUP                          = -40008;
        public const int WEAPON_ERR_CONSUME_IS_NOT_WEAPON                = -40007;
        public const int WEAPON_ERR_CONSUME_IS_TARGET                    = -40006;
        public const int WEAPON_ERR_NO_ENOUGH_MONEY                      = -40005;
        public const int WEAPON_ERR_LEVEL_LIMIT                          = -40004;
        public const int WEAPON_ERR_INVALID_CONSUME                      = -40003;
        public const int WEAPON_ERR_INVALID_TARGET                       = -40002;
        public const int WEAPON_ERR_INVALID_PLAYER                       = -40001;
        /// <summary>
        /// The -50000 block mixes prefixes: ROLE_OP_ERR_*, ERROR_* and INVITE_RESULT_* all take
        /// numbers from -50001 to -50061. Check the block, not the prefix, when testing a range.
        /// </summary>
        public const int ROLE_OP_ERR_KOF_INVALID_WEAPON                  = -50061;
        public const int ROLE_OP_ERR_KOF_INVALID_IDX                     = -50060;
        public const int ROLE_OP_ERR_LANS_NO_SCHEME                      = -50059;
        public const int ROLE_OP_ERR_LANS_SIZE_FULL                      = -50058;
        public const int ROLE_OP_ERR_LANS_TYPE_NOT_MATCH                 = -50057;
        public const int ROLE_OP_ERR_LANS_SAME_TYPE                      = -50056;
        public const int ROLE_OP_ERR_LANS_NOT_IN_PLAYLIST                = -50055;
        public const int ROLE_OP_ERR_LANS_INVALID                        = -50054;
        public const int ROLE_OP_ERR_NOT_ENOUGH_LANS                     = -50053;
        public const int ROLE_OP_ERR_NOT_ENOUGH_EXP                      = -50052;
        public const int ROLE_OP_ERR_NOT_ENOUGH_GOLD                     = -50051;
        public const int ROLE_OP_ERR_NOT_ENOUGH_GEM                      = -50050;
        /// <summary>
        /// -50039 follows -50050 here; no constant takes -50040 to -50049.
        /// </summary>
        public const int ROLE_OP_ERR_INVITEE_CANNOT_PVP                  = -50039;
        public const int ERROR_DISABLE_AS_MATERIAL                       = -50038;
        public const int ERROR_LANSQUENET_UNLOCK                         = -50037;
        public const int ERROR_LANSQUENET_LOCK                           = -50036;
        public const int INVITE_RESULT_NEED_UPDATE                       = -50035;
        public const int INVITE_RESULT_FRIEND_VERSION_LOW                = -50034;
        public const int INVITE_RESULT_SELF_VERSION_LOW                  = -50033;
        public const int ROLE_OP_ERR_CANNOT_CHALL                        = -50032;
        public const int ROLE_OP_ERR_CANNOT_PVP                          = -50031;
        public const int ROLE_OP_ERR_CANNOT_REMEDY_SIGINGED              = -50030;
        public const int ROLE_OP_ERR_NOT_ENOUGH_SIGING_DAY               = -50028;
        public const int ROLE_OP_ERR_NOT_REMEDY_COUNT                    = -50027;
        public const int ROLE_OP_ERR_ADDITEM_FAILED                      = -50026;
        public const int ROLE_OP_ERR_SIGINGED_RECEIVED                   = -50025;
        public const int ROLE_OP_ERR_LOGIN_REWARD_RECEIVED               = -50024;
        public const int ROLE_OP_ERR_LOGIN_REWARD_DAY_ERR                = -50023;
        public const int ROLE_OP_ERR_WEAPON_TYPE_ERR                     = -50022;
        public const int ROLE_OP_ERR_PLAY_LIST_INVALID_INDEX             = -50021;
        public const int ROLE_OP_ERR_GRADE_NO_IN_CFG                     = -50020;
        public const int ROLE_OP_ERR_NO_IN_CFG                           = -50019;
        public const int ROLE_OP_ERR_MAX_GRADE                           = -50018;
        public const int ROLE_OP_ERR_NO_ENOUGH_CONSUME                   = -50017;
        public const int ROLE_OP_ERR_PLAY_LIST_FULL                      = -50016;
        public const int ROLE_OP_ERR_ATTR_POINT_NULL                     = -50015;
        public const int ROLE_OP_ERR_INVALID_ATTR                        = -50014;
        public const int ROLE_OP_ERR_INVALID_CHANGE_PLAY_LIST_TYPE       = -50013;
        public const int ROLE_OP_ERR_QUALITY_REACH_LIMIT                 = -50012;
        public const int ROLE_OP_ERR_CONSUME_ITEM_LESS                   = -50011;
        public const int ROLE_OP_ERR_CONSUME_QUALITY_LOW                 = -50010;
        public const int ROLE_OP_ERR_QUALITY_CFG                         = -50009;
        public const int ROLE_OP_ERR_CONSUME_DUP                         = -50008;
        public const int ROLE_OP_ERR_CONSUME_IS_NOT_WEAPON               = -50007;
        public const int ROLE_OP_ERR_CONSUME_IS_TARGET                   = -50006;
        public const int ROLE_OP_ERR_NO_ENOUGH_MONEY                     = -50005;
        public const int ROLE_OP_ERR_LEVEL_LIMIT                         = -50004;
        public const int ROLE_OP_ERR_INVALID_CONSUME                     = -50003;
        public const int ROLE_OP_ERR_INVALID_TARGET                      = -50002;
        public const int ROLE_OP_ERR_INVALID_PLAYER                      = -50001;
        /// <summary>
        /// -51001 is the one friend-operation code in its block.
        /// </summary>
        public const int FRIEND_OP_ERR_TOO_BUSY                          = -51001;
        /// <summary>
        /// Sell errors run -52001 to -52012.
        /// </summary>
        public const int ERR_SELL_WEAPON_SKIN_NOT_EXIST                  = -52012;
        public const int ERR_SELL_INVALID_COUNT                          = -52011;
        public const int ERR_SELL_INVALID_OPERATION                      = -52010;
        public const int ERR_SELL_INVALID_RES_NUM                        = -52009;
        public const int ERR_SELL_WEAPON_LAST_PERMANENT                  = -52008;
        public const int ERR_SELL_WEAPON_DISABLE_SELL                    = -52007;
        public const int ERR_SELL_GOLD_LIMIT                             = -52006;
        public const int ERR_SELL_GET_ITEMINFO_CFG                       = -52005;
        public const int ERR_SELL_LANSQUENET_NOT_EXIST                   = -52004;
        public const int ERR_SELL_WEAPON_NOT_EXIST                       = -52003;
        public const int ERR_SELL_PROP_NOT_ENOUGH                        = -52002;
        public const int ERR_SELL_UNKNOW_OPTYPE                          = -52001;
        /// <summary>
        /// PvP buy errors run -53001 to -53010.
        /// </summary>
        public const int PVP_BUY_OP_ERR_UPDATE_COUNT_MAX_LIMIT           = -53010;
        public const int PVP_BUY_OP_ERR_NO_PAY_FAIL                      = -53009;
        public const int PVP_BUY_OP_ERR_NO_ENOUGH_CHLG_MONEY             = -53008;
        public const int PVP_BUY_OP_ERR_NO_ENOUGH_GOLD                   = -53007;
        public const int PVP_BUY_OP_ERR_NO_INVAILD_COST_TYPE             = -53006;
        public const int PVP_BUY_OP_ERR_NO_ENOUGH_PVP_GEM                = -53005;
        public const int PVP_BUY_OP_ERR_DAILY_BUY_COUNT_LIMIT            = -53004;
        public const int PVP_BUY_OP_ERR_BUY_COUNT_LIMIT                  = -53003;
        public const int PVP_BUY_OP_ERR_NO_IN_SHOP_CFG                   = -53002;
        public const int PVP_BUY_OP_ERR_NO_ENOUGH_PVP_SCORE              = -53001;
        /// <summary>
        /// Buy errors run -60001 to -60023.
        /// </summary>
        public const int BUY_OP_ERR_BUY_NEWER_NO_CONFORM                 = -60023;
        public const int BUY_OP_ERR_BUY_LEVEL_NO_CONFORM                 = -60022;
        public const int BUY_OP_ERR_BUY_NO_ENOUGH_GUILD_MONEY            = -60021;
        public const int BUY_OP_ERR_SKIPCHLG_MAX                         = -60020;
        public const int BUY_OP_ERR_CD_GIFT_ACTIVITY_NO_OPEN             = -60019;
        public const int BUY_OP_ERR_SIGING_GEM_POOR                      = -60018;
        public const int BUY_OP_ERR_BUY_PAY_FAIL                         = -60017;
        public const int BUY_OP_ERR_BUY_NO_ENOUGH_PAY_ITEM               = -60016;
        public const int BUY_OP_ERR_BUY_NO_ENOUGH_CHLG_MONEY             = -60015;
        public const int BUY_OP_ERR_BUY_NO_ENOUGH_PVP_MONEY              = -60014;
        public const int BUY_OP_ERR_BUY_COUNT_LIMIT                      = -60013;
        public const int BUY_OP_ERR_VIP_LEVEL_NO_MATCH                   = -60012;
        public const int BUY_OP_ERR_SELL_OUT                             = -60011;
        public const int BUY_OP_ERR_OFF_STORE                            = -60010;
        public const int BUY_OP_ERR_NOT_MATCH_CFG                        = -60009;
        public const int BUY_OP_ERR_BUY_TIME_LIMIT                       = -60008;
        public const int BUY_OP_ERR_INVALID_TYPE                         = -60007;
        public const int BUY_OP_ERR_INVALID_RESID                        = -60006;
        public const int BUY_OP_ERR_BAG_FULL                             = -60005;
        public const int BUY_OP_ERR_NO_IN_ITEM_CFG                       = -60004;
        public const int BUY_OP_ERR_NO_IN_SHOP_CFG                       = -60003;
        public const int BUY_OP_ERR_NO_ENOUGH_GEM                        = -60002;
        public const int BUY_OP_ERR_NO_ENOUGH_GOLD                       = -60001;
        /// <summary>
        /// PvE errors span -60999 through -61172: -61101 to -61172, -61001 to -61013 and -60999. A
        /// range test on the -61000 block alone misses PVE_ERR_LOCKED_STAR_CNT.
        /// </summary>
        public const int PVE_ERR_ANTI_CHEAT_VERIFY_UNPASS                = -61172;
        public const int PVE_ERR_CHLG_LOW_VERSION                        = -61171;
        public const int PVE_ERR_CHLG_LOCKED                             = -61170;
        public const int PVE_ERR_OLD_CHLG_CLOSED                         = -61169;
        public const int PVE_ERR_NEW_CHLG_DISABLE                        = -61168;
        public const int PVE_ERR_LEVEL_SERVER_FORBIT                     = -61167;
        public const int PVE_ERR_MULTI_NEGATIVE_BATTLE_FRI               = -61166;
        public const int PVE_ERR_MULTI_NEGATIVE_BATTLE_ME                = -61165;
        public const int PVE_ERR_DYNCSKIP_CHLG_WITHOUT_ITEM              = -61164;
        public const int PVE_ERR_BOTHSKIP_CHLG_DISABLE                   = -61163;
        public const int PVE_ERR_DYNCSKIP_CHLG_DISABLE                   = -61162;
        public const int PVE_ERR_FESTIVAL_GOV_FORBIDDEN                  = -61161;
        public const int PVE_ERR_CRUSADE_INVALID_OP                      = -61160;
        public const int PVE_ERR_CRUSADE_BANED                           = -61159;
        public const int PVE_ERR_FESTIVAL_LOCKED                         = -61158;
        public const int PVE_ERR_FESTIVAL_NO_PASS                        = -61157;
        public const int PVE_ERR_LEVEL_ID_NOT_MATCH_CLIENT               = -61156;
        public const int PVE_ERR_LEVEL_ID_NOT_MATCH_SVR                  = -61155;
        public const int PVE_ERR_EMPTY_MAINHANDID                        = -61154;
        public const int PVE_ERR_PLAYERLIST                              = -61153;
        public const int PVE_ERR_SKIP_CHLG_DISABLE                       = -61152;
        public const int PVE_ERR_PVE_CLOSE                               = -61151;
        public const int PVE_ERR_ROOM_NOT_EXIST                          = -61150;
        public const int PVE_ERR_SKIP_CHLG_OUT_EXPIREDATE                = -61149;
        public const int PVE_ERR_SKIP_CHLG_LEVEL_ERROR                   = -61148;
        public const int PVE_ERR_SKIP_CHLG_CFGERR                        = -61147;
        public const int PVE_ERR_FESTIVAL_NOT_IN_VALID_TIME              = -61146;
        public const int PVE_ERR_FESTIVAL_DROPITEM_INVALID               = -61145;
        public const int PVE_ERR_FESTIVAL_NOT_CHANCE                     = -61144;
        public const int PVE_ERR_FESTIVAL_CFG_NOT_EXIST                  = -61143;
        public const int PVE_ERR_INVALID_GAME_TIME                       = -61142;
        public const int PVE_ERR_PVE_BANED                               = -61141;
        public const int PVE_ERR_CHLG_BANED                              = -61140;
        public const int PVE_ERR_CHLG_AWARD_CFG_NOTEXIST                 = -61139;
        public const int PVE_ERR_CHLG_LEVEL_CFG_NOTEXIST                 = -61138;
        public const int PVE_ERR_CHLG_SCORE_OVER_LIMIT                   = -61137;
        public const int PVE_ERR_PVE_GUEST_CAN_NOT_START                 = -61136;
        public const int PVE_ERR_CHLG_DROP_GOLD_OVER_LIMIT               = -61135;
        public const int PVE_ERR_CHLG_DROP_ITEM_OVER_LIMIT               = -61134;
        public const int PVE_ERR_RESET_TIMES_NOT_ENOUGH                  = -61133;
        public const int PVE_ERR_RAIDS_VIP_LEVEL_LOWER                   = -61132;
        public const int PVE_ERR_RAIDS_HAVNT_ITEM                        = -61131;
        public const int PVE_ERR_RAIDS_NOT_3STAR_PASS                    = -61130;
        public const int PVE_ERR_RAIDS_CANT_BUY                          = -61129;
        public const int PVE_ERR_RAIDS_HAVE_TIMES                        = -61128;
        public const int PVE_ERR_RAIDS_TIMES_NOT_ENOUGH                  = -61127;
        public const int PVE_ERR_RAIDS_PRICE_NOT_FIND                    = -61126;
        public const int PVE_ERR_RAIDS_PVE_TIMES_NOT_ENOUGH              = -61125;
        public const int PVE_ERR_CHLG_OVERTIME                           = -61124;
        public const int PVE_ERR_CHLG_LANSQUENTNOTFIND                   = -61123;
        public const int PVE_ERR_CHLG_FRIENDNOTFIND                      = -61122;
        public const int PVE_ERR_CHLG_CREATE_PAY_TX                      = -61121;
        public const int PVE_ERR_CHLG_PRICECFGERR                        = -61120;
        public const int PVE_ERR_CHLG_REBORNOVERLIMIT                    = -61119;
        public const int PVE_ERR_CHLG_CFGERR                             = -61118;
        public const int PVE_ERR_CHLG_FRIENDERR                          = -61117;
        public const int PVE_ERR_CHLG_ITEMNUMOVERLIMIT                   = -61116;
        public const int PVE_ERR_CHLG_ITEMNOTFIND                        = -61115;
        public const int PVE_ERR_CHLG_TOOMANYITEM                        = -61114;
        public const int PVE_ERR_CHLG_NOTINCHLG                          = -61113;
        public const int PVE_ERR_CHLG_DEAD                               = -61112;
        public const int PVE_ERR_CHLG_TASK_CFG                           = -61111;
        public const int PVE_ERR_CHLG_GEN_LEVEL                          = -61110;
        public const int PVE_ERR_CHLG_ALREADY_START                      = -61109;
        public const int PVE_ERR_CHLG_INVALID_OP                         = -61108;
        public const int PVE_ERR_NOT_ENOUGH_ITEM                         = -61107;
        public const int PVE_ERR_CONSUME_TOO_MANY                        = -61106;
        public const int PVE_ERR_NOT_START_ITEM                          = -61105;
        public const int PVE_ERR_CHK_BOT_RES_ID                          = -61104;
        public const int PVE_ERR_CHK_INVALID_WEAPON                      = -61103;
        public const int PVE_ERR_CHK_INVALID_TARGET                      = -61102;
        public const int PVE_ERR_CHK_INVALID_ATTACKER                    = -61101;
        /// <summary>
        /// -61013 to -61001 form the lower PvE run; no constant takes -61014 to -61100.
        /// </summary>
        public const int PVE_ERR_ARMER_OUTSYNC                           = -61013;
        public const int PVE_ERR_EXPIRED_ARMER                           = -61012;
        public const int PVE_ERR_EXPIRED_WEAPON                          = -61011;
        public const int PVE_ERR_VIGOR_NO_ENOUGH                         = -61010;
        public const int PVE_ERR_NO_WEAPON                               = -61009;
        public const int PVE_ERR_LEVEL_CFG                               = -61008;
        public const int PVE_ERR_ALREADY_IN_GAME                         = -61007;
        public const int PVE_ERR_END_TIMEOUT                             = -61006;
        public const int PVE_ERR_CHEAT_FOUND                             = -61005;
        public const int PVE_ERR_INEXIST_LANSQUENET                      = -61004;
        public const int PVE_ERR_INEXIST_WEAPON                          = -61003;
        public const int PVE_ERR_NOT_ENOUGH_MONEY                        = -61002;
        public const int PVE_ERR_LEVEL_LOCKED                            = -61001;
        /// <summary>
        /// -61000 is the last of the lower run before -60999.
        /// </summary>
        public const int PVE_ERR_LOCKED_PLAYER_LEVEL                     = -61000;
        /// <summary>
        /// -60999 lies one above -61000 and inside the -60000 thousand that the buy errors use.
        /// </summary>
        public const int PVE_ERR_LOCKED_STAR_CNT                         = -60999;
        /// <summary>
        /// Friend errors run -62001 to -62018.
        /// </summary>
        public const int FRIEND_ERR_BLACK_LIST_ADDNPC                    = -62018;
        public const int FRIEND_ERR_BLACK_LIST_CLOSED                    = -62017;
        public const int FRIEND_ERR_CREATE_TRANS_FAIL                    = -62016;
        public const int FRIEND_ERR_REFRESH_FRI_FAST                     = -62015;
        public const int FRIEND_ERR_NOT_IN_BLAXK                         = -62014;
        public const int FRIEND_ERR_BLACK_FULL                           = -62013;
        public const int FRIEND_ERR_AREADY_BLACK                         = -62012;
        public const int FRIEND_ERR_IN_BLACK_LIST                        = -62011;
        public const int FRIEND_ERR_GET_PLAT_FRIEND_FAILED               = -62010;
        public const int FRIEND_ERR_LOADING                              = -62009;
        public const int FRIEND_ERR_REPEATADD                            = -62008;
        public const int FRIEND_ERR_ADDQUICKLEY                          = -62007;
        public const int FRIEND_ERR_ADDSELF                              = -62006;
        public const int FRIEND_ERR_NOTFRIEND                            = -62005;
        public const int FRIEND_ERR_BUFFERFULL                           = -62004;
        public const int FRIEND_ERR_NOTEXIT                              = -62003;
        public const int FRIEND_ERR_ALREADYFRIEND                        = -62002;
        public const int FRIEND_ERR_FULL                                 = -62001;
        /// <summary>
        /// Offline event errors run -63001 to -63008.
        /// </summary>
        public const int OFLNEVT_ERR_NEXTHANDLE                          = -63008;
        public const int OFLNEVT_ERR_ROLENOTEXIST                        = -63007;
        public const int OFLNEVT_ERR_SYSERR                              = -63006;
        public const int OFLNEVT_ERR_REPEATEVT                           = -63005;
        public const int OFLNEVT_ERR_INVALIDEVTTYPE                      = -63004;
        public const int OFLNEVT_ERR_FULL                                = -63003;
        public const int OFLNEVT_ERR_EVTNOTEXIST                         = -63002;
        public const int OFLNEVT_ERR_DBERR                               = -63001;
        /// <summary>
        /// Employ errors run -64001 to -64009.
        /// </summary>
        public const int EMPLOY_ERR_MAIN_HAND_EXPRID                     = -64009;
        public const int EMPLOY_ERR_NULL_MAIN_HAND                       = -64008;
        public const int EMPLOY_ERR_HAVE_NOT_EMPLOY                      = -64007;
        public const int EMPLOY_ERR_VIPCFGERR                            = -64006;
        public const int EMPLOY_ERR_BASECFGERR                           = -64005;
        public const int EMPLOY_ERR_LIMITCFGERR                          = -64004;
        public const int EMPLOY_ERR_OVERLIMIT                            = -64003;
        public const int EMPLOY_ERR_PRICE                                = -64002;
        public const int EMPLOY_ERR_FULL                                 = -64001;
        /// <summary>
        /// Two relation codes, -65001 and -65051.
        /// </summary>
        public const int RELAT_ERR_TOKEN_EXPIRED                         = -65051;
        public const int RELAT_ERR_RELA_BEGIN                            = -65001;
        /// <summary>
        /// Festival codes -66001 and -66002, then item use -67001 to -67004, lottery -68001 and
        /// -68002.
        /// </summary>
        public const int FESTIVAL_ERR_CHEST_NOT_ENOUGH                   = -66002;
        public const int FESTIVAL_ERR_CHEST_CFG                          = -66001;
        public const int ITEM_USE_ERR_COOLING                            = -67004;
        public const int ITEM_USE_ERR_COUNT                              = -67003;
        public const int ITEM_USE_ERR_RES_ID                             = -67002;
        public const int ITEM_USE_ERR_CFG_NULL                           = -67001;
        public const int LOTTERY_ERR_SVR_DISABLE                         = -68002;
        public const int LOTTERY_ERR_VIP_LEVEL                           = -68001;
        /// <summary>
        /// Chat errors run -69001 to -69020.
        /// </summary>
        public const int CHAT_ERR_IN_OTHER_BLACK_LIST                    = -69020;
        public const int CHAT_ERR_OFFFRI_CD                              = -69019;
        public const int CHAT_ERR_GAG                                    = -69018;
        public const int CHAT_ERR_SYS_CLOSED                             = -69017;
        public const int CHAT_ERR_ZONE_CHAT_ITEM_NUM                     = -69016;
        public const int CHAT_ERR_ZONE_CHAT_ITEM_ID                      = -69015;
        public const int CHAT_ERR_HORN_NO_ENOUGH                         = -69014;
        public const int CHAT_ERR_STRANGE_LIMIT                          = -69013;
        public const int CHAT_ERR_SEND_TO_SELF                           = -69012;
        public const int CHAT_ERR_PVE_LEVEL_NOT_ENOUGH                   = -69011;
        public const int CHAT_ERR_TSS_ERR                                = -69010;
        public const int CHAT_ERR_SYS_ERR_1                              = -69009;
        public const int CHAT_ERR_CHAT_SYS_BUSY                          = -69008;
        public const int CHAT_ERR_TOO_FAST                               = -69007;
        public const int CHAT_ERR_CHAT_TYPE_ERR                          = -69006;
        public const int CHAT_ERR_PAY_TRANS_ERR                          = -69005;
        public const int CHAT_ERR_PRICE_CFG_ERR                          = -69004;
        public const int CHAT_ERR_ZONE_CHAT_MGR_FULL                     = -69003;
        public const int CHAT_ERR_ZONE_CHAT_QUEUE_FULL                   = -69002;
        public const int CHAT_ERR_OBJECT_NOT_ONLINE                      = -69001;
        /// <summary>
        /// Server state errors run -70001 to -70008; no constant takes -70005 or -70006.
        /// </summary>
        public const int SVRSTAT_ERR_FUNC_LOCKED                         = -70008;
        public const int SVRSTAT_ERR_FUNC_DISABLED                       = -70007;
        public const int SVRSTAT_ERR_INVALID_MSG_BODY                    = -70004;
        public const int SVRSTAT_ERR_HAVE_NOT_ALIVE_SVR                  = -70003;
        public const int SVRSTAT_ERR_INVALID_FUNC_ID                     = -70002;
        public const int SVRSTAT_ERR_INVALID_PARAM                       = -70001;
        /// <summary>
        /// IDIP shop configuration codes run -80001 to -80004.
        /// </summary>
        public const int IDIP_SHOP_CFG_ID_NO_FIND                        = -80004;
        public const int IDIP_SHOP_CFG_NO_VERSION_ERROR                  = -80003;
        public const int IDIP_SHOP_CFG_NO_INIT                           = -80002;
        public const int IDIP_SHOP_CFG_NO_CHANGE                         = -80001;
        /// <summary>
        /// -81001 is the mail code. The two receive-vigor codes take -81002 and -81003 in the same
        /// block.
        /// </summary>
        public const int MAIL_ERR_NO_FIND                                = -81001;
        /// <summary>
        /// The send-vigor code is -82001, a block of its own.
        /// </summary>
        public const int SEND_FRIEND_VIGOR_ERR_DAILY_LIMIT               = -82001;
        /// <summary>
        /// -81003 and -81002 share the -81000 block with MAIL_ERR_NO_FIND.
        /// </summary>
        public const int RECEIVE_FRIEND_VIGOR_ERR_REJECTED               = -81003;
        public const int RECEIVE_FRIEND_VIGOR_ERR_DAILY_LIMIT            = -81002;
        /// <summary>
        /// Task errors run -83001 to -83007.
        /// </summary>
        public const int TASK_ZERO_INCOME                                = -83007;
        public const int TASK_GETLIST_REPEAT                             = -83006;
        public const int TASK_CONFIG_ERR                                 = -83005;
        public const int TASK_AWARD_ALREADY_GET                          = -83004;
        public const int TASK_INVALID_TASKID                             = -83003;
        public const int TASK_AWARD_TASK_UNFINISHED                      = -83002;
        public const int TASK_INVALID_TASK_CATEGORY                      = -83001;
        /// <summary>
        /// Seven-day tasks take -84001 to -84003 and returning-player tasks -84101 to -84103, so
        /// the hundreds digit splits the -84000 block in two.
        /// </summary>
        public const int SEVEN_TASK_REWARD_HAVE_GET                      = -84003;
        public const int SEVEN_TASK_OP_TIMEOUT                           = -84002;
        public const int SEVEN_TASK_OP_ERROR                             = -84001;
        public const int OLDER_TASK_REWARD_HAVE_GET                      = -84103;
        public const int OLDER_TASK_OP_OPEN                              = -84102;
        public const int OLDER_TASK_OP_ERROR                             = -84101;
        /// <summary>
        /// Skin errors run -85001 to -85005 and achievement errors -86001 to -86004.
        /// </summary>
        public const int SKIN_OP_NO_BUY                                  = -85005;
        public const int SKIN_OP_HAVE_REPLACE                            = -85004;
        public const int SKIN_OP_HAVE_BUY                                = -85003;
        public const int SKIN_OP_CFG_BUY                                 = -85002;
        public const int SKIN_OP_ERROR                                   = -85001;
        /// <summary>
        /// -86001 to -86004 for achievements.
        /// </summary>
        public const int ACHIEVEMENT_REWARD_NOT                          = -86004;
        public const int ACHIEVEMENT_REWARD_HAVE_GET                     = -86003;
        public const int ACHIEVEMENT_CFG_ERROR                           = -86002;
        public const int ACHIEVEMENT_OP_ERROR                            = -86001;
        /// <summary>
        /// Match invite results run -87000 to -87023. The range includes -87000 for agree, so a
        /// value in it is not necessarily a failure.
        /// </summary>
        public const int MATCH_INVITE_RESULT_EXPIRED_ARMER               = -87023;
        public const int MATCH_INVITE_RESULT_EXPIRED_WEAPON              = -87022;
        public const int MATCH_INVITE_RESULT_CANNOT_BEINVITE             = -87021;
        public const int MATCH_ROOM_MODE_LOCKED_SELF                     = -87020;
        public const int MATCH_ROOM_MODE_LOCKED                          = -87019;
        public const int MATCH_INVITE_IN_NEGATIVE_BATTLE_PUNISH          = -87018;
        public const int MATCH_INVITE_IN_OTHER_BLACK_LIST                = -87017;
        public const int MATCH_INVITE_IN_SELF_BLACK_LIST                 = -87016;
        public const int MATCH_INVITE_RESULT_PKMODE_LOCKED               = -87015;
        public const int MATCH_INVITE_RESULT_TEAMPVE_BANED               = -87014;
        public const int MATCH_INVITE_RESULT_YOUR_VER_LOW                = -87013;
        public const int MATCH_INVITE_RESULT_FRIEND_VER_LOW              = -87012;
        public const int MATCH_INVITE_RESULT_FRIEND_OFFLINE              = -87011;
        public const int MATCH_INVITE_RESULT_FRIEND_ERROR                = -87010;
        public const int MATCH_INVITE_RESULT_TEAM_FULL                   = -87009;
        public const int MATCH_INVITE_RESULT_SUBLEVEL_LOCKED             = -87008;
        public const int MATCH_INVITE_RESULT_SERVER_ERROR                = -87007;
        public const int MATCH_INVITE_RESULT_TIMES_NO_ENOUGH             = -87006;
        public const int MATCH_INVITE_RESULT_VIGOR_NO_ENOUGH             = -87005;
        public const int MATCH_INVITE_RESULT_LEVEL_NO_ENOUGH             = -87004;
        public const int MATCH_INVITE_RESULT_ERR_RELATIONSHIP            = -87003;
        public const int MATCH_INVITE_RESULT_BUSY                        = -87002;
        public const int MATCH_INVITE_RESULT_DISAGREE                    = -87001;
        /// <summary>
        /// -87000 means the invite was agreed.
        /// </summary>
        public const int MATCH_INVITE_RESULT_AGREE                       = -87000;
        /// <summary>
        /// Guild errors run -88010 to -88085 with gaps.
        /// </summary>
        public const int GUILD_ERR_UPDATE_TITLE_NO_MEMBER                = -88085;
        public const int GUILD_ERR_UPDATE_TITLE_INTERNAL_ERROR           = -88084;
        public const int GUILD_ERR_UPDATE_TITLE_NO_GUILD                 = -88083;
        public const int GUILD_ERR_DILATATION_INVALID_ARGUMENT           = -88082;
        public const int GUILD_ERR_DILATATION_FUNC_CLOSE                 = -88081;
        public const int GUILD_ERR_UPDATE_PVP_SCORE_INVALID_TYPE         = -88080;
        public const int GUILD_ERR_UPDATE_PVP_SCORE_NO_MEMBER            = -88079;
        public const int GUILD_ERR_UPDATE_PVP_SCORE_INTERNAL_ERROR       = -88078;
        public const int GUILD_ERR_UPDATE_PVP_SCORE_NO_GUILD             = -88077;
        public const int GUILD_ERR_QUERY_RANK_DETAIL_MEMBER_NOT_FOUND    = -88076;
        public const int GUILD_ERR_QUERY_RANK_DETAIL_INTERNAL_ERROR      = -88075;
        public const int GUILD_ERR_QUERY_RANK_DETAIL_NO_GUILD            = -88074;
        public const int GUILD_ERR_DILATATION_CONSUM_FAIL                = -88073;
        public const int GUILD_ERR_DILATATION_NUM_LIMIT                  = -88072;
        public const int GUILD_ERR_DILATATION_NO_GUILD                   = -88071;
        public const int GUILD_ERR_MemberDAILYLIVENESS_FULL              = -88068;
        public const int GUILD_ERR_GUILDDAILYLIVENESS_FULL               = -88067;
        public const int GUILD_ERR_GUILDLIVENESS_SYSTEMERROR             = -88066;
        public const int GUILD_ERR_LIVENESS_LOCK                         = -88065;
        public const int GUILD_ERR_JOIN_IS_MEMBER                        = -88064;
        public const int GUILD_ERR_JOIN_IS_APPLY_MEMBER                  = -88063;
        public const int GUILD_ERR_SLOGAN_INFO_IS_DIRTY                  = -88062;
        public const int GUILD_ERR_ANNOUNCEMENT_INFO_IS_DIRTY            = -88061;
        public const int GUILD_ERR_MANAGEMENT_PERMISSION_DENIED          = -88053;
        public const int GUILD_ERR_FIRED_PERMISSION_DENIED               = -88052;
        public const int GUILD_ERR_APPOINTMENT_NUM_LIMIT                 = -88051;
        public const int GUILD_ERR_GROWTH_SIGNED                         = -88042;
        public const int GUILD_ERR_GROWTH_NOTINGUILD                     = -88041;
        public const int GUILD_ERR_LEAVE_GUILD_TIME_LIMIT                = -88032;
        public const int GUILD_ERR_LEAVE_GUILD_CAPTAION_LIMIT            = -88031;
        public const int GUILD_ERR_JOIN_GUILD_PERMISSION_DENIED          = -88029;
        public const int GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT         = -88028;
        public const int GUILD_ERR_JOIN_GUILD_APPLY_NO_EXIST             = -88027;
        public const int GUILD_ERR_JOIN_GUILD_APPLY_MAX_LIMIT            = -88026;
        public const int GUILD_ERR_JOIN_GUILD_LEVEL_LIMIT                = -88025;
        public const int GUILD_ERR_JOIN_GUILD_MAX_LIMIT                  = -88024;
        public const int GUILD_ERR_JOIN_GUILD_PRIVATE                    = -88023;
        public const int GUILD_ERR_JOIN_ALREADY_BEEN_JOIN                = -88022;
        public const int GUILD_ERR_JOIN_GUILD_NO_EXIST                   = -88021;
        public const int GUILD_ERR_CREATE_ALREADY_BEEN_JOIN              = -88019;
        public const int GUILD_ERR_CREATE_SPAWN_GUILDID_FAIL             = -88018;
        public const int GUILD_ERR_CREATE_CONSUM_FAIL                    = -88017;
        public const int GUILD_ERR_CREATE_GUILD_LEVEL                    = -88016;
        public const int GUILD_ERR_CREATE_GUILD_NAME_TOO_LONG            = -88015;
        public const int GUILD_ERR_CREATE_GUILD_NAME_EXIST               = -88014;
        public const int GUILD_ERR_CREATE_GUILD_IS_DIRTY                 = -88013;
        public const int GUILD_ERR_CREATE_GUILD_INVALID_PARAM            = -88012;
        public const int GUILD_ERR_CREATE_GUILD_NO_MONEY                 = -88011;
        public const int GUILD_ERR_CREATE_GUILD_NUM_LIMIT                = -88010;
        /// <summary>
        /// MTT codes run -89000 to -89009.
        /// </summary>
        public const int MTTGAME_MTTROUND_RESTART                        = -89009;
        public const int MTTGAME_MTTROUND_ALREADYEND                     = -89008;
        public const int MTTGAME_MTTROUND_NOSTART                        = -89007;
        public const int MTTGAME_MTTROUND_SIGNFULL                       = -89006;
        public const int MTTGAME_MTTROUND_RESIGNOUT                      = -89005;
        public const int MTTGAME_MTTROUND_NOSIGNUP                       = -89004;
        public const int MTTGAME_MTTROUND_RESIGNUP                       = -89003;
        public const int MTTGAME_MTTROUND_ENDSIGNUP                      = -89002;
        public const int MTTGAME_MTTROUND_NOOPEND                        = -89001;
        public const int MTTGAME_MTTROUND_NOEXIST                        = -89000;
        /// <summary>
        /// Swift codes run -91000 to -91002.
        /// </summary>
        public const int WXSWIFT_INVALID_PARAMETERS                      = -91002;
        public const int WXSWIFT_REQ_FAILED                              = -91001;
        public const int WXSWIFT_WX_SERVER_DOWN                          = -91000;
        /// <summary>
        /// Equip scheme errors run -92000 to -92005.
        /// </summary>
        public const int EQUIPSCHEME_PAY_FAILED                          = -92005;
        public const int EQUIPSCHEME_NOT_ENOUGH_DIAMOND                  = -92004;
        public const int EQUIPSCHEME_INTERNAL_ERROR                      = -92003;
        public const int EQUIPSCHEME_CANNOT_UNLOCK                       = -92002;
        public const int EQUIPSCHEME_HAS_UNLOCKED                        = -92001;
        public const int EQUIPSCHEME_INVALID_PARAMETERS                  = -92000;
        /// <summary>
        /// LM errors run -95000 to -95043 with gaps; no constant takes -95008 to -95019 or -95034.
        /// </summary>
        public const int LM_ERROR_BATTLEID_NOT_MATCH                     = -95043;
        public const int LM_ERROR_MATCH_OLD_VERSION                      = -95042;
        public const int LM_ERROR_MATCH_NOT_OPEN                         = -95041;
        public const int LM_ERROR_GUEST                                  = -95040;
        public const int LM_ERROR_CHEAT                                  = -95039;
        public const int LM_ERROR_DISTRICT_LOADING                       = -95038;
        public const int LM_ERROR_DINGJISAI                              = -95037;
        public const int LM_ERROR_INSERT_DISTRICT_FAILED                 = -95036;
        public const int LM_ERROR_DISTRICT_FULL                          = -95035;
        public const int LM_ERROR_NOT_IN_MATCH_TIME                      = -95033;
        public const int LM_ERROR_MATCH_BUSY                             = -95032;
        public const int LM_ERROR_CREATE_START_MATCH_TRANS               = -95031;
        public const int LM_ERROR_SAVE_ROLE_FAILED                       = -95030;
        public const int LM_ERROR_GET_MATCH_POOL_FAIL                    = -95029;
        public const int LM_ERROR_NOT_IN_MEMORY                          = -95028;
        public const int LM_ERROR_INVALID_LM_RANKID                      = -95027;
        public const int LM_ERROR_HAVE_NOT_LM_INFO                       = -95026;
        public const int LM_ERROR_ALLOC_PVPSVR_FAILED                    = -95025;
        public const int LM_ERROR_OPPONENT_OFFLINE                       = -95024;
        public const int LM_ERROR_INVALID_ROOM_TYPE                      = -95023;
        public const int LM_ERROR_MATCHING                               = -95022;
        public const int LM_ERROR_MATCH_OVER_TIME                        = -95021;
        public const int LM_ERROR_MATCH_SELF                             = -95020;
        public const int LM_ERROR_MILITARYRANK_LOW                       = -95007;
        public const int LM_ERROR_NO_OPEN                                = -95006;
        public const int LM_ERROR_NO_APPLY_TIME                          = -95005;
        public const int LM_ERROR_TRY_AGAIN                              = -95004;
        public const int LM_ERROR_GET_CFG                                = -95003;
        public const int LM_ERROR_OP_COMM                                = -95002;
        public const int LM_ERROR_HAVE_APPAY                             = -95001;
        public const int LM_ERROR_NO_APPAY                               = -95000;
        /// <summary>
        /// The -93000 block is split by hundreds: gift invitation -93000 to -93012, role create
        /// time -93100 to -93103, total login days -93200 to -93203, global configuration -93300
        /// and -93301, rename -93400 to -93407.
        /// </summary>
        public const int GIFTINVITATION_SERVER_BUSY                      = -93012;
        public const int GIFTINVITATION_NOT_ACTIVE                       = -93011;
        public const int GIFTINVITATION_PARTITION_ID_WRONG               = -93010;
        public const int GIFTINVITATION_IS_RECEIVED                      = -93009;
        public const int GIFTINVITATION_HIGH_LEVEL                       = -93008;
        public const int GIFTINVITATION_LOW_LEVEL                        = -93007;
        public const int GIFTINVITATION_INTERNAL_ERROR                   = -93006;
        public const int GIFTINVITATION_INVITED                          = -93005;
        public const int GIFTINVITATION_CODE_NOT_EXISTS                  = -93004;
        public const int GIFTINVITATION_DB_ERROR                         = -93003;
        public const int GIFTINVITATION_RETRY                            = -93002;
        public const int GIFTINVITATION_INVALID_PARAMETER                = -93001;
        public const int GIFTINVITATION_INVITATION_EXCEED                = -93000;
        /// <summary>
        /// The -93100 sub-block.
        /// </summary>
        public const int QUERYROLECREATETIME_INTERNAL_ERROR              = -93103;
        public const int QUERYROLECREATETIME_SERVER_BUSY                 = -93102;
        public const int QUERYROLECREATETIME_ROLE_NOT_EXISTS             = -93101;
        public const int QUERYROLECREATETIME_DB_ERROR                    = -93100;
        public const int QUERYTOTALLOGINDAYS_INTERNAL_ERROR              = -93203;
        public const int QUERYTOTALLOGINDAYS_SERVER_BUSY                 = -93202;
        public const int QUERYTOTALLOGINDAYS_ROLE_NOT_EXISTS             = -93201;
        public const int QUERYTOTALLOGINDAYS_DB_ERROR                    = -93200;
        /// <summary>
        /// The -93300 sub-block.
        /// </summary>
        public const int GLOBAL_CFG_INTERNAL_ERROR                       = -93301;
        public const int GLOBAL_CFG_INVALID_PARAMETER                    = -93300;
        /// <summary>
        /// The -93400 sub-block.
        /// </summary>
        public const int RENAME_ERR_FUNC_CLOSED                          = -93407;
        public const int RENAME_ERR_GUILD_CAPTAION                       = -93406;
        public const int RENAME_ERR_WITHOUT_GUILD                        = -93405;
        public const int RENAME_ERR_ALREADY_EXIST                        = -93404;
        public const int RENAME_ERR_NAME_TOO_LENGHT                      = -93403;
        public const int RENAME_ERR_NAME_IS_DIRTY                        = -93402;
        public const int RENAME_ERR_NOT_ENOUGH_ITEM                      = -93401;
        public const int RENAME_ERR_SERVER_ERROR                         = -93400;
        /// <summary>
        /// Armer errors run -94001 to -94009.
        /// </summary>
        public const int ARMER_ERR_INTERNAL_ERROR                        = -94009;
        public const int ARMER_ERR_ALREADY_HAVE                          = -94008;
        public const int ARMER_ERR_NOT_FOUND                             = -94007;
        public const int ARMER_ERR_ALREADY_EXPIRED                       = -94006;
        public const int ARMER_ERR_REQ_PARAMETER                         = -94005;
        public const int ARMER_ERR_INVALID_CONFIG                        = -94004;
        public const int ARMER_ERR_EXCEED_MAXCOUNT                       = -94003;
        public const int ARMER_ERR_RENEW_OVERLIMIT                       = -94002;
        public const int ARMER_ERR_RENEW_PERMANENT                       = -94001;
        /// <summary>
        /// LBS errors take -120014 to -120016 and shake errors -120001 to -120004.
        /// </summary>
        public const int LBS_PLAYER_FRIENDEXT_ERROR                      = -120016;
        public const int LBS_LOOT_SVC_ERROR                              = -120015;
        public const int LBS_SEARCH_TRANS_ERROR                          = -120014;
        public const int PLAYER_SHAKE_MISMATCH                           = -120004;
        public const int PLAYER_SHAKE_DAILY_TASKS_LESS                   = -120003;
        public const int PLAYER_SHAKE_GAMELEVEL_JUNIOR                   = -120002;
        public const int PLAYER_SHAKE_DAILY_TIMES_EXCEED                 = -120001;
        /// <summary>
        /// Report errors run -121001 to -121005.
        /// </summary>
        public const int REPORT_ERR_REPORT_SELF                          = -121005;
        public const int REPORT_ERR_TIMES_DEPLETE                        = -121004;
        public const int REPORT_ERR_SYS_BUSY                             = -121003;
        public const int REPORT_ERR_REPEAT                               = -121002;
        public const int REPORT_ERR_FASTER                               = -121001;
        /// <summary>
        /// Weapon skin errors run -122001 to -122010.
        /// </summary>
        public const int WEAPON_SKIN_NO_WEAPON                           = -122010;
        public const int WEAPON_SKIN_WEAPON_NOT_MATCH                    = -122009;
        public const int WEAPON_SKIN_NUM_OVERFLOW                        = -122008;
        public const int WEAPON_SKIN_NO_SUCH_SKIN                        = -122007;
        public const int WEAPON_SKIN_SKIN_ID_NOT_MATCH                   = -122006;
        public const int WEAPON_SKIN_NOT_FOUND                           = -122005;
        public const int WEAPON_SKIN_WEAPON_HAS_SKIN                     = -122004;
        public const int WEAPON_SKIN_HAS_BOND                            = -122003;
        public const int WEAPON_SKIN_INTERNAL_ERROR                      = -122002;
        public const int WEAPON_SKIN_WEAPON_NOT_FOUND                    = -122001;
        /// <summary>
        /// Guild liveness gift codes run -124001 to -124004.
        /// </summary>
        public const int GUILD_LIVENESS_GIFT_CLOSE                       = -124004;
        public const int GUILD_LIVENESS_GIFT_CFG_UNINITIALIZED           = -124003;
        public const int GUILD_LIVENESS_GIFT_LIVENESS_NO_ENOUGH          = -124002;
        public const int GUILD_LIVENESS_GIFT_ALREADY_GOT                 = -124001;
        /// <summary>
        /// Crusade errors run -125001 to -125014.
        /// </summary>
        public const int CRUSADE_PLAYER_BANNED                           = -125014;
        public const int CRUSADE_UNIT_HP_CHECKFAIL                       = -125013;
        public const int CRUSADE_DUP_EMPLOY_FRIEND                       = -125012;
        public const int CRUSADE_ALREADY_AWARD                           = -125011;
        public const int CRUSADE_LEVEL_UNCOMPLETED                       = -125010;
        public const int CRUSADE_UNIT_NOTMATCH                           = -125009;
        public const int CRUSADE_ITEMCNT_NOTMATCH                        = -125008;
        public const int CRUSADE_NOTSTART                                = -125007;
        public const int CRUSADE_ITEM_EXCEED_LIMIT                       = -125006;
        public const int CRUSADE_FRIEND_CHANGE_FORBIDDEN                 = -125005;
        public const int CRUSADE_ITEM_NOTENOUGH                          = -125004;
        public const int CRUSADE_NOTFRIEND                               = -125003;
        public const int CRUSADE_CONFIG_ERR                              = -125002;
        public const int CRUSADE_DAILY_RESET_EXCEED                      = -125001;
        /// <summary>
        /// Wish errors run -126001 to -126004.
        /// </summary>
        public const int ANNIVERSARY_WISH_ONCE_A_DAY                     = -126004;
        public const int ANNIVERSARY_WISH_UNSERVICE                      = -126003;
        public const int ANNIVERSARY_WISH_CONFIG_ERROR                   = -126002;
        public const int ANNIVERSARY_WISH_LOGIC_ERROR                    = -126001;
        /// <summary>
        /// Save-player errors run -127001 to -127008.
        /// </summary>
        public const int SAVE_PLAYER_HAVE_BACKED                         = -127008;
        public const int SAVE_PLAYER_INVALID_PARAMETER                   = -127007;
        public const int SAVE_PLAYER_MAX_INVITE_ONE_DAY                  = -127006;
        public const int SAVE_PLAYER_MAX_INVITERS                        = -127005;
        public const int SAVE_PLAYER_DB_ERROR                            = -127004;
        public const int SAVE_PLAYER_HAVE_RECEIVED                       = -127003;
        public const int SAVE_PLAYER_ACTIVITY_NOT_ACTIVE                 = -127002;
        public const int SAVE_PLAYER_INTERNAL_ERROR                      = -127001;
        /// <summary>
        /// Title errors run -128001 to -128004.
        /// </summary>
        public const int TITLE_NOT_FOUND                                 = -128004;
        public const int TITLE_ROLE_NOT_FOUND                            = -128003;
        public const int TITLE_INVALID_PARAMETER                         = -128002;
        public const int TITLE_INTERNAL_ERROR                            = -128001;
        /// <summary>
        /// Random task errors run -129001 to -129006.
        /// </summary>
        public const int RANDTASK_ZERO_INCOME                            = -129006;
        public const int RANDTASK_CONFIG_ERR                             = -129005;
        public const int RANDTASK_AWARD_ALREADY_GET                      = -129004;
        public const int RANDTASK_INVALID_TASKID                         = -129003;
        public const int RANDTASK_AWARD_TASK_UNFINISHED                  = -129002;
        public const int RANDTASK_INVALID_TASKSET_TYPE                   = -129001;
        /// <summary>
        /// Alarm errors run -130001 to -130005.
        /// </summary>
        public const int ALARM_HAVE_ACCEPTED                             = -130005;
        public const int ALARM_NOT_EXISTS                                = -130004;
        public const int ALARM_INVALID_PARAMETER                         = -130003;
        public const int ALARM_INTERNAL_ERROR                            = -130002;
        public const int ALARM_CONFIG_ERR                                = -130001;
        /// <summary>
        /// Password errors run -131001 to -131008.
        /// </summary>
        public const int PASSWD_MAX_WRONG_TIMES                          = -131008;
        public const int PASSWD_IS_NOT_CANCELING                         = -131007;
        public const int PASSWD_IS_CANCELING                             = -131006;
        public const int PASSWD_WRONG_PASSWD                             = -131005;
        public const int PASSWD_HAVE_NO_PASSWD                           = -131004;
        public const int PASSWD_ALREADY_HAVE_PASSWD                      = -131003;
        public const int PASSWD_IS_EMPTY                                 = -131002;
        public const int PASSWD_INTERNAL_ERROR                           = -131001;
        /// <summary>
        /// New year activity errors run -132001 to -132008.
        /// </summary>
        public const int NEWYEARACTIVITY_MAX_GIFTS                       = -132008;
        public const int NEWYEARACTIVITY_OUTOFACTIVITY                   = -132007;
        public const int NEWYEARACTIVITY_OPR_ERROR                       = -132006;
        public const int NEWYEARACTIVITY_GIFT_NOENOUGH                   = -132005;
        public const int NEWYEARACTIVITY_GIFTPACK_IS_AWARDED             = -132004;
        public const int NEWYEARACTIVITY_GIFT_IS_AWARDED                 = -132003;
        public const int NEWYEARACTIVITY_CONFIG_ERROR                    = -132002;
        public const int NEWYEARACTIVITY_INTERNAL_ERROR                  = -132001;
        /// <summary>
        /// Bet solo errors run -133001 to -133011.
        /// </summary>
        public const int BETSOLO_ERROR_NOT_INNER_SVR                     = -133011;
        public const int BETSOLO_ERROR_LOCK                              = -133010;
        public const int BETSOLO_ERROR_MATCH_TIMES_LIMIT                 = -133009;
        public const int BETSOLO_ERROR_MONEY_NO_ENOUGH                   = -133008;
        public const int BETSOLO_ERROR_NOT_IN_MATCH_TIME                 = -133007;
        public const int BETSOLO_ERROR_CLOSE                             = -133006;
        public const int BETSOLO_ERROR_HAVE_BIN                          = -133005;
        public const int BETSOLO_ERROR_HAVE_NOT_SETTL_INFO               = -133004;
        public const int BETSOLO_ERROR_CREATE_MATCH_FAIL                 = -133003;
        public const int BETSOLO_ERROR_PAY_FAIL                          = -133002;
        public const int BETSOLO_ERROR_NO_CFG                            = -133001;

        ///////////////////////////////////////////////////////////////
        /// 操作类型
        public const int PKActType_Any                                   = 0;
        /// <summary>
        /// PK activity types 0–7, with 0 as any type.
        /// </summary>
        public const int PKActType_1V1                                   = 1;
        public const int PKActType_2V2                                   = 2;
        public const int PKActType_FreeMove                              = 3;
        public const int PKActType_4V4                                   = 4;
        public const int PKActType_FreeMove5V5                           = 5;
        public const int PKActType_LansKOF                               = 6;
        public const int PKActType_HeadMode                              = 7;
        /// <summary>
        /// Login results 0–2: 0 success, 1 error, 2 reconnected.
        /// </summary>
        public const int CS_LOGIN_SUCCESS                                = 0;
        public const int CS_LOGIN_ERROR                                  = 1;
        public const int CS_LOGIN_RECONN_OK                              = 2;
        /// <summary>
        /// QQ VIP flags 0–2, ordered from none to super.
        /// </summary>
        public const int CSQQVipFlg_NotVip                               = 0;
        public const int CSQQVipFlg_Vip                                  = 1;
        public const int CSQQVipFlg_SuperVip                             = 2;
        /// <summary>
        /// 0 and 1 name GM and game updates. The RoleUpdataReason_* values continue the same
        /// numbering from 2 to 8, with GiftInvitation_Accept taking 4.
        /// </summary>
        public const int UPDATE_ROLE_GM                                  = 0;
        public const int UPDATE_ROLE_GAME                                = 1;
        public const int RoleUpdataReason_Chlg                           = 2;
        public const int RoleUpdataReason_Raids                          = 3;
        public const int GiftInvitation_Accept                           = 4;
        public const int RoleUpdataReason_ChlgSpecDrop                   = 5;
        public const int RoleUpdataReason_MultPveSpecDrop                = 6;
        public const int RoleUpdataReason_Crusade                        = 7;
        public const int RoleUpdataReason_MultPve                        = 8;
        /// <summary>
        /// Game modes 0–5, with 0 as invalid.
        /// </summary>
        public const int CS_GAME_MODE_INVALID                            = 0;
        public const int CS_GAME_MODE_PASS                               = 1;
        public const int CS_GAME_MODE_CHLG                               = 2;
        public const int CS_GAME_MODE_FIX_PVP                            = 3;
        public const int CS_GAME_MODE_FREE_MOVE_PVP                      = 4;
        public const int CS_GAME_MODE_TEAM_PVE                           = 5;
        /// <summary>
        /// System refresh 0, user refresh 1.
        /// </summary>
        public const int REFRESH_SYS                                     = 0;
        public const int REFRESH_USR                                     = 1;
        /// <summary>
        /// FRIEND_INNER is 0 and FRIEND_PLAT 1, the reverse of PlatFriend (0) and InnerFriend (1)
        /// earlier.
        /// </summary>
        public const int FRIEND_INNER                                    = 0;
        public const int FRIEND_PLAT                                     = 1;
        /// <summary>
        /// Friend operations run 3–22; no constant takes 0–2 or 6.
        /// </summary>
        public const int FriendOpType_GiveFriendVigor                    = 3;
        public const int FriendOpType_SetRefuseVigorStatus               = 4;
        public const int FriendOpType_Share                              = 5;
        public const int FriendOpType_FriendDetail                       = 7;
        public const int FriendOpType_Add                                = 8;
        public const int FriendOpType_Del                                = 9;
        public const int FriendOpType_GetInfo                            = 10;
        public const int FriendOpType_Notify                             = 11;
        public const int FriendOpType_Recommend                          = 12;
        public const int FriendOpType_ChlgTopAward                       = 13;
        public const int FriendOpType_IdListNotify                       = 14;
        public const int FriendOpType_GetInfoById                        = 15;
        public const int FriendOpType_MultPveTopAward                    = 16;
        public const int FriendOpType_OffFriReport                       = 17;
        public const int FriendOpType_AddBlackList                       = 18;
        public const int FriendOpType_RemoveBlackList                    = 19;
        public const int FriendOpType_UpdateBlackList                    = 20;
        public const int FriendOpType_RefreshList                        = 21;
        public const int FriendOpType_BatchGiveFriendVigor               = 22;
        /// <summary>
        /// 500 between friend requests.
        /// </summary>
        public const int FRIEND_REQ_TIME_INTERVAL                        = 500;
        /// <summary>
        /// Buy types 1–15 match SHOP_TYPE_* one for one.
        /// </summary>
        public const int BUY_TYPE_GEM                                    = 1;
        public const int BUY_TYPE_GOLD                                   = 2;
        public const int BUY_TYPE_VIGOR                                  = 3;
        public const int BUY_TYPE_ATTRPOINT                              = 4;
        public const int BUY_TYPE_WEAPON                                 = 5;
        public const int BUY_TYPE_LANSQUENET                             = 6;
        public const int BUY_TYPE_CONSUM                                 = 7;
        public const int BUY_TYPE_WAR_BLESSING                           = 8;
        public const int BUY_TYPE_GIFT_PACKAGE                           = 9;
        public const int BUY_TYPE_FRAGMENT                               = 10;
        public const int BUY_TYPE_MATERIAL                               = 11;
        public const int BUY_TYPE_SKIN                                   = 12;
        public const int BUY_TYPE_SKIP_CHLG                              = 13;
        public const int BUY_TYPE_ARMER                                  = 14;
        public const int BUY_TYPE_WEAPON_SKIN                            = 15;
        /// <summary>
        /// Daily PvP buy 1 and weekly 2.
        /// </summary>
        public const int BUY_DAILY_PVP_ITEM                              = 1;
        public const int BUY_WEEKLY_PVP_ITEM                             = 2;
        /// <summary>
        /// Sell types 3–6 start at 3.
        /// </summary>
        public const int SELLOPTYPE_PROP                                 = 3;
        public const int SELLOPTYPE_WEAPON                               = 4;
        public const int SELLOPTYPE_LANSQUENET                           = 5;
        public const int SELLOPTYPE_WEAPON_SKIN                          = 6;
        /// <summary>
        /// Destroy types 1, 2 and 4 are single bits; 3 is skipped, so 1 | 2 = 3 can stand for
        /// weapon and hero together.
        /// </summary>
        public const int DESTROY_TYPE_WEAPON                             = 1;
        public const int DESTROY_TYPE_LANSQUENET                         = 2;
        public const int DESTROY_TYPE_ARMER                              = 4;
        /// <summary>
        /// Transfer errors are negative, -1 to -7.
        /// </summary>
        public const int TRANSFER_ROLE_DATA_ERR_OTHER                    = -7;
        public const int TRANSFER_ROLE_DATA_ERR_HAS_TRANFERED            = -6;
        public const int TRANSFER_ROLE_DATA_ERR_NO_ROLE_DATA             = -5;
        public const int TRANSFER_ROLE_DATA_ERR_GET_ROLE_DATA            = -4;
        public const int TRANSFER_ROLE_DATA_ERR_INVALID_GUEST_ID         = -3;
        public const int TRANSFER_ROLE_DATA_ERR_GET_ROLE_ID              = -2;
        public const int TRANSFER_ROLE_DATA_ERR_NO_CONDITION             = -1;
        /// <summary>
        /// Achievement operations 1–3: all info, update one, get award.
        /// </summary>
        public const int ACHIEVE_OP_ALL_INFO                             = 1;
        public const int ACHIEVE_OP_UPDATE_ONE                           = 2;
        public const int ACHIEVE_OP_GETAWARD                             = 3;
        /// <summary>
        /// Task operations 1–4.
        /// </summary>
        public const int TASKOPTYPE_GETLIST                              = 1;
        public const int TASKOPTYPE_UPDATETASK                           = 2;
        public const int TASKOPTYPE_GETAWARD                             = 3;
        public const int TASKOPTYPE_OPENWIN                              = 4;
        /// <summary>
        /// Window types 1–6.
        /// </summary>
        public const int WINTYPE_SUPERWEAPON                             = 1;
        public const int WINTYPE_TECH                                    = 2;
        public const int WINTYPE_FightPower                              = 3;
        public const int WINTYPE_RANK                                    = 4;
        public const int WINTYPE_GOLD                                    = 5;
        public const int WINTYPE_OIL                                     = 6;
        /// <summary>
        /// Seven-day tasks, returning-player tasks and skins share the 1–3 pattern: all, update,
        /// get award or replace.
        /// </summary>
        public const int SEVENTASK_ALL                                   = 1;
        public const int SEVENTASK_UP                                    = 2;
        public const int SEVENTASK_GETAWARD                              = 3;
        public const int OLDERTASK_ALL                                   = 1;
        public const int OLDERTASK_UP                                    = 2;
        public const int OLDERTASK_GETAWARD                              = 3;
        public const int SKIN_ALL                                        = 1;
        public const int SKIN_UP                                         = 2;
        public const int SKIN_REPLACE                                    = 3;
        /// <summary>
        /// Mail operations 1–9. The batch forms take 6 and 7, and read-by-type is 9.
        /// </summary>
        public const int MAILOPTYPE_GETATTACH                            = 1;
        public const int MAILOPTYPE_LISTNOTIFY                           = 2;
        public const int MAILOPTYPE_DELETE                               = 3;
        public const int MAILOPTYPE_READMAIL                             = 4;
        public const int MAILOPTYPE_LISTALL                              = 5;
        public const int MAILOPTYPE_BATCH_GETATTACH                      = 6;
        public const int MAILOPTYPE_BATCH_DELETE                         = 7;
        public const int MAILOPTYPE_MARK_READ                            = 8;
        public const int MAILOPTYPE_READMAIL_BYTYPE                      = 9;
        public const int CS_GUIDE_OP_EXIT_GUIDE                          = 1;
        public const int CS_GUIDE_OP_GO_ON_GUIDE                         = 2;
        /// <summary>
        /// Pay-related types 1–8.
        /// </summary>
        public const int PAY_RELATED_TYPE_EXCHG_RES                      = 1;
        public const int PAY_RELATED_TYPE_PRESENT                        = 2;
        public const int PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE              = 3;
        public const int PAY_RELATED_TYPE_NOTIFY_PAYTOKEN                = 4;
        public const int PAY_RELATED_TYPE_NOTIFY_ACCESSTOKEN             = 5;
        public const int PAY_RELATED_TYPE_NOTIFY_PF                      = 6;
        public const int PAY_RELATED_TYPE_CHARGE_INFO                    = 7;
        public const int PAY_RELATED_TYPE_QUERY_QUALITY                  = 8;
        public const int PAY_PRESENT_TYPE_VIP_DAILY                      = 0;
        /// <summary>
        /// Hand changes 1–5, where 5 covers main and off hand together.
        /// </summary>
        public const int MAIN_HAND                                       = 1;
        public const int OFF_HAND                                        = 2;
        public const int ROLE_CHANGE                                     = 3;
        public const int LANSQUENET_CHANGE                               = 4;
        public const int MAIN_AND_OFF_HAND                               = 5;
        /// <summary>
        /// Attribute ids 1–5.
        /// </summary>
        public const int CRITICALLEVEL                                   = 1;
        public const int AGILITY                                         = 2;
        public const int WEAPONKNOWLEDGE                                 = 3;
        public const int TACTICSKNOWLEDGE                                = 4;
        public const int SKILLPOWER                                      = 5;
        /// <summary>
        /// Armor slots 1–5.
        /// </summary>
        public const int HELMET                                          = 1;
        public const int JACKET                                          = 2;
        public const int TROUSERS                                        = 3;
        public const int SHOES                                           = 4;
        public const int GLOVES                                          = 5;
        /// <summary>
        /// Equipment stat ids 1–12.
        /// </summary>
        public const int BULLET_PROOF                                    = 1;
        public const int ARMOUR_STRENG                                   = 2;
        public const int MACHINE_DAMAGE                                  = 3;
        public const int MACHINE_FIRE                                    = 4;
        public const int MACHINE_CAPACITY                                = 5;
        public const int RELOAD_SPEED                                    = 6;
        public const int MACHINE_CRIT_RATE                               = 7;
        public const int MACHINE_ACCURACY                                = 8;
        public const int ROCKE_DAMAGE                                    = 9;
        public const int ROCKE_RANGE                                     = 10;
        public const int RUNING_FIRE                                     = 11;
        public const int OVER_HEATTIME                                   = 12;
        /// <summary>
        /// Pay transaction types 0–28 with PAY_TRANS_TYPE_MAX (29) one past the last.
        /// </summary>
        public const int PAY_TRANS_TYPE_MIN                              = 0;
        public const int PAY_TRANS_TYPE_BUY                              = 1;
        public const int PAY_TRANS_TYPE_STRENGTHEN_ROLE                  = 2;
        public const int PAY_TRANS_TYPE_STRENGTHEN_EQUIPMENT             = 3;
        public const int PAY_TRANS_TYPE_STRENGTHEN_LANSQUENET            = 4;
        public const int PAY_TRANS_TYPE_LANSQUENET_UPGRADE               = 5;
        public const int PAY_TRANS_TYPE_LOTTERY                          = 6;
        public const int PAY_TRANS_TYPE_EMPLOY                           = 7;
        public const int PAY_TRANS_TYPE_PAY                              = 8;
        public const int PAY_TRANS_TYPE_UNLOCK_PALY_LIST                 = 9;
        public const int PAY_TRANS_TYPE_CHLG_REBORN                      = 10;
        public const int PAY_TRANS_TYPE_DAILY_PVP_SHOP_CFG_UPDATE        = 11;
        public const int PAY_TRANS_TYPE_BUY_RAIDS                        = 12;
        public const int PAY_TRANS_TYPE_BUY_PVE_TIMES                    = 13;
        public const int PAY_TRANS_TYPE_BUY_MONTH_SIGING                 = 14;
        public const int PAY_TRANS_TYPE_AQ_DELETE                        = 15;
        public const int PAY_TRANS_TYPE_FACTIVITY_CHEST_ON               = 16;
        public const int PAY_TRANS_TYPE_FACTIVITY_REBORN                 = 17;
        public const int PAY_TRANS_TYPE_ZONE_CHAT                        = 18;
        public const int PAY_TRANS_TYPE_WEAPON_DRAW                      = 19;
        public const int PAY_TRANS_TYPE_GUEST_TRANSFER_OUT               = 20;
        public const int PAY_TRANS_TYPE_TRANSFER_ROLE_IN                 = 21;
        public const int PAY_TRANS_TYPE_MTT_SIGNUP                       = 22;
        public const int PAY_TRANS_TYPE_CREATE_GUILD                     = 23;
        public const int PAY_TRANS_TYPE_EQUIP_SCHEME                     = 24;
        public const int PAY_TRANS_TYPE_LANS_ONECLICK_UPGRADE            = 25;
        public const int PAY_TRANS_TYPE_NEW_CHLG_REBORN                  = 26;
        public const int PAY_TRANS_TYPE_BET_SOLO                         = 27;
        public const int PAY_TRANS_TYPE_LOTTO_UPDATE_DIAMOND             = 28;
        /// <summary>
        /// One past PAY_TRANS_TYPE_LOTTO_UPDATE_DIAMOND (28). A new type takes 29.
        /// </summary>
        public const int PAY_TRANS_TYPE_MAX                              = 29;
        public const int PAY_LOTTERY                                     = 1;
        public const int PAY_EMPLOY                                      = 2;
        /// <summary>
        /// Chat types 0–2 with ChatType_Num (3) one past the last.
        /// </summary>
        public const int ChatType_Private                                = 0;
        public const int ChatType_Zone                                   = 1;
        public const int ChatType_Guild                                  = 2;
        public const int ChatType_Num                                    = 3;
        public const int ChatAttachType_Invite                           = 0;
        /// <summary>
        /// Three battle kinds 1–3: normal PvP, manual PvP, multiplayer PvE.
        /// </summary>
        public const int Normal_PVP                                      = 1;
        public const int Manual_PVP                                      = 2;
        public const int Multi_PVE                                       = 3;
        public const int VIGOR_CHANGE                                    = 1;
        public const int GOLD_CHANGE                                     = 2;
        /// <summary>
        /// Lottery success is 0 and errors take 1000–1004.
        /// </summary>
        public const int LOTTERY_SUCCESS                                 = 0;
        public const int LOTTERY_GAME_CURRENCY_ERR                       = 1000;
        public const int LOTTERY_DIAMOND_ERR                             = 1001;
        public const int LOTTERY_ROLE_DB_ERR                             = 1002;
        public const int LOTTERY_RES_CFG_ERR                             = 1003;
        public const int LOTTERY_REQ_PARAM_ERR                           = 1004;
        /// <summary>
        /// Default 0 and gift package 1.
        /// </summary>
        public const int LOTTERY_DEFAULT                                 = 0;
        public const int LOTTERY_RAN_GIFT_PACKAGE                        = 1;
        /// <summary>
        /// 1 for not enough diamonds and 2 for a system error.
        /// </summary>
        public const int DIAMOND_NOT_ENOUGH                              = 1;
        public const int EMPLOY_SYS_ERR                                  = 2;
        public const int PLAY_IN_TURN                                    = 1;
        public const int PLAY_IN_RAND                                    = 2;
        /// <summary>
        /// Friend status 0–6; no constant takes 4.
        /// </summary>
        public const int FRIEND_STATUS_CAN_INVITE                        = 0;
        public const int FRIEND_STATUS_IN_OFFLINE                        = 1;
        public const int FRIEND_STATUS_IN_PVE                            = 2;
        public const int FRIEND_STATUS_IN_PVP                            = 3;
        public const int FRIEND_STATUS_IN_FORBIT_INVITE                  = 5;
        public const int FRIEND_STATUS_NOT_SAME_VERSIOn                  = 6;
        public const int FRIENDS_BY_ENDLESS                              = 1;
        public const int FRIENDS_BY_NORMAL                               = 2;
        public const int FRIENDS_BY_POWER                                = 3;
        /// <summary>
        /// 3 equals SKIPCHLGCHOOSE_TYPE_FIXSKIP (1) | SKIPCHLGCHOOSE_TYPE_DYNCSKIP (2), so a
        /// bitwise AND treats it as choosing both.
        /// </summary>
        public const int SKIPCHLGCHOOSE_TYPE_NOT_CHOOSE                  = 0;
        public const int SKIPCHLGCHOOSE_TYPE_FIXSKIP                     = 1;
        public const int SKIPCHLGCHOOSE_TYPE_DYNCSKIP                    = 2;
        public const int SKIPCHLGCHOOSE_TYPE_FIX_DYNC_SKIP               = 3;
        /// <summary>
        /// Challenge operations 1–11, separate from CHLG_OP_* (1–6).
        /// </summary>
        public const int ChlgOp_Get                                      = 1;
        public const int ChlgOp_Start                                    = 2;
        public const int ChlgOp_Reborn                                   = 3;
        public const int ChlgOp_Report                                   = 4;
        public const int ChlgOp_End                                      = 5;
        public const int ChlgOp_Next                                     = 6;
        public const int ChlgOp_GetLevelList                             = 7;
        public const int ChlgOp_Forgo                                    = 8;
        public const int ChlgOp_GetDisableItemsFlag                      = 9;
        public const int ChlgOp_Start2                                   = 10;
        public const int ChlgOp_GetEx                                    = 11;
        /// <summary>
        /// Raid operations 1–5: once, quick, reset, and the two multi forms.
        /// </summary>
        public const int RaidsOp_Once                                    = 1;
        public const int RaidsOp_Quick                                   = 2;
        public const int RaidsOp_Reset                                   = 3;
        public const int RaidsOp_MultOnce                                = 4;
        public const int RaidsOp_MultQuick                               = 5;
        /// <summary>
        /// Offline event operations 1–5.
        /// </summary>
        public const int OflnEvtOp_Get                                   = 1;
        public const int OflnEvtOp_Notify                                = 2;
        public const int OflnEvtOp_Handle                                = 3;
        public const int OflnEvtOp_SetRead                               = 4;
        public const int OflnEvtOp_DelTypeEvt                            = 5;
        /// <summary>
        /// Offline PvP codes are positive, 11001 and 11002, with 11050 closing the block.
        /// </summary>
        public const int OFFLINE_PVP_ENO_COMMON                          = 11001;
        public const int OFFLINE_PVP_ENO_STOPSERVICE                     = 11002;
        public const int MATCH_ENO_MAX_OFFLINE_PVP_ERROR                 = 11050;
        /// <summary>
        /// Difficulty 1–4, parallel to NormalLevel–HellLevel (1–3), with 4 added.
        /// </summary>
        public const int GAME_EASY                                       = 1;
        public const int GAME_NORMAL                                     = 2;
        public const int GAME_HARD                                       = 3;
        public const int GAME_SPHARD                                     = 4;
        /// <summary>
        /// Guild management operations 0–5, with 0 as null.
        /// </summary>
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_NULL                = 0;
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE          = 1;
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT        = 2;
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_BADGE               = 3;
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON              = 4;
        public const int CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT         = 5;
        public const int CS_GUILD_HR_OP_TYPE_NULL                        = 0;
        public const int CS_GUILD_HR_OP_TYPE_JOIN                        = 1;
        public const int CS_GUILD_HR_OP_TYPE_JOIN_APPLY                  = 2;
        public const int CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY               = 3;
        public const int CS_GUILD_HR_OP_TYPE_LEAVE                       = 4;
        public const int CS_GUILD_HR_OP_TYPE_APPOINTMENT                 = 5;
        public const int CS_GUILD_HR_OP_TYPE_FIRED                       = 6;
        public const int CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST            = 7;
        public const int CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST            = 8;
        /// <summary>
        /// Report types 1–3: chat, PvP, team.
        /// </summary>
        public const int CSReportType_Chat                               = 1;
        public const int CSReportType_Pvp                                = 2;
        public const int CSReportType_Team                               = 3;
        /// <summary>
        /// MTT round states 1–8 in order.
        /// </summary>
        public const int MttROUND_STATE_NULL                             = 1;
        public const int MttROUND_STATE_SIGNUP                           = 2;
        public const int MttROUND_STATE_SIGNOUT                          = 3;
        public const int MTTROUND_STATE_WITHDRAW                         = 4;
        public const int MttROUND_STATE_PLYAING                          = 5;
        public const int MttROUND_STATE_FINISH                           = 6;
        public const int MttROUND_STATE_RESULT                           = 7;
        public const int MTTROUND_STATE_HISTORY                          = 8;
        /// <summary>
        /// MTT operations 1–10.
        /// </summary>
        public const int MttOpType_GetList                               = 1;
        public const int MttOpType_PreSignup                             = 2;
        public const int MttOpType_Signup                                = 3;
        public const int MttOpType_Signout                               = 4;
        public const int MttOpType_Start                                 = 5;
        public const int MttOpType_Result                                = 6;
        public const int MttOpType_RemindNtf                             = 7;
        public const int MttOpType_ScoreNtf                              = 8;
        public const int MttOpType_SetTimeNtf                            = 9;
        public const int MttOpType_GetHistory                            = 10;
        /// <summary>
        /// MTT reminders 1–6.
        /// </summary>
        public const int MttRemind_PreStart                              = 1;
        public const int MttRemind_GameStart                             = 2;
        public const int MttRemind_SysCancel                             = 3;
        public const int MttRemind_Withdraw                              = 4;
        public const int MttRemind_HasResult                             = 5;
        public const int MttRemind_ForceEnd                              = 6;
        /// <summary>
        /// Swift operations 1–3.
        /// </summary>
        public const int WxSwiftOpType_Auth                              = 1;
        public const int WxSwiftOpType_QQ_GetSig                         = 2;
        public const int WxSwiftOpType_GetRoomIdCrc32                    = 3;
        public const int NOTCARRY_ITEMS_ISCHOOSE_TYPE_DYNCSKIP           = 1;
        /// <summary>
        /// Crusade operations 1–8.
        /// </summary>
        public const int CrusadeOp_GetState                              = 1;
        public const int CrusadeOp_Start                                 = 2;
        public const int CrusadeOp_Reborn                                = 3;
        public const int CrusadeOp_Report                                = 4;
        public const int CrusadeOp_End                                   = 5;
        public const int CrusadeOp_Reset                                 = 6;
        public const int CrusadeOp_GetAward                              = 7;
        public const int CrusadeOp_FriendPlay                            = 8;
        /// <summary>
        /// Reconnect errors are negative, -11101 to -11106, while TEAM_ENO_* uses the positive
        /// 11101–11114.
        /// </summary>
        public const int INGAME_RECONN_ERR_POSSESS_AI_PLAYER_FAIL        = -11106;
        public const int INGAME_RECONN_ERR_NOT_AI_PLAYER                 = -11105;
        public const int INGAME_RECONN_ERR_PLAYER_NOT_EXIST              = -11104;
        public const int INGAME_RECONN_ERR_ROOM_NOT_EXIST                = -11103;
        public const int INGAME_RECONN_ERR_INVALID_MAGIC_NUMBER          = -11102;
        public const int INGAME_RECONN_ERR_GAME_HAS_ENDED                = -11101;
        /// <summary>
        /// LBS operations 1–3 and LBS types 0–1.
        /// </summary>
        public const int CSLbsOp_Report                                  = 1;
        public const int CSLbsOp_Switch                                  = 2;
        public const int CSLbsOp_Search                                  = 3;
        public const int CSLbsType_Near                                  = 0;
        public const int CSLbsType_Shake                                 = 1;
        /// <summary>
        /// Equip scheme operations 1–4, then two update targets.
        /// </summary>
        public const int EquipSchemeOpType_Query                         = 1;
        public const int EquipSchemeOpType_Update                        = 2;
        public const int EquipSchemeOpType_Set                           = 3;
        public const int EquipSchemeOpType_Unlock                        = 4;
        public const int EquipSchemeUpdate_MainHand                      = 1;
        public const int EquipSchemeUpdate_OffHand                       = 2;
        /// <summary>
        /// Change operations 1–4.
        /// </summary>
        public const int ChgOp_Add                                       = 1;
        public const int ChgOp_Del                                       = 2;
        public const int ChgOp_Chg                                       = 3;
        public const int ChgOp_unlock                                    = 4;
        /// <summary>
        /// Gift invitation operations 1–5.
        /// </summary>
        public const int GiftInvitationOpType_GetInvitationInfo          = 1;
        public const int GiftInvitationOpType_AcceptInvitation           = 2;
        public const int GiftInvitationOpType_ReceiveGift                = 3;
        public const int GiftInvitationOpType_InviteNotify               = 4;
        public const int GiftInvitationOpType_SetInvitationTime          = 5;
        /// <summary>
        /// Armer scheme operations 1–4.
        /// </summary>
        public const int ArmerSchemeOpType_Query                         = 1;
        public const int ArmerSchemeOpType_Update                        = 2;
        public const int ArmerSchemeOpType_Select                        = 3;
        public const int ArmerSchemeOpType_Refresh                       = 4;
        /// <summary>
        /// Armer change kinds 1–3.
        /// </summary>
        public const int CS_CHANGE_ARMERSHEMELIST                        = 1;
        public const int CS_CHANGE_ARMERINFO                             = 2;
        public const int CS_CHANGE_ARMEREXPIRED                          = 3;
        /// <summary>
        /// LM operations 1–16.
        /// </summary>
        public const int LmOpType_Login                                  = 1;
        public const int LmOpType_Cfg                                    = 2;
        public const int LmOpType_Detail                                 = 3;
        public const int LmOpType_Apply                                  = 4;
        public const int LmOpType_Match                                  = 5;
        public const int LmOpType_CancelMatch                            = 6;
        public const int LmOpType_AreaRankTop                            = 7;
        public const int LmOpType_SelfRankTop                            = 8;
        public const int LmOpType_Settlement                             = 9;
        public const int LmOpType_AwardCfg                               = 10;
        public const int LmOpType_TestInfo                               = 11;
        public const int LmOpType_ObNotify                               = 12;
        public const int LmOpType_Broadcast                              = 13;
        public const int LmOpType_GlobalBroadcast                        = 14;
        public const int LmOpType_SetShieldGrade                         = 15;
        public const int LmOpType_History                                = 16;
        /// <summary>
        /// Promotion results 0–2.
        /// </summary>
        public const int PromotReult_Null                                = 0;
        public const int PromotReult_Succ                                = 1;
        public const int PromotReult_Fail                                = 2;
        /// <summary>
        /// LM broadcast types 1–6.
        /// </summary>
        public const int LmBroadcastType_Promote                         = 1;
        public const int LmBroadcastType_Place                           = 2;
        public const int LmBroadcastType_KillGod                         = 3;
        public const int LmBroadcastType_GodFirstChange                  = 4;
        public const int LmBroadcastType_BeGod                           = 5;
        public const int LmBroadcastType_KillFirstGod                    = 6;
        /// <summary>
        /// The LM match type is 0.
        /// </summary>
        public const int MatchType_Lm                                    = 0;
        /// <summary>
        /// New year operations 1–3.
        /// </summary>
        public const int NewyearOp_Cfg                                   = 1;
        public const int NewyearOp_GetGift                               = 2;
        public const int NewyearOp_GetGiftpack                           = 3;
        /// <summary>
        /// Gift states 0–2: disabled, can award, awarded.
        /// </summary>
        public const int CS_NEWYEAR_GIFT_STATE_DISABLE                   = 0;
        public const int CS_NEWYEAR_GIFT_STATE_CANAWARD                  = 1;
        public const int CS_NEWYEAR_GIFT_STATE_AWARDED                   = 2;
    }
}
