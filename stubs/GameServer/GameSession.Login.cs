// Stands in for the game's server: the answers to the login's own requests (settings, activities, switches, ...).
using protocol;

public partial class GameSession
{
    private bool HandleLoginRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
