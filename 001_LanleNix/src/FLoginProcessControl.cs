/*
 * Tracks one login sequence and keeps a player from clicking while it is still running.
 * OnLoginStart lists eight required reply IDs, and OnRecvMsg removes each one as it arrives.
 * UpdateLoginProcess and IsInLoginProcess end tracking by calling Reset. This happens after 120 s
 * in total, or after 40 s with no message, both measured with Time.unscaledTime so time scaling
 * has no effect. IsInLoginProcess also resets once all replies are in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FLoginProcessControl
{
	public const float MAX_WAIT_TOTAL_TIME = 120f;
	public const float MAX_WAIT_ONE_MSG_TIME = 40f;

    /// <summary>
    /// Each time value holds 0 after Reset, and isLoginState false stops any checks against it.
    /// </summary>
    private float loginStartTime = 0;
	private float recvNetMsgTime = 0;
    /// <summary>
    /// Holds the message IDs still awaited; List.Remove drops one matching entry per call.
    /// </summary>
    private List<ushort> msgFlags = new List<ushort>();
	private bool isLoginState = false;

    //检查登陆过程流程(默认关闭)
	public bool EnableLoginProcess = false;
	
	#region life
	public void OnLoginStart()
	{
        FFileLogger.Log("Start Login! Time.unscaledTime=" + Time.unscaledTime);
        // Clears any earlier attempt first, so the list holds only these eight IDs.
        Reset();
		recvNetMsgTime = Time.unscaledTime;
        loginStartTime = Time.unscaledTime;
        // Tracking starts disabled, so IsInLoginProcess returns false until another caller sets
        // this to true.
        EnableLoginProcess = false;
		isLoginState = true;

		//登录标记
        msgFlags.Add((ushort)CS_MSG.LOGIN_REQ);
        msgFlags.Add((ushort)CS_MSG.REWARD_REQ);
        msgFlags.Add((ushort)CS_MSG.LOGX5_STEP_REQ);
        msgFlags.Add((ushort)CS_MSG.FETCH_CLASSLIST_REQ);
        msgFlags.Add((ushort)CS_MSG.ROLE_LIST_REQ);
        msgFlags.Add((ushort)CS_MSG.FETCH_EQUIPMENT_REQ);
        msgFlags.Add((ushort)CS_MSG.FETCH_CROUPIER_INFO_REQ);
        msgFlags.Add((ushort)CS_MSG.TIMELIMIT_REQ);

	}
	
	public void UpdateLoginProcess()
	{
		if(isLoginState == false)
		{
			return;
		}
		if(Time.unscaledTime > loginStartTime + MAX_WAIT_TOTAL_TIME)
		{
			FFileLogger.Log("ExitLoginProcess total login time timeout, loginStartTime=" + loginStartTime + ",Time.unscaledTime=" + Time.unscaledTime);
			Reset();
			FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
			return;
		}
		// Example: login starts at t=100 and the last message arrives at t=130. At t=171 this
		// check trips because 171 > 130 + 40, even though the 120 s total limit is still 49 s
		// away.
		if(Time.unscaledTime > recvNetMsgTime + MAX_WAIT_ONE_MSG_TIME)
		{
			FFileLogger.Log("ExitLoginProcess recv one msg timeout, loginStartTime=" + recvNetMsgTime + ",Time.unscaledTime=" + Time.unscaledTime);
            Reset();
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
			return;
		}
	}
	#endregion
	
	#region rpc
	//因为登陆处理流程是异步的，可能会有网络包阻塞,这个函数要立刻返回
	public void OnRecvMsg(ushort msgId)
	{
		if(isLoginState == false)
		{
			return;
		}
		if(msgFlags.Count <= 0)
		{
			return;
		}
		// Every message received during login restarts the 40 s timer, including IDs not in the
		// list. Only listed IDs shrink the list.
		recvNetMsgTime = Time.unscaledTime;
		msgFlags.Remove(msgId);
        FNetMsgManager.Instance.RefreshWaiterSendTime(msgId);

		// isLoginState remains true after the last reply. Only a timeout, or a call to
		// IsInLoginProcess, resets it.
		if(msgFlags.Count <= 0)
		{
			//隐藏登录等待菊花
			FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
		    //表示已经收完所有必须消息了
		    FFileLogger.Log("Received all flag msg! Time.unscaledTime=" + Time.unscaledTime);
		}

	}

    //用于限制在登录时的点击
    public bool IsInLoginProcess()
    {
        if (EnableLoginProcess == false)
        {
            return false;
        }
		if(isLoginState == false)
		{
			return false;
		}
		if(Time.unscaledTime > loginStartTime + MAX_WAIT_TOTAL_TIME)
		{
			Reset();
			return false;
		}
		if(Time.unscaledTime > recvNetMsgTime + MAX_WAIT_ONE_MSG_TIME)
		{
			Reset();
			return false;
		}
		// Having every reply in counts as finished, so state is reset and clicks are allowed
		// again.
		if(msgFlags.Count <= 0)
		{
			Reset();
			return false;
		}
		return true;
    }
	#endregion
	
	#region tool
	public void Reset()
	{
		EnableLoginProcess = false;
		isLoginState = false;
		loginStartTime = 0;
		recvNetMsgTime = 0;
		msgFlags.Clear();
	}
	#endregion
}
