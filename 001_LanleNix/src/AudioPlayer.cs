/*
 * Plays indexed one-shot clips through an AudioSource on this object or, if it has none, one of
 * its children. Each clip plays at its own volume scale, and nothing plays while the global sound
 * flag is off.
 */
using UnityEngine;


public class AudioPlayer : MonoBehaviour
{
    public AudioPlayer.AudioParam[] audioList;

    private AudioSource audioSource;

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.GetComponentInChildren<AudioSource>();            
        }
    }

    public void PlayAudio( int x )
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        
        // Indices at or past the list length are ignored. If neither lookup in Start found an
        // AudioSource, audioSource stays null and nothing plays.
        if (audioList.Length <= x)
        {
            return;
        }

        if (audioSource != null && audioList[x].audio != null)
        {
            audioSource.PlayOneShot(audioList[x].audio, audioList[x].volume);
        }
    }

    [System.Serializable]
    public class AudioParam
    {
        public AudioClip audio;
        public float volume;
    }
}
