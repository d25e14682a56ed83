using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// The particle effects a skill stage starts on its owner's sockets, and when in the stage.
    /// </summary>
    [System.Serializable]
    public class ParticleProperty
    {
        [Tooltip("播放时间")]
        public float playTime = 0.0f;
        [HideInInspector]
        public bool isDone = false;
        public ParticleParameter[] particleList = new ParticleParameter[0];
    }
}
