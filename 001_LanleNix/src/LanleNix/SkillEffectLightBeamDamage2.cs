/*
 * Sweeps a laser around the skill owner by rotating the owner's controller. In runs that are not
 * server-notified, it damages the local player when the beam passes over them. Execute turns the
 * controller by initAngle and records the starting beam direction. RealUpdate rotates the
 * controller a little each frame for totalTime seconds and calls DoDamage at most once per frame
 * once doDamageInterval has elapsed; when the sweep ends, it notifies the effect manager. DoDamage
 * tests the area swept since the previous check on both sides of the owner and keeps lastDirection
 * current.
 */
using UnityEngine;
using tdrStruct;

namespace LanleNix
{
    public class SkillEffectLightBeamDamage2 : SkillEffect
    {
        public float totalTime = 10;
        public float totalRotateAngle = 360;

        public float doDamageInterval = 0.2f;

        public bool onlyHurtStand = true;

        /// <summary>
        /// 激光左右两边都伤害
        /// </summary>
        public bool leftAndRightDamage = true;

        /// <summary>
        /// 上一次的激光方向
        /// </summary>
        public Vector3 lastDirection = Vector3.zero;

        /// <summary>
        /// 相对人体正前方初始的夹角
        /// </summary>
        public float initAngle = 90.0f;

        /// <summary>
        /// 相对激光初始方向线的夹角
        /// </summary>
        public float lightLineOffsetAngle = 0.0f;

        private float totalAngle = 0;
        private bool rotating = false;
        private float totalDeltaTime = 0;
        private float totalTickTime = 0.0f;
        /// <summary>
        /// Set from Execute; here damage applies only when the run was not server-notified, the
        /// opposite of SkillEffectLightBeamDamage.
        /// </summary>
        private bool isServerNotify = false;

        public SkillEffectLightBeamDamage2()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            rotating = false;

            this.isServerNotify = isServerNotify;

            if (parentSkill.skillTarget == null)
            {
                return false;
            }

            if (parentSkill.OwnerPawn == null)
            {
                return false;
            }

            rotating = true;
            totalDeltaTime = 0;
            totalTickTime = 0f;
            totalAngle = 0;
            Transform anchor = parentSkill.OwnerPawn.GetController().transform;
            // This initial turn is added to the controller's current facing.
            anchor.Rotate(Vector3.up, initAngle);

            // The beam direction is the controller's forward turned by lightLineOffsetAngle about
            // its up axis; with the default 0 it equals forward.
            lastDirection = CalcLightDirection(anchor.forward, anchor.up, lightLineOffsetAngle);

            return true;
        }

        private Vector3 CalcLightDirection(Vector3 selfForward, Vector3 rotateAxis, float lightOffsetAngle)
        {
            return Quaternion.AngleAxis(lightOffsetAngle, rotateAxis) * selfForward;
        }

        //旋转
        void RotateAngle(float angle)
        {
            Transform anchor = parentSkill.OwnerPawn.GetController().transform;
            anchor.Rotate(anchor.up, angle);
        }

        public override void RealUpdate(float dt)
        {

            totalTickTime += dt;
            if (rotating)
            {
                if (totalDeltaTime < totalTime)
                {
                    totalDeltaTime += dt;
                    // Unlike SkillEffectLightBeamDamage, this step is incremental: 360 degrees
                    // over 10 seconds with a 0.02 second frame turns the controller 0.72 degrees
                    // this frame.
                    totalAngle = totalRotateAngle / totalTime * dt;
                    RotateAngle(totalAngle);

                    //造成伤害
                    if (!isServerNotify)
                    {
                        // Only one damage check runs per frame; any surplus time stays in
                        // totalTickTime for later frames.
                        if( totalTickTime > doDamageInterval)
                        {
                            DoDamage();
                            totalTickTime -= doDamageInterval;
                        }
                    }


                }
                else
                {
                    rotating = false;

                    if (FGameManager.Instance != null && FGameManager.Instance.EffectManager != null)
                    {
                        FGameManager.Instance.EffectManager.OnProjectileDestroy(parentSkill.SerialNumber);
                    }

                }
            }

        }

        /// <summary>
        /// Every early return still updates lastDirection, so the next check's sector starts from
        /// the current beam.
        /// </summary>
        private void DoDamage()
        {
            Transform anchor = parentSkill.OwnerPawn.GetController().transform;
            Vector3 currentDrection = CalcLightDirection(anchor.forward, anchor.up, lightLineOffsetAngle);

            if (parentSkill.skillTarget == null)
            {
                lastDirection = currentDrection;
                return;
            }

            FController controller = parentSkill.skillTarget.GetComponent<FController>();
            // Only a target whose controller is the local player controller can be damaged here.
            if (controller == null || controller != FPlayerController.Instance )
            {
                lastDirection = currentDrection;
                return;
            }

            // With onlyHurtStand set, a crouching local player is not hit.
            if (onlyHurtStand && FPlayerController.Instance.IsCrouchState())
            {
                lastDirection = currentDrection;
                return;
            }

            Vector3 manToTarget = parentSkill.skillTarget.transform.position - anchor.position;
            Vector2 lastDrection2d = new Vector2(lastDirection.x, lastDirection.z);
            Vector2 drection2d = new Vector2(currentDrection.x, currentDrection.z);
            Vector2 player2TargetDrection = new Vector2(manToTarget.x, manToTarget.z);
            // A hit in the swept sector, or in the mirrored sector with both edges negated,
            // applies skillValue; the else-if limits it to one hit per check.
            if (IsInSectorArea(lastDrection2d, drection2d, player2TargetDrection))
            {
                FPlayerController.Instance.MyPawn.TakeDamage( parentSkill.skillEnv.skillValue, 
                    parentSkill.OwnerPawn, Vector3.zero, Vector3.zero,parentSkill.skillEnv.skillDamageType, 0f);
            }
            else if (IsInSectorArea(-lastDrection2d, -drection2d, player2TargetDrection))
            {
                FPlayerController.Instance.MyPawn.TakeDamage(parentSkill.skillEnv.skillValue, 
                    parentSkill.OwnerPawn, Vector3.zero, Vector3.zero,parentSkill.skillEnv.skillDamageType, 0f);
            }

            lastDirection = currentDrection;
        }

        /// <summary>
        /// 检查目标是否在激光给定的扇形区域内
        /// </summary>
        /// <param name="leftEdge">扇形左边界</param>
        /// <param name="rightEdge">扇形右边界</param>
        /// <param name="toTargetDir">角色指向目标的方向</param>
        /// <returns></returns>
        private bool IsInSectorArea(Vector2 leftEdge, Vector2 rightEdge, Vector2 toTargetDir)
        {
            // The dot test rejects targets behind the sector's middle. A target is then inside
            // when its angle from the middle is under half the sector's span: edges at 0 and 10
            // degrees give a middle at 5, so a target at 7 degrees is 2 off and inside. Equal
            // edges give a span of 0, so nothing is hit.
            Vector3 middleDir = (leftEdge + rightEdge) * 0.5f;
            float dotResult = Vector2.Dot(middleDir, toTargetDir);

            if (dotResult <= 0.0)
            {
                return false;
            }

            float sectorTotalAngle = Vector2.Angle(leftEdge, rightEdge);
            float middleAngle = Vector2.Angle(middleDir, toTargetDir);
            return middleAngle < sectorTotalAngle * 0.5f;
        }
    }

} // end of namespace LanleNix
