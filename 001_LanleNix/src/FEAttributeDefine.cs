/// <summary>
/// Parallel attribute triggers a pawn can be told about.
/// </summary>
public enum FEAttributeDefine
{
    SET_LANSQUENET_FREE_SHOOT = 1,
}
