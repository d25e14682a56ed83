/// <summary>What a nearby-players search looks for, as the protocol's CSLbsType numbers it.</summary>
public enum LBSSEARCHTYP
{
    CS_LBSSEARCH_NEAR = protocol.CSLbsType.CSLbsType_Near,
    CS_LBSSEARCH_SHAKE = protocol.CSLbsType.CSLbsType_Shake,
}
