/*
 * Runs a tutorial intro panel as a timed phase machine. Start hides the hint widgets and the
 * continue button. Update then walks GUID_PHASE_NA through START_TIPS, LEFT_TIPS and RIGHT_TIPS to
 * ENTER_TIPS. Each step waits out mACPlayDelay, reveals the next hints and plays a voice clip
 * through PlayAudioClip. It then sets the next wait to the clip length plus 0.2 seconds, so the
 * hints follow the narration. After the right-hand hints appear, two finger sprites blink
 * alternately. The continue button's handler records tutorial state and enters the game after 0.3
 * seconds.
 */
using UnityEngine;

public class FNewerGuigePanel : MonoBehaviour
{
    public GameObject ClickTipsPrefab = null;

    public UISprite LeftWidgetTips = null;
    public UISprite LeftTipsLine = null;
    public UISprite LeftTipsTarget1 = null;
    public UISprite LeftTipsTarget2 = null;
    public UISprite RightWidgetTips = null;
    public UISprite RightTipsLine = null;
    public UISprite RightTipsTarget1 = null;
    public UISprite RightTipsTarget2 = null;
    public UISprite LeftFinger = null;
    public UISprite RightFinger1 = null;
    public UISprite RightFinger2 = null;
    public UIButton ButtonContinue = null;

    /// <summary>
    /// Set when LEFT_TIPS finishes; from then on it enables the finger blinking in Update.
    /// </summary>
    private bool mIsPlayRightClick = false;
    private float mNextFrameTime = 0.0f;
    /// <summary>
    /// Seconds between finger toggles, set to 0.4 in Start.
    /// </summary>
    private float FrameRate;

    private GuidPhase guidPhase = GuidPhase.GUID_PHASE_NA;
    // 播放提示音频的声源
    public AudioSource TipsAudioSource = null;
    // 近乎同时播放的时候造成覆盖,要在两个音频之间搞个短暂的间隔时间
    private float mACPlayDelay = 0.0f;

    /// <summary>
    /// Lets OnBtnEnterClicked run only once, however often the button is clicked.
    /// </summary>
    bool btnEnterClicked = false;
    /// <summary>
    /// These numbers are turned into strings and looked up in FDefaultValues to get the clip names
    /// for the three narrated steps.
    /// </summary>
    int ACOperatingTipsID = 300105;
    int ACLeftHandTipsID = 300106;
    int ACRightHandTipsID = 300107;

    // Use this for initialization
	void Start ()
    {
        transform.localPosition = Vector3.zero;
        // The panel stays active only while the tutorial is processing; an inactive panel skips
        // Update entirely.
        if (FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        // ************第一阶段语音播放********************************
        // 近乎同时播放的时候造成覆盖,要在两个音频之间搞个短暂的间隔时间
        mACPlayDelay = 0.5f;
        // The first clip waits 0.5 seconds, and blinking is timed from the current time.
        mNextFrameTime = Time.time;
        FrameRate = 0.4f;

        mIsPlayRightClick = false;

        // 提示左右的操作
        if (LeftWidgetTips)
        {
            LeftWidgetTips.gameObject.SetActive(false);
        }
        if (LeftTipsLine)
        {
            LeftTipsLine.gameObject.SetActive(false);
        }
        if (LeftTipsTarget1)
        {
            LeftTipsTarget1.gameObject.SetActive(false);
        }
        if (LeftTipsTarget2)
        {
            LeftTipsTarget2.gameObject.SetActive(false);
        }
        if (RightWidgetTips)
        {
            RightWidgetTips.gameObject.SetActive(false);
        }
        if (RightTipsLine)
        {
            RightTipsLine.gameObject.SetActive(false);
        }
        if (RightTipsTarget1)
        {
            RightTipsTarget1.gameObject.SetActive(false);
        }
        if (RightTipsTarget2)
        {
            RightTipsTarget2.gameObject.SetActive(false);
        }

        // 作战按钮
        if (ButtonContinue)
        {
            ButtonContinue.gameObject.SetActive(false);
        }

        // 手指动画
        if (RightFinger1)
        {
            // RightFinger1 starts as the visible one of the blinking pair.
            RightFinger1.gameObject.SetActive(true);
        }
        if (RightFinger2)
        {
            RightFinger2.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        //新手引导状态处理流程
        switch (guidPhase)
        {
            case GuidPhase.GUID_PHASE_NA:
                // Counts down with Time.deltaTime, so the waits scale with Time.timeScale.
                mACPlayDelay -= Time.deltaTime;
                if(mACPlayDelay <= 0.0f)
                {
                    // Pauses the AudioSource on the listener's object, if there is one, before the
                    // first clip plays.
                    AudioListener aL = FindObjectOfType(typeof(AudioListener)) as AudioListener;
                    if (aL)
                    {
                        AudioSource A = aL.audio;
                        if (A)
                        {
                            A.Pause();
                        }
                    }

                    float fPlayTime = PlayAudioClip(FDefaultValues.Instance.GetString(ACOperatingTipsID.ToString()));
                    // The next phase waits for this clip plus 0.2 seconds. When no clip loads,
                    // PlayAudioClip reports 1 second, so the wait is 1.2 seconds.
                    mACPlayDelay = fPlayTime + 0.2f;
                    guidPhase = GuidPhase.GUID_PHASE_START_TIPS;
                }                
                break;
            case GuidPhase.GUID_PHASE_START_TIPS:
                mACPlayDelay -= Time.deltaTime;
                if (mACPlayDelay <= 0.0f)
                {
                    // 提示左右的操作
                    if (LeftWidgetTips)
                    {
                        LeftWidgetTips.gameObject.SetActive(true);
                    }
                    if (LeftTipsLine)
                    {
                        LeftTipsLine.gameObject.SetActive(true);
                        if(LeftTipsTarget1)
                        {
                            LeftTipsTarget1.gameObject.SetActive(true);
                        }
                        if (LeftTipsTarget2)
                        {
                            LeftTipsTarget2.gameObject.SetActive(true);
                        }
                    }
                    if (LeftFinger)
                    {
                        // The finger ping-pongs linearly between x -285 and -260, taking one
                        // second each way.
                        LeftFinger.transform.localPosition = new Vector3(-285.0f, -119.0f, 0.0f);
                        TweenPosition tween = TweenPosition.Begin(LeftFinger.gameObject, 1.0f, new Vector3(-260.0f, -119.0f, 0.0f));
                        if (tween != null)
                        {
                            tween.method = UITweener.Method.Linear;
                            tween.style = UITweener.Style.PingPong;
                        }
                    }

                    float fPlayTime = PlayAudioClip(FDefaultValues.Instance.GetString(ACLeftHandTipsID.ToString()));
                    mACPlayDelay = fPlayTime + 0.2f;
                    guidPhase = GuidPhase.GUID_PHASE_LEFT_TIPS;
                }                
                break;
            case GuidPhase.GUID_PHASE_LEFT_TIPS:
                mACPlayDelay -= Time.deltaTime;
                if (mACPlayDelay <= 0.0f)
                {
                    if (RightWidgetTips)
                    {
                        RightWidgetTips.gameObject.SetActive(true);
                    }
                    if (RightTipsLine)
                    {
                        RightTipsLine.gameObject.SetActive(true);
                        if (RightTipsTarget1)
                        {
                            RightTipsTarget1.gameObject.SetActive(true);
                        }
                        if (RightTipsTarget2)
                        {
                            RightTipsTarget2.gameObject.SetActive(true);
                        }
                    }
                    mIsPlayRightClick = true;

                    float fPlayTime = PlayAudioClip(FDefaultValues.Instance.GetString(ACRightHandTipsID.ToString()));
                    mACPlayDelay = fPlayTime + 0.2f;
                    guidPhase = GuidPhase.GUID_PHASE_RIGHT_TIPS;
                }
                break;
            case GuidPhase.GUID_PHASE_RIGHT_TIPS:
                mACPlayDelay -= Time.deltaTime;
                if (mACPlayDelay <= 0.0f)
                {
                    if (ButtonContinue)
                    {
                        ButtonContinue.gameObject.SetActive(true);
                        if(ClickTipsPrefab !=null)
                        {
                        // The hint prefab is instantiated as a child of the continue button.
                        NGUITools.AddChild(ButtonContinue.gameObject, ClickTipsPrefab);
                        }
                    }

                    // No case handles ENTER_TIPS, so the phase machine idles from here while the
                    // fingers keep blinking.
                    guidPhase = GuidPhase.GUID_PHASE_ENTER_TIPS;
                }
                break;   
        }


        // 右侧虚拟点击的手指动画
        if(mIsPlayRightClick)
        {
            if (RightFinger1 != null && RightFinger2 != null)
            {
                if (Time.time > mNextFrameTime)
                {
                    // RightFinger2 is set from RightFinger1's new state, so the two always show
                    // opposite states; visible/hidden becomes hidden/visible every 0.4 seconds.
                    RightFinger1.gameObject.SetActive(!RightFinger1.gameObject.activeSelf);
                    RightFinger2.gameObject.SetActive(!RightFinger1.gameObject.activeSelf);

                    mNextFrameTime = Time.time + FrameRate;
                }
            }
        }
	}
    //-------------------------------------------------------------------
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public void OnBtnEnterClicked()
    {
        if (btnEnterClicked)
            return;
        btnEnterClicked = true;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Tutorial;
        FFEStateManager.Instance.ClearState();
        FTaskManager.Instance.ClearTasks();
        FGlobalMiscData.TutorialPhase = TutorialPhase.GUN_USAGE;
        //假的信息,其实直接由GAMEPLAY 读了表就行了，避免这么传
        FGlobalMiscData.CurChapterID = FGlobalMiscData.ProgressInfo.CurChapterID;
        FGlobalMiscData.CurSelectedMapID = FGlobalMiscData.ProgressInfo.CurLevelID;
        FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
        FGlobalMiscData.ProgressInfo.CurLevelID = 1000001;
        // 添加玩家数据上报点,1001通知服务器引导开始
        FPlayerReportMgr.SendPlayerReport(1001);

        // Unity's Invoke finds EnterGame by name and runs it after 0.3 seconds, so the method name
        // must match this string.
        Invoke("EnterGame", 0.3f);
    }
    void EnterGame()
    {
        FGlobalMiscData.Instance.IsPopMailEnable = true;
        FGlobalMiscData.Instance.EnterGameInner(true);
    }
    ////////////////////////////////////////////////////////////////////////////////
    // 播放声音，并返回大致播放时间
    ////////////////////////////////////////////////////////////////////////////////
    private float PlayAudioClip(string szAudioName)
    {
        // Returns an estimated duration in seconds. It gives the clip length when a clip loads,
        // otherwise 1.0 for an empty name, a missing source or a failed load.
        if (string.IsNullOrEmpty(szAudioName))
        {
            return 1.0f;
        }

        if (!TipsAudioSource)
        {
            return 1.0f;
        }

        FLoadReq pReq = FResourceMgr.CreateLoadReq(szAudioName, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(pReq, false);
        // The asset is read right after Load returns, so a request that has not produced an
        // AudioClip by then falls back to 1.0.
        if (pReq != null && pReq.asset != null)
        {
            AudioClip audioClip = pReq.asset as AudioClip;
            if (audioClip != null)
            {
                // PlayOneShot lets clips overlap on the shared source rather than replacing one
                // another.
                TipsAudioSource.PlayOneShot(audioClip, 1.0f);

                return audioClip.length;
            }
        }

        return 1.0f;
    }
}
