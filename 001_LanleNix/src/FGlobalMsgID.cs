/// <summary>Turns the named lobby messages (protocol.CSMSG_ID_DEFINE) into the ids the net manager registers.</summary>
public static class FGlobalMsgID
{
    public static ushort GetMsgID(protocol.CSMSG_ID_DEFINE id)
    {
        return (ushort)id;
    }
}
