/*
 * Plays a randomly chosen sound, with a set chance, for in-level event IDs, and lowers other sound
 * groups while it plays. Each FFXRandomPlayerGroupData holds the sounds for one event ID, and
 * Awake indexes them by ID and gives them the shared AudioSource. OnInLevelEvent rolls a sound,
 * broadcasts a low volume to two other sound groups, and schedules StopAllSoundControll to restore
 * them when the sound ends. _isTriggered blocks further sounds until the Update countdown runs
 * out, and a training-task-start event sets the same block for a given time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class FFXRandomPlayerGroupData
{
    [Tooltip("触发的事件ID")]
    public int playEventID = 0;
    [Tooltip("触发概率%")]
    public int chance = 0;
    [Tooltip("音效组")]
    public FFXAudio[] audios;

    /// <summary>
    /// Returns the seconds until the sound finishes (delay plus clip length) so the caller can time
    /// the volume restore. It returns 0 when sound is off, the index is out of range, the slot is
    /// null or the sound already played.
    /// </summary>
    public float Play(int index,float volumeScale)
    {
	if(FGlobalMiscData.IsPlaySound==false)
	return 0.0f;

        if (index >= audios.Length||index<0)
        {
            return 0.0f;
        }

        if (audios[index] != null && !audios[index].Played)
        {
            audios[index].volumeScale = volumeScale;
            audios[index].UpdatePlay(null);
            return audios[index].delay+audios[index].sound.length;
        }
        return 0.0f;
    }

    public float RandomPlay(float volumeScale)
    {
        System.Random random = new System.Random();
        // With an empty audios array, Next(0, 0) gives 0, and Play's range check then returns 0.
        int index = random.Next(0, audios.Length);
        // The roll is 0 to 99, so chance is a percentage: with chance 30, rolls 0 to 29 play,
        // which is 30 of 100 values. A chance of 0 never plays and 100 or more always does.
        int chance_random = random.Next(0, 100);
        if (chance_random < chance)
        {
            return Play(index, volumeScale);
        }
        return 0.0f;
    }

    public void SetAudioPlayer(AudioSource player)
    {
        if (player == null)
        {
            return;
        }
        for (int i = 0; i < audios.Length; i++)
        {
            // Only fills slots with no player of their own, so AudioSources set per sound in the
            // inspector are kept.
            if (audios[i] != null && audios[i].audioPlayer==null)
            {
                audios[i].audioPlayer = player;
            }
        }
    }

    public void ResetAll()
    {
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios[i] != null)
            {
                audios[i].Reset();
            }
        }
    }
}

public class FFXRandomPlayerGroup : FFXPlayerBase, IEventListener
{
    [Tooltip("音频播放器")]
    public AudioSource AudioPlayer;
    [Tooltip("播放音效的分组数据")]
    public FFXRandomPlayerGroupData[] FXRandomPlayDatas;

    [Tooltip("播放音量")]
    public float PlayVolume=1.0f;

    [Tooltip("其他声音音量")]
    public float OtherPlayVolume=0.1f;

    private Dictionary<int, FFXRandomPlayerGroupData> _DataDictionary = new Dictionary<int, FFXRandomPlayerGroupData>();

    private bool _isTriggered=false;
    private int _curPlayEventID;
    private float _curPlayingTime;

    /********************
	 * Event
	 *******************/
    uint[] eventKeyArray = { 
                             GameLogicEventDefs.TaskLevel_InLevelEvent,
                             FEventDefine.FGE_OnTrainningTaskStart
                           };

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < FXRandomPlayDatas.Length; i++)
        {
            if (FXRandomPlayDatas[i] != null)
            {
                FXRandomPlayDatas[i].SetAudioPlayer(this.AudioPlayer);
                // For duplicate event IDs the first entry wins and later ones only produce a
                // warning; those later entries still got the audio player assigned above.
                if (!_DataDictionary.ContainsKey(FXRandomPlayDatas[i].playEventID))
                {
                    _DataDictionary.Add(FXRandomPlayDatas[i].playEventID, FXRandomPlayDatas[i]);
                }
                else
                {
                    FDebug.LogWarning("[FFXRandomPlayerGroup] PlayData EventID is Repeat.");
                }
            }
        }

        AttachEvent();
    }

    protected virtual void OnDestroy()
    {
        DetachEvent();
    }

    protected virtual void Update()
    {
        if (_isTriggered)
        {
            _curPlayingTime -= Time.deltaTime;
            // Releases the block once the play time runs out; when RandomPlay returned 0, this
            // happens on the next frame.
            if (_curPlayingTime <= 0)
            {
                _isTriggered = false;

                if (_DataDictionary.ContainsKey(_curPlayEventID))
                {
                    _DataDictionary[_curPlayEventID].ResetAll();
                }
            }
        }
    }

    #region IEventListener
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        // 逐个注册关注的消息
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.TaskLevel_InLevelEvent:
                InLevelEvent inLevelEvent = param1 as InLevelEvent;
                if (inLevelEvent != null)
                {
                    OnInLevelEvent(inLevelEvent.eventID);
                }
                break;
            case FEventDefine.FGE_OnTrainningTaskStart:
                _isTriggered = true;
                // param1 is unboxed as a float number of seconds, and the block stops in-level
                // sounds for that long.
                _curPlayingTime = (float)param1;
                break;
            default:
                FDebug.Log("OnFireEvent, unknown msg:" + key);
                break;
        }
        return true;
    }
    #endregion

    public virtual void OnInLevelEvent(int eventID)
    {
	if(FGlobalMiscData.IsPlaySound==false)
	return;
        // A sound or training-task block is still running, so the event is dropped rather than
        // queued.
        if (_isTriggered)
        {
            return;
        }

        if (_DataDictionary.ContainsKey(eventID))
        {
            // Reset first so that Played flags left from a previous run do not make Play return 0.
            _DataDictionary[eventID].ResetAll();
            _curPlayingTime = _DataDictionary[eventID].RandomPlay(PlayVolume);
            if (_curPlayingTime > 0)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_OnTaskStartSoundPowerSet, OtherPlayVolume, null);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_OnPropsEffectSoundPowerSet, OtherPlayVolume, null);
                // Cancelling the pending restore keeps an earlier, shorter schedule from restoring
                // the volume while this sound still plays.
                CancelInvoke("StopAllSoundControll");
                Invoke("StopAllSoundControll", _curPlayingTime);
            }

            // Set even when nothing played, so any event ID found here opens the block; the Update
            // countdown then clears it.
            _isTriggered = true;
        }
    }

    private void StopAllSoundControll()
    {
        // Restores both sound groups to full volume 1.0 after the lowered period.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_OnTaskStartSoundPowerSet, 1.0f, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_OnPropsEffectSoundPowerSet, 1.0f, null);
    }
}
