/*
 * Base mover that holds a movement state. IsMoving counts every state except UnMoving as moving,
 * and the virtual Init, Start, Update and Stop do nothing until a subclass overrides them.
 */
using UnityEngine;

public class FMover
{
	
	[HideInInspector()]
	protected MoveState curMoveState = MoveState.MoveState_UnMoving;
	
	public MoveState CurMoveState
	{
		get 
		{
			return curMoveState;
		}
	}
	
	public enum MoveState
	{
		MoveState_PreMoving = 0,
		MoveState_Moving,
		MoveState_PostMoving,
		MoveState_UnMoving,
	}
	
	public virtual void Init (FController newController = null)
	{
	}
	
	public virtual bool IsMoving()
	{
		return curMoveState != MoveState.MoveState_UnMoving;
	}
	
	public virtual MoveState GetMoveState()
	{
		return curMoveState;
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Stop ()
	{
	}
 
}
