/// <summary>Data ids the store panel reads.</summary>
public class FDataDefine
{
    /// <summary>Weapon sub-kinds of the item table (its iSubType).</summary>
    public enum WeaponSubType
    {
        Assault = 1,
        Submachine,
        Sniper,
        Shortgun,
        MachineGun,
    }

    /// <summary>Shop goods that open a mercenary slot.</summary>
    public enum FEGoodsID
    {
        Expand_2 = 4002,
        Expand_3 = 4003,
    }

    /// <summary>Global config ids the store reads.</summary>
    public enum GlobalCfgFieldDef
    {
        ShopNewerLastTime = 2011,
    }
}
