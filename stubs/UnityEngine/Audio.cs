// Stands in for the Unity engine: AudioClip, AudioSource and AudioListener with no sound device. A
// source keeps its settings and runs a clip's timeline (real time, as audio does) without sound.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
    }

    public sealed class AudioClip : Object
    {
        internal float m_Length;

        public float length { get { return m_Length; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

        bool m_Playing;
        bool m_Paused;
        float m_StartedAt;

        float Now { get { return Time.realtimeSinceStartup; } }

        float Duration { get { return clip != null && pitch > 0f ? clip.length / pitch : 0f; } }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                if (loop) return true;
                return Now - m_StartedAt < Duration;
            }
        }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartedAt = Now + Math.Max(0f, delay);
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        // A one-shot mixes in beside the clip and leaves the source's own state alone.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
