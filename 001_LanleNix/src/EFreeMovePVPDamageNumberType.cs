/// <summary>
/// How damage numbers rise in free move PVP; a setting above UP shows them at the side.
/// </summary>
public enum EFreeMovePVPDamageNumberType
{
    UP = 0,
}
