using UnityEngine;

/// <summary>
/// A change of the scene's background music.
/// </summary>
[System.Serializable]
public class FFXBackgroudMusic : FFXComponent
{
    public AudioClip music;

    protected override void Play(FFXPlayerBase player)
    {
        if (music == null)
        {
            return;
        }
        FPlayBackgroundMusic bgm = Object.FindObjectOfType<FPlayBackgroundMusic>();
        if (bgm != null)
        {
            bgm.PlayOtherBGMusic(music);
        }
    }
}
