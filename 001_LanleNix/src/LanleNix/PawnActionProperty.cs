using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// The pawn actions a skill stage plays, and when in the stage.
    /// </summary>
    [System.Serializable]
    public class PawnActionProperty
    {
        [Tooltip("播放时间")]
        public float playTime = 0.0f;
        [HideInInspector]
        public bool isDone = false;
        public PawnActionParameter[] action = new PawnActionParameter[0];
    }
}
