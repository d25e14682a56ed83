// Stand-in for HOTween's PlugVector3Path: a curve through waypoints, of which a tween plays a part.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
    public class PlugVector3Path
    {
        private readonly Vector3[] points;
        internal bool orientToPath;
        internal int fromIndex;
        internal int toIndex;

        /// <summary>
        /// p_type is ignored, so every path is a curve in this stub, whereas HOTween's
        /// PathType.Linear joins the waypoints with straight segments.
        /// </summary>
        public PlugVector3Path(Vector3[] p_path, PathType p_type)
        {
            points = p_path;
            toIndex = points.Length - 1;
        }

        public PlugVector3Path OrientToPath()
        {
            return OrientToPath(true);
        }

        public PlugVector3Path OrientToPath(bool p_orientToPath)
        {
            orientToPath = p_orientToPath;
            return this;
        }

        // Catmull-Rom point at t (0..1) of the part from fromIndex to toIndex.
        internal Vector3 GetPoint(float t)
        {
            int segments = toIndex - fromIndex;
            if (segments <= 0)
                return points[fromIndex];
            float f = Mathf.Clamp01(t) * segments;
            int i = Mathf.Min((int)f, segments - 1);
            float u = f - i;
            int k = fromIndex + i;
            Vector3 p0 = points[Mathf.Max(k - 1, 0)];
            Vector3 p1 = points[k];
            Vector3 p2 = points[k + 1];
            Vector3 p3 = points[Mathf.Min(k + 2, points.Length - 1)];
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
        }

        internal float Length()
        {
            int samples = Mathf.Max(toIndex - fromIndex, 1) * 10;
            float length = 0;
            Vector3 last = GetPoint(0);
            for (int i = 1; i <= samples; i++)
            {
                Vector3 next = GetPoint((float)i / samples);
                length += Vector3.Distance(last, next);
                last = next;
            }
            return length;
        }
    }
}
