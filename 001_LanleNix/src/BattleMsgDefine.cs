/// <summary>Message numbers of the PVP match and battle record messages.</summary>
public static class BattleMsgDefine
{
    public const ushort SCPVPMatchRsp = (ushort)protocol.MsgID.MSGID_MATCH_RES;
    public const ushort SCPVPMatchNotify = (ushort)protocol.MsgID.MSGID_MATCH_NOTIFY;
    public const ushort CSPvpBattleRecord = (ushort)protocol.MsgID.MSGID_PVP_BATTLE_RECORD_REQ;
    public const ushort SCPvpBattleRecord = (ushort)protocol.MsgID.MSGID_PVP_BATTLE_RECORD_RSP;
}
