/*
 * Keeps the client's view of the account's second code and sends the server requests that set,
 * change, cancel or stop cancelling it. Awake stores the singleton and registers one handler for
 * each response type, and OnDestroy unregisters them and clears the instance. RefreshRoleEnterData
 * seeds the state from login data. Success responses then update that state and fire a game event,
 * while failures show the server's error code as a pop message. GetSecCodeState turns the active
 * flag and the cancel countdown into a SecondCodeState for UI code.
 */
using protocol;
using UnityEngine;

public class FTreasureCodeManager : MonoBehaviour
{
	private static FTreasureCodeManager mInstance;

	/// <summary>
	/// Nonzero once a code exists. It comes from the role-enter data and is set to 1 after a
	/// successful set response; GetSecCodeState treats 0 as no code.
	/// </summary>
	private sbyte chIsPasswdActive;

	/// <summary>
	/// Length in seconds of the pending cancel countdown, counted from getCancelTimeFrStart and
	/// already padded by 60 in SetPasswdCancelTime; 0 means no cancellation is pending.
	/// </summary>
	private uint dwPasswdCancelTime;

	/// <summary>
	/// Whole seconds of Time.realtimeSinceStartup at the moment the countdown was stored.
	/// </summary>
	private uint getCancelTimeFrStart;

	/// <summary>
	/// Set by SetHaveInputCodeUnlock and cleared both on role enter and after a successful set
	/// response.
	/// </summary>
	public bool isLoginInputCode;

	public bool isOpenTipsCancelPanel;

	public static FTreasureCodeManager Instance
	{
		get
		{
			return FTreasureCodeManager.mInstance;
		}
	}

	private void Awake()
	{
		FTreasureCodeManager.mInstance = this;
		this.AttachNetEvent();
	}

	private void AttachNetEvent()
	{
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SET_PASSWD_RSP, new HandlePackage(this.HandleSetCodeRsp));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MODIFY_PASSWD_RSP, new HandlePackage(this.HandleChangeCodeRsp));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CANCEL_PASSWD_RSP, new HandlePackage(this.HandleCancelCodeRsp));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_STOP_CANCEL_PASSWD_RSP, new HandlePackage(this.HandleStopCancelCodeRsp));
	}

	private void DetachNetEvent()
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_SET_PASSWD_RSP, new HandlePackage(this.HandleSetCodeRsp));
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MODIFY_PASSWD_RSP, new HandlePackage(this.HandleChangeCodeRsp));
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CANCEL_PASSWD_RSP, new HandlePackage(this.HandleCancelCodeRsp));
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_STOP_CANCEL_PASSWD_RSP, new HandlePackage(this.HandleStopCancelCodeRsp));
	}

	public void HandleStopCancelCodeReq()
	{
		CSStopCancelPasswdReq cSStopCancelPasswdReq = new CSStopCancelPasswdReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_STOP_CANCEL_PASSWD_REQ, cSStopCancelPasswdReq, null, false, false, false);
	}

	/// <summary>
	/// An iEno of 0 means success; any other value is looked up as a pop-message id and shown.
	/// Resetting the countdown to 0 makes GetSecCodeState report SettingCode again while a code is
	/// active.
	/// </summary>
	private bool HandleStopCancelCodeRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSStopCancelPasswdRsp stStopCancelPasswdRsp = pkg.stStopCancelPasswdRsp;
		if (stStopCancelPasswdRsp == null)
		{
			FDebug.Log("FTreasureManager.stStopCancelPasswdRsp is null!!!");
			return false;
		}
		int iEno = stStopCancelPasswdRsp.iEno;
		if (iEno == 0)
		{
			this.SetPasswdCancelTime(0u);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_StopCancel_seCode_done, null, null);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stStopCancelPasswdRsp.iEno), 2f, 0f, 0f);
		}
		return false;
	}

	public void HandleCancelCodeReq()
	{
		CSCancelPasswdReq cSCancelPasswdReq = new CSCancelPasswdReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CANCEL_PASSWD_REQ, cSCancelPasswdReq, null, false, false, false);
	}

	private bool HandleCancelCodeRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSCancelPasswdRsp stCancelPasswdRsp = pkg.stCancelPasswdRsp;
		if (stCancelPasswdRsp == null)
		{
			FDebug.Log("FTreasureManager.stCancelPasswdRsp is null!!!");
			return false;
		}
		int iEno = stCancelPasswdRsp.iEno;
		if (iEno == 0)
		{
			// The server's cancel time starts the countdown, with 60 added in SetPasswdCancelTime.
			// isOpenTipsCancelPanel is raised after the countdown is stored and before the event
			// fires.
			this.SetPasswdCancelTime(stCancelPasswdRsp.dwCancelTime);
			this.isOpenTipsCancelPanel = true;
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Cancel_SeCode_Done, null, null);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stCancelPasswdRsp.iEno), 2f, 0f, 0f);
		}
		return false;
	}

	/// <summary>
	/// Both codes go to the server as byte arrays from FTableMgr.StringToBytes; HandleChangeCodeRsp
	/// reports the outcome.
	/// </summary>
	public void HandleChangeCodeReq(string oldCode, string newCode)
	{
		CSModifyPasswdReq cSModifyPasswdReq = new CSModifyPasswdReq();
		cSModifyPasswdReq.szOldPasswd = FTableMgr.StringToBytes(oldCode);
		cSModifyPasswdReq.szNewPasswd = FTableMgr.StringToBytes(newCode);
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MODIFY_PASSWD_REQ, cSModifyPasswdReq, null, false, false, false);
	}

	private bool HandleChangeCodeRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSModifyPasswdRsp stModifyPasswdRsp = pkg.stModifyPasswdRsp;
		if (stModifyPasswdRsp == null)
		{
			FDebug.Log("FTreasureManager.stModifyPasswdRsp is null!!!");
			return false;
		}
		int iEno = stModifyPasswdRsp.iEno;
		if (iEno == 0)
		{
			// Success shows a fixed table message, while the error path uses the server's code as
			// the message id.
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(917), 2f, 0f, 0f);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Change_SeCode_Done, null, null);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stModifyPasswdRsp.iEno), 2f, 0f, 0f);
		}
		return false;
	}

	public void HandleSetCodeReq(string code)
	{
		CSSetPasswdReq cSSetPasswdReq = new CSSetPasswdReq();
		cSSetPasswdReq.szPasswd = FTableMgr.StringToBytes(code);
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SET_PASSWD_REQ, cSSetPasswdReq, null, false, false, false);
	}

	private bool HandleSetCodeRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSSetPasswdRsp stSetPasswdRsp = pkg.stSetPasswdRsp;
		if (stSetPasswdRsp == null)
		{
			FDebug.Log("FTreasureManager.stSetPasswdRsp is null!!!");
			return false;
		}
		int iEno = stSetPasswdRsp.iEno;
		if (iEno == 0)
		{
			// A new code is active with no countdown running, so GetSecCodeState now reports
			// SettingCode.
			this.chIsPasswdActive = 1;
			this.SetPasswdCancelTime(0u);
			this.isLoginInputCode = false;
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(916), 2f, 0f, 0f);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Set_SeCode_Done, null, null);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stSetPasswdRsp.iEno), 2f, 0f, 0f);
		}
		return false;
	}

	/// <summary>
	/// Reseeds all state from the login data and resets both UI flags. Null data returns early and
	/// leaves the earlier state untouched.
	/// </summary>
	public void RefreshRoleEnterData(CSRoleEnterData data)
	{
		if (data == null)
		{
			return;
		}
		this.isLoginInputCode = false;
		this.isOpenTipsCancelPanel = false;
		this.chIsPasswdActive = data.chIsPasswdActive;
		this.SetPasswdCancelTime(data.dwPasswdCancelTime);
	}

	/// <summary>
	/// A nonzero time gets 60 added, so 300 becomes 360; 0 stays 0 to mean no countdown. The start
	/// stamp is taken either way and truncated to whole seconds.
	/// </summary>
	private void SetPasswdCancelTime(uint cancelTime)
	{
		if (cancelTime > 0u)
		{
			this.dwPasswdCancelTime = cancelTime + 60u;
		}
		else
		{
			this.dwPasswdCancelTime = cancelTime;
		}
		this.getCancelTimeFrStart = (uint)Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Returns the seconds left. With 360 stored at stamp 1000, a call at realtime 1100.4 gives an
	/// elapsed time of 100 and returns 260; once elapsed reaches 360 it returns 0. Comparing before
	/// subtracting keeps the uint result from wrapping.
	/// </summary>
	public uint GetPasswdCancelTime()
	{
		if (this.dwPasswdCancelTime <= 0u)
		{
			return 0u;
		}
		uint elapsed = (uint)Time.realtimeSinceStartup - this.getCancelTimeFrStart;
		if (elapsed >= this.dwPasswdCancelTime)
		{
			return 0u;
		}
		return this.dwPasswdCancelTime - elapsed;
	}

	public void LogTimeTest()
	{
		FFileLogger.Log("FGlobalPlayerData.Instance.NowServerTime" + FGlobalPlayerData.Instance.NowServerTime.ToString());
		FFileLogger.Log("[FTreasureCodeManager]:dwPasswdCancelTime" + this.dwPasswdCancelTime.ToString());
	}

	public void SetHaveInputCodeUnlock()
	{
		this.isLoginInputCode = true;
	}

	public bool IsHaveInputCodeUnlock()
	{
		return this.isLoginInputCode;
	}

	private string GetLocalStoreUnlockPath()
	{
		return "haveInputCodeUnlock" + FGlobalMiscData.gTutorialGIDStr;
	}

	/// <summary>
	/// No active code gives NULL. An active code with no countdown gives SettingCode, an unexpired
	/// countdown gives CancelingCode, and an expired one falls back to NULL.
	/// </summary>
	public SecondCodeState GetSecCodeState()
	{
		if (this.chIsPasswdActive == 0)
		{
			return SecondCodeState.NULL;
		}
		if (this.dwPasswdCancelTime <= 0u)
		{
			return SecondCodeState.SettingCode;
		}
		if (this.GetPasswdCancelTime() > 0u)
		{
			return SecondCodeState.CancelingCode;
		}
		return SecondCodeState.NULL;
	}

	private void OnDestroy()
	{
		this.DetachNetEvent();
		FTreasureCodeManager.mInstance = null;
	}
}
