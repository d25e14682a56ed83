// Stands in for the game server's role store: what the storage and mercenary answers keep beyond the starting kit (skins, the substitute mercenaries) and the counting of stacked items.
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>The role skins the role owns (the kit has none).</summary>
    public List<SkinOne> Skins = new List<SkinOne>();
    /// <summary>Weapon skin instances, each bound to a weapon (iWeaponId) or to none (0).</summary>
    public List<WeaponSkinInfo> WeaponSkins = new List<WeaponSkinInfo>();
    /// <summary>The substitute mercenaries and their weapons, by position (0 when empty).</summary>
    public LansBriefEx[] LansOpt = NewLansOpt();

    private static LansBriefEx[] NewLansOpt()
    {
        LansBriefEx[] opt = new LansBriefEx[protocolMacros.MAX_LANS_OPT_COUNT];
        for (int i = 0; i < opt.Length; i++)
        {
            opt[i] = new LansBriefEx();
        }
        return opt;
    }

    public int ItemCount(int resID)
    {
        int count;
        return Items.TryGetValue(resID, out count) ? count : 0;
    }

    /// <summary>Adds (or with a negative count takes) stacked items; none left removes the item.</summary>
    public void AddItem(int resID, int count)
    {
        int left = ItemCount(resID) + count;
        if (left > 0)
        {
            Items[resID] = left;
        }
        else
        {
            Items.Remove(resID);
        }
    }
}
