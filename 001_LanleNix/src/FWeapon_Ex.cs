/*
 * Implements a three-shot burst weapon on top of the shared weapon base. PreFire lets the first
 * shot through the base checks. It then allows two follow-up shots, spaced by burstsInterval,
 * while the owner is alive and standing or free move is on. OnRaycastHit ends firing once the
 * burst counter wraps back to zero.
 */
using UnityEngine;


// slowWeapon
public class FWeapon_Ex : FWeaponCSBase
{
    protected int bursts = 0;
    protected float burstsInterval = 0.07f;

    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);
    }

    public override void UpdateWeapon()
    {
        base.UpdateWeapon();
    }

    public override void OnEquipWeapon()
    {
        base.OnEquipWeapon();
    }

    public override void OnPutdownWeapon()
    {
        base.OnPutdownWeapon();
    }

    protected override bool PreFire()
    {
        if (controller == null)
        {
            FDebug.LogWarning("PreFire failed, controller is null!");
            return false;
        }

        if (IsInThreeBursts() && !GetOwnPawnDieadState())
        {
            if (FGlobalMiscData.Instance.isFreeMoveMode || controller.IsStandState())
            {
                if (curAmmoInCharge <= 0)
                {
                    bursts = 0;
                    return false;
                }

                if (Time.time < lastShootTime + burstsInterval)
                {
                    return false;
                }

                bursts++;
                // Counter trace: the first shot sets bursts to 1, the next to 2 and the third to 3
                // % 3 = 0, which ends the burst.
                bursts = bursts % 3;
                lastShootTime = Time.time;
                return true;
            }
        }

        bool bResult = base.PreFire();
        if (bResult && bursts == 0)
        {
            DoFireEffects(true);
            bursts++;
            if (controller != null)
            {
                controller.NotifyStartFire(false);
            }
            return true;
        }

        // Reached when the base refuses the shot or a burst is interrupted, for example the owner
        // died or is not standing, so the burst state and fire effects are reset.
        bursts = 0;
        DoFireEffects(false);

        return false;
    }

    protected override bool IsInThreeBursts()
    {
        return bursts > 0;
    }

    protected override bool IsFirstBurst()
    {
        return bursts == 0;
    }

    protected override bool ResetBurstState()
    {
        bursts = 0;
        return true;
    }

    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        base.OnRaycastHit(origin, dir, isCrit);

        // bursts is 0 only after the third shot or a reset, so firing stops once the whole burst
        // is out.
        if (!IsInThreeBursts())
        {
            controller.NotifyStopFire();
        }
    }

    public override bool IsSlowWeapon()
    {
        return true;
    }
}
