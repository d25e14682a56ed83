/// <summary>
/// Keys of the free move settings kept on the server: automatic animation and damage numbers at
/// the side.
/// </summary>
public enum EnumSvrScoreDictKey
{
    AutoAnimation = 32,
    DamageNumberSide = 33,
}
