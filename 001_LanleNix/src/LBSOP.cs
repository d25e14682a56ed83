/// <summary>Operations of the nearby-players request.</summary>
public enum LBSOP
{
    CS_LBSREPORT = 1,
    CS_LBSSEARCH = 2,
    CS_LBSSWITCH = 3,
}
