using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// The sound a skill stage plays on its skill's audio source, and when in the stage.
    /// </summary>
    [System.Serializable]
    public class AudioProperty
    {
        [Tooltip("播放时间")]
        public float playTime = 0.0f;
        [HideInInspector]
        public bool isDone = false;
        public AudioClip audioClip;
    }
}
