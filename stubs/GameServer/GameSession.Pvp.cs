// Stands in for the game's server: the answers to PVP and team PVE.
using protocol;

public partial class GameSession
{
    private bool HandlePvpRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
