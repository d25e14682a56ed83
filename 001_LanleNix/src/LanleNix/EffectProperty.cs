using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// The logic effect of a skill stage and when in the stage it runs.
    /// </summary>
    [System.Serializable]
    public class EffectProperty
    {
        [Tooltip("播放时间")]
        public float playTime = 0.0f;
        [HideInInspector]
        public bool isDone = false;
        public SkillEffect effect;
    }
}
