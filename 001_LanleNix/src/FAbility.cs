/*
 * Defines the base ability that an FAIController runs. Init takes an FAbilityParam, Start begins
 * the ability, Update is polled for an ERunningState, and Stop or Pause end or suspend it. The
 * base versions accept any input and report Success on the first Update. Pause only records the
 * flag, so subclasses override the steps they need. FAbilityParam carries the ability type and the
 * server notification flag and time.
 */
using UnityEngine;
using protocol;

public class FAbilityParam
{
    public FNetController.EAbilityType type;

	public bool serverNotify;
	public uint serverMSTime;
}

public class FAbility
{
    public enum ERunningState
    {
        None,		        // no state
        Success,	        // has done
        Failure,	        // has failed
        Running,	        // is running
    };

    protected bool serverNotify;
    protected bool isPaused;

    public bool ServerNotify
    {
        get { return serverNotify; }
        set { serverNotify = value; }
    }

    public bool IsPaused
    {
        get { return isPaused; }
        set { isPaused = value; }
    }

	/// <summary>
	/// Starts at 1, so an ability that is never scaled runs at the normal rate.
	/// </summary>
	protected float speedScale = 1f;
	public float SpeedScale
	{
        get { return speedScale; }
        set { speedScale = value; }
    }

    protected ERunningState curRunningState;

    public ERunningState CurRunningState
    {
        get { return curRunningState; }
        set { curRunningState = value; }
    }

    protected FAIController controller;

    public FAIController Controller
    {
        get
        {
            return controller;
        }
    }

    public FAbility(FAIController c)
    {
        controller = c;
    }

	protected uint recvAbilityServerTime;

    public virtual bool Init(FAbilityParam param)
    {
        return true;
    }

    public virtual bool Start()
    {
        return true;
    }

    public virtual ERunningState Update()
    {
        return ERunningState.Success;
    }

    public virtual void Stop()
    {

    }

    public virtual void Pause(bool paused)
    {
        IsPaused = paused;
    }
}
