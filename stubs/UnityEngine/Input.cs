// Stands in for the Unity engine: UnityEngine.Input on a player with no keyboard, mouse, touch screen,
// motion sensor or location service attached: nothing is ever pressed or touched.
using System;

namespace UnityEngine
{
    public struct Touch
    {
        int m_FingerId;
        Vector2 m_Position;
        Vector2 m_RawPosition;
        Vector2 m_PositionDelta;
        float m_TimeDelta;
        TouchPhase m_Phase;

        public int fingerId { get { return m_FingerId; } }
        public Vector2 position { get { return m_Position; } }
        public Vector2 rawPosition { get { return m_RawPosition; } }
        public Vector2 deltaPosition { get { return m_PositionDelta; } }
        public float deltaTime { get { return m_TimeDelta; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Failed = 3,
    }

    public struct LocationInfo
    {
        public float latitude { get { return 0f; } }
        public float longitude { get { return 0f; } }
        public float altitude { get { return 0f; } }
        public float horizontalAccuracy { get { return 0f; } }
        public double timestamp { get { return 0.0; } }
    }

    // The user has not enabled location: a start fails at once.
    public class LocationService
    {
        LocationServiceStatus m_Status = LocationServiceStatus.Stopped;

        public bool isEnabledByUser { get { return false; } }
        public LocationServiceStatus status { get { return m_Status; } }
        public LocationInfo lastData { get { return new LocationInfo(); } }

        public void Start() { m_Status = LocationServiceStatus.Failed; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
        public void Stop() { m_Status = LocationServiceStatus.Stopped; }
    }

    public sealed class Input
    {
        static readonly LocationService s_Location = new LocationService();

        public static LocationService location { get { return s_Location; } }
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }
}
