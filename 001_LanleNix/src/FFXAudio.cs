using UnityEngine;

/// <summary>
/// A sound on its own audio source, or the player's when it has none. It is handed to the source
/// at the first ask with its delay, so a caller that asks once hears it after the delay.
/// </summary>
[System.Serializable]
public class FFXAudio : FFXComponent
{
    public AudioClip sound;
    public AudioSource audioPlayer;
    public float volumeScale = 1.0f;

    public override void UpdatePlay(FFXPlayerBase player)
    {
        if (played)
        {
            return;
        }
        played = true;
        Play(player);
    }

    protected override void Play(FFXPlayerBase player)
    {
        if (sound == null || !FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        AudioSource source = audioPlayer;
        if (source == null && player != null)
        {
            source = player.audio;
        }
        if (source != null)
        {
            source.clip = sound;
            source.volume = volumeScale;
            source.PlayDelayed(delay);
        }
    }
}
