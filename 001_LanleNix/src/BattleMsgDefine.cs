/// <summary>Message numbers of the PVP match and battle record messages.</summary>
public static class BattleMsgDefine
{
    public const ushort SCPVPMatchRsp = 502;
    public const ushort SCPVPMatchNotify = 503;
    public const ushort CSPvpBattleRecord = 591;
    public const ushort SCPvpBattleRecord = 592;
}
