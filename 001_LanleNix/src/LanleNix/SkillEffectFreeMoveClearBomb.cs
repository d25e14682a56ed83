/*
 * Sends a bomb-defusal action for the skill. In offline PVP it fires a local synchronous event
 * carrying the player's bomb area id. Otherwise it asks the server to deactivate the free bomb,
 * but only when the owner's controller is the local player controller. It returns true even when
 * neither branch runs.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 自由移动的拆弹器
    /// </summary>
    public class SkillEffectFreeMoveClearBomb : SkillEffect
    {
        public SkillEffectFreeMoveClearBomb()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            if (FPVPManger.Instance.IsOfflinePVP())
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(6048u,
                    FPlayerController.Instance.BombAreaId, null);
            }
            else if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                FPlayerController.Instance.SendBombOpation(protocol.CSPVPModeOpType.CSPVPMODE_OP_FREE_BOMB,
                    protocol.BlastOpType.BLAST_OP_DEACTIVATE);
            }
            return true;
        }
    }
}
