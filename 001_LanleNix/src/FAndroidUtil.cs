using UnityEngine;

/// <summary>
/// The running Android activity, which the Java calls of the platform code take as their context.
/// </summary>
public static class FAndroidUtil
{
    public static AndroidJavaObject GetCurrentActivity()
    {
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            return player.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
