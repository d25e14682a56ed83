/// <summary>
/// Flag bits of the player's switches kept on the server (HandleSwitchChangeReq).
/// </summary>
public enum EPlayerSwitches : ulong
{
    EPS_PassTranningFreeMove = 1UL << 20,
}
