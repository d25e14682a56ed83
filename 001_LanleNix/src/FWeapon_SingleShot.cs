/*
 * Single-shot weapon that turns off the looping fire animation at init and otherwise uses the base
 * weapon behaviour.
 */
using UnityEngine;


public class FWeapon_SingleShot : FWeaponCSBase
{

    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);
        bLoopFireAnim = false;
    }

    public override void UpdateWeapon()
    {
        base.UpdateWeapon();
    }

    public override bool ShotTheTarget()
    {
        bool bResult = base.ShotTheTarget();

        return bResult;
    }
}
