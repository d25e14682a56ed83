/*
 * Drives one button in the welfare menu list. SetWelfareMenuItem takes a WelfareMenu built by
 * FWelfareMgr.GetWelfareMenuList and copies its activity, sub index and flags. It then picks a
 * display name by activity type and refreshes the "new" marker, the red point and the VIP/level
 * limit labels. The stored menuType also decides which dispatcher events the item listens to while
 * enabled: type 32 listens for ENUM_IDIP_COSTMONEY, and type 111 (the chType FWelfareMgr gives the
 * week/month card entry) listens for Lobby_TaskItem_Update. Both handlers only redraw the red
 * point.
 */
using UnityEngine;

public class FWelfareMenuItem : MonoBehaviour, IEventListener
{
	public UILabel menuNameUp;
	public UILabel menuNameBack;
	public GameObject newGo;
	public GameObject redPointGo;

	public UILabel	vipLimit;
	public UILabel	levelLimit;
	public UILabel	newerLimit;
	
	public FIdipAct idipAct;
	public bool isMidas;
	[HideInInspector]
	public bool isLocal = false;
	
	/// <summary>
	/// Activity chType of the bound entry. It stays 0 until SetWelfareMenuItem runs, so an
	/// AttachEvent call before that subscribes to nothing.
	/// </summary>
	private int menuType;
	/// <summary>
	/// Any non-zero value is appended to the displayed name in parentheses.
	/// </summary>
	private int sub;

	/// <summary>
	/// Pop-message ids for month titles, indexed by month 1 to 12. GetMonthSignInTitle returns
	/// before indexing for any other month, so slot 0 is never read.
	/// </summary>
	private int[] MonthTitleDefine = {0, 414, 415, 416, 417, 418, 419, 420, 421, 422, 423, 424, 425 };
	
	/// <summary>
	/// Subscriptions follow the active state: every enable attaches, and every disable or destroy
	/// detaches, using whatever menuType holds at that moment.
	/// </summary>
	void OnEnable()
	{
		AttachEvent();
	}
	
	void OnDisable()
	{
		DetachEvent();
	}
	
	void OnDestroy()
	{
		DetachEvent();
	}
	
	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}
	
	/// <summary>
	/// Which events get attached depends only on menuType. Any type other than 32 or 111 attaches
	/// nothing, so such items never refresh from events.
	/// </summary>
	public void AttachEvent()
	{
		if (menuType == 32)
		{
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ENUM_IDIP_COSTMONEY); 
		}
		
		if(menuType == 111) //周月卡
		{
			FGameRoot.rootEventDispatcher.AttachListenerNext(this,LobbyUIEventDefs.Lobby_TaskItem_Update);
		}
	}
	
	/// <summary>
	/// Tests the same menuType values as AttachEvent so that each listener it added is removed
	/// again.
	/// </summary>
	public void DetachEvent()
	{
		if (menuType == 32)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ENUM_IDIP_COSTMONEY);
		}
		
		if(menuType == 111) //周月卡
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TaskItem_Update);
		}
	}
	
	/// <summary>
	/// Each handler rechecks menuType and only redraws the red point. The method returns false for
	/// every key.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch(key)
		{
        case FEventDefine.ENUM_IDIP_COSTMONEY://IDIP_COSTMONEY
		    {	
			    if (menuType == 32)
			    {
				    RefreshRedPointGo();
			    }
		    }break;
		 case LobbyUIEventDefs.Lobby_TaskItem_Update:
            {
			    if (menuType == 111) //周月卡
			    {
				    RefreshRedPointGo();
			    }
            }
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Precondition: welfareMenu.idipAct.cfg must be non-null, since chType is read from it right
	/// away. A null menu or activity is logged and leaves the item unchanged.
	/// </summary>
	public void SetWelfareMenuItem(WelfareMenu welfareMenu)
	{
		if (welfareMenu == null || welfareMenu.idipAct == null)
		{
			FFileLogger.LogError("FWelfareMenuItem::SetWelfareMenuItem() welfareMenu or welfareMenu.idipAct is null");
			return;
		}
		
		idipAct = welfareMenu.idipAct;
		isMidas = welfareMenu.isMidas;
		
		menuType = idipAct.cfg.chType;
		sub = welfareMenu.sub;
		isLocal = welfareMenu.isLocal;

		// The newer-limit label is hidden for every type and turned back on only in the lucky
		// turntable case below.
		if (newerLimit) newerLimit.gameObject.SetActive(false);

		string menuName = string.Empty;
		
		// Cleared only for the third-party custom and coupon types, whose names come from the
		// config's own name bytes and so get no sub suffix.
		bool bNeedAddActId = true;
		
		switch (menuType)
		{
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_MONTH_SIGN:
			menuName = GetMonthSignInTitle();	//月签到
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_CONSUMPTION:
			menuName = FTableMgr.Instance.GetPopMsgStr(539);	//消费得奖
			break;	
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_LOGIN:
			menuName = FTableMgr.Instance.GetPopMsgStr(540);	//登录得奖
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_DUI:
			menuName = FTableMgr.Instance.GetPopMsgStr(541);	//兑换得奖
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_LUCKY:
			menuName = FTableMgr.Instance.GetPopMsgStr(542);	//幸运转盘
			break;
		case (int)protocol.WFActivityType.WFACITVITY_TYPE_LUCKTURNTABLE:
			menuName = FTableMgr.Instance.GetPopMsgStr(542);	//幸运转盘
			if (newerLimit) newerLimit.gameObject.SetActive(true);
			break;

		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_BUSINESS_ACTIVITY:
			menuName = FTableMgr.Instance.GetPopMsgStr(543);	//福利礼包
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_PROP_STORE:
			menuName = FTableMgr.Instance.GetPopMsgStr(544);	//道具商店
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_COMPETITIVE_EVENTY:
			menuName = FTableMgr.Instance.GetPopMsgStr(545);	//竞赛活动
			break;
	
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_TOGETHER:
			menuName = FTableMgr.Instance.GetPopMsgStr(700253);	//好友助力赛-开服冲刺赛
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_UNIONRACE:
			menuName = FTableMgr.Instance.GetPopMsgStr(700308);	//好友助力赛-联盟竞速赛
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_YELLOW_DIAMOND:
			menuName = FTableMgr.Instance.GetPopMsgStr(700313);	//超级会员活动
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_NEWERBENEFITLADDER:
			menuName = FTableMgr.Instance.GetPopMsgStr(700314);	//新手豪礼送不停
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_DAILYSCORE:
			menuName = FTableMgr.Instance.GetPopMsgStr(700315);	//每日分享登录
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_PROMOTION:
			menuName = FTableMgr.Instance.GetPopMsgStr(700316);	//爆款产品狂欢礼包
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_SALESPROMOTION:
			menuName = FTableMgr.Instance.GetPopMsgStr(700317);  //精品特卖
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_GIFT_STORE:
			menuName = FTableMgr.Instance.GetPopMsgStr(700318);  //礼包商城
			break;
        case (int)protocol.WFActivityType.WFACTIVITY_TYPE_NEWER_INVITE:
            menuName = FTableMgr.Instance.GetPopMsgStr(786);	//邀请有礼
            break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_NOVICE_PLAYER_GIFT_BAG:
			menuName = FTableMgr.Instance.GetPopMsgStr(700417);  //新手礼包
			break;
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_SUBSCRIPTION:
			menuName = FTableMgr.Instance.GetPopMsgStr(700420);  //预约有礼
			break;

		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_THIRD_CUSTOM:
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_COUPON:
			if (idipAct != null && idipAct.cfg != null)
			{
				menuName = FTableMgr.BytesToString(ref idipAct.cfg.szName);	//第三方自定义活动
			}
			bNeedAddActId = false;
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_COUPON_D:
			menuName = FTableMgr.Instance.GetPopMsgStr(700457);	//点卷
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_COUPON_B:
			menuName = FTableMgr.Instance.GetPopMsgStr(700458);	//碎片
			break;
			
		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_COUPON_C:
			menuName = FTableMgr.Instance.GetPopMsgStr(700459);	//代金
			break;

		case (int)protocol.WFActivityType.WFACTIVITY_TYPE_CP_ACT:
			menuName = FTableMgr.Instance.GetPopMsgStr(700492);	//cp活动
			break;

			// Besides protocol activity types, the switch also matches WELFARE_MENU_TYPE values.
			// Any type without a case leaves the name empty before the suffix step.
			case (int)WELFARE_MENU_TYPE.Type_HaulBack:	//老玩家回流
			menuName = FTableMgr.Instance.GetPopMsgStr(700562);	//重返峡谷
			break;

		case (int)WELFARE_MENU_TYPE.Type_MonthCard:
			menuName = FTableMgr.Instance.GetPopMsgStr(700514);	//周月卡
			break;

		default:
			break;
		}
		
		// Example: sub 2 with name "X" gives "X(2)"; sub 0 adds nothing.
		if (bNeedAddActId)
		{
			//idiphttpactcfg.txt idiphttpactrefreshinterval.txt 目前没有配置sub
			menuName += sub == 0 ? string.Empty : "(" + sub + ")";
		}

		// Runs after the suffix step, so for the third-game coupon entry built by
		// AddWelfareMenuListCalsariaCDKey, the localized text replaces the whole name, suffix
		// included.
		if (idipAct.cfg.chType == (int)protocol.WFActivityType.WFACTIVITY_TYPE_THIRDGAME_COUPON)
		{
			menuName = GMSDKLocalization.TXT_VIRTUAL_ITEM_EXCHANGE;			//虚拟物品兑换码
		}
		
		// Both labels get the same text, and either may be unassigned.
		if(menuNameUp)
		{
			menuNameUp.text = menuName;
		}
		if(menuNameBack)
		{
			menuNameBack.text = menuName;
		}
		
		// These refreshes read idipAct and menuType, so they must come after the fields above are
		// set.
		RefreshNewGo();
		
		RefreshRedPointGo();
		
		RefreshLimit(idipAct.cfg);
	}
	
	/// <summary>
	/// Builds the title from the month in loginMgr.monthSignCfgInfo. For example, month 3 fills pop
	/// message 426 with the message whose id is MonthTitleDefine[3]. Months outside 1..12 are
	/// logged and give an empty title.
	/// </summary>
	private string GetMonthSignInTitle()
	{
		string monthTitle = string.Empty;
		int nMonth = FGameRoot.Instance.loginMgr.monthSignCfgInfo.iMonth;

		if (nMonth <= 0 || nMonth > 12)
		{
			FDebug.LogError("FWelfareMenuItem::GetMonthSignInTitle nMonth = " + nMonth);
			return monthTitle;
		}

		if (nMonth == 0)
		{
			monthTitle = string.Format(FTableMgr.Instance.GetPopMsgStr(426), "NA");
		}
		else
		{
			monthTitle = string.Format(FTableMgr.Instance.GetPopMsgStr(426), FTableMgr.Instance.GetPopMsgStr(MonthTitleDefine[nMonth]));
		}
		
		return monthTitle;
	}


	/// <summary>
	/// The marker follows FWelfareMgr.CheckNewAct, except for the week/month card entry (id
	/// WEEK_MONTH_CARD_ACT_ID), which is always forced off here.
	/// </summary>
	private void RefreshNewGo()
	{
		if (newGo)
		{
			newGo.SetActive(FWelfareMgr.Instance.CheckNewAct(idipAct.id));
			if(idipAct.id == FWelfareMgr.WEEK_MONTH_CARD_ACT_ID) //周月卡按钮特殊处理
			{
				newGo.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only four types can light the red point, each from its own manager check. Every other type
	/// shows none, and nothing happens without a redPointGo. The event handlers call this again to
	/// keep it current.
	/// </summary>
	private void RefreshRedPointGo()
	{
		if (redPointGo)
		{
			switch (menuType)
			{
			case (int)WELFARE_MENU_TYPE.Type_HaulBack:
			{
				//老玩家回流
				redPointGo.SetActive( FGameRoot.Instance.haulBackMgr.CheckHasOlderAwards()||
				                     FGameRoot.Instance.haulBackMgr.CheckHasSummonAwards());
			}break;
			case (int)protocol.WFActivityType.WFACTIVITY_TYPE_GROWGOAL:
			{
				redPointGo.SetActive(FTaskSysMgr.Instance.CheckIsOlderGoalAward() || FTaskSysMgr.Instance.CheckIsNewStartOlderGoal());
			}break;
			case (int)protocol.WFActivityType.WFACTIVITY_TYPE_BUSINESS_ACTIVITY:
			{
				//物品红点
				redPointGo.SetActive(FBusinessMgr.Instance.CheckActBagOpen());
			}break;
            case (int)WELFARE_MENU_TYPE.Type_MonthCard:
            {
                //周月卡
                redPointGo.SetActive(FWelfareMgr.Instance.IsWMCardNew());
            }break;
			default:
			{
				redPointGo.SetActive(false);
			}
				break;
			}
		}
	}
	
	/// <summary>
	/// vipLimit and levelLimit are used without null checks, so both must be assigned. A max of 0
	/// keeps that label hidden. Example: VIP min 3 and max 3 formats 3 into message 1118 and wraps
	/// it in 700406; min 2 and max 5 formats both into 1117.
	/// </summary>
	private void RefreshLimit(protocol.ActivityCfg cfg)
	{
		vipLimit.gameObject.SetActive(false);
		levelLimit.gameObject.SetActive(false);

		if (cfg == null) return;
		//title
		//01.Vip等级：X级
		//02.0～X级显示不限
		if (cfg.chCompassableMaxVIPLevel != 0)
		{
			vipLimit.gameObject.SetActive(true);
			if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel)
			{
				string LevelOne = string.Format(FTableMgr.Instance.GetPopMsgStr(1118), cfg.chCompassableMaxVIPLevel);	//X级
				vipLimit.text =string.Format(FTableMgr.Instance.GetPopMsgStr(700406), LevelOne);		//Vip等级：X级
			}
			else
			{
				vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1117), cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel);		// X级 ～ X级
			}
	
		}
		
        
		// The level label uses one message either way: min 10 and max 20 pass the string "10~20"
		// into 700407, while equal bounds pass the single number.
		if (cfg.chCompassableMaxLevel != 0)
		{
			levelLimit.gameObject.SetActive(true);
			if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel)
			{
				levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700407), cfg.chCompassableMaxLevel);		//角色等级：X级
			}
			else
			{
				levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700407), string.Concat(cfg.chCompassableMinLevel, "~", cfg.chCompassableMaxLevel));		//角色等级：X级 ~ X级
			}
		}
	}
}
