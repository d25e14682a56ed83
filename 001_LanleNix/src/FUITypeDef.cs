/// <summary>
/// UI IDs: the dynamic crosshair's index and the fixed-point dynamic operation mode.
/// </summary>
public static class FUITypeDef
{
    public const int IndexDynamicCrosshair = 1;
    public const int IdOperateFixedPointDynamic = 2;
}
