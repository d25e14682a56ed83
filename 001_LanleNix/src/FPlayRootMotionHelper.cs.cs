/*
 * A timed state machine that moves an object from its NavMeshAgent over to Animator root motion,
 * plays and stops an animation, then turns root motion off. Restart arms it in the Wait state, and
 * OnUpdate, called once per frame, advances it one step at a time: open root motion, wait
 * openRootMotionTime, PlayAnim, wait playAnimTime, StopAnim, wait stopAnimTime, CloseRootMotion.
 * One more OnUpdate after that returns true once and drops back to None. PlayAnim and StopAnim are
 * empty hooks for subclasses. OnStart must run first to reset the state, and owner, objAnimator
 * and objNavMeshAgent must be assigned beforehand.
 */
using UnityEngine;

public abstract class FPlayRootMotionHelper
{
	public enum EPlayRootMotionState
	{
		EPlayRootMotionState_None,
		EPlayRootMotionState_Wait,
		EPlayRootMotionState_OpenApplyRootMotion,
		EPlayRootMotionState_PlayAnim,
		EPlayRootMotionState_StopAnim,
		EPlayRootMotionState_CloseApplyRootMotion
	}

	protected GameObject owner;

	protected Animator objAnimator;

	protected NavMeshAgent objNavMeshAgent;

	protected float openRootMotionTime = 0.50f;

	protected float playAnimTime = 0.50f;

	protected float stopAnimTime = 0.50f;

	protected float closeRootMotionTime = 0.50f;

	/// <summary>
	/// The current step. None means idle, and OnUpdate then does nothing and returns false.
	/// </summary>
	private FPlayRootMotionHelper.EPlayRootMotionState curState;

	/// <summary>
	/// With curStateDuration, this times the current step. The step ends on the first OnUpdate
	/// where Time.time minus this start is strictly greater than the duration.
	/// </summary>
	private float curStateStartTime;

	private float curStateDuration;

	/// <summary>
	/// Set by Restart and cleared when the sequence finishes or OnStart runs, so a Restart while a
	/// sequence is running is ignored.
	/// </summary>
	private bool isStart;

	public GameObject Owner
	{
		get
		{
			return this.owner;
		}
		set
		{
			this.owner = value;
		}
	}

	public Animator ObjAnimator
	{
		get
		{
			return this.objAnimator;
		}
		set
		{
			this.objAnimator = value;
		}
	}

	public NavMeshAgent ObjNavMeshAgent
	{
		get
		{
			return this.objNavMeshAgent;
		}
		set
		{
			this.objNavMeshAgent = value;
		}
	}

	public float OpenRootMotionTime
	{
		get
		{
			return this.openRootMotionTime;
		}
		set
		{
			this.openRootMotionTime = value;
		}
	}

	public float PlayAnimTime
	{
		get
		{
			return this.playAnimTime;
		}
		set
		{
			this.playAnimTime = value;
		}
	}

	public float StopAnimTime
	{
		get
		{
			return this.stopAnimTime;
		}
		set
		{
			this.stopAnimTime = value;
		}
	}

	public float CloseRootMotionTime
	{
		get
		{
			return this.closeRootMotionTime;
		}
		set
		{
			this.closeRootMotionTime = value;
		}
	}

	/// <summary>
	/// Switching to the state that is already current is a no-op, so that state's start time is not
	/// reset.
	/// </summary>
	private void SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState nextState, float nextStateDuration)
	{
		if (this.curState == nextState)
		{
			return;
		}
		this.curState = nextState;
		this.curStateStartTime = Time.time;
		this.curStateDuration = nextStateDuration;
	}

	/// <summary>
	/// Missing references are only logged. The state is still reset to None and true is returned.
	/// </summary>
	public virtual bool OnStart()
	{
		if (this.owner == null)
		{
			FDebug.LogError("FPlayRootMotionHelper没有配置owner!");
		}
		if (this.objAnimator == null)
		{
			FDebug.LogError("FPlayRootMotionHelper没有配置objAnimator!");
		}
		if (this.objNavMeshAgent == null)
		{
			FDebug.LogError("FPlayRootMotionHelper没有配置objNavMeshAgent!");
		}
		this.curState = FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_None;
		this.isStart = false;
		return true;
	}

	/// <summary>
	/// With the default 0.5 s times and Restart at t=0, the first update opens root motion at about
	/// t=0.02. PlayAnim follows once t passes 0.52, StopAnim about 0.5 s after that, and
	/// CloseRootMotion 0.5 s later. The next update returns true and clears isStart.
	/// </summary>
	public virtual bool OnUpdate()
	{
		switch (this.curState)
		{
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_None:
			return false;
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_Wait:
			this.OpenRootMotion();
			this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_OpenApplyRootMotion, this.openRootMotionTime);
			return false;
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_OpenApplyRootMotion:
			if (Time.time - this.curStateStartTime > this.curStateDuration)
			{
				this.PlayAnim();
				this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_PlayAnim, this.playAnimTime);
			}
			return false;
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_PlayAnim:
			if (Time.time - this.curStateStartTime > this.curStateDuration)
			{
				this.StopAnim();
				this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_StopAnim, this.stopAnimTime);
			}
			return false;
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_StopAnim:
			if (Time.time - this.curStateStartTime > this.curStateDuration)
			{
				this.CloseRootMotion();
				this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_CloseApplyRootMotion, 0f);
			}
			return false;
		case FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_CloseApplyRootMotion:
			this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_None, 0f);
			this.isStart = false;
			return true;
		default:
			return false;
		}
	}

	public void Restart()
	{
		if (this.isStart)
		{
			return;
		}
		this.SwitchNextState(FPlayRootMotionHelper.EPlayRootMotionState.EPlayRootMotionState_Wait, 0f);
		this.isStart = true;
	}

	public virtual void OpenRootMotion()
	{
		// The agent is stopped and disabled only when the owner is active and the agent is
		// enabled. CloseRootMotion does not enable it again.
		if (this.owner.activeSelf && this.objNavMeshAgent.enabled)
		{
			this.objNavMeshAgent.Stop();
			this.objNavMeshAgent.enabled = false;
		}
		this.objAnimator.applyRootMotion = true;
	}

	public virtual void PlayAnim()
	{
	}

	public virtual void StopAnim()
	{
	}

	public virtual void CloseRootMotion()
	{
		this.objAnimator.applyRootMotion = false;
	}
}
