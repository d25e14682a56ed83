/// <summary>The button of a guide tip that was clicked.</summary>
public enum GuidTipListenerType
{
    LEFT_BUTTON_CLICKED = 0,
    RIGHT_BUTTON_CLICKED = 1,
}
