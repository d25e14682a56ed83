/*
 * Replays the clip in a loop with a random pause between plays, driven by a small state machine
 * that Update ticks. Start plays the clip once if sound is on and stays in PlaySound for the
 * clip's length. A wait of Random.Range(min, max) seconds follows, then the clip plays again. If
 * sound is off at Start, the state stays None and nothing ever plays.
 */
using UnityEngine;

// 按随机间隔循环播放音效的声音组件
public class FPlaySound_Random : FPlaySound
{
    public float minRandomValue = 0.0f;
    public float maxRandomValue = 1.0f;

    public enum EPlayState
    {
        EPlayState_None,
        EPlayState_PlaySound,
        EPlayState_RandomWait,
    }

    /// <summary>
    /// None is only left through Start, so it is the state for a component that never played.
    /// </summary>
    EPlayState curPlayState = EPlayState.EPlayState_None;
    float curStateStartTime;
    float curStateDuration;
    
    void SwitchToNextState(EPlayState nextState, float duration)
    {
        curPlayState = nextState;
        curStateStartTime = Time.time;
        curStateDuration = duration;
    }

    public override void Start()
    {
        base.Start();

        if (audioSource != null && FGlobalMiscData.IsPlaySound == true)
        {
            this.audioSource.PlayOneShot(audioClip, volumeScale);
            SwitchToNextState(FPlaySound_Random.EPlayState.EPlayState_PlaySound, audioLength);
        }
    }

    public override void Update()
    {
        switch (curPlayState)
        {
            case EPlayState.EPlayState_None:
                {
                    break;
                }
            case EPlayState.EPlayState_PlaySound:
                {
                    // Elapsed time is measured from curStateStartTime, which SwitchToNextState
                    // sets. For example, a 2 s clip started at 10.0 moves to waiting once
                    // Time.time passes 12.0.
                    if(Time.time - curStateStartTime > curStateDuration)
                    {
                        float randomValue = UnityEngine.Random.Range(minRandomValue, maxRandomValue);
                        SwitchToNextState(FPlaySound_Random.EPlayState.EPlayState_RandomWait, randomValue);
                    }
                    
                    break;
                }
            case EPlayState.EPlayState_RandomWait:
                {
                    if(Time.time - curStateStartTime > curStateDuration)
                    {
                        // While the game is paused the base class disables the source, so the
                        // state stays in RandomWait. The clip then replays on the first frame
                        // after a resume enables the source again.
                        if(this.audioSource != null && this.audioSource.enabled == true)
                        {
                            this.audioSource.PlayOneShot(audioClip, volumeScale);
                            SwitchToNextState(FPlaySound_Random.EPlayState.EPlayState_PlaySound, audioLength);
                        }
                    }
                    
                    break;
                }
        }
    }
}
