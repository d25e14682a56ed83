/*
 * Plays a random ambient clip from Sounds at intervals while a game is running. Dispatcher events
 * turn it on at game start and off at game end, and a pause event stops playback for a given
 * number of seconds. Update first counts down that pause, then counts down to the next clip. Each
 * clip played lowers weapon and bot volume through synchronous events, and a delayed call restores
 * them when the clip ends.
 */
using UnityEngine;

public class FLevelSoundRandomPlay : MonoBehaviour, IEventListener
{
    [Tooltip("声音")]
    public AudioClip[] Sounds;
    private AudioSource _soundPlayer;
    /// <summary>
    /// _currentEnable tracks whether a game is running; _currentPlaying is false while a pause is
    /// counting down.
    /// </summary>
    private bool _currentEnable = false;
    private bool _currentPlaying = false;
    private float _playWaitingTime = 0.0f;
    private float _playNextTime = 0.0f;
    [Tooltip("播放间隔")]
    public float Interval = 30.0f;
    [Tooltip("播放随机概率")]
    public int Chance = 50;
    [Tooltip("播放音量")]
    public float PlayVolume = 1.0f;
    [Tooltip("其他声音音量")]
    public float OtherPlayVolume = 0.1f;

    private uint[] eventKeyArray = { TeamPVEDefs.Online_GameUI_StartGame, TeamPVEDefs.TeamPVE_GameLevel_PauseLevelEventSound, TeamPVEDefs.TeamPVE_GameUI_EndGame };

    void Awake()
    {
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

	// Use this for initialization
	void Start ()
    {
        _soundPlayer = gameObject.GetComponent<AudioSource>();
        if(null == _soundPlayer)
        {
            FDebug.LogWarning("[FLevelSoundRandomPlay] is not find AudioSource.");
        }	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(null == _soundPlayer)
        {
            return;
        }
        if(Sounds.Length <= 0)
        {
            return;
        }
        if(!FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        if(!_currentEnable)
        {
            return;
        }
        if (this._currentPlaying)
        {
            this._playNextTime -= Time.deltaTime;
            // Both timers start at zero, so once enabled the first frame ends the pause wait and
            // the next frame plays a clip.
            if (this._playNextTime <= 0)
            {
                System.Random rd = new System.Random();
                int index = rd.Next(0, Sounds.Length);
                float clipLength = 0.0f;
                int ra = rd.Next(0, 100);
                clipLength = this.PlaySound(index);
                // The next try is Interval plus clip length away: with Interval 30 and a 5 second
                // clip, that is 35 seconds. When PlaySound declines it returns 0 and the wait is
                // just Interval.
                this._playNextTime = this.Interval + clipLength;
            }
        }
        else
        {
            this._playWaitingTime -= Time.deltaTime;
            if (this._playWaitingTime <= 0)
            {
                this._currentPlaying = true;
            }
        }
	}

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case TeamPVEDefs.TeamPVE_GameLevel_PauseLevelEventSound:
                _currentPlaying = false;
                // param1 must be a boxed float holding the pause length in seconds; it also stops
                // the next-clip countdown until the pause runs out.
                _playWaitingTime = (float)param1;
                break;
            case TeamPVEDefs.Online_GameUI_StartGame:
                _currentEnable = true;
                break;
            case TeamPVEDefs.TeamPVE_GameUI_EndGame:
                _currentEnable = false;
                break;
            default:
                FDebug.Log("OnFireEvent, unknown msg:" + key);
                break;
        }
        return true;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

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

    private float PlaySound(int index)
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return 0.0f;
        }
        if(!_currentEnable)
        {
            return 0.0f;
        }
        if (index >= Sounds.Length || index < 0)
        {
            return 0.0f;
        }
        if (null != this._soundPlayer)
        {
            // 播放当前声音
            if (this._soundPlayer.isPlaying)
            {
                // A clip that is still playing is not interrupted; nothing is played and no volume
                // change is sent.
                return 0.0f;
            }
            this._soundPlayer.PlayOneShot(Sounds[index], this.PlayVolume);
            // 调节其他声音音量
            FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, this.OtherPlayVolume, null);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_BotVolume_Change, this.OtherPlayVolume, null);
            // Cancelling first leaves only the latest clip's restore pending, so an earlier timer
            // cannot raise the volume during a new clip.
            this.CancelInvoke("StopAllSoundControll");
            if (Sounds[index].length > 0)
            {
                this.Invoke("StopAllSoundControll", Sounds[index].length);
            }
            return Sounds[index].length;
        }
        return 0.0f;
    }

    private void StopAllSoundControll()
    {
        // 恢复其他声音音量
        FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, 1.0f, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_BotVolume_Change, 1.0f, null);
    }
}
