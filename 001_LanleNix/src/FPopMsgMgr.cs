/*
 * Holds the pop message ids, the PopMsgCfg message description and FPopMsgMgr, the singleton that
 * routes each message to one of its views. Modal messages go through PushMsg into popMsgList,
 * sorted by priority, and are shown one at a time on popMsgBox; FPopMsgBox.Hide calls
 * HandleNextPopMsg to show the next. Item and top tips queue in topTipsList in arrival order for
 * popItemTips and are advanced by HandleNextTopTips. Wait, power and frequent-tip messages skip
 * the queues and go straight to popWait, popPowerBox and popTips. Every Show variant first moves
 * the manager to the UI camera through AdjustXform.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Integer ids grouped by feature. A value passed as strId to FPopMsgMgr.Show(int, ...) is looked
/// up with FTableMgr.Instance.GetPopMsgStr, and an id with no text is shown as an error code.
/// </summary>
public class FPopMsgID
{
    #region Login
    public const int LOGIN_CONNECT_OVERTIME         = 100001;
    public const int LOGIN_CREATEROLE_FAIL          = 100002;
    public const int LOGIN_NICKNAME_OCCUPY          = 100003;
    public const int LOGIN_ACESSTOKEN_FAIL          = 100006;

    public const int CREATE_ROLE_ERR_TIPS1          = 100100;
    public const int CREATE_ROLE_ERR_TIPS2          = 100101;
    public const int CREATE_ROLE_ERR_TIPS3          = 700178;
    
    #endregion

    #region Mopup
    public const int TOTAL_STAR_LOWER               = 308001;
    public const int LEVEL_NEED_LV_LOWER            = 308002;
    public const int MOPUP_LOCK_TIPS                = 309000;
    public const int MOPUP_VIP_LOWER                = 309002;

    public const int MOPUP_TICKET_IS_OVER1          = 400010;
    public const int MOPUP_TICKET_IS_OVER2          = 399997;
    public const int MOPUP_TICKET_BUY_VERIFY = 400047;
    #endregion


    #region PveRefreshRes
    public const int BUY_PVE_TIMES_VIP_LOWER        = 399998;
    public const int BUY_PVE_TIMES_VERIFY           = 399999;
    public const int PVE_RESETITEMS_IS_OVER         = 400000;
    #endregion

    #region BuyPower
    public const int POWER_IS_ENOUGH                = 400001;
    public const int BUY_POWER_VERIFY               = 400002;
    public const int BUY_POWER_COUNT_IS_OVER1       = 400004;
    public const int BUY_POWER_COUNT_IS_OVER2       = 399996;
    public const int POWER_IS_OVER                  = 400005;
    public const int DIAMOND_IS_OVER                = 400003;
    #endregion

    #region BuyGold
    public const int BUY_GOLD_COUNT_IS_OVER1        = 400006;
    public const int BUY_GOLD_COUNT_IS_OVER2        = 399995;
    public const int GOLD_IS_NOT_ENOUGH             = 400007;
    #endregion

  
    #region FriendPanel  
    public const int FRIEND_RECOMMFRIEND_HIREERROR  = 500019;
    public const int FRIEND_RECOMMFRIEND_HIREERROR2 = 500020;

    public const int FRIEND_SENDHEART_TITLE = 200020;
    public const int FRIEND_SENDHEART_DESC = 200021;
    public const int FRIEND_SENDHEART_QQGAMECENTER = 200022;
    public const int FRIEND_SENDHEART_QQIMAGEURL = 200023;
    public const int FRIEND_SENDHEART_WXIMAGEDATA = 200024;

    public const int FRIEND_SENDHEART_SUCCESS = 200025;

    public const int FRIEND_SENDHEART_REFUSE_STATE = 200028;
    public const int FRIEND_SENDHEART_LEAVE_TIME = 200029;
    public const int FRIEND_SENDHEART_DESC2 = 200039;

    public const int GUEST_FRIENDPANEL_CLOSE = 200001;
    public const int GUEST_RANKPANEL_TIPS = 200002;
    public const int GUEST_HIREFRIEND_TIPS = 200003;
    public const int GUEST_PVPMODE_TIPS = 200004;
    public const int GUEST_ACCOUNT_BINDING = 200005;
    public const int GUEST_ACCOUNT_RECHARGE = 200006;
    public const int GUEST_BIND_PLATOMTIPS = 200026;
    /// <summary>
    /// 点击区服选择提示
    /// </summary>
    public const int GUEST_BIND_SERVERSELECT = 200027;

    public const int GUEST_BIND_MAILUNEMPTY = 200031;

    public const int GUEST_MULTPVEMODE_TIPS = 200003;
    /// <summary>
    /// 1. 请求好友排行时距离上次刷新不足 1{%小时/%年(好友）/%周/%月} ！
    /// </summary>
    public const int RANK_FRIEND_CHGLE_HOUR = 200007;
    public const int RANK_FRIEND_CHGLE_DAY = 200008;

    public const int RANK_FRIEND_PVP_CLOSE = 200009;
    public const int RANK_FRIEND_PVP_OPEN = 200010;

    public const int RANK_AREA_CHGLE_ON = 200011;
    public const int RANK_AREA_CHGLE_DOWN = 200012;
    public const int RANK_AREA_PVP_ON_HOURS = 200013;
    public const int RANK_AREA_PVP_DOWN_HOURS = 200014;
    public const int RANK_AREA_PVP_ON_MIN = 200015;
    public const int RANK_AREA_PVP_DOWN_MIN = 200016;

    public const int RANK_FRIEND_PVP_OPEN_DAY = 200017;
    public const int RANK_FRIEND_PVP_OPEN_HOURS = 200018;
    public const int RANK_FRIEND_PVP_OPEN_MIN = 200019;

    public const int RANK_AREA_CHGLE_ON_HOURS = 200032;
    public const int RANK_AREA_CHGLE_DOWN_HOURS = 200033;
    public const int RANK_AREA_CHGLE_ON_MIN = 200034;
    public const int RANK_AREA_CHGLE_DOWN_MIN = 200035;
    public const int RANK_AREA_CHGLE_OPEN_DAY = 200036;
    public const int RANK_AREA_CHGLE_OPEN_HOURS = 200037;
    public const int RANK_AREA_CHGLE_OPEN_MIN = 200038;

    public const int STORAGE_PARTS_PRODUCETIPS = 200030;//提示材料可以合成几个车位
    #endregion

    #region 解锁物品PVP锁定提示
    public const int IDIP_FREEMOVE_PVP_LOCK = 401000;
    #endregion

    #region GM封禁世界频道提示
    public const int CHAT_WORLD_CHN_CLOSE = 700136;
    #endregion

	#region 频道消息提示
	public const int SKIN_TIPS = 700142;
	#endregion

    #region 注册王者卡提示
    public const int CARD_WEEK_BUY_TIPS = 700165;
    public const int CARD_MONTH_BUY_TIPS = 700166;
    public const int CARD_WEEK_MONTH_BUY_TIPS = 700167;
    public const int CARD_TIPS1 = 700168;
    public const int CARD_TIPS2 = 700169;
    public const int CARD_TIPS3 = 700170;
    public const int CARD_TIPS4 = 700187; // "尊敬的玩家，您的王者月卡剩余时间不满一天，请在卡片到期前及时续费！"
	public const int CARD_TIPS5 = 1000037; // "尊敬的玩家，您的王者年卡剩余时间不满一天，请在卡片到期前及时续费！"
    #endregion

    #region 挑战赛提示
    public const int CHLG_VS_ATTENTIVE_TIPS = 700171;
    public const int CHLG_VS_PREGAME_TIPS = 700172;
    public const int CHLG_VS_INGAME_TIPS = 700173;
    public const int CHLG_VS_START_TIPS = 700174;
    public const int CHLG_VS_SYSCANCEL_TIPS = 700175;
    public const int CHLG_VS_WITHDRAW_TIPS = 700176;
    public const int CHLG_VS_JION_TIPS = 700179;
    public const int CHLG_VS_QUIT_TIPS = 700180; 
    #endregion

    #region 分享提示
    public const int SHARE_CODE2D_TIPS = 700191;
    public const int SHARE_CODE_INPUT = 700192; 
    #endregion

    #region 老玩家召回
    public const int PULL_NEWER_TIPS1 = 700198;
    public const int PULL_NEWER_TIPS2 = 700199; // 召回界面的奖励描述开头
    public const int PULL_NEWER_TIPS3 = 700200; // 召回界面的奖励描述结尾
    public const int PULL_NEWER_TIPS4 = 700203; // 处于助力期间的老玩家可邀请他人获得奖励
    public const int PULL_NEWER_TIPS5 = 700204; // 可邀请时老玩家活动截止日期至
    public const int PULL_NEWER_TIPS6 = 700205; // 助力期结束时老玩家活动截止日期至
    public const int PULL_NEWER_TIPS7 = 700206; // 老玩家邀请按钮红点未满足状态时显示活动截止日期
    public const int PULL_NEWER_TIPS8 = 700211; // 召回界面已邀请第几个好友
    public const int PULL_NEWER_TIPS9 = 700212; // 召回界面里用于引导玩家第10名以后的好友开始邀请
    #endregion

    #region 强制刷新状态提示
    public const int REFRESH_FRIEND_STATE_TIPS = 700300;
    #endregion

    #region 
    public const int OnLine_Tips_ID = 700294;
    public const int In_Pass_Tips_ID = 700295;
    public const int In_TeamPve_Tips_ID = 700296;
    public const int In_Chlg_Tips_ID = 700297;
    public const int In_PVP_Tips_ID = 700298;
    public const int OffLine_Tips_ID = 700299;
    
    public const int Update_Get_Award_Tips              = 700313; // V%v开启整理更新获赠天张门票
    public const int Join_PK_Get_Award_Tips             = 700314; // 完成%n场王者对决获赠对应门票
    public const int PK_Win_Get_Award_Tips              = 700315; // 获得%n场王者对决胜利获赠对应门票
    public const int Chlg_High_Score_Award_Tips         = 700316; // 挑战赛连胜获赠天门票
    public const int Pass_Chlg_Award_Tips               = 700317; // 挑战超越赛相应得分获赠天门票
    public const int Pass_TeamPve_Award_Tips            = 700318; // 组队PVE相应难度得分
    
    public const int Update_Get_Award_Desc_Tips         = 700319; // 开启整理更新崇尚活动
    public const int Join_PK_Get_Award_Desc_Tips        = 700320; // 完成%n场王者对决
    public const int PK_Win_Get_Award_Desc_Tips         = 700321; // 获得%n场王者对决胜利
    public const int Chlg_High_Score_Award_Desc_Tips    = 700322; // 挑战赛连胜
    public const int Pass_Chlg_Award_Desc_Tips          = 700323; // 挑战超越赛相应得分
    public const int Pass_TeamPve_Award_Desc_Tips       = 700324; // 组队PVE相应难度得分
    
    public const int Update_Get_Award_Item_Desc_Tips    = 700325; // 超级门票x3BB大师召唤石BB枭雄礼盒*5    
    public const int Join_PK_Get_Award_Item_Desc_Tips   = 700326;
    public const int Prop_Give_Gift_Title               = 700492; // 赠送道具礼物前的文本提示
    public const int PK_Type_Tips1                      = 700328;
    public const int PK_Type_Tips2                      = 700329;
    public const int PK_Type_Tips3                      = 700330;
    public const int PK_Type_Tips4                      = 700331;
    public const int PK_Type_Tips5                      = 700332;
    public const int PK_Type_Tips6                      = 700333;
    public const int PK_Type_Tips7                      = 700638; // 标准模式第一局
    public const int PK_Win_Get_Award_Item_Desc_Tips    = 700327;
    public const int Chlg_High_Score_Award_Item_Desc_Tips = 700334;
    public const int Pass_Chlg_Award_Item_Desc_Tips     = 700335;
    public const int Pass_TeamPve_Award_Item_Desc_Tips  = 700336; // V1组队成员主宰之王

    public const int Team_PVE_Any_Tips                  = 700337; // V2PVE%s_%d
    public const int Team_PVE_Easy_Tips                 = 241; // 轻松_60级_上线
    public const int Team_PVE_Comm_Tips                 = 242; // 普通_70级_上线
    public const int Team_PVE_NIGHTMARE_Tips            = 243; // 精英_80级_上线
    public const int Team_PVE_HELL_Tips                 = 701; // 地狱_91级_上线

    public const int CDKey_Get_Award_Tips               = 786; // V3CDkey领取奖励
    public const int CDKey_Get_Award_Success_Tips       = 790; // 兑换码领取，领取成功提示
    public const int Please_Input_CDKey_Tips            = 791; // 请输入兑换码
    public const int CDKey_Is_Error_Tips                = 700573; // 兑换码不正确
    public const int Please_Input_Code_Tips             = 792; // 请输入验证码
    
    public const int Team_PVE_Total_Score_Title         = 700417; // V4累计门票
    public const int Team_PVE_Total_Score_Detail_Desc   = 700418; // 第一此领取奖励（还可累计%s张门票）
    public const int Team_PVE_Total_Score_Award_Desc    = 700419; // 累计门票
    
    public const int Main_Role_Upgrade_Title            = 700420; // V5主人公强化
    public const int Main_Role_Upgrade_Detail_Desc      = 700421; // 最高战力超过%n，可领取奖励
    public const int Main_Role_Upgrade_Award_Desc       = 700422; // 超级门票
    
    #endregion
    public const int DeepLink_Welfare_GuanZhu_Tips      = 787; // 关注领取（该方式不会收到客服回复）
    public const int DeepLink_Welfare_YiJian_GuanZhu_Tips= 788; // 关注领取（该方式会收到客服回复）
    public const int DeepLink_Welfare_Join_Tips         = 778; // 加群领取（该方式会收到客服回复）

    #region CDKey
    public const int Pass_LMMatch_Win_Tips              = 700457; // V8擂台赛胜场福利提示
    public const int Pass_LMRankMatch_XX_Tips           = 700459; // V7排位赛X轻松提示
    public const int Pass_LMMatch_Promotion_tips        = 700458; // V9擂台赛晋级战提示
    
    public const int Pass_LMMatch_Win_Desc              = 700451; // 胜场福利描述
    public const int Pass_LMRankMatch_XX_Desc           = 700452; // X轻松描述
    public const int Pass_LMMatch_Promotion_Desc        = 700453; // 晋级战描述
    public const int Pass_LMMatch_Win_Desc_Tips         = 700454; // 胜场福利描述提示
    public const int Pass_LMRankMatch_XX_Desc_Tips      = 700455; // X轻松描述提示
    public const int Pass_LMMatch_Promotion_Desc_Tips   = 700456; // 晋级战描述提示
    public const int Prop_Give_Gift_Desc                = 700493; // 赠送道具礼物文本内容所用的文字说明
    #endregion


	public const int DIAMOND_IS_NOT_ENOUGH_UNLOCK_PKG = 400033;

    #region 地址信息
    public const int Save_Address_Success_Tips = 700293;
    public const int Please_Input_Name = 700360;
    public const int Input_Name_Is_Too_Long = 700361;
    public const int Please_Inpue_Phone_Num = 700362;
    public const int Input_Phone_Num_Is_Too_Long = 700363;
    public const int Phone_Num_Is_Invaild = 700364;
    public const int Please_Input_Right_QQ_Num = 700365;
    public const int Please_Input_Address = 700366;
    public const int Input_Address_Is_Too_Long = 700367;
    public const int Please_Inpue_Mail_Address = 700368;
    public const int Input_Mail_Address_Is_Too_Long = 700369;
    public const int Please_Inpue_Right_Mail_Address = 700370;
    #endregion

    #region 交易市场

    public const int Apply_LM_Success_Tips_ID = 200040;
    public const int Job_Is_Too_Low = 200041;
    public const int No_Rank_Tips_ID = 200042;
    public const int Battle_Zone_Tips_ID= 700448;
    public const int Rank_Tips_ID = 200043;
    public const int Rank_Zone_Tips_ID= 200044;
    public const int Grade_Up_Tips_ID = 700462;
    public const int Grade_DinJi_Tips_ID = 700461;
    public const int God_Award_Tips_ID = 700465;
    public const int Grade_Award_Tips_ID = 700466;
    public const int Sign_Desc_Tips_ID = 200045;
    public const int Not_In_Match_Time_Tips_ID = 200046;
    public const int God_Grade_Desc_Tips_ID = 200048;
    public const int LEGEND_Grade_Desc_Tips_ID = 200047;
    public const int Today_Match_Duan_Tips_ID = 200049;
    public const int One_Tips_ID = 200050;
    public const int Two_Tips_ID = 200051;
    public const int Three_Tips_ID = 200052;
    public const int No_Ding_Ji = 930;
    #endregion
    //邮件中心
    public  const   int     Import_Mail_Tips_ID     =   782;        //系统通知
    public  const   int     Sys_Mail_Tips_ID        =   441;//系统消息
    public  const   int     Friend_Mail_Tips_ID     =   442;//好友消息
    public  const   int     Import_Mail_Send_Name_ID    =   781;//发件人落款
    public  const   int        Pop_Mail_Tips_ID            =    437;//信件提示弹框
    public  const   int     Item_Is_Full_ID         =   564;        //体力和钻石到达上限
    public  const   int     Item_Is_Near_Full_ID    =   789;        //体力和钻石即将达到上限


    #region 活动
    public const int Active_Tips_ID = 700477;
    public const int Notice_Tips_ID = 700476;
    #endregion

    #region 许愿
    public const int Award_Done_Tips_ID = 700527;
    public const int Award_Wish_Title_Tips_ID = 700528;
    public const int Award_Wish_Content_Tips_ID = 700529;
    public const int Wish_Success_Tips_ID = 700532;
    public const int Wish_Only_Can_Get_One_Tips_ID = 700535;
    public const int Award_Already_Getted_Tips_ID = 700549;
    #endregion

    #region 周年庆
    public const int Anniver_Shared_already_tips_ID = 700591;
    #endregion

    #region 日期提示
    public const int Month_Tips_ID = 700440;
    public const int Day_Tips_ID   = 700513;

    public const int Day_Tips_ID2 = 195;
    public const int Hour_Tips_ID = 199;
    public const int Min_Tips_ID = 200;
    public const int Second_Tips_ID = 198;
    #endregion
    

    public const int Mail_friend_vigor = 700569;
    public const int Mail_friend_gold = 700568;
    public const int Mail_friend_vigorandgold = 700567;


    #region 挑战赛额外奖池提示
    public const int Chlg_Drop_Box_Gold_And_Gem = 700581;
    public const int Chlg_Drop_Box_Gold = 700582;
    public const int Chlg_Drop_Box_Gem = 700583;
    public const int Chlg_Drop_Box_Gold_And_Gem_Desc = 700586;
    public const int Chlg_Drop_Box_Gold_Desc = 700587;
    public const int Chlg_Drop_Box_Gem_Desc = 700588;
    #endregion


	#region 悬赏令报名
	public const int Bounty_No_Enough_Times = 925;
	public const int Bounty_Is_Startting    = 923;
	public const int Bounty_Before_Match_Start = 924;
	public const int Bounty_Gold_Is_Not_Enough = 926;
	public const int Bounty_Gem_Is_Not_Enough = 927;
	public const int Match_Is_Not_Open = 928;
	public const int Competition_Area = 929;
	#endregion
}

/// <summary>
/// One message request. Title and button defaults are localized when the object is constructed, so
/// each Show overload only overwrites what its caller supplied.
/// </summary>
public class PopMsgCfg
{
	public POPMSG_TYPE type = POPMSG_TYPE.OK;     //弹框类型
	/// <summary>
	/// A non-zero strId makes PushMsg reject a second message with the same id while the first is
	/// still queued; 0 opts out of that check.
	/// </summary>
	public int strId = 0;
	public string content = string.Empty;
	public string title = LocalizationStrings.GetLocalizeStr("Tips");
	public string yesTxt = LocalizationStrings.GetLocalizeStr("OK"); // ok Button描述文本
	public string noTxt =  LocalizationStrings.GetLocalizeStr("Cancel"); // NO Butotn描述文本
    public string cancelText = string.Empty; // 扫码绑定cancel Button描述文本
	public string confirmText = string.Empty;// 去关注 Butotn描述文本
    /// <summary>
    /// PushMsg shows smaller values first; equal values keep arrival order.
    /// </summary>
    public int priority = 0;      //优先级
	/// <summary>
	/// Seconds handed to the wait and tip views; the tip and top-tip overloads here use 2 by
	/// default.
	/// </summary>
	public float timer = 0.0f;	   //tip持续时间
	/// <summary>
	/// FPopMsgBox calls it with true from the confirm button and false from the cancel button.
	/// </summary>
	public POPMSG_CALLBACK callBack = null;
    public bool showTutorialFinger = false;
    public ALIGN_TYPE align = ALIGN_TYPE.CENTER;
}


/// <summary>
/// Tip carrying item fields; ShowItemTips fills it and queues it through PushTopTips for
/// popItemTips.
/// </summary>
public class TopTipsCfg : PopMsgCfg
{
	public int itemType = 0;
	public int resID = 0;
	public int iComposeID = 0;
	public int revID = 0;
}

public class FPopMsgMgr : MonoBehaviour
{
    /// <summary>Seconds a short tip stays up.</summary>
    public const float TIME_COMMON_SHORT = 2f;

	public FPopMsgBox popMsgBox;
	/// <summary>
	/// Views for the non-modal message kinds; the Show overloads call them directly without
	/// queuing.
	/// </summary>
	public FPopPowerBox popPowerBox;
	public FPopTips popTips;
	public FPopWait popWait;
	public FPopItemTips popItemTips;
	/// <summary>
	/// Message on popMsgBox now; while it is non-null, PushMsg only queues.
	/// </summary>
	private PopMsgCfg curPopMsg = null;
	/// <summary>
	/// Tip on popItemTips now; plays the same role for topTipsList.
	/// </summary>
	private PopMsgCfg curTopTips = null;
	private List<PopMsgCfg> popMsgList = new List<PopMsgCfg>();
	private List<PopMsgCfg> topTipsList = new List<PopMsgCfg>();
    /// <summary>
    /// Creates the manager on demand from a Resources prefab when no instance is registered.
    /// Instantiating an active prefab runs its Awake, which sets mInstance, so Instance is checked
    /// only afterwards before ClearAll.
    /// </summary>
    public static void TryLoadRes()
    {
		if(mInstance == null)
		{
			Object res = Resources.Load("Reserved/PopMsgBox");
			if(res != null)
			{
				FPopMsgMgr.Instantiate(res);
                if( Instance != null)
			        Instance.ClearAll();
			}
		}
    }
	
	/// <summary>
	/// Set by Awake and cleared by OnDestroy. Instance returns it as is, so callers get null before
	/// TryLoadRes has run or after destruction.
	/// </summary>
	private static FPopMsgMgr mInstance;

	/// <summary>
	/// The instance.
	/// </summary>
	/// <value>The instance.</value>
	public static FPopMsgMgr Instance
	{
		get
		{
			return FPopMsgMgr.mInstance;
		}
	}
	
	//---------------------------------------
	// Instance methods
	//---------------------------------------
	void Awake()
	{
		// Registers this object as the singleton; a later instance's Awake would overwrite the
		// reference.
		FPopMsgMgr.mInstance = this;
		// The parent object is kept across scene loads, so the manager expects to sit under a
		// parent and survives with it.
		DontDestroyOnLoad(transform.parent.gameObject);

		this.Init();
	}

	void OnDestroy()
	{
		// Clearing mInstance lets TryLoadRes build a new manager later.
		curPopMsg = null;
		curTopTips = null; ;
		popMsgBox = null;
		popPowerBox = null;
		popWait = null;
		mInstance = null;
	}
	
	//初始化数据
	private bool Init()
	{
		// Without popMsgBox, Init stops before ClearAll; Awake ignores the returned false.
		if(popMsgBox == null)
		{
			FDebug.LogError("popMsgBox = null");
			return false;
		}
		
		// Resetting both current entries lets the first PushMsg and PushTopTips show immediately.
		curPopMsg = null;
		curTopTips = null;
		ClearAll();

		return true;
	}

	private void AdjustXform()
	{
		// Moves the manager to the UI camera's position with unit scale. With no camera it only
		// logs, and callers still go on to show their message.
		Camera cam = UICamera.mainCamera;
		if (cam == null)
		{
			FDebug.LogError("Not show msg box because no UICamera could be found!");
			return;
		}

		this.transform.position = cam.transform.position;
		this.transform.localScale = Vector3.one;
	}

	public void Show(PopMsgCfg msg)
	{
		// Queues a prepared config as is; its strId and priority take effect in PushMsg.
		AdjustXform();
		PushMsg(msg);
	}

	//gm tips 统一显示 OK 确定框
	public void Show(int strId, POPMSG_TYPE type = POPMSG_TYPE.OK, string title = null, POPMSG_CALLBACK callBack = null, string yesTxt = null, string noTxt = null, int priority = 0)
	{
		AdjustXform();

		PopMsgCfg msg = new PopMsgCfg();
		msg.strId = strId;
		// Text comes from the message table. An empty result becomes an error text with the id, so
		// strId 5 with no entry shows ErrorCode：5.
		msg.content = FTableMgr.Instance.GetPopMsgStr(strId);
		if (msg.content.Length <= 0)
		{//strID不存在，返回错误id
			msg.content = string.Format("ErrorCode：{0}",strId);
		}
		msg.type = type;
		msg.callBack = callBack;
		// Null arguments keep the localized defaults from PopMsgCfg.
		if(title != null)
			msg.title = title;
		if(yesTxt != null)
			msg.yesTxt = yesTxt;
		if(noTxt != null)
			msg.noTxt = noTxt;
		msg.priority = priority;

		// TIPS is redirected to the frequent-tip view for 2 seconds at (0, 0). Title, buttons,
		// callback and priority are dropped, and nothing is queued.
		if (msg.type == POPMSG_TYPE.TIPS)
		{
			Show(POPMSG_TYPE.TIPS, msg.content, 2.0f, 0.0f, 0.0f);
		}
		else
		{
			PushMsg(msg);
		}
	}
	
	//自定义内容消息显示
	public void Show(string content, POPMSG_TYPE type = POPMSG_TYPE.OK,
                    string title = null, POPMSG_CALLBACK callBack = null,
                    string yesTxt = null, string noTxt = null, int priority = 0,
                    bool showTutorialFinger = false,string cancelTxt=null, string confirmTxt=null)
	{
		AdjustXform();

		// A null content ends the call after AdjustXform has already moved the manager.
		if (content == null)
			return;
		
		// strId stays 0 here, so identical texts are not deduplicated and can queue more than
		// once.
		PopMsgCfg msg = new PopMsgCfg();
		msg.content = content;
		msg.type = type;
		msg.callBack = callBack;
		if(title != null)
			msg.title = title;
		if(yesTxt != null)
			msg.yesTxt = yesTxt;
		if(noTxt != null)
			msg.noTxt = noTxt;
		if (cancelTxt != null)
			msg.cancelText = cancelTxt;
		if(confirmTxt != null)
			msg.confirmText = confirmTxt;
		msg.priority = priority;
        msg.showTutorialFinger = showTutorialFinger;
		PushMsg(msg);
	}
	
	//弹出wait框
	public void Show(float timer, string content = null,POPMSG_CALLBACK callBack = null,bool delayRoll = false)
	{
       
		//登录过程中的waitui 不允许做任何content的修改
		if(FNetMsgManager.Instance.IsInLoginProcess() && content == string.Empty)
			return;

		// Reached unless a login is in progress and content is exactly the empty string; a null
		// content passes and keeps the default empty content.
		AdjustXform();
	
		PopMsgCfg msg = new PopMsgCfg();
		msg.type = POPMSG_TYPE.WAIT;
		msg.timer = timer;
		if(content != null)
			msg.content = content;
		// A callback is stored only for a positive timer; with timer 0 it is dropped.
		if(timer > 0.0f)
			msg.callBack = callBack;
		
		// Wait messages bypass popMsgList and go straight to popWait together with delayRoll.
		popWait.Show(msg,delayRoll);
	}
	
	//弹出体力相关框
	public void Show(POPMSG_TYPE type = POPMSG_TYPE.POWER_REJECT, POPMSG_CALLBACK callBack = null,ulong gid = 0)
	{
		AdjustXform();
		
		// Other types are ignored; gid goes to popPowerBox unchanged.
		if(type == POPMSG_TYPE.POWER_REJECT || type == POPMSG_TYPE.POWER_GIVE)
		{
			PopMsgCfg msg = new PopMsgCfg();
			msg.type = type;
			msg.callBack = callBack;
			popPowerBox.Show(msg,gid);
		}
	}
	
	//显示频繁提示
	public void Show(POPMSG_TYPE type, string content, float timer = 2.0f, float x = 0.0f, float y = 0.0f)
	{
		AdjustXform();

		// Only TIPS is shown; each call goes straight to popTips without queuing.
		if(type == POPMSG_TYPE.TIPS)
		{
			PopMsgCfg msg = new PopMsgCfg();
			msg.type = type;
			if(content != null)
				msg.content = content;
			msg.timer = timer;
			popTips.Show(msg, x,y);
		}
	}

	/// <summary>
	/// Items the tips.
	/// 专门用于显示底部道具tips
	/// </summary>
	public void ShowItemTips(string content,int itemType = 0,int resID = 0,int iComposeID = 0,int revID = 0,float timer = 2.0f)
	{
		AdjustXform();

		TopTipsCfg msg = new TopTipsCfg();
		if(content != null)
			msg.content = content;
		// Typed TIPS but queued for popItemTips, not shown by popTips.
		msg.type = POPMSG_TYPE.TIPS;
		msg.timer = timer;
		msg.itemType = itemType;
		msg.resID = resID;
		msg.iComposeID = iComposeID;
		msg.revID = revID;
		PushTopTips(msg);
	}
	
	public void ShowTopTips(string content)
	{
		AdjustXform();
		
		PopMsgCfg msg = new PopMsgCfg();
		msg.type = POPMSG_TYPE.TOP_TIPS;
		msg.timer = 2.0f;
		if(content != null)
			msg.content = content;

		// Waits behind pending item tips and shows at once only when no top tip is current.
		PushTopTips(msg);
	}
	
	public void Hide(POPMSG_TYPE type = POPMSG_TYPE.NONE)
	{
		//登录过程中的waitui 不允许隐藏
		if(FNetMsgManager.Instance.IsInLoginProcess())
		{
			// During login nothing is hidden, whatever the type, including when ClearAll calls
			// this.
			FFileLogger.LogWarning("can't hide , when in loging process!");
			return;
		}
				
		
		// Clearing the current message when the message box is hidden means the next PushMsg shows
		// right away. The queued messages are kept until HandleNextPopMsg or ClearAll.
		switch(type)
		{
		    // popMsgBox.Hide ends by calling HandleNextPopMsg, so the next queued message, if any,
		    // appears at once. While FMultiPVEConnectMgr reports isPopUIShowing, the box and
		    // curPopMsg are left as they are.
		    case POPMSG_TYPE.OK:
            case POPMSG_TYPE.OK_NO:
                    if (null == FMultiPVEConnectMgr.Instance ||  !FMultiPVEConnectMgr.Instance.isPopUIShowing)
                    {
                        curPopMsg = null;
                        popMsgBox.Hide();
                    }
		    	break;
            case POPMSG_TYPE.POWER_REJECT:
            case POPMSG_TYPE.POWER_GIVE:
			    popPowerBox.Hide();
			    break;
            case POPMSG_TYPE.TIPS:
			    popTips.Hide();
			    break;
            case POPMSG_TYPE.WAIT:
			    popWait.Hide();
			    break;
			case POPMSG_TYPE.TOP_TIPS:
				popItemTips.Hide();
				break;
            // NONE, OK_NO_CLOSE and any type without its own case hide every view, with the same
            // FMultiPVEConnectMgr condition for the message box.
            default:
                    if (null == FMultiPVEConnectMgr.Instance || !FMultiPVEConnectMgr.Instance.isPopUIShowing)
                    {
                        curPopMsg = null;
                        popMsgBox.Hide();
                    }
                popPowerBox.Hide();
                popItemTips.Hide();
			    popTips.Hide();
			    popWait.Hide();
			    break;
		}
	}

	public void ClearAll()
	{
		// Both queues are cleared after Hide returns, even when Hide did nothing because a login
		// was in progress.
		Hide(POPMSG_TYPE.NONE);
		if(popMsgList != null)
			popMsgList.Clear();
		if(topTipsList != null)
			topTipsList.Clear();
	}
	
	private void PushMsg(PopMsgCfg msg)
	{
		if (msg == null)
		{
			return;
		}
		
		// Only queued entries are compared, not curPopMsg, so an id that is on screen now can
		// still queue once more.
		if(IsExist(msg))
			return;
		
		// add a new msg by priority,the lower the earlier
		if(msg != null)
		{
			// counter ends after the last entry whose priority is not higher. Queue priorities [0,
			// 0, 5] plus a new 0 give counter 2 and [0, 0, new, 5].
			int counter = 0;
			for (int i = 0; i < popMsgList.Count; i++)
			{
				if (popMsgList[i].priority <= msg.priority)
				{
					counter++;
				}
				else
				{
					break;
				}
			}
			
			popMsgList.Insert(counter, msg);
		}

		// A newly queued message with a lower priority value never replaces the one on screen; it
		// waits for HandleNextPopMsg.
		if (curPopMsg == null && popMsgList.Count > 0)
		{
			curPopMsg = popMsgList[0];
			popMsgList.RemoveAt(0);
			// popMsgBox.Show activates the box and starts its slide-in.
			popMsgBox.Show(curPopMsg);
		}
	}

	/// <summary>
	/// 判断弹出的框信息是否已经存在
	/// </summary>
	/// <returns><c>true</c>, if exist was ised, <c>false</c> otherwise.</returns>
	/// <param name="msg">Message.</param>
	protected bool IsExist(PopMsgCfg msg)
	{
		bool retValue = false;
		for (int i=0; i < popMsgList.Count; i++)
		{
			// strId 0 never matches, so messages without an id are never rejected here.
			if( (msg.strId ==  popMsgList[i].strId) && msg.strId != 0)
			{
				retValue = true;
				break;
			}
		}
		return retValue;
	}

	/// <summary>
	/// Called from FPopMsgBox.Hide. With an empty queue curPopMsg stays null, so the next PushMsg
	/// shows immediately.
	/// </summary>
	public void HandleNextPopMsg()
	{
		curPopMsg = null;
		if (popMsgList.Count > 0)
		{
			curPopMsg = popMsgList[0];
			popMsgList.RemoveAt(0);
			popMsgBox.Show(curPopMsg);
		}
	}

	private void PushTopTips(PopMsgCfg msg)
	{
		if (msg == null)
		{
			return;
		}
		
		// do not care the priority ,just the earlier the better
		if(msg != null)
		{
			topTipsList.Add(msg);
		}
		
		if (curTopTips == null && topTipsList.Count > 0)
		{
			curTopTips = topTipsList[0];
			topTipsList.RemoveAt(0);
			popItemTips.Show(curTopTips);
		}
	}

	/// <summary>
	/// Counterpart of HandleNextPopMsg for popItemTips; until it runs, curTopTips stays set and new
	/// tips only queue.
	/// </summary>
	public void HandleNextTopTips()
	{
		curTopTips = null;
		if (topTipsList.Count > 0)
		{
			curTopTips = topTipsList[0];
			topTipsList.RemoveAt(0);
			popItemTips.Show(curTopTips);
		}
	}
}
