/// <summary>Operations of the nearby-players request, as the protocol's CSLbsOp numbers them.</summary>
public enum LBSOP
{
    CS_LBSREPORT = protocol.CSLbsOp.CSLbsOp_Report,
    CS_LBSSWITCH = protocol.CSLbsOp.CSLbsOp_Switch,
    CS_LBSSEARCH = protocol.CSLbsOp.CSLbsOp_Search,
}
