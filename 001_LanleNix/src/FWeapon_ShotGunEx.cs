/*
 * Shotgun that fires bursts of three blasts. After the first pull passes the base checks, PreFire
 * allows two follow-up blasts at least burstsInterval apart while the owner is alive and standing
 * or free move is on. It plays the player's shot animation for each blast. Firing stops after the
 * last pellet of the blast that ends the burst.
 */
using UnityEngine;


public class FWeapon_ShotGunEx : FWeapon_ShotGun
{
    protected int bursts = 0;
    protected float burstsInterval = 0.24f;
    protected bool bStopedAnimation = false;
    protected float stopedAnimationTime = 0.2f;

    protected override bool PreFire()
    {
        if (IsInThreeBursts() && !GetOwnPawnDieadState())
        {
            if (FGlobalMiscData.Instance.isFreeMoveMode || controller.IsStandState())
            {
                // Before each follow-up attempt the shot animation is restored if
                // stopedAnimationTime, 0.2 s, has passed since the last blast.
                DoPlayerShotAnimation(false);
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
                DoPlayerShotAnimation(true);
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
        // bursts is 1 right after the first blast of a burst.
        return bursts == 1;
    }

    protected override bool ResetBurstState()
    {
        bursts = 0;
        return true;
    }

    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        base.OnRaycastHit(origin, dir, isCrit);

        // The stop is raised only by the last pellet, when burestNum equals bulletNumPerShot, once
        // the burst counter has wrapped to 0.
        if (!IsInThreeBursts() && burestNum == bulletNumPerShot)
        {
            controller.NotifyStopFire();
        }
    }

    protected void DoPlayerShotAnimation(bool bPlay)
    {
        if (!bPlay)
        {
            if (Time.time > lastShootTime + stopedAnimationTime)
            {
                FPlayerController ctrl = controller as FPlayerController;
                if (ctrl)
                {
                    ctrl.DoCharacterAnimationShot(true, false);
                }

                bStopedAnimation = true;
            }
        }
        else
        {
            FPlayerController ctrl = controller as FPlayerController;
            if (ctrl)
            {
                ctrl.DoCharacterAnimationShot(false, false);
            }

            bStopedAnimation = false;
        }
    }

}
