// Stand-in for EasyTouch's EasyJoystick: an on-screen joystick; with no touch screen it keeps its settings and raises no events.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public enum JoystickAnchor
    {
        None
    }

    public delegate void JoystickMoveHandler(MovingJoystick move);

    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveHandler On_JoystickMoveStart;
    public static event JoystickMoveHandler On_JoystickMoveEnd;
    public static event JoystickMoveHandler On_JoystickTouchStart;
    public static event JoystickMoveHandler On_JoystickTouchUp;
    public static event JoystickMoveHandler On_JoystickDoubleTap;
    public static event JoystickMoveHandler On_JoystickTap;

    public bool enable = true;
    public bool isActivated = true;
    public float ZoneRadius = 100;
    public float TouchSize = 30;
    public float deadZone = 20;
    public bool RestrictArea;
    public JoystickAnchor JoyAnchor;
    public Vector2 JoystickPositionOffset;
}
