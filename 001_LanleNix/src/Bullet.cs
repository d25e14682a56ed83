/// <summary>
/// Shot constants: how far a hit ray is cast.
/// </summary>
public static class Bullet
{
    public const float HitRaycastDistance = 1000f;
}
