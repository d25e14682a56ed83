/*
 * Tracks server requests that expect a reply, retrying them on timeout and reporting the outcome.
 * Init registers request/reply id pairs, each with a timeout in seconds and a retry count.
 * OnSendMsg marks a matching item as waiting by stamping sendTime, OnRecvMsg clears it when the
 * paired reply arrives, and Update, run each frame, resends or gives up on items whose time has
 * run out. An item with sendTime above zero is waiting, and waitingCount counts such items so the
 * per-frame and receive paths can return early when nothing is pending. Times between send and
 * reply feed the lag statistics.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FNetMsgWaiter
{
	/// <summary>
	/// Registered entries in registration order, searched linearly; OnRecvMsg clears the first
	/// waiting item whose reply id matches.
	/// </summary>
	List<Item> items;
	/// <summary>
	/// Number of waiting items; raised in OnSendMsg and lowered in ResetItemState only for an item
	/// whose sendTime was above zero.
	/// </summary>
	int waitingCount;
	/// <summary>
	/// One request/reply pairing plus its wait state; a sendTime of zero means idle, and sendInfo
	/// keeps the last SendInfo so a retry can resend it.
	/// </summary>
	public class Item
	{
		public ushort sendMsgID;
		public ushort recvMsgID;
		/// <summary>
		/// Seconds to wait for the reply before retrying; zero or less makes OnSendMsg skip waiting
		/// entirely.
		/// </summary>
		public float timeOut = 3.0f;
		/// <summary>
		/// Retries after the first send. With timeOut 6 and maxRetry 2, a send at t=0 is resent at
		/// 6 and at 12, and given up at 18.
		/// </summary>
		public int maxRetry;
		public int curRetry;
		public float sendTime;
		public bool isTimeOutNeedShow;
		public SendInfo sendInfo;
		/// <summary>
		/// Time of the most recent OnSend, so after a retry the lag is measured from the resend,
		/// not from the first send.
		/// </summary>
		public float netLag_sendTime;
		public float netLag;
		/// <summary>
		/// True between OnSend and OnRecv; a lag sample is taken only then.
		/// </summary>
		public bool sendmsg;
		public Item(ushort sendMsgID, ushort recvMsgID, float timeOut, int retry = 2) 
		{
			this.sendMsgID = sendMsgID;
			this.recvMsgID = recvMsgID;
			this.timeOut = timeOut;
			this.maxRetry = retry;
		}

		public void OnSend(FNetMsgWaiter netMsgWaiter)
		{
			// Unscaled time keeps the measurement independent of Time.timeScale.
			netLag_sendTime = UnityEngine.Time.unscaledTime;
			sendmsg = true;
		}

		public void OnRecv(FNetMsgWaiter netMsgWaiter)
		{
			if (sendmsg && netMsgWaiter != null)
			{
				// Example: sent at 10.0 and answered at 10.4 gives a 0.4 s sample, added to the
				// running total and average.
				netLag = UnityEngine.Time.unscaledTime - netLag_sendTime;

				if (netLag < netMsgWaiter.netLag_Min)
				{
					netMsgWaiter.netLag_Min = netLag;
				}
				else if (netLag > netMsgWaiter.netLag_Max)
				{
					netMsgWaiter.netLag_Max = netLag;
				}
				netMsgWaiter.NetLag_Total += netLag;
				netMsgWaiter.NetLag_Count++;
				if (netMsgWaiter.NetLag_Count > 0)
				{
					netMsgWaiter.NetLag_Average = netMsgWaiter.NetLag_Total / netMsgWaiter.NetLag_Count;
				}
			}

			// Cleared so a second reply with no new send adds no sample.
			sendmsg = false;
		}
	}
	
	
	/// <summary>
	/// Extremes start at -9999 and 9999, outside any real lag, so measured samples replace them.
	/// </summary>
	float netLag_Max = -9999;
	float netLag_Min = 9999;
	
	public int NetLag_Count
	{
		get{return netLag_Count;}
		set{netLag_Count = value;}
	}
	
	public float NetLag_Total
	{
		get{return netLag_Total;}
		set{netLag_Total = value;}
	}
	public float NetLag_Average
	{
		get{return netLag_Average;}
		set{netLag_Average = value;}
	}
	public float NetLag_Max
	{
		get{return netLag_Max;}
		set{netLag_Max = value;}
	}
	
	public float NetLag_Min
	{
		get{return netLag_Min;}
		set{netLag_Min = value;}
	}
	
	
	int netLag_Count;
	float netLag_Total;
	float netLag_Average;
	/// <summary>
	/// Used to resend on retry and to check whether a login is in progress.
	/// </summary>
	FNetMsgManager netMsgManager;
	/// <summary>
	/// Must run before any other call, since it creates items. Each line pairs a request id with
	/// its reply id, a timeout in seconds and a retry count; an entry with retry 0 fails on its
	/// first timeout, for example the heartbeat after 3 s.
	/// </summary>
	public void Init(FNetMsgManager netMsgManager)
	{
		this.netMsgManager = netMsgManager;
		items = new List<Item>();
		AddItem(new Item((ushort)MsgID.MSGID_GAME_END_REQ, (ushort)MsgID.MSGID_GAME_END_RSP, 8, 1));
		AddItem(new Item((ushort)MsgID.MSGID_EMPLOY_ROLE_REQ, (ushort)MsgID.MSGID_EMPLOY_ROLE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_CHANGE_PLAY_LIST_REQ, (ushort)MsgID.MSGID_CHANGE_PLAY_LIST_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_LEVELUP_REQ, (ushort)MsgID.MSGID_WEAPON_LEVELUP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_PART_LEVELUP_REQ, (ushort)MsgID.MSGID_WEAPON_PART_LEVELUP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_PROMOTE_REQ, (ushort)MsgID.MSGID_WEAPON_PROMOTE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_LOTTERY_ROLE_INFO_REQ, (ushort)MsgID.MSGID_LOTTERY_ROLE_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_LOTTERY_CFG_INFO_REQ, (ushort)MsgID.MSGID_LOTTERY_CFG_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_LOTTERY_REQ, (ushort)MsgID.MSGID_LOTTERY_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_TASK_REQ, (ushort)MsgID.MSGID_TASK_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BUY_REQ, (ushort)MsgID.MSGID_BUY_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_COMPOSE_WEAPON_REQ, (ushort)MsgID.MSGID_COMPOSE_WEAPON_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SELL_REQ, (ushort)MsgID.MSGID_SELL_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_EQUIP_WEAPONS_ROLE_REQ, (ushort)MsgID.MSGID_EQUIP_WEAPONS_ROLE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_CHANGE_MAINHAND_OFFHAND_REQ, (ushort)MsgID.MSGID_CHANGE_MAINHAND_OFFHAND_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_STRENGTHEN_ROLE_REQ, (ushort)MsgID.MSGID_STRENGTHEN_ROLE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ADD_LANSQUENET_EXP_REQ, (ushort)MsgID.MSGID_ADD_LANSQUENET_EXP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_UPGRADE_GRADE_REQ, (ushort)MsgID.MSGID_UPGRADE_GRADE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GAME_START_REQ, (ushort)MsgID.MSGID_GAME_START_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_MAIL_REQ, (ushort)MsgID.MSGID_MAIL_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_CHLG_REQ, (ushort)MsgID.MSGID_CHLG_RES, 12, 1));
		AddItem(new Item((ushort)MsgID.MSGID_NEW_CHLG_REQ, (ushort)MsgID.MSGID_NEW_CHLG_RES, 12, 1));
		AddItem(new Item((ushort)MsgID.MSGID_RAIDS_REQ, (ushort)MsgID.MSGID_RAIDS_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_PVP_DAILY_INFO_REQ, (ushort)MsgID.MSGID_QUERY_PVP_DAILY_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_PVP_WEEKLY_INFO_REQ, (ushort)MsgID.MSGID_QUERY_PVP_WEEKLY_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_UPDATE_PVP_DAILY_INFO_REQ, (ushort)MsgID.MSGID_UPDATE_PVP_DAILY_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_PVP_BUY_REQ, (ushort)MsgID.MSGID_PVP_BUY_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FRIEND_REQ, (ushort)MsgID.MSGID_FRIEND_RES, 20, 1));
		AddItem(new Item((ushort)MsgID.MSGID_STRENGTHEN_EQUIPMENT_REQ, (ushort)MsgID.MSGID_STRENGTHEN_EQUIPMENT_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_PAY_RELATED_REQ, (ushort)MsgID.MSGID_PAY_RELATED_RES, 5, 3));
		AddItem(new Item((ushort)MsgID.MSGID_HEART_BEAT_REQ, (ushort)MsgID.MSGID_HEART_BEAT_RES, 3, 0));
		AddItem(new Item((ushort)MsgID.MSGID_STRENGTHEN_VEHICLE_REQ, (ushort)MsgID.MSGID_STRENGTHEN_VEHICLE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ADD_VEHICLE_EXP_REQ, (ushort)MsgID.MSGID_ADD_VEHICLE_EXP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SEVEN_TASK_REQ, (ushort)MsgID.MSGID_SEVEN_TASK_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ROLE_SIGING_REQ, (ushort)MsgID.MSGID_ROLE_SIGING_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ROLE_ADDMONTHSIGING_REQ, (ushort)MsgID.MSGID_ROLE_ADDMONTHSIGING_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ROLE_TOTAL_LOGIN_REQ, (ushort)MsgID.MSGID_ROLE_TOTAL_LOGIN_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BUY_PVE_TIMES_REQ, (ushort)MsgID.MSGID_BUY_PVE_TIMES_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FRIENDS_GET_ONLINE_REQ, (ushort)MsgID.MSGID_FRIENDS_GET_ONLINE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SKIN_REQ, (ushort)MsgID.MSGID_SKIN_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_USER_MONTH_SIGN_CFG_REQ, (ushort)MsgID.MSGID_USER_MONTH_SIGN_CFG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_REQ, (ushort)MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_REQ, (ushort)MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_CHAT_SELECT_REQ, (ushort)MsgID.MSGID_CHAT_SELECT_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_PVP_BATTLE_RECORD_REQ, (ushort)MsgID.MSGID_PVP_BATTLE_RECORD_RSP, 6, 1));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_SHOP_BUY_COUNT_REQ, (ushort)MsgID.MSGID_QUERY_SHOP_BUY_COUNT_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_DRAW_REQ, (ushort)MsgID.MSGID_WEAPON_DRAW_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_DECOMPOSE_REQ, (ushort)MsgID.MSGID_WEAPON_DECOMPOSE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_MTT_OP_REQ, (ushort)MsgID.MSGID_MTT_OP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_GUILD_CFG_REQ, (ushort)MsgID.MSGID_QUERY_GUILD_CFG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_NEW_CREATE_GUILD_REQ, (ushort)MsgID.MSGID_NEW_CREATE_GUILD_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_GUILD_DETAIL_REQ, (ushort)MsgID.MSGID_QUERY_GUILD_DETAIL_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_GUILD_MEMBER_REQ, (ushort)MsgID.MSGID_QUERY_GUILD_MEMBER_RSP, 15, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_REQ, (ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_REQ, (ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_REQ, (ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_REQ, (ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_REPORT_REQ, (ushort)MsgID.MSGID_REPORT_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SHAKE_DAILYTIMES_REQ, (ushort)MsgID.MSGID_SHAKE_DAILYTIMES_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GIFT_INVITATION_REQ, (ushort)MsgID.MSGID_GIFT_INVITATION_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GLOBALFUNC_SWITCH_REQ, (ushort)MsgID.MSGID_GLOBALFUNC_SWITCH_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GLOBAL_CFG_REQ, (ushort)MsgID.MSGID_GLOBAL_CFG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ROLE_RENAME_REQ, (ushort)MsgID.MSGID_ROLE_RENAME_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GUILD_RENAME_REQ, (ushort)MsgID.MSGID_GUILD_RENAME_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_COMPOSE_REQ, (ushort)MsgID.MSGID_WEAPON_COMPOSE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_OTHER_COMPOSE_REQ, (ushort)MsgID.MSGID_OTHER_COMPOSE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BATCH_SELL_REQ, (ushort)MsgID.MSGID_BATCH_SELL_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_REQ, (ushort)MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_OLDER_TASK_REQ, (ushort)MsgID.MSGID_OLDER_TASK_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ARMER_EQUIP_REQ, (ushort)MsgID.MSGID_ARMER_EQUIP_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_REQ, (ushort)MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ROLE_SET_OB_FLAG_REQ, (ushort)MsgID.MSGID_ROLE_SET_OB_FLAG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_LM_REQ, (ushort)MsgID.MSGID_LM_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_TEAM_OP_REQ, (ushort)MsgID.MSGID_TEAM_OP_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_RECVING_INFO_SET_REQ, (ushort)MsgID.MSGID_RECVING_INFO_SET_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_RECVING_INFO_GET_REQ, (ushort)MsgID.MSGID_RECVING_INFO_GET_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_WEAPON_SKIN_BIND_REQ, (ushort)MsgID.MSGID_WEAPON_SKIN_BIND_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ONECLICK_UPGRADE_INFO_REQ, (ushort)MsgID.MSGID_ONECLICK_UPGRADE_INFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ONECLICK_UPGRADE_GRADE_REQ, (ushort)MsgID.MSGID_ONECLICK_UPGRADE_GRADE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GUILD_DILATATION_REQ, (ushort)MsgID.MSGID_GUILD_DILATATION_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_MAT_EXCHANGE_TABLE_REQ, (ushort)MsgID.MSGID_MAT_EXCHANGE_TABLE_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GUILD_GET_LIVENESS_GIFT_REQ, (ushort)MsgID.MSGID_GUILD_GET_LIVENESS_GIFT_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GUILD_LIVENESS_GIFT_CFG_REQ, (ushort)MsgID.MSGID_GUILD_LIVENESS_GIFT_CFG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_REQ, (ushort)MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_REQ, (ushort)MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_REQ, (ushort)MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SAVE_PLAYER_GET_AWARD_REQ, (ushort)MsgID.MSGID_SAVE_PLAYER_GET_AWARD_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_REQ, (ushort)MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_GET_ANNIVERSARY_DESC_REQ, (ushort)MsgID.MSGID_GET_ANNIVERSARY_DESC_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ANNIVERSARY_WISH_REQ, (ushort)MsgID.MSGID_ANNIVERSARY_WISH_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_CRUSADE_REQ, (ushort)MsgID.MSGID_CRUSADE_RES, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ALARM_ACCEPT_REQ, (ushort)MsgID.MSGID_ALARM_ACCEPT_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_ALARM_GETINFO_REQ, (ushort)MsgID.MSGID_ALARM_GETINFO_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_NEWYEAR_ACTIVITY_REQ, (ushort)MsgID.MSGID_NEWYEAR_ACTIVITY_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BET_SOLO_CFG_REQ, (ushort)MsgID.MSGID_BET_SOLO_CFG_RSP, 6, 2));
		AddItem(new Item((ushort)MsgID.MSGID_BET_SOLO_MATCH_REQ, (ushort)MsgID.MSGID_BET_SOLO_MATCH_RSP, 6, 2));
    }

	/// <summary>
	/// A second entry for the same send id is rejected with an error log, so the first registration
	/// wins.
	/// </summary>
	void AddItem(Item item)
	{
		if (items.FindIndex((Item it) => { 
			return it.sendMsgID == item.sendMsgID; }) >= 0)
		{
			FDebug.LogError("FNetMsgManager " + ((MsgID)item.sendMsgID).ToString() + " has been registered before!");
			return;
		}
		
		items.Add(item);
	}

	/// <summary>
	/// Called for each outgoing SendInfo; ids not registered here go out without tracking.
	/// </summary>
	public void OnSendMsg(SendInfo sendInfo)
	{
		// Retries built by CheckItemState carry isResend, so they are ignored here and keep the
		// curRetry, sendTime and waitingCount that CheckItemState set; handling them as new sends
		// would reset the retry count and count the wait twice.
		if (sendInfo.isResend)
		{
			return;
		}
		
		int index = items.FindIndex((Item item) => { 
			return item.sendMsgID == sendInfo.msgID; });
		if (index >= 0)
		{
			Item item = items[index];
			// if <= 0, means no need to wait
			if (item.timeOut <= 0)
			{
				return;
			}

			// although confusing, still work, for extreme case send msg dead together
			if (item.sendTime > 0)
			{
				FDebug.LogWarning("Send Msg Too Quickly!");
			}

			// new send
			item.sendTime = UnityEngine.Time.unscaledTime;
			item.sendInfo = sendInfo;
			// Restarting the retry count gives each fresh send its full maxRetry budget.
			item.curRetry = 0;
			item.OnSend(this);

			// Non-silent sends show a popup through FPopMsgMgr; ResetItemState hides the WAIT
			// popup when the wait ends.
			if (!sendInfo.isSilent)
			{
				FPopMsgMgr.Instance.Show(0, string.Empty, null, true);
			}

			waitingCount++;

			return;
		}
	}

	/// <summary>
	/// Called with each reply id received from the server.
	/// </summary>
	public void OnRecvMsg(ushort msgID)
	{
		// Replies with nothing waiting are ignored, and only the first waiting item whose reply id
		// matches is cleared.
		if (waitingCount <= 0)
		{
			return;
		}
		
		for (int i = 0; i < items.Count; ++i)
		{
			Item item = items[i];
			if (item.recvMsgID == msgID && item.sendTime > 0)
			{	
				item.OnRecv(this);

				// The callback is told NotTimeOut and given the reply id; ResetItemState then
				// returns the item to idle.
				if (item.sendInfo.timeOutCallBack != null)
				{
					item.sendInfo.timeOutCallBack(FTimeOutType.NotTimeOut, msgID);
				}
				
				ResetItemState(i);
				break;
			}
		}
	}

	/// <summary>
	/// Stops waiting on the entry for this send id, telling its callback AutoCancel with the reply
	/// id; ResetItemState only changes counters if the entry was waiting.
	/// </summary>
	public void CancelMsgWait(ushort sendMsg)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			Item item = items[i];
			if (item.sendMsgID == sendMsg)
			{	
				if (item.sendInfo.timeOutCallBack != null)
				{
					item.sendInfo.timeOutCallBack(FTimeOutType.AutoCancel, item.recvMsgID);
				}
				
				ResetItemState(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Cancels every entry; only entries that were waiting have their callback told AutoCancel.
	/// </summary>
	public void CancelAll()
	{
		for (int i = 0; i < items.Count; ++i)
		{
			Item item = items[i];

			if (item.sendTime > 0 && item.sendInfo.timeOutCallBack != null)
			{
				item.sendInfo.timeOutCallBack(FTimeOutType.AutoCancel, item.recvMsgID);
			}
			
			ResetItemState(i);
		}
	}

	/// <summary>
	/// Per-frame driver; returns at once when nothing waits, otherwise checks every entry for an
	/// expired timeout.
	/// </summary>
	public void Update()
	{
		if (waitingCount <= 0)
		{
			return;
		}
		
		for (int i = 0; i < items.Count; ++i)
		{
			CheckItemState(i);
		}
	}

	/// <summary>
	/// An entry has expired once unscaled time reaches sendTime + timeOut. If retries remain, it
	/// restarts the window from now, marks the SendInfo as a resend and sends it again through
	/// netMsgManager, showing popup text 100004.
	/// </summary>
	void CheckItemState(int index)
	{
		float curTime = UnityEngine.Time.unscaledTime;

		Item item = items[index];
		if (item.sendTime > 0 && curTime >= item.sendTime + item.timeOut)
		{
			if (item.curRetry < item.maxRetry)
			{
				item.curRetry++;
				item.isTimeOutNeedShow = true;
				item.sendTime = curTime;
				item.sendInfo.isResend = true;
				item.OnSend(this);
				netMsgManager.SendMsgToServer(item.sendInfo);
				
				FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(100004), null, false);
			}
			else
			{				
				// While a login is in progress the give-up is postponed: the item stays waiting,
				// so the next Update checks it again.
				if (netMsgManager.IsInLoginProcess())
				{
					FDebug.LogWarning("still in login process, don't relogin");
					return;
				}

				// Reset happens before the callback or popup, so a callback that sends the same
				// request again finds the item idle.
				ResetItemState(index);

				// Without a callback the player gets popup text 100005 formatted with the send id,
				// and confirming it runs ReLogin; with one, the callback gets TimeOut and the send
				// id.
				if (item.sendInfo.timeOutCallBack == null)
				{
					FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(100005), item.sendInfo.msgID), POPMSG_TYPE.OK, string.Empty, ReLogin);	
				}
				else
				{
					item.sendInfo.timeOutCallBack(FTimeOutType.TimeOut, item.sendInfo.msgID);
				}
			}
		}
	}

	/// <summary>
	/// Returns a waiting entry to idle; the sendTime &gt; 0 guard means repeated resets lower
	/// waitingCount at most once per wait. The WAIT popup stays up during login.
	/// </summary>
	void ResetItemState(int index)
	{
		Item item = items[index];
		if (item.sendTime > 0)
		{
			item.sendTime = 0;
			item.curRetry = 0;
			item.sendmsg = false;
			if (!FNetMsgManager.Instance.IsInLoginProcess())
			{
				FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
			}
			
			waitingCount--;
		}
	}

	/// <summary>
	/// Fires the relogin tutorial event synchronously, then starts a Connect_ReLogin_MainUI login;
	/// does nothing when there is no login manager.
	/// </summary>
	void ReLogin(bool confirmed)
	{
		if (FGameRoot.Instance.loginMgr != null)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_NET_RELOGIN, null, null);
			FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_ReLogin_MainUI);
		}
	}

	/// <summary>
	/// Restarts the timeout window of every waiting entry except those whose reply id equals
	/// exceptMsgId. Example: sent at 10 with timeOut 6 and refreshed at 14, it now expires at 20
	/// instead of 16; retry counts are unchanged.
	/// </summary>
	public void RefreshMsgSendTime(int exceptMsgId)
	{
		if (waitingCount <= 0)
		{
			return;
		}
		float curTime = UnityEngine.Time.unscaledTime;
		for (int i = 0; i < items.Count; ++i)
		{
			Item item = items[i];
			if (item.recvMsgID == exceptMsgId)
			{
				continue;
			}
			
			if (item.sendTime > 0)
			{
				item.sendTime = curTime;
			}
		}
	}
}
