/*
 * Drives an AI soldier that sweeps a sniper aim point back and forth across an arc around an
 * enemy. While detecting, the aim point swings from side to side; while aiming, the soldier and
 * its weapon lock onto the arc's center line. SwitchState records the arc's center, direction and
 * radius on entering detection, and picks a shooting pose on entering aiming or shooting. Update
 * runs the sweep before the base update whenever a sniper gun is held. Arriving at an attack point
 * looks that point up by ID and takes on its pose and rotation.
 */
using UnityEngine;

//狙击手AI
public class FNetController_Solider : FNetController
{
    private float curDetectAngle;   //!< 当前瞄准角度
    public float sniperDetectAngle = 40f;   //!< 巡逻角度
    private Vector3 detectBasePos;  //!< 巡逻圆心
    public float detectAngleDelta = 1f;     //!< 巡逻 角度FPS
    public float aimAngleDelta = 3f;        //!< 瞄准时 角度FPS
    private float detectDeltaAngle = 1f;    //!< 巡逻时角度（可正可负，正向右，负向左）
    private float detectDist = 10f;         //!< 巡逻距巡逻中心距离

    private Vector2 initDir;        //!< 巡逻初始方向
    private Vector3 endPos;         //!< 每帧计算后的巡逻点

    public override void Start()
    {
        base.Start();

        deltaDetectValue = 0.005f;
    }

    public override void UpdateRotation()
    {
        switch (myState)
        {
            case FAIController.EAIState.AIState_Detecting:
                // For sniper guns only the vertical AimY is set here; the horizontal AimX comes
                // from the sweep in UpdateSniperWeapon.
                if (IsSniperGun ())
                {
                    float tx = 0;
                    float ty = 0;
                    GetCurAimXAndAimY(enemyTarget, ref tx, ref ty, true);
                    myAnimator.SetFloat("AimY", ty);
                }
                break;
            case FAIController.EAIState.AIState_AttackMove:
                if (!IsSniperGun ())
                {
                    UpdateAimValue_FollowTarget();
                }
                break;
            default:
                base.UpdateRotation();
                break;
        }
    }

    public override void StartFire()
    {
        // Ammo is set to 9999 here and to zero in StopFire, so the weapon can only shoot between
        // these two calls.
        MyWeaponManager.currentWeapon.SetAmmo(9999);
        MyWeaponManager.currentWeapon.SetWeaponTarget(curAttackTarget);
        base.StartFire();
    }

    public override void StopFire()
    {
        MyWeaponManager.currentWeapon.SetAmmo( 0 );
        base.StopFire();
    }

    public override float SwitchState(FAIController.EAIState newState)
    {
        // Re-entering the current state returns 1 without resetting the sweep or calling the base.
        if( newState == myState )
        {
            return 1f;
        }

        if( newState == FAIController.EAIState.AIState_Aiming
            || newState == FAIController.EAIState.AIState_Shooting )
        {//进入射击必须切换姿态
            int curSkill = MyAnimator.GetInteger("HidingPosture");
            // A new pose needs both a target and an attack position; without them the state still
            // changes and the current pose is kept.
            if( enemyTarget != null
                && currentAttackPosition != null )
            {
                bool isRight = IsTargetInRight(enemyTarget, currentAttackPosition);
                ChooseShootingPose(currentAttackPosition.attackPoseType, isRight, false);
            }

            // Aiming and shooting set myState directly and skip base.SwitchState.
            myState = newState;
            return 1f;
        }
        else if( newState == FAIController.EAIState.AIState_Detecting )
        {
            // The sweep restarts at the center angle and first moves right at detectAngleDelta
            // degrees per second.
            curDetectAngle = 0;
            detectBasePos = GetAimPosition(enemyTarget);
            Vector3 dirVect3 = detectBasePos - transform.position;
            // The radius is 10% beyond the target: a target 20 units away gives 22. initDir keeps
            // only the x and z parts of the direction.
            detectDist = dirVect3.magnitude * 1.1f;
            Vector3 norDir = dirVect3.normalized;
            initDir = new Vector2(norDir.x, norDir.z);
            detectDeltaAngle = this.detectAngleDelta;
        }

        return base.SwitchState(newState);
    }

    protected override void UpdateRotation_Aimming(bool isFollowTarget)
    {
        // This empty override stops the base aiming rotation; in aiming, UpdateSniperWeapon turns
        // the body with LookAt instead.
        return;
    }

    public override bool OnMovePathEnd(GameObject sender)
    {
        return true;
    }

    public override bool OnMovePosEnd(Vector3 pos, int attackPointID)
    {
        //寻找该ID对应的GameObject
        FTaskLevel gameLevel = FGameManager.Instance.GameLevel as FTaskLevel;
        FAttackPointID attackID = null;
        // The search returns the first attack point with a matching ID; with no level, no list or
        // no match, the method returns false.
        if (gameLevel != null && gameLevel.AttackPointIDs != null)
        {
            for(int i=0; i<gameLevel.AttackPointIDs.Length; i++)
            {
                if(gameLevel.AttackPointIDs[i].ID == attackPointID)
                {
                    attackID = gameLevel.AttackPointIDs[i];
                    break;
                }
            }
        }
        if (attackID == null)
            return false;

        FAIAttackPosition curPos = attackID.gameObject.GetComponent<FAIAttackPosition>();

        //播动画ChooseShootingPose
        MyAnimator.SetInteger("HidingPosture", (int)curPos.attackPoseType);
        UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_Hiding, curPos.attackPoseType);

        //设置角色面向
        curAttackingBunker = curPos.gameObject;
        currentAttackPosition = curPos;

        // The soldier's facing copies the attack point's rotation exactly.
        transform.rotation = curPos.transform.rotation;
        return true;
    }

    protected override void Update()
    {
        if (IsSniperGun())
        {
            UpdateSniperWeapon();
        }
        base.Update();
    }

    public override Vector3 GetAimPosition(GameObject target)
    {
        return target.transform.position;
    }

    private Vector3 RotateAngle(float angle)
    {
        // The code rotates initDir in the x-z plane. With initDir (0,1) and 90 degrees the result
        // is (1,0), so positive angles turn right. The point lies detectDist from the soldier at
        // the target's height.
        float sin = (Mathf.Sin(angle * Mathf.Deg2Rad));
        float cos = (Mathf.Cos(angle * Mathf.Deg2Rad));
        Vector2 retRotate = new Vector2(initDir.x * cos + initDir.y * sin,
                                        -initDir.x * sin + initDir.y * cos);
        Vector3 pos = transform.position;
        Vector3 retPos = new Vector3(pos.x + retRotate.x * detectDist, detectBasePos.y,
                                     pos.z + retRotate.y * detectDist);
        return retPos;
    }

    //控制巡逻与瞄准
    private void UpdateSniperWeapon()
    {
        switch (myState)
        {
            case FAIController.EAIState.AIState_Detecting:
                // The angle changes by degrees per second and flips direction at
                // ±sniperDetectAngle, so it swings between about -40 and 40 by default. It can
                // pass the limit by one frame's step.
                curDetectAngle += detectDeltaAngle * Time.deltaTime;
                if (curDetectAngle >= sniperDetectAngle)
                {
                    detectDeltaAngle = -detectAngleDelta;
                }
                else if (curDetectAngle <= -sniperDetectAngle)
                {
                    detectDeltaAngle = detectAngleDelta;
                }
                endPos = RotateAngle(curDetectAngle);
                // This maps the angle to about -1..1: 20 of 40 degrees gives 0.5.
                float ax = curDetectAngle / sniperDetectAngle;
                myAnimator.SetFloat("AimX", ax);
                if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                {
                    myWeaponManager.currentWeapon.SetBotAimPoint(endPos);
                    myWeaponManager.currentWeapon.SetLaserRayAimPoint(endPos);
                }
                break;
            case FAIController.EAIState.AIState_Aiming:
                // Nothing updates unless GetCurAimXAndAimY succeeds. Here AimX is forced to 0
                // because the aim point is the arc's center.
                if (GetCurAimXAndAimY(enemyTarget, ref AimTargetX, ref AimTargetY, true))
                {
                    myAnimator.SetFloat("AimY", AimTargetY);
                    endPos = RotateAngle(0);
                    myAnimator.SetFloat("AimX", 0f);
                    // The look point keeps the soldier's own height, so the body turns only around
                    // the vertical axis.
                    Vector3 bodyAimPos = new Vector3(endPos.x, transform.position.y, endPos.z);
                    transform.LookAt(bodyAimPos);
                    if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                    {
                        myWeaponManager.currentWeapon.SetBotAimPoint(endPos);
                        myWeaponManager.currentWeapon.SetLaserRayAimPoint(endPos);
                    }
                }
                break;
        }
    }
}
