/*
 * Vehicle machine gun that always aims at its enemy and fires only when on target: firing stops
 * while it turns and resumes once 0.5 s have passed since the last rotation.
 */
using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 装甲车机枪
/// </summary>
public class FVehicleMachineGun : FVehicleWeapon
{
    protected override void Start()
    {
        base.Start();
        NeedAimToEnemy = true;
    }

    public override void UpdatePart()
    {
        base.UpdatePart();
        if (isAiming)
        {
            if (myController.IsFiring)
            {
                myController.StopFire();
            }
        }
        else
        {
            if (myController.IsFiring == false && (Time.time - lastRotateTime) > 0.5f)
            {
                myController.StartFire();
            }
        }
    }
}
