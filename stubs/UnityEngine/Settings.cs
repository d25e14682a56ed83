// Stands in for the Unity engine: QualitySettings, RenderSettings, StaticBatchingUtility, Gizmos and
// Profiler. Settings are kept; nothing is drawn or batched.

namespace UnityEngine
{
    public sealed class QualitySettings
    {
        // Nothing is drawn, so no level changes anything.
        public static void SetQualityLevel(int index) { }
    }

    public sealed class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public sealed class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public sealed class Profiler
    {
        // The memory the object's own data takes here.
        public static int GetRuntimeMemorySize(Object o)
        {
            Texture t = o as Texture;
            if (t != null) return t.width * t.height * 4;
            Mesh m = o as Mesh;
            if (m != null) return m.vertexCount * 12;
            TextAsset a = o as TextAsset;
            if (a != null) return a.bytes.Length;
            return 0;
        }
    }
}
