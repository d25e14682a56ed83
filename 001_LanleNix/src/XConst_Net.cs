/// <summary>
/// Values of the skill table's iIsCloseSniper: the sniper view cannot be kept up while the skill
/// runs.
/// </summary>
public static class XConst_Net
{
    public const int SNIPER_CAN_NOT_UPDATE = 1;
}
