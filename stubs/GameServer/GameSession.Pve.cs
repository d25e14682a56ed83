// Stands in for the game's server: the answers to PVE levels, challenge, expedition, alarm and bounty.
using protocol;

public partial class GameSession
{
    private bool HandlePveRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
