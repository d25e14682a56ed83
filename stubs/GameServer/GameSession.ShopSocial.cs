// Stands in for the game's server: the answers to shop, VIP, recharge, lottery and social.
using protocol;

public partial class GameSession
{
    private bool HandleShopSocialRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
