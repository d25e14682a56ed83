// Stand-in for EasyTouch's VirtualScreen: the design-size screen that EasyTouch lays its controls out on.
using UnityEngine;

public class VirtualScreen
{
    public static float width = 1024;
    public static float height = 768;

    // Where the joystick stands on the screen.
    public static Vector2 joystickPos;

    // Screen pixels per virtual-screen unit.
    public static float xRatio
    {
        get { return Screen.width / width; }
    }

    public static float yRatio
    {
        get { return Screen.height / height; }
    }
}
