// Stands in for the game's server: the answers to tasks, achievements, sign-in and festivals.
using protocol;

public partial class GameSession
{
    private bool HandleTaskRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
