/// <summary>Operations of the nearby-players request, as the protocol's CSLbsOp numbers them.</summary>
public enum LBSOP
{
    CS_LBSREPORT = (int)protocol.CSLbsOp.CSLbsOp_Report,
    CS_LBSSWITCH = (int)protocol.CSLbsOp.CSLbsOp_Switch,
    CS_LBSSEARCH = (int)protocol.CSLbsOp.CSLbsOp_Search,
}
