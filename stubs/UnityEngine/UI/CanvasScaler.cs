// Stands in for the Unity engine: UnityEngine.UI.CanvasScaler and GraphicRaycaster, settings of a canvas.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ScaleWithScreenSize = 1,
        }

        public ScaleMode uiScaleMode;
        public float scaleFactor = 1f;
        public float dynamicPixelsPerUnit = 1f;
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
