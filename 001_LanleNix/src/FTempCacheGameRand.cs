/*
 * Receives the game-end random response once, stores it, notifies onRsp subscribers, and drops
 * itself from FTempCache.
 */
using protocol;

public class FTempCacheGameRand : FTempItem
{
    public CSGameEndRandRsp rspData;

    public FTempCacheGameRand()
    {
    }

    public event FTempCacheGameRand.RspAction onRsp;

    public override FTempItemKey key
    {
        get
        {
            return FTempItemKey.GAME_RAND_RSP_DATA;
        }
    }

    public bool Rsp_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GAME_RAND_RSP, new HandlePackage(this.Rsp_S2C));
        this.rspData = pkg.stGameEndRandRsp;
        // Subscribers are only called when a payload arrived.
        if (this.rspData != null && this.onRsp != null)
        {
            this.onRsp();
        }
        // Removal happens even when no payload or subscriber was present.
        FTempCache.Remove(this);
        return true;
    }

    public delegate void RspAction();
}
