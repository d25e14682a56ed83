// Stands in for the Unity engine: UnityEngine.Input on a player with no keyboard, mouse, touch screen or
// motion sensor attached: nothing is ever pressed or touched. Its location service is enabled and
// reports the host's position from the setting UNITY_LOCATION ("latitude,longitude" in degrees, an
// environment variable; 31.2304,121.4737 when unset), read at each start.
using System;
using System.Globalization;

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
        Running = 2,
        Failed = 3,
    }

    public struct LocationInfo
    {
        float m_Latitude;
        float m_Longitude;
        double m_Timestamp;

        internal LocationInfo(float latitude, float longitude, double timestamp)
        {
            m_Latitude = latitude;
            m_Longitude = longitude;
            m_Timestamp = timestamp;
        }

        public float latitude { get { return m_Latitude; } }
        public float longitude { get { return m_Longitude; } }
        /// <summary>
        /// Altitude and horizontal accuracy are fixed at zero here, while Unity reports the
        /// device's actual fix.
        /// </summary>
        public float altitude { get { return 0f; } }
        public float horizontalAccuracy { get { return 0f; } }
        public double timestamp { get { return m_Timestamp; } }
    }

    // A start runs at once with the position of the setting; a setting that does not read as two
    // numbers fails the start.
    public class LocationService
    {
        LocationServiceStatus m_Status = LocationServiceStatus.Stopped;
        LocationInfo m_Last;

        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the user has turned location on
        /// in the device settings.
        /// </summary>
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get { return m_Status; } }
        public LocationInfo lastData { get { return m_Last; } }

        public void Start()
        {
            string[] parts = (Environment.GetEnvironmentVariable("UNITY_LOCATION") ?? "31.2304,121.4737").Split(',');
            float latitude, longitude;
            if (parts.Length != 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                m_Status = LocationServiceStatus.Failed;
                return;
            }
            m_Last = new LocationInfo(latitude, longitude, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0);
            m_Status = LocationServiceStatus.Running;
        }
        /// <summary>
        /// Desired accuracy and update distance are ignored, and the position from the setting is
        /// used exactly as given.
        /// </summary>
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
