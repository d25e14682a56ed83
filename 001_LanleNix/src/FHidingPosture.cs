/// <summary>
/// The animator's HidingPosture values.
/// </summary>
public enum FHidingPosture
{
    None = 0,
    ThrowGrenade = 1,
}
