/*
 * Plays groups of UITweeners one group after another: every tween in a group starts together, and
 * the next group begins once the longest delay plus duration in the current group has elapsed. The
 * sequence is started from Awake, OnEnable or Play depending on playType, and Update counts the
 * wait down with RealTime.deltaTime. When no group is left, the finish callback runs once and is
 * then cleared.
 */
using UnityEngine;

/// <summary>
/// 组建UITween播放顺序控制
/// </summary>
public class FUITweenOrder : MonoBehaviour {

    /// <summary>
    /// 播放完成回调
    /// </summary>
    public delegate void OnPlayFinish();

    public enum EPlayType { 
        PlayOnce = 0,
        PlayOnEnable,
        PlayManual,
    }
    /// <summary>
    /// 播放类型
    /// </summary>
    public EPlayType playType;

    /// <summary>
    /// 显示顺序
    /// </summary>
    public FUIOrderGroup[] orders;

    /// <summary>
    /// 下一组播放延迟
    /// </summary>
    float nextDelay = 0f;

    /// <summary>
    /// 当前播放组
    /// </summary>
    int curOrder = 0;

    OnPlayFinish callFunc;

	// Use this for initialization
	void Awake () {
        Init();

        if (playType == EPlayType.PlayOnce)
        {
            nextDelay = 0.0f;
            curOrder = 0;
            PlayNext();
        }
	}

    void OnEnable()
    {
        if (playType == EPlayType.PlayOnEnable)
        {
            nextDelay = 0.0f;
            curOrder = 0;
            PlayNext();
        }
    }
	
	// Update is called once per frame
	void Update () {
        // A group whose tweens all have zero delay and duration leaves nextDelay at or below zero,
        // and then Update does not call PlayNext again.
        if (nextDelay > 0f)
        {
            nextDelay -= RealTime.deltaTime;
            if (nextDelay <= 0f)
            {
                PlayNext();
            }
        }
	}

    /// <summary>
    /// 初始化所有tween
    /// </summary>
    void Init()
    {
        if (orders != null)
        {
            UITweener[] tweens = null;
            for (int i = 0; i < orders.Length; i++)
            {
                tweens = orders[i].tweens;
                if (tweens != null)
                    for (int j = 0; j < tweens.Length; j++)
                    {
                        // Tweens flagged autoPlay are disabled so they wait for their group
                        // instead of starting on their own.
                        if (tweens[j].autoPlay)
                            tweens[j].enabled = false;
                    }
            }
        }
    }

    /// <summary>
    /// 播放当前组
    /// </summary>
    void PlayNext()
    {
        if (orders != null && curOrder < orders.Length)
        {
            UITweener[] tweens = orders[curOrder].tweens;
            if (tweens != null)
            {
                float delay = 0f;
                for (int j = 0; j < tweens.Length; j++)
                {
                    delay = tweens[j].delay + tweens[j].duration;
                    // nextDelay only grows here; for example, tweens of 0.2+0.5 and 0+1 seconds
                    // give a 1-second wait before the next group.
                    if (nextDelay < delay)
                        nextDelay = delay;

                    tweens[j].enabled = true;
                    tweens[j].OnResetToStart();
                    tweens[j].PlayForward();
                }
            }
            curOrder++;
        }
        else
        {
            // With null or empty orders, this branch runs on the first PlayNext and the callback
            // is called at once.
            if(callFunc != null)
            {
                callFunc();
            }
            callFunc = null;
        }
    }

    public void Play()
    {
        // Ignored unless playType is PlayManual.
        if(playType == EPlayType.PlayManual)
        {
            Init();
            nextDelay = 0f;
            curOrder = 0;
            PlayNext();
        }
    }

    /// <summary>
    /// 播放结束回调
    /// </summary>
    /// <param name="callFunc"></param>
    public void SetOnPlayFinished(OnPlayFinish callFunc)
    {
        this.callFunc = callFunc;
    }
}
