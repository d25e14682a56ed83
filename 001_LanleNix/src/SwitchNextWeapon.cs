/*
 * Makes the AI switch to its next weapon on start, then stays Running until the weapon manager no
 * longer reports a switch in progress.
 */
using UnityEngine;

class SwitchNextWeapon : FKAction
{
    public override void OnStart()
    {
        base.OnStart();

        if (null != aiController)
        {
            aiController.NextWeapon();
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        return aiController.MyWeaponManager.IsSwitchingWeapon() ? BehaviorDesigner.Runtime.Tasks.TaskStatus.Running : BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }
}
