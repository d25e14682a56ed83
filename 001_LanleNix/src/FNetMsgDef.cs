/// <summary>Message numbers of the random task messages.</summary>
public class FNetMsgDef
{
    public enum EProtoType
    {
        CSRandTaskGetAwardReq = protocol.MsgID.MSGID_RANDTASK_GETAWARD_REQ,
    }
}
