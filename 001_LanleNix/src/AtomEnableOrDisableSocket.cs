/*
 * Shows or hides a socket on this AI's pawn, chosen by holdType and socketID, in one tick.
 * Succeeds whenever the controller and pawn exist, even when no socket is found, and fails only
 * without them.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AtomEnableOrDisableSocket : FKAction {

    public bool includeChildren = false;  
    public int socketID;
    public bool isActive = true;
    public HoldWeaponType holdType = HoldWeaponType.HOLE_WEAPON_TYPE_NA;

    public override TaskStatus OnUpdate()
    {
        if (aiController != null && aiController.MyPawn != null)
        {
            Transform socketTrans = aiController.MyPawn.GetSocketTransform(holdType, socketID);
            if (socketTrans != null)
            {
                socketTrans.gameObject.SetActive(isActive);
                // includeChildren also sets each direct child. Deeper descendants keep their own
                // active flag.
                if (includeChildren)
                {
                    for (int i = 0; i < socketTrans.childCount; ++i)
                    {
                        Transform childTrans = socketTrans.GetChild(i);
                        if (childTrans != null)
                            childTrans.gameObject.SetActive(isActive);
                    }
                }
            }

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }

}
