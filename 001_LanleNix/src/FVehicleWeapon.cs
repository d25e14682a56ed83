/*
 * Base for vehicle weapons that turn toward the controller's current enemy. UpdatePart records
 * that enemy and, when aiming is enabled, calls DoAimRotate. DoAimRotate rotates the part toward
 * the enemy and keeps isAiming and lastRotateTime up to date for subclasses that decide when to
 * fire.
 */
using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 载具武器基类
/// </summary>
public abstract class FVehicleWeapon : FVehiclePart
{
    protected bool needAimToEnemy = false;  //是否需要机枪对准敌人
    protected bool isAiming = false;        //是否正在调整朝向

    protected Transform myTransform;
    protected GameObject lastEnemy;         //最近一次战机
    protected Quaternion desireLookRoation;//朝向目标的旋转，四元数
    protected Quaternion lerpedRoation;
    /// <summary>
    /// 转向差值
    /// </summary>
    protected float LerpDelta;
    /// <summary>
    /// 最近一次转向时间
    /// </summary>
    protected float lastRotateTime = 0;

    /// <summary>
    /// 转向速度
    /// </summary>
    [Tooltip("转向速度")]
    public float rotateSpeed = 0.1f;

    public bool NeedAimToEnemy
    {
        get { return needAimToEnemy; }
        // Turning aiming on also marks the weapon as aiming, so firing logic waits until a
        // rotation pass finds it on target.
        set 
        { 
            needAimToEnemy = value;
            if (needAimToEnemy == true)
            {
                isAiming = true;
            }
        }
    }

    public bool IsAiming
    {
        get { return isAiming; }
    }

    protected override void Awake()
    {
        base.Awake();
        myTransform = transform;
    }

    public override void UpdatePart()
    {
        base.UpdatePart();
        if(myController != null )
        {
            // A dead or inactive vehicle does not aim.
            if (myVehicle.isDead || !( myVehicle.gameObject.activeSelf ) )
            {
                return;
            }
            if (myController.CurrentEnemy != null)
            {
                if (myController.CurrentEnemy != lastEnemy)
                {
                    lastEnemy = myController.CurrentEnemy;
                }
                if (needAimToEnemy == true)
                {
                    DoAimRotate();
                }
            }
        }
    }

    protected virtual void DoAimRotate()
    {
        desireLookRoation.SetLookRotation(lastEnemy.transform.position - myTransform.position);
        // Unity's quaternion equality allows tiny differences, so a part that is almost aligned
        // counts as on target.
        if (myTransform.rotation == desireLookRoation)
        {
            isAiming = false;
            return;
        }

        // LerpDelta only grows in this class and stops at 1, so each later turn closes a larger
        // share of the gap: at rotateSpeed 0.1 and 60 fps it gains about 0.0017 per frame and
        // reaches 1 after 10 s of turning.
        LerpDelta += Time.deltaTime * rotateSpeed;
        LerpDelta = Mathf.Min(LerpDelta, 1);

        lerpedRoation = Quaternion.Lerp(myTransform.rotation, desireLookRoation, LerpDelta);
        // If the lerp makes no visible change, the part has effectively arrived.
        if (lerpedRoation == myTransform.rotation)
        {
            myTransform.rotation = lerpedRoation;
            isAiming = false;
            return;
        }
        myTransform.rotation = lerpedRoation;
        // Records when the part last moved; the machine gun waits 0.5 s after this before it
        // fires.
        lastRotateTime = Time.time;
        isAiming = true;
    }

}
