/*
 * Drags a view horizontally while it is pressed and springs it back to its starting local position
 * after release. OnDragView adds each drag step to offsetPos, damped by the left or right rebound
 * factor. On release, OnPressView starts the rebound that Update performs, and calls the finish
 * callback with true for a leftward swipe or false for a rightward one. SetUIEventListener must be
 * called to wire a GameObject's events to this view.
 */
using UnityEngine;
using System;

public class FUIDragView : MonoBehaviour {
	public Transform viewTransform;
	
	//向右反弹调整参数
	private float rightReboundFactor;
	//向左反弹调整参数
	private float LeftReboundFactor;
	
	private bool isRebound = false;
	private bool isPressed = false;
	private Vector3 basePos;
	private Vector3 offsetPos;
	private Vector2 dragOffset;
	private OnDragFinishCall dragFinishCall;
	
	void Start () {
		// basePos is the rest position that every rebound returns to; offsetPos is the live
		// position while dragging.
		basePos = viewTransform.localPosition;
		offsetPos = viewTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		//反弹逻辑
		if(isRebound)
		{
			float dis = offsetPos.x - basePos.x;
			if(dis > 10)
			{
				// Each frame moves 10*dis per second toward base: dis 200 at deltaTime 0.02 moves
				// 40, leaving 160; within 10 units it snaps to base.
				offsetPos.x -= Mathf.Abs(dis*10*RealTime.deltaTime);
			}
			else if(dis < -10)
			{
				offsetPos.x += Mathf.Abs(dis*10*RealTime.deltaTime);
			}
			else{
				isRebound = false;
				viewTransform.localPosition = basePos;
				offsetPos.x = basePos.x;
			}
			viewTransform.localPosition = offsetPos;
		}
	}
	
	public void SetUIEventListener(GameObject go)
	{
		// Plain assignment replaces any handlers already on go.
		UIEventListener.Get(go).onDrag = OnDragView;
		UIEventListener.Get(go).onPress = OnPressView;
	}
	
	public void SetDragFinishCall(OnDragFinishCall call = null)
	{
		dragFinishCall = call;
	}
	
	public void SetReboundFactor(float rightFactor,float leftFactor)
	{
		rightReboundFactor = rightFactor;
		LeftReboundFactor = leftFactor;
	}
	
	public void OnDragView(GameObject go, Vector2 v2)
	{
		if(isPressed)
		{
			//如果左右拖动范围差距过大，return掉
			if(Mathf.Abs(v2.y)/Mathf.Abs(v2.x) > 0.4f)
			{
				return ;
			}
			if(v2.x < 0)
			{
				// A factor of 0.3 makes the view follow 70% of the drag; a factor of 1 holds it
				// still.
				offsetPos.x += v2.x*(1f-LeftReboundFactor);
			}
			
			if(v2.x > 0)
			{
				offsetPos.x += v2.x*(1f-rightReboundFactor);
			}
			viewTransform.localPosition = offsetPos;
			dragOffset = v2;
		}
	}
	
	public void OnPressView(GameObject go , Boolean isPressed)
	{
		this.isPressed = isPressed;
		if(!isPressed)
		{
			isRebound = true;
			float dis = offsetPos.x - basePos.x;
			// dragOffset holds only the last drag step, so either a final step over 50 units or a
			// total offset over 350 counts as a swipe.
			if(dragOffset.x > 50 || dis > 350)
			{
				if(dragFinishCall != null)
				{
					dragFinishCall(false);
				}
					
			}
			else if(dragOffset.x < -50 || dis < -350)
			{
				if(dragFinishCall != null)
				{
					dragFinishCall(true);
				}
			}
			dragOffset = Vector2.zero;
		}
	}
	
	public void SetEnable(Boolean isEnabled)
	{
		// Disabling stops Update, which cancels any rebound in progress; offsetPos is reset but
		// the view is not moved.
		enabled = isEnabled;
		offsetPos.x = basePos.x;
		isRebound = false;
	}
}
