using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// Animator parameters a skill stage sets on its owner, and when in the stage.
    /// </summary>
    [System.Serializable]
    public class AnimProperty
    {
        [Tooltip("播放时间")]
        public float playTime = 0.0f;
        [HideInInspector]
        public bool isDone = false;
        public AnimParameter[] param = new AnimParameter[0];
    }
}
