/*
 * Builds and queries the welfare menu for the lobby. GetWelfareMenuList clears one shared list and
 * refills it in a fixed order: the week/month card, the CD card, server activities type by type,
 * the haul-back entry and, outside app review, a third-game coupon entry. Several of these entries
 * are built on the client with ids declared as constants here. "New" markers compare activity ids
 * against a "|"-separated id list in server-side user data, which StoreWelfareActivityToLocal
 * writes and CheckNewAct reads; the week/month card uses task state plus a PlayerPrefs flag
 * instead. The class also formats reward-type and duration strings and schedules activity refresh
 * requests through Unity's Invoke.
 */
using protocol;
using System.Collections.Generic;
using System;
using UnityEngine;


public class FWelfareMgr : MonoBehaviour
{
	/// <summary>
	/// Ids for entries built on the client rather than read from server activities. CheckNewAct and
	/// FWelfareMenuItem.RefreshNewGo compare against WEEK_MONTH_CARD_ACT_ID directly.
	/// </summary>
	public const int    MIDAS_CZFZ_ACT_ID = -2;
	public const int    WEEK_MONTH_CARD_ACT_ID = -3;
	/// <summary>
	/// Used as the chType of the synthesized week/month card entry. FWelfareMenuItem tests menuType
	/// against the same value, 111.
	/// </summary>
	public const int    WEEK_MONTH_CARD_TYPE_ID = 111;
	public const int 	GOLD_GEM_CARD_ID = 10111;
	public const int    HUALBACK_ID = 10112;
	public const int    CD_KEY_ACT_ID = 10113;//原来的是0， 已经废弃（使用时不要用到，会造成其他配置错误） 改成10113由于配置冲突 10113 现已废弃
	public const int    CDCARD_ACT_ID = 10114;
	public const int    MONTH_SIGN_ACT_ID = 10115;

	/// <summary>
	/// Assigned only by InstanceInit, so Instance is null until that call and again after this
	/// component is destroyed.
	/// </summary>
	private static FWelfareMgr mInstance;
	public static FWelfareMgr Instance
	{
		get { return mInstance; }
	}

	/// <summary>
	/// Reused for every build: GetWelfareMenuList clears it and returns this same object. A list a
	/// caller kept therefore changes on the next build, including the builds triggered by
	/// IsShowNewPoint and CheckHasWelfare.
	/// </summary>
	private List<WelfareMenu>   welfareMenuList = new List<WelfareMenu>();

	[HideInInspector]
	public bool isClearWMRed = false;
	
	void Start() 
	{
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	public void InstanceInit()
	{
		mInstance = this;
	}
	
	/// <summary>
	/// Shows no red point until the player has a score record for 2001003. After that it checks the
	/// business bag and the older-goal state, and finally rebuilds the menu list and reports
	/// whether any entry is new.
	/// </summary>
	public bool IsShowNewPoint()//周末普通物品的红点			
	{
		if( !FGameRoot.Instance.levelMgr.HasScoreRecord(2001003))
		{
			return false;
		}
		
		if (FBusinessMgr.Instance.CheckActBagOpen())
		{
			return true;
		}

		if (FTaskSysMgr.Instance.CheckIsOlderGoalAward() || FTaskSysMgr.Instance.CheckIsNewStartOlderGoal())
		{
			return true;
		}

		GetWelfareMenuList();
		
		for (int i = 0; i < welfareMenuList.Count; ++i)
		{
			if(CheckNewAct(welfareMenuList[i].idipAct.id))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Always false in app review mode. Otherwise it rebuilds the menu list and reports whether the
	/// list is non-empty.
	/// </summary>
	public bool CheckHasWelfare()
	{
		if (FGlobalMiscData.Instance.isAppleReview)
		{
			return false;
		}

		return GetWelfareMenuList().Count > 0;	
	}	
	
	/// <summary>
	/// Local per-device flag for the week/month card red point, stored under "WMCardNewLocal".
	/// IsWMCardNew reads it last.
	/// </summary>
	public void ClearWMCardNewLocal()
	{
		PlayerPrefs.SetInt("WMCardNewLocal",0);
	}

	public void DoWMCardNewLocal()
	{
		PlayerPrefs.SetInt("WMCardNewLocal",1);
		isClearWMRed = true;
	}
	
	//周月卡红点
	public bool IsWMCardNew()
	{	
		//限时活动开关以及角色等级限制
		if(FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_WMCARD)||
		   FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_WMCARD))
		{
			return false;
		}
		//是否可领
		if (FTaskSysMgr.Instance.IsCanGetWeekCard()||FTaskSysMgr.Instance.IsCanGetMonthCard())
		{

			return true;
		}
		
		//当前卡状态
		if (FTaskSysMgr.Instance.IsCurWeekCard()||FTaskSysMgr.Instance.IsCurMonthCard())
		{
			return false;
		}

		//本地红点状态  从温泉玩出来的，需要设置红点
		int newLocal = PlayerPrefs.GetInt("WMCardNewLocal");
		
		if(newLocal == 1)
		{
			return true;
		}
		
		return false;
	}
	
	//红点更新（不会话菜单里的红点）
	public bool CheckNewAct(int actId)
	{
		if (actId == 0)
			return false;
		if (!FGlobalMiscData.Instance.IsInitUsrData)
			return false;
		
		if (actId == FWelfareMgr.WEEK_MONTH_CARD_ACT_ID)
		{
			return IsWMCardNew();
		}

		FGlobalMiscData data = FGlobalMiscData.Instance;
		string actList;
		String[] strList;
		int id;
		actList = (string)data.GetUserSvrData(((int)USR_DATA_FLAG.USR_DATA_FLAG_WELFARE_ACT_LIST).ToString());
		if (actList == null)
		{
			return true;
		}
		// Empty segments are skipped, and a segment that fails to parse is logged and skipped, so
		// one bad id does not stop the scan.
		strList = actList.ToString().Split('|');
		if (strList == null)
			return true;
		for (int i = 0; i < strList.Length; ++i)
		{
			if (strList[i].Equals(String.Empty))
				continue;
			try
			{
				id = Int32.Parse(strList[i]);
				if (id == actId)
					return false;
			}
			catch (Exception e)
			{
				FFileLogger.LogError(e.ToString() + " actId is invaild, actId:" + strList[i]);
			}
		}
		return true;
	}
	
	/// <summary>
	/// The call order sets the on-screen order. Each Add helper appends only entries whose activity
	/// exists and passes its own checks.
	/// </summary>
	public List<WelfareMenu> GetWelfareMenuList()
	{
		welfareMenuList.Clear();

		//周月卡置顶
		AddWelfareWeekMonthCard();
		//cd卡置顶
		AddCDCardWelfareMenuList();
		
		//下面的都是已经实现的按钮
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_COMPETITIVE_EVENTY);
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_LOGIN);
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_CONSUMPTION);
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_PROP_STORE);
		AddCZFZWelfareMenuByMidas();
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_LUCKY);		
		AddWelfareMenuListByType(WFActivityType.WFACITVITY_TYPE_LUCKTURNTABLE);		
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_DUI);
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_TOGETHER);         //好友助力赛-开服冲刺赛
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_UNIONRACE);        //好友助力赛-联盟竞速赛
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_YELLOW_DIAMOND);   //超级会员活动
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_NEWERBENEFITLADDER); //新手豪礼送不停
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_DAILYSCORE);       //每日分享登录
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_PROMOTION);        //促销	
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_SALESPROMOTION);   //限时折扣活动【精品特卖】
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_GIFT_STORE);       //礼包商城
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_NOVICE_PLAYER_GIFT_BAG);         //新手礼包
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_SUBSCRIPTION);   //预约有礼
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_COUPON_D);		//点卷
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_COUPON_C);		//代金
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_COUPON_B);		//碎片
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_CP_ACT);			//cp活动	
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_COUPON);	       //第三方自定义活动	
		AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_THIRD_CUSTOM);	//第三方自定义活动	
        AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_NEWER_INVITE);  //邀请有礼
		AddHaulBackOlderWelfareMenu();
		if (GMSDK.Instance.cdnConfig.serverInfo.isAppleReview == false)
		{
			AddWelfareMenuListCalsariaCDKey();									//CALSARIA CDKEY
		}
		
		return welfareMenuList;
	}
	
	//活动关闭时，记录本地数据
	public void StoreWelfareActivityToLocal(List<WelfareMenu> welfareMenuList)
	{
		if (welfareMenuList == null)
		{
			return;
		}
		
		String actList = String.Empty;
		
		for (int i = 0; i < welfareMenuList.Count; ++i)
		{
			actList += welfareMenuList[i].idipAct.id + "|";
		}

		actList = actList.TrimEnd('|');

		FGlobalMiscData.Instance.SetUserSvrDataDic(((int)USR_DATA_FLAG.USR_DATA_FLAG_WELFARE_ACT_LIST).ToString(), actList);
	}
	
	/// <summary>
	/// A server CD key card activity takes precedence, and only its first visible entry is added.
	/// Without one, a client entry with CDCARD_ACT_ID is built only when the business manager has
	/// CD gifts.
	/// </summary>
	void AddCDCardWelfareMenuList()
	{
		if(FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WFACTIVITY_TYPE_CDKEY_CARD)!=null)
		{
			AddWelfareMenuListByType(WFActivityType.WFACTIVITY_TYPE_CDKEY_CARD);
			return;
		}
		if (FGameRoot.Instance.businessMgr.GetCDGift().Count == 0)
		{
			return;
		}
		ActivityCfg act = new ActivityCfg();
		act.iActivityID = CDCARD_ACT_ID;
		act.chType = (int)WFActivityType.WFACTIVITY_TYPE_CDKEY_CARD;
		FIdipAct idipAct = new FIdipAct(act.iActivityID, act);
		WelfareMenu welfareMenu = new WelfareMenu(idipAct, 0, true);
		welfareMenuList.Add(welfareMenu);
	}
	
	/// <summary>
	/// Builds a month sign entry on the client with MONTH_SIGN_ACT_ID and sub 0, with no visibility
	/// check.
	/// </summary>
	void AddMonthSignInWelfareMenuList()
	{
		ActivityCfg act = new ActivityCfg();
		act.iActivityID = MONTH_SIGN_ACT_ID;
		act.chType = (int)protocol.WFActivityType.WFACTIVITY_TYPE_MONTH_SIGN;
		FIdipAct idipAct = new FIdipAct(act.iActivityID, act);
		WelfareMenu welfareMenu = new WelfareMenu(idipAct, 0);
		welfareMenuList.Add(welfareMenu);
	}

	/// <summary>
	/// The old-player-back feature must be open. With no server lucky turntable activity, a client
	/// entry with HUALBACK_ID is added only while the invite feature is open and backTime &gt; 0
	/// and backTime + sostenutoTime &gt;= server now; with backTime 1000 and sostenutoTime 600, it
	/// shows at now 1600 but not at 1601. With a server activity and the back-limit feature
	/// forbidden or locked, entries need both that open window and an open invite feature.
	/// </summary>
	public void AddHaulBackOlderWelfareMenu()
	{
		if(FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_BACK) ||
		   FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_BACK))
			return;

		FIDIPActiveBase activity = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WFACTIVITY_TYPE_LUCKTURNTABLE);
		if (activity == null || activity.listAct == null)
		{
			//count down: isHaulBackTimeOut
			if (!FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_INVITE) &&
			    !FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_INVITE))
			{
				if(FGameRoot.Instance.haulBackMgr.backTime > 0 &&
				   FGameRoot.Instance.haulBackMgr.backTime + FGameRoot.Instance.haulBackMgr.sostenutoTime >=
				   FGlobalPlayerData.Instance.NowServerTime)
				{
					ActivityCfg att = new ActivityCfg();
					att.iActivityID = HUALBACK_ID;
					att.chType = (int)WFActivityType.WFACTIVITY_TYPE_LUCKTURNTABLE;
					att.dwBeginTimeStamp = 0;
					att.dwEndTimeStamp = 0;
					FIdipAct act = new FIdipAct(att.iActivityID, att);
					welfareMenuList.Add(new WelfareMenu(act, 0));
				}
			}
			return;
		}

		//haulBack
		if(FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_BACK_LIMIT) ||
		   FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_BACK_LIMIT)) //老玩家回流限时
		{        //count down: backTime > 0 && sostenutoTime > 0 && Now < backTime + sostenutoTime
			if(FGameRoot.Instance.haulBackMgr.backTime ==0 ||
			   FGameRoot.Instance.haulBackMgr.backTime + FGameRoot.Instance.haulBackMgr.sostenutoTime <
			   FGlobalPlayerData.Instance.NowServerTime) //倒计时结束
			{
				return;
			}
			else if(FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_INVITE) ||
			        FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_OLD_PLAYERS_INVITE))			 
			{ 
				return;
			}
		}

		// Numbering follows AddWelfareMenuListByType: positions count hidden activities too, so a
		// hidden first activity leaves the next one at 2.
		for (int i=0; i<activity.listAct.Count; ++i)
		{
			if (CheckVisible(activity.listAct[i]))
			{
				welfareMenuList.Add(new WelfareMenu(activity.listAct[i], activity.listAct.Count > 1 ? i+1 : 0));
			}
		}
	}

	/// <summary>
	/// Adds every visible activity of the type. With several activities, the second argument is the
	/// 1-based position in listAct, and a single activity gets 0. Grow-goal activities also need
	/// the task manager's older-goal data, and a CD key card adds only its first entry, with 0.
	/// </summary>
	void AddWelfareMenuListByType(WFActivityType type)
	{		
		FIDIPActiveBase activity = null;
		activity = FGameRoot.Instance.idipActiveMgr.GetActivity(type);
		
		if (activity == null || activity.listAct == null)
		{
			return;
		}
		if (type == WFActivityType.WFACTIVITY_TYPE_GROWGOAL && FTaskSysMgr.Instance.dicOlderGoal == null)
			return;
		if(type == WFActivityType.WFACTIVITY_TYPE_CDKEY_CARD)
		{
			if(0<activity.listAct.Count)
			{
				if (CheckVisible(activity.listAct[0]))
				{
					welfareMenuList.Add(new WelfareMenu(activity.listAct[0], 0));
				}
			}
			return;
		}


		for (int i=0; i<activity.listAct.Count; ++i)
		{
			if (CheckVisible(activity.listAct[i]))
			{
				welfareMenuList.Add(new WelfareMenu(activity.listAct[i], activity.listAct.Count > 1 ? i+1 : 0));
			}
		}

		
	}
	
	/// <summary>
	/// A null activity or config counts as hidden; otherwise the config's visible VIP and level
	/// ranges decide.
	/// </summary>
	private bool CheckVisible(FIdipAct act)
	{
		if (act != null && act.cfg != null)
		{
			return FGlobalMiscData.CheckVipAndLevelEnable(act.cfg.chVisableMinVIPLevel, act.cfg.chVisableMaxVIPLevel, 
				act.cfg.chVisableMinLevel, act.cfg.chVisableMaxLevel);
		}
		return false;
	}

	void AddCZFZWelfareMenuByMidas()
	{
		List<FRechargeInfo> rechargeList = FGameRoot.Instance.rechargeMgr.rechargeList;
	}

	/// <summary>
	/// Appends to the shared list outside GetWelfareMenuList, so the entry lasts only until the
	/// next rebuild clears the list.
	/// </summary>
	public void AddWelfareCDKey()
	{
		ActivityCfg act = new ActivityCfg();
		act.iActivityID = CD_KEY_ACT_ID;
		FIdipAct idipAct = new FIdipAct(act.iActivityID, act);
		WelfareMenu welfareMenu = new WelfareMenu(idipAct, 0);
		welfareMenuList.Add(welfareMenu);
	}
	
	/// <summary>
	/// Skipped when the week/month card feature is forbidden or locked. The entry uses
	/// WEEK_MONTH_CARD_ACT_ID and chType 111, the values FWelfareMenuItem keys its events and "new"
	/// marker on.
	/// </summary>
	public void AddWelfareWeekMonthCard()
	{
		//限时活动开关以及角色等级限制
		if(FGlobalMiscData.Instance.CheckFuncForbid(FUNCTION_TYPE.FUNCTION_TYPE_WMCARD)||
		   FGlobalMiscData.Instance.CheckFuncLock(FUNCTION_TYPE.FUNCTION_TYPE_WMCARD))
		{
			return;
		}

		ActivityCfg act = new ActivityCfg();
		act.iActivityID = WEEK_MONTH_CARD_ACT_ID;
		act.chType = WEEK_MONTH_CARD_TYPE_ID;
		FIdipAct idipAct = new FIdipAct(WEEK_MONTH_CARD_ACT_ID, act);
		WelfareMenu welfareMenu = new WelfareMenu(idipAct, 0, false, true);
		welfareMenuList.Add(welfareMenu);
	}
	
	/// <summary>
	/// Both reward-type helpers map an enum value to its pop message. For any unknown value they
	/// log an error and return an empty string.
	/// </summary>
	public string GetXiaoHaoType(int type)
	{
		switch ((XiaoHaoAwardType)type)
		{
		case XiaoHaoAwardType.Diamond:
			return FTableMgr.Instance.GetPopMsgStr(111);
		case XiaoHaoAwardType.Gold:
			return FTableMgr.Instance.GetPopMsgStr(546);
		case XiaoHaoAwardType.Score:
			return FTableMgr.Instance.GetPopMsgStr(1120);
		default:
			FFileLogger.LogError("FWelfareAwardItem::GetChouJiangType() type is error:" + type);
			return String.Empty;
		}
	}

	public string GetChouJiangType(int type)
	{
		switch ((ChouJiangAwardType)type)
		{
		case ChouJiangAwardType.Gold:
			return FTableMgr.Instance.GetPopMsgStr(547);
		case ChouJiangAwardType.GoldTen:
			return FTableMgr.Instance.GetPopMsgStr(548);
		case ChouJiangAwardType.Diamond:
			return FTableMgr.Instance.GetPopMsgStr(549);
		case ChouJiangAwardType.DiamondTem:
			return FTableMgr.Instance.GetPopMsgStr(550);
		default:
			FFileLogger.LogError("FWelfareAwardItem::GetChouJiangType() type is error:" + type);
			return String.Empty;
		}
	}

	/// <summary>
	/// Converts seconds to text. Negative values give an empty string, 1 to 59 shows seconds, and
	/// under 3600 shows whole minutes by integer division (125 gives 2). Larger values show whole
	/// hours (7199 gives 1), and zero uses the minutes message with "0".
	/// </summary>
	public string TransTime(int time)
	{
		if (time == 0)
		{
			return string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), "0");
		}
		
		if (0 > time)
		{
			return String.Empty;
		}
		else if (60 > time)
		{
			return string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
		}
		else if (3600 > time)
		{
			return string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), (time / 60));
		}
		else
		{
			return string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), (time / 3600));
		}
	}
	
	/// <summary>
	/// Cancels any pending call, sends one request now and schedules exactly one more after 60
	/// seconds; Invoke does not repeat. The method is found by its string name, so renaming
	/// UpdateIdipAct would silently stop the scheduled call.
	/// </summary>
	public void StartUpdateIdipByTenMin()
	{
		CancelInvoke("UpdateIdipAct");
		UpdateIdipAct();
	    Invoke("UpdateIdipAct", 60f);
	}

	private void UpdateIdipAct()
	{
		FGameRoot.Instance.idipActiveMgr.HandleActityReq(WFActivityType.WFACTIVITY_TYPE_NULL);
	}
	
	/// <summary>
	/// Cancels only a call still pending from StartUpdateIdipByTenMin.
	/// </summary>
	public void StopUpdateIdipByTenMin()
	{
		CancelInvoke("UpdateIdipAct");
	}
	
	/// <summary>
	/// Builds an entry with id 0 and the third-game coupon type. FWelfareMenuItem replaces its name
	/// with the localized exchange text, and CheckNewAct returns false for id 0, so this entry
	/// never shows a "new" marker.
	/// </summary>
	void AddWelfareMenuListCalsariaCDKey()
	{
		ActivityCfg act = new ActivityCfg();
		act.iActivityID = 0;
		act.chType = (int)protocol.WFActivityType.WFACTIVITY_TYPE_THIRDGAME_COUPON;
		FIdipAct idipAct = new FIdipAct(act.iActivityID, act);
		WelfareMenu welfareMenu = new WelfareMenu(idipAct, 0);
		welfareMenuList.Add(welfareMenu);
	}
	
	
}
