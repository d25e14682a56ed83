/// <summary>What a nearby-players search looks for.</summary>
public enum LBSSEARCHTYP
{
    CS_LBSSEARCH_NEAR = 1,
    CS_LBSSEARCH_SHAKE = 2,
}
