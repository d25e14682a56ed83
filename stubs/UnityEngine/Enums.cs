// Stands in for the Unity engine: the enums the scripts name, with the engine's values.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each enum here names only some of Unity's members, at Unity's values; for example TouchPhase
    /// has no Stationary (2) and CollisionFlags has no Above (2).
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        AutoRotation = 5,
    }

    [Flags]
    public enum HideFlags
    {
        HideAndDontSave = 13,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4,
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Below = 4,
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFit = 1,
        Fill = 3,
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        C = 99,
        D = 100,
        S = 115,
        W = 119,
        Home = 278,
    }
}
