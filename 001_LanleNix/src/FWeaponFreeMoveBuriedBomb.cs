/*
 * Runs a buried PVP bomb from placement to removal. Awake registers it on the root event
 * dispatcher and sets the PVP manager's bomb flags. Start plays team-specific placement sound,
 * starts a looping clip sequence, attaches a colored countdown indicator and fires area events.
 * Update counts down to Explode only in offline PVP; otherwise explosion and clearing arrive as
 * BOMBEXPLODE and CLEARBOMBSUCCESS events matched by widgetId. Explode swaps the visuals, plays
 * the blast clip and schedules HideMySelf. OnDestroy fires the leave events, detaches the listener
 * and resets the flags.
 */
using UnityEngine;


public class FWeaponFreeMoveBuriedBomb : MonoBehaviour, IEventListener
{
    [Tooltip("爆炸倒计时")]
    public float explodeTime; // 爆炸倒计时
    [Tooltip("炸弹实体")]
    public GameObject bombObject = null;     // 炸弹
    [Tooltip("爆炸效果")]
    public GameObject explodeObject = null; // 爆炸效果
    [Tooltip("爆炸后的隐藏时间")]
    public float hideTime = 0;
    /// <summary>
    /// Countdown loaded from explodeTime in OnEnable, which runs before Start, so the indicator
    /// duration set in Start already matches it.
    /// </summary>
    private float leaveTime = 0.0f;
    private AudioSource audioPlayer;
    public AudioClip[] soundclipList;
    public AudioClip explodeClip;
    public float[] soundPlayTimes;//每段音效持续时间  
    public float audioPlayTime = 0; // 爆炸后音效持续时间
    /// <summary>
    /// Time since Awake, compared against nextChangeTime to step through the clip sequence.
    /// </summary>
    private float accumulativeTime = 0.0f;
    /// <summary>
    /// Running end time of the current clip; each step adds the next entry of soundPlayTimes.
    /// </summary>
    private float nextChangeTime = 0.0f;
    private int nowSoundIndex = 0;
    private float oneShotTime = 0.0f;   // 爆炸后剩余音效持续时间
    [HideInInspector]
    public int widgetId;   // 该爆炸物ID
    [HideInInspector]
    public int teamNum = 0; // 堆放爆炸物的玩家的阵营
    public AudioClip myTeamBuriedSound = null;      // 我放置爆炸物
    public AudioClip myTeamExplodeSoud = null;      // 我放置的爆炸
    public AudioClip enemyBuriedSound = null;   // 敌人放置爆炸物
    public AudioClip enemyExplodeSound = null;      // 敌人放置的爆炸物
    public AudioClip clearSound = null;         // 敌人清除爆炸物
    [HideInInspector]
    public FRoundIndicator bombIndicator = null; //绑定在炸弹上面的范围指示器
    [Tooltip("爆炸范围")]
    public float explodeRadius; // 爆炸范围
    [Tooltip("爆炸伤害")]
    public float damgeValue; // 爆炸伤害
    /// <summary>
    /// Guards Explode so a timer expiry and an explode event cannot both run it.
    /// </summary>
    private bool IsHasExplode = false;

    #region Framework
    // Use this for initialization
    void Awake()
    {
        // Registered here and detached in OnDestroy, so the bomb hears events for its whole
        // lifetime.
        AttachEvent();

        accumulativeTime = 0;

        oneShotTime = audioPlayTime / soundclipList.Length;

        audioPlayer = GetComponent<AudioSource>();

        // Marks that a free-move bomb now exists; OnDestroy sets all three flags back to false.
        FPVPManger.Instance.IsHasClearburieBomb = false;
        FPVPManger.Instance.IsHasFreeMoveBomb = true;
        FPVPManger.Instance.IsHasFreeMoveburieBomb = false;
        IsHasExplode = false;
    }

    void Start()
    {
        // Starts clip 0 looping. Update later advances through the list, and the last clip keeps
        // looping.
        if (audioPlayer != null)
        {
            audioPlayer.clip = soundclipList[0];
            audioPlayer.loop = true;
            audioPlayer.Stop();
            audioPlayer.Play();

            // Example: times {2, 1.5, 1} switch to clip 1 at 2 s and clip 2 at 3.5 s.
            nextChangeTime = soundPlayTimes[0];
            nowSoundIndex = 0;
        }
        // The placement sound depends on whether the bomb's team matches the local player's team.
        if (teamNum == FPlayerController.Instance.teamNum)
        {
            NGUITools.PlaySound(myTeamBuriedSound);
        }
        else
        {
            NGUITools.PlaySound(enemyBuriedSound);
        }

        // Adds an indicator owner at runtime and styles its indicator: green for the local team,
        // red otherwise, raised 100 units above the bomb.
        FRoundIndicatorOwner owner = gameObject.AddComponent<FRoundIndicatorOwner>();
        if (owner != null)
        {
            // 爆炸物也需要绑定倒计时
            bombIndicator = owner.indicator;// 炸弹绑定倒计时指示器
            if (bombIndicator != null)
            {
                bombIndicator.bgAlpha = 0.2f;
                if (teamNum == FPlayerController.Instance.teamNum)
                {
                    bombIndicator.circleColor = Color.green;
                }
                else
                {
                    bombIndicator.circleColor = Color.red;


                }
                bombIndicator.uiOwnerOffset = new Vector3(0f, 100.0f, 0f);
                // Uses the countdown already set in OnEnable.
                bombIndicator.duration = leaveTime;
                bombIndicator.Begin();
            }
        }
     
      
        // A new bomb fires the leave-bomb-area event, and, for the other team, the
        // enter-clear-area event below.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_LEAVEBOMBAREA, null, null);

        // 测试，是否堵门成功判断
        FPVPManger.Instance.BombTeamNum = teamNum;
        // The manager's BombTeamNum is set to this bomb's team before the comparison, so this
        // checks whether the local player is on the opposing team.
        if (FPlayerController.Instance.teamNum != FPVPManger.Instance.BombTeamNum)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_ENTERCLEARBOMBAREA, null, null);
        }

        // Fired asynchronously, unlike the area events above.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(PvpEventDefs.PVP_PLAYER_BOMBCREATED, null, null);
    }

    void OnDestroy()
    {
        // Reverses the area events from Start when the bomb goes away by any path.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_ENTERBOMBAREA, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_LEAVECLEARBOMBAREA, null, null);
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(PvpEventDefs.PVP_PLAYER_BOMBDISAPPEAR, null, null);
        // Must run so the dispatcher drops its reference to this destroyed listener.
        DetachEvent();

        // Resets the flags that Awake set.
        FPVPManger.Instance.IsHasClearburieBomb = false;
        FPVPManger.Instance.IsHasFreeMoveBomb = false;
        FPVPManger.Instance.IsHasFreeMoveburieBomb = false;
    }

    void OnEnable()
    {
        // Each enable restores the unexploded look and rearms the countdown.
        bombObject.SetActive(true);
        explodeObject.SetActive(false);
        leaveTime = explodeTime;
    }

    void HideMySelf()
    {
        // Destroys the indicator too, since it is a separate object; Unity defers both destroys to
        // the end of the frame, so the event below still runs first.
        GameObject.Destroy(bombIndicator.gameObject);
        GameObject.Destroy(this.gameObject);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_LEAVECLEARBOMBAREA, null, null);
    }

    /// <summary>
    /// Runs on timer expiry or on a matching explode event; the flag makes any later call return at
    /// once.
    /// </summary>
    public void Explode()
    {
        if (IsHasExplode)
        {
            return;
        }

        IsHasExplode = true;
        MakeExplosionDamage();

        bombObject.SetActive(false);
        explodeObject.SetActive(true);
        // Replaces the looping sequence with a single non-looping blast clip.
        audioPlayer.clip = explodeClip;
        audioPlayer.loop = false;
        audioPlayer.Stop();
        audioPlayer.Play();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_PLAYER_LEAVECLEARBOMBAREA, null, null);

        if (teamNum == FPlayerController.Instance.teamNum)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_MYTEAMBOMB_EXPLODE, null, null);
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_MYTEAMBOMB_EXPLODE, null, null);
        }

        // The exploded visuals stay for hideTime seconds before the bomb removes itself.
        Invoke("HideMySelf", hideTime);
    }

    public void MakeExplosionDamage()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The local countdown runs only in offline PVP; in other modes the explosion comes through
        // the BOMBEXPLODE event.
        if (FPVPManger.Instance.IsOfflinePVP() && leaveTime >= 0)
        {
            // 主机端统计时间，爆炸后从服务器收到消息
            leaveTime -= Time.deltaTime;
            if (leaveTime < 0.0f)
            {
                Explode();
                return;
            }
        }

        // At game end the bomb and its indicator are destroyed without exploding.
        if (FPlayerController.Instance.gameEnd)
        {
            GameObject.Destroy(bombIndicator.gameObject);
            GameObject.Destroy(this.gameObject);
        }

        // Steps the warning sound, ending at the last clip, which keeps looping.
        accumulativeTime += Time.deltaTime;
        // Stops advancing once the last clip is playing.
        if (nowSoundIndex < soundclipList.Length - 1)
        {
            if (accumulativeTime >= nextChangeTime)
            {
                if (audioPlayer != null)
                {
                    nowSoundIndex++;
                    // soundPlayTimes may be shorter than soundclipList; then the index still
                    // advances but the clip does not change, and a debug line is logged.
                    if (nowSoundIndex < soundPlayTimes.Length)
                    {
                        // Adds to the previous end time, not to the current time, so the schedule
                        // does not drift from frame timing.
                        nextChangeTime += soundPlayTimes[nowSoundIndex];
                        audioPlayer.clip = soundclipList[nowSoundIndex];
                        audioPlayer.Stop();
                        audioPlayer.Play();
                    }
                    else
                    {
                        FDebug.LogForDebug("nowSoundIndex =" + nowSoundIndex + " exceed lenth of soundPlayTimes.Lenth=" + soundPlayTimes.Length);
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Events carry the target bomb's widgetId in param1; only the matching bomb reacts. Every path
    /// returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // 呼叫拆分武器
        if (key == PvpEventDefs.PVP_PLAYER_CLEARBOMBSUCCESS)
        {
            // Clearing removes the matching bomb at once, with no explosion.
            int id = (int)param1;
            if (id == widgetId)
            {
                HideMySelf();
            }
            // Every bomb instance plays the clear sound, whether or not the id matched.
            NGUITools.PlaySound(clearSound);
            return false;
        }

        // 呼叫引爆武器
        if (key == PvpEventDefs.PVP_PLAYER_BOMBEXPLODE)
        {
            // Explode ignores repeats, so a duplicate event after a timer explosion has no effect.
            int id = (int)param1;
            if (id == widgetId)
            {
                Explode();
            }
            // The sound choice depends on this bomb's team and plays even when the id did not
            // match.
            if (teamNum == FPlayerController.Instance.teamNum)
            {
                NGUITools.PlaySound(myTeamExplodeSoud);
            }
            else
            {
                NGUITools.PlaySound(enemyExplodeSound);
            }
            return false;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Returns the same priority, -1, for every event key.
        return -1;
    }

    /// <summary>
    /// Subscribes this bomb to the clear and explode events from the root dispatcher.
    /// </summary>
    public void AttachEvent()
    {
        // 呼叫拆分武器
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.PVP_PLAYER_CLEARBOMBSUCCESS);
        // 呼叫引爆武器
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.PVP_PLAYER_BOMBEXPLODE);
    }

    /// <summary>
    /// Unsubscribes from the same two keys AttachEvent registered.
    /// </summary>
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.PVP_PLAYER_CLEARBOMBSUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.PVP_PLAYER_BOMBEXPLODE);
    }
}
