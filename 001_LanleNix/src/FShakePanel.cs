/*
 * Runs the shake screen: it samples the accelerometer each frame, treats a sharp rise in the y
 * reading as a shake, then sends one shake request through FLbsManager and starts a cooldown shown
 * as a countdown. Update drives the flow in a fixed order: first the 0.5 s delay timer that fires
 * ShakeGetSuccess, then the cooldown, and only then new shake detection. Detection is also blocked
 * while FLbsManager is still searching or while isAllowedShake is false. RefreshTimes, RefreshMask
 * and panelState together decide which sub-panel is visible. Show and Hide reset the shared
 * timers, lock or restore screen autorotation, and stop or resume background music.
 */
using UnityEngine;
using System;
using protocol;
using tdrStruct;

public class FShakePanel : MonoBehaviour , IEventListener
{

	public GameObject shakingPanel;
	public GameObject searchingPanel;
	public GameObject waitRspPanel;
	public GameObject countDownObj;
	public FchlgSkipScoreBar countDownLabel;
	public GameObject closeBtn;

	public AudioSource audioSource;
	public AudioClip shakeSound;
	public AudioClip shakeEndSound;

	public UILabel timesLabel;
	
	public FUIItem[] items;

	public GameObject shakeEffect;
	/// <summary>
	/// Tweeners found under shakeEffect; they are rewound and disabled whenever the effect is
	/// reset, and enabled together when a shake starts.
	/// </summary>
	UITweener[] shakeTwns;

	/// <summary>
	/// Cooldown length in seconds. The countdown ends at 0.5 rather than 0, so it really lasts
	/// about 6.49 s and the label shows 6 down to 0.
	/// </summary>
	private float cdTime = 6.99f;

	/// <summary>
	/// Previous accelerometer y sample; CheckShakeUpdate compares the current sample with it.
	/// </summary>
	private float old_y ;
	private float new_y ;
	private float d_y ;
	
	public bool isShakeCD = false;

	/// <summary>
	/// Seconds left in the cooldown; it counts down only while isShakeCD is true.
	/// </summary>
	private float interTime = 0;
	private bool mIsDelayFunction = false;
	private float mDelayFunctionTime = 0;
	
	/// <summary>
	/// Gate for shake detection, derived from the remaining shake count in RefreshTimes and turned
	/// off while a request is in progress.
	/// </summary>
	private bool isAllowedShake = false;

	public enum PanelState
	{
		BEGIN,
		WAITINGGETGPS,
		COUNTDOWNCD,
		SHAKECDEND,
	}

	public PanelState panelState;

	void Awake()
	{
		if ( closeBtn ) {
			UIEventListener.Get(closeBtn).onClick = close;
		}
		if ( shakeEffect ) {
			// A missing shakeEffect leaves shakeTwns null, and every loop over it checks for that.
			shakeTwns = shakeEffect.GetComponentsInChildren<UITweener>();
		}
		
		if (shakeTwns != null) {
			for (int i = 0; i < shakeTwns.Length; i++) {
				shakeTwns [i].ResetToBeginning ();
				shakeTwns [i].enabled = false;
				// Only the first tweener gets the finish callback, so the effect object is hidden
				// once, when that tweener completes.
				if(i == 0)
				{
					EventDelegate.Add(shakeTwns [i].onFinished,()=>{
						if ( shakeEffect ) {
							shakeEffect.gameObject.SetActive (false);
						}
					});
				}
				
			}
		}
	}
    void Start()
    {
    }

    void Update()
    {
                    
        // A pending delayed success runs before the cooldown check, so it can fire even while
        // shaking is no longer allowed.
        if (mIsDelayFunction)
        {
            mDelayFunctionTime -= Time.deltaTime;
            if (mDelayFunctionTime <= 0)
            {
                mIsDelayFunction = false;
                mDelayFunctionTime = 0;

                ShakeGetSuccess();
            }
        }
        if (isShakeCD)
        {
            interTime -= Time.deltaTime;
            // Example: interTime starts at 6.99; once it drops to 0.5 or below, the cooldown ends
            // and shaking becomes allowed again in state SHAKECDEND.
            if (interTime <= 0.5f)
            {
                isShakeCD = false;
                interTime = cdTime;

				panelState = PanelState.SHAKECDEND;

                RefreshMask();

                // Tells other listeners the shake panel has changed, after the mask has already
                // been rebuilt for the new state.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnShakePanelRefesh, null, null);

                SetAllowedShake(true);
            }
            else
            {
				if ( countDownLabel ) {
					countDownLabel.SetScore((int)interTime);
				}
            }
            // While the cooldown runs, the method returns here, so the accelerometer is not
            // sampled and no shake can start.
            return;
        }

        if (FLbsManager.Instance.isSearchingShakePerson)
        {
            return;
        }

		if (! isAllowedShake ) 
		{
			return;
		}
        CheckShakeUpdate();
    }
    private void CheckShakeUpdate()
    {
        // Example: if the old y is -0.4 and the new y is 0.8, d_y is 1.2, which is above the 1.1
        // threshold, so it counts as a shake.
        new_y = Input.acceleration.y;
        d_y = new_y - old_y;       
        old_y = new_y;

        if (d_y > 1.1f)
        {
            if (shakeSound && audioSource && shakeEndSound)
            {
                // While the end sound is playing the spike is ignored completely, and the success
                // timer is not restarted.
                if (audioSource.isPlaying && audioSource.clip == shakeEndSound)
                {
                    return;
                }
                else if (!audioSource.isPlaying)
                {
              
                    // A new shake starts only when nothing is playing; a spike during the shake
                    // sound just extends the timer below.
                    BeginAtShake();
                }
            }
            // Each qualifying spike restarts the 0.5 s timer, so ShakeGetSuccess fires 0.5 s after
            // the last spike of a burst. This still happens when any of the three audio fields is
            // missing.
            TimeOutFunction(0.5f);
        }
    }

    private void BeginAtShake()
    {
        if (FLbsManager.Instance)
        {
            //上报摇一摇事件
            FLbsManager.Instance.ShakeRecord();
        }

        audioSource.clip = shakeSound;
        audioSource.Play();

        if ( shakeEffect )
        {
            shakeEffect.SetActive(true);
        }
        if (shakeTwns != null) {
            for (int i = 0; i < shakeTwns.Length; i++) {
                shakeTwns [i].ResetToBeginning ();
                shakeTwns [i].enabled = true;
            }
        }
    }

    // 过一段时间执行的操作
    private void TimeOutFunction(float time)
    {
        mIsDelayFunction = true;
        mDelayFunctionTime = time;
    }

    // 停止定时器
    private void StopTimeOutFunction()
    {
        mIsDelayFunction = false;
        mDelayFunctionTime = 0.0f;
    }

    /// <summary>
    /// 摇一摇处理成功，发送请求，显示等等
    /// </summary>
    private void ShakeGetSuccess()
    {
        SetAllowedShake(false);
        panelState = PanelState.WAITINGGETGPS;

        // The request is sent while panelState is WAITINGGETGPS, and the state then moves straight
        // on to COUNTDOWNCD.
        FLbsManager.Instance.HandleShakeReq();
        
        panelState = PanelState.COUNTDOWNCD;

        isShakeCD = true;
        if (shakingPanel)
        {
            shakingPanel.SetActive(false);
        }

        interTime = cdTime;
        RefreshMask();
    }


    /// <summary>
    /// Hides all three sub-panels first, then shows one layout: the searching panel with countdown
    /// during cooldown; searching plus wait-response when the cooldown has ended and FLbsManager is
    /// still searching; otherwise the plain shaking panel.
    /// </summary>
    public void RefreshMask()
    {
        if (searchingPanel)
        {
            searchingPanel.SetActive(false);
        }
        if (shakingPanel)
        {
            shakingPanel.SetActive(false);
        }
        if (waitRspPanel)
        {
            waitRspPanel.SetActive(false);
        }
        if (isShakeCD)
        {
            if (searchingPanel)
            {
                searchingPanel.SetActive(true);
            }
            if (countDownObj)
            {
                countDownObj.SetActive(true);
            }
        }
        else if (FLbsManager.Instance.isSearchingShakePerson
            && panelState == PanelState.SHAKECDEND)
        {
			// CD 结束，摇一摇 能继续使用
            if (searchingPanel)
            {
                searchingPanel.SetActive(true);
            }
            if (countDownObj)
            {
                countDownObj.SetActive(false);
            }
            if (waitRspPanel)
            {
                waitRspPanel.SetActive(true);
            }
        }
        else
        {
            if (shakingPanel)
            {
                shakingPanel.SetActive(true);	// 正常摇的界面
            }
        }
    }

    public void RefreshTimes()
    {


        // Example: with total 5 and used 2, shaking is allowed and the label shows 3. Once used
        // reaches total, shaking is disabled.
        if (FLbsManager.Instance.usedShakeTimes >= FLbsManager.Instance.totalShakeTimes)
        {
            isAllowedShake = false;
        }
        else
        {
            isAllowedShake = true;
        }
		if ( timesLabel ) {
			timesLabel.text = (FLbsManager.Instance.totalShakeTimes - FLbsManager.Instance.usedShakeTimes).ToString();
		}
    }

    public void SetAllowedShake(bool value)
    {
        isAllowedShake = value;

    }

    // 摇完一次再摇
    public void ResetShake()
    {
		panelState = PanelState.BEGIN;
        isShakeCD = false;
        interTime = cdTime;
        mIsDelayFunction = false;
        mDelayFunctionTime = 0;
        if (shakingPanel)
        {
            shakingPanel.SetActive(true);
        }
        if (searchingPanel)
        {
            searchingPanel.SetActive(false);
        }
        // Cleared here, but RefreshTimes below sets it again from the remaining shake count.
        isAllowedShake = false;
        if ( shakeEffect )
        {
            shakeEffect.SetActive(false);
        }

		if (shakeTwns != null) {
			for (int i = 0; i < shakeTwns.Length; i++) {
				shakeTwns [i].ResetToBeginning ();
				shakeTwns [i].enabled = false;
			}
		}
		
		RefreshTimes ();
		RefreshMask ();
    }

	#region Action & 动作

	// 设置显示面板
	public void Show( bool isBeginGetLocation = false )
	{
		panelState = PanelState.BEGIN;
		isShakeCD = false;
        interTime = cdTime;
        mIsDelayFunction = false;
        mDelayFunctionTime = 0;
        if (shakingPanel)
        {
            shakingPanel.SetActive(true);
        }
        if (searchingPanel)
        {
            searchingPanel.SetActive(false);
        }
        if (waitRspPanel)
        {
            waitRspPanel.SetActive(false);
        }

        // All four autorotation directions are turned off while the panel is open.
        // ResumeMusicAndRotate turns the two landscape ones back on.
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        ShowItemInfo();
        gameObject.SetActive(true);

        // Cleared first so that RefreshTimes alone decides whether shaking is allowed.
        isAllowedShake = false;
        if ( shakeEffect )
        {
            shakeEffect.SetActive(false);
        }
		if (shakeTwns != null) {
			for (int i = 0; i < shakeTwns.Length; i++) {
				shakeTwns [i].ResetToBeginning ();
				shakeTwns [i].enabled = false;
			}
		}
		
		RefreshTimes ();
		RefreshMask ();

        FLbsManager.Instance.SetUsedShake(true);
        
        FFrontEndHUD.Instance.backgroundmusic.StopBGMusic();
	}

	// 关闭
	public void Hide()
	{
		isShakeCD = false;
		interTime = cdTime;
		mIsDelayFunction = false;
		mDelayFunctionTime = 0;

		
		ResumeMusicAndRotate();

		
		// Deactivating the object also triggers OnDisable, which runs ResumeMusicAndRotate again
		// and detaches the event listener.
		gameObject.SetActive(false);
	}
    void OnDestroy()
    {
        ResumeMusicAndRotate();
    }

	void ResumeMusicAndRotate()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		// Portrait autorotation stays off after restoring; only the landscape directions are
		// re-enabled.
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		if (FFrontEndHUD.Instance 
		    && FFrontEndHUD.Instance.backgroundmusic
		    && FGlobalMiscData.IsPlayBGMusic)
		{
			FFrontEndHUD.Instance.backgroundmusic.PlayBGMusic();
		}
	}

#endregion
    void OnEnable()
    {
        // The listener is attached in OnEnable and detached in OnDisable, so shake-count refreshes
        // arrive only while the panel is active.
        AttachEvent();
    }

    void OnDisable()
    {
        ResumeMusicAndRotate();
        DetachEvent();
    }
	
    void close(GameObject btn)
    {
        Hide();
    }

	/// <summary>
	/// Hides every item slot, then fills as many slots as both lists allow with the drop ids from
	/// config record 1. For example, 5 ids and 3 slots fill 3 slots.
	/// </summary>
	void ShowItemInfo()
	{
		if (items == null)
		{
			return;
		}
		if (items.Length == 0)
		{
			return;
		}
		for (int i = 0; i < items.Length;i++)
		{
			items[i].gameObject.SetActive(false);
		}

		ResShakeDropCfgInfo info = FTableMgr.Instance.shakeDropCfg.FindRecord(1);
		if (info == null)
		{
			return;
		}

		if (info.DropShowIds == null)
		{
			return;
		}
		if (info.DropShowIds.Length < 1)
		{
			return;
		}
		int len = 0;
		if (info.DropShowIds.Length > items.Length)
		{
			len = items.Length;
		}
		else
		{
			len = info.DropShowIds.Length;
		}
		if (len == 0)
		{
			return;
		}
		for (int i = 0; i < len; i++)
		{
			items[i].SetData(info.DropShowIds[i],0,0,0,-1);
		}
	}



	#region event
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnFreshShakeNearFriend);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.OnFreshShakeNearFriend);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Events that arrive while this object is inactive are ignored.
        if (!gameObject.activeSelf)//节点自己没有显示
        {
            return false;
        }

        switch (key)
        {
            case FEventDefine.OnFreshShakeNearFriend:
                {
                    RefreshTimes();
                }
                break;
        }

        // Always returns false for every key, including the handled one.
        return false;
    }
    #endregion
}
