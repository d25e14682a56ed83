/*
 * Provides the shared base for tutorial steps: delayed callbacks, voice playback and the lifetime
 * of reusable UI widgets. A subclass calls one of the Start overloads, which stores either the
 * FTutorial or the FTutorialAsyn owner and resets the voice-event parameters. Update counts down
 * with frame delta times, so the voice end and delayed callbacks advance only while it is called
 * each frame. The widgets are created lazily by the Create methods, each of which returns early if
 * its field is already set, and OnDestroy destroys whichever exist. While a voice clip plays, the
 * listener's background audio is turned down, and it is raised again once the clip's length has
 * elapsed.
 */
using System;
using UnityEngine;

/// <summary>
/// 新手引导的每一个阶段
/// </summary>
public class FTutorialPhase : ILevelEventListener, IEventListener
{
    public delegate void VoidDelegate();
    /// <summary>
    /// Runs once from Update when mDelayFunctionTime reaches zero. It is set only through
    /// TimeOutFunction.
    /// </summary>
    protected VoidDelegate onDelayFunction;

    protected bool mIsDelayFunction;            // 是否延迟执行
    protected float mDelayFunctionTime;         // 延迟执行时间

    /// <summary>
    /// Each Start overload sets only one of these two. The audio code tries tutorial first and
    /// falls back to tutorialAsyn.
    /// </summary>
    protected FTutorial tutorial;
    protected FTutorialAsyn tutorialAsyn;

    //播音
    AudioSource mBackgroundAC;
    /// <summary>
    /// Name of the last clip requested by name. A repeat request for the same name is skipped
    /// unless forced, even after that clip has finished.
    /// </summary>
    string mCurrentPlayACName;
    /// <summary>
    /// Seconds left in the current voice clip, set from the clip length and counted down in Update.
    /// </summary>
    float mPlayACDelayTime;
    bool mIsACPlaying;
    /// <summary>
    /// Overwritten by every TimeOutFunction call and chooses RealTime or Time for the delay
    /// countdown.
    /// </summary>
    protected bool mIsIgnoreTimeScale = true;                    //下一句话的计时器是否忽略了time==0的情况
    /// <summary>
    /// Parameters for the Voice_Begin and Voice_End events, built in Start with volumes 0.3 and
    /// 1.0.
    /// </summary>
    StartVoiceEvent mACStartEventParam;
    StopVoiceEvent mACStopEventParam;
    AudioClip mCurPlayingAc;        //当前播放中的音效
    //常用控件
    Transform mHighlightWidget;
    Transform mHighlightWidgetParent;
    //排版与指引

    protected FUITutorialDialog mAssisterDialog;           // 引导助手对话框
    protected FUITutorialTopTips mTopTips;                 // 顶部提示
    protected FUITutorialMask mMaskPanel;                  // 关联遮罩板
    protected FTutorialUIArrow mUIFingerClick;		        // 点击UI提示
    protected FUITutorialPaopao mUIPaopaoTips;		        // 气泡提示

    public FTutorialPhase()
    {
    }

    public virtual void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        this.tutorial = tutorial;
        mPlayACDelayTime = 0;
        mIsACPlaying = false;
        // Both Start overloads reset the same voice state and differ only in which owner field
        // they assign.
        mACStartEventParam = new StartVoiceEvent(1, 0.5f);
        mACStartEventParam.volume = 0.3f;
        mACStopEventParam = new StopVoiceEvent(1, 0.5f);
        mACStopEventParam.volume = 1.0f;
    }

    public virtual void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorialAsyn)
    {
        this.tutorialAsyn = tutorialAsyn;
        mPlayACDelayTime = 0;
        mIsACPlaying = false;
        mACStartEventParam = new StartVoiceEvent(1, 0.5f);
        mACStartEventParam.volume = 0.3f;
        mACStopEventParam = new StopVoiceEvent(1, 0.5f);
        mACStopEventParam.volume = 1.0f;
    
    }

    public virtual void Update()
    {
        if (mIsACPlaying)
        {
            // The voice countdown uses scaled Time.deltaTime, so with a time scale of 0 the clip
            // counts as playing indefinitely.
            mPlayACDelayTime -= Time.deltaTime;

            if (mPlayACDelayTime <= 0)
            {
                mPlayACDelayTime = 0;
                mIsACPlaying = false;
                // Once the clip's length has elapsed, this announces Voice_End, restores the
                // background volume to 0.7, unloads the clip asset and stops the audio source of
                // each owner that is set.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.Voice_End, mACStopEventParam, null);
                if (mBackgroundAC)
                {
                    mBackgroundAC.volume = 0.7f;
                }

                if (mCurPlayingAc)
                {
                    Resources.UnloadAsset(mCurPlayingAc);
                    mCurPlayingAc = null;
                }

                if (tutorial != null)
                {
                    tutorial.ToturialAudioSource.Stop();
                }

                if (tutorialAsyn != null)
                {
                    tutorialAsyn.ToturialAudioSource.Stop();
                }
            }
        }

        if (mIsDelayFunction)
        {
            // Example: TimeOutFunction(2f, f) with the default flag counts 2 seconds of RealTime,
            // so f still fires while Time.timeScale is 0.
            if (mIsIgnoreTimeScale)
            {
                mDelayFunctionTime -= RealTime.deltaTime;
            }
            else
            {
                mDelayFunctionTime -= Time.deltaTime;
            }

            if (mDelayFunctionTime <= 0.0f)
            {
                // The flag is cleared before the callback runs, so the callback can schedule a new
                // delay through TimeOutFunction. The callback is cleared before it is invoked,
                // so a newly scheduled function is kept.
                mIsDelayFunction = false;
                mDelayFunctionTime = 0.0f;

                if (onDelayFunction != null)
                {
                    VoidDelegate func = onDelayFunction;
                    onDelayFunction = null;
                    func();
                }
            }
        }
    }

    public virtual void OnDestroy()
    {
        // Each widget is destroyed only if it exists, and its field is nulled so the matching
        // Create method would build a new one.
        if (mAssisterDialog)
        {
            GameObject.Destroy(mAssisterDialog.gameObject);
            mAssisterDialog = null;
        }
        if (mTopTips)
        {
            GameObject.Destroy(mTopTips.gameObject);
            mTopTips = null;
        }
        if (mMaskPanel)
        {
            GameObject.Destroy(mMaskPanel.gameObject);
            mMaskPanel = null;
        }
        if (mUIFingerClick)
        {
            GameObject.Destroy(mUIFingerClick.gameObject);
            mUIFingerClick = null;
        }
        if (mUIPaopaoTips)
        {
            GameObject.Destroy(mUIPaopaoTips.gameObject);
            mUIPaopaoTips = null;
        }
        mBackgroundAC = null;
    }

    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            // On relogin, the highlighted widget returns to its original parent before the owner
            // object is destroyed 0.2 seconds later.
            case TutorialEventDefs.Tutorial_NET_RELOGIN:
                {
                    RestoreUIWidget();
                    if (tutorial)
                    {
                        GameObject.Destroy(tutorial.gameObject, 0.2f);
                    }
                    if (tutorialAsyn)
                    {
                        GameObject.Destroy(tutorialAsyn.gameObject, 0.2f);
                    }
                }
                break;
        }

        // Returns true for every key, including keys not handled here.
        return true;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        // Only the relogin event is registered, and DetachEvent removes that same key.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_NET_RELOGIN);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_NET_RELOGIN);
    }

    public void OnPlayAudioClip(AudioClip ac)
    {
        // Playback stops here when sound is globally disabled or the clip is null, so no voice
        // event fires and the background volume is left unchanged.
        if(!FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        if (ac == null)
        {
            return;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.Voice_Begin, mACStartEventParam, null);

        if (mBackgroundAC == null)
        {
            // The background source is found once from the scene's AudioListener object and
            // cached. It is ducked to 0.1 during the clip, and Update raises it to 0.7 afterwards.
            AudioListener audioListener = GameObject.FindObjectOfType(typeof(AudioListener)) as AudioListener;
            if(audioListener)
            {
                mBackgroundAC = audioListener.audio;
            }
        }
        if (mBackgroundAC)
        {
            mBackgroundAC.volume = 0.1f;
        }

        // Any previous clip is stopped and unloaded before the new one starts, so only one voice
        // plays and the old asset does not stay loaded. The FTutorial owner takes priority.
        if (tutorial)
        {
            tutorial.ToturialAudioSource.Stop();
        }
        else if (tutorialAsyn)
        {
            tutorialAsyn.ToturialAudioSource.Stop();
        }
        if (mCurPlayingAc)
        {
            Resources.UnloadAsset(mCurPlayingAc);
            mCurPlayingAc = null;
        }
        if (tutorial)
        {
            tutorial.ToturialAudioSource.pitch = 1;
            tutorial.ToturialAudioSource.PlayOneShot(ac, 1);
        }
        else if (tutorialAsyn)
        {
            tutorialAsyn.ToturialAudioSource.pitch = 1;
            tutorialAsyn.ToturialAudioSource.PlayOneShot(ac, 1);
        }

        // Example: a 3.5-second clip makes Update fire Voice_End after about 3.5 seconds of scaled
        // time.
        mIsACPlaying = true;
        mPlayACDelayTime = ac.length;
        mCurPlayingAc = ac;
    }

    public void OnPlayAudioClip(string szAudioName, bool isForce = false)
    {
        if(!FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        if (string.IsNullOrEmpty(szAudioName))
        {
            return;
        }
        // Example: two calls with "A" play it once, while a call with "B" followed by "A" plays
        // both.
        if (mCurrentPlayACName == szAudioName && !isForce)
        {
            return;
        }
        // The name is recorded before the owner check and the load, so a failed load still blocks
        // a non-forced retry of the same name.
        mCurrentPlayACName = szAudioName;
        // Playback needs at least one owner with an audio source. Otherwise an error is logged and
        // nothing is loaded.
        if (tutorial == null || tutorial.ToturialAudioSource == null)
        {
            if (tutorialAsyn == null || tutorialAsyn.ToturialAudioSource == null)
            {
                FDebug.LogError("TutorialPhase OnPlayAudioClip tutorial is null.");
                return;
            }
        }

        // If the loaded asset is not an AudioClip, the cast yields null and the overload above
        // returns without playing.
        FLoadReq _req = FResourceMgr.CreateLoadReq(szAudioName, ELoadResType.Default);
        FResourceMgr.Instance.Load(_req);
        if (_req != null && _req.asset != null)
        {
            OnPlayAudioClip(_req.asset as AudioClip);
        }
    }

    #region Aux Functions

    // 将控件实例加入UI树作为指定控件的子节点
    GameObject AddWidgetToUI(GameObject target, GameObject prefab, Vector3 pos, Quaternion rot, Vector3 scale)
    {
        if (prefab == null)
        {
            FDebug.LogError("[FTutorialPhase]:AddWidgetToUI prefab is null.");
            return null;
        }

        // NGUITools.AddChild instantiates the prefab under target. The copy then gets the prefab's
        // name and the local transform from the arguments.
        GameObject go = NGUITools.AddChild(target, prefab);
        if (go == null)
        {
            FDebug.LogError("[FTutorialPhase]:AddWidgetToUI instance is null, create failed.");
            return null;
        }
        go.name = prefab.name;
        go.transform.localPosition = pos;
        go.transform.localRotation = rot;
        go.transform.localScale = scale;

        return go;
    }

    // 倒计时处理
    protected void TimeOutFunction(float time, VoidDelegate func, bool ignoreTimescale = true)
    {
        // Schedules a single callback. A second call before the first fires replaces both the time
        // and the callback, so only the latest one runs.
        mIsDelayFunction = true;
        mDelayFunctionTime = time;
        onDelayFunction = func;
        mIsIgnoreTimeScale = ignoreTimescale;
    }

    #endregion

    #region 鼠标按键输入

    /// <summary>
    /// These input notifications do nothing here, and subclasses override the ones their step
    /// reacts to.
    /// </summary>
    public virtual void OnSwitchWeaponFinished(FWeapon curWeapon)
    {

    }

    public virtual void OnStartFire(FWeapon curWeapon)
    {
    }

    public virtual void OnStandUp()
    {
    }

    public virtual void OnLockWarning()
    {
    }

    public virtual void OnNextBunker()
    {
    }

    public virtual void OnPrevBunker()
    {
    }

    public virtual void OnOpenSniperAiming()
    {

    }

    public virtual void OnCrouchDown()
    {
    }


    public virtual void OnDoReload()
    {
    }
    #endregion

    /// <summary>
    /// 加载预制资源
    /// </summary>
    protected GameObject LoadPrefabResource(string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
        {
            return null;
        }

        // UI prefabs load with the UI_InGame type, whereas audio uses Default. The returned value
        // is the prefab asset, not an instance of it.
        FLoadReq _req = FResourceMgr.CreateLoadReq(prefab, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(_req);
        if (_req != null && _req.asset != null)
        {
            return _req.asset as GameObject;
        }

        return null;
    }

    // 突出显示的控件
    protected bool HighlightUIWidget(Transform widget)
    {
        if (mMaskPanel == null)
        {
            return false;
        }
        if (widget == null)
        {
            return false;
        }

        // Only one widget is tracked at a time, so RestoreUIWidget must run before another widget
        // is highlighted, or the saved parent is overwritten.
        mHighlightWidget = widget;
        mHighlightWidgetParent = widget.parent;
        widget.parent = mMaskPanel.transform;
        // Deactivating and reactivating the widget reruns OnDisable and OnEnable, so its
        // components refresh against the new parent.
        widget.gameObject.SetActive(false);
        widget.gameObject.SetActive(true);

        return true;
    }

    // 还原突出显示的控件
    protected void RestoreUIWidget()
    {
        if (mHighlightWidget != null)
        {
            mHighlightWidget.parent = mHighlightWidgetParent;
            mHighlightWidget.gameObject.SetActive(false);
            mHighlightWidget.gameObject.SetActive(true);
        }
        
        // These fields are cleared even when nothing was highlighted, so a second call does
        // nothing.
        mHighlightWidget = null;
        mHighlightWidgetParent = null;
    }

    // 创建引导助手对话框
    protected void CreateTutorialDialog(GameObject parent, bool isAssister = true)
    {
        // Returns early when a dialog already exists, so the first call's isAssister setting stays
        // in effect.
        if (mAssisterDialog != null)
        {
            return;
        }

        GameObject goPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialDialog"));
        if (goPrefab != null)
        {
            GameObject goWidget = AddWidgetToUI(parent, goPrefab, Vector3.zero, Quaternion.identity, Vector3.one);
            if (goWidget)
            {
                mAssisterDialog = goWidget.GetComponent<FUITutorialDialog>();
                if (mAssisterDialog)
                {
                    mAssisterDialog.SetDialogIcon(isAssister);
                    mAssisterDialog.SetTutorial(this);
                }
            }
        }
    }

    // 创建顶部提示
    protected void CreateTutorialTopTips()
    {
        if (mTopTips != null)
        {
            return;
        }

        GameObject goPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTopTips"));
        if (goPrefab != null)
        {
            // Top tips and bubble tips are added with a null target, while the dialog, mask and
            // finger click go under the given parent.
            GameObject goWidget = AddWidgetToUI(null, goPrefab, Vector3.zero, Quaternion.identity, Vector3.one);
            if (goWidget)
            {
                mTopTips = goWidget.GetComponent<FUITutorialTopTips>();
                if (mTopTips)
                {
                    mTopTips.SetTutorial(this);
                }
            }
        }
    }

    // 创建遮罩面板
    protected void CreateMaskPanel(GameObject parent)
    {
        if (mMaskPanel != null)
        {
            return;
        }

        GameObject goPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialLouKong"));
        if (goPrefab != null)
        {
            GameObject goWidget = AddWidgetToUI(parent, goPrefab, Vector3.zero, Quaternion.identity, Vector3.one);
            if (goWidget)
            {
                // Unlike the dialog, top tips and bubble tips, the mask gets no SetTutorial link.
                mMaskPanel = goWidget.GetComponent<FUITutorialMask>();
            }
        }
    }

    // 创建UI动画点击效果
    protected void CreateUIFingerClick(GameObject parent = null)
    {
        if (mUIFingerClick != null)
        {
            return;
        }

        GameObject goPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialFingerClick"));
        if (goPrefab != null)
        {
            GameObject goWidget = AddWidgetToUI(parent, goPrefab, Vector3.zero, Quaternion.identity, Vector3.one);
            if (goWidget)
            {
                mUIFingerClick = goWidget.GetComponent<FTutorialUIArrow>();
            }
        }
    }

    // 创建气泡提示
    protected void CreatePaopaoTips()
    {
        if (mUIPaopaoTips != null)
        {
            return;
        }

        GameObject goPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPaopao"));
        if (goPrefab != null)
        {
            GameObject goWidget = AddWidgetToUI(null, goPrefab, Vector3.zero, Quaternion.identity, Vector3.one);
            if (goWidget)
            {
                mUIPaopaoTips = goWidget.GetComponent<FUITutorialPaopao>();
                if (mUIPaopaoTips)
                {
                    mUIPaopaoTips.SetTutorial(this);
                }
            }
        }
    }
}
