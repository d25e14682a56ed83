/// <summary>
/// The animator's HidingPosture values.
/// </summary>
public enum FHidingPosture
{
    ThrowGrenade = 1,
}
