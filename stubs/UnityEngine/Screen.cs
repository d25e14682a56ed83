// Stands in for the Unity engine: UnityEngine.Screen, a fixed window of the desktop player.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;

        public override string ToString() { return width + " x " + height; }
    }

    public sealed class Screen
    {
        static int s_Width = 1280;
        static int s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static int sleepTimeout { get; set; }
        static ScreenOrientation s_Orientation = ScreenOrientation.LandscapeLeft;

        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set { s_Orientation = value; }
        }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        public static Resolution currentResolution
        {
            get
            {
                Resolution r;
                r.width = s_Width;
                r.height = s_Height;
                return r;
            }
        }

        /// <summary>
        /// Here fullscreen is ignored and width and height change at once, where Unity applies a
        /// switch only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
