/*
 * Plays a clip once at a world position on a temporary GameObject. The object is placed under a
 * shared parent and destroyed after the clip's length.
 */
using UnityEngine;

public class FSoundTools : MonoBehaviour
{
    private const string SOUND_LAYER_NAME = "soundLayer";
    private static GameObject soundLayer;

    /// <summary>
    /// Play sound 
    /// </summary>
    /// <returns>AudioSource</returns>
    public static AudioSource PlayClipAtPoint(AudioClip clip, float volume, Vector3 position, AudioSource audioTemplate)
    {
        if (clip == null)
        {
            return null;
        }
        GameObject go = new GameObject("One shot audio");
        // Uses Unity's null check, so the shared parent is created again if it was destroyed, for
        // example on a scene change.
        if (soundLayer == null)
        {
            soundLayer = new GameObject(SOUND_LAYER_NAME);
        }
        go.transform.parent = soundLayer.transform;

        go.transform.position = position;
        AudioSource source;
        if (audioTemplate != null)
        {
            // CopyComponent only adds a fresh component of the same type, so the settings copied
            // over from the template are just the rolloff mode and max distance.
            source = CopyComponent(audioTemplate, go) as AudioSource;
        }
        else
        {
            source = go.AddComponent<AudioSource>();
        }

        if (audioTemplate != null)
        {
            source.rolloffMode = audioTemplate.rolloffMode;
            source.maxDistance = audioTemplate.maxDistance;
        }
        source.clip = clip;
        source.volume = volume;
        source.Play();
        // Destroying after clip.length removes the source once playback ends at normal pitch.
        Destroy(go, clip.length);
        return source;
    }

    public static Component CopyComponent(Component original, GameObject destination)
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        return copy;
    }
}
