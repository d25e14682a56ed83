// Stands in for the game's server: the answers to friends, chat, mail, guild, rank and share.
using protocol;

public partial class GameSession
{
    private bool HandleSocialRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
