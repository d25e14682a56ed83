/*
 * Aims a tank's main gun in a cycle: first the turret's yaw, then a pause, then the barrel's
 * pitch, with each DoAimRotate call moving the cycle along by one step. Unlike the base weapon it
 * follows the controller's SkillTarget, and the aim call made by the base update is skipped
 * through inBaseUpdate. isAiming turns false only when the barrel settles within rotationError.
 */
using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 坦克主炮
/// </summary>
public class FVehicleTankCannon : FVehicleWeapon
{
    [Tooltip("炮塔")]
    public Transform turret;             //炮塔
    [Tooltip("炮管")]
    public Transform barrel;             //炮管

    /// <summary>
    /// 炮塔转向完成后，炮管开始转向前需要的等待时间
    /// </summary>
    public float delayBeforeBarrelRotation;
    /// <summary>
    /// Time.time when the turret settled; the barrel waits delayBeforeBarrelRotation seconds after
    /// it.
    /// </summary>
    public float delayStartTime;
    bool turretRotating;
    bool barrelRotating;
    bool delaying;
    bool inBaseUpdate;

    Quaternion desireTurretRotation;
    Quaternion desireBarrelRotation;

    /// <summary>
    /// 炮塔转速
    /// </summary>
    public float turretRotationRate = 1f;
    /// <summary>
    ///    炮管转速
    /// </summary>
    public float barrelRotationRate = 5f;

    /// <summary>
    /// 角色转向时的误差（单位度）
    /// </summary>
    private float rotationError = 1f;

    float initEulerAngleX;
    float initEulerAngleZ;
    protected override void Start()
    {
        base.Start();
        initEulerAngleX = this.transform.rotation.eulerAngles.x;
        initEulerAngleZ = this.transform.rotation.eulerAngles.z;
    }

    public override void UpdatePart()
    {
        // While this is set, the DoAimRotate call made inside the base update returns at once, so
        // only the SkillTarget-driven call below moves the cycle on.
        inBaseUpdate = true;
        base.UpdatePart();
        inBaseUpdate = false;
        if (myController != null)
        {
            if (myVehicle.isDead || !myVehicle.gameObject.activeSelf)
            {
                return;
            }
            if (myController.SkillTarget != null)
            {
                if (myController.SkillTarget != lastEnemy)
                {
                    lastEnemy = myController.SkillTarget;
                }
                if (needAimToEnemy == true)
                {
                    DoAimRotate();
                }
            }
        }
    }

    protected override void DoAimRotate()
    {
        if (inBaseUpdate)
        {
            return;
        }
        if (turretRotating == false && barrelRotating == false && delaying == false)
        {
            desireLookRoation.SetLookRotation(lastEnemy.transform.position - transform.position);

            // The turret keeps the part's starting pitch and roll and takes only the target's yaw.
            desireTurretRotation.eulerAngles = new Vector3(initEulerAngleX, desireLookRoation.eulerAngles.y, initEulerAngleZ);
            turretRotating = true;
            return ;
        }

        if (turretRotating)
        {
            // Lerping by deltaTime × rate, capped at 1, closes that share of the remaining angle
            // each frame: at 60 fps and rate 1, about 1/60 of the gap.
            float deltaRotation = Time.deltaTime * turretRotationRate;
            deltaRotation = Mathf.Min(deltaRotation, 1);
            turret.rotation = Quaternion.Lerp(turret.rotation, desireTurretRotation, deltaRotation);
            // The turret is done when the yaw gap is under rotationError degrees.
            if (Mathf.Abs(turret.eulerAngles.y - desireTurretRotation.eulerAngles.y) < rotationError)
            {
                //调整方向完成，开始计时
                delayStartTime = Time.time;
                turretRotating = false;
                delaying = true;
                return;
            }
        }

        // Until the pause has elapsed, this falls through to isAiming = true.
        if (delaying && ((Time.time - delayStartTime) > delayBeforeBarrelRotation))
        {
            float y = turret.eulerAngles.y; //炮台水平角度
            float z = turret.eulerAngles.z; //炮台垂直角度

            // Barrel pitch comes from the look rotation taken when the turret step began, with yaw
            // and roll matching the settled turret.
            desireBarrelRotation.eulerAngles = new Vector3(desireLookRoation.eulerAngles.x, y, z);
            delaying = false;
            barrelRotating = true;
            return;
        }

        /* 炮管转向 */
        if (barrelRotating)
        {
            float deltaRotation = Time.deltaTime * barrelRotationRate;
            deltaRotation = Mathf.Min(deltaRotation, 1);
            barrel.rotation = Quaternion.Lerp(barrel.rotation, desireBarrelRotation,deltaRotation);
            // Once the pitch is within rotationError, the cycle returns to idle, and the next call
            // aims afresh at the target's current position.
            if (Mathf.Abs(barrel.eulerAngles.x - desireBarrelRotation.eulerAngles.x) < rotationError)
            {
                barrelRotating = false;
                isAiming = false;
                return;
            }
        }

        isAiming = true;
    }
}
