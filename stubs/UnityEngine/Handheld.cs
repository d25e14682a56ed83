// Stands in for the Unity engine: UnityEngine.Handheld on a player with no movie player or vibrator.
namespace UnityEngine
{
    public sealed class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }

        // Nothing can show a movie: the call returns at once, as when the user skips it.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path);
            return false;
        }

        public static void Vibrate() { }
    }
}
