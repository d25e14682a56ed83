/*
 * Countdown label that registers with the HUD and hides itself on Start. Show sets the remaining
 * time, which LateUpdate lowers by frame time and redraws until it reaches zero. OnFinished then
 * hides the menu and fires the countdown-finished event. ShowText shows fixed text with the
 * countdown stopped.
 */
using UnityEngine;

public class FUICountdownMenu : MonoBehaviour 
{
	public UILabel LabelTime;
	public UILabel LabelTitle;
	
	private bool mIsRunTime;
	private float mLastTime;
	
	private bool mIsShowMillisecond;
	
	void Awake()
	{
		mIsRunTime = false;
		mIsShowMillisecond = false;
		mLastTime = 0f;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.countdownMenu = this;
		}
		
		Hide();
	}
	
	void LateUpdate()
	{
		if(!NGUITools.GetActive(this))
		{
			return;
		}
		
		if(mIsRunTime)
		{
			mLastTime -= Time.deltaTime;
			
			UpdateShowTime(mLastTime);
			
			if(mLastTime <= 0f)
			{
				OnFinished();
			}
		}
	}
	
	public void Show(string strTitle, float time, Color color, bool isShowMillisecond = false)
	{
		gameObject.SetActive(true);
		mLastTime = time;
		
		if(LabelTitle)
		{
			LabelTitle.text = strTitle;
		}
		
		if(LabelTime)
		{
			LabelTime.color = color;
		}
		
		UpdateShowTime(time);
		mIsRunTime = true;
		mIsShowMillisecond = isShowMillisecond;
	}
	
	
	public void ShowText(string title, string context, Color color)
	{
		gameObject.SetActive(true);
		// Stopping the timer keeps LateUpdate from overwriting the text.
		mIsRunTime = false;
		if(LabelTitle)
		{
			LabelTitle.text = title;
		}
		
		if(LabelTime)
		{
			LabelTime.color = color;
			LabelTime.text = context;
		}
	}
	
	public void Hide()
	{
		mIsRunTime = false;
		gameObject.SetActive(false);
	}
	
	private void OnFinished()
	{
		Hide();
		
		//倒计时结束，发UI结束事件
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.UI_COUNTDOWNMENU_FINISHED,null,null);
	}
	
	private void UpdateShowTime(float time)
	{
		// The last frame can step past zero, so negative time shows as 00:00.
		if(time < 0f)
		{
			time = 0f;
		}
		
		int minutes = 0;
		int seconds = 0;
		
		if(mIsShowMillisecond)
		{
			// In this mode the first field holds whole seconds and the second hundredths: 3.47
			// shows as 03:47.
			minutes = (int)time;
			float fmills = time - minutes;
			
			FDebug.Log("fmills:" + fmills);
			seconds = Mathf.RoundToInt(fmills * 100);
			FDebug.Log("second:" + seconds);
		}
		else
		{
			// Example: 125.4 rounds to 125, giving 02:05.
			int totalSeconds = Mathf.RoundToInt(time);
			minutes = totalSeconds / 60;
			seconds = totalSeconds % 60;
		}
		
		if(LabelTime)
		{
			LabelTime.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
		}
	}
}
