/*
 * Animates a UILabel counting up from one score to another, stepping in real time each frame while
 * a flag is set. It can play a looping sound and an end sound, runs a one-off tween when a middle
 * score is passed, and calls a callback when done. The Begin methods store the range and start
 * InitScoreAdd either at once or through Invoke. InitScoreAdd then either fires the callback
 * straight away or arms the per-frame stepping that Update drives.
 */
using UnityEngine;

public class FScrollAddLabel : MonoBehaviour
{
    public delegate void voidDele();

    public AudioSource scoreAudio, scoreAudioEnd;
    public UITweener middleTween;

    private UILabel curScoreLabel;
    private bool scoreAddFlag =
    false;

    /// <summary>
    /// Minimum number of real seconds between count steps.
    /// </summary>
    private float addScoreSpeed = 0.04f;
    private int toScore, middleScore, curShowScore;
    /// <summary>
    /// durTime paces the steps, delayDurTime must exceed delayTime before any step happens, and
    /// preTime holds the previous frame's timestamp.
    /// </summary>
    private float durTime, preTime, curTime, delayTime, delayDurTime;
    private float scoreMusicDelay;

    private voidDele callBack = null;

    /// <summary>
    /// Lets middleTween play at most once per arming, and is cleared when it plays.
    /// </summary>
    private bool isMiddleScale = true;

    private void Awake()
    {
        
        curScoreLabel = GetComponent<UILabel>();
        if (middleTween)
        {
            middleTween.enabled = false;
        }
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        if (curScoreLabel != null && scoreAddFlag == true)
        {
            StartScoreAdd();
        }
    }

    public void BeginScroll(int from, int to, voidDele callBack = null)
    {
        curShowScore = from;
        toScore = to;
        middleScore = 0;
        this.callBack = callBack;
        if (curScoreLabel != null)
        {
            curScoreLabel.text = curShowScore.ToString();
        }
        // Cancelling any pending delayed start keeps it from resetting the count after this
        // immediate start.
        CancelInvoke("InitScoreAdd");
        InitScoreAdd();
    }

    public void BeginDelayScroll(int from, int to, voidDele callBack = null, float delay = 0.01f)
    {
        curShowScore = from;
        toScore = to;
        middleScore = 0;
        this.callBack = callBack;
        if (curScoreLabel != null)
        {
            curScoreLabel.text = curShowScore.ToString();
        }
        CancelInvoke("InitScoreAdd");
        Invoke("InitScoreAdd", delay);
    }

    public void BeginDelayScroll(int from, int middle, int to, voidDele callBack = null, float delay = 0.01f)
    {
        isMiddleScale = true;
        curShowScore = from;
        toScore = to;
        middleScore = middle;
        if (curScoreLabel != null)
        {
            curScoreLabel.text = curShowScore.ToString();
        }
        this.callBack = callBack;
        CancelInvoke("InitScoreAdd");
        Invoke("InitScoreAdd", delay);
    }

    void InitScoreAdd()
    {
        CancelInvoke("InitScoreAdd");
        if (curScoreLabel != null)
        {
            curScoreLabel.text = curShowScore.ToString();
        }
        // When there is nothing to count up, the label shows the start value and the callback runs
        // through a short Invoke instead of stepping.
        if (toScore <= curShowScore)
        {
            CancelInvoke("CallBack");
            Invoke("CallBack", 0.01f);
            return;
        }
        if (FGlobalMiscData.IsPlaySound && scoreAudio != null)
        {
            scoreAudio.PlayDelayed(scoreMusicDelay);
        }
        if (scoreAudioEnd != null)
        {
            scoreAudioEnd.Stop();
        }
        durTime = 0;
        delayDurTime = 0;
        // realtimeSinceStartup keeps the count moving even when Time.timeScale is zero.
        curTime = Time.realtimeSinceStartup;
        preTime = curTime;
        scoreAddFlag = true;
    }

    private void StartScoreAdd()
    {
        curTime = Time.realtimeSinceStartup;
        delayDurTime += curTime - preTime;
        durTime += curTime - preTime;
        preTime = curTime;
        if (delayDurTime > delayTime && durTime > addScoreSpeed)
        {
            durTime = 0;
            // Each step adds one fiftieth of the target, and at least 1. For example, counting
            // from 0 to 1000 adds 20 per step and takes 50 steps of at least 0.04 s each, about 2
            // seconds.
            int i = toScore / 50;
            if (i <= 0)
            {
                i = 1;
            }
            curShowScore += i;
            // An overshoot is corrected by writing toScore to the label, and stepping stops.
            if (curShowScore >= toScore)
            {
                scoreAddFlag = false;
                if (scoreAudio != null)
                {
                    scoreAudio.Stop();
                    if (scoreAudioEnd != null && FGlobalMiscData.IsPlaySound)
                    {
                        scoreAudioEnd.Play();
                    }
                }
                if (curScoreLabel != null)
                {
                    curScoreLabel.text = toScore.ToString();
                }
                if (callBack != null)
                {
                    CallBack();
                }
            }
            else if (curScoreLabel != null)
            {
                curScoreLabel.text = curShowScore.ToString();
            }

            // This is checked after the step, so the tween fires on the first step that reaches or
            // passes the middle score.
            if (middleScore > 0 && curShowScore >= middleScore && isMiddleScale)
            {
                isMiddleScale = false;
                if (middleTween)
                {
                    middleTween.enabled = true;
                    middleTween.ResetToBeginning();
                }
            }
        }
    }

    public void SetCritScore(int num)
    {
        if (curScoreLabel != null)
        {
            // Setting both values to num makes any running count end on its next step, showing num
            // and running the callback.
            curShowScore = num;
            toScore = num;
            TweenScale t = UITweener.Begin<TweenScale>(gameObject, 0.2f);
            if (t)
            {
                t.from = new Vector3(1.7f, 1.7f, 1f);
                t.to = new Vector3(1.1f, 1.1f, 1f);
            }
            curScoreLabel.text = curShowScore.ToString();
        }
    }

    /// <summary>
    /// Reached through Invoke from InitScoreAdd, or directly when stepping ends; cancelling first
    /// drops a duplicate that is still pending.
    /// </summary>
    private void CallBack()
    {
        CancelInvoke("CallBack");
        if (callBack != null)
        {
            callBack();
        }
    }

    private void OnDestroy()
    {
        callBack = null;
    }
}
