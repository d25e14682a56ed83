// Stand-in for EasyTouch's MovingJoystick: the joystick state its events carry.
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
    public Vector2 joystickValue;

    // Angle of the axis from straight up, clockwise (negative to the left).
    public float Axis2Angle(bool inDegree)
    {
        float angle = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
        return inDegree ? angle * Mathf.Rad2Deg : angle;
    }
}
