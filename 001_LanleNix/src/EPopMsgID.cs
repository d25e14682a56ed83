/// <summary>
/// Pop message ids of the challenge state.
/// </summary>
public enum EPopMsgID
{
    Net_Ret_Param = 800601,
}
