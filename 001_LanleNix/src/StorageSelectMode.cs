/// <summary>
/// What the storage selection panel is opened for; it decides which items the panel lists and what
/// picking one does.
/// </summary>
public enum StorageSelectMode
{
    Weapon_Replace = 0,
    Weapon_Upgrade,
    Weapon_UpQuality,
    Weapon_BatchSale,
    Weapon_BatchDecompose,
    Weapon_KOF_Change,
    Weapon_SubLan_Change,
    Lanquenet_Replace,
    Lanquenet_Upgrade,
    Lanquenet_UpQuality,
    Lanquenet_Substitution,
    Vehicle_Upgrade,
    Avatar_Select,
}
