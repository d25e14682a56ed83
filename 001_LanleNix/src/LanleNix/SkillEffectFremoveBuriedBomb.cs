/*
 * Places a defusal object at the bomb area, or requests it from the server. In offline PVP it
 * instantiates bombObject locally and places it at the match widget for the player's bomb area, or
 * at the owner's position plus offsetToPlayer when no widget exists. It then tags the object's
 * FWeaponFreeMoveBuriedBomb with that area id. Online, only a skill owned through the local player
 * controller sends a free-bomb activate request.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 埋在地面的拆弹器
    /// </summary>
    public class SkillEffectFremoveBuriedBomb : SkillEffect
    {
        [Tooltip("炸弹的Object")]
        public GameObject bombObject = null;
        [Tooltip("相对释放者的位置")]
        public Vector3 offsetToPlayer;

        public SkillEffectFremoveBuriedBomb()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            if (FPVPManger.Instance.IsOfflinePVP())
            {
                GameObject go = Instantiate(bombObject);
                int widgetId = FPlayerController.Instance.BombAreaId;
                FMatchWidget widget = FMatchMapMgr.Instance.GetWidget(widgetId);

                // Fallback position, used only when the bomb area has no widget.
                Vector3 pos = parentSkill.OwnerPawn.transform.position + offsetToPlayer;

                if (widget != null)
                {
                    pos = widget.transform.position;
                }

                if (go != null)
                {
                    go.transform.position = pos;
                }

                FWeaponFreeMoveBuriedBomb removeBuriedBombWeapon = go.GetComponent<FWeaponFreeMoveBuriedBomb>();
                if (removeBuriedBombWeapon != null)
                {
                    // The component is optional; without it the object is still placed but carries
                    // no area id.
                    removeBuriedBombWeapon.widgetId = FPlayerController.Instance.BombAreaId;
                }
            }
            else if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                FPlayerController.Instance.SendBombOpation(protocol.CSPVPModeOpType.CSPVPMODE_OP_FREE_BOMB,
                    protocol.BlastOpType.BLAST_OP_ACTIVATE);
            }
            return true;
        }
    }
}
