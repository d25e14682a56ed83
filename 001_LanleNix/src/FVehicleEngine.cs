/*
 * Drives a vehicle's engine loop volume from its speed, as one FVehiclePart that the owning
 * vehicle updates each frame. Awake sets the starting volume and mute state. While the vehicle
 * moves, UpdatePart turns its per-frame displacement into a speed and eases the volume toward a
 * target. While it is stopped, the volume either eases down toward minVolume or, after
 * muteEngineAfterStop seconds, fades out and mutes.
 */
using UnityEngine;

public class FVehicleEngine : FVehiclePart {

    /// <summary>
    /// 引擎声音源
    /// </summary>
    [Tooltip("引擎声音源")]
    public AudioSource myAudioSource;

    /// <summary>
    /// 是否自动播放引擎声音
    /// </summary>
    [Tooltip("Awake时是否自动播放引擎声音")]
    public bool playOnAwake;

    /// <summary>
    /// 引擎音量缩放
    /// </summary>
    [Tooltip("引擎音量缩放")]
    public float xVolume = 1f;

    /// <summary>
    /// 引擎的最低音量.
    /// </summary>
    [Tooltip("最小音量(停车时)")]
    public float minVolume = 0.2f;

    /// <summary>
    /// 需要最大音量的速度.
    /// </summary>
    [Tooltip("引擎音量最大时需要的速度(米/秒)")]
    public float maxVolumeSpeed = 20f;

    /// <summary>
    /// 心事关闭需要的时间.
    /// </summary>
    [Tooltip("停车后多少秒停止引擎声音(-1表示不停止)")]
    public float muteEngineAfterStop = -1f;



    /// <summary>
    /// 希望到达的音量值
    /// </summary>
    float desireVolume;

    float speedPerSecond;

    /// <summary>
    /// Seconds spent stopped; reset to 0 on any update in which the vehicle moves.
    /// </summary>
    float stopTimer;


	protected override void Awake () {
        if (maxVolumeSpeed < float.MinValue)
        {
            maxVolumeSpeed = 20f;
        }

        if (myAudioSource != null)
        {
            // Volume starts at 0; playOnAwake unmutes the source at minVolume, and otherwise it
            // stays muted until movement unmutes it.
            myAudioSource.volume = 0f;
            if (playOnAwake)
            {
                myAudioSource.mute = false;
                myAudioSource.volume = minVolume;
            }
            else
            {
                myAudioSource.mute = true;
            }
        }
    }

    public override void UpdatePart()
    {
        FPlayerController playerCtrl = FPlayerController.Instance;
        // Once the game has ended, updates stop and the volume stays where it was.
        if (playerCtrl.gameEnd)
        {
            return;
        }

        if (myAudioSource != null)
        {
            // E.g. a displacement of 0.5 in a 0.025 s frame is 20 per second; with maxVolumeSpeed
            // 20 and xVolume 1 the target is 1.0, and any target below minVolume is raised to it.
            speedPerSecond = myVehicle.velocity.magnitude / Time.deltaTime;
            if (speedPerSecond > float.MinValue && speedPerSecond > 0)
            {
                desireVolume = (speedPerSecond / maxVolumeSpeed) * xVolume;
                if (desireVolume < minVolume)
                {
                    desireVolume = minVolume;
                }
                if (myAudioSource.mute)
                {
                    myAudioSource.mute = false;
                }

                //修改为慢慢变.
                if (desireVolume > myAudioSource.volume)
                {
                    // Moves 0.02 per call, clamped at the target, so the fade rate depends on
                    // frame rate rather than elapsed time.
                    myAudioSource.volume += 0.02f;
                    if (myAudioSource.volume > desireVolume)
                    {
                        myAudioSource.volume = desireVolume;
                    }
                }
                else if (desireVolume < myAudioSource.volume)
                {
                    myAudioSource.volume -= 0.02f;
                    if (myAudioSource.volume < desireVolume)
                    {
                        myAudioSource.volume = desireVolume;
                    }
                }

                if (!myAudioSource.isPlaying)
                {
                    myAudioSource.Play();
                }

                stopTimer = 0f;
            }
            else
            {
                // A negative muteEngineAfterStop keeps the engine idling, lowering volume by 0.02
                // per call only while it is above minVolume. Otherwise, after the delay, volume
                // fades 0.02 per call and the source mutes once it reaches 0.
                if (muteEngineAfterStop >= 0)
                {
                    stopTimer += Time.deltaTime;
                    if (stopTimer > muteEngineAfterStop)
                    {
                        if (myAudioSource.volume > 0)
                        {
                            myAudioSource.volume -= 0.02f;
                        }
                        else
                        {
                            if (!myAudioSource.mute)
                                myAudioSource.mute = true;
                        }
                    }
                }
                else
                {
                    if (myAudioSource.volume > minVolume)
                    {
                        myAudioSource.volume -= 0.02f;
                    }
                }
            }
        }
    }

}
