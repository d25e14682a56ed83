using UnityEngine;

/// <summary>
/// The music of a battle scene, on the main camera: the level track once the level has started,
/// the vehicle track while the player drives (the level track again on leaving), and a single
/// victory or failure sting when the level ends, after which nothing switches the track back.
/// Tracks are FDefaultValues keys, loaded on first use; nothing plays while music is off
/// (FGlobalMiscData.IsPlayBGMusic).
/// </summary>
public class FSenceMusicManager : MonoBehaviour
{
    public enum EMusicState
    {
        None,
        Level,
        Vehicle,
        Victory,
        Fail,
    }

    public string levelMusic;
    public string vehicleMusic;
    public string victoryMusic;
    public string failMusic;
    public string teamPveVictoryMusic;
    public float musicVolume = 1.0f;

    private AudioSource source;
    private EMusicState state = EMusicState.None;

    public void OnLevelStarted()
    {
        Play(EMusicState.Level, levelMusic, true);
    }

    public void OnEnterVehicle()
    {
        if (state == EMusicState.Level || state == EMusicState.None)
        {
            Play(EMusicState.Vehicle, vehicleMusic, true);
        }
    }

    public void OnLeaveVehicle()
    {
        if (state == EMusicState.Vehicle)
        {
            Play(EMusicState.Level, levelMusic, true);
        }
    }

    public void OnPlayerVectory()
    {
        Play(EMusicState.Victory, victoryMusic, false);
    }

    public void OnTeamPveVectory()
    {
        Play(EMusicState.Victory, string.IsNullOrEmpty(teamPveVictoryMusic) ? victoryMusic : teamPveVictoryMusic, false);
    }

    public void OnPlayerFail()
    {
        Play(EMusicState.Fail, failMusic, false);
    }

    private void Play(EMusicState newState, string musicKey, bool loop)
    {
        state = newState;
        if (source == null)
        {
            source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
        }
        source.Stop();
        if (!FGlobalMiscData.IsPlayBGMusic || string.IsNullOrEmpty(musicKey))
        {
            return;
        }
        string path = FDefaultValues.Instance.GetString(musicKey);
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        FLoadReq req = FResourceMgr.CreateLoadReq(path, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(req, false);
        AudioClip clip = (req == null) ? null : req.asset as AudioClip;
        if (clip == null)
        {
            return;
        }
        source.clip = clip;
        source.volume = musicVolume;
        source.loop = loop;
        source.Play();
    }
}
