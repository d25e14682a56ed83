/*
 * Drives a player vehicle along moveRoute with HOTween, one waypoint at a time. MoveToRoute starts
 * at waypoint 0. Each finished position tween lands in OnTweenMoveComplete, which reports the node
 * to the route and starts the next leg, and the last leg ends the move. Level events matched
 * against vechileEventMap start, stop, pause, resume or re-speed the vehicle, or toggle bot AI. A
 * boarding event with a matching trigger ID starts or resumes the route.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

// 玩家载具控制组件
public class FVehicleController_Player : FVehicleController
{
	public enum EVehicleEvent{
		None,
		StartMove,
		StopMove,
		PauseMove,
		ResumeMove,
		GetoffPlayer,
		ChangeSpeed,
		EnableBotsAI,
		DisableBotsAI,
	}

	/// <summary>
	/// Binds a level event ID to a vehicle action; for ChangeSpeed, param1 is the new speed and
	/// param2 the delay in seconds.
	/// </summary>
	[System.Serializable]
	public class VechileEventMap
	{
		public EVehicleEvent vehicleEventType;
		public int levelEventID;
		public float param1;
		public float param2;
	}

	public FRoute moveRoute;
	public VechileEventMap[] vechileEventMap;

	protected Tweener rotateTweener = null;
	private float rotateDuration = 0f;
	
	#region Override Mono
	public override void AttachEvent ()
	{
		base.AttachEvent ();
		FGameRoot.rootEventDispatcher.AttachListenerNext(this,GameLogicEventDefs.Event_Player_Geton_Vehicle);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this,GameLogicEventDefs.TaskLevel_InLevelEvent);
	}

	/// <summary>
	/// Must detach the same two events that AttachEvent registers.
	/// </summary>
	public override void DetachEvent ()
	{
		base.DetachEvent ();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this,GameLogicEventDefs.Event_Player_Geton_Vehicle);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this,GameLogicEventDefs.TaskLevel_InLevelEvent);
	}
	
	/// <summary>
	/// Event_Player_Geton_Vehicle expects an int trigger ID and a bool continue flag; other payload
	/// types make these casts throw.
	/// </summary>
	public override bool OnFireEvent (uint key, object param1, object param2)
	{
		switch (key) {
		case GameLogicEventDefs.Event_Player_Geton_Vehicle:
			OnPlayerGetonVehicle((int)param1,(bool)param2);
			break;
		case GameLogicEventDefs.TaskLevel_InLevelEvent:
			InLevelEvent ievent = param1 as InLevelEvent;
			if(ievent != null){
				OnInLevelEvent(ievent.eventID);
			}
			break;
		}
		return base.OnFireEvent (key, param1, param2);
	}
	#endregion
	
	/// <summary>
	/// If left at -1, boarding events are ignored for this vehicle.
	/// </summary>
	public int vehicleTriggerID = -1;
	// 暂停所有的移动
	private void StopTweener()
	{
		// Pauses rather than kills; MoveToPosition replaces both references with new tweens.
		if(moveTweener != null)
		{
			moveTweener.Pause();
		}
		
		if(rotateTweener != null)
		{
			rotateTweener.Pause();
		}
	}
	
	// 移动一个路径点，并且开始车头转向
	private Tweener MoveToPosition(Vector3 pos, Vector3 eulerAngles)
	{
		// The rotation is timed to the travel time so heading and position arrive together. For
		// example, 20 units at speed 5 gives a 4 s turn, matching the speed-based move tween.
		rotateDuration = (pos- transform.position).magnitude / myVehicle.moveSpeed;
		
		TweenParms parms = new TweenParms();
		parms.Prop("position", pos);
		parms.OnComplete(OnTweenMoveComplete);
		parms.SpeedBased(true);
		parms.AutoKill(true);
		moveTweener = HOTween.To(transform, myVehicle.moveSpeed, parms);
		
		TweenParms wParms = new TweenParms();
		wParms.Prop("rotation", eulerAngles);
		wParms.AutoKill(true);
		rotateTweener = HOTween.To(transform, rotateDuration, wParms);
		
		StartInterpolateMove(this.transform.position, pos);

		return moveTweener;
	}
	
	// 开始移动
	private void OnTweenMoveComplete()
	{
		// The route is told about the node even when paused; ResumeMove later advances the index.
		myRoute.OnReachedPathNode(this.gameObject, currentRouteIndex);
		
		if(isPaused == true)
		{
			return;
		}

		
		// With Length 3, finishing index 2 fails this test and ends the move.
		if(currentRouteIndex < myRoute.Length -1 )
		{
			currentRouteIndex++;
			
			StopTweener();
            FWayPoint wayPoint = myRoute.GetWaypointByIndex(currentRouteIndex);

            if (wayPoint != null)
            {
                moveTweener = MoveToPosition(wayPoint.transform.position, wayPoint.transform.eulerAngles);          
            }
		}else
		{
			OnMoveReached();
			StopMove();
			EndInterpolateMove();
		}
	}
	
	// 用waypoint路径 开始移动
	public override void MoveToRoute()
	{
		if(myRoute != null && myRoute.Length > 0)
		{
			currentRouteIndex = 0;
			currentMoveTarget = null;
			lastMoveTarget = null;
			myVehicle.StartEngine();
			
			isPaused = false;

            FWayPoint wayPoint = myRoute.GetWaypointByIndex(currentRouteIndex);

            if (wayPoint != null)
            {
                moveTweener = MoveToPosition(wayPoint.transform.position, wayPoint.transform.eulerAngles);
				isMoving = true;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.VEHICLE_ENTERSCENE_START, null, null);
            }
		}
	}

	#region PVE LevelEvent
	// 和levelEvent相关的车辆事件
	public void OnInLevelEvent(int eventID)
	{
		// Only the first entry with a matching ID runs.
		for(int i=0 ; i<vechileEventMap.Length ; i++)
		{
			if(vechileEventMap[i].levelEventID == eventID)
			{
				// 处理车辆事件
				HandeVehicleEvent(vechileEventMap[i]);
				break;
			}
		}
	}

	// 处理车辆事件
	private bool HandeVehicleEvent(VechileEventMap vehicleEvent)
	{
		switch (vehicleEvent.vehicleEventType)
		{
		case EVehicleEvent.StartMove:
			SetCurrentRoute(moveRoute);
			MoveToRoute();
			break;
		case EVehicleEvent.StopMove:
			StopMove();
			break;
		case EVehicleEvent.PauseMove:
			PauseMove();
			break;
		case EVehicleEvent.ResumeMove:
			ResumeMove();
			break;
		case EVehicleEvent.ChangeSpeed:
			myVehicle.moveSpeed = vehicleEvent.param1;
			if (!isPaused)
			{
				// Both values are truncated to int, so a param2 of 1.5 waits 1 second.
				StartCoroutine(DelayNotifyChangeSpeed((int)vehicleEvent.param2, (int)vehicleEvent.param1));
			}
			break;
		case EVehicleEvent.EnableBotsAI:
			EnableBotsAI();
			break;
		case EVehicleEvent.DisableBotsAI:
			DisableBotsAI();
			break;
		}
		return true;
	}
	
	IEnumerator DelayNotifyChangeSpeed(float delayTime, float speedValue)
	{
		yield return new WaitForSeconds(delayTime);
		
		// Restarts the current leg from the present position so the new moveSpeed takes effect,
		// unless the vehicle stopped or paused during the delay.
		if(myRoute != null && isMoving && !isPaused && currentRouteIndex < myRoute.waypoints.Length )
		{
			StopTweener();

            FWayPoint wayPoint = myRoute.GetWaypointByIndex(currentRouteIndex);

            if (wayPoint != null)
            {
                moveTweener = MoveToPosition(wayPoint.transform.position, wayPoint.transform.eulerAngles);
            }
		}
	}
	
	public void OnPlayerGetonVehicle (int vehicleTriggerID,bool continueMove)
	{
		// Ignores the event when no route is set, when the ID is -1, or when it belongs to another
		// trigger.
		if(moveRoute == null || vehicleTriggerID == -1 || vehicleTriggerID != this.vehicleTriggerID)
		{
			return;
		}
		if(continueMove)
		{
			ResumeMove();
		}else
		{
			SetCurrentRoute(moveRoute);
			MoveToRoute();//开始载具移动
			FPlayerController.Instance.vehicleController = this;//需要将该移动载具设置给使用载具玩家
		}
	}
	#endregion
	
	#region Move State
	// 重新开始移动
	public override void ResumeMove()
	{
		if(isPaused == false)
		{  
			return;
		}
		
		// A dead vehicle stops instead of resuming; if no waypoint follows currentRouteIndex, the
		// move ends.
		if (myVehicle.isDead)
		{
			StopMove();
		}
		else
		if(currentRouteIndex < myRoute.Length -1 )
		{
			isPaused = false;
			currentRouteIndex ++;
			
            FWayPoint wayPoint = myRoute.GetWaypointByIndex(currentRouteIndex);

            if (wayPoint != null)
            {
                moveTweener = MoveToPosition(wayPoint.transform.position, wayPoint.transform.eulerAngles);              
                isMoving = true;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.VEHICLE_ENTERSCENE_START, null, null);
            }
		}else
		{
			OnMoveReached();
			StopMove();
		}
	}
	#endregion
	
	#region Dodge
	public float dodgeAnimationDuration = 2f;
	private bool isDoding = false;
	public override void Dodge(int dodgeType)
	{
		// Further dodges are dropped until StopDodge, invoked by name after
		// dodgeAnimationDuration, resets DodgeType to 0.
		if(isDoding == true)
			return;
		
		// 玩家进行横向移动时，触发动作播放
		if(myAnimator != null && this.dodgeAnimationDuration > 0)
		{
			isDoding = true;
			myAnimator.SetInteger("DodgeType", dodgeType);			
			Invoke("StopDodge", dodgeAnimationDuration);			
		}
	}
	
	private void StopDodge()
	{
		isDoding = false;
		if(myAnimator != null)
		{
			myAnimator.SetInteger("DodgeType", 0);
		}		
	}
	#endregion
}
