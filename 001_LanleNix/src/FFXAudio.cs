using UnityEngine;

/// <summary>
/// A sound played once on its own audio source, or the player's when it has none.
/// </summary>
[System.Serializable]
public class FFXAudio : FFXComponent
{
    public AudioClip sound;
    public AudioSource audioPlayer;
    public float volumeScale = 1.0f;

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
            source.PlayOneShot(sound, volumeScale);
        }
    }
}
