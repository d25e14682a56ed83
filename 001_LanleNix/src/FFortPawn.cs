/*
 * Gives the fort a fixed main weapon: it loads level 1 detail for resource 101002 and builds that
 * weapon when a weapon manager exists.
 */
using UnityEngine;

public class FFortPawn : FLansquenetPawn
{ 
    public override void InitProperties()
    {
        mainWeaponResId = 101002;
        WeaponDetail_TssSdt prop = FWeaponUtil.Instance.GetWeaponLevelDetail(mainWeaponResId, 1, 0, false);


        if (weaponManager != null)
        {
            weaponManager.CreateWeaponByDetail(prop);
            weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, 0.01f, 1000);
        }
    }
}
