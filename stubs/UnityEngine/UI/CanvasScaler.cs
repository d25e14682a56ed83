// Stands in for the Unity engine: UnityEngine.UI.CanvasScaler and GraphicRaycaster, settings of a canvas.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
            ConstantPhysicalSize = 2,
        }

        public ScaleMode uiScaleMode;
        public float scaleFactor = 1f;
        public float dynamicPixelsPerUnit = 1f;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
