/*
 * Plays a timed in-level cutscene built from audio, particle, animator, object-toggle,
 * camera-shake and music components, started by the InGameCinemaStart event from the root
 * dispatcher. Awake hides the cinema object and gathers every component array into one list. Start
 * records a start time and subscribes to events, and OnDestroy unsubscribes. On a replayed level
 * with isOnlyPlayOnce set, Play skips the scene. Otherwise it resets the components, pauses
 * task-level spawning, shows the cinema object and disables the lansquenets. Update ticks the
 * components until totalDuration has passed, then Stop undoes those steps and deactivates this
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FInGameCinema : FFXPlayerBase, IEventListener
{
    #region 事件注册
    /// <summary>
    /// The attach and detach loops both walk this array, so a key added here is subscribed and
    /// unsubscribed together.
    /// </summary>
    uint[] eventKeyArray = new uint[] { FEventDefine.InGameCinemaStart, FEventDefine.InGameCinemaStop };

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    /// <summary>
    /// 动画组对象
    /// </summary>
    [Tooltip("动画组对象")]
    public GameObject cinemaObject;

    /// <summary>
    /// 音效组
    /// </summary>
    [Tooltip("音效组")]
    public FFXAudio[] audios;

    /// <summary>
    /// 特效组
    /// </summary>
    [Tooltip("特效组")]
    public FFXParticle[] particles;

    /// <summary>
    /// 动画组
    /// </summary>
    [Tooltip("动画组")]
    public FFXAnimator[] animators;

    /// <summary>
    /// 物件显示隐藏
    /// </summary>
    [Tooltip("物件显示隐藏")]
    public FFXObjectActiver[] activers;

    /// <summary>
    /// 镜头震动
    /// </summary>
    [Tooltip("镜头震动")]
    public FFXCamaraShaker[] camaraShakers;

    /// <summary>
    /// 背景音乐
    /// </summary>
    [Tooltip("背景音乐")]
    public FFXBackgroudMusic[] musics;

    //所有的组件组
    private List<FFXComponent> allFXComponets;

    /// <summary>
    /// True between Play and Stop; Update returns at once while it is false.
    /// </summary>
    private bool isPlaying;

    /// <summary>
    /// 仅第一次玩本关卡时才播放
    /// </summary>
    [Tooltip("仅第一次玩本关卡时才播放")]
    public bool isOnlyPlayOnce = true;

	/// <summary>
	/// 整个动画的时长
	/// </summary>
    [Tooltip("整个动画的时长")]
    public float totalDuration = 1f;

    /// <summary>
    /// Set in Start and again in Play. Update ends the scene once Time.time passes startTime plus
    /// totalDuration.
    /// </summary>
    private float startTime;

    protected override void Awake()
    {
        base.Awake();

        if (cinemaObject != null)
        {
            cinemaObject.SetActive(false);
        }

        allFXComponets = new List<FFXComponent>();
        // Each array must be non-null at this point. Null entries are still added and are skipped
        // later by the null checks in ResetAllComponents and Update.
        for (int i = 0; i < audios.Length; i++)
        {
            allFXComponets.Add(audios[i]);
        }

        for (int i = 0; i < particles.Length; i++)
        {
            allFXComponets.Add(particles[i]);
        }

        for (int i = 0; i < animators.Length; i++)
        {
            allFXComponets.Add(animators[i]);
        }

        for (int i = 0; i < activers.Length; i++)
        {
            allFXComponets.Add(activers[i]);
        }

        for (int i = 0; i < camaraShakers.Length; i++)
        {
            allFXComponets.Add(camaraShakers[i]);
        }

        for (int i = 0; i < musics.Length; i++)
        {
            allFXComponets.Add(musics[i]);
        }
    }

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        AttachEvent();
    }

    protected virtual void OnDestroy()
    {
        DetachEvent();
    }

    /// <summary>
    /// 处理事件响应
    /// </summary>
    /// <param name="key">事件关键字</param>
    /// <param name="param1">单播参数</param>
    /// <param name="param2">广播参数</param>
    /// <returns>是否中断事件链</returns>
    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.InGameCinemaStart:
                {
                    Play();
                }
                break;
            case FEventDefine.InGameCinemaStop:
                {

                }
                break;

            default:
                break;
        }

        // Returning false never stops the event chain, so other listeners still receive these
        // keys.
        return false;
    }

    public void Play()
    {
        // On a level that was played before, with isOnlyPlayOnce set, the scene is skipped. Stop
        // then does the same cleanup as at the end of playback, which also deactivates this
        // object, and any FLevelUIMask in the scene plays its effect instead.
        if (isOnlyPlayOnce && !FGlobalMiscData.ProgressInfo.IsFirstPlayCurLevel())
        {
            Stop();

            FLevelUIMask cMask = FindObjectOfType<FLevelUIMask>();
            // 非第一次游戏, 进入关卡时添加隐藏效果
            if (cMask != null)
            {
                cMask.Play();
            }

            return;
        }
        else
        {
            // The clock restarts so totalDuration counts from this call. For example, Play at 12.0
            // s with totalDuration 3 ends in the first Update after 15.0 s.
            startTime = Time.time;

            isPlaying = true;

            // Resetting first lets each component play again from the start, since Update only
            // ticks components whose Played flag is false.
            ResetAllComponents();

            // Spawning is paused only when the level is an FTaskLevel; Stop clears the flag
            // through this stored reference.
            taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;

            if (taskLevel != null)
            {
                taskLevel.pauseToSpawn = true;
            }

            cinemaObject.SetActive(true);

            if (null != FPlayerController.Instance && null !=FPlayerController.Instance.LansqunetMgr)
            {
                FPlayerController.Instance.LansqunetMgr.DisableAllLansquenet();
            }
        }
    }

    FTaskLevel taskLevel;

    public void Stop()
    {
        // Stop also runs on the skip path before anything has played, so taskLevel may still be
        // null here and each step checks for its object first.
        if (FPlayerPrefabLoader.Instance != null)
        {
            FPlayerPrefabLoader.Instance.gameObject.SetActive(true);

            FPlayerPrefabLoader.Instance.Run();
        }

        if (taskLevel != null)
        {
            taskLevel.pauseToSpawn = false;
        }

        isPlaying = false;
        cinemaObject.SetActive(false);

        // Deactivating the whole object stops Update from running until something activates it
        // again.
        gameObject.SetActive(false);

        if (null != FPlayerController.Instance && null != FPlayerController.Instance.LansqunetMgr)
        {
            FPlayerController.Instance.LansqunetMgr.EnableAllLansquenet();
        }
    }

    protected void ResetAllComponents()
    {
        for (int i = 0; i < allFXComponets.Count; i++)
        {
            if (allFXComponets[i] != null)
            {
                allFXComponets[i].Reset();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPlaying)
        {
            return;
        }

        // Time.time is scaled game time, so when timeScale is 0 the scene's clock stops too.
        if (Time.time > startTime + totalDuration)
        {
            Stop();
            return;
        }

        // Components that report Played are not ticked again; each of the others gets this player
        // in UpdatePlay.
        for (int i = 0; i < allFXComponets.Count; i++)
        {
            if (allFXComponets[i] != null && !allFXComponets[i].Played)
            {
                allFXComponets[i].UpdatePlay(this);
            }
        }
    }
}
