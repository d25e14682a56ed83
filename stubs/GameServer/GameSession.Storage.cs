// Stands in for the game's server: the answers to storage and mercenaries.
using protocol;

public partial class GameSession
{
    private bool HandleStorageRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
