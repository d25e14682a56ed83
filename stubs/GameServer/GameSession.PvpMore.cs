// Stands in for the game's server: the answer to the PVP battle record (the role's last finished matches, as the match server recorded them).
using System;
using protocol;

public partial class GameSession
{
    private bool HandlePvpMoreRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_PVP_BATTLE_RECORD_REQ:
                BattleRecord(seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The role's finished matches, oldest first; none before its first.
    /// </summary>
    private void BattleRecord(uint seq)
    {
        CSGetPvPBattleRecordRsp rsp = new CSGetPvPBattleRecordRsp();
        lock (account)
        {
            rsp.iRecordCnt = Math.Min(account.Battles.Count, rsp.astRecordList.Length);
            account.Battles.CopyTo(account.Battles.Count - rsp.iRecordCnt, rsp.astRecordList, 0, rsp.iRecordCnt);
        }
        Send((ushort)MsgID.MSGID_PVP_BATTLE_RECORD_RSP, seq, rsp);
    }
}
