///
/// 新手指引 的 提示
///
using UnityEngine;

/*
 * 
 * 1. 闪 - 亮 - 停 
 * 
 */
public class FUITutorialNewTips : MonoBehaviour
{
    /// <summary>
    /// Cycle: PingShow (TipsObject on) then PingHide (off), repeated PingpongCount times, then
    /// Supend (off) for SupendTime, then back to PingShow. OnEnable starts the cycle and OnDisable
    /// stops it.
    /// </summary>
    private enum State
    {
        State_Stop = 0,         
        State_PingShow,        
        State_PingHide,    
        State_Supend,    
    }

    /// <summary>
    /// With the defaults: three blinks of 1.0 s on and 0.3 s off, then 3 s off, so one loop takes
    /// about 3 × 1.3 + 3 = 6.9 s.
    /// </summary>
    public int PingpongCount = 3;
    public float PrePingShowTime = 1.0f;
    public float PrePingHideTime = 0.3f;
    public float SupendTime = 3.0f;

    public UnityEngine.GameObject TipsObject;
    private State _CurState;
    private int _PingpongCount;
    private float _SupendDuration;
    private float _PingShowDur;
    private float _PingHideDur;

    void OnEnable()
    {
        SetState(State.State_PingShow);
    }

    void OnDisable()
    {
        SetState(State.State_Stop);
    }

    void Update()
    {
        if (_CurState == State.State_Stop)
        {
            return;
        }

        if (_CurState == State.State_Supend)
        {
            // Uses NGUI's RealTime, so the blinking also runs while the time scale is zero.
            _SupendDuration += RealTime.deltaTime;
            if (_SupendDuration >= SupendTime)
            {
                SetState(State.State_PingShow);
            }
        }
        else
        {
            UpdatePingpong();
        }
    }

    private void UpdatePingpong()
    {
        if (_CurState == State.State_PingShow)
        {
            _PingShowDur += RealTime.deltaTime;
            if (_PingShowDur >= PrePingShowTime)
            {
                SetState(State.State_PingHide);
            }
        }
        else if (_CurState == State.State_PingHide)
        {
            _PingHideDur += RealTime.deltaTime;
            if (_PingHideDur >= PrePingHideTime)
            {
                // Counts finished blinks. Only Stop and Supend reset it, so it survives the
                // show/hide switches in between.
                _PingpongCount++;
                if (_PingpongCount >= PingpongCount)
                {
                    SetState(State.State_Supend);
                }
                else
                {
                    SetState(State.State_PingShow);
                }
            }
        }
    }

    /// <summary>
    /// Every branch that changes state calls TipsObject.SetActive, so TipsObject must be assigned
    /// before the component is enabled.
    /// </summary>
    private void SetState(State s)
    {
        switch (s)
        {
            case State.State_Stop:
                TipsObject.SetActive(false);
                _PingpongCount = 0;
                _SupendDuration = 0f;
                _PingShowDur = 0f;
                _PingHideDur = 0f;
                break;

            case State.State_PingShow:
                TipsObject.SetActive(true);
                _PingShowDur = 0f;
                _PingHideDur = 0f;
                break;

            case State.State_PingHide:
                TipsObject.SetActive(false);
                _PingShowDur = 0f;
                _PingHideDur = 0f;
                break;

            case State.State_Supend:
                TipsObject.SetActive(false);
                _PingpongCount = 0;
                _SupendDuration = 0f;
                _PingShowDur = 0f;
                _PingHideDur = 0f;
                break;

            default:
                break;
        }
        _CurState = s;
    }
}
