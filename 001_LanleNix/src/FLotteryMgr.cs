/*
 * Client-side lottery state that talks to the server through three registered response handlers
 * and keeps the replies in lotteryInfo. A role-info reply stores the role data, then either asks
 * for the config or rebuilds the slot tables from the cached config. A config reply stores the
 * config and rebuilds the slots too. SetLotteryPartList fills five slots and loads cooldowns,
 * which a one-second repeating tick counts down. A successful draw reply stores the result, fires
 * the award event and asks for role info again, so every draw refreshes the slots; InstanceInit
 * must run before any reply can arrive.
 */
using UnityEngine;

public class FLotteryMgr : MonoBehaviour
{
	[HideInInspector]
	public int lotType;

	/// <summary>
	/// Guards StartFreeLotteryCD so InvokeRepeating is scheduled once; a second schedule would make
	/// the countdown run twice per second.
	/// </summary>
	private bool isCDStarted;

	[HideInInspector]
	public FLotteryInfo lotteryInfo = new FLotteryInfo();

	[HideInInspector]
	public int[] lotTimer = new int[5];

	[HideInInspector]
	public uint[] lastLotPrice = new uint[5];

	/// <summary>
	/// Registers the three response handlers; replies that arrive before this call never reach this
	/// component.
	/// </summary>
	public void InstanceInit()
	{
		isCDStarted = false;
		AttachNetEvent();
	}

	private void OnDestroy()
	{
		DetachNetEvent();
	}

	private void AttachNetEvent()
	{
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_ROLE_INFO_RSP, HandleLotteryRoleInfoRes);
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_CFG_INFO_RSP, HandleLorrteyCfgInfoRes);
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_RSP, HandleLotteryRes);
	}

	private void DetachNetEvent()
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_ROLE_INFO_RSP, HandleLotteryRoleInfoRes);
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_CFG_INFO_RSP, HandleLorrteyCfgInfoRes);
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_LOTTERY_RSP, HandleLotteryRes);
	}

	public void StartFreeLotteryCD()
	{
		if (!isCDStarted)
		{
			isCDStarted = true;
			// Zero delay makes the first tick fire at once, so a timer of N reaches zero after N-1
			// seconds.
			InvokeRepeating("OnLotteryCDEvent", 0f, 1f);
		}
	}

	public void StopFreeLotteryCD()
	{
		isCDStarted = false;
		CancelInvoke("OnLotteryCDEvent");
	}

	/// <summary>
	/// Resets the per-role state when a role enters, so slots and timers from an earlier role are
	/// not shown before new replies arrive.
	/// </summary>
	public void RefreshRoleEnterData()
	{
		for (int i = 0; i < lotTimer.Length; i++)
		{
			lotTimer[i] = 0;
		}
		StopFreeLotteryCD();
		lotteryInfo.role = null;
		lotteryInfo.cfg = null;
		lotteryInfo.result = null;
		for (int j = 0; j < lotteryInfo.data.Length; j++)
		{
			lotteryInfo.data[j] = null;
		}
		for (int k = 0; k < lotteryInfo.res.Length; k++)
		{
			lotteryInfo.res[k] = null;
		}
	}

	/// <summary>
	/// Only slots 0 and 2 are counted down. Example: lotTimer[0]=1 and lotTimer[2]=0 becomes 0, a
	/// refresh event fires, and since both are now zero the repeating tick is cancelled.
	/// </summary>
	public void OnLotteryCDEvent()
	{
		if (lotTimer[0] > 0)
		{
			lotTimer[0]--;
			if (lotTimer[0] <= 0)
			{
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Lottery_Refresh);
			}
		}
		if (lotTimer[2] > 0)
		{
			lotTimer[2]--;
			if (lotTimer[2] <= 0)
			{
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Lottery_Refresh);
			}
		}
		if (lotTimer[0] <= 0 && lotTimer[2] <= 0)
		{
			StopFreeLotteryCD();
		}
	}

	/// <summary>
	/// True when the score single draw is off cooldown and its used count is below its limit, or
	/// when the diamond single draw is off cooldown; false while data[0] is still unset.
	/// </summary>
	public bool CheckLotteryFree()
	{
		if (lotteryInfo != null && lotteryInfo.data[0] != null)
		{
			if (lotTimer[0] <= 0 && lotteryInfo.data[0].iCount < lotteryInfo.data[0].iNum)
			{
				return true;
			}
			if (lotTimer[2] <= 0)
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckDiamondLotteryFree()
	{
		// Checks only the diamond single timer, so it returns true before any config has loaded,
		// because the timer is still zero.
		if (lotteryInfo != null && lotTimer[2] <= 0)
		{
			return true;
		}
		return false;
	}

	public void HandleGlodLotteryOneReq()
	{
		HandleLotteryReq(protocol.LotteryTypeDef.SCORE, protocol.LotteryClassDef.ONE, protocol.LotteryContinueDef.NO_LOTTERY);
	}

	public void HandleGlodLotteryTenReq()
	{
		HandleLotteryReq(protocol.LotteryTypeDef.SCORE, protocol.LotteryClassDef.TEN, protocol.LotteryContinueDef.NO_LOTTERY);
	}

	public void HandleDiamLotteryOneReq()
	{
		HandleLotteryReq(protocol.LotteryTypeDef.DIAMOND, protocol.LotteryClassDef.ONE, protocol.LotteryContinueDef.NO_LOTTERY);
	}

	public void HandleDiamLotteryTenReq()
	{
		HandleLotteryReq(protocol.LotteryTypeDef.DIAMOND, protocol.LotteryClassDef.TEN, protocol.LotteryContinueDef.NO_LOTTERY);
	}

	public void HandleBigRLotteryOneReq()
	{
		HandleLotteryReq(protocol.LotteryTypeDef.EXCHANGE, protocol.LotteryClassDef.ONE, protocol.LotteryContinueDef.NO_LOTTERY);
	}

	/// <summary>
	/// Repeats the type and class last stored by HandleLotteryReq, with the continue flag set.
	/// </summary>
	public void HandleLotteryAgainReq()
	{
		HandleLotteryReq(lotteryInfo.curType, lotteryInfo.curClass, protocol.LotteryContinueDef.CONTINUE_LOTTERY);
	}

	public void HandleLotteryRoleInfoReq()
	{
		protocol.CSLotteryRoleInfoReq cSLotteryRoleInfoReq = new protocol.CSLotteryRoleInfoReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_LOTTERY_ROLE_INFO_REQ, cSLotteryRoleInfoReq);
	}

	private bool HandleLotteryRoleInfoRes(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		protocol.CSLotteryRoleInfoRsp stLotteryRoleInfoRsp = pkg.stLotteryRoleInfoRsp;
		if (stLotteryRoleInfoRsp == null)
		{
			return false;
		}
		int iEno = stLotteryRoleInfoRsp.iEno;
		if (iEno != 0)
		{
			if (FTableMgr.Instance.GetPopMsgType(stLotteryRoleInfoRsp.iEno) != 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stLotteryRoleInfoRsp.iEno));
			}
			return false;
		}
		FDebug.Log("HandleLotteryRoleInfoRes noerror");
		lotteryInfo.role = stLotteryRoleInfoRsp.stResultInfo;
		// Asks for the config again when none is cached or when CheckLotteryMultiDiscount(10) is
		// true. Otherwise it rebuilds the slots from the cached config, so it avoids an extra
		// round trip.
		if (lotteryInfo.cfg == null || FGameRoot.Instance.idipActiveMgr.CheckLotteryMultiDiscount(10))
		{
			HandleLorrteyCfgInfoReq();
		}
		else
		{
			SetLotteryPartList();
		}
		return false;
	}

	public void HandleLorrteyCfgInfoReq()
	{
		protocol.CSLotteryCfgInfoReq cSLotteryCfgInfoReq = new protocol.CSLotteryCfgInfoReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_LOTTERY_CFG_INFO_REQ, cSLotteryCfgInfoReq);
	}

	private bool HandleLorrteyCfgInfoRes(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		protocol.CSLotteryCfgInfoRsp stLotteryCfgInfoRsp = pkg.stLotteryCfgInfoRsp;
		if (stLotteryCfgInfoRsp == null)
		{
			return false;
		}
		int iEno = stLotteryCfgInfoRsp.iEno;
		if (iEno != 0)
		{
			if (FTableMgr.Instance.GetPopMsgType(stLotteryCfgInfoRsp.iEno) != 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stLotteryCfgInfoRsp.iEno));
			}
			return false;
		}
		FDebug.Log("HandleLorrteyCfgInfoRes noerror");
		lotteryInfo.cfg = stLotteryCfgInfoRsp.stResultInfo;
		SetLotteryPartList();
		return false;
	}

	public void HandleLotteryReq(protocol.LotteryTypeDef payType, protocol.LotteryClassDef getNum, protocol.LotteryContinueDef getContinue)
	{
		// The current time is kept in BeaconUploadTime so BeaconUploadFireArms can report how long
		// the server took to reply.
		StorageModule.Instance.SetLotteryBeginCount();
		FGlobalMiscData.Instance.BeaconUploadTime = ApplicationEX.GetCurrnSystemMillisecond();
		FGameRoot.Instance.popUIMgr.Disable();
		protocol.CSLotteryReq cSLotteryReq = new protocol.CSLotteryReq();
		// curType and curClass are stored so HandleLotteryAgainReq can send the same draw again.
		lotteryInfo.curType = payType;
		lotteryInfo.curClass = getNum;
		cSLotteryReq.iLotteryType = (int)payType;
		cSLotteryReq.iLotteryClass = (int)getNum;
		cSLotteryReq.iLotteryContinue = (int)getContinue;
		FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_LOTTERY_REQ, cSLotteryReq);
	}

	private bool HandleLotteryRes(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		protocol.CSLotteryRsp stLotteryRsp = pkg.stLotteryRsp;
		if (stLotteryRsp == null)
		{
			FDebug.Log("HandleLotteryRes is null");
			return false;
		}
		// Reported before the error check, so both failed and successful draws are uploaded;
		// lotType is offset by one.
		BeaconUploadFireArms(lotType + 1, stLotteryRsp.iEno);
		if (stLotteryRsp.iEno != 0)
		{
			if (FTableMgr.Instance.GetPopMsgType(stLotteryRsp.iEno) != 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stLotteryRsp.iEno));
			}
			return false;
		}
		switch (stLotteryRsp.iLotteryFlag)
		{
		// Flag 0 is a normal draw: the award event is fired and role info is requested again to
		// refresh counts and cooldowns. Flag 1 only passes the result to the random-bag award
		// event.
		case 0:
			lotteryInfo.result = stLotteryRsp.stResultInfo;
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Lottery_Award);
			HandleLotteryRoleInfoReq();
			break;
		case 1:
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_RandomBag_Award, stLotteryRsp.stResultInfo);
			break;
		}
		return false;
	}

	private void SetLotteryPartList()
	{
		if (lotteryInfo == null || lotteryInfo.role == null)
		{
			return;
		}
		// Role and config lists are paired by position, so entry i of the config must describe the
		// same lottery type as entry i of the role info.
		for (int i = 0; i < lotteryInfo.role.iLotteryTypeNum; i++)
		{
			protocol.LotteryTypeInfo lotteryTypeInfo = lotteryInfo.role.astLotteryTypeList[i];
			protocol.LotteryCfgInfo lotteryCfgInfo = lotteryInfo.cfg.astLotteryTypeList[i];
			for (int j = 0; j < lotteryTypeInfo.iLotteryClassNum; j++)
			{
				// The slot is the type base plus one for a ten-draw. Example: DIAMOND gives 0+2
				// and TEN adds 1, giving slot 3; SCORE ONE stays 0.
				int slot = 0;
				protocol.LotteryClassNodeInfo lotteryClassNodeInfo = lotteryTypeInfo.astLotteryClassList[j];
				protocol.LotteryClassNode lotteryClassNode = lotteryCfgInfo.stLotteryClassList.astClassNode[j];
				switch ((protocol.LotteryTypeDef)lotteryTypeInfo.iLotteryType)
				{
				case protocol.LotteryTypeDef.SCORE:
					slot = 0;
					break;
				case protocol.LotteryTypeDef.DIAMOND:
					slot += 2;
					break;
				case protocol.LotteryTypeDef.EXCHANGE:
					slot = 4;
					break;
				}
				switch ((protocol.LotteryClassDef)lotteryClassNodeInfo.iNodeClass)
				{
				case protocol.LotteryClassDef.ONE:
					break;
				case protocol.LotteryClassDef.TEN:
					slot++;
					break;
				}
				lotteryInfo.data[slot] = lotteryClassNodeInfo.stNodeData;
				lotteryInfo.res[slot] = lotteryClassNode;
				// For slots other than 2, the cooldown is loaded only while uses remain (iNum > 0
				// and iCount < iNum). Otherwise the timer keeps its earlier value, which is zero
				// after a reset.
				if (slot != 2)
				{
					if (lotteryInfo.data[slot].iNum > 0 && lotteryInfo.data[slot].iCount < lotteryInfo.data[slot].iNum)
					{
						lotTimer[slot] = (int)lotteryClassNodeInfo.stNodeData.dwLastTime;
						if (lotTimer[slot] > 0)
						{
							StartFreeLotteryCD();
						}
					}
				}
				else if (lotteryInfo.data[slot].iNum == 1)
				{
					lotTimer[slot] = (int)lotteryClassNodeInfo.stNodeData.dwLastTime;
					if (lotTimer[slot] > 0)
					{
						StartFreeLotteryCD();
					}
				}
			}
		}
		// Both events fire even when role info has no types, so listeners always refresh after a
		// rebuild.
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Lottery_Free);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Lottery_Refresh);
	}

	public void BeaconUploadFireArms(int type, int eno, bool isEnough = true)
	{
		// Uploads happen only while the shop state is current; draws made from other screens are
		// not reported.
		if (!FFEStateManager.Instance.CheckIsCurrent(typeof(FFEShopState)))
		{
			return;
		}
		int elapsedTime = 0;
		string enoText = string.Empty;
		if (isEnough)
		{
			enoText = eno.ToString();
			elapsedTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() - FGlobalMiscData.Instance.BeaconUploadTime);
		}
		else
		{
			// When isEnough is false, the error text is the literal "null" and the elapsed time
			// stays 0.
			enoText = "null";
		}
		FGlobalMiscData.Instance.BeaconUploadBuyFireArmsInfo(type, elapsedTime, enoText);
	}
}
/// <summary>
/// Plain data record for one recharge entry; the field values are used only by code that reads it.
/// </summary>
public class FRechargeInfo
{
	public int rmb;

	public int num;

	public int off;

	public int type;

	public int index;

	/// <summary>
	/// Leaves index at its default of 0.
	/// </summary>
	public FRechargeInfo(int rmb, int num, int off, int type)
	{
		this.rmb = rmb;
		this.num = num;
		this.off = off;
		this.type = type;
	}

	public FRechargeInfo(int rmb, int num, int off, int type, int index)
	{
		this.rmb = rmb;
		this.num = num;
		this.off = off;
		this.type = type;
		this.index = index;
	}
}
