/// <summary>
/// The switch bits the settings panel sends: 4 hide the game VIP mark, 8 share position.
/// </summary>
public enum PropertyBits : ulong
{
    SHOW_VIP_INFO = 4,
    PROP_BIT_SHARE_POS = 8,
}
