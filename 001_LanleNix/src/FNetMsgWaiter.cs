using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// Tracks one outstanding request per registered send id; waitingCount counts items whose sendTime
/// is above zero and must match them, or Update stops early or keeps looping.
/// </summary>
public class FNetMsgWaiter
{
	List<Item> items;
	int waitingCount;
	public class Item
	{
		public ushort sendMsgID;
		public ushort recvMsgID;
		/// <summary>
		/// A timeout of zero or below means the request is never waited on.
		/// </summary>
		public float timeOut = 3.0f;
		public int maxRetry;
		public int curRetry;
		public float sendTime;
		public bool isTimeOutNeedShow;
		public SendInfo sendInfo;
		public float netLag_sendTime;
		public float netLag;
		public bool sendmsg;
		/// <summary>
		/// retry is the number of resends after the first send; 0 means the first timeout goes
		/// straight to the failure path.
		/// </summary>
		public Item(ushort sendMsgID, ushort recvMsgID, float timeOut, int retry = 2) 
		{
			this.sendMsgID = sendMsgID;
			this.recvMsgID = recvMsgID;
			this.timeOut = timeOut;
			this.maxRetry = retry;
		}

		public void OnSend(FNetMsgWaiter netMsgWaiter)
		{
			netLag_sendTime = UnityEngine.Time.unscaledTime;
			sendmsg = true;
		}

		public void OnRecv(FNetMsgWaiter netMsgWaiter)
		{
			// Only a reply after OnSend counts toward lag, so a reply that arrives after a reset
			// is not measured twice.
			if (sendmsg && netMsgWaiter != null)
			{
				netLag = UnityEngine.Time.unscaledTime - netLag_sendTime;

				// Because of the else, one sample can lower the minimum or raise the maximum but
				// not both; the first sample only lowers the minimum from its 9999 start.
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
					// Running mean, e.g. replies taking 0.2 and 0.4 seconds give 0.6 / 2 = 0.3.
					netMsgWaiter.NetLag_Average = netMsgWaiter.NetLag_Total / netMsgWaiter.NetLag_Count;
				}
			}

			sendmsg = false;
		}
	}
	
	
	/// <summary>
	/// Start values chosen so the first real sample replaces them.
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
	FNetMsgManager netMsgManager;
	public void Init(FNetMsgManager netMsgManager)
	{
		this.netMsgManager = netMsgManager;
		items = new List<Item>();
		// Pairs are (send id, reply id, timeout in seconds, resend count); a duplicate send id is
		// logged and ignored, so the first entry wins.
		AddItem(new Item(40, 41, 8, 1));
		AddItem(new Item(210, 211, 6, 2));
		AddItem(new Item(67, 68, 6, 2));
		AddItem(new Item(61, 62, 6, 2));
		AddItem(new Item(63, 64, 6, 2));
		AddItem(new Item(65, 66, 6, 2));
		AddItem(new Item(200, 201, 6, 2));
		AddItem(new Item(202, 203, 6, 2));
		AddItem(new Item(204, 205, 6, 2));
		AddItem(new Item(17, 18, 6, 2));
		AddItem(new Item(13, 14, 6, 2));
		AddItem(new Item(123, 124, 6, 2));
		AddItem(new Item(106, 107, 6, 2));
		AddItem(new Item(72, 73, 6, 2));
		AddItem(new Item(89, 90, 6, 2));
		AddItem(new Item(69, 70, 6, 2));
		AddItem(new Item(79, 80, 6, 2));
		AddItem(new Item(81, 82, 6, 2));
		AddItem(new Item(42, 43, 6, 2));
		AddItem(new Item(19, 20, 6, 2));
		AddItem(new Item(146, 147, 12, 1));
		AddItem(new Item(138, 139, 12, 1));
		AddItem(new Item(151, 152, 6, 2));
		AddItem(new Item(601, 602, 6, 2));
		AddItem(new Item(603, 604, 6, 2));
		AddItem(new Item(605, 606, 6, 2));
		AddItem(new Item(128, 129, 6, 2));
		AddItem(new Item(11, 12, 20, 1));
		AddItem(new Item(83, 84, 6, 2));
		AddItem(new Item(32, 33, 5, 3));
		AddItem(new Item(23, 24, 3, 0));
		AddItem(new Item(102, 103, 6, 2));
		AddItem(new Item(104, 105, 6, 2));
		AddItem(new Item(300, 301, 6, 2));
		AddItem(new Item(153, 154, 6, 2));
		AddItem(new Item(155, 156, 6, 2));
		AddItem(new Item(160, 161, 6, 2));
		AddItem(new Item(223, 224, 6, 2));
		AddItem(new Item(217, 218, 6, 2));
		AddItem(new Item(310, 311, 6, 2));
		AddItem(new Item(657, 658, 6, 2));
		AddItem(new Item(661, 662, 6, 2));
		AddItem(new Item(659, 660, 6, 2));
		AddItem(new Item(355, 356, 6, 2));
		AddItem(new Item(591, 592, 6, 1));
		AddItem(new Item(149, 150, 6, 2));
		AddItem(new Item(191, 192, 6, 2));
		AddItem(new Item(193, 194, 6, 2));
		AddItem(new Item(380, 381, 6, 2));
		AddItem(new Item(288, 289, 6, 2));
		AddItem(new Item(262, 263, 6, 2));
		AddItem(new Item(266, 267, 6, 2));
		AddItem(new Item(276, 277, 15, 2));
		AddItem(new Item(623, 624, 6, 2));
		AddItem(new Item(625, 626, 6, 2));
		AddItem(new Item(629, 630, 6, 2));
		AddItem(new Item(627, 628, 6, 2));
		AddItem(new Item(671, 672, 6, 2));
		AddItem(new Item(693, 694, 6, 2));
		AddItem(new Item(691, 692, 6, 2));
		AddItem(new Item(695, 696, 6, 2));
		AddItem(new Item(699, 700, 6, 2));
		AddItem(new Item(330, 331, 6, 2));
		AddItem(new Item(291, 292, 6, 2));
		AddItem(new Item(195, 196, 6, 2));
		AddItem(new Item(197, 198, 6, 2));
		AddItem(new Item(703, 704, 6, 2));
		AddItem(new Item(705, 706, 6, 2));
		AddItem(new Item(302, 303, 6, 2));
		AddItem(new Item(701, 702, 6, 2));
		AddItem(new Item(731, 732, 6, 2));
		AddItem(new Item(751, 752, 6, 2));
		AddItem(new Item(753, 754, 6, 2));
		AddItem(new Item(370, 371, 6, 2));
		AddItem(new Item(755, 756, 6, 2));
		AddItem(new Item(757, 758, 6, 2));
		AddItem(new Item(759, 760, 6, 2));
		AddItem(new Item(765, 766, 6, 2));
		AddItem(new Item(767, 768, 6, 2));
		AddItem(new Item(293, 294, 6, 2));
		AddItem(new Item(776, 777, 6, 2));
		AddItem(new Item(327, 328, 6, 2));
		AddItem(new Item(325, 326, 6, 2));
		AddItem(new Item(778, 779, 6, 2));
		AddItem(new Item(780, 781, 6, 2));
		AddItem(new Item(782, 783, 6, 2));
		AddItem(new Item(784, 785, 6, 2));
		AddItem(new Item(786, 787, 6, 2));
		AddItem(new Item(791, 792, 6, 2));
		AddItem(new Item(802, 803, 6, 2));
		AddItem(new Item(673, 674, 6, 2));
		AddItem(new Item(817, 818, 6, 2));
		AddItem(new Item(815, 816, 6, 2));
		AddItem(new Item(830, 831, 6, 2));
		AddItem(new Item(841, 842, 6, 2));
		AddItem(new Item(845, 846, 6, 2));
    }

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

	public void OnSendMsg(SendInfo sendInfo)
	{
		// Resends come back through here; skipping them keeps curRetry and waitingCount from being
		// reset or counted twice.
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
			item.curRetry = 0;
			item.OnSend(this);

			if (!sendInfo.isSilent)
			{
				FPopMsgMgr.Instance.Show(0, string.Empty, null, true);
			}

			// This increment also runs when the item was already waiting, so it can exceed the
			// number of waiting items.
			waitingCount++;

			return;
		}
	}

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

				if (item.sendInfo.timeOutCallBack != null)
				{
					item.sendInfo.timeOutCallBack(FTimeOutType.NotTimeOut, msgID);
				}
				
				ResetItemState(i);
				break;
			}
		}
	}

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
	
	public void CancelAll()
	{
		for (int i = 0; i < items.Count; ++i)
		{
			Item item = items[i];

			// Only items that were actually waiting get the cancel callback; ResetItemState
			// ignores the rest.
			if (item.sendTime > 0 && item.sendInfo.timeOutCallBack != null)
			{
				item.sendInfo.timeOutCallBack(FTimeOutType.AutoCancel, item.recvMsgID);
			}
			
			ResetItemState(i);
		}
	}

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

	void CheckItemState(int index)
	{
		float curTime = UnityEngine.Time.unscaledTime;

		Item item = items[index];
		// sendTime of zero marks an idle item, so the timer only runs for sent requests.
		if (item.sendTime > 0 && curTime >= item.sendTime + item.timeOut)
		{
			if (item.curRetry < item.maxRetry)
			{
				item.curRetry++;
				item.isTimeOutNeedShow = true;
				// Each resend restarts the full timeout, e.g. timeout 6 with 2 retries fails about
				// 18 seconds after the first send.
				item.sendTime = curTime;
				item.sendInfo.isResend = true;
				item.OnSend(this);
				netMsgManager.SendMsgToServer(item.sendInfo);
				
				FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(100004), null, false);
			}
			else
			{				
				// During login the item is left waiting and checked again next frame, so the
				// failure is held back rather than lost.
				if (netMsgManager.IsInLoginProcess())
				{
					FDebug.LogWarning("still in login process, don't relogin");
					return;
				}

				// Reset before the callback so a new send from inside the callback starts from an
				// idle item.
				ResetItemState(index);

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

	void ResetItemState(int index)
	{
		Item item = items[index];
		if (item.sendTime > 0)
		{
			item.sendTime = 0;
			item.curRetry = 0;
			item.sendmsg = false;
			// The wait indicator is left up during login so login keeps showing it.
			if (!FNetMsgManager.Instance.IsInLoginProcess())
			{
				FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
			}
			
			waitingCount--;
		}
	}

	void ReLogin(bool confirmed)
	{
		if (FGameRoot.Instance.loginMgr != null)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_NET_RELOGIN, null, null);
			FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_ReLogin_MainUI);
		}
	}

	/// <summary>
	/// Restarts every pending timeout from now except the item whose reply id equals exceptMsgId;
	/// the name compares against reply ids, not send ids.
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
