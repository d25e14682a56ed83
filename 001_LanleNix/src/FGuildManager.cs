/*
 * Holds the client's guild state and talks to the server about guilds. It is a MonoBehaviour
 * reached through FGameRoot; Start registers one handler per server message id, and OnDestroy
 * removes them. Request methods build protocol messages and send them. The matching Rsp or Notify
 * handler checks the id, the body and the error number before it writes into the cached
 * dictionaries, lists and flags, then fires a dispatcher event so panels can redraw. HR and
 * management replies come as one message with an operation code, and a switch sends each one to a
 * per-operation method. RefreshRoleEnterData wipes the caches and their isGet flags whenever
 * membership changes, and Update runs two short cooldowns that stop create and gift requests from
 * being repeated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;



public class FGuildManager : MonoBehaviour
{
	/// <summary>A guild member's position (protocol GUILD_POSITION_*).</summary>
	public enum GUILD_LEVEL
	{
		NORMAL = protocol.protocolMacros.GUILD_POSITION_MEMBERS,
		ADMIN = protocol.protocolMacros.GUILD_POSITION_ADMIN,
		LEADER = protocol.protocolMacros.GUILD_POSITION_CAPTAIN,
	}

	/// <summary>
	/// Popup message id. HandleCreateGuildReq uses its text as the slogan when the caller passes an
	/// empty one.
	/// </summary>
	private const int DefaultSlogonTipsId = 50063;
	public const int Slogon_Length_Limit = 20;
	public const int Guild_Name_Length_Limit = 6;
	public const int Guild_Search_Length_Limit = 9;
	public const int Guild_Name_Length_Out_Tips_Id = 50065;
	public const int Slogon_Length_Out_Tips_Id = 50066;
	public const int Guild_Search_Length_Out_Tips_Id = 50067;
	
	//公会图标列表
	public Dictionary<int, string> mGuildIconList = new Dictionary<int, string>();
	//申请公会列表
	public List<GuildApplyInfo> mApplyGuildList = new List<GuildApplyInfo>();
	/// <summary>
	/// Set to true only in HandleGuildIdRsp. RefreshRoleEnterData clears it unless called with
	/// isClearOpen false. Callers should read IsGuildOpen, which also honours the global disable
	/// switch.
	/// </summary>
	private bool isGuildOpen = false;
	/// <summary>
	/// These statics start with built-in defaults until HandleGuildCfgRsp overwrites them with the
	/// server's values. They are static, so they are not touched by RefreshRoleEnterData and keep
	/// the last received config across guild changes.
	/// </summary>
	public static int Global_Create_UseDiamonds = 200;
	public static int Global_Create_UseGolds = 200;
	public static int Global_Apply_Guild_Limit = 100;
	public static int Global_Guild_AcceptApply_limit = 100;
	public static int Global_MembetNum_Limit = 100;
	public static int Global_DilatationNum_PerCard = 1;
	public static int Gloabl_Create_UseLevel = 1;
	/// <summary>
	/// HandleGuildCfgRsp does not overwrite this value, so it keeps its default.
	/// </summary>
	public static int Global_Default_IconCount = 27;
	
	//推荐公会列表
	public Dictionary<ulong, FGuildSummaryInfo> mRecommendGuild = new Dictionary<ulong, FGuildSummaryInfo>();
	/// <summary>
	/// Set to true after a recommend-list reply has been stored. RefreshRoleEnterData clears it.
	/// </summary>
	public bool isGetRecommendGuild = false;
	
	//总排行公会列表
	public Dictionary<ulong, FGuildSummaryInfo> mAllRankGuilds = new Dictionary<ulong, FGuildSummaryInfo>();
	/// <summary>
	/// Backing flag for isGetAllRankGuilds. getAllRankLevel records the guild level at the moment
	/// the flag was set, so a later level change makes the cached total ranking read as not
	/// fetched.
	/// </summary>
	bool _isGetAllRankGuilds = false;
	int getAllRankLevel = -1;

	//同级排行
	public Dictionary<ulong, FGuildSummaryInfo> mSelfRankGuilds = new Dictionary<ulong, FGuildSummaryInfo>();
	/// <summary>
	/// Backing flag for isGetSelfRankGuilds. getSelfRankLevel stores the guild level of that fetch
	/// in the same way, because a same-level ranking no longer matches once the guild levels up.
	/// </summary>
	bool _isGetSelfRankGuilds = false;
	int getSelfRankLevel = -1;
	
	//PVP排行
	public Dictionary<ulong, FGuildSummaryInfo> mPVPRankGuilds = new Dictionary<ulong, FGuildSummaryInfo>();
	/// <summary>
	/// The PVP and free-move flags track no level. Only RefreshRoleEnterData or a new reply changes
	/// them.
	/// </summary>
	bool _isGetPVPRankGuilds = false;

	//自由移动排行
	public Dictionary<ulong, FGuildSummaryInfo> mFreeMoveRankGuilds = new Dictionary<ulong, FGuildSummaryInfo>();
	bool _isGetFreeMoveRankGuilds = false;
	
	//申请成员列表
	public Dictionary<ulong, FGuildMemberInfo> mApplyListMembers = new Dictionary<ulong, FGuildMemberInfo>();
	/// <summary>
	/// Set to true by HandleApplyListRsp. Notices that add or remove applicants edit
	/// mApplyListMembers whether or not this is set.
	/// </summary>
	public bool isGetApplyMembers = false;
	
	//成员列表
	public Dictionary<ulong, FGuildMemberInfo> mMemberInfos = new Dictionary<ulong, FGuildMemberInfo>();
	/// <summary>
	/// Set to true by HandleSelfGuildMemberInfoRsp. The fired and leave notices for other members
	/// only edit mMemberInfos while this is true. HandleGuildIdRsp requests the member list only
	/// while it is false.
	/// </summary>
	public bool isGetMemberInfo = false;

	//PVP成员列表
	public Dictionary<ulong, FGuildMemberInfo> mPvpMemberInfos = new Dictionary<ulong, FGuildMemberInfo>();
	/// <summary>
	/// Set to false by RefreshRoleEnterData. HandleSelfRankDetailRsp refills mPvpMemberInfos but
	/// does not set this flag.
	/// </summary>
	public bool isGetPvpMemberInfo = false;
	/// <summary>
	/// Total score taken from the last PVP rank-detail reply. RefreshRoleEnterData does not reset
	/// it.
	/// </summary>
	[HideInInspector]
	public int pvpScore = 0;

	//自由移动成员列表
	public Dictionary<ulong, FGuildMemberInfo> mFreemoveMemberInfos = new Dictionary<ulong, FGuildMemberInfo>();
	public bool isGetFreemoveMemberInfo = false;
	/// <summary>
	/// Total score taken from the last free-move rank-detail reply. Like pvpScore, it survives
	/// RefreshRoleEnterData.
	/// </summary>
	[HideInInspector]
	public int freemoveScore = 0;

	//自己公会详情
	public FGuildSummaryInfo mSelfGuildDetailInfo = new FGuildSummaryInfo();
	/// <summary>
	/// Set to true once a detail reply has been copied into mSelfGuildDetailInfo. While false,
	/// HandleGuildIdRsp sends a detail request for a non-zero guild id.
	/// </summary>
	public bool isGetSelfDetailInfo = false;

	//公会信息列表
	public List<string> mLogViewList = new List<string>();
	
	//当前选中的成员信息ID
	public ulong mCurSelectMember = 0ul;

	//活跃度礼包配置信息
	public GuildLivenessGiftCfg guildLivenessGiftCfg = new GuildLivenessGiftCfg();
	//活跃度礼包领取信息列表
	public GuildLivenessGiftData guildLivenessGiftData = new GuildLivenessGiftData();
	/// <summary>
	/// Set to true when the liveness gift config reply is stored. IsHaveGettingGift reports no gift
	/// until then. RefreshRoleEnterData clears it together with the config.
	/// </summary>
	public bool isGetGiftCfg = false;
	//获取礼包间隔时间
	private bool isGetGiftCD = false;
	/// <summary>
	/// While isGetGiftCD is set, Update adds frame time to interGetGiftTime. At getGiftCDTime (2
	/// seconds) Update releases the lock, so a lost reply blocks new gift requests for at most that
	/// long.
	/// </summary>
	private float interGetGiftTime = 0.0f;
	private float getGiftCDTime = 2.0f;

	//签到成功后的活跃度增加数值
	public int signSuccessInterActivity = 0;


	//创建间隔时间
	private bool isCreateCD = false;
	/// <summary>
	/// Create cooldown: HandleCreateGuildReq sets isCreateCD after sending. Update or
	/// HandleCreateGuildRsp clears it, whichever comes first, with Update clearing it after 3
	/// seconds.
	/// </summary>
	private float interCreateTime = 0.0f;
	private float createCDTime = 3.0f;
	
	//是否被踢出公会
	public bool isFired = false;

	//点击查看的成员剩下ID
	public  ulong clickMemberRoleId = 0;

	/// <summary>
	/// Start copies these names into mGuildIconList keyed by their index, 0 to 5.
	/// </summary>
	public static string[] GuildIconDefine = new string[]
	{ 
		"T_Icon_Difficulty_01",
		"T_Icon_Difficulty_02",
		"T_Icon_Difficulty_05",
		"T_Icon_Difficulty_06",
		"T_Icon_Difficulty_09",
		"T_Icon_Difficulty_10"
	};

	//我修改公会信息的事件
	private string mLastModifySlogon;
	/// <summary>
	/// Values remembered from the last modify requests. The icon and join-state success handlers
	/// apply mLastModifyIcon and mLastModifyJoinState because those replies are not read for the
	/// value. If two such requests overlap, the value sent last is the one that gets stored.
	/// </summary>
	private int mLastModifyIcon;
	private int mLastModifyJoinState;
	private string mLastModifyAanncouncement;
	private int mLastModifyLevelLimit;
	
	//审批类型
	public static int[] ReviewTypeString = new int[]
	{ 
		629,
		630,
		631
	};

	public bool IsGuildOpen
	{
		get
		{
			// Both conditions must hold: the server has answered the guild-id query, and the
			// global misc data has not disabled guilds.
			return isGuildOpen && !FGlobalMiscData.Instance.IsDisableGuild;
		}
	}

	public bool isGetAllRankGuilds
	{
		set
		{
			// The setter also stores the current guild level. The getter then compares against it.
			// Example: the ranking is fetched at level 3 and the guild reaches level 4; the getter
			// returns false, so callers know to ask again.
			_isGetAllRankGuilds = value;
			if (mSelfGuildDetailInfo != null)
			{
				getAllRankLevel = mSelfGuildDetailInfo.nLevel;
			}
		}
		get
		{
			// A level mismatch makes the getter return false even when _isGetAllRankGuilds is
			// true.
			if (mSelfGuildDetailInfo!=null&&mSelfGuildDetailInfo.nLevel != getAllRankLevel)
			{
				return false;
			}
			return _isGetAllRankGuilds;
		}
	}

	public bool isGetSelfRankGuilds
	{
		set
		{
			// Same level-tracking scheme as isGetAllRankGuilds, applied to the same-level ranking.
			_isGetSelfRankGuilds = value;
			if (mSelfGuildDetailInfo != null)
			{
				getSelfRankLevel = mSelfGuildDetailInfo.nLevel;
			}
		}
		get
		{
			if (mSelfGuildDetailInfo!=null&& mSelfGuildDetailInfo.nLevel != getSelfRankLevel)
			{
				return false;
			}
			return _isGetSelfRankGuilds;
		}
	}

	public bool isGetPVPRankGuilds
	{
		set
		{
			// A plain pass-through with no level check, unlike the two properties above.
			_isGetPVPRankGuilds = value;
		}
		get
		{
			return _isGetPVPRankGuilds;
		}
	}

	public bool isGetFreeMoveRankGuilds
	{
		set
		{
			_isGetFreeMoveRankGuilds = value;
		}
		get
		{
			return _isGetFreeMoveRankGuilds;
		}
	}

	/// <summary>
	/// 获取公会实体
	/// </summary>
	public static FGuildManager Instance
	{
		get
		{
			// Forwards to the component held by FGameRoot, so it only works once the game root and
			// its guildManager exist.
			return FGameRoot.Instance.guildManager;
		}
	}

	public string GetLogText(int type)
	{
		// Looks up the log template by its type in the guild log table. HandleLogViewDataRsp then
		// fills that template with a date and a name.
		tdrStruct.ResGuildLogCfg cfg = FTableMgr.Instance.guildLogCfg.FindRecord(type);
		if (cfg != null)
		{
			return FTableMgr.BytesToString(ref cfg.szLogTips);
		}
		else
		{
			// An unknown type logs the problem and returns an empty string, which gives an empty
			// line in the log view.
			FFileLogger.Log("[FGuildManager]:GetLogText type is out of range:" + type);
			return string.Empty;
		}
	}

	/// <summary>
	/// Maps a member position to a popup text: FirstAssistant gives 700409, Assistant gives 700410,
	/// and every other value, including 0, gives 700411.
	/// </summary>
	public static string getGuildJodString(int jobType)
	{
		if (jobType == (int)MemberGuildPosition.FirstAssistant)
		{
			return FTableMgr.Instance.GetPopMsgStr(700409);
		}
		else if (jobType == (int)MemberGuildPosition.Assistant)
		{
			return FTableMgr.Instance.GetPopMsgStr(700410);
		}
		else
		{
			return FTableMgr.Instance.GetPopMsgStr(700411);
		}
	}

	/// <summary>
	/// Levels 1 to 7 map to popup texts 107 to 113. Any other level, including 0 or negative
	/// values, falls back to the level 1 text.
	/// </summary>
	public static string getGuildLevelTypeName(int level)
	{
		if (level == 1)
		{
			return FTableMgr.Instance.GetPopMsgStr(107);
		}
		else if (level == 2)
		{
			return FTableMgr.Instance.GetPopMsgStr(108);
		}
		else if (level == 3)
		{
			return FTableMgr.Instance.GetPopMsgStr(109);
		}
		else if (level == 4)
		{
			return FTableMgr.Instance.GetPopMsgStr(110);
		}
		else if (level == 5)
		{
			return FTableMgr.Instance.GetPopMsgStr(111);
		}
		else if (level == 6)
		{
			return FTableMgr.Instance.GetPopMsgStr(112);
		}
		else if (level == 7)
		{
			return FTableMgr.Instance.GetPopMsgStr(113);
		}
		else
		{
			return FTableMgr.Instance.GetPopMsgStr(107);
		}
	}

	/// <summary>
	/// Levels 1 to 6 get icons 01 to 06. Level 7 and any out-of-range level reuse icon 01.
	/// </summary>
	public static string getGuildLevelTypeIcon(int level)
	{
		if (level == 1)
		{
			return "Icon_DuanWei_01";
		}
		else if (level == 2)
		{
			return "Icon_DuanWei_02";
		}
		else if (level == 3)
		{
			return "Icon_DuanWei_03";
		}
		else if (level == 4)
		{
			return "Icon_DuanWei_04";
		}
		else if (level == 5)
		{
			return "Icon_DuanWei_05";
		}
		else if (level == 6)
		{
			return "Icon_DuanWei_06";
		}
		else if (level == 7)
		{
			return "Icon_DuanWei_01";
		}
		else
		{
			return "Icon_DuanWei_01";
		}
	}
	
	/// <summary>
	/// Membership is judged only by a non-zero cached guild id. The id is set by the id, detail,
	/// create and join handlers and reset to 0 on leaving or being fired.
	/// </summary>
	public bool IsAddedGuild()
	{
		if (mSelfGuildDetailInfo != null && mSelfGuildDetailInfo.ullID > 0ul)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 自身工会职务
	/// </summary>
	public int SelfGuildJob
	{
		get
		{
			// Read from the member list. It returns 0 until HandleSelfGuildMemberInfoRsp has
			// loaded the player's own entry, and CheckLogRedPoint treats 0 as having no office.
			if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
			{
				return mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nTitle;
			}
			return 0;
		}
	}

	/// <summary>
	/// 自身签到时间
	/// </summary>
	public UInt32 SelfSignTime
	{
		get
		{
			// Reads the sign time from the player's own member entry, or 0 when that entry is not
			// loaded. The setter writes nothing if the entry is missing.
			if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
			{
				return mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nSignDate;
			}
			return 0u;
		}
		set
		{
			if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
			{
				mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nSignDate = value;
			}
		}
	}

	public bool IsSign()
	{
		// A sign time of 0 means the player never signed or the member list is not loaded.
		if (SelfSignTime <= 0u)
		{
			return false;
		}
		// Both timestamps are moved back by 18000 seconds (5 hours) before their calendar day is
		// taken. This moves the day boundary from local midnight to 05:00. Example: a sign at
		// 03:00 on day 10 counts as day 9, so at 06:00 on day 10 IsSign returns false.
		UInt32 signTime = SelfSignTime - 18000u;
		UInt32 nowTime = FGlobalPlayerData.Instance.NowServerTime - 18000u;
		DateTime tempNow = DateTime.MinValue;
		DateTime tempSign = DateTime.MinValue;
		DateTime tempStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
		tempNow = tempStart.AddSeconds(nowTime);
		tempSign = tempStart.AddSeconds(signTime);
		// Only the day-of-month field of the two local times is compared.
		if (tempNow.Day == tempSign.Day)
		{
			return true;
		}
		return false;
	}

	public bool IsSignRedpoint()
	{
		// Shows the sign red point while the player's own daily liveness is below the guild's
		// per-member daily limit. Example: limit 100 and 40 earned today gives true. Without
		// detail info it gives false.
		FGuildSummaryInfo info = FGuildManager.Instance.mSelfGuildDetailInfo;
		if(info != null)
		{
			if (FGuildManager.Instance.GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid) < info.iDailyMemberLivenessLimit)
			{
				return true;
			}
		}
		return false;
	}

	public string DefaultIconPath(int nID)
	{
		// Builds the icon path from the configured GuildIconPath folder. Example: nID 3 gives
		// "<GuildIconPath>/Guild_Icon_3".
		return FDefaultValues.Instance.GetString("GuildIconPath") + "/Guild_Icon_" + nID;
	}
	
	/// <summary>
	/// 每次网战开始后清空工会信息，特殊处理自动切换公会
	/// </summary>
	public void RefreshRoleEnterData(ulong ullGuildID, bool isClearOpen = true)
	{
		// The open flag is kept when isClearOpen is false. The id, fired and HR-leave paths pass
		// false so the guild entry stays available after a membership change.
		if (isClearOpen)
			isGuildOpen = false;
		// Clears every cache and fetch flag so that no data from the previous guild survives. It
		// does not touch mGuildIconList, guildLivenessGiftData, signSuccessInterActivity,
		// pvpScore, freemoveScore or clickMemberRoleId.
		mSelfGuildDetailInfo.Clear();
		mMemberInfos.Clear();
		mPvpMemberInfos.Clear();
		mFreemoveMemberInfos.Clear();
		mAllRankGuilds.Clear();
		mSelfRankGuilds.Clear();
		mPVPRankGuilds.Clear();
		mFreeMoveRankGuilds.Clear();
		mLogViewList.Clear();
		mApplyListMembers.Clear();
		mRecommendGuild.Clear();
		isGetRecommendGuild = false;
		mApplyGuildList.Clear();
		mCurSelectMember = 0ul;
		isGetMemberInfo = false;
		isGetPvpMemberInfo = false;
		isGetFreemoveMemberInfo = false;
		isGetSelfDetailInfo = false;
		_isGetAllRankGuilds = false;
		getAllRankLevel = -1;
		getSelfRankLevel = -1;
		_isGetSelfRankGuilds = false;
		_isGetPVPRankGuilds = false;
		_isGetFreeMoveRankGuilds = false;
		isGetApplyMembers = false;
		// Cancels both cooldowns so the player can act at once after a membership change.
		isCreateCD = false;
		interCreateTime = 0.0f;
		isFired = false;
		isGetGiftCD = false;
		interGetGiftTime = 0.0f;
		// The gift config gets a fresh object and must be fetched again. The per-grade claim
		// states in guildLivenessGiftData are left as they are.
		guildLivenessGiftCfg = new GuildLivenessGiftCfg();
		isGetGiftCfg = false;
		
		// Clear has just reset the detail object, so the id is written back afterwards. Other code
		// uses it to tell whether the player is in a guild (0 means no guild).
		mSelfGuildDetailInfo.ullID = ullGuildID;
	}

	#region unity 生命周期方法
	void Start()
	{
		// Builds the icon lookup from GuildIconDefine before any handler can run, then hooks up
		// the network handlers.
		for (int i = 0; i < GuildIconDefine.Length; i++)
		{
			mGuildIconList[i] = GuildIconDefine[i];
		}
		RegisterMsgHandle();
	}
	
	/// <summary>
	/// Advances the two cooldowns by frame time. Each one resets its counter when it expires, so
	/// the next lock starts again from 0.
	/// </summary>
	void Update()
	{
		if (isCreateCD)
		{
			interCreateTime += Time.deltaTime;
			if (interCreateTime >= createCDTime)
			{
				interCreateTime = 0.0f;
				isCreateCD = false;
			}
		}

		if(isGetGiftCD)
		{
			interGetGiftTime += Time.deltaTime;
			if (interGetGiftTime >= getGiftCDTime)
			{
				interGetGiftTime = 0.0f;
				isGetGiftCD = false;
			}
		}
	}
	
	void OnDestroy()
	{
		// Removes every handler added in RegisterMsgHandle so the network layer holds no delegate
		// to a destroyed component. The two lists must be kept in step.
		UnRegisterMsgHandle();
	}
	#endregion

	#region 消息句柄注册
	
	void RegisterMsgHandle()
	{
		// Each handler is paired with one message id. The sign reply is not in this list because
		// HandleSignReq registers it for each request.
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_ID_RSP, HandleGuildIdRsp);
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_CFG_RSP, HandleGuildCfgRsp);
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_LIST_RSP, HandleRecommendGuildRsp);
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_HR_RSP, HandleGuildHROperationRsp);
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_HR_NOTIFY, HandleGuildHROperationNotify);
		
		//创建公会
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_NEW_CREATE_GUILD_RSP, HandleCreateGuildRsp);
		
		//自身公会详情
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_DETAIL_RSP, HandleSelfGuildInfoRsp);
		
		//总排行公会
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_RANK_LIST_RSP, HandleAllRankGuildRsp);
		
		//修改公会
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_MANAGMENT_GUILD_RSP, HandleManagermentGuildRsp);
		//修改公会 通知
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_MANAGMENT_GUILD_NOTIFY, HandleManagermentGuildNotify);
		
		//查看公会日志
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_LOG_RSP, HandleLogViewDataRsp);
		
		//查看成员信息
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_MEMBER_RSP, HandleSelfGuildMemberInfoRsp);

		//花费钻石通知成员
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_EXPEND_DIAMOND_RSP, HandleQueryGuildExpendDiamondRsp);
		//匹配战后通知成员
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_MATCH_FIGHT_RSP, HandleQueryGuildMatchFightRsp);
		//公会活跃度通知
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_LIVENESS_CHANGE_NOTIFY, HandleGuildLivenessChange);
		//公会成员贡献度改变通知
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_LIVENESS_CHANGE_NOTIFY, HandleGuildMemberLivenessChange);
		
		//成员扩容
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_DILATATION_RSP, HandleGuildDilatationRsp);
		//成员扩容成功通知
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_DILATATION_NOTIFY, HandleGuildDilatationNotify);

		//获取自己公会的PVP排行详细信息
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_RANK_DETAIL_RSP, HandleSelfRankDetailRsp);

		//读取java活跃度礼包配置
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_LIVENESS_GIFT_CFG_RSP, HandleGuildLivenessGiftCfgRsp);
		//获取活跃度礼包返回
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_GET_LIVENESS_GIFT_RSP, HandleGetGiftRsp);
	}
	
	void UnRegisterMsgHandle()
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_ID_RSP, HandleGuildIdRsp);
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_CFG_RSP, HandleGuildCfgRsp);
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_LIST_RSP, HandleRecommendGuildRsp);
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_HR_RSP, HandleGuildHROperationRsp);
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_HR_NOTIFY, HandleGuildHROperationNotify);
		
		//创建公会
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_NEW_CREATE_GUILD_RSP, HandleCreateGuildRsp);
		//自身公会详情
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_DETAIL_RSP, HandleSelfGuildInfoRsp);
		
        //总排行公会
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_RANK_LIST_RSP, HandleAllRankGuildRsp);
		
		//修改公会
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_MANAGMENT_GUILD_RSP, HandleManagermentGuildRsp);
		//修改公会 通知
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_MANAGMENT_GUILD_NOTIFY, HandleManagermentGuildNotify);
		
		//查看公会日志
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_LOG_RSP, HandleLogViewDataRsp);
		//查看成员信息
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_MEMBER_RSP, HandleSelfGuildMemberInfoRsp);

		//花费钻石通知成员
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_EXPEND_DIAMOND_RSP, HandleQueryGuildExpendDiamondRsp);

		//匹配战后通知成员
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_MATCH_FIGHT_RSP, HandleQueryGuildMatchFightRsp);

		//公会活跃度通知
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_LIVENESS_CHANGE_NOTIFY, HandleGuildLivenessChange);
		//公会成员贡献度改变通知
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_LIVENESS_CHANGE_NOTIFY, HandleGuildMemberLivenessChange);
		//成员扩容
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_DILATATION_RSP, HandleGuildDilatationRsp);

		//成员扩容成功通知
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_DILATATION_NOTIFY, HandleGuildDilatationNotify);

		//获取自己公会的PVP排行详细信息
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_QUERY_GUILD_RANK_DETAIL_RSP, HandleSelfRankDetailRsp);
		//读取java活跃度礼包配置
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_LIVENESS_GIFT_CFG_RSP, HandleGuildLivenessGiftCfgRsp);
		//获取活跃度礼包返回
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_GET_LIVENESS_GIFT_RSP, HandleGetGiftRsp);
	}
	#endregion

	#region 工会配置读取

	/// <summary>
	/// Asks for the server-side guild limits. HandleGuildCfgRsp applies them.
	/// </summary>
	public void HandleGuildCfgReq()
	{
		CSQueryGuildCfgReq msg = new CSQueryGuildCfgReq();
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_CFG_REQ, msg);
	}

	public bool HandleGuildCfgRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_CFG_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildCfgRsp msgId = " + msgId + " is not match.");
			return false;
		}
		// Every handler below reads its body from the CSMsgBody field that matches its id, after
		// confirming the id. A null body is logged and reported as false to the network layer.
		CSQueryGuildCfgRsp rsp = pkg.stQueryGuildCfgRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildCfgRsp stQueryGuildCfgRsp is null.");
			return false;
		}

		// Overwrites the static globals that HandleCreateGuildReq and CheckDilatationRedPoint
		// read. It fires a synchronous event, so listeners run before this method returns.
		Global_Create_UseDiamonds = rsp.iCreateGuildGemConsum;
		Global_Create_UseGolds = rsp.iCreateGuildGoldConsum;
		Global_Apply_Guild_Limit = rsp.iApplyGuildDailyLimit;
		Global_Guild_AcceptApply_limit = rsp.iApplyGuildMemberLimit;
		Gloabl_Create_UseLevel = rsp.iCreateGuildLevelLimit;
		Global_MembetNum_Limit = rsp.iGuildMemberNumLimit;
		Global_DilatationNum_PerCard = rsp.iDilatationNumPerCard;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GuildEventDefs.Event_Guild_GetCfg_Done, null, null); //工会配置更新
		return true;
	}
	#endregion

	#region 扩容

	/// <summary>
	/// num is sent as it is, with no local check against item count or member limits.
	/// </summary>
	public void HandleGuildDilatationReq(int num)
	{
		CSGuildDilatationReq msg = new CSGuildDilatationReq();
		msg.iNum = num;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_DILATATION_REQ, msg);
	}

	public bool HandleGuildDilatationRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_DILATATION_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildDilatationRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildDilatationRsp rsp = pkg.stGuildDilatationRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildDilatationRsp stGuildDilatationRsp is null.");
			return false;
		}

		// A non-zero error number is shown as its popup text and leaves the member cap unchanged.
		if (rsp.iEno != 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return false;
		}

		if(mSelfGuildDetailInfo != null)
		{
			// On success the reply's iNum becomes the new member cap, and the event carries it.
			// The matching notice below passes null as the event argument instead.
			mSelfGuildDetailInfo.nMaxMemberNum = rsp.iNum;
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_UPDATE_NUM, rsp.iNum, null); //工会成员数量更新
		}
		return true;
	}

	public bool HandleGuildDilatationNotify(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_DILATATION_NOTIFY)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildDilatationNotify msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildDilatationNotify rsp = pkg.stGuildDilatationNotify;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildDilatationNotify stGuildDilatationNotify is null.");
			return false;
		}

		if (mSelfGuildDetailInfo != null)
		{
			// Applies a capacity change made by another member. The event argument is null, so
			// listeners must read nMaxMemberNum themselves.
			mSelfGuildDetailInfo.nMaxMemberNum = rsp.iNum;
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_UPDATE_NUM, null, null); //工会成员数量更新
		}
		return true;
	}

	#endregion

	#region 请求公会ID
	public void HandleGuildIdReq()
	{
		CSQueryGuildIDReq msg = new CSQueryGuildIDReq();
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_ID_REQ, msg);
	}

	public bool HandleGuildIdRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_ID_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildIdRsp msgId = " + msgId + " is not match.");
			return false;
		}
		// The open flag is set and its event fired before the body and error checks. Even a failed
		// id reply marks guild features as open.
		isGuildOpen = true;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_OPEN_SET, null, null); //工会 开关设置
		CSQueryGuildIDRsp rsp = pkg.stQueryGuildIDRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildIdRsp stQueryGuildIDRsp is null.");
			return false;
		}

		if (rsp.iEno != 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return false;
		}
		
		if (rsp.ullGuildID >= 0)
		{
			// Resets all caches to the reply's guild id and passes isClearOpen false so the open
			// flag set above survives.
			RefreshRoleEnterData(rsp.ullGuildID, false);
		}

		// For a real guild id, fetches detail and members unless they are already marked as
		// loaded. Both flags were just cleared by RefreshRoleEnterData, so in practice both
		// requests go out.
		if (rsp.ullGuildID > 0 && !isGetSelfDetailInfo)
		{
			HandleSelfGuildInfoReq();
		}

		if (rsp.ullGuildID > 0 && !isGetMemberInfo)
		{
			HandleSelfGuildMemberInfoReq();
		}
		
		return true;
	}
    #endregion

	#region 公会HR消息
	public bool HandleGuildHROperationRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_HR_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildHROperationRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildHRRsp rsp = pkg.stGuildHRRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildHROperationRsp stGuildHRRsp is null.");
			return false;
		}

		// One reply type carries every HR operation, and chOperation chooses which part of
		// stDataRsp is meaningful. Unknown operations are ignored but still report true.
		switch (rsp.chOperation)
		{
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_APPLY_JOIN_GUILD):
				HandleApplyJoinGuildRsp(rsp.stDataRsp.stApplyForJoinGuildRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_QUERY_APPLY_LIST):
				HandleApplyListRsp(rsp.stDataRsp.stQueryApplyListRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_QUERY_APPLY_GUILD_LIST):
				HandleApplyGuildListRsp(rsp.stDataRsp.stQueryApplyGuildListRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_FIRE_ROLE):
				HandleMemberFiredRsp(rsp.stDataRsp.stGuildMemberFiredRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_APPOINTMENT):
				HandleMemberAppointmentRsp(rsp.stDataRsp.stGuildMemberAppointmentRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_AGREE_APPLY):
				HandleAddApplyRoleRsp(rsp.stDataRsp.stConfirmJoinApplyRsp);
				break;
			case ((sbyte)GuildHROperation.GUILD_HR_OPT_LEAVE_GUILD):
				HandleLeaveGuildRsp(rsp.stDataRsp.stLeaveGuildRsp);
				break;
		}
		return true;
	}

	public bool HandleGuildHROperationNotify(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_HR_NOTIFY)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildHROperationNotify msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildHRNotify rsp = pkg.stGuildHRNotify;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildHROperationNotify stGuildHRNotify is null.");
			return false;
		}

		if (rsp.stDataNotify == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildHROperationNotify stGuildHRNotify.stDataNotify is null.");
			return false;
		}

		switch (rsp.chOperation)
		{
			// Both JOIN and APPLY_JOIN_GUILD go to HandleHRApplyJoinGuildNotify. Overload
			// resolution picks the version by argument type: a confirmed joiner's full details or
			// a new applicant.
			case (sbyte)GuildHROperation.GUILD_HR_OPT_JOIN:
				HandleHRApplyJoinGuildNotify(rsp.stDataNotify.stJoinGuildNotify);
				break;
			case (sbyte)GuildHROperation.GUILD_HR_OPT_APPLY_JOIN_GUILD:
				HandleHRApplyJoinGuildNotify(rsp.stDataNotify.stApplyForJoinGuildNotify);
				break;
			case (sbyte)GuildHROperation.GUILD_HR_OPT_FIRE_ROLE:
				HandleHRMemberFiredNotify(rsp.stDataNotify.stGuildMemberFiredNotify);
				break;
			case (sbyte)GuildHROperation.GUILD_HR_OPT_APPOINTMENT:
				HandleHRMemberAppointmentNotify(rsp.stDataNotify.stGuildMemberAppointmentNotify);
				break;
			case (sbyte)GuildHROperation.GUILD_HR_OPT_LEAVE_GUILD:
				HandleHRLeaveGuildNotify(rsp.stDataNotify.stLeaveGuildNotify);
				break;
			case (sbyte)GuildHROperation.GUILD_HR_OPT_AGREE_APPLY:
				HandleHRConfirmJoinNotify(rsp.stDataNotify.stConfirmJoinApplyNotify);
				break;
		}
		return true;
	}
	#endregion

	#region 请求推荐公会列表消息
	//keyword:搜索关键字
	public void HandleRecommendGuildReq(string keyword = null)
	{
		CSQueryGuildListReq msg = new CSQueryGuildListReq();

		// A null or empty keyword leaves szKeyWord unset and asks for the plain recommended list.
		// Otherwise the keyword is sent as a search.
		if (!string.IsNullOrEmpty(keyword))
		{
			msg.szKeyWord = FTableMgr.StringToBytes(keyword);
		}
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_LIST_REQ, msg);
	}

	public bool HandleRecommendGuildRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_LIST_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleRecommendGuildRsp msgId = " + msgId + " is not match.");
			return false;
		}

		CSQueryGuildListRsp rsp = pkg.stQueryGuildListRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleRecommendGuildRsp stQueryGuildListRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleRecommendGuildRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}

		FFileLogger.Log("[FGuildManager]：HandleRecommendGuildRsp Receive Netmessage.");
		// The list is rebuilt from scratch on each successful reply, so guilds missing from it
		// disappear.
		mRecommendGuild.Clear();
		// Stops at whichever is smaller, the declared count or the array length. Example: iNum 10
		// with 8 entries reads 8.
		for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
		{
			GuildSummary info = rsp.astGuildList[i];
			if (info == null) continue;

			FDebug.Log("[FGuildManager]：HandleRecommendGuildRsp RecommendList index=" + i + " UID=" + info.ullID);

			// For a repeated guild id, the first entry wins and later ones are only logged.
			if (mRecommendGuild.ContainsKey(info.ullID))
			{
				FFileLogger.LogWarning("[FGuildManager]：HandleRecommendGuildRsp ullID = " + info.ullID + " is Repeat.");
			}
			else
			{

				FGuildSummaryInfo tempInfo = new FGuildSummaryInfo();
				tempInfo.ullID = info.ullID;
				tempInfo.strName = FTableMgr.BytesToString(ref info.szName);
				tempInfo.nLevel = (int)info.dwRank;
				tempInfo.nActivity = (int)info.dwLiveness;
				tempInfo.nIconIndex = info.bBadge;
				tempInfo.nMaxMemberNum = (int)info.dwMaxMemberNum;
				tempInfo.nMemberCount = info.wMemberCount;
				tempInfo.nState = info.bJoinState;
				// nJoinState comes from the cached applications: 0 when none exists, 3 when that
				// application is in REVIEW state, 2 for any other state. mApplyGuildList should be
				// loaded first; HandleApplyGuildListRsp also patches these values if it arrives
				// later.
				if (IsHaveApplyGuild(info.ullID))
				{
					if (getApplyGuildState(info.ullID) == (int)GuildApplyState.REVIEW)
					{
						tempInfo.nJoinState = 3;
					}
					else
					{
						tempInfo.nJoinState = 2;
					}
				}
				else
				{
					tempInfo.nJoinState = 0;
				}
				tempInfo.strSlogon = FTableMgr.BytesToString(ref info.szSlogon);
				tempInfo.ullCaptainRoleID = info.ullCaptainRoleID;
				tempInfo.strCaptainName = FTableMgr.BytesToString(ref info.szCaptainName);
				mRecommendGuild[info.ullID] = tempInfo;
			}
		}
		// Marks the list as loaded and fires the list event asynchronously.
		isGetRecommendGuild = true;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_LIST_UPDATE, null, null);
		return true;
	}
	#endregion

	#region 申请的公会列表
	/// <summary>
	/// chFlag 0 asks for the player's own outgoing applications. The reply comes back through the
	/// HR reply switch.
	/// </summary>
	public void HandleApplyGuildListReq()
	{
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_QUERY_APPLY_GUILD_LIST;
		CSQueryApplyGuildListReq data = new CSQueryApplyGuildListReq();
		data.chFlag = 0;
		msg.stDataReq.stQueryApplyGuildListReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	public void HandleApplyGuildListRsp(CSQueryApplyGuildListRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyGuildListRsp CSQueryApplyGuildListRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyGuildListRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		
		FFileLogger.Log("[FGuildManager]：HandleApplyGuildListRsp Receive Netmessage.rsp.GuildList.length:" +rsp.astGuildList.Length);
		// Replaces the outgoing applications. Entries for guilds already in the recommend list get
		// nJoinState updated in the same pass: 2 for INIT, 3 for REVIEW. AGREE is only logged.
		mApplyGuildList.Clear();
		for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
		{
			mApplyGuildList.Add(rsp.astGuildList[i]);
			if (mRecommendGuild.ContainsKey(rsp.astGuildList[i].ullGuildID))
			{
				if (rsp.astGuildList[i].chState == (int)GuildApplyState.INIT)
				{
					mRecommendGuild[rsp.astGuildList[i].ullGuildID].nJoinState = 2;
				}
				else if (rsp.astGuildList[i].chState == (int)GuildApplyState.REVIEW)
				{
					mRecommendGuild[rsp.astGuildList[i].ullGuildID].nJoinState = 3;
				}
				else if (rsp.astGuildList[i].chState == (int)GuildApplyState.AGREE)
				{
					FFileLogger.Log("[FGuildManager]:HandleApplyGuildListRsp rsp.astGuildList[i].chState is GUILD_APPLY_STATE_AGREE! i:" + i);
				}
			}
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_LIST_UPDATE, null, null);
	}
	#endregion

	#region 申请加入公会消息
	public void HandleApplyJoinGuildReq(ulong guildID)
	{
		// Applying is only allowed for guilds currently in the recommend list. Other ids are
		// logged and dropped without sending anything.
		if (!mRecommendGuild.ContainsKey(guildID))
		{
			FFileLogger.LogWarning("[FGuildManager]:HandleApplyJoinGuildReq guildID=" + guildID + " does not exist at RecommendList.");
			return;
		}
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_APPLY_JOIN_GUILD;
		CSApplyForJoinGuildReq data = new CSApplyForJoinGuildReq();
		data.ullGuildID = guildID;
		msg.stDataReq.stApplyForJoinGuildReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	private void HandleApplyJoinGuildRsp(CSApplyForJoinGuildRsp rsp)
	{

		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyJoinGuildRsp stApplyForJoinGuildRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyJoinGuildRsp rspEno = " + rsp.iEno);
			// If the guild is full, the recommend entry's nState becomes 2 and that one item is
			// redrawn.
			if (rsp.iEno == CSDefine.ERR_GUILD_MEMBER_NUM_FULL && mRecommendGuild.ContainsKey(rsp.ullGuildID))
			{
				mRecommendGuild[rsp.ullGuildID].nState = 2;
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_LIST_ITEM_UPDATE, rsp.ullGuildID, null);
			}
			// If the guild no longer exists, it is removed from the recommend list and the whole
			// list redrawn. The popup below shows only when the table gives that error a type.
			if (rsp.iEno == CSDefine.ERR_GUILD_HAS_NOT_EXIST && mRecommendGuild.ContainsKey(rsp.ullGuildID))
			{
				mRecommendGuild.Remove(rsp.ullGuildID);
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_LIST_UPDATE, null, null);
			}
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}

		// The application waits for approval: the entry is marked applied (nJoinState 2) and a
		// pending record with state 0 is added or replaced, so later list replies see it.
		if (rsp.bResult == protocolMacros.GUILD_JOIN_RESULT_AUDIT)
		{
			if (mRecommendGuild.ContainsKey(rsp.ullGuildID))
			{
				mRecommendGuild[rsp.ullGuildID].nJoinState = 2;
			}

			GuildApplyInfo tempApply = new GuildApplyInfo();
			tempApply.chState = 0;
			tempApply.ullGuildID = rsp.ullGuildID;
			tempApply.ullTime = 0;
			AddApplyGuildListAdd(tempApply);
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_LIST_ITEM_UPDATE, rsp.ullGuildID, null);
		}
		else if (rsp.bResult == protocolMacros.GUILD_JOIN_RESULT_SUCCESS)
		{
			if (FFrontEndHUD.Instance != null)
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_AUTO_JOIN), FPopMsgMgr.TIME_COMMON_SHORT);
			if (FFEStateManager.Instance != null)
			{
				FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
				if ((curState is FFEGuildRecomListState) || (curState is FFEGuildDialogState))
				{
					isFired = false;
					//加入工会完成
					FFEStateManager.Instance.ResetState(typeof(FFEGuildPanelState));
				}
			}
		}
		else
		{
			FFileLogger.Log("[FGuildManager] HandleApplyJoinGuildRsp rsp.bResult is Wrong:" + rsp.bResult);
		}
	}

	/// <summary>
	/// Upserts by guild id: an existing record for the same guild is replaced in place, otherwise
	/// the new one is appended. This keeps one record per guild.
	/// </summary>
	private void AddApplyGuildListAdd(GuildApplyInfo guildapply)
	{
		if (guildapply == null)
		{
			return;
		}
		if (mApplyGuildList != null)
		{
			for (int i = 0; i < mApplyGuildList.Count; i++)
			{
				if (mApplyGuildList[i] != null)
				{
					if (mApplyGuildList[i].ullGuildID == guildapply.ullGuildID)
					{
						mApplyGuildList[i] = guildapply;
						return;
					}
				}
			}
		}
		mApplyGuildList.Add(guildapply);
	}

	private void HandleHRApplyJoinGuildNotify(CSJoinGuildNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.Log("[FGuildManager]HandleHRApplyJoinGuildNotify CSJoinGuildNotify is null!");
			return;
		}
		if (rsp.stMemberDetail == null)
		{
			FFileLogger.Log("[FGuildManager]HandleHRApplyJoinGuildNotify rsp.stMemberDetail is null!");
			return;
		}
		
		// A non-zero cached id means the player is already in a guild, so the notice is about
		// someone else joining and their full details are stored.
		if (mSelfGuildDetailInfo.ullID > 0)
		{
			FGuildMemberInfo tempInfo = new FGuildMemberInfo();
			tempInfo.ullRoleID = rsp.stMemberDetail.ullRoleID;
			tempInfo.strName = FTableMgr.BytesToString(ref rsp.stMemberDetail.szName);
			tempInfo.nLevel = rsp.stMemberDetail.wLevel;
			tempInfo.nActivity = (int)rsp.stMemberDetail.dwLiveness;
			tempInfo.iWeekActivity = (int)rsp.stMemberDetail.dwWeeklyLiveness;
			tempInfo.iDailyLiveness = (int)rsp.stMemberDetail.dwDailyLiveness;
			tempInfo.nTitle = rsp.stMemberDetail.chPosition;
			tempInfo.nSignDate = rsp.stMemberDetail.dwSignDate;
			tempInfo.weaponResId = rsp.stMemberDetail.iWeaponResId;
			tempInfo.weaponQuality = rsp.stMemberDetail.bWeaponQuality;
			tempInfo.headImageUrl = FTableMgr.BytesToString(ref rsp.stMemberDetail.szHeadImgUrl);
			tempInfo.nFirePower = rsp.stMemberDetail.iFirePower;
			tempInfo.nVipLevel = rsp.stMemberDetail.iVipLevel;
            tempInfo.nbattlePower = rsp.stMemberDetail.iCombatPower;
			tempInfo.bPlatVip = rsp.stMemberDetail.chPlatVip;
            tempInfo.sysTitleID = rsp.stMemberDetail.iTitleId;
			//下载成员头像
			MSDKUserMgr.Instance.AddInfo(tempInfo.ullRoleID.ToString(), false, null, null, tempInfo.headImageUrl);
			
			// Re-sent details replace the existing entry. Only a new member increases
			// nMemberCount, so duplicate notices do not inflate the count.
			if (mMemberInfos.ContainsKey(rsp.stMemberDetail.ullRoleID))
			{
				mMemberInfos[rsp.stMemberDetail.ullRoleID] = tempInfo;
			}
			else
			{
				mMemberInfos.Add(tempInfo.ullRoleID, tempInfo);
				mSelfGuildDetailInfo.nMemberCount++;
			}
			
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
			// A joiner who was on the pending list is removed from it so the approval panel drops
			// them.
			if (mApplyListMembers.ContainsKey(rsp.stMemberDetail.ullRoleID))
			{
				mApplyListMembers.Remove(rsp.stMemberDetail.ullRoleID);
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE, null, null);
			}
		}
		else if (rsp.stMemberDetail.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
		{
			if (FFrontEndHUD.Instance != null)
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_AUTO_JOIN), FPopMsgMgr.TIME_COMMON_SHORT);
			mSelfGuildDetailInfo.ullID = rsp.stMemberDetail.ullGuildID;
			if (FFEStateManager.Instance != null)
			{
				FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
				if ((curState is FFEGuildRecomListState) || (curState is FFEGuildDialogState))
				{
					//加入工会完成
					if (FFrontEndHUD.Instance._guildListPanel != null)
					{
						FFrontEndHUD.Instance.GuildListPanel.Close();
					}
					isFired = false;
					FFEStateManager.Instance.ResetState(typeof(FFEGuildPanelState));
				}
			}
		}
	}

	private void HandleHRMemberFiredNotify(CSGuildMemberFiredNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.Log("[FGuildManager]HandleHRMemberFiredNotify CSGuildMemberFiredNotify is null!");
			return;
		}
		if (rsp.iEno != 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		if (rsp.ullRoleID == 0)
		{
			FFileLogger.Log("[FGuildManager]HandleHRMemberFiredNotify rsp.ullRoleID is 0!");
			return;
		}
		// Another member was fired. The list is only edited once the member list has been loaded,
		// so a partial cache is left alone.
		if (rsp.ullRoleID != FGlobalPlayerData.Instance.PlayerGid)
		{
			if (isGetMemberInfo == true)
			{
				if (mMemberInfos.ContainsKey(rsp.ullRoleID))
				{
					mMemberInfos.Remove(rsp.ullRoleID);
					mSelfGuildDetailInfo.nMemberCount--;
				}
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
			}
		}
		else
		{
			// The player was fired: all guild caches reset to id 0 with the open flag kept,
			// isFired is set, and the leave event lets screens close.
			RefreshRoleEnterData(0, false);
			isFired = true;
			if (FFrontEndHUD.Instance != null)
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_BEEN_FIRED), FPopMsgMgr.TIME_COMMON_SHORT);
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_LEAVE, null, null);
		}
	}

	private void HandleHRConfirmJoinNotify(CSGuildConfirmJoinApplyNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.Log("[FGuildManager]HandleHRConfirmJoinNotify CSGuildConfirmJoinApplyNotify is null!");
			return;
		}
		if (rsp.ullRoleID == 0)
		{
			FFileLogger.Log("[FGuildManager]HandleHRConfirmJoinNotify rsp.ullRoleID is 0!");
			return;
		}
		// Agree and disagree both remove the applicant from the pending list, because the request
		// has been settled either way. Any other result value is ignored.
		if (rsp.bResult == protocolMacros.GUILD_CONFIRM_APPLY_DISAGREE)
		{
			RemoveApplyListByItem(rsp.ullRoleID);
		}
		else if (rsp.bResult == protocolMacros.GUILD_CONFIRM_APPLY_AGREE)
		{
			RemoveApplyListByItem(rsp.ullRoleID);
		}
	}

	private void HandleHRLeaveGuildNotify(CSLeaveGuildNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.Log("[FGuildManager]HandleHRLeaveGuildNotify CSLeaveGuildNotify is null!");
			return;
		}
		if (rsp.ullRoleID == 0)
		{
			FFileLogger.Log("[FGuildManager]HandleHRLeaveGuildNotify rsp.ullRoleID is 0!");
			return;
		}
		// Only another member's departure is handled here. The player's own leave goes through
		// HandleLeaveGuildRsp.
		if (rsp.ullRoleID != FGlobalPlayerData.Instance.PlayerGid)
		{
			if (isGetMemberInfo == true)
			{
				if (mMemberInfos.ContainsKey(rsp.ullRoleID))
				{
					mMemberInfos.Remove(rsp.ullRoleID);
					mSelfGuildDetailInfo.nMemberCount--;
				}
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
			}
		}
	}

	private void HandleHRApplyJoinGuildNotify(CSApplyForJoinGuildNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.Log("[FGuildManager] HandleHRApplyJoinGuildNotify CSApplyForJoinGuildNotify is null!");
			return;
		}
		if (rsp.ullRoleID == 0)
		{
			FFileLogger.Log("[FGuildManager] HandleHRApplyJoinGuildNotify rsp.ullRoleID is 0");
			return;
		}
		if (rsp.stDetail == null)
		{
			FFileLogger.Log("[FGuildManager] HandleHRApplyJoinGuildNotify rsp.stDetail is null");
			return;
		}
		// New applicants are only recorded while the player is in a guild. The entry is keyed by
		// role id, so a repeat application overwrites the earlier one.
		if (mSelfGuildDetailInfo.ullID > 0)
		{
			if (mApplyListMembers == null)
			{
				mApplyListMembers = new Dictionary<ulong, FGuildMemberInfo>();
			}
			FGuildMemberInfo info = new FGuildMemberInfo();
			info.ullRoleID = rsp.stDetail.ullRoleID;
			info.strName = FTableMgr.BytesToString(ref rsp.stDetail.szName);
			info.nLevel = rsp.stDetail.wLevel;
			info.dwTime = rsp.stDetail.ullTime;
			mApplyListMembers[info.ullRoleID] = info;
			FFileLogger.Log("[FGuildManager]:HandleHRApplyJoinGuildNotify mApplyListMembers[data.ullRoleID] Notify info.ullRoleID is:" + info.ullRoleID);
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE, null, null);
		}
	}

	private void HandleHRMemberAppointmentNotify(CSGuildMemberAppointmentNotify rsp)
	{


		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleHRMemberAppointmentNotify CSGuildMemberAppointmentNotify is null.");
			return;
		}
		// Updates the member's title if that member is cached. The redraw event fires even when
		// the member is missing.
		if (mMemberInfos.ContainsKey(rsp.ullRoleID))
		{
			if (mMemberInfos[rsp.ullRoleID] != null)
			{
				mMemberInfos[rsp.ullRoleID].nTitle = rsp.chPosition;
			}
		}
		else
		{
			FFileLogger.LogError("[FGuildManager]:HandleHRMemberAppointmentNotify rsp.ullRoleID is not in mMemberInfos!");
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
	}
	#endregion

	#region 成员信息消息
	public void HandleSelfGuildMemberInfoReq()
	{
		CSQueryGuildMemberReq msg = new CSQueryGuildMemberReq();
		FFileLogger.Log("[FGuildManager]:HandleSelfGuildMemberInfoReq");
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_MEMBER_REQ, msg);
	}

	public bool HandleSelfGuildMemberInfoRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_MEMBER_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildMemberInfoRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSQueryGuildMemberRsp rsp = pkg.stQueryGuildMemberRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildMemberInfoRsp stQueryGuildMemberRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildMemberInfoRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}

		if (rsp.astMemberList == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildMemberInfoRsp rsp.astMemberList is null.");
			return false;
		}

		// A negative or zero count is rejected before the cache is touched, so the previous member
		// list and flag stay as they were.
		if (rsp.iNum < 0)
		{
			FFileLogger.Log("[FGuildManager]:HandleSelfGuildMemberInfoRsp rsp.iNum < 0.");
			return false;
		}

		if (rsp.iNum == 0)
		{
			FFileLogger.LogError("FGuildManager::HandleSelfGuildMemberInfoRsp() rsp.iNum is 0");
			return false;
		}

		FFileLogger.Log("FGuildManager::HandleSelfGuildMemberInfoRsp() rsp.iNum：" + rsp.iNum);
		// Clears and sets the flag before the loop, so the list counts as loaded even if some
		// entries are null and skipped.
		mMemberInfos.Clear();
		isGetMemberInfo = true;
		// The loop runs up to iNum without comparing it to astMemberList.Length.
		for (int i = 0; i < rsp.iNum; i++)
		{
			if (rsp.astMemberList[i] == null) continue;
			FGuildMemberInfo info = new FGuildMemberInfo();
			info.ullRoleID = rsp.astMemberList[i].ullRoleID;
			info.strName = FTableMgr.BytesToString(ref rsp.astMemberList[i].szName);
			info.nLevel = rsp.astMemberList[i].wLevel;
			info.nActivity = (int)rsp.astMemberList[i].dwLiveness;
			info.iWeekActivity = (int)rsp.astMemberList[i].dwWeeklyLiveness;
			info.iDailyLiveness = (int)rsp.astMemberList[i].dwDailyLiveness;
			info.nTitle = rsp.astMemberList[i].chPosition;
			info.nSignDate = rsp.astMemberList[i].dwSignDate;
			info.weaponResId = rsp.astMemberList[i].iWeaponResId;
			info.weaponQuality = rsp.astMemberList[i].bWeaponQuality;
			info.headImageUrl = FTableMgr.BytesToString(ref rsp.astMemberList[i].szHeadImgUrl);
			info.nbattlePower = rsp.astMemberList[i].iCombatPower;
			info.nVipLevel = rsp.astMemberList[i].iVipLevel;
			info.nFirePower = rsp.astMemberList[i].iFirePower;
			info.bPlatVip = rsp.astMemberList[i].chPlatVip;
            info.sysTitleID = rsp.astMemberList[i].iTitleId;
			
			//下载成员头像
			MSDKUserMgr.Instance.AddInfo(info.ullRoleID.ToString(), false, null, null, info.headImageUrl);
			
			if (mMemberInfos.ContainsKey(rsp.astMemberList[i].ullRoleID))
			{
				mMemberInfos[rsp.astMemberList[i].ullRoleID] = info;
			}
			else
			{
				mMemberInfos.Add(info.ullRoleID, info);
			}
		}
		
		// Each member's head image was queued by AddInfo in the loop. One DownloadPics call then
		// starts them as a batch.
		MSDKUserMgr.Instance.DownloadPics(null);
		// Overwrites the player's own entry with local weapon and level data, which may be newer
		// than the server list. This must run after the list is filled.
		RefreshMyselfMember();
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
		return true;
	}
	#endregion

	#region 工会详情消息
	public void HandleSelfGuildInfoReq()
	{
		CSQueryGuildDetailReq msg = new CSQueryGuildDetailReq();
		// Version 0 asks for the full detail record.
		msg.dwVersion = 0;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_DETAIL_REQ, msg);
	}

	public bool HandleSelfGuildInfoRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_DETAIL_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildInfoRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSQueryGuildDetailRsp rsp = pkg.stQueryGuildDetailRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildInfoRsp stQueryGuildDetailRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildInfoRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}
		if (rsp.stDetail == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfGuildInfoRsp rsp.stDetail is null.");
			return false;
		}

		// Copies the whole detail record over the existing object, keeping the same object
		// reference. Other code keeps reading mSelfGuildDetailInfo, not a copy.
		isGetSelfDetailInfo = true;
		mSelfGuildDetailInfo.ullID = rsp.stDetail.ullID;
		mSelfGuildDetailInfo.strName = FTableMgr.BytesToString(ref rsp.stDetail.szName);
		mSelfGuildDetailInfo.strSlogon = FTableMgr.BytesToString(ref rsp.stDetail.szSlogon);
		mSelfGuildDetailInfo.nLevel = (int)rsp.stDetail.dwRank;
		mSelfGuildDetailInfo.nIconIndex = rsp.stDetail.bBadge;
		mSelfGuildDetailInfo.nJoinState = rsp.stDetail.bJoinState;
		mSelfGuildDetailInfo.nJoinReviewLevel = rsp.stDetail.wLevelLimit;
		mSelfGuildDetailInfo.nMaxMemberNum = (int)rsp.stDetail.dwMaxMemberNum;
		mSelfGuildDetailInfo.nMemberCount = rsp.stDetail.wMemberCount;
		mSelfGuildDetailInfo.nActivity = (int)rsp.stDetail.dwLiveness;
		mSelfGuildDetailInfo.strAnnouncement = FTableMgr.BytesToString(ref rsp.stDetail.szAnnouncement);
		// The two daily limits come from the reply itself, not from stDetail.
		mSelfGuildDetailInfo.iDailyLivenessLimit = rsp.iDailyLivenessLimit;
		mSelfGuildDetailInfo.dwDailyLiveness = (int)rsp.stDetail.dwDailyLiveness;
		mSelfGuildDetailInfo.iDailyMemberLivenessLimit = rsp.iMemberDailyLivenessLimit;

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
		return true;
	}
	#endregion

	#region 创建公会消息
	public void HandleCreateGuildReq(string name, string slogon, int state, int icon, GuildCreateCoinType coinType)
	{
		// While a create request is on cooldown, further calls return with no message.
		if (isCreateCD) return;

		//公会名称为空时
		if (string.IsNullOrEmpty(name))
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_NAME_EMPTY), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		//钻石不足时
		if (coinType == GuildCreateCoinType.Diamond && FGlobalPlayerData.Instance.Diamond < Global_Create_UseDiamonds)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_DIAMOND_UNENOUGH), Global_Create_UseDiamonds), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		//金币不足时
		if (coinType == GuildCreateCoinType.Gold && FGlobalPlayerData.Instance.Gold < Global_Create_UseGolds)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_GOLD_UNENOUGH), Global_Create_UseGolds), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}

		//等级不足时
		int gid = FRoleManager.Instance.GetActiveRoleGID();
		FTempRoleData tempRole = FRoleManager.Instance.FindSingleRoleData(gid);
		// The level check is skipped when the active role's data cannot be found.
		if (tempRole != null && tempRole.level < Gloabl_Create_UseLevel)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_LEVEL_UNENOUGH), Gloabl_Create_UseLevel), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		
		// An empty slogan is replaced by the popup text DefaultSlogonTipsId before sending.
		if (string.IsNullOrEmpty(slogon))
		{
			slogon = FTableMgr.Instance.GetPopMsgStr(DefaultSlogonTipsId);
		}
		
		CSNewCreateGuildReq msg = new CSNewCreateGuildReq();
		msg.szName = FTableMgr.StringToBytes(name);
		msg.szSlogon = FTableMgr.StringToBytes(slogon);
		msg.bBadge = (byte)icon;
		msg.bJoinState = (byte)state;
		msg.bConsumType = (byte)coinType;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_NEW_CREATE_GUILD_REQ, msg);
		// The cooldown starts only after all checks pass and the request is sent. A rejected
		// request does not lock the button.
		isCreateCD = true;
	}

	public bool HandleCreateGuildRsp(ushort msgId, ref CSMsgBody pkg)
	{
		// The cooldown is cleared before anything else, so even a mismatched or failed reply
		// unlocks creating.
		isCreateCD = false;
		interCreateTime = 0.0f;
		if (msgId != CSDefine.CS_MSG_NEW_CREATE_GUILD_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleCreateGuildRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSNewCreateGuildRsp rsp = pkg.stNewCreateGuildRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleCreateGuildRsp stNewCreateGuildRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleCreateGuildRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}

		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.SUCCESS_GUILD_CREATE), FPopMsgMgr.TIME_COMMON_SHORT);
		// Stores the new guild id, closes the guild list panel and moves to the guild panel.
		// isFired is cleared so old kick state does not show.
		mSelfGuildDetailInfo.ullID = rsp.ullGuildID;
		//创建公会完成
		if (FFrontEndHUD.Instance._guildListPanel != null)
		{
			FFrontEndHUD.Instance.GuildListPanel.Close();
		}
		isFired = false;
		FFEStateManager.Instance.ResetState(typeof(FFEGuildPanelState));
		return true;
	}    
	#endregion

	#region 获取自己公会的PVP排行详细信息
	//nType==2:获取自己公会的PVP排行详细信息
	//nType==3:获取自己公会的自由模式排行详细信息
	public void HandleSelfRankDetailReq(int nType)
	{
		protocol.CSQueryGuildRankDetailReq req = new protocol.CSQueryGuildRankDetailReq();
		// The request needs the player's guild id. Nothing is sent without the detail object.
		if (mSelfGuildDetailInfo == null)
		{
			return;
		}
		req.ullId = mSelfGuildDetailInfo.ullID;
		req.chFlag = (sbyte)nType;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_RANK_DETAIL_REQ, req);
	}

	public bool HandleSelfRankDetailRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_RANK_DETAIL_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfRankDetailRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSQueryGuildRankDetailRsp rsp = pkg.stQueryGuildRankDetailRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfRankDetailRsp stQueryGuildRankDetailRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSelfRankDetailRsp rspEno = " + rsp.iEno);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return false;
		}
		// PVP and free-move replies fill separate maps and scores. Other flag values only fire the
		// update event.
		if (rsp.chFlag == (sbyte)GuildRankType.TypePVP)
		{
			pvpScore = rsp.iTotalScore;
			mPvpMemberInfos.Clear();
			// Indices past the array length are skipped, so a count larger than the array is
			// tolerated. Each entry is keyed by member id, so a repeated id keeps the later entry.
			for (int i = 0; i < rsp.iNum; i++)
			{
				if (rsp.astGuildRankDetail.Length > i)
				{
					FGuildMemberInfo pvpInfo = new FGuildMemberInfo();
					pvpInfo = SwitchRankMemberToMemberInfo(pvpInfo, rsp.astGuildRankDetail[i], i);
					if (pvpInfo != null)
					{
						mPvpMemberInfos[pvpInfo.ullRoleID] = pvpInfo;
					}
				}
			}
		}
		else if (rsp.chFlag == (sbyte)GuildRankType.TypeFreeMove)
		{
			freemoveScore = rsp.iTotalScore;
			mFreemoveMemberInfos.Clear();
			for (int i = 0; i < rsp.iNum; i++)
			{
				if (rsp.astGuildRankDetail.Length > i)
				{
					FGuildMemberInfo freemoveInfo = new FGuildMemberInfo();
					freemoveInfo = SwitchRankMemberToMemberInfo(freemoveInfo, rsp.astGuildRankDetail[i], i);
					if (freemoveInfo != null)
					{
						mFreemoveMemberInfos[freemoveInfo.ullRoleID] = freemoveInfo;
					}
				}
			}
		}

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_SELF_RANK_DETAIL_UPDATE, null, null);
		return true;
	}

	/// <summary>
	/// Copies the rank row into info and records its position. A null info or data returns info
	/// unchanged.
	/// </summary>
	private FGuildMemberInfo SwitchRankMemberToMemberInfo(FGuildMemberInfo info, CSGuildRankDetail data, int i = 0)
	{
		if (info == null)
		{
			return info;
		}
		if (data == null)
		{
			return info;
		}

		info.ullRoleID = data.ullMemberId;
		info.strName = FTableMgr.BytesToString(ref data.szMemberName);
		// The single iRankScore fills both score fields, because the caller's map (PVP or free
		// move) decides which one is meaningful.
		info.pvpRankScore = data.iRankScore;
		info.freeMoveRankScore = data.iRankScore;
		info.rankIndex = i;
		return info;
	}
	#endregion
	
	#region 获取排行公会信息
	public void HandleAllRankGuildReq(int nType)
	{
		CSQueryGuildRankListReq msg = new CSQueryGuildRankListReq();
		msg.chFlag = (sbyte)nType;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_RANK_LIST_REQ, msg);
	}

	public bool HandleAllRankGuildRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_RANK_LIST_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAllRankGuildRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSQueryGuildRankListRsp rsp = pkg.stQueryGuildRankListRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAllRankGuildRsp stQueryGuildRankListRsp is null.");
			return false;
		}

		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAllRankGuildRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}

		List<ulong> guildIdList = new List<ulong>();
		// The reply's chFlag chooses the target map. TypeSelf, TypePVP and TypeFreeMove have their
		// own maps, and every other value goes to the total ranking. Each branch clears its map
		// and sets its flag first.
		if (rsp.chFlag == (sbyte)GuildRankType.TypeSelf)
		{
			// The property setter also records the current guild level for the staleness check.
			isGetSelfRankGuilds = true;
			mSelfRankGuilds.Clear();
			for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
			{
				CSGuildRankInfo info = rsp.astGuildList[i];
				if (info == null) continue;

				FDebug.Log("[FGuildManager]：HandleAllRankGuildRsp RecommendList index=" + i + " UID=" + info.ullId);

				// For a repeated guild id, the first row wins.
				if (mSelfRankGuilds.ContainsKey(info.ullId))
				{
					FFileLogger.LogWarning("[FGuildManager]：HandleAllRankGuildRsp ullID = " + info.ullId + " is Repeat.");
				}
				else
				{

					FGuildSummaryInfo tempinfo = new FGuildSummaryInfo();
					tempinfo = CopyRankInfoToSummaryInfo(tempinfo, info, i);
					if (tempinfo != null)
					{
                        // A captain with a head image URL is queued for download directly. A
                        // captain without one, and with a non-zero id, is collected so the URL can
                        // be asked for in one batch below.
                        string url = tempinfo.headImageUrl;
						if (url != null && url.Length > 0)
						{
                            //下载公会头像
                            MSDKUserMgr.Instance.AddInfo(tempinfo.ullCaptainRoleID.ToString(), false, null, null, tempinfo.headImageUrl);
						}
						else if (info.ullCaptainID != 0)
						{
							guildIdList.Add(info.ullCaptainID);
						}
					}
					mSelfRankGuilds[info.ullId] = tempinfo;
				}
			}
		}
		else if (rsp.chFlag == (sbyte)GuildRankType.TypePVP)
		{
			isGetPVPRankGuilds = true;
			mPVPRankGuilds.Clear();
			for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
			{
				CSGuildRankInfo info = rsp.astGuildList[i];
				if (info == null) continue;
				if (mPVPRankGuilds.ContainsKey(info.ullId))
				{
					FFileLogger.LogWarning("[FGuildManager]：HandleAllRankGuildRsp ullID = " + info.ullId + " is Repeat.");
				}
				else
				{
					FGuildSummaryInfo tempinfo = new FGuildSummaryInfo();
					tempinfo = CopyRankInfoToSummaryInfo(tempinfo, info, i);
					if (tempinfo != null)
					{
						string url = tempinfo.headImageUrl;
						if (url != null && url.Length > 0)
						{
							//下载公会头像
							MSDKUserMgr.Instance.AddInfo(tempinfo.ullCaptainRoleID.ToString(), false, null, null, tempinfo.headImageUrl);
						}
						else if (info.ullCaptainID != 0)
						{
							guildIdList.Add(info.ullCaptainID);
						}
					}
					mPVPRankGuilds[info.ullId] = tempinfo;
				}
			}
		}
		else if (rsp.chFlag == (sbyte)GuildRankType.TypeFreeMove)
		{
			isGetFreeMoveRankGuilds = true;
			mFreeMoveRankGuilds.Clear();
			for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
			{
				CSGuildRankInfo info = rsp.astGuildList[i];
				if (info == null) continue;
				if (mFreeMoveRankGuilds.ContainsKey(info.ullId))
				{
					FFileLogger.LogWarning("[FGuildManager]：HandleAllRankGuildRsp ullID = " + info.ullId + " is Repeat.");
				}
				else
				{
					FGuildSummaryInfo tempinfo = new FGuildSummaryInfo();
					tempinfo = CopyRankInfoToSummaryInfo(tempinfo, info, i);
					if (tempinfo != null)
					{
						string url = tempinfo.headImageUrl;
						if (url != null && url.Length > 0)
						{
							//下载公会头像
							MSDKUserMgr.Instance.AddInfo(tempinfo.ullCaptainRoleID.ToString(), false, null, null, tempinfo.headImageUrl);
						}
						else if (info.ullCaptainID != 0)
						{
							guildIdList.Add(info.ullCaptainID);
						}
					}
					mFreeMoveRankGuilds[info.ullId] = tempinfo;
				}
			}
		}
		else
		{
			isGetAllRankGuilds = true;
			mAllRankGuilds.Clear();
			for (int i = 0; i < rsp.iNum && i < rsp.astGuildList.Length; i++)
			{
				CSGuildRankInfo info = rsp.astGuildList[i];
				if (info == null) continue;
				if (mAllRankGuilds.ContainsKey(info.ullId))
				{
					FFileLogger.LogWarning("[FGuildManager]：HandleAllRankGuildRsp ullID = " + info.ullId + " is Repeat.");
				}
				else
				{
					FGuildSummaryInfo tempinfo = new FGuildSummaryInfo();
					tempinfo = CopyRankInfoToSummaryInfo(tempinfo, info, i);
					if (tempinfo != null)
					{
						string url = tempinfo.headImageUrl;
						if (url != null && url.Length > 0)
						{
							//下载公会头像
							MSDKUserMgr.Instance.AddInfo(tempinfo.ullCaptainRoleID.ToString(), false, null, null, tempinfo.headImageUrl);
						}
						else if (info.ullCaptainID != 0)
						{
							guildIdList.Add(info.ullCaptainID);
						}
					}
					mAllRankGuilds[info.ullId] = tempinfo;
				}
			}
		}

		// Asks for the missing captain head URLs in one request tagged GuildRank, then starts the
		// queued downloads.
		if (FGlobalPlayerData.Instance != null)
		{
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(guildIdList, UrlImageIconType.GuildRank);
		}
		MSDKUserMgr.Instance.DownloadPics(null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_RANK_LIST_UPDATE, null, null);
		return true;
	}

	/// <summary>
	/// Fills a summary from a rank row. nIndex is the row position (0 for the first), and
	/// nJoinState is forced to 0 because rank lists carry no application state.
	/// </summary>
	private FGuildSummaryInfo CopyRankInfoToSummaryInfo(FGuildSummaryInfo info, CSGuildRankInfo data, int i = 0)
	{
		if (info == null)
		{
			// A null target returns null, and a null row returns the target unfilled. The callers
			// store the result in either case.
			return null;
		}
		if (data == null)
		{
			return info;
		}

		info.ullID = data.ullId;
		info.strName = FTableMgr.BytesToString(ref data.szName);
		info.nIndex = i;
		info.nLevel = data.wLevel;
		info.nActivity = (int)data.dwLiveness;
		info.nIconIndex = data.bBadge;
		info.nMaxMemberNum = (int)data.dwMaxMemberNum;
		info.nMemberCount = data.wMemberCount;
		info.nJoinState = 0;
		info.ullCaptainRoleID = data.ullCaptainID;
		info.strCaptainName = FTableMgr.BytesToString(ref data.szCaptainName);
		info.headImageUrl = FTableMgr.BytesToString(ref data.szCaptainHeadImgUrl);
		info.iPvpScore = data.iPvpScore;
		info.iFreeMovePvpScore = data.iFreeMovePvpScore;
		return info;
	}
	#endregion

	#region 申请列表消息
	/// <summary>
	/// chFlag 0 asks for the pending applicants to the player's guild. The reply comes back through
	/// the HR reply switch.
	/// </summary>
	public void HandleApplyListReq()
	{
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_QUERY_APPLY_LIST;
		CSQueryApplyListReq data = new CSQueryApplyListReq();
		data.chFlag = 0;
		msg.stDataReq.stQueryApplyListReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	private void HandleApplyListRsp(CSQueryApplyListRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyListRsp stQueryApplyListRsp is null.");
			return;
		}

		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleApplyListRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		// The flag is set before rebuilding the map. For a repeated role id, the first entry is
		// kept.
		isGetApplyMembers = true;
		FFileLogger.Log("[FGuildManager]：HandleApplyListRsp Receive Netmessage.");
		mApplyListMembers.Clear();

		for (int i = 0; i < rsp.iNum && i < rsp.astPlayerList.Length; i++)
		{
			ApplyForJoinGuildPlayer info = rsp.astPlayerList[i];
			if (info == null) continue;

			FDebug.Log("[FGuildManager]：HandleApplyListRsp ApplyList index=" + i + " UID=" + info.ullRoleID);

			if (mApplyListMembers.ContainsKey(info.ullRoleID))
			{
				FFileLogger.LogWarning("[FGuildManager]：HandleApplyListRsp ullID = " + info.ullRoleID + " is Repeat.");
			}
			else
			{
				FGuildMemberInfo tempinfo = new FGuildMemberInfo();
				tempinfo.ullRoleID = info.ullRoleID;
				tempinfo.strName = FTableMgr.BytesToString(ref info.szName);
				tempinfo.nLevel = info.wLevel;
				tempinfo.dwTime = info.ullTime;
				mApplyListMembers[info.ullRoleID] = tempinfo;
				FFileLogger.Log("[FGuildManager]:HandleApplyListRsp mApplyListMembers[data.ullRoleID] data.ullRoleID is:" + info.ullRoleID);
			}
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE, null, null);
	}

	public void HandleAddApplyRoleReq(ulong ullRole, bool bAgree)
	{
		// A zero role id and a role not on the pending list are both stopped locally with a tip.
		// The second case usually means the applicant already withdrew.
		if (ullRole == 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAddApplyRoleReq ullRole is zero.");
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_APPLY_ZERO), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		if (!mApplyListMembers.ContainsKey(ullRole))
		{
			FFileLogger.LogError("[FGuildManager]:HandleAddApplyRoleReq ullRole=" + ullRole + " is exits.");
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_HAVE_CANCEL_APPLY), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_AGREE_APPLY;
		CSGuildConfirmJoinApplyReq data = new CSGuildConfirmJoinApplyReq();
		data.ullRoleID = ullRole;
		FFileLogger.Log("[FGuildManager]:HandleAddApplyRoleReq data.ullRoleID is:" + data.ullRoleID);
		// The agree flag maps to GuildConfirmType.AGREE or REJECT.
		if (bAgree)
		{
			data.bResult = (byte)GuildConfirmType.AGREE;
		}
		else
		{
			data.bResult = (byte)GuildConfirmType.REJECT;
		}
		msg.stDataReq.stConfirmJoinApplyReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	private void HandleAddApplyRoleRsp(CSGuildConfirmJoinApplyRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAddApplyRoleReq stConfirmJoinApplyRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleAddApplyRoleReq rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			// On error the applicant is removed, except when the error is ERR_GUILD_NUM_LIMIT. In
			// that case the entry stays so it can be approved once room is made.
			if (rsp.iEno != CSDefine.ERR_GUILD_NUM_LIMIT)
			{
				RemoveApplyListByItem(rsp.ullRoleID);
			}
			return;
		}

		FFileLogger.Log("[FGuildManager]：HandleAddApplyRoleReq Receive Netmessage.");
		RemoveApplyListByItem(rsp.ullRoleID);
	}

	/// <summary>
	/// Fires the apply-list event only when an entry was actually removed, so a repeat removal
	/// causes no redraw.
	/// </summary>
	private void RemoveApplyListByItem(ulong roleId)
	{
		if (mApplyListMembers == null)
		{
			return;
		}
		if (mApplyListMembers.ContainsKey(roleId))
		{
			mApplyListMembers.Remove(roleId);
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE, null, null);
		}
	}
	#endregion

	#region *开除成员*
	public void HandleMemberFiredReq(ulong ullRole)
	{
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_FIRE_ROLE;
		CSGuildMemberFiredReq data = new CSGuildMemberFiredReq();
		data.ullRoleID = ullRole;
		msg.stDataReq.stGuildMemberFiredReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	private void HandleMemberFiredRsp(CSGuildMemberFiredRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleMemberFiredRsp stGuildMemberFiredRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleMemberFiredRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		// The member count drops only if the fired member was cached. This reply fires the
		// member-list event, while the fired notice fires the self-update event.
		if (mMemberInfos.ContainsKey(rsp.ullRoleID))
		{
			mMemberInfos.Remove(rsp.ullRoleID);
			mSelfGuildDetailInfo.nMemberCount--;
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE, null, null);
	} 
	#endregion

	#region 任命消息

	public void HandleMemberAppointmentReq(ulong ullRole, int position)
	{
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_APPOINTMENT;
		CSGuildMemberAppointmentReq data = new CSGuildMemberAppointmentReq();
		data.ullMemberRoleID = ullRole;
		data.chPosition = (sbyte)position;
		msg.stDataReq.stGuildMemberAppointmentReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}

	private void HandleMemberAppointmentRsp(CSGuildMemberAppointmentRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleMemberAppointmentRsp stGuildMemberFiredRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleMemberAppointmentRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		// Sets the member's new position from the reply if that member is cached.
		if (mMemberInfos.ContainsKey(rsp.ullRoleID) && mMemberInfos[rsp.ullRoleID] != null)
		{
			mMemberInfos[rsp.ullRoleID].nTitle = rsp.chPosition;
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_SELF_UPDATE, null, null);
	}
	#endregion

	#region 退出公会请求
	public void HandleLeaveGuildReq()
	{
		CSGuildHRReq msg = new CSGuildHRReq();
		msg.chOperation = (sbyte)GuildHROperation.GUILD_HR_OPT_LEAVE_GUILD;
		CSLeaveGuildReq data = new CSLeaveGuildReq();
		// The leave request always names the current player.
		data.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
		msg.stDataReq.stLeaveGuildReq = data;

		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_HR_REQ, msg);
	}  

	public void HandleLeaveGuildRsp(CSLeaveGuildRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleLeaveGuildRsp stLeaveGuildRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleLeaveGuildRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_HAVE_LEAVE), FPopMsgMgr.TIME_COMMON_SHORT);
		// After a successful leave, all caches reset to guild id 0 with the open flag kept, so the
		// guild entry then leads to the recommend list.
		RefreshRoleEnterData(0, false);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_LEAVE, null, null); //离开公会
	}
	#endregion

	#region 公会活跃度礼包
	public void HandleGetGiftReq(int grade)
	{
		// Ignored during the 2-second gift cooldown. Otherwise the cooldown starts as the request
		// goes out.
		if (isGetGiftCD) return;
		CSGuildGetLivenessGiftReq req = new CSGuildGetLivenessGiftReq();
		req.iGrade = grade;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_GET_LIVENESS_GIFT_REQ, req);
		isGetGiftCD = true;
	}

	public bool HandleGetGiftRsp(ushort msgId, ref CSMsgBody pkg)
	{
		// The cooldown is cleared first, so any reply, even a failed one, unlocks claiming.
		isGetGiftCD = false;
		interGetGiftTime = 0.0f;
		if (msgId != CSDefine.CS_MSG_GUILD_GET_LIVENESS_GIFT_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGetGiftRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildGetLivenessGiftRsp rsp = pkg.stGuildGetLivenessGiftRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGetGiftRsp stGuildGetLivenessGiftRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGetGiftRsp rspEno = " + rsp.iEno);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			// An "already gotten" error still marks that grade as claimed, so the local state
			// matches the server. The check event then fires with a null argument, while a success
			// passes the reply.
			if (rsp.iEno == (int)CSNewErrorNo.ERR_GUILD_LIVENESS_GIFT_GOTTEN)
			{
				// 活跃度礼包已领取
				SetGiftGradeGetState(rsp.iGrade);
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_REWARD_GIFT_CHECK_GOT, null, null);
			}
			return false;
		}
		SetGiftGradeGetState(rsp.iGrade);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_REWARD_GIFT_CHECK_GOT, rsp, null);
		return true;
	}

	//是否有礼包可领取
	public bool IsHaveGettingGift()
	{
		// Returns false if the gift function is locked or forbidden, the config has not arrived,
		// or either the state or config array is missing or empty.
		if ((FGlobalMiscData.Instance.CheckFuncLock((int)(EFuncType.EFT_GUILD_GIFT)) || FGlobalMiscData.Instance.CheckFuncForbid((int)(EFuncType.EFT_GUILD_GIFT))))
		{
			return false;
		}
		if (!isGetGiftCfg)
		{
			return false;
		}
		if(guildLivenessGiftData == null || guildLivenessGiftCfg == null)
		{
			return false;
		}

		if(guildLivenessGiftData.szState == null || guildLivenessGiftCfg.astLivenessGiftCfg == null)
		{
			return false;
		}
		if(guildLivenessGiftCfg.astLivenessGiftCfg.Length <= 0)
		{
			return false;
		}

		// Thresholds are compared with the player's own daily liveness from the member list, which
		// is 0 when that list is not loaded.
		int changeAct = GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid);
		
		//判断礼包领取情况
		for (int i = 0; i < guildLivenessGiftCfg.iNum; i++)
		{
			// Config index i is grade i + 1. Example: thresholds 30, 60 and 90 with 65 earned
			// today and grade 1 claimed gives true, because grade 2 (60) is met and unclaimed.
			if (i < guildLivenessGiftCfg.astLivenessGiftCfg.Length && guildLivenessGiftCfg.astLivenessGiftCfg[i] != null)
			{
				//如果该活跃度礼包还没领取，检查其活跃度是否已满足
				if (!GetGiftGradeGetState(i + 1))
				{
					// A threshold of 0 or below never counts as claimable.
					if (guildLivenessGiftCfg.astLivenessGiftCfg[i].iLiveness > 0 && changeAct >= guildLivenessGiftCfg.astLivenessGiftCfg[i].iLiveness)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the claim states in a fresh array. Later SetGiftGradeGetState calls write only into
	/// this manager's copy.
	/// </summary>
	public void InitGuildLivenessGiftData(GuildLivenessGiftData data)
	{
		if (guildLivenessGiftData == null)
		{
			guildLivenessGiftData = new GuildLivenessGiftData();
		}

		//礼包信息为空时
		if (data == null || data.szState == null)
		{
			// Missing data gives MAX_GUILD_LIVENESS_GIFT_CFG entries, all 0, meaning nothing
			// claimed.
			guildLivenessGiftData.iNum = define.MAX_GUILD_LIVENESS_GIFT_CFG;
			guildLivenessGiftData.szState = new sbyte[guildLivenessGiftData.iNum];
			return;
		}

		// The array holds at least MAX_GUILD_LIVENESS_GIFT_CFG entries, or more if the server sent
		// more. Incoming states fill the front and the rest stay 0.
		if (data.szState.Length < define.MAX_GUILD_LIVENESS_GIFT_CFG)
		{
			guildLivenessGiftData.iNum = define.MAX_GUILD_LIVENESS_GIFT_CFG;
		}
		else
		{
			guildLivenessGiftData.iNum = data.szState.Length;
		}
		guildLivenessGiftData.szState = new sbyte[guildLivenessGiftData.iNum];
		for (int i = 0; i < data.szState.Length; i++)
		{
			if (i < guildLivenessGiftData.szState.Length)
			{
				guildLivenessGiftData.szState[i] = data.szState[i];
			}
		}
	}

	/// <summary>
	/// grade is 1-based: grade 1 writes index 0. Grade 0 or below, or a grade past the array,
	/// changes nothing.
	/// </summary>
	public void SetGiftGradeGetState(int grade)
	{
		int idx = grade - 1;
		if (idx < 0)
		{
			return;
		}
		if (guildLivenessGiftData == null)
		{
			return;
		}
		if (guildLivenessGiftData.szState == null)
		{
			return;
		}
		if (guildLivenessGiftData.szState.Length <= 0)
		{
			return;
		}
		if (guildLivenessGiftData.szState.Length - 1 < idx)
		{
			return;
		}
		guildLivenessGiftData.szState[idx] = 1;
	}

	/// <summary>
	/// Uses the same 1-based mapping. Any grade outside the array reads as not claimed, and a
	/// stored value above 0 reads as claimed.
	/// </summary>
	public bool GetGiftGradeGetState(int grade)
	{
		int idx = grade - 1;
		if (idx < 0)
		{
			return false;
		}
		if (guildLivenessGiftData == null)
		{
			return false;
		}
		if (guildLivenessGiftData.szState == null)
		{
			return false;
		}
		if (guildLivenessGiftData.szState.Length <= 0)
		{
			return false;
		}
		if (guildLivenessGiftData.szState.Length - 1 < idx)
		{
			return false;
		}
		if (guildLivenessGiftData.szState[idx] > 0)
		{
			return true;
		}
		return false;
	}

	//请求java活跃度礼包配置
	public void HandleGuildLivenessGiftCfgReq()
	{
		CSGuildLivenessGiftCfgReq req = new CSGuildLivenessGiftCfgReq();
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_LIVENESS_GIFT_CFG_REQ, req);
	}

	public bool HandleGuildLivenessGiftCfgRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_LIVENESS_GIFT_CFG_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessGiftCfgRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildLivenessGiftCfgRsp rsp = pkg.stGuildLivenessGiftCfgRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessGiftCfgRsp stGuildLivenessGiftCfgRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessGiftCfgRsp rspEno = " + rsp.iEno);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return false;
		}
		if (rsp.stGuildLivenessGiftCfg == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessGiftCfgRsp stGuildLivenessGiftCfg = null");
			return false;
		}
		// Keeps the reply's config object itself rather than a copy, then marks the config loaded
		// for IsHaveGettingGift.
		guildLivenessGiftCfg = rsp.stGuildLivenessGiftCfg;
		isGetGiftCfg = true;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_REWARD_GIFT_GET_CONFIG, null, null);
		return true;
	}
	#endregion

	#region 查看工会日志记录
	public void HandleLogViewDataReq()
	{
		CSQueryGuildLogReq msg = new CSQueryGuildLogReq();
		msg.iFlag = 0;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_QUERY_GUILD_LOG_REQ, msg);
	}

	public bool HandleLogViewDataRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_QUERY_GUILD_LOG_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleLogViewDataRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSQueryGuildLogRsp rsp = pkg.stQueryGuildLogRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleLogViewDataRsp stQueryGuildLogRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleLogViewDataRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return false;
		}

		mLogViewList.Clear();
		DateTime tempTime = DateTime.MinValue;
		// Server log times are seconds since 1970. Adding them to the local-time epoch gives local
		// dates.
		System.DateTime StartTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
		for (int i = 0; i < rsp.iNum && i < rsp.astGuildLogList.Length; i++)
		{
			int type = rsp.astGuildLogList[i].chType;
			string name = FTableMgr.BytesToString(ref rsp.astGuildLogList[i].szName);
			tempTime = StartTime.AddSeconds(rsp.astGuildLogList[i].ullTime);
			// The table template is formatted with {0} as the date and {1} as the name. The "yyy"
			// year pattern prints at least three digits, so four-digit years appear in full.
			name = string.Format(GetLogText(type), tempTime.ToString("yyy.MM.dd"), name);
			mLogViewList.Add(name);
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_LOGVIEW_SUCCESS, null, null);
		return true;
	}  
	#endregion

	#region 修改公会信息

	public bool HandleManagermentGuildRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_MANAGMENT_GUILD_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleManagermentGuildRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSManagementGuildRsp rsp = pkg.stManagementGuildRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleManagermentGuildRsp stManagementGuildRsp is null.");
			return false;
		}

		// Replies to the player's own modify requests are handled here. The notice handler below
		// applies the same changes when another member makes them.
		switch (rsp.chOperation)
		{
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_ANNOUNCEMENT):
				HandleModifyGuildAnnouncementRsp(rsp.stDataRsp.stModifyGuildAnnouncementRsp);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_SLOGON):
				HandleModifyGuildSlogonRsp(rsp.stDataRsp.stModifyGuildSlogonRsp);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_BADGE):
				HandleModifyGuildIconRsp(rsp.stDataRsp.stModifyGuildBadgeRsp);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_JOIN_STATE):
				HandleModifyGuildJoinStateRsp(rsp.stDataRsp.stModifyGuildJoinStateRsp);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_MODIFY_LEVELLIMIT):
				HandleModifyGuildLevelLimitRsp(rsp.stDataRsp.stModifyGuildLevelLimitRsp);
				break;
		}
		return true;
	}

	public bool HandleManagermentGuildNotify(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_MANAGMENT_GUILD_NOTIFY)
		{
			FFileLogger.LogError("[FGuildManager]:HandleManagermentGuildNotify msgId = " + msgId + " is not match.");
			return false;
		}
		CSManagementGuildNotify rsp = pkg.stManagementGuildNotify;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleManagermentGuildNotify stManagementGuildNotify is null.");
			return false;
		}
		switch (rsp.chOperation)
		{
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_ANNOUNCEMENT):
				HandleModifyGuildAnnouncementNotify(rsp.stDataNotify.stModifyGuildAnnouncementNotify);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_SLOGON):
				HandleModifyGuildSlogonNodify(rsp.stDataNotify.stModifyGuildSlogonNotify);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_BADGE):
				HandleModifyGuildIconNotify(rsp.stDataNotify.stModifyGuildBadgeNotify);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_JOIN_STATE):
				HandleModifyGuildJoinStateNotify(rsp.stDataNotify.stModifyGuildJoinStateNotify);
				break;
			case ((sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_MODIFY_LEVELLIMIT):
				HandleModifyGuildLevelLimitNotify(rsp.stDataNotify.stModifyGuildLevelLimitNotify);
				break;
		}
		return true;
	}

	#region 修改宣言消息
	public void HandleModfiyGuildSlogonReq(string slogon)
	{
		// An empty slogan is refused locally with a tip and nothing is sent.
		if (string.IsNullOrEmpty(slogon))
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.ERR_GUILD_SLOGON_EMPTY), FPopMsgMgr.TIME_COMMON_SHORT);
			return;
		}
		mLastModifySlogon = slogon;
		CSManagementGuildReq msg = new CSManagementGuildReq();
		msg.chOperation = (sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_SLOGON;
		CSModifyGuildSlogonReq data = new CSModifyGuildSlogonReq();
		data.szSlogon = FTableMgr.StringToBytes(slogon);
		msg.stDataReq.stModifyGuildSlogonReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_MANAGMENT_GUILD_REQ, msg);
	}

	private void HandleModifyGuildSlogonRsp(CSModifyGuildSlogonRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildSlogonRsp CSModifyGuildSlogonRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildSlogonRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		FFileLogger.Log("[FGuildManager]：HandleModifyGuildSlogonRsp Receive Netmessage.");
		// The stored slogan comes from the reply text, not from mLastModifySlogon.
		mSelfGuildDetailInfo.strSlogon = FTableMgr.BytesToString(ref rsp.szSlogon);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	private void HandleModifyGuildSlogonNodify(CSModifyGuildSlogonNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildSlogonModify CSModifyGuildSlogonNotify is null.");
			return;
		}

		mSelfGuildDetailInfo.strSlogon = FTableMgr.BytesToString(ref rsp.szSlogon);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}
	#endregion

	#region 修改公会icon

	public void HandleModifyGuildIconReq(int nIcon)
	{
		// Remembers the requested icon, because the success handler applies this cached value.
		mLastModifyIcon = nIcon;
		CSManagementGuildReq msg = new CSManagementGuildReq();
		msg.chOperation = (sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_BADGE;
		CSModifyGuildBadgeReq data = new CSModifyGuildBadgeReq();
		data.bBadge = (byte)nIcon;
		msg.stDataReq.stModifyGuildBadgeReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_MANAGMENT_GUILD_REQ, msg);
	}

	private void HandleModifyGuildIconRsp(CSModifyGuildBadgeRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildIconRsp CSModifyGuildBadgeRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger .LogError("[FGuildManager]:HandleModifyGuildIconRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}

		FFileLogger.Log("[FGuildManager]：HandleModifyGuildIconRsp Receive Netmessage.");
		// Applies the icon remembered when the request was sent. If two icon requests overlap, the
		// one sent last wins.
		mSelfGuildDetailInfo.nIconIndex = mLastModifyIcon;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	private void HandleModifyGuildIconNotify(CSModifyGuildBadgeNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildIconNotify CSModifyGuildBadgeNotify is null.");
			return;
		}

		// Another member changed the icon, so the badge carried by the notice is applied.
		mSelfGuildDetailInfo.nIconIndex = rsp.bBadge;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}
	#endregion

	#region 修改加入方式
	public void HandleModifyGuildJoinStateReq(int nState)
	{
		mLastModifyJoinState = nState;
		CSManagementGuildReq msg = new CSManagementGuildReq();
		msg.chOperation = (sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_JOIN_STATE;
		CSModifyGuildJoinStateReq data = new CSModifyGuildJoinStateReq();
		data.bJoinState = (byte)nState;
		msg.stDataReq.stModifyGuildJoinStateReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_MANAGMENT_GUILD_REQ, msg);
	}

	private void HandleModifyGuildJoinStateRsp(CSModifyGuildJoinStateRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildJoinStateRsp CSModifyGuildJoinStateRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildJoinStateRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		FFileLogger.Log("[FGuildManager]：HandleModifyGuildJoinStateRsp Receive Netmessage.");
		// Like the icon, the join state comes from the value cached at request time.
		mSelfGuildDetailInfo.nJoinState = mLastModifyJoinState;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	private void HandleModifyGuildJoinStateNotify(CSModifyGuildJoinStateNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildJoinStateNotify CSModifyGuildJoinStateNotify is null.");
			return;
		}

		mSelfGuildDetailInfo.nJoinState = rsp.bJoinState;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}
	#endregion

	#region 修改入会等级限制
	public void HandleModifyGuildLevelLimitReq(int nLevel)
	{
		mLastModifyLevelLimit = nLevel;
		CSManagementGuildReq msg = new CSManagementGuildReq();
		msg.chOperation = (sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_MODIFY_LEVELLIMIT;
		CSModifyGuildLevelLimitReq data = new CSModifyGuildLevelLimitReq();
		data.wLevelLimit = (ushort)nLevel;
		msg.stDataReq.stModifyGuildLevelLimitReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_MANAGMENT_GUILD_REQ, msg);
	}

	private void HandleModifyGuildLevelLimitRsp(CSModifyGuildLevelLimitRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildLevelLimitRsp CSModifyGuildLevelLimitRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildLevelLimitRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}
		FFileLogger.Log("[FGuildManager]：HandleModifyGuildLevelLimitRsp Receive Netmessage.");
		// The level limit is taken from the reply, so it matches what the server stored.
		mSelfGuildDetailInfo.nJoinReviewLevel = rsp.wLevelLimit;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	private void HandleModifyGuildLevelLimitNotify(CSModifyGuildLevelLimitNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildLevelLimitNotify CSModifyGuildLevelLimitNotify is null.");
			return;
		}
		mSelfGuildDetailInfo.nJoinReviewLevel = rsp.wLevelLimit;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}
	#endregion 

	#region 修改会长宣言消息
	public void HandleModifyGuildAnnouncementReq(string announcement)
	{
		mLastModifyAanncouncement = announcement;
		CSManagementGuildReq msg = new CSManagementGuildReq();
		msg.chOperation = (sbyte)GuildManagementOperate.GUILD_MANAGEMENT_OPT_ANNOUNCEMENT;
		CSModifyGuildAnnouncementReq data = new CSModifyGuildAnnouncementReq();
		data.szAnnouncement = FTableMgr.StringToBytes(announcement);
		msg.stDataReq.stModifyGuildAnnouncementReq = data;
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_MANAGMENT_GUILD_REQ, msg);
	}

	private void HandleModifyGuildAnnouncementRsp(CSModifyGuildAnnouncementRsp rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildAnnouncementRsp CSModifyGuildAnnouncementRsp is null.");
			return;
		}
		if (rsp.iEno != 0)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildAnnouncementRsp rspEno = " + rsp.iEno);
			if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			}
			return;
		}

		FFileLogger.Log("[FGuildManager]：HandleModifyGuildAnnouncementRsp Receive Netmessage.");
		// Only the announcement change shows a success tip. The other modify replies just refresh
		// the settings view.
		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(CSDefine.SUCCESS_GUILD_MODIFY_OK), FPopMsgMgr.TIME_COMMON_SHORT);
		mSelfGuildDetailInfo.strAnnouncement = FTableMgr.BytesToString(ref rsp.szAnnouncement);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	private void HandleModifyGuildAnnouncementNotify(CSModifyGuildAnnouncementNotify rsp)
	{
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleModifyGuildAnnouncementNotify CSModifyGuildAnnouncementNotify is null.");
			return;
		}

		mSelfGuildDetailInfo.strAnnouncement = FTableMgr.BytesToString(ref rsp.szAnnouncement);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
	}

	#endregion
	#endregion


	#region 签到
	public void HandleSignReq()
	{
		CSGuildMemberSignReq msg = new CSGuildMemberSignReq();
		FNetMsgManager.Instance.SendMsgToServer(CSDefine.CS_MSG_GUILD_MEMBER_SIGN_REQ, msg);

		// Removing first and then adding means repeated sign taps leave exactly one handler
		// registered.
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_SIGN_RSP, HandleSignRsp);
		FNetMsgManager.Instance.RegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_SIGN_RSP, HandleSignRsp);
	}

	private bool HandleSignRsp(ushort msgId, ref CSMsgBody pkg)
	{
		// The handler removes itself as soon as it is called, even before checking the id, so it
		// handles at most one reply per request.
		FNetMsgManager.Instance.UnRegisterMsgHandler(CSDefine.CS_MSG_GUILD_MEMBER_SIGN_RSP, HandleSignRsp);
		if (msgId != CSDefine.CS_MSG_GUILD_MEMBER_SIGN_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSignRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildMemberSignRsp rsp = pkg.stGuildMemberSignRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleSignRsp stGuildMemberSignRsp is null.");
			return false;
		}
		if (rsp.iEno != 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
			return false;
		}

		// Writes the new sign time through SelfSignTime, which stores nothing if the player's
		// member entry is not loaded. In that case IsSign keeps returning false.
		SelfSignTime = rsp.dwSignDate;
		mSelfGuildDetailInfo.nActivity = rsp.stGrowth.iLiveness;
		mSelfGuildDetailInfo.dwDailyLiveness = rsp.stGrowth.iDailyLiveness;
		mSelfGuildDetailInfo.nLevel = rsp.stGrowth.iRank;
		// The sign dialog and the player's liveness update only happen when the player's own
		// member entry is cached. The guild-level growth values above are applied either way.
		if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
		{
			signSuccessInterActivity = rsp.iLivenessChange;
			FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Sign, true);
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nActivity = rsp.stRoleLiveness.iLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iWeekActivity = rsp.stRoleLiveness.iWeeklyLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iDailyLiveness = rsp.stRoleLiveness.iDailyLiveness;
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE, FGlobalPlayerData.Instance.PlayerGid, null);
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
		return true;
	} 
	#endregion

	#region 花费钻石通知成员
	private bool HandleQueryGuildExpendDiamondRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_MEMBER_EXPEND_DIAMOND_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleQueryGuildExpendDiamondRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildMemberExpendDiamondRsp rsp = pkg.stGuildMemberExpenddiamodRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleQueryGuildExpendDiamondRsp stGuildMemberExpenddiamodRsp is null.");
			return false;
		}

		// Copies the guild growth values and, if cached, the player's own liveness totals from
		// this server push.
		mSelfGuildDetailInfo.nActivity = rsp.stGrowth.iLiveness;
		mSelfGuildDetailInfo.nLevel = rsp.stGrowth.iRank;
		mSelfGuildDetailInfo.dwDailyLiveness = rsp.stGrowth.iDailyLiveness;
		if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
		{
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nActivity = rsp.stRoleLiveness.iLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iWeekActivity = rsp.stRoleLiveness.iWeeklyLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iDailyLiveness = rsp.stRoleLiveness.iDailyLiveness;
			//更新玩家公会贡献
			if (FPVPManger.Instance != null && FPVPManger.Instance.ResultMgr != null)
			{
				// The change amounts go to the PVP result manager when one exists, so a result
				// screen can show them.
				FPVPManger.Instance.ResultMgr.guildactionChange = rsp.iLivenessChange;
				FPVPManger.Instance.ResultMgr.guildMoneyChange = rsp.iGuildMoneyChange;
			}
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE, FGlobalPlayerData.Instance.PlayerGid, null);
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
		return true;
	}
	#endregion

	#region 匹配战后通知成员
	private bool HandleQueryGuildMatchFightRsp(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_MEMBER_MATCH_FIGHT_RSP)
		{
			FFileLogger.LogError("[FGuildManager]:HandleQueryGuildMathFightRsp msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildMemberMatchFightRsp rsp = pkg.stGuildMemberMatchFightRsp;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleQueryGuildMatchFightRsp stGuildMemberMatchFightRsp is null.");
			return false;
		}
		// Same updates as the diamond notice. The liveness change here also becomes the second
		// argument of the member-list event.
		mSelfGuildDetailInfo.nActivity = rsp.stGrowth.iLiveness;
		mSelfGuildDetailInfo.nLevel = rsp.stGrowth.iRank;

		//更新玩家公会贡献
		if (FPVPManger.Instance != null && FPVPManger.Instance.ResultMgr != null)
		{
			FPVPManger.Instance.ResultMgr.guildactionChange = rsp.iLivenessChange;
			FPVPManger.Instance.ResultMgr.guildMoneyChange = rsp.iGuildMoneyChange;
		}

		mSelfGuildDetailInfo.dwDailyLiveness = rsp.stGrowth.iDailyLiveness;
		if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid))
		{
			int changeAct = rsp.iLivenessChange;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nActivity = rsp.stRoleLiveness.iLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iWeekActivity = rsp.stRoleLiveness.iWeeklyLiveness;
			mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].iDailyLiveness = rsp.stRoleLiveness.iDailyLiveness;
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE, FGlobalPlayerData.Instance.PlayerGid, changeAct);
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
		return true;
	} 
	#endregion

	#region 公会活跃度通知
	private bool HandleGuildLivenessChange(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_LIVENESS_CHANGE_NOTIFY)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessChange msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildLivenessChangeNotify rsp = pkg.stGuildLivenessChangeNotify;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildLivenessChange stGuildMemberLivenessChangeRsp is null.");
			return false;
		}
		// Only guild-wide liveness, level and daily liveness change here. Member entries are
		// untouched.
		mSelfGuildDetailInfo.nActivity = rsp.stGrowth.iLiveness;
		mSelfGuildDetailInfo.nLevel = rsp.stGrowth.iRank;
		mSelfGuildDetailInfo.dwDailyLiveness = rsp.stGrowth.iDailyLiveness;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH, null, null);
		return true;
	} 
	#endregion

	#region 公会成员贡献度改变通知
	private bool HandleGuildMemberLivenessChange(ushort msgId, ref CSMsgBody pkg)
	{
		if (msgId != CSDefine.CS_MSG_GUILD_MEMBER_LIVENESS_CHANGE_NOTIFY)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildMemberLivenessChange msgId = " + msgId + " is not match.");
			return false;
		}
		CSGuildMemberLivenessChangeNotify rsp = pkg.stGuildMemberLivenessChangeNotify;
		if (rsp == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildMemberLivenessChange stGuildMemberLivenessChangeNotify is null.");
			return false;
		}
		if (rsp.stMemberLiveness == null)
		{
			FFileLogger.LogError("[FGuildManager]:HandleGuildMemberLivenessChange stMemberLiveness is null.");
			return false;
		}

		// Only total and weekly liveness are updated; daily liveness is left as it was. The
		// activity event fires with the role id even if that member is not cached.
		if (mMemberInfos.ContainsKey(rsp.ullRoleID))
		{
			mMemberInfos[rsp.ullRoleID].nActivity = rsp.stMemberLiveness.iLiveness;
			mMemberInfos[rsp.ullRoleID].iWeekActivity = rsp.stMemberLiveness.iWeeklyLiveness;
		}

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.APPLICATION_EVENT_GUILD_MEMBER_ACTIVITY_UPDATE, rsp.ullRoleID, null);
		return true;
	} 
	#endregion

	#region 检测判断

	//是否申请过该工会
	bool IsHaveApplyGuild(ulong guild)
	{
		// Linear search of the outgoing applications by guild id.
		for (int i = 0; i < mApplyGuildList.Count; i++)
		{
			if (guild == mApplyGuildList[i].ullGuildID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the state of the first matching application, or INIT when there is none.
	/// </summary>
	int getApplyGuildState(ulong guild)
	{
		for (int i = 0; i < mApplyGuildList.Count; i++)
		{
			if (guild == mApplyGuildList[i].ullGuildID)
			{
				return mApplyGuildList[i].chState;
			}
		}
		return (int)GuildApplyState.INIT;
	}
	#endregion


	#region 数据检索
	public void OpenGuild()
	{
		// A non-zero guild id opens the guild panel, otherwise the recommend list. The curtain
		// fade is used when the HUD has one, with a plain state switch as fallback.
		if (mSelfGuildDetailInfo.ullID > 0)
		{
			if (FFrontEndHUD.Instance.uiStageCurtain != null)
				FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEGuildPanelState));
			else
				FFEStateManager.Instance.ReplaceState(typeof(FFEGuildPanelState));
		}
		else
		{
			if (FFrontEndHUD.Instance.uiStageCurtain != null)
				FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEGuildRecomListState));
			else
				FFEStateManager.Instance.ReplaceState(typeof(FFEGuildRecomListState));
		}
	}

	/// <summary>
	/// Returns null for a guild that is not in the current recommend list.
	/// </summary>
	public FGuildSummaryInfo GetRecommonGuildInfo(ulong ullID)
	{
		if (mRecommendGuild.ContainsKey(ullID))
		{
			return mRecommendGuild[ullID];
		}
		return null;
	}

	public void SetRecommonGuildInfo(ulong ullID, int state)
	{
		// nState is only written for a non-null cached entry. Unknown ids are ignored.
		if (mRecommendGuild.ContainsKey(ullID) && mRecommendGuild[ullID] != null)
		{
			mRecommendGuild[ullID].nState = state;
		}
	}

	/// <summary>
	/// 获取工会成员信息
	/// </summary>
	public FGuildMemberInfo GetGuildMemberInfo(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			return mMemberInfos[ullID];
		}
		return null;
	}

	/// <summary>
	/// 判断是否为工会成员
	/// </summary>
	public bool IsContainMember(ulong ullID)
	{
		// Member lookups below return 0 or null when the member list has no entry for the id. A
		// null entry is logged before 0 is returned.
		if (mMemberInfos == null)
		{
			return false;
		}
		if (mMemberInfos.ContainsKey(ullID))
		{
			return true;
		}
		return false;
	}



	/// <summary>
	/// 获取工会排行成员信息
	/// </summary>
	public FGuildMemberInfo GetRankGuildMemberInfo(ulong ullId, GuildRankType rankType = GuildRankType.TypePVP)
	{
		// Only the PVP and free-move detail maps are searched. Any other rank type returns null.
		if (rankType == GuildRankType.TypePVP)
		{
			if (mPvpMemberInfos.ContainsKey(ullId))
			{
				return mPvpMemberInfos[ullId];
			}
		}
		else if (rankType == GuildRankType.TypeFreeMove)
		{
			if (mFreemoveMemberInfos.ContainsKey(ullId))
			{
				return mFreemoveMemberInfos[ullId];
			}
		}
		return null;
	}

	/// <summary>
	/// 获取成员职位
	/// </summary>
	public int GetMemberTitle(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			if (mMemberInfos[ullID] != null)
			{
				return mMemberInfos[ullID].nTitle;
			}
			FFileLogger.Log("[FGuildManager]:GetMemberTitle mMemberInfos[ullID] is null,ullID:" + ullID);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 获取成员等级
	/// </summary>
	public int GetMemberLevel(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			if (mMemberInfos[ullID] != null)
			{
				return mMemberInfos[ullID].nLevel;
			}
			FFileLogger.Log("[FGuildManager]:GetMemberLevel mMemberInfos[ullID] is null,ullID:" + ullID);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 获取成员贡献值
	/// </summary>
	public int GetMemberHisActivity(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			if (mMemberInfos[ullID] != null)
			{
				return mMemberInfos[ullID].nActivity;
			}
			FFileLogger.Log("[FGuildManager]:GetMemberWeekActivity mMemberInfos[ullID] is null,ullID:" + ullID);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 获取周贡献值
	/// </summary>
	public int GetMemberWeekActivity(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			if (mMemberInfos[ullID] != null)
			{
				return mMemberInfos[ullID].iWeekActivity;
			}
			FFileLogger.Log("[FGuildManager]:GetMemberWeekActivity mMemberInfos[ullID] is null,ullID:" + ullID);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 获取日贡献值
	/// </summary>
	public int GetMemberDayActivity(ulong ullID)
	{
		if (mMemberInfos.ContainsKey(ullID))
		{
			if (mMemberInfos[ullID] != null)
			{
				return mMemberInfos[ullID].iDailyLiveness;
			}
			FFileLogger.Log("[FGuildManager]:GetMemberActivity mMemberInfos[ullID] is null,ullID:" + ullID);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 获取工会所有排行中相关信息
	/// </summary>
	public FGuildSummaryInfo GetRankGuildInfo(ulong ullID, GuildRankType rankType = GuildRankType.TypeAll)
	{
		// Each rank type reads only its own map, and the caller must pass the type the data was
		// fetched with. A miss returns null.
		if (rankType == GuildRankType.TypeAll && mAllRankGuilds.ContainsKey(ullID))
		{
			return mAllRankGuilds[ullID];
		}
		else if (rankType == GuildRankType.TypeSelf && mSelfRankGuilds.ContainsKey(ullID))
		{
			return mSelfRankGuilds[ullID];
		}
		else if (rankType == GuildRankType.TypePVP && mPVPRankGuilds.ContainsKey(ullID))
		{
			return mPVPRankGuilds[ullID];
		}
		else if (rankType == GuildRankType.TypeFreeMove && mFreeMoveRankGuilds.ContainsKey(ullID))
		{
			return mFreeMoveRankGuilds[ullID];
		}
		return null;
	}

	/// <summary>
	/// 获取申请角色信息
	/// </summary>
	public FGuildMemberInfo GetApplyRoleInfo(ulong ullID)
	{
		if (mApplyListMembers.ContainsKey(ullID))
		{
			return mApplyListMembers[ullID];
		}
		return null;
	}

	public int GetRankGuildActivity(ulong ullID)
	{
		// Looks first in the total ranking, then in the same-level ranking, and falls back to 0.
		if (mAllRankGuilds.ContainsKey(ullID) && mAllRankGuilds[ullID] != null)
		{
			return mAllRankGuilds[ullID].nActivity;
		}
		if (mSelfRankGuilds.ContainsKey(ullID) && mSelfRankGuilds[ullID] != null)
		{
			return mSelfRankGuilds[ullID].nActivity;
		}
		return 0;
	}

	/// <summary>
	/// 刷新玩家自己相关信息
	/// </summary>
	public void RefreshMyselfMember()
	{
		// Updates only the player's own cached entry. Nothing happens if the member list lacks it.
		if (mMemberInfos.ContainsKey(FGlobalPlayerData.Instance.PlayerGid) && mMemberInfos[FGlobalPlayerData.Instance.PlayerGid] != null)
		{
			// The member's weapon becomes the main-hand weapon from local storage. It stays
			// unchanged if the role, weapon or its detail cannot be found.
			protocol.PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
			WeaponDetail_TssSdt weaponInfo = null;
			if (playerWeaponInfo != null)
			{
				FWeaponProp weaponProp = StorageModule.Instance.GetWeaponInfo(playerWeaponInfo.iMainHandID);
				if (weaponProp != null)
				{
					weaponInfo = weaponProp.weaponDetail;
				}
			}
			if (weaponInfo != null)
			{
				mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].weaponResId = weaponInfo.iResId;
				mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].weaponQuality = weaponInfo.bQuality;
			}
			
			// The active role's level replaces the server's value when the role is found.
			int gid = FRoleManager.Instance.GetActiveRoleGID();
			FTempRoleData tempRole = FRoleManager.Instance.FindSingleRoleData(gid);
			if (tempRole != null)
			{
				mMemberInfos[FGlobalPlayerData.Instance.PlayerGid].nLevel = tempRole.level;
			}
		}
	}
	#endregion

	#region 是否已分享
	
	public bool IsSharedTodayAll()
	{
		// True only when both share kinds, 0 and 1, are recorded for today.
		if (IsSharedTodayByType(0) && IsSharedTodayByType(1))
		{
			return true;
		}
		return false;
	}

	public bool IsSharedTodayByType(int num)
	{
		string todayShareStorePath = getTodayShareStorePath(num);
		// PlayerPrefs.GetInt returns 0 for a missing key. Each new day builds a new key, so a new
		// day reads as not shared.
		int oldShareState = PlayerPrefs.GetInt(todayShareStorePath);
		if (oldShareState < 0)
		{
			oldShareState = 0;
		}
		if (oldShareState > 0)
		{
			return true;
		}
		return false;
	}

	public void SetGuildShared(int num, bool tag = true)
	{
		// Writes 1 or 0 under today's key. Keys from earlier days stay in PlayerPrefs.
		string todayShareStorePath = getTodayShareStorePath(num);
		if (tag)
		{
			PlayerPrefs.SetInt(todayShareStorePath, 1);
		}
		else
		{
			PlayerPrefs.SetInt(todayShareStorePath, 0);
		}
	}
	
	//分享存储路径
	string getTodayShareStorePath(int num)
	{
		string temNum = string.Empty;
		if (num == 0)
		{
			temNum = "fri";
		}
		else
		{
			temNum = "spa";
		}
		DateTime time = getDateTime();
		// Key is "GuildShare" + year + month + day with no zero padding, then "fri" for kind 0 or
		// "spa" for any other kind, then the tutorial gid string. The mark is therefore per day,
		// per kind and per that id.
		string todayShareStorePath = "GuildShare" + time.Year.ToString() + time.Month.ToString() + time.Day.ToString() + temNum + FGlobalMiscData.gTutorialGIDStr;
		return todayShareStorePath;
	}	
	
	public DateTime getDateTime()
	{
		UInt32 now = FGlobalPlayerData.Instance.NowServerTime;
		DateTime tempTime = DateTime.MinValue;
		// Turns the server's seconds-since-1970 clock into a local DateTime.
		tempTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(now);
		return tempTime;
	}
	#endregion
	
	/// <summary>
	/// Comparison for sorting member ids. The first argument with the HR position returns -1 before
	/// any other test, then the second argument with HR returns 1. Equal positions are ordered by
	/// weekly activity, highest first. Among different positions, CareerChairman comes next, and
	/// all other pairs compare equal.
	/// </summary>
	public static int CompareMemberSort(ulong a, ulong b)
	{
		if (a == b)
		{
			return 0;
		}
		int aTitle = Instance.GetMemberTitle(a);
		int bTitle = Instance.GetMemberTitle(b);
		if (aTitle == (int)MemberGuildPosition.HR)
		{
			return -1;
		}
		if (bTitle == (int)MemberGuildPosition.HR)
		{
			return 1;
		}
		if (aTitle == bTitle)
		{
			// Example: two members with the same position and weekly activity of 80 and 50 give
			// -1, so the 80 sorts first.
			int aAct = Instance.GetMemberWeekActivity(a);
			int bAct = Instance.GetMemberWeekActivity(b);
			if (aAct > bAct)
			{
				return -1;
			}
			if (aAct < bAct)
			{
				return 1;
			}
			return 0;
		}
		if (aTitle == (int)MemberGuildPosition.CareerChairman)
		{
			return -1;
		}
		if (bTitle == (int)MemberGuildPosition.CareerChairman)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// 活跃度比较，降序
	/// </summary>
	public static int CompareByRoleId(ulong a, ulong b)
	{
		if (a == b)
		{
			return 0;
		}
		// Descending sort of guild ids by activity taken from the rank maps. Example: activity 500
		// versus 300 returns -1, so the 500 guild comes first. Guilds in neither map count as 0.
		int aAct = Instance.GetRankGuildActivity(a);
		int bAct = Instance.GetRankGuildActivity(b);
		if (bAct > aAct)
		{
			return 1;
		}
		if (aAct > bAct)
		{
			return -1;
		}
		return 0;
	}

	//日志红点
	public bool CheckLogRedPoint()
	{
		// Goes through Instance rather than this. It is true only when the player holds a position
		// other than 0 and at least one applicant is pending.
		if (Instance.mApplyListMembers == null)
		{
			return false;
		}
		if (Instance.SelfGuildJob == 0)
		{
			// 非会长不显示
			return false;
		}
		return Instance.mApplyListMembers.Count > 0;
	}

	//扩容红点
	public bool CheckDilatationRedPoint()
	{
		if (mSelfGuildDetailInfo == null)
		{
			return false;
		}
		if (FGlobalMiscData.Instance.CheckFuncLock((int)(EFuncType.EFT_GUILD_DILATATION)) || FGlobalMiscData.Instance.CheckFuncForbid((int)(EFuncType.EFT_GUILD_DILATATION)))
		{
			return false;
		}
		// The red point needs both room below the server member cap and at least one expansion
		// item in storage. A locked or forbidden function hides it.
		if (mSelfGuildDetailInfo.nMaxMemberNum < Global_MembetNum_Limit)
		{
			if (StorageModule.Instance.GetItemCount(ResGlobal.GUILD_DILATATION_ITEMID) > 0)
			{
				return true;
			}
		}
		return false;
	}
}
