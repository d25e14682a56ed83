/*
 * Sweeps a beam around the skill owner over totalTime seconds, turning the owner's controller to
 * follow it. In server-notified runs it triggers projectile damage at a fixed interval. Execute
 * sets the starting direction perpendicular to the line from owner to target and resets the sweep
 * state. RealUpdate advances the angle from elapsed time and rotates dir and the controller
 * through RotateAngle; when the sweep ends, it reports the projectile destroyed to the effect
 * manager. SerializeToXml writes the tunable fields.
 */
using UnityEngine;
using System.Xml;
using tdrStruct;

namespace LanleNix
{
    public class SkillEffectLightBeamDamage : SkillEffect
    {
        public Vector2 size = new Vector2(10, 1);
        public Vector2 dir = new Vector2(1, 0);
        public float totalTime = 10;
        public float totalRotateAngle = 360;

        public float doDamageInterval = 0.2f;

        public bool onlyHurtStand = true ;
        /// <summary>
        /// Sequence number passed to the effect manager with each damage tick; Execute restarts it
        /// at 1.
        /// </summary>
        private int damageCount = 1;

        private Vector2 initDir;
        private float totalAngle = 0;
        private bool rotating = false;
        private float totalDeltaTime = 0;

        /// <summary>
        /// Copied from Execute; damage ticks run only when the execution came from a server
        /// notification.
        /// </summary>
        private bool isServerNotify = false;

        private Vector2 lastDir;
        private Vector2 middleDir;
        private float totalTickTime = 0f;

        public SkillEffectLightBeamDamage()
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

               Vector2 desPos = new Vector2( parentSkill.skillTarget.transform.position.x, parentSkill.skillTarget.transform.position.z );
               //同步服务器位置
               if (isServerNotify)
               {
                   // Server-notified runs aim at the stored skillTargetPoint instead of the target
                   // object's current position.
                   desPos = new Vector2(parentSkill.skillTargetPoint.x, parentSkill.skillTargetPoint.z);
               }
              

                Vector2 curPos = new Vector2(parentSkill.OwnerPawn.transform.position.x, parentSkill.OwnerPawn.transform.position.z);
                Vector2 desDir = desPos - curPos;
                Vector2 desDirNormalized = desDir.normalized;
                // Turns the owner-to-target direction by 90 degrees in the XZ plane; e.g. a target
                // straight along +Z gives a normalized desDir of (0,1) and an initDir of (-1,0).
                initDir = dir = new Vector2(-desDirNormalized.y, desDirNormalized.x);

                lastDir = initDir;

                totalAngle = 0;
                rotating = true;
                totalDeltaTime = 0;

                damageCount = 1;
                totalTickTime = 0f;


            return true;
        }

        //旋转
        void RotateAngle(float angle)
        {
            float sinY = Mathf.Sin(angle * Mathf.Deg2Rad);
            float cosY = Mathf.Cos(angle * Mathf.Deg2Rad);

            // Rotates the fixed initDir by the absolute angle rather than turning dir step by
            // step, so rounding errors do not build up across frames.
            dir = new Vector2(initDir.x * cosY + initDir.y * sinY, -initDir.x * sinY + initDir.y * cosY);

            //让目标朝前
            Vector3 currentPosition = parentSkill.OwnerPawn.GetController().transform.position;
            // (dir.y, -dir.x) turns dir back by 90 degrees, so at angle 0 the controller looks
            // straight at the original target: initDir (-1,0) gives (0,1). The point 10 units out
            // only sets the facing.
            Vector2 target = new Vector2(dir.y, -dir.x) * 10;
            Vector3 targetPosition = currentPosition + new Vector3(target.x, 0f, target.y);
            parentSkill.OwnerPawn.GetController().transform.LookAt(targetPosition);

            middleDir = (lastDir + dir) / 2;
            lastDir = dir;
        }

        public override void RealUpdate(float dt)
        {

            // The tick timer keeps counting while not rotating, but Execute zeroes it at each
            // start.
            totalTickTime += dt;
            if (rotating)
            {
                if (totalDeltaTime < totalTime)
                {
                    totalDeltaTime += dt;
                    // The angle is absolute: e.g. 360 degrees over 10 seconds, after 2.5 seconds,
                    // gives 90 degrees.
                    totalAngle = totalRotateAngle / totalTime * totalDeltaTime;
                    RotateAngle(totalAngle);

                    //造成伤害
                    if (isServerNotify)
                    {
                        int runTarget = 0;
                        // Catches up on every interval that elapsed this frame; e.g. a 0.5 second
                        // frame with a 0.2 interval fires two ticks and carries 0.1 over. The
                        // counter stops after 100 ticks in one frame.
                        while (totalTickTime > doDamageInterval)
                        {

                            runTarget++;

                            if (runTarget > 100)
                            {
                                FDebug.LogForDebug("SkillEffectLightBeamDamage::RealUpdate deaf loop");
                                break;
                            }

                            if (FGameManager.Instance != null && FGameManager.Instance.EffectManager != null)
                            {
                                FGameManager.Instance.EffectManager.ExecuteProjectileEffect(parentSkill.SerialNumber, parentSkill.Step, damageCount);
                            }
                            damageCount++;
                            totalTickTime -= doDamageInterval;
                        }
                    }

                    
                }
                else
                {
                    // The end of the sweep is reported once; rotating stays false until the next
                    // Execute.
                    rotating = false;
                    if (FGameManager.Instance.EffectManager != null)
                    {
                        FGameManager.Instance.EffectManager.OnProjectileDestroy(parentSkill.SerialNumber);
                    }
                    
                }
            }

        }

        /// <summary>
        /// Projects the point, relative to this object's position, onto the beam axes: swap.x along
        /// dir and swap.y across it. It reports a hit when both fall within half of size.x and half
        /// of size.y.
        /// </summary>
        bool IsHitPointXZ( Vector3 point )
        {
            Vector3 temp = point - this.transform.position;

            Vector2 sideDir = new Vector2(dir.y, -dir.x);
            Vector2 swap = Vector2.zero;

            swap.x = temp.x * dir.x + temp.z * dir.y;
            swap.y = temp.x * sideDir.x + temp.z * sideDir.y;

            if (Mathf.Abs(swap.x) < size.x / 2 && Mathf.Abs(swap.y) < size.y / 2)
                return true;

            return false;
        }

        public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement elemItem = doc.CreateElement(this.GetType().Name);

            // size.x is written as length and size.y as width; onlyHurtStand becomes 1 or 0.
            elemItem.SetAttribute("length", size.x.ToString());
            elemItem.SetAttribute("width", size.y.ToString());
            elemItem.SetAttribute("totalTime", totalTime.ToString());
            elemItem.SetAttribute("totalRotateAngle", totalRotateAngle.ToString());
            elemItem.SetAttribute("doDamageInterval", doDamageInterval.ToString());
            elemItem.SetAttribute("onlyHurtStand", onlyHurtStand ? (1).ToString() : (0).ToString());

            if (parent != null)
            {
                parent.AppendChild(elemItem);
            }
        }

    }

} // end of namespace LanleNix
