/// <summary>
/// The target types a buff class declares with BuffTypeAttribute (inside the buff classes
/// BuffTargetType names the buff's own target type).
/// </summary>
public enum EBufTargetType
{
    BF_Weapon = BuffTargetType.E_BuffTarget_Weapon,
}
