/*
 * Registers under PlayerState_Driving; the state accepts every transition, and its Start, Update
 * and Stop carry no behavior of their own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FDrivingState : FState 
{

	public FDrivingState () : base()
	{

	}
	
	override public void Init ()
	{
		base.Init ();

        playerState = FPlayerController.EPlayerState.PlayerState_Driving;
	}
	
	override public void UnInit ()
	{
		
	}
	
	override public bool	CheckState ()
	{
		return true;
	}

    override public void Start()
    {
    }

    override public void Update()
    {
        if (IsSuspend())
            return;

    }

    override public void Stop()
    {
    }
}
