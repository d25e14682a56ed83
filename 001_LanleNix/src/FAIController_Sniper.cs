/*
 * A sniper controller that sweeps its aim point from side to side around the enemy direction while
 * detecting, and locks onto that direction while aiming. Entering Detecting records the target
 * position, a distance 10% beyond it and the flat starting direction. Each frame, when a sniper
 * gun is held, UpdateSniperWeapon runs before the base Update: it advances the sweep angle, turns
 * the angle into a world point through RotateAngle, and drives the AimX parameter and the weapon's
 * aim and laser points. UpdateRotation_Aimming is empty, so in Aiming the only turning in this
 * class is the LookAt in UpdateSniperWeapon.
 */
using UnityEngine;

public class FAIController_Sniper : FAIController
{
    /// <summary>
    /// The half-width of the sweep in degrees, so the angle travels between about -40 and 40.
    /// </summary>
    public float sniperDetectAngle = 40.0f;
    /// <summary>
    /// The sweep rate in degrees per second; at 1.0, one pass from -40 to 40 takes 80 seconds.
    /// </summary>
    public float detectAngleDelta = 1.0f;
    public float aimAngleDelta = 3.0f;

    private float curDetectAngle = 0.0f;
    /// <summary>
    /// The signed sweep speed; its sign flips at each edge of the sweep.
    /// </summary>
    private float detectDeltaAngle = 1.0f;
    private Vector3 detectBasePos;
    private Vector2 initDir;
    private float detectDist = 10.0f;
    private Vector3 endPos;

    public override void Start()
    {
        base.Start();
        // Set after base.Start, so this value replaces any value the base start set.
        deltaDetectValue = 0.005f;
    }

    public override void UpdateRotation()
    {
        switch (myState)
        {
            case EAIState.AIState_Detecting:
                {
                    // In Detecting only the vertical AimY follows the target; the horizontal AimX
                    // comes from the sweep.
                    if (IsSniperGun())
                    {
                        float AimX = 0.0f;
                        float AimY = 0.0f;
                        GetCurAimXAndAimY(enemyTarget, ref AimX, ref AimY, true);
                        myAnimator.SetFloat("AimY", AimY);
                    }
                }
                break;
            default:
                base.UpdateRotation();
                break;
        }
    }

    public override float SwitchState(EAIState newState)
    {
        if (newState == myState)
        {
            return 1.0f;
        }

        if (newState == EAIState.AIState_Detecting)
        {
            // These values are captured once on entering Detecting, so later target movement does
            // not move the sweep centre; enemyTarget must be non-null here.
            curDetectAngle = 0.0f;
            detectBasePos = GetAimPosition(enemyTarget);
            Vector3 tempDir = detectBasePos - transform.position;
            // The point lies 10% past the target, so a target 20 units away gives a distance of
            // 22.
            detectDist = tempDir.magnitude * 1.1f;
            Vector3 initDirVec = tempDir.normalized;
            // Only x and z are kept; RotateAngle takes its height from detectBasePos.y.
            initDir = new Vector2(initDirVec.x, initDirVec.z);
            detectDeltaAngle = detectAngleDelta;
        }

        return base.SwitchState(newState);
    }

    protected override void UpdateRotation_Aimming(bool isFollowTarget)
    {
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
        float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
        float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);

        // Rotates the flat direction by the angle. With initDir (0,1) and 90 degrees the result is
        // (0*0+1*1, -0*1+1*0) = (1,0), so positive angles turn from +z toward +x.
        Vector2 curDir = new Vector2(initDir.x * cosAngle + initDir.y * sinAngle, -initDir.x * sinAngle + initDir.y * cosAngle);

        Vector3 selfPos = this.transform.position;
        Vector3 endPos = new Vector3(selfPos.x + curDir.x * detectDist, detectBasePos.y, selfPos.z + curDir.y * detectDist);

        return endPos;
    }

    private void UpdateSniperWeapon()
    {
        switch (myState)
        {
            case EAIState.AIState_Detecting:
                {
                    // The angle can pass a limit by one frame's step before the speed reverses, so
                    // it slightly overshoots ±sniperDetectAngle.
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
                    // This maps the angle to about -1..1; for example, 20 degrees of 40 gives an
                    // AimX of 0.5.
                    float AimX = curDetectAngle / sniperDetectAngle;
                    myAnimator.SetFloat("AimX", AimX);

                    if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                    {
                        myWeaponManager.currentWeapon.SetBotAimPoint(endPos);
                        myWeaponManager.currentWeapon.SetLaserRayAimPoint(endPos);
                    }
                }
                break;
            case EAIState.AIState_Aiming:
                {
                    // AimTargetX and AimTargetY are updated through ref, and the pose only changes
                    // when the call returns true.
                    if (GetCurAimXAndAimY(enemyTarget, ref AimTargetX, ref AimTargetY, true))
                    {
                        myAnimator.SetFloat("AimY", AimTargetY);
                        // Angle 0 is the direction captured on entering Detecting, not the
                        // target's current position. LookAt uses this unit's own height, so the
                        // body only yaws.
                        endPos = RotateAngle(0.0f);
                        myAnimator.SetFloat("AimX", 0.0f);
                        Vector3 visualDir = new Vector3(endPos.x, this.transform.position.y, endPos.z);
                        this.transform.LookAt(visualDir);
                        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                        {
                            myWeaponManager.currentWeapon.SetBotAimPoint(endPos);
                            myWeaponManager.currentWeapon.SetLaserRayAimPoint(endPos);
                        }
                    }
                }
                break;
        }
    }
}
