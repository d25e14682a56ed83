/// <summary>
/// The buff sub types as plain numbers, for the buff classes, where BuffSubType names the buff's
/// own sub type.
/// </summary>
public static class BUFF_SUBTYPE
{
    public const int BST_INVINCIBLE = (int)BuffSubType.BST_INVINCIBLE;
}
