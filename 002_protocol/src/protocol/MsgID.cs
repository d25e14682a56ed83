/*
 * Assigns fixed integer numbers to message kinds, grouped by feature, using request, response,
 * notify and report names. In most pairs the response is the request's value plus one. Every
 * member has an explicit value, so declaration order never changes a number, and the numbering has
 * many unassigned gaps. After MSGID_MAX the enum adds alias names that reuse earlier values, along
 * with five new values, 853 to 857. Because aliases share values, one number can carry several
 * names, and code that turns a value back into text can get any one of them.
 */
namespace protocol{

/// <summary>
/// The underlying type is the default int. Casting an int to MsgID does no check: (MsgID)74
/// compiles and runs, but no member holds 74, so Enum.IsDefined reports false and ToString yields
/// "74". Because every member below has an initializer, inserting a member anywhere leaves all
/// other numbers unchanged.
/// </summary>
public enum MsgID  //LobbySvr消息ID
{
	 /// <summary>
	 /// Numbering starts at 1, so 0 has no name here. That is the value of default(MsgID) and of
	 /// any unset MsgID field, and ToString on it gives "0". Value 1 is also named MsgIDLoginReq
	 /// and MsgID_LOGIN further down.
	 /// </summary>
	 MSGID_LOGIN_REQ            			= 1 ,//登陆消息
	 /// <summary>
	 /// Value 2 has four names: this one, MSG_LOGING_RES, MsgIDLoginRes and MsgID_LOGIN_RES. Code
	 /// that compares values treats them as one message. ToString on 2 may return any one of the
	 /// four, so code should compare values rather than names.
	 /// </summary>
	 MSGID_LOGIN_RES            			= 2 ,
	 MSGID_LOGOUT_REQ           			= 3 ,//退出消息
	 MSGID_ROLEATTR_REQ         			= 4 ,//角色属性请求
	 MSGID_ROLEATTR_RES         			= 5 ,
	 MSGID_GM_REQ               			= 6 ,//GM反馈请求
	 MSGID_GM_RES               			= 7 ,
	 /// <summary>
	 /// Value 8 has only a response name, and no member here is its request. The plus-one pairing
	 /// used by its neighbours (1/2, 4/5, 6/7) does not apply to it.
	 /// </summary>
	 MSGID_CSCODE_RES           			= 8 ,//错误反馈
	 MSGID_GETPROTOVERSION_REQ  			= 9 ,//获取服务器当前最新协议版本号
	 MSGID_GETPROTOVERSION_RES  			= 10,
	 MSGID_FRIEND_REQ           			= 11,//好友信息更新请求
	 MSGID_FRIEND_RES           			= 12,
	 MSGID_BUY_REQ              			= 13,//购买接口
	 MSGID_BUY_RES              			= 14,
	 MSGID_ACHIVEMENT_REQ       			= 15,//成就信息更新请求
	 MSGID_ACHIVEMENT_RES       			= 16,
	 MSGID_TASK_REQ             			= 17,//任务信息更新请求
	 MSGID_TASK_RES             			= 18,
	 MSGID_MAIL_REQ             			= 19,//邮件信息更新请求
	 MSGID_MAIL_RES             			= 20,
	 MSGID_CLIENT_DATA_REQ      			= 21,//客户端数据请求
	 MSGID_CLIENT_DATA_RES      			= 22,
	 /// <summary>
	 /// Value 23 is also named MSGID_GCP_HEART_BEAT_REQ and MsgID_HEART_BEAT. A switch over MsgID
	 /// may use only one of the three as a case label; listing two is a duplicate-case compile
	 /// error.
	 /// </summary>
	 MSGID_HEART_BEAT_REQ       			= 23,//心跳协议
	 MSGID_HEART_BEAT_RES       			= 24,
	 MSGID_GUIDE_REQ            			= 25,//引导相关协议
	 MSGID_GUIDE_RES            			= 26,
	 MSGID_QQVIP_RES            			= 27,//QQ会员
	 MSGID_SYS_MSG_RES          			= 28,//系统公告 
	 /// <summary>
	 /// Value 29 also has the aliases MsgIDCsPlayerRankTopReq and MsgIdCsPlayerRankTopReq, which
	 /// differ only in the case of "Id". C# names are case-sensitive, so both exist side by side
	 /// with the same value.
	 /// </summary>
	 MSGID_PLAYER_RANK_TOP_REQ  			= 29,//积分排行榜
	 MSGID_PLAYER_RANK_TOP_RES  			= 30,
	 /// <summary>
	 /// This notify at 31, like the members at 35, 38 and 39, has no request or response partner. A
	 /// rule that finds a response as request plus one fits only members that come as a named pair.
	 /// </summary>
	 MSGID_SELF_PROFILE_NOTIFY  			= 31,
	 MSGID_PAY_RELATED_REQ      			= 32,//获取密钥
	 MSGID_PAY_RELATED_RES      			= 33,
	 MSGID_GET_LOGIN_AWARD_REQ  			= 34,//领取每日登陆奖励
	 MSGID_TRANS_ANTI_DATA      			= 35,//上报反复制数据
	 MSGID_ACTIVITY_REQ         			= 36,//活动数据请求
	 MSGID_ACTIVITY_RES         			= 37,
	 MSGID_SVR_TIME_NOTIFY      			= 38,//server 时间同步
	 MSGID_PAYTOKEN_EXPIRE_NOTIFY			= 39,		// 支付token失效消息
	/// <summary>
	/// From here the response suffix RSP appears alongside RES, and both spellings run through the
	/// rest of the enum, so matching members by name must accept either. The numbers still pair up:
	/// 40 with 41, 42 with 43, 44 with 45.
	/// </summary>
	MSGID_GAME_END_REQ    					= 40,//游戏结算请求
	MSGID_GAME_END_RSP    					= 41,//游戏结算回应
	MSGID_GAME_START_REQ  					= 42,//开始游戏申请
	MSGID_GAME_START_RSP  					= 43,//开始游戏申请回应
	MSGID_GAME_RAND_REQ   					= 44,//谁是卧底得到随机id
	MSGID_GAME_RAND_RSP   					= 45,//谁是卧底得到随机id返回
	MSGID_GAME_CONSUME_REQ					= 46,//道具代币消费
	MSGID_GAME_CONSUME_RES					= 47,
	MSGID_GAME_FORBID_REQ   				= 48,//关服时封禁应用连接
	MSGID_GAME_FORBID_RES   				= 49,
	/// <summary>
	/// The MSGGID prefix is part of these names as written. The later aliases MsgIDCreateRoleReq
	/// and MsgIDCreateRoleRes give 50 and 51 a second name each.
	/// </summary>
	MSGGID_CREATE_ROLE_REQ  				= 50,//新建角色请求
	MSGGID_CREATE_ROLE_RES  				= 51,//新建角色回应
	MSGID_GET_ROLE_DATA_REQ   				= 52,//请求玩家角色数据
	MSGID_GET_ROLE_DATA_RES   				= 53,
	MSGID_GET_PUNISH_RULE_REQ				= 54,//获取惩罚项请求
	MSGID_GET_PUNISH_RULE_RES				= 55,
	MSGID_PING_ADDR_REQ						= 56,//Ping addr 检测可用性
	MSGID_PING_ADDR_RES						= 57,
	
	/// <summary>
	/// Values 58 and 59 belong to no member. The numbers jump from the ping pair at 56/57 to this
	/// standalone 60.
	/// </summary>
	MSGID_UPDATE_ROLE_DATA					= 60,//更新玩家数据
	

	/// <summary>
	/// 61 and 65 can also be reached as MsgID_WEAPON_UPLEVEL and MsgID_WEAPON_UPQUALITY, further
	/// down.
	/// </summary>
	MSGID_WEAPON_LEVELUP_REQ               	= 61,//武器升级请求
	MSGID_WEAPON_LEVELUP_RSP               	= 62,//武器升级回应
	MSGID_WEAPON_PART_LEVELUP_REQ          	= 63,//武器部件升级请求
	MSGID_WEAPON_PART_LEVELUP_RSP          	= 64,//武器部件升级回应
	MSGID_WEAPON_PROMOTE_REQ               	= 65,//武器进阶请求          
	MSGID_WEAPON_PROMOTE_RSP               	= 66,//武器进阶回应
	/// <summary>
	/// 67 is aliased by MSG_CHANGE_PLAY_NUM, and its response 68 by MsgIdCsChangePlayListRsp.
	/// </summary>
	MSGID_CHANGE_PLAY_LIST_REQ             	= 67,//更换战斗列表
	MSGID_CHANGE_PLAY_LIST_RSP             	= 68,//更换战斗列表
	MSGID_STRENGTHEN_ROLE_REQ              	= 69,//强化角色信息
	MSGID_STRENGTHEN_ROLE_RSP              	= 70,//强化角色信息
	/// <summary>
	/// 71 has a response name, but no member holds a request for it.
	/// </summary>
	MSGID_ADD_LANSQUENET_RSP				= 71,//开始解锁佣兵请求

	MSGID_EQUIP_WEAPONS_ROLE_REQ           	= 72,//角色装备武器请求
	MSGID_EQUIP_WEAPONS_ROLE_RSP           	= 73,//角色装备武器回应

	/// <summary>
	/// 74 is unassigned, so the equip pair at 72/73 is followed by 75. Its response 76 is also
	/// named MSG_STRENGTHEN_LANSQUENET_RSP.
	/// </summary>
	MSGID_STRENGTHEN_LANSQUENET_REQ        	= 75,//强化佣兵请求
	MSGID_STRENGTHEN_LANSQUENET_RSP        	= 76,//强化佣兵回应
	MSGID_EQUIP_WEAPONS_LANSQUENET_REQ     	= 77,//佣兵装备武器请求
	MSGID_EQUIP_WEAPONS_LANSQUENET_RSP     	= 78,//佣兵装备武器回应
	/// <summary>
	/// 79 and 80 are also named MSG_ADD_EXP_LANSQUENET_REQ and MSG_ADD_EXP_LANSQUENET_RSP.
	/// </summary>
	MSGID_ADD_LANSQUENET_EXP_REQ           	= 79,//佣兵增加经验请求
	MSGID_ADD_LANSQUENET_EXP_RSP           	= 80,//佣兵增加经验回应
	/// <summary>
	/// 81 and 82 are also named MSG_UPGRADE_GRADE_REQ and MSG_UPGRADE_GRADE_RSP.
	/// </summary>
	MSGID_UPGRADE_GRADE_REQ                	= 81,//升级段位请求
	MSGID_UPGRADE_GRADE_RSP                	= 82,//升级段位回应
	/// <summary>
	/// 83 and 84 are also named MSG_STRENGTHEN_EQUIPMENT_REQ and MSG_STRENGTHEN_EQUIPMENT_RSP.
	/// </summary>
	MSGID_STRENGTHEN_EQUIPMENT_REQ		   	= 83,//强化装备请求
	MSGID_STRENGTHEN_EQUIPMENT_RSP		   	= 84,//强化装备回应
	MSGID_ADD_PLAY_LIST_REQ				   	= 85,//添加上阵队伍请求
	MSGID_ADD_PLAY_LIST_RSP				   	= 86,//添加上阵队伍回应
	MSGID_SET_DEFAULT_ITEM_REQ			   	= 87,//设置默认Item请求
	MSGID_SET_DEFAULT_ITEM_RSP			   	= 88,//设置默认Item回应
	/// <summary>
	/// 89 and 90 are also named MsgIDCsChangeMainhandAndOffhandReq and
	/// MsgIDCsChangeMainhandAndOffhandRsp.
	/// </summary>
	MSGID_CHANGE_MAINHAND_OFFHAND_REQ	   	= 89,//更换主副武器请求
	MSGID_CHANGE_MAINHAND_OFFHAND_RSP	   	= 90,//更换主副武器回应
																		
	/// <summary>
	/// 91 has three names: this one, MsgIDRoleGetZoneInfoRes and _CS_ZONE_ROLE_INFO_RSP. No request
	/// member pairs with it.
	/// </summary>
	MSGID_ZONE_ROLE_INFO_RSP				= 91,//请求玩家当前区域角色信息回应,参考lobby_event.proto中ZoneRoleInfoRsp
	
	MSGID_WAR_BLESSING_CHANGE_NOTIFY		= 92,//变身信息变化通知（连杀处的buff丢失）
	
	MSGID_TEST_AWARD_REQ              =93,//测试用获取消耗请求
	MSGID_TEST_AWARD_RES               =94,
	/// <summary>
	/// 95 is also named MsgIDUploadLogFileNtf. 96 to 98 are unassigned, so the next number is 99.
	/// </summary>
	MSGID_UPLOAD_LOGFILE_NTF           =95,//上传日志S2C
  /// <summary>
  /// This member uses the mixed-case MsgID_ prefix, unlike its neighbours, so a search for the
  /// upper-case MSGID_ prefix alone will not find it.
  /// </summary>
  MsgID_LOOP_AUTH                        =99,      // C2S, 重复验证，用于检测串号
	MSGID_TLOG_SHARE_REPORT = 100,//tlog上报的共享数据
	MSGID_ATTR_POINT_CHANGE			  = 101,		//属性点数变化
	/// <summary>
	/// The response 103 is also named MSG_CS_STRENGHTEN_VEHICLE_RSP. The request 102 has no alias.
	/// </summary>
	MSGID_STRENGTHEN_VEHICLE_REQ      =102,//强化坦克请求
	MSGID_STRENGTHEN_VEHICLE_RSP      =103,//强化坦克回应  
	/// <summary>
	/// The response 105 is also named MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP. The request 104 has no
	/// alias.
	/// </summary>
	MSGID_ADD_VEHICLE_EXP_REQ         =104,//强化坦克请求
	MSGID_ADD_VEHICLE_EXP_RSP         =105,//强化坦克回应  
	MSGID_SELL_REQ                    =106,//出售物品请求
	MSGID_SELL_RES                    =107,//出售物品回应
	MSGID_RES_NOTIFY                  =108,//资源通知
	
	/// <summary>
	/// This pair at 109/110 is separate from the total-login pair at 160/161. The later aliases
	/// MsgIDGetTotalLoginReward and MsgIDGetLoginReward point to that pair, not to 109 or 110.
	/// </summary>
	MSGID_GET_LOGIN_REWARD_REQ        =109,//领取每日登陆信息请求
	MSGID_GET_LOGIN_REWARD_RSP        =110,//领取每日登陆信息回应
    /// <summary>
    /// 111 has no partner member, and no alias refers to it.
    /// </summary>
    MSGID_VIGOR_CHANGE                =111,
	MSGID_VIP_INFO_CHANGE			= 112,	//VIP通知
	MSGID_VIP_GIVE_GIFT				= 113,	//玩家领取VIP礼包
	MSGID_IDIP_SHOP_CFG_REQ			= 114,	//IDIP配置请求
	MSGID_IDIP_SHOP_CFG_RSP			= 115,	//IDIP配置响应
	MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_REQ	= 116,	//IDIP配置请求
	MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_RSP	= 117,	//IDIP配置响应
	MSGID_IDIP_SHOP_COUNT_LIMIT_QUERY_REQ	= 118,	//IDIP查询请求
	MSGID_IDIP_SHOP_COUNT_LIMIT_QUERY_RSP	= 119,	//IDIP查询响应
	MSGID_IDIP_SHOP_TIPS_CFG_REQ	= 120,	//IDIP配置请求
	MSGID_IDIP_SHOP_TIPS_CFG_RSP	= 121,	//IDIP配置响应
	MSGID_VIGOR_GOLD_BUY_COUNT_CHANGE     =122,//金币购买体力次数更新推送
	/// <summary>
	/// The response 124 is also named MsgIdCsComposeWeaponRsp. The request 123 has no alias.
	/// </summary>
	MSGID_COMPOSE_WEAPON_REQ			= 123,	//兑换消耗碎片合成武器请求
	MSGID_COMPOSE_WEAPON_RSP			= 124,	//兑换消耗碎片合成武器响应
	/// <summary>
	/// 125 and 126 are also named MsgIDCsLansquenetLatticeUnlockReq and
	/// MsgIDCsLansquenetLatticeUnlockRsp.
	/// </summary>
	MSGID_LANSQUENET_LATTICE_UNLOCK_REQ			= 125,	//佣兵格子解锁请求
	MSGID_LANSQUENET_LATTICE_UNLOCK_RSP			= 126,	//佣兵格子解锁响应
	
	MSGID_SWEEP_INFO_CHANGE			 	= 127,//玩家扫荡信息变化通知
	MSGID_PVP_BUY_REQ					= 128,		// PVP次数购买协议
	MSGID_PVP_BUY_RSP					= 129,
	
	/// <summary>
	/// 130 and 131 are also named MsgIDCloudLogCfgReq and MsgIDCloudLogCfgRes. The pair at 132/133
	/// has no aliases.
	/// </summary>
	MSGID_CLOUD_LOG_CFG_REQ 		=130,//远程日志配置请求
	MSGID_CLOUD_LOG_CFG_RES 		=131,//远程日志配置回复
	MSGID_CLOUD_LOG_REQ           	=132,//远程日志请求
	MSGID_CLOUD_LOG_RES          	=133,//远程日志回复

	/// <summary>
	/// 134 to 137 are unassigned, so this block starts at 138 and runs as five request/response
	/// pairs up to 147.
	/// </summary>
	MSGID_NEW_CHLG_REQ					= 138,	//新建挑战请求
	MSGID_NEW_CHLG_RES					= 139,	//新建挑战响应
	MSGID_CHLG_OP_REQ					= 140,	//挑战操作请求,LEAVE,CLEAR等
	MSGID_CHLG_OP_RES					= 141,	//挑战操作响应
	MSGID_CHLG_START_GAME_REQ			= 142,	//开始游戏请求
	MSGID_CHLG_START_GAME_RES			= 143,//开始游戏响应
	MSGID_CHLG_END_GAME_REQ			= 144,	//游戏结束请求
	MSGID_CHLG_END_GAME_RES			= 145,	//游戏结束响应
	MSGID_CHLG_REQ						= 146,//挑战信息同步
	MSGID_CHLG_RES						= 147,//推送挑战信息

	MSGID_PLAYER_RECORD_REPORT          = 148,//玩家详细信息上报
	MSGID_QUERY_SHOP_BUY_COUNT_REQ      = 149,//查询商铺购买次数请求
	MSGID_QUERY_SHOP_BUY_COUNT_RSP      = 150,//查询商铺购买次数响应

	MSGID_RAIDS_REQ                     = 151,//扫荡请求
	MSGID_RAIDS_RES                     = 152,//扫荡响应
	
	/// <summary>
	/// 153 and 154 are also named MsgIDRoleSigingReq and MsgIDRoleSigingRes. The make-up pair at
	/// 155/156 has no aliases.
	/// </summary>
	MSGID_ROLE_SIGING_REQ              =153, //玩家连续签到请求
	MSGID_ROLE_SIGING_RSP              =154, //玩家连续签到响应
	MSGID_ROLE_ADDMONTHSIGING_REQ      =155,//玩家补签请求
	MSGID_ROLE_ADDMONTHSIGING_RSP      =156,//玩家补签响应
	
	/// <summary>
	/// 157 to 159 are unassigned. In the later aliases, 160 is MsgIDGetTotalLoginReward and 161 is
	/// MsgIDGetLoginReward.
	/// </summary>
	MSGID_ROLE_TOTAL_LOGIN_REQ      =160,//累积登入请求协议
	MSGID_ROLE_TOTAL_LOGIN_RSP      =161,//累积登入回应协议
	
	/// <summary>
	/// 162 and 163 are also named MsgIDGetBroadcastReq and MsgIDGetBroadcastRes.
	/// </summary>
	MSGID_GET_BROADCAST_REQ 	        =162,//广播请求
	MSGID_GET_BROADCAST_RSP	            =163,//广播回复
	
	MSGID_IDIP_HOT_SHOP_CFG_REQ			= 164,	//IDIP热销品配置请求
	MSGID_IDIP_HOT_SHOP_CFG_RSP			= 165,	//IDIP热销品配置响应
	/// <summary>
	/// 166 to 170 are unassigned between the hot-shop pair and this pair.
	/// </summary>
	MSGID_PVP_DATA_REQ                  = 171,//PVP自定义配置
	MSGID_PVP_DATA_RSP                  = 172,//PVP自定义回应
				
	/// <summary>
	/// 173 to 180 are unassigned. From here the lock and unlock pairs for weapons and lansquenets
	/// fill 181 to 188 without gaps.
	/// </summary>
	MSGID_WEAPON_LOCK_REQ				= 181,//武器锁请求
	MSGID_WEAPON_LOCK_RSP				= 182,//武器锁搜
	
	MSGID_WEAPON_UNLOCK_REQ				= 183,//武器解锁请求
	MSGID_WEAPON_UNLOCK_RSP				= 184,//武器解锁回应
	
	MSGID_LANSQUENET_LOCK_REQ			= 185,//佣兵锁请求
  	MSGID_LANSQUENET_LOCK_RSP			= 186,//佣兵锁回应
	
	MSGID_LANSQUENET_UNLOCK_REQ			= 187,//佣兵解锁请求
	MSGID_LANSQUENET_UNLOCK_RSP			= 188,//佣兵解锁回应

	/// <summary>
	/// 189 and 190 are unassigned. 191 is also named MsgIDWeaponLearnReq.
	/// </summary>
	MSGID_WEAPON_DRAW_REQ               = 191,//武器领取请求
  	MSGID_WEAPON_DRAW_RSP               = 192,//武器领取回应   
  	/// <summary>
  	/// The request 193 is also named MsgIDWeaponDecomposeReq. Its response 194 has no alias.
  	/// </summary>
  	MSGID_WEAPON_DECOMPOSE_REQ          = 193,//武器分解请求
  	MSGID_WEAPON_DECOMPOSE_RSP          = 194,//武器分解回应
  	MSGID_WEAPON_COMPOSE_REQ            = 195,//武器合成请求
  	MSGID_WEAPON_COMPOSE_RSP            = 196,//武器合成回应
                              
  	MSGID_OTHER_COMPOSE_REQ             = 197,//其他合成请求
  	MSGID_OTHER_COMPOSE_RSP             = 198,//其他合成回应
	
	MSGID_LOTTERY_ROLE_INFO_REQ 		= 200,//玩家抽卡信息请求
	MSGID_LOTTERY_ROLE_INFO_RSP 		= 201,//玩家抽卡信息响应
	
	MSGID_LOTTERY_CFG_INFO_REQ 		= 202,//抽卡信息请求
	MSGID_LOTTERY_CFG_INFO_RSP 		= 203,//抽卡信息响应
	
	MSGID_LOTTERY_REQ 				= 204,//抽卡请求
	MSGID_LOTTERY_RSP 				= 205,//抽卡请求响应
	
	/// <summary>
	/// 206 and 207 are unassigned after the lottery block at 200 to 205.
	/// </summary>
	MSGID_GET_ANNOUNCEMENT_CFG_REQ 	= 208,//请求获取系统公告列表
	MSGID_GET_ANNOUNCEMENT_CFG_RSP 	= 209,//响应
	
	MSGID_EMPLOY_ROLE_REQ               =  210,//录用角色请求
	MSGID_EMPLOY_ROLE_RSP               =  211,//录用角色回应
	
	/// <summary>
	/// 212 and 213 are unassigned before this pair.
	/// </summary>
	MSGID_FRIENDS_RANK_REQ				= 214,	//请求好友排行
	MSGID_FRIENDS_RANK_RSP				= 215,	//响应
	
	/// <summary>
	/// 216 is unassigned, so the online-friends pair starts at 217.
	/// </summary>
	MSGID_FRIENDS_GET_ONLINE_REQ		= 217,
	MSGID_FRIENDS_GET_ONLINE_RSP		= 218,	//响应
	
	MSGID_FRIENDS_LEVEL_REQ				= 219,  //引导用请求
	MSGID_FRIENDS_LEVEL_RSP				= 220,	//响应

	MSGID_GUILD_MEMBER_GET_ONLINE_REQ		= 	221,  //公会中成员信息协议
	MSGID_GUILD_MEMBER_GET_ONLINE_RSP		= 	222,	//引导用响应

	MSGID_BUY_PVE_TIMES_REQ					= 223,		// PVE次数购买协议
	MSGID_BUY_PVE_TIMES_RES					= 224,
	
	//system
	MSGID_ITEM_NOTIFY = 225,//物品改变通知

	/// <summary>
	/// 226 and 227 are unassigned after MSGID_ITEM_NOTIFY at 225, which is also named
	/// MsgIdCsItemNumNotify.
	/// </summary>
	MSGID_DESTROY_NOTIFY 							= 228,	//被GM连接服务端线路销毁，服务端通知客户端应该退出游戏
	MSGID_TRANSFER_ROLE_DATA_REQ                    = 229,//获取玩家跨服数据
    MSGID_TRANSFER_ROLE_DATA_RSP                    = 230,//获取玩家跨服数据回应
	MSGID_RENAME_GUEST_ROLE_NAME_REQ                = 231,///过客改名请求
    MSGID_RENAME_GUEST_ROLE_NAME_RSP                = 232,///过客改名回应
	/// <summary>
	/// 233 is also named MsgIDCsPopMsgNotify.
	/// </summary>
	MSGID_POP_MSG_NOITFY            = 233, //弹窗消息通知
	
	/// <summary>
	/// 234 is also named MSGID_ANTICHEAT_PUNISH_NOTIFY further down.
	/// </summary>
	MSGID_ANTI_CHEAT_PUNISH_NOITFY =234,//反外挂处理通知
	MSGID_GUEST_TRANSFER_OUT_REQ                    = 235,//过客迁出请求
    /// <summary>
    /// The response 236 is also named MsgIdCSguesttansferOutRsp. The request 235 has no alias.
    /// </summary>
    MSGID_GUEST_TRANSFER_OUT_RSP                    = 236,//过客迁出回应

	/// <summary>
	/// 237 to 239 are unassigned, and so are 241 to 249 after this value.
	/// </summary>
	MSGID_WEAPON_CANNOT_RELOAD_REPORT               = 240, // 有武器无法装弹上报
	
	//离线PVP
	MSGID_OFFLINE_PVP_REQ                           = 250,		// LS->CS的开始通知
	MSGID_OFFLINE_PVP_RSP                        	= 251,		// CS->LS的开始响应
	MSGID_OFFLINE_PVP_GAME_END_REQ				  	= 252,		// LS->CS的结束通知
	MSGID_OFFLINE_PVP_GAME_END_RSP					= 253,		// CS->LS的结束响应
	
	/// <summary>
	/// 254 and 255 are also named MsgIDSwitchChangeReq and MsgIDSwitchChangeNotify. Here the
	/// partner of the request is a notify, not a response.
	/// </summary>
	MSGID_SWITCH_CHANGE_REQ							= 254,	// 开关变更请求
	MSGID_SWITCH_CHANGE_NOTIFY						= 255,	// 开关变更通知
	
	//道具
	MSGID_USE_ITEM_REQ								= 256,	//使用道具请求
	MSGID_USE_ITEM_RSP								= 257,	//使用道具响应
	MSGID_AWARD_NOTIFY								= 258,	//发放奖励通知
	MSGID_ITEM_USE_NOTIFY							= 259,	// 使用道具通知
	//公会
	MSGID_QUERY_GUILD_LIST_REQ 			       		    = 260,	//查询公会列表请求
	/// <summary>
	/// The guild block runs from 260 to 297. Most entries are request/response pairs, with notify
	/// and change members mixed in.
	/// </summary>
	MSGID_QUERY_GUILD_LIST_RSP                     		= 261,	//查询公会列表响应
                                               		
	MSGID_NEW_CREATE_GUILD_REQ                     		= 262,	//新的创建公会请求
	MSGID_NEW_CREATE_GUILD_RSP                     		= 263,	//新的创建公会响应
                                               		
	MSGID_MANAGEMENT_GUILD_REQ                     		= 264,	//管理公会请求
	MSGID_MANAGEMENT_GUILD_RSP                     		= 265,	//管理公会响应
                                               		
	MSGID_QUERY_GUILD_DETAIL_REQ                   		= 266,	//查询公会详情请求
	MSGID_QUERY_GUILD_DETAIL_RSP                   		= 267,	//查询公会详情响应
                                               		
	MSGID_GUILD_HR_REQ                             		= 268,	//人事变动公会请求
	MSGID_GUILD_HR_RSP                             		= 269,	//人事变动公会响应
	MSGID_GUILD_HR_NOTIFY                          		= 270,	//人事变动公会通知
	
	MSGID_QUERY_GUILD_RANK_LIST_REQ 			        = 271,//查询公会排行列表请求
	MSGID_QUERY_GUILD_RANK_LIST_RSP                     = 272,//查询公会排行列表响应
		
	MSGID_QUERY_GUILD_LOG_REQ                    		= 273,//查询公会的log请求
	MSGID_QUERY_GUILD_LOG_RSP                   		= 274,//查询响应
	
	MSGID_GUILD_LOG_NOTIFY		                 		= 275,//通知

	MSGID_QUERY_GUILD_MEMBER_REQ                        = 276,//查询自己的公会信息请求
	MSGID_QUERY_GUILD_MEMBER_RSP                        = 277,//查询自己的公会信息响应	

	MSGID_QUERY_GUILD_ID_REQ                            = 278,//通过公会名查询公会id请求
	MSGID_QUERY_GUILD_ID_RSP                            = 279,//通过公会名查询公会id响应	
	
	MSGID_QUERY_GUILD_SIGN_REQ                          = 280,//查询公会签到信息请求
	MSGID_QUERY_GUILD_SIGN_RSP                          = 281,//查询公会签到信息响应	
	
	MSGID_QUERY_GUILD_DONATE_REQ                        = 282,//进入捐赠界面询问捐赠状况请求
	MSGID_QUERY_GUILD_DONATE_RSP                        = 283,//进入捐赠界面询问捐赠状况响应

	/// <summary>
	/// 284 and 285 are response names without a matching request member.
	/// </summary>
	MSGID_QUERY_GUILD_EXPENDDIAMOND_RSP                        = 284,//查询公会某时期消耗钻石量响应	
	
	MSGID_QUERY_GUILD_MATHFIGHT_RSP                            = 285,//查询公会pvp总积分
	
	MSGID_MANAGEMENT_GUILD_NOTIFY                      = 286,	//管理公会通知
	
	MSGID_GUILD_LIVENESS_CHANGE 			        	= 287,//公会活跃度变化通知
	
	MSGID_QUERY_GUILD_CFG_REQ                   		= 288,//查询公会配置请求
	MSGID_QUERY_GUILD_CFG_RSP                   		= 289,//查询公会配置响应	
	
	MSGID_GUILD_MEMBER_LIVENESS_CHANGE                = 290,//公会成员活跃度变化通知
	
	/// <summary>
	/// 291 and 292 are also named MsgIDGuildRenameReq and MsgIDGuildRenameRes.
	/// </summary>
	MSGID_GUILD_RENAME_REQ							       = 291,//重命名公会请求
	MSGID_GUILD_RENAME_RSP							   = 292,// 重命名公会响应
	
	MSGID_GUILD_DILATATION_REQ							       = 293,//公会扩充请求
	MSGID_GUILD_DILATATION_RSP							   = 294,//公会扩充响应
	
	MSGID_GUILD_DILATATION_NOTIFY						= 	 295,//公会扩充通知
	
	MSGID_GUILD_GET_RANK_DETAIL_REQ                            = 296,   //获取等级排名详情列表请求
	MSGID_GUILD_GET_RANK_DETAIL_RSP                            = 297,

	/// <summary>
	/// 298 and 299 are unassigned. The three task and activity pairs fill 300 to 305.
	/// </summary>
	MSGID_SEVEN_TASK_REQ									   =300,
		MSGID_SEVEN_TASK_RES                                   = 301,

		MSGID_OLDER_TASK_REQ									   =302,
        MSGID_OLDER_TASK_RES                                   =303,
		
		MSGID_UD_ACTIVITY_REQ                                  =304,
		MSGID_UD_ACTIVITY_RES								   =305,
	//皮肤数据
	MSGID_SKIN_REQ                                =310, //皮肤传输请求
    /// <summary>
    /// 306 to 309 are unassigned before the skin pair at 310/311.
    /// </summary>
    MSGID_SKIN_RES                                =311, //皮肤传输回应 

	MSGID_PVP_NET_CONDITION_REPORT		= 312, // PVP网络质量上报


	/// <summary>
	/// 313 to 319 are unassigned, and 321 to 324 after this notify.
	/// </summary>
	MSGID_HANDBOOK_NOTIFY					= 320, // 图文同步

	MSGID_GUILD_LIVENESS_GIFT_CFG_REQ 				= 325, //活跃度奖励配置请求
	MSGID_GUILD_LIVENESS_GIFT_CFG_RSP 				= 326, //响应
	MSGID_GUILD_GET_LIVENESS_GIFT_REQ 				= 327, //请求领取活跃度礼包
	MSGID_GUILD_GET_LIVENESS_GIFT_RSP 				= 328, //响应
		
	/// <summary>
	/// 330 and 331 are also named MsgIDRoleRenameReq and MsgIDRoleRenameRes. 329 is unassigned.
	/// </summary>
	MSGID_ROLE_RENAME_REQ						= 330,//角色更名
	MSGID_ROLE_RENAME_RSP						= 331, //响应
	
	/// <summary>
	/// 332 to 350 are unassigned. The chat block starts at 351.
	/// </summary>
	MSGID_CHAT_PRIVATE_REQ                          = 351,
	MSGID_CHAT_PRIVATE_RES                          = 352,
	
	MSGID_CHAT_ZONE_REQ                             = 353,
	MSGID_CHAT_ZONE_RES                             = 354,
	
	MSGID_CHAT_SELECT_REQ                           = 355,
	MSGID_CHAT_SELECT_RES                           = 356,
	
	MSGID_CHAT_NEW_MSG_NOTIFY                       = 357,//Chat Server有新的聊天消息通知客户端
	MSGID_CHAT_MSG_NOTIFY                           = 358,
	
	MSGID_CHAT_REMOVE_USR_CHAT_MSG_NOTIFY           = 359,//删除该玩家的所有消息通知客户端

	/// <summary>
	/// The room members form a request, response and notify triple on three consecutive numbers,
	/// 360 to 362. The team triple at 370 to 372 and the Multi PVE triple at 380 to 382 follow the
	/// same pattern.
	/// </summary>
	MSGID_ROOM_OP_REQ                               = 360,
	MSGID_ROOM_OP_RSP                               = 361,
	
	MSGID_ROOM_OP_NOTIFY                            = 362,

	//工会聊天
	MSGID_CHAT_GUILD_REQ                            = 363,	
	MSGID_CHAT_GUILD_RES                            = 364,
	
	MSGID_CHAT_SWITCH_REQ							= 365,	//聊天开关请求
	MSGID_CHAT_SWITCH_RES							= 366,	//响应

	MSGID_TEAM_OP_REQ                               = 370,		// 组队相关操作请求
	MSGID_TEAM_OP_RSP                               = 371,		// 组队相关操作回答
	MSGID_TEAM_OP_NOTIFY                            = 372,		// 组队相关状态变更通知

	// Multi PVE
	MSGID_MTT_OP_REQ								= 380,		// 组队相关操作请求
	MSGID_MTT_OP_RSP								= 381,		// 组队相关操作回答
	MSGID_MTT_OP_NOTIFY								= 382,		// 组队相关状态变更通知

	MSGID_PVPSVR_HAND_SHAKE_REQ						= 386,	//pvp玩家网络状况检测请求
	/// <summary>
	/// The response 387 is also named MSG_PVP_SVR_HANDSHAKE_RSP. 383 to 385 are unassigned before
	/// this pair.
	/// </summary>
	MSGID_PVPSVR_HAND_SHAKE_RSP						= 387,		//pvp玩家网络状况检测应答

	MSGID_PVP_INGAME_RECONNECT_REQ						= 388,	//pvp游戏中重连请求
	/// <summary>
	/// The response 389 is also named MSGID_MSG_PVP_INGAME_RECONNECT_RSP.
	/// </summary>
	MSGID_PVP_INGAME_RECONNECT_RSP						= 389,		//pvp游戏中重连应答

	/// <summary>
	/// 390 to 500 are unassigned. 501 has five names: this one, E_CS_MATCH, MSGID_CS_MATCH_REQ,
	/// MSG_MATCH_REQ and MsgID_Match_Request.
	/// </summary>
	MSGID_MATCH_REQ							= 501,//匹配请求
	/// <summary>
	/// 502 is also named MSGID_CS_MATCH_RES and MSGID_MATCH_MAN_ROLE_RSP.
	/// </summary>
	MSGID_MATCH_RES							= 502,
	/// <summary>
	/// 503 is also named MSGID_CS_MATCH_NOTIFY, MSGID_MATCH_MAN_ROLE_NOTIFY and MsgID_MATCH_NOTIFY.
	/// </summary>
	MSGID_MATCH_NOTIFY						= 503,

	/// <summary>
	/// 504 is also named E_CS_RECONNECT and MsgID_RECONNECT_REQ. 505 is also named
	/// MsgID_RECONNECT_RSP.
	/// </summary>
	MSGID_RECONNECT_REQ = 504,
	MSGID_RECONNECT_RSP = 505,
	/// <summary>
	/// 506 is also named MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY and MsgID_RECONNECT. That short alias
	/// equals this notify, 506, not the request at 504.
	/// </summary>
	MSGID_RECONNECT_NOTIFY=506,

	/// <summary>
	/// 507 is also named MSGID_CS_MULTIPVE_SUB_LEVEL_SETTLE_NOTIFY, and 508 below is also named
	/// MSGID_CS_MULTIPVE_END_NOTIFY.
	/// </summary>
	MSGID_MUTIPVE_SUB_LEVEL_SETTLE_NOTIFY = 507,//多人PVE过关结算
	MSGID_MUTIPVE_PVE_END_SETTLE_NOTIFY   = 508,//多人PVE诸将结算

	/// <summary>
	/// 509 to 590 are unassigned, and so are 593 to 600 after this pair.
	/// </summary>
	MSGID_PVP_BATTLE_RECORD_REQ = 591,   //PVP战绩
	MSGID_PVP_BATTLE_RECORD_RSP = 592,

	//排位赛相关协议
	MSGID_QUERY_PVP_DAILY_INFO_REQ	            = 601,	//查询pvp每日信息列表请求
	MSGID_QUERY_PVP_DAILY_INFO_RSP              = 602,	//查询pvp每日信息列表响应
				     
    MSGID_QUERY_PVP_WEEKLY_INFO_REQ             = 603,  //查询pvp每周信息列表请求
	MSGID_QUERY_PVP_WEEKLY_INFO_RSP             = 604,	//查询pvp每周信息列表响应
				     
    MSGID_UPDATE_PVP_DAILY_INFO_REQ             = 605,	//更新pvp每日信息列表请求
	MSGID_UPDATE_PVP_DAILY_INFO_RSP             = 606,	//更新pvp每日信息列表响应

	/// <summary>
	/// 607 and 608 come right after the three ranking pairs at 601 to 606.
	/// </summary>
	MSGID_OFFLINEEVENT_REQ						= 607,			//offlineevent上报请求
	MSGID_OFFLINEEVENT_RES						= 608,			//offlineevent上报响应

	//自由移动 status 1 为进入自由移动：status 为 0 ：离开自由移动
	MSGID_FREEMOVE_REQ							= 609,//进入自由移动请求，status=0为出去，status=1为进去
	/// <summary>
	/// 610 is also named MSGID_MSG_FREEMOVE_RSP, and the notify 611 is also named
	/// MSGID_MSG_FREEMOVE_NOTIFY.
	/// </summary>
	MSGID_FREEMOVE_RSP							= 610,
	MSGID_FREEMOVE_NOTIFY						= 611,//产生动作的时候的通知

	//地表检测的接口
	MSGID_SCENERAYCAST_REQ						= 612,//发射射线的请求
	MSGID_SCENERAYCAST_RSP						= 613,
	MSGID_NAVRAYCAST_REQ						= 614,//通过navmesh判断是否能够到达
	MSGID_NAVRAYCAST_RSP						= 615,

	//上下跳合起来了  JumpType = 0 那么就是push jump状态，需要包含multiplier字段，JumpType = 1那么就是type和beginPos字段
	MSGID_JUMP_REQ								= 616,
	/// <summary>
	/// The jump messages have no response member: the request 616 is followed by the notify 617,
	/// which is also named MSGID_MSG_FREEMOVEJUMP_NOTIFY.
	/// </summary>
	MSGID_JUMP_NOTIFY							= 617,

	// 简单单人移动
	MSGID_SIMPLE_FREEMOVE_REQ					= 618,
	/// <summary>
	/// 619 is also named MSGID_MSG_FREEMOVE_SIMPLE_NOTIFY, and 620 is also named
	/// MSGID_MSG_BATCH_FREEMOVE_NOTIFY.
	/// </summary>
	MSGID_SIMPLE_FREEMOVE_NOTIFY				= 619,
	MSGID_BATCH_FREEMOVE_NOTIFY					= 620,
	
	// 节日活动
	MSGID_FESTIVAL_ACTIVITY_CFG_REQ				= 621,
	/// <summary>
	/// The festival block holds five request/response pairs on consecutive numbers, 621 to 630.
	/// </summary>
	MSGID_FESTIVAL_ACTIVITY_CFG_RSP				= 622,
	MSGID_FESTIVAL_ACTIVITY_CHLG_REQ			= 623,
	MSGID_FESTIVAL_ACTIVITY_CHLG_RSP			= 624,
	MSGID_FESTIVAL_ACTIVITY_CHLG_END_REQ		= 625,
	MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP		= 626,
	MSGID_FESTIVAL_ACTIVITY_CHESTON_REQ			= 627,
	MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP			= 628,
	MSGID_FESTIVAL_ACTIVITY_RELIVE_REQ			= 629,
	MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP			= 630,
	
	// 玩家设置上传下载
	MSGID_USER_SETTING_QUERY_REQ				= 651,
	/// <summary>
	/// 631 to 650 are unassigned. The query pair 651/652 and the version pair 655/656 have MsgIDUsr
	/// aliases; the upload pair 653/654 has none.
	/// </summary>
	MSGID_USER_SETTING_QUERY_RSP				= 652,
	MSGID_USER_SETTING_UPLOAD_REQ				= 653,
	MSGID_USER_SETTING_UPLOAD_RSP				= 654,
	MSGID_USER_SPECIAL_VERSION_REQ              = 655,
	MSGID_USER_SPECIAL_VERSION_RSP              = 656,

	//签到配置请求
	MSGID_USER_MONTH_SIGN_CFG_REQ				= 657,
	/// <summary>
	/// 657 and 658 are also named MsgIDUsrMonthSignCfgReq and MsgIDUsrMonthSignCfgRes.
	/// </summary>
	MSGID_USER_MONTH_SIGN_CFG_RSP				= 658,

	//玩家VIP等级礼包请求
	MSGID_USER_VIP_LEVEL_GIFTFLAG_REQ			= 659,
	MSGID_USER_VIP_LEVEL_GIFTFLAG_RSP			= 660,
	MSGID_USER_VIP_LEVEL_GET_GIFT_REQ			= 661,
	MSGID_USER_VIP_LEVEL_GET_GIFT_RSP			= 662,
	
	
	// skip chlg通知
	MSGID_SKIPCHLG_CHANGE_NOTIFY				= 665,

	// 玩家信息上报
	MSGID_REPORT_REQ							= 671,
	/// <summary>
	/// 666 to 670 are unassigned. 671 and 672 are also named MsgIDCsReportReq and MsgIDCsReportRes.
	/// </summary>
	MSGID_REPORT_RES							= 672,

	  MSGID_CRUSADE_REQ=673,//十字军请求
	  MSGID_CRUSADE_RES=674,//十字军回应
	
	/// <summary>
	/// 675 to 679 are unassigned before this standalone value.
	/// </summary>
	MSGID_UPDATE_QQPLAT_VIP = 680,  //通知更新stru_role的年费会员标志
	//观战情报跳转大厅
    MSGID_GET_PLAT_PAY_ACTIVITY_REQ = 681,  //获取开平相关活动的情况
    MSGID_GET_PLAT_PAY_ACTIVITY_RSP = 682,  //获取开平相关活动的活动情况返回

    /// <summary>
    /// 683 is also named MsgIDCsReportAntiCheatDataReq, and 684 below is also named
    /// MsgIdCSReportAntiCheatDataNotify.
    /// </summary>
    MSGID_REPORT_ANTI_CHEAT_DATA_REQ = 683, //上报来自玩家的反外挂数据
    MSGID_NOTIFY_REPORT_ANTI_CHEAT_DATA = 684, //通知玩家进行数据上报

    //微信相关
    MSGID_WXSWIFT_REQ	= 685,//微信快速开始请求
    /// <summary>
    /// 685 and 686 are also named MSGID_WX_SWIFT_GAME_REQ and MSGID_WX_SWIFT_GAME_RSP.
    /// </summary>
    MSGID_WXSWIFT_RSP	= 686,//微信快速开始回应

    MSGID_LBS_REQ		= 687,//地理位置请求
    MSGID_LBS_RES		= 688,//地理位置回复

	MSGID_EQUIP_SCHEME_REQ		= 689,//装备方案请求
	MSGID_EQUIP_SCHEME_RSP		= 690,//装备方案回复


	MSGID_GIFT_INVITATION_REQ	= 691,//礼物邀请好友请求
	MSGID_GIFT_INVITATION_RSP	= 692,//礼物邀请好友回复

	MSGID_SHAKE_DAILYTIMES_REQ = 693,//踢坦克今日剩余次数请求
	MSGID_SHAKE_DAILYTIMES_RSP = 694,//踢坦克今日剩余次数回复

	/// <summary>
	/// 695 and 696 are also named MsgIDGlobalFuncSwitchReq and MsgIDGlobalFuncSwitchRes.
	/// </summary>
	MSGID_GLOBALFUNC_SWITCH_REQ = 695,//全局开关请求
	MSGID_GLOBALFUNC_SWITCH_RES = 696,//全局开关回复
	MSGID_LBS_SKIPSVC_NOTIFY = 697,//定位权限提示

	MSGID_GIFT_INVITATION_NOTIFY = 698,//礼物邀请好友邀请通知
	/// <summary>
	/// 699 and 700 are also named MsgIDGlobalCfgReq and MsgIDGlobalCfgRes.
	/// </summary>
	MSGID_GLOBAL_CFG_REQ = 699,//全局开关请求
	MSGID_GLOBAL_CFG_RSP = 700,//全局开关回复
	MSGID_ARMER_EQUIP_REQ				= 701,//装配皮肤请求
	MSGID_ARMER_EQUIP_RES				= 702,//皮肤回复

	MSGID_BATCH_SELL_REQ                = 703,//批量卖出请求
    MSGID_BATCH_SELL_RSP                = 704,//批量卖出回复

	// 武器模块兑换功能 只是借用流水型的批量卖出协议
	MSGID_BATCH_WEAPON_DECOMPOSE_REQ    = 705,
    MSGID_BATCH_WEAPON_DECOMPOSE_RSP    = 706,

	//云视角相关
	MSGID_LIST_REPLAY_FILE_REQ           =707,//请求云视角列表
	MSGID_LIST_REPLAY_FILE_RSP           =708,
	MSGID_GET_REPLAY_DETAIL_REQ          =709,//请求云视角详细数据
	MSGID_GET_REPLAY_DETAIL_RSP          =710,
	MSGID_ROLE_CHANGE_NOTIFY             =711,//角色身上的金币，体力，钻石数量的通知
	MSGID_EQUIP_SCHEME_NOTIFY            =712,//魂匣方案通知
	
	//分享
	MSGID_SHARE_ADD_REQ					= 721,	//请求增加现有分享的码子
	/// <summary>
	/// 713 to 720 are unassigned before this pair.
	/// </summary>
	MSGID_SHARE_ADD_RSP					= 722,	//添加现有分享码的响应
	
	//ios某关卡禁止OB功能
	MSGID_QUERY_LEVELID_FORBIDDEN_REQ	= 731,	//查询某关是否被屏蔽这个功能
	/// <summary>
	/// 723 to 730 are unassigned before this pair.
	/// </summary>
	MSGID_QUERY_LEVELID_FORBIDDEN_RSP 	= 732,	//查询某关是否可以OB 的响应
	
	
	
	//观战内容
	
	MSGID_ONLOOK_INGAME_CHANGE_TARGET_REQ = 733, //观战换人 changeType = 0 表示-1, changeType = 1表示+1
	/// <summary>
	/// In the aliases, 733, 736 and 741 take _ID_CS_ names. The response, the notifies and the
	/// heartbeat in 734 to 743 take _ID_SC_ names.
	/// </summary>
	MSGID_ONLOOK_INGAME_CHANGE_TARGET_RSP = 734,
	MSGID_ONLOOK_INGAME_CHANGE_TARGET_NOTIFY = 735,
	MSGID_ONLOOK_INGAME_CHANGE_TARGET_REPORT = 736,
	
	/// <summary>
	/// Unlike the other members of this block, 737 has no alias.
	/// </summary>
	MSGID_ONLOOK_INGAME_BATCH_REPORT = 737, //流水上报
	MSGID_ONLOOK_INGAME_BATCH_NOTIFY = 738,
	MSGID_ONLOOK_INGAME_STOP_BATCH_NOTIFY = 739, //观察结束通知
	
	MSGID_ONLOOK_INGAME_LEAVE_GAME_NOTIFY = 740, //被观战的玩家离开游戏通知
	MSGID_ONLOOK_INGAME_FINISH_LOADMAP_REPORT = 741, //观战玩家加载完地图
	MSGID_ONLOOK_INGAME_FINISH_LOADMAP_NOTIFY = 742, //通知被观战的玩家，该玩家加载完地图
	MSGID_ONLOOK_INGAME_HEARTBEAT_NOTIFY      = 743,
	
	/// <summary>
	/// 744 to 750 are unassigned. 751 and 752 are also named MsgIDCsRoleSetOBFlagReq and
	/// MsgIDCsRoleSetOBFlagRsp.
	/// </summary>
	MSGID_ROLE_SET_OB_FLAG_REQ 		= 751,	//请求切换是否参与观战
	MSGID_ROLE_SET_OB_FLAG_RSP		=  752,	// 回应
	
	//响应请求
	MSGID_LM_REQ		= 753,//请求
	MSGID_LM_RSP		= 754,//回复
	
	MSGID_RECVING_INFO_SET_REQ=755,//跨服补发的设置请求
	MSGID_RECVING_INFO_SET_RES=756,
	
	MSGID_RECVING_INFO_GET_REQ=757,//跨服补发的获取请求
	MSGID_RECVING_INFO_GET_RES=758,
	
	MSGID_WEAPON_SKIN_BIND_REQ=759,//武器或载具绑定皮肤
	MSGID_WEAPON_SKIN_BIND_RES=760,
	
	MSGID_WEAPON_SKIN_STATE_NOTIFY=761, //皮肤绑定信息通知
	
	/// <summary>
	/// 762 is also named MsgIDCsBatchGetImageUrlReq, and its notify 763 is
	/// MsgIdBatchGetImageUrlNotify. 764 is unassigned.
	/// </summary>
	MSGID_BATCHGET_IMGAEURL_REQ  =762,//批量拉取头像图片url,支持QQ/微信
	MSGID_BATCHGET_IMGAEURL_NOTIFY =763,
	
	/// <summary>
	/// The four one-click values 765 to 768 each have an alias in the MSG_ONECLICL_ or
	/// MSG_ONE_CLICK_ form.
	/// </summary>
	MSGID_ONECLICK_UPGRADE_INFO_REQ =765,   //一键升级信息请求协议
    MSGID_ONECLICK_UPGRADE_INFO_RSP = 766,  //一键升级信息返回协议
    MSGID_ONECLICK_UPGRADE_GRADE_REQ = 767, //一键升级请求协议
    MSGID_ONECLICK_UPGRADE_GRADE_RSP = 768, //一键升级返回协议
	
	MSGID_OTHER_COMPOSE_DAILYLIMIT_REQ = 770,//查询特殊组合武器当天合成次数上限
	MSGID_OTHER_COMPOSE_DAILYLIMIT_RSP = 771,//查询特殊组合武器当天合成次数上限返回

	//关卡模式请求
	MSGID_PVP_MODE_REQ     = 772,   //关卡模式请求协议
    /// <summary>
    /// 772 is also named E_CS_PVP_MODE and MSG_PVPMODE_REQ. 773 is also named CS_MSG_PVPMODE_RSP
    /// and MSG_PVPMODE_RSP.
    /// </summary>
    MSGID_PVP_MODE_RSP     = 773,   //关卡模式返回协议
	/// <summary>
	/// 774 is also named CS_MSG_PVPMODE_NTF and MSG_PVPMODE_NTF.
	/// </summary>
	MSGID_PVP_MODE_NTF	   = 774,  //关卡模式通知
	
	/// <summary>
	/// 775 is unassigned before this pair.
	/// </summary>
	MSGID_MAT_EXCHANGE_TABLE_REQ = 776, //供材料兑换表
    MSGID_MAT_EXCHANGE_TABLE_RSP = 777,  //供材料兑换表
	
	//管家
	MSGID_SAVE_PLAYER_SET_INVITE_TIME_REQ = 778,//管家特权期
	/// <summary>
	/// The manager block holds five request/response pairs on consecutive numbers, 778 to 787.
	/// </summary>
	MSGID_SAVE_PLAYER_SET_INVITE_TIME_RSP = 779,
	
	MSGID_SAVE_PLAYER_GET_PLAYER_LIST_REQ = 780,//管家邀约信息，流水型
	MSGID_SAVE_PLAYER_GET_PLAYER_LIST_RSP = 781,
	
	MSGID_SAVE_PLAYER_GET_SAVED_DATA_REQ = 782,//请求管家后台记录的数据
	MSGID_SAVE_PLAYER_GET_SAVED_DATA_RSP = 783,
	
	MSGID_SAVE_PLAYER_GET_AWARD_REQ = 784,//管家每周奖励
	MSGID_SAVE_PLAYER_GET_AWARD_RSP = 785,
	
	MSGID_SAVE_PLAYER_GET_DAILY_AWARD_REQ = 786,//管家每日奖励
	MSGID_SAVE_PLAYER_GET_DAILY_AWARD_RSP = 787,
	
	MSGID_RANDTASK_GETAWARD_REQ = 788,
	MSGID_RANDTASK_GETAWARD_RES = 789,
	
	MSGID_RANDTASK_ONE_NOTIFY = 790,//推动某个随机任务
	
	MSGID_GET_ANNIVERSARY_DESC_REQ = 791,//周年庆相关
	MSGID_GET_ANNIVERSARY_DESC_RSP = 792,
	
	MSGID_GET_ANNIVERSARY_PLAN_REQ = 793,
	MSGID_GET_ANNIVERSARY_PLAN_RSP = 794,
	
	MSGID_TITLE_GET_LIST_REQ = 795,//称号相关
	MSGID_TITLE_GET_LIST_RSP=796,
	
	MSGID_TITLE_EQUIP_REQ = 797,
	MSGID_TITLE_EQUIP_RSP = 798,
	
	MSGID_TITLE_NOTIFY = 799,

	/// <summary>
	/// 800 and 801 are unassigned before this pair.
	/// </summary>
	MSGID_ANNIVERSARY_WISH_REQ = 802, //许愿相关
	MSGID_ANNIVERSARY_WISH_RSP = 803,

    MSGID_MATCH_HISTORY_REQ = 804, // 调配记录
    MSGID_MATCH_HISTORY_RSP = 805,
    
	/// <summary>
	/// 806 to 810 are unassigned. 811 is also named MSG_CSLANSOPTSCHEMECHANGEREQ, and the notify
	/// 812 is MSG_CSLANSOPTSCHEMECHANGERSP.
	/// </summary>
	MSGID_CHANGE_LANS_OPT_REQ	= 811, //佣兵调配操作
	MSGID_CHANGE_LANS_OPT_NTF	= 812,
	MSGID_CHANGE_PVPLANS_OPT_REQ	= 813, //佣兵设置繁星战期间的调配方式
	MSGID_CHANGE_PVPLANS_OPT_NTF	= 814, 

	MSGID_ALARM_GETINFO_REQ = 815,//防沉迷的请求
	MSGID_ALARM_GETINFO_RSP = 816,
	
	MSGID_ALARM_ACCEPT_REQ = 817,//防沉迷的确认
	MSGID_ALARM_ACCEPT_RSP = 818,
	
	MSGID_SET_PASSWD_REQ = 819,//设置登录密码
	MSGID_SET_PASSWD_RSP = 820,

	MSGID_MODIFY_PASSWD_REQ = 821,//修改登录密码
	MSGID_MODIFY_PASSWD_RSP = 822,

	MSGID_CANCEL_PASSWD_REQ = 823,//取消登录密码
	MSGID_CANCEL_PASSWD_RSP = 824,
	
	MSGID_STOP_CANCEL_PASSWD_REQ = 825,//放弃取消登录密码
	MSGID_STOP_CANCEL_PASSWD_RSP = 826,
	
	/// <summary>
	/// 827 to 829 are unassigned. 832 below is a response name with no request member of its own.
	/// </summary>
	MSGID_NEWYEAR_ACTIVITY_REQ	= 830, //新年活动
	MSGID_NEWYEAR_ACTIVITY_RSP	= 831, //新年活动
	MSGID_NEWYEAR_ACTIVITY_REWARD_RSP = 832,
	
	MSGID_TITLE_SET_SHOW_FLAG_REQ = 833,//称号相关
	MSGID_TITLE_SET_SHOW_FLAG_RSP =834,

	MSGID_ALARM_RESULT_NOTIFY = 835,		//防沉迷结果 服务器推送

	//投注
	MSGID_BET_SOLO_CFG_REQ  = 841,  //投注配置请求
    /// <summary>
    /// 836 to 840 are unassigned before the solo bet block.
    /// </summary>
    MSGID_BET_SOLO_CFG_RSP  = 842,  //投注配置回包


	MSGID_BET_SOLO_DETAIL_REQ  = 843,  //投注对战记录请求
   MSGID_BET_SOLO_DETAIL_RSP  = 844,  //投注对战记录回包

   MSGID_BET_SOLO_MATCH_REQ   = 845,  //登记投注
   MSGID_BET_SOLO_MATCH_RSP   = 846,  //登记投注回包

   MSGID_BET_SOLO_SETTL_REQ   = 847,  //投注结算
   MSGID_BET_SOLO_SETTL_RSP   = 848,  //投注结算回包

   MSGID_BET_SOLO_CANCEL_MATCH_REQ   = 849,  //取消登记
   MSGID_BET_SOLO_CANCEL_MATCH_RSP   = 850,  //取消登记回包

   /// <summary>
   /// 852 is the highest value declared before MSGID_MAX.
   /// </summary>
   MSGID_BET_SOLO_TEST_INFO_REQ = 851,  //投注测试信息（内网用）
   MSGID_BET_SOLO_TEST_INFO_RSP = 852,  //投注测试信息（内网用）
	
/// <summary>
/// Every member, including 853 to 857 declared after this one, is below 1000. A bound check of
/// value &lt; MSGID_MAX therefore accepts every named value, and also unnamed ones such as 74 or
/// 900.
/// </summary>
MSGID_MAX = 1000,
	/// <summary>
	/// From here most members are aliases that take an earlier member's value. C# allows this, but
	/// a dictionary keyed by MsgID throws on adding two aliases of one value, and a switch cannot
	/// list two of them as cases.
	/// </summary>
	CS_MSG_PVPMODE_NTF = MSGID_PVP_MODE_NTF,
	CS_MSG_PVPMODE_RSP = MSGID_PVP_MODE_RSP,
	E_CS_MATCH = MSGID_MATCH_REQ,
	E_CS_PVP_MODE = MSGID_PVP_MODE_REQ,
	E_CS_RECONNECT = MSGID_RECONNECT_REQ,
	MSGID_ANTICHEAT_PUNISH_NOTIFY = MSGID_ANTI_CHEAT_PUNISH_NOITFY,
	MSGID_CS_MATCH_NOTIFY = MSGID_MATCH_NOTIFY,
	MSGID_CS_MATCH_REQ = MSGID_MATCH_REQ,
	MSGID_CS_MATCH_RES = MSGID_MATCH_RES,
	MSGID_CS_MULTIPVE_END_NOTIFY = MSGID_MUTIPVE_PVE_END_SETTLE_NOTIFY,
	MSGID_CS_MULTIPVE_SUB_LEVEL_SETTLE_NOTIFY = MSGID_MUTIPVE_SUB_LEVEL_SETTLE_NOTIFY,
	MSGID_GCP_HEART_BEAT_REQ = MSGID_HEART_BEAT_REQ,
	/// <summary>
	/// 853 is a new value, not an alias. It continues from 852, although it is declared after
	/// MSGID_MAX.
	/// </summary>
	MSGID_MANUAL_REQ = 853,
	/// <summary>
	/// 854 is also a new value.
	/// </summary>
	MSGID_MATCH_MAN_OBSERVER_RECONN_NOTIFY = 854,
	MSGID_MATCH_MAN_ROLE_NOTIFY = MSGID_MATCH_NOTIFY,
	MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY = MSGID_RECONNECT_NOTIFY,
	MSGID_MATCH_MAN_ROLE_RSP = MSGID_MATCH_RES,
	MSGID_MSG_BATCH_FREEMOVE_NOTIFY = MSGID_BATCH_FREEMOVE_NOTIFY,
	MSGID_MSG_FREEMOVEJUMP_NOTIFY = MSGID_JUMP_NOTIFY,
	MSGID_MSG_FREEMOVE_NOTIFY = MSGID_FREEMOVE_NOTIFY,
	MSGID_MSG_FREEMOVE_RSP = MSGID_FREEMOVE_RSP,
	MSGID_MSG_FREEMOVE_SIMPLE_NOTIFY = MSGID_SIMPLE_FREEMOVE_NOTIFY,
	MSGID_MSG_PVP_INGAME_RECONNECT_RSP = MSGID_PVP_INGAME_RECONNECT_RSP,
	/// <summary>
	/// 855 to 857 are new values that continue after 854.
	/// </summary>
	MSGID_ROOM_PLAYER_INFO_REQ = 855,
	MSGID_UDP_PROXY_HEART_BEAT_REQ = 856,
	MSGID_UDP_PROXY_HEART_BEAT_RES = 857,
	MSGID_WX_SWIFT_GAME_REQ = MSGID_WXSWIFT_REQ,
	MSGID_WX_SWIFT_GAME_RSP = MSGID_WXSWIFT_RSP,
	MSG_ADD_EXP_LANSQUENET_REQ = MSGID_ADD_LANSQUENET_EXP_REQ,
	MSG_ADD_EXP_LANSQUENET_RSP = MSGID_ADD_LANSQUENET_EXP_RSP,
	MSG_CHANGE_PLAY_NUM = MSGID_CHANGE_PLAY_LIST_REQ,
	MSG_CSLANSOPTSCHEMECHANGEREQ = MSGID_CHANGE_LANS_OPT_REQ,
	MSG_CSLANSOPTSCHEMECHANGERSP = MSGID_CHANGE_LANS_OPT_NTF,
	MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP = MSGID_ADD_VEHICLE_EXP_RSP,
	MSG_CS_STRENGHTEN_VEHICLE_RSP = MSGID_STRENGTHEN_VEHICLE_RSP,
	MSG_LOGING_RES = MSGID_LOGIN_RES,
	MSG_MATCH_REQ = MSGID_MATCH_REQ,
	MSG_ONECLICL_UPGRADE_GRADE_REQ = MSGID_ONECLICK_UPGRADE_GRADE_REQ,
	MSG_ONECLICL_UPGRADE_GRADE_RSP = MSGID_ONECLICK_UPGRADE_GRADE_RSP,
	MSG_ONE_CLICK_UPGRADE_INFO_REQ = MSGID_ONECLICK_UPGRADE_INFO_REQ,
	MSG_ONE_CLICK_UPGRADE_INFO_RSP = MSGID_ONECLICK_UPGRADE_INFO_RSP,
	MSG_PVPMODE_NTF = MSGID_PVP_MODE_NTF,
	MSG_PVPMODE_REQ = MSGID_PVP_MODE_REQ,
	MSG_PVPMODE_RSP = MSGID_PVP_MODE_RSP,
	MSG_PVP_SVR_HANDSHAKE_RSP = MSGID_PVPSVR_HAND_SHAKE_RSP,
	MSG_STRENGTHEN_EQUIPMENT_REQ = MSGID_STRENGTHEN_EQUIPMENT_REQ,
	MSG_STRENGTHEN_EQUIPMENT_RSP = MSGID_STRENGTHEN_EQUIPMENT_RSP,
	MSG_STRENGTHEN_LANSQUENET_RSP = MSGID_STRENGTHEN_LANSQUENET_RSP,
	MSG_UPGRADE_GRADE_REQ = MSGID_UPGRADE_GRADE_REQ,
	MSG_UPGRADE_GRADE_RSP = MSGID_UPGRADE_GRADE_RSP,
	MsgIDCloudLogCfgReq = MSGID_CLOUD_LOG_CFG_REQ,
	MsgIDCloudLogCfgRes = MSGID_CLOUD_LOG_CFG_RES,
	MsgIDCreateRoleReq = MSGGID_CREATE_ROLE_REQ,
	MsgIDCreateRoleRes = MSGGID_CREATE_ROLE_RES,
	MsgIDCsBatchGetImageUrlReq = MSGID_BATCHGET_IMGAEURL_REQ,
	MsgIDCsChangeMainhandAndOffhandReq = MSGID_CHANGE_MAINHAND_OFFHAND_REQ,
	MsgIDCsChangeMainhandAndOffhandRsp = MSGID_CHANGE_MAINHAND_OFFHAND_RSP,
	MsgIDCsLansquenetLatticeUnlockReq = MSGID_LANSQUENET_LATTICE_UNLOCK_REQ,
	MsgIDCsLansquenetLatticeUnlockRsp = MSGID_LANSQUENET_LATTICE_UNLOCK_RSP,
	MsgIDCsPlayerRankTopReq = MSGID_PLAYER_RANK_TOP_REQ,
	MsgIDCsPlayerRankTopRes = MSGID_PLAYER_RANK_TOP_RES,
	MsgIDCsPopMsgNotify = MSGID_POP_MSG_NOITFY,
	MsgIDCsReportAntiCheatDataReq = MSGID_REPORT_ANTI_CHEAT_DATA_REQ,
	MsgIDCsReportReq = MSGID_REPORT_REQ,
	MsgIDCsReportRes = MSGID_REPORT_RES,
	MsgIDCsRoleSetOBFlagReq = MSGID_ROLE_SET_OB_FLAG_REQ,
	MsgIDCsRoleSetOBFlagRsp = MSGID_ROLE_SET_OB_FLAG_RSP,
	MsgIDGetBroadcastReq = MSGID_GET_BROADCAST_REQ,
	MsgIDGetBroadcastRes = MSGID_GET_BROADCAST_RSP,
	/// <summary>
	/// MsgIDGetLoginReward equals 161, the total-login response, and MsgIDGetTotalLoginReward
	/// equals 160, the request.
	/// </summary>
	MsgIDGetLoginReward = MSGID_ROLE_TOTAL_LOGIN_RSP,
	MsgIDGetTotalLoginReward = MSGID_ROLE_TOTAL_LOGIN_REQ,
	MsgIDGlobalCfgReq = MSGID_GLOBAL_CFG_REQ,
	MsgIDGlobalCfgRes = MSGID_GLOBAL_CFG_RSP,
	MsgIDGlobalFuncSwitchReq = MSGID_GLOBALFUNC_SWITCH_REQ,
	MsgIDGlobalFuncSwitchRes = MSGID_GLOBALFUNC_SWITCH_RES,
	MsgIDGuildRenameReq = MSGID_GUILD_RENAME_REQ,
	MsgIDGuildRenameRes = MSGID_GUILD_RENAME_RSP,
	MsgIDLoginReq = MSGID_LOGIN_REQ,
	MsgIDLoginRes = MSGID_LOGIN_RES,
	MsgIDLogoutReq = MSGID_LOGOUT_REQ,
	MsgIDPayRelatedReq = MSGID_PAY_RELATED_REQ,
	MsgIDRoleGetZoneInfoRes = MSGID_ZONE_ROLE_INFO_RSP,
	MsgIDRoleRenameReq = MSGID_ROLE_RENAME_REQ,
	MsgIDRoleRenameRes = MSGID_ROLE_RENAME_RSP,
	MsgIDRoleSigingReq = MSGID_ROLE_SIGING_REQ,
	MsgIDRoleSigingRes = MSGID_ROLE_SIGING_RSP,
	MsgIDSwitchChangeNotify = MSGID_SWITCH_CHANGE_NOTIFY,
	MsgIDSwitchChangeReq = MSGID_SWITCH_CHANGE_REQ,
	MsgIDTransferRoleDataReq = MSGID_TRANSFER_ROLE_DATA_REQ,
	MsgIDTransferRoleDataRsp = MSGID_TRANSFER_ROLE_DATA_RSP,
	MsgIDUploadLogFileNtf = MSGID_UPLOAD_LOGFILE_NTF,
	MsgIDUsrMonthSignCfgReq = MSGID_USER_MONTH_SIGN_CFG_REQ,
	MsgIDUsrMonthSignCfgRes = MSGID_USER_MONTH_SIGN_CFG_RSP,
	MsgIDUsrSettingQueryReq = MSGID_USER_SETTING_QUERY_REQ,
	MsgIDUsrSettingQueryRes = MSGID_USER_SETTING_QUERY_RSP,
	MsgIDUsrSpecialVersionReq = MSGID_USER_SPECIAL_VERSION_REQ,
	MsgIDUsrSpecialVersionRes = MSGID_USER_SPECIAL_VERSION_RSP,
	MsgIDWeaponDecomposeReq = MSGID_WEAPON_DECOMPOSE_REQ,
	MsgIDWeaponLearnReq = MSGID_WEAPON_DRAW_REQ,
	MsgID_HEART_BEAT = MSGID_HEART_BEAT_REQ,
	MsgID_LOGIN = MSGID_LOGIN_REQ,
	MsgID_LOGIN_RES = MSGID_LOGIN_RES,
	MsgID_MATCH_NOTIFY = MSGID_MATCH_NOTIFY,
	MsgID_Match_Request = MSGID_MATCH_REQ,
	/// <summary>
	/// MsgID_RECONNECT equals 506, the reconnect notify. The reconnect request 504 goes under
	/// MsgID_RECONNECT_REQ on the next line.
	/// </summary>
	MsgID_RECONNECT = MSGID_RECONNECT_NOTIFY,
	MsgID_RECONNECT_REQ = MSGID_RECONNECT_REQ,
	MsgID_RECONNECT_RSP = MSGID_RECONNECT_RSP,
	MsgID_WEAPON_UPLEVEL = MSGID_WEAPON_LEVELUP_REQ,
	MsgID_WEAPON_UPQUALITY = MSGID_WEAPON_PROMOTE_REQ,
	MsgIdBatchGetImageUrlNotify = MSGID_BATCHGET_IMGAEURL_NOTIFY,
	MsgIdCSReportAntiCheatDataNotify = MSGID_NOTIFY_REPORT_ANTI_CHEAT_DATA,
	MsgIdCSguesttansferOutRsp = MSGID_GUEST_TRANSFER_OUT_RSP,
	MsgIdCsChangePlayListRsp = MSGID_CHANGE_PLAY_LIST_RSP,
	MsgIdCsComposeWeaponRsp = MSGID_COMPOSE_WEAPON_RSP,
	MsgIdCsItemNumNotify = MSGID_ITEM_NOTIFY,
	MsgIdCsPlayerRankTopReq = MSGID_PLAYER_RANK_TOP_REQ,
	MsgIdCsQIsVipRes = MSGID_QQVIP_RES,
	_CS_ZONE_ROLE_INFO_RSP = MSGID_ZONE_ROLE_INFO_RSP,
	_ID_CS_IN_GAME_ONLOOK_CHANGE_TARGET_REPORT = MSGID_ONLOOK_INGAME_CHANGE_TARGET_REPORT,
	_ID_CS_IN_GAME_ONLOOK_CHANGE_TARGET_REQ = MSGID_ONLOOK_INGAME_CHANGE_TARGET_REQ,
	_ID_CS_IN_GAME_ONLOOK_FINISH_LOAD_MAP_REPORT = MSGID_ONLOOK_INGAME_FINISH_LOADMAP_REPORT,
	_ID_SC_IN_GAME_ONLOOK_BATCH_TRANSIT_NOTIFY = MSGID_ONLOOK_INGAME_BATCH_NOTIFY,
	_ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_NOTIFY = MSGID_ONLOOK_INGAME_CHANGE_TARGET_NOTIFY,
	_ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_RSP = MSGID_ONLOOK_INGAME_CHANGE_TARGET_RSP,
	_ID_SC_IN_GAME_ONLOOK_FINISH_LOAD_MAP_NOTIFY = MSGID_ONLOOK_INGAME_FINISH_LOADMAP_NOTIFY,
	_ID_SC_IN_GAME_ONLOOK_HEART_BEAT = MSGID_ONLOOK_INGAME_HEARTBEAT_NOTIFY,
	_ID_SC_IN_GAME_ONLOOK_LEAVE_GAME_NOTIFY = MSGID_ONLOOK_INGAME_LEAVE_GAME_NOTIFY,
	/// <summary>
	/// A member appended after this one without an initializer would take the previous value plus
	/// one. Here that is 740, which would clash with MSGID_ONLOOK_INGAME_LEAVE_GAME_NOTIFY, so new
	/// members need explicit values.
	/// </summary>
	_ID_SC_IN_GAME_ONLOOK_STOP_BATCH_TRANSIT_NOTIFY = MSGID_ONLOOK_INGAME_STOP_BATCH_NOTIFY,
}
}
