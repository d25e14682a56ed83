/*
 * Picks, loads and plays a looping background clip on this object's AudioSource, and picks again
 * when a music-change event arrives. Clip paths come from FDefaultValues by key. The base key is
 * used when classic music is on; otherwise the holiday key is used while the holiday check holds,
 * and the new-music key when it doesn't. The loaded clip and its path are cached so a replay with
 * the same path skips loading, and StopBGMusic unloads the clip and clears that cache. The
 * component registers itself on the front-end HUD in Start and unregisters when destroyed.
 */
using UnityEngine;

public class FPlayBackgroundMusic : MonoBehaviour,IEventListener
{
    public string backgroundMusicSoundEvent;
    public string NewMusicSound;
    public string HolidyMusicSound;
    public float backgroundMusicSoundVolume = 1.0f;
    public bool isLoop = true;

    /// <summary>
    /// Path of the clip now held in backgroundMusic. PlayBGMusic compares against it to skip
    /// reloading, and StopBGMusic clears it along with the clip.
    /// </summary>
    string loadedBackgroundMusicPath = null;
    AudioClip backgroundMusic = null;
    bool isHolidyMusicPlaying; //true: 节假日背景音乐   false：常规背景音乐

    void Awake()
    {
        AttachEvent();
    }

    void Start()
    {
        if (FGlobalMiscData.IsPlayBGMusic)
        {            
            PlayBGMusic();
        }

        // Sets NGUI's shared sound volume from the sound flag each time this component starts.
        if (FGlobalMiscData.IsPlaySound)
        {
            NGUITools.soundVolume = 1f;
        }
        else
        {
            NGUITools.soundVolume = 0f;
        }
        FFrontEndHUD.Instance.backgroundmusic = this;
    }

    void OnDestroy()
    {
        DetachEvent();
        StopBGMusic();


        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.backgroundmusic = null;
        }
    }

    public void PlayBGMusic()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (audio != null)
        {
            audio.Stop();
        }

        // The base key must be non-empty even when the classic flag is off and the holiday or
        // new-music key is used instead. In low-memory mode no music starts at all.
        if (!FSystemSetting.IsLowMemory() && !string.IsNullOrEmpty(backgroundMusicSoundEvent))
        {
            string tmpBgPath = FDefaultValues.Instance.GetString(backgroundMusicSoundEvent);

            // Reset before choosing so the event handler can later tell whether the holiday clip
            // or a regular one is playing.
            isHolidyMusicPlaying = false;

            if (!FGlobalMiscData.IsPlayClassicMusic)
            {
                if (FGameRoot.Instance.idipActiveMgr.CheckHolidayMusicState())
                {
                    tmpBgPath = FDefaultValues.Instance.GetString(HolidyMusicSound);
                    isHolidyMusicPlaying = true;
                }
                else
                {
                    tmpBgPath =FDefaultValues.Instance.GetString(NewMusicSound);
                }
            }

            if (!string.IsNullOrEmpty(tmpBgPath))
            {
                // Example: two calls with the same path load once, and the second reuses the
                // cached clip. If no asset comes back, backgroundMusic stays null and the cached
                // path is unchanged, so nothing plays and the next call tries loading again.
                if (!tmpBgPath.Equals(loadedBackgroundMusicPath))
                {
                    this.backgroundMusic = null;
                    FLoadReq req = FResourceMgr.CreateLoadReq(tmpBgPath, ELoadResType.Default, null, null);
                    FResourceMgr.Instance.Load(req, false);
                    if (req != null && req.asset != null)
                    {
                        this.backgroundMusic = req.asset as AudioClip;
                        loadedBackgroundMusicPath = tmpBgPath;
                    }
                }

                if (this.backgroundMusic != null)
                {
                    audio.clip = this.backgroundMusic;
                    audio.volume = backgroundMusicSoundVolume;
                    audio.loop = isLoop;
                    audio.Play();
                }
            }
        }
    }

    public void PlayOtherBGMusic(AudioClip bgm)
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (audio != null)
        {
            audio.Stop();
        }

        // Plays the given clip looped without touching the cached clip or path. A later
        // StopBGMusic still unloads the cached clip, and a later PlayBGMusic can reuse it.
        if (!FSystemSetting.IsLowMemory())
        {
            audio.clip = bgm;
            audio.loop = true;
            audio.Play();
        }
    }

    public void StopBGMusic()
    {
        // Only a clip loaded by PlayBGMusic is stopped and unloaded. In low-memory mode, or with
        // no cached clip, the call does nothing, so a clip started by PlayOtherBGMusic keeps
        // playing.
        if (!FSystemSetting.IsLowMemory() && this.backgroundMusic != null)
        {
            audio.Stop();

            Resources.UnloadAsset(this.backgroundMusic);
            this.backgroundMusic = null;
            loadedBackgroundMusicPath = null;
        }
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.IsPlayMusicChange);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IsPlayMusicChange);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Every path returns false. The handler acts only when sound is on, the source is playing
        // and classic music is off; then it calls PlayBGMusic if the holiday check no longer
        // matches the clip playing. Example: the holiday clip is playing and the check turns
        // false, so PlayBGMusic switches to the new-music key.
        switch (key)
        {
            case FEventDefine.IsPlayMusicChange:
                {
                    if (!FGlobalMiscData.IsPlaySound)
                    {
                       return false;
                    }

                    if (audio != null)
                    {
                        if (!audio.isPlaying)
                        {
                            return false;
                        }
                    }

                    if (FGlobalMiscData.IsPlayClassicMusic) //经典音乐播放，则不播放新增加的动态背景音乐
                    {
                        return false;
                    }

                    if (isHolidyMusicPlaying)
                    {
                        if (!FGameRoot.Instance.idipActiveMgr.CheckHolidayMusicState())
                        {
                            PlayBGMusic();
                        }
                    }
                    else
                    {
                        if (FGameRoot.Instance.idipActiveMgr.CheckHolidayMusicState())
                        {
                            PlayBGMusic();
                        }
                    }

                }
                break;
        }
        return false;
    }
}
