/*
 * Keeps one real-time countdown per server punishment rule and answers whether a rule is still
 * running. InstanceInit builds the timer array, indexed by rule id, and registers the response
 * handler. SendGetPunishRuleReq asks the server, and RecvGetPunishRuleRes starts a timer for each
 * rule id, with the paired RuleEndTime value as its duration in seconds, then shows a popup for
 * four ranking-ban rules. Unity's Update ticks every timer each frame; an expired timer
 * deactivates and calls OnFinishPunish, which only logs. The Is… queries compare the remaining
 * time from GetPunishTime against a 0.1-second margin.
 */
using protocol;
using System;
using UnityEngine;

public class FZeroIncomeMgr : MonoBehaviour
{
	/// <summary>
	/// Measures against Time.realtimeSinceStartup, so time scaling and pauses do not slow the
	/// countdown.
	/// </summary>
	public class PunishTimer
	{
		private bool isActive;

		private int punishRule;

		private float duration;

		private float startTime;

		private PunishTimerHandler onFinish;

		public bool IsActive
		{
			get
			{
				return this.isActive;
			}
			private set
			{
				this.isActive = value;
			}
		}

		/// <summary>
		/// Duration minus elapsed time; e.g. a duration of 60 started at 100 and read at 130 gives
		/// 30. It can be zero or negative between expiry and the next OnUpdate.
		/// </summary>
		public float PunishRestTime
		{
			get
			{
				if (this.IsActive)
				{
					return this.duration - (Time.realtimeSinceStartup - this.startTime);
				}
				return 0f;
			}
			private set
			{
			}
		}

		/// <summary>
		/// Refuses, returning false, while a countdown is running, so callers must Clear first.
		/// onFinish is nulled before Combine so that only the given handler remains.
		/// </summary>
		public bool Init(int punishRule, float duration, PunishTimerHandler onFinish)
		{
			if (this.IsActive)
			{
				return false;
			}
			this.punishRule = punishRule;
			this.duration = duration;
			this.onFinish = null;
			this.onFinish = (PunishTimerHandler)Delegate.Combine(this.onFinish, onFinish);
			this.IsActive = true;
			this.startTime = Time.realtimeSinceStartup;
			return this.IsActive;
		}

		public void Clear()
		{
			this.IsActive = false;
			this.punishRule = 0;
			this.duration = 0f;
			this.startTime = 0f;
			this.onFinish = null;
		}

		/// <summary>
		/// Fires once: IsActive is cleared before the handler runs, and the handler's return value
		/// is ignored.
		/// </summary>
		public void OnUpdate()
		{
			if (this.IsActive && Time.realtimeSinceStartup - this.startTime > this.duration)
			{
				this.IsActive = false;
				if (this.onFinish != null)
				{
					this.onFinish(this.punishRule);
				}
			}
		}
	}

	public delegate bool PunishTimerHandler(int punishRule);

	/// <summary>
	/// One slot per rule id from 0 to PUNISH_RULE_MAX − 1; slot 0 is allocated but
	/// ActivePunishTimer never starts it.
	/// </summary>
	private FZeroIncomeMgr.PunishTimer[] punishTimers;

	public static FZeroIncomeMgr Instance
	{
		get
		{
			return FGameRoot.Instance.zeroIncomeMgr;
		}
	}

	/// <summary>
	/// Must run before any query, because GetPunishTime and ShowPunishPopMsg index the array
	/// without a null check.
	/// </summary>
	public void InstanceInit()
	{
		this.InitPunishTimers();
		this.AttachNetEvent();
	}

	private void OnDestroy()
	{
		this.DetachNetEvent();
	}

	private void AttachNetEvent()
	{
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GET_PUNISH_RULE_RES, new HandlePackage(this.RecvGetPunishRuleRes));
	}

	private void DetachNetEvent()
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GET_PUNISH_RULE_RES, new HandlePackage(this.RecvGetPunishRuleRes));
	}

	public bool InitPunishTimers()
	{
		int ruleCount = protocolMacros.PUNISH_RULE_MAX;
		this.punishTimers = new FZeroIncomeMgr.PunishTimer[ruleCount];
		for (int i = 0; i < ruleCount; i++)
		{
			this.punishTimers[i] = new FZeroIncomeMgr.PunishTimer();
		}
		return true;
	}

	private bool OnFinishPunish(int punishRule)
	{
		FFileLogger.Log("OnFinishPunish, unlock " + punishRule.ToString());
		return true;
	}

	/// <summary>
	/// Accepts ids 1 to PUNISH_RULE_MAX − 1 only. A running timer is cleared and restarted, so a
	/// repeated server answer resets the countdown to the new duration.
	/// </summary>
	private bool ActivePunishTimer(int punishRule, float duration)
	{
		if (punishRule <= 0 || punishRule >= protocolMacros.PUNISH_RULE_MAX)
		{
			return false;
		}
		if (this.punishTimers == null)
		{
			return false;
		}
		if (this.punishTimers[punishRule] == null)
		{
			return false;
		}
		this.punishTimers[punishRule].Clear();
		this.punishTimers[punishRule].Init(punishRule, duration, new FZeroIncomeMgr.PunishTimerHandler(this.OnFinishPunish));
		FFileLogger.Log("ActivePunishTimer, punishRule: " + punishRule.ToString() + " duration: " + duration.ToString());
		return true;
	}

	private void Update()
	{
		if (this.punishTimers != null)
		{
			for (int i = 0; i < this.punishTimers.Length; i++)
			{
				if (this.punishTimers[i] != null)
				{
					this.punishTimers[i].OnUpdate();
				}
			}
		}
	}

	/// <summary>
	/// The caller must pass an id within the array bounds; an inactive timer reads as 0.
	/// </summary>
	public float GetPunishTime(int punishRule)
	{
		if (this.punishTimers[punishRule] != null && this.punishTimers[punishRule].IsActive)
		{
			return this.punishTimers[punishRule].PunishRestTime;
		}
		return 0f;
	}

	/// <summary>
	/// Splits seconds into days, hours, minutes and seconds; e.g. 90061 gives 1 day, with 3661 left
	/// giving 1 hour, with 61 left giving 1 minute and 1 second. Negative input yields zero or
	/// negative parts, since integer division truncates toward zero.
	/// </summary>
	public static string ConvertTime(int seconds)
	{
		int days = seconds / 86400;
		seconds -= 86400 * days;
		int hours = seconds / 3600;
		seconds -= 3600 * hours;
		int minutes = seconds / 60;
		seconds -= 60 * minutes;
		return string.Format("{0}天{1}时{2}分{3}秒", new object[]
		{
			days,
			hours,
			minutes,
			seconds
		});
	}

	/// <summary>
	/// Rules 1–12 map to pop-message ids 755–766 (rule + 754), and any other id maps to 161.
	/// </summary>
	public static string GetPunishTypeName(int punishRule)
	{
		switch (punishRule)
		{
		case 1:
			return FTableMgr.Instance.GetPopMsgStr(755);
		case 2:
			return FTableMgr.Instance.GetPopMsgStr(756);
		case 3:
			return FTableMgr.Instance.GetPopMsgStr(757);
		case 4:
			return FTableMgr.Instance.GetPopMsgStr(758);
		case 5:
			return FTableMgr.Instance.GetPopMsgStr(759);
		case 6:
			return FTableMgr.Instance.GetPopMsgStr(760);
		case 7:
			return FTableMgr.Instance.GetPopMsgStr(761);
		case 8:
			return FTableMgr.Instance.GetPopMsgStr(762);
		case 9:
			return FTableMgr.Instance.GetPopMsgStr(763);
		case 10:
			return FTableMgr.Instance.GetPopMsgStr(764);
		case 11:
			return FTableMgr.Instance.GetPopMsgStr(765);
		case 12:
			return FTableMgr.Instance.GetPopMsgStr(766);
		default:
			return FTableMgr.Instance.GetPopMsgStr(161);
		}
	}

	/// <summary>
	/// Declines only when the timer exists and is inactive. The remaining time is truncated to
	/// whole seconds, so 125.9 shows as 0 days, 0 hours, 2 minutes and 5 seconds.
	/// </summary>
	public bool ShowPunishPopMsg(int punishRule)
	{
		if (this.punishTimers[punishRule] != null && !this.punishTimers[punishRule].IsActive)
		{
			FFileLogger.Log("[ZeroMode] ShowPunishPopMsg, IsActive false");
			return false;
		}
		int restSeconds = (int)this.punishTimers[punishRule].PunishRestTime;
		FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700031), FZeroIncomeMgr.GetPunishTypeName(punishRule), FZeroIncomeMgr.ConvertTime(restSeconds)), POPMSG_TYPE.OK, null, null, null, null, 0, false, null, null);
		return true;
	}

	/// <summary>
	/// True only while more than 0.1 s remain; with 0.05 s left it already reports false.
	/// </summary>
	public bool IsZeroIncome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_ZERO_INCOME) - 0.1f > 0f;
	}

	public bool IsFriendChgleRankZeroInCome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_CHLG_FRI_RANK) - 0.1f > 0f;
	}

	public bool IsFriendPVPRankZeroInCome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_PVP_FRI_RANK) - 0.1f > 0f;
	}

	public bool IsFriendMultPVERankZeroIncome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_MULTPVE_FRI_RANK) - 0.1f > 0f;
	}

	public bool IsAreaChgleRankZeroInCome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_CHLG_SVR_RANK) - 0.1f > 0f;
	}

	public bool IsAreaPVPRankZeroIncome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_PVP_SVR_RANK) - 0.1f > 0f;
	}

	public bool IsAreaMultPVERankZeroIcome()
	{
		return this.GetPunishTime(protocolMacros.PUNISH_RULE_BAN_MULTPVE_SVR_RANK) - 0.1f > 0f;
	}

	/// <summary>
	/// The reply arrives through RecvGetPunishRuleRes, registered in AttachNetEvent.
	/// </summary>
	public void SendGetPunishRuleReq()
	{
		FFileLogger.Log("SendGetPunishRuleReq");
		CSGetPunishRuleReq req = new CSGetPunishRuleReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GET_PUNISH_RULE_REQ, req, null, false, false, false);
	}

	/// <summary>
	/// Reads bRuleCnt pairs of rule id and duration. Ids outside the valid range are skipped by
	/// ActivePunishTimer but still logged. Popups run in a second pass, after every timer has
	/// started, and only for the four friend/server challenge and PVP rank bans.
	/// </summary>
	private bool RecvGetPunishRuleRes(ushort msgID, ref CSMsgBody pkg)
	{
		CSGetPunishRuleRes stGetPunishRuleRes = pkg.stGetPunishRuleRes;
		if (stGetPunishRuleRes == null)
		{
			FFileLogger.Log("HandleGetPunishRuleRes msg = null");
			return false;
		}
		FFileLogger.Log("HandleGetPunishRuleRes Recv CSGetPunishRuleRes");
		for (int i = 0; i < stGetPunishRuleRes.bRuleCnt; i++)
		{
			this.ActivePunishTimer(stGetPunishRuleRes.szRuleId[i], stGetPunishRuleRes.RuleEndTime[i]);
			FFileLogger.Log("[ZeroMode] rule: " + stGetPunishRuleRes.szRuleId[i].ToString() + " time: " + stGetPunishRuleRes.RuleEndTime[i].ToString());
		}
		for (int j = 0; j < stGetPunishRuleRes.bRuleCnt; j++)
		{
			if (stGetPunishRuleRes.szRuleId[j] == protocolMacros.PUNISH_RULE_BAN_CHLG_FRI_RANK || stGetPunishRuleRes.szRuleId[j] == protocolMacros.PUNISH_RULE_BAN_CHLG_SVR_RANK || stGetPunishRuleRes.szRuleId[j] == protocolMacros.PUNISH_RULE_BAN_PVP_FRI_RANK || stGetPunishRuleRes.szRuleId[j] == protocolMacros.PUNISH_RULE_BAN_PVP_SVR_RANK)
			{
				this.ShowPunishPopMsg(stGetPunishRuleRes.szRuleId[j]);
			}
		}
		return true;
	}
}
