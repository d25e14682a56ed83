/*
 * Scales the skill owner's controller object linearly over duration seconds in Update. It starts
 * from the scale recorded at Execute and ends at that scale multiplied by scaleX, scaleY and
 * scaleZ.
 */
using UnityEngine;
using tdrStruct;

namespace LanleNix
{
    public class SkillEffectModifyScale : SkillEffect
    {
        private bool isScale;
        private float totalTime;

        public float duration = 1f;
        public float scaleX = 1f;
        public float scaleY = 1f;
        public float scaleZ = 1f;
        private Vector3 baseScale;

        public SkillEffectModifyScale()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);
            
            if (parentSkill != null && parentSkill.OwnerPawn != null)
            {
                baseScale = parentSkill.OwnerPawn.controller.gameObject.transform.localScale;
            }
            else
            {
                // Without an owner the base is zero, but Update then changes nothing because it
                // checks for the owner again.
                baseScale = Vector3.zero;
            }

            isScale = true;

            totalTime = 0;

            return true;
        }

        public override void Update()
        {
            base.Update();

            if (isScale == true)
            {
                if (totalTime > duration)
                {
                    isScale = false;
                }

                // Linear blend from factor 1 toward the target; e.g. duration 1, scaleX 2 and 0.5
                // seconds elapsed give 0.5 * (2 - 1) + 1 = 1.5 times the base.
                float scaleXValue = totalTime / duration * (scaleX - 1) + 1;
                float scaleYValue = totalTime / duration * (scaleY - 1) + 1;
                float scaleZValue = totalTime / duration * (scaleZ - 1) + 1;

                if (parentSkill != null && parentSkill.OwnerPawn != null)
                {
                    parentSkill.OwnerPawn.controller.gameObject.transform.localScale = new Vector3(baseScale.x * scaleXValue,baseScale.y * scaleYValue,baseScale.z * scaleZValue);
                }
                // Time is added after the scale is applied, so the first frame after Execute uses
                // factor 1.
                this.totalTime += Time.deltaTime;
            }
        }

    }
} // end of namespace LanleNix
