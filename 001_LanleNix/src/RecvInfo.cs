using protocol;

/// <summary>A message received from a server: its id, body and length on the wire.</summary>
public class RecvInfo
{
    public ushort msgID;
    public CSMsgBody msgBody;
    public int len;
}
