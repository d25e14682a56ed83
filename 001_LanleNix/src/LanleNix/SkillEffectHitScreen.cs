/*
 * Shows a hit overlay on the local player's HUD when a skill lands on the local player or, in
 * vehicle levels, on the vehicle being driven. Execute rejects hits on anything else and returns
 * false for them. It then uses the configured screen position, or, for
 * HitScreenPosition_ByPosition, lets GetAttackerSide decide whether the attacker is left or right
 * of the camera's view.
 */
using UnityEngine;
using tdrStruct;

namespace LanleNix
{
    [System.Serializable]
    public class SkillEffectHitScreen : SkillEffect
    {
        [Tooltip("受击颜色")]
        public Color color;
        [Tooltip("受击位置")]
        public FUIHitScreen.HitScreenPosition position;
        [Tooltip("受击类型")]
        public FUIHitScreen.HitType hitType;
        [Tooltip("显示时长")]
        public float duringTime = 1.3f;

        public SkillEffectHitScreen()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (null == parentSkill.skillTarget)
            {
                FDebug.LogError("SkillEffectHitScreen::Execute\tnull == parentSkill.skillTarget,not show");
                return false;
            }

            if (FSectionMgr.Instance.IsInVehicleLevel())
            {
                // In vehicle levels, when no vehicle is being driven the check passes and any
                // target gets the overlay.
                if (null != FPlayerController.Instance.DrivenVehicle && parentSkill.skillTarget != FPlayerController.Instance.DrivenVehicle.gameObject)
                {
                    return false;
                }
            }
            else
            {
                FPawn myPawn = FPlayerController.Instance.MyPawn;
                if (parentSkill.skillTarget != myPawn.controller.gameObject && parentSkill.skillTarget != myPawn.gameObject)
                {
                    return false;
                }
            }

            if (FPlayerController.Instance.MyHUD != null)
            {
                FUIHitScreen.HitScreenPosition targetPosition = position;
                // 如果是近身战则根据具体的位置显示
                if (position == FUIHitScreen.HitScreenPosition.HitScreenPosition_ByPosition)
                {
                    Vector3 attackerPos = parentSkill.OwnerPawn.transform.position;
                    Vector3 victimPos = parentSkill.skillTarget.transform.position;
                    targetPosition = GetAttackerSide(attackerPos, victimPos);

                }
                FPlayerController.Instance.MyHUD.ShowHitScreen(targetPosition, hitType, duringTime);

            }

            return true;
        }
        /// <summary>
        /// The sign of the cross product's up component gives the side. With the camera facing +Z
        /// and the attacker at +X, Cross((0,0,1),(1,0,0)) = (0,1,0), so the sign is 1 and the
        /// result is Right; an attacker at -X gives -1, so Left. Mathf.Sign returns 1 for 0, so an
        /// attacker straight ahead or behind is shown on the right.
        /// </summary>
        private FUIHitScreen.HitScreenPosition GetAttackerSide(Vector3 attackerPos, Vector3 victimPos)
        {
            Vector3 dirToAttacker = attackerPos - victimPos;
            Vector3 victimLookAt = Camera.main.transform.forward;

            // Returns 1 if v is clockwise from this vector, -1 if counter-clockwise (on an XY-plane).
            float detectionValue = Mathf.Sign(Vector3.Dot(Vector3.Cross(victimLookAt, dirToAttacker), Vector3.up));

            // 在左方
            if (detectionValue < 0)
            {
                return FUIHitScreen.HitScreenPosition.HitScreenPosition_Left;
            }
            // 否则在右方
            else
            {
                return FUIHitScreen.HitScreenPosition.HitScreenPosition_Right;
            }
        }
    }
} // end of namespace LanleNix
