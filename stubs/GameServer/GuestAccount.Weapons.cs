// Stands in for the game server's role store: what the weapon answers keep beyond the starting kit (the weapon plans).
using protocol;

public partial class GuestAccount
{
    private EquipScheme[] weaponPlans;

    /// <summary>
    /// The weapon plans, MAX_EQUIP_SCHEME_COUNT of them: the first, the only one unlocked, starts
    /// as the main role's hands when first asked for and then keeps what its updates set (the
    /// caller holds the account's lock).
    /// </summary>
    public EquipScheme[] WeaponPlans()
    {
        if (weaponPlans == null)
        {
            weaponPlans = new EquipScheme[protocolMacros.MAX_EQUIP_SCHEME_COUNT];
            for (int i = 0; i < weaponPlans.Length; i++)
            {
                weaponPlans[i] = new EquipScheme();
            }
            weaponPlans[0].iUnlocked = 1;
            if (PlayList.Count > 0)
            {
                weaponPlans[0].iMainHand = PlayList[0].iMainHandID;
                weaponPlans[0].iOffHand = PlayList[0].iOffHandID;
            }
        }
        return weaponPlans;
    }
}
