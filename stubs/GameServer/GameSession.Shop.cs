// Stands in for the game's server: the answers to shop, VIP, recharge and lottery.
using protocol;

public partial class GameSession
{
    private bool HandleShopRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
        }
        return false;
    }
}
