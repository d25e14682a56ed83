/// <summary>
/// The switch bit that hides the game VIP mark (4; see FLoginMgr's switch notice).
/// </summary>
public enum FServerSwitchChange : ulong
{
    Bit_HideVipInfo = 4,
}
