/*
 * Keeps a boolean flag that stays true for Duration seconds, measured with Time.time, and is
 * advanced by calling OnTick each frame. On expiry the flag clears itself or, when IsCycle is set,
 * restarts its timing; either way onTimeOver fires once per expiry. A second, delayed path runs
 * through DelayTrueTime: RealValue becomes true at once, but FlagValue is only raised after the
 * delay has passed in OnTick. Writing FlagValue always restarts the start time, so a Duration set
 * right after it counts from that moment.
 */
using UnityEngine;

public class EventFlagTimer
{
	public delegate void OnTimeOverDelegate ();

	public event OnTimeOverDelegate onTimeOver;
	
	public FAIController.EAIResponsePlayer rspFlag;
	private bool isActive=true;
	public bool IsActive
	{
		get{return isActive;}
		set{isActive=value;}
	}
	
	private bool flagValue=false;//返回值
	private bool realValue=false;//实际值
	/// <summary>
	/// Writing false runs Reset, which also restores the default duration and drops the target, and
	/// it cancels any pending delay.
	/// </summary>
	public bool FlagValue
	{
		get{return flagValue;}
		set
		{
			this.startTime=Time.time;
			flagValue=value;
			this.realValue=value;
			if(!flagValue)
			{
				Reset();
				isNeedDelay=false;
			}
		}
	}
	public bool RealValue
	{
		get{return realValue;}
	}
			
	private float startTime = 0f;
	
	private float duration=99999f;
	public float Duration
	{
		get{return duration;}
		set{duration=value;}
	}
	
	private bool isCycle=false;
	public bool IsCycle
	{
		get{return isCycle;}
		set{isCycle=value;}
	}

	private GameObject target = null;
	public GameObject Target
	{
		get{ return target; }
		set{ target = value; }
	}
	
	//延长true的时间
	private float delayTrueTime=0f;
	public float DelayTrueTime
	{
		get{return delayTrueTime;}
		set
		{
			delayTrueTime=value;
			isNeedDelay=true;
			this.delayStartTime=Time.time;
			realValue=true;
		}
	}
	
	private bool isNeedDelay=false;
	private float delayStartTime=0f;
	
	public void Reset()
	{
		this.flagValue=false;
		this.duration=99999f;
		startTime=Time.time;
		target=null;
		this.delayTrueTime=0f;
		this.realValue=false;
	}
	
	public void RestartTimer()
	{
		this.startTime=Time.time;
	}
	
	//清理
	public void Clear()
	{
		this.flagValue=false;
		this.duration=99999f;
		startTime=Time.time;
		target=null;
		// Unlike Reset, this also removes every onTimeOver subscriber and cancels a pending delay.
		this.onTimeOver=null;
		this.delayTrueTime=0f;
		this.isNeedDelay=false;
		this.realValue=false;
	}
	
	public void OnTick()
	{
		if (!isActive)
			return;
		if (flagValue)
		{
			// With Duration 10 and a start at t=5, the first tick after t=15 expires the flag.
			if (Time.time - startTime > this.duration)
			{
				if (isCycle == false)
				{
					this.flagValue = false;
					this.Reset();
					isNeedDelay=false;
				}
				else
				{
					this.startTime=Time.time;
				}
				if (onTimeOver != null)
				{
					onTimeOver();
				}
			}
		}
		else if (isNeedDelay)
		{
			if((Time.time - this.delayStartTime)>delayTrueTime)
			{
				// Raising the flag through the property restarts startTime, so Duration counts
				// from the end of the delay.
				this.FlagValue=true;
				isNeedDelay=false;
			}
		}
	}
}
