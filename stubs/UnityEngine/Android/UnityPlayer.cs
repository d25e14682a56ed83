// Stands in for the Android player's Java class com.unity3d.player.UnityPlayer: it holds the running activity.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }
}
