// Stand-in for EasyTouch's EasyButton: an on-screen button; with no touch screen it keeps its layout and raises no events.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonDownHandler(string buttonName);
    public delegate void ButtonUpHandler(string buttonName);

    public static event ButtonDownHandler On_ButtonDown;
    public static event ButtonUpHandler On_ButtonUp;

    public Vector2 Scale = Vector2.one;
    public Vector2 Offset;

    private const float BaseSize = 64;

    // Laid out at its offset, its base size times Scale.
    public Rect ButtonRect
    {
        get { return new Rect(Offset.x, Offset.y, BaseSize * Scale.x, BaseSize * Scale.y); }
    }
}
