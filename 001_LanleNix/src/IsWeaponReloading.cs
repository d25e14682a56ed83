/*
 * Behavior tree condition that succeeds only while the controller's current weapon is reloading.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class IsWeaponReloading : Conditional
{
    protected FAIController _aiController;

    public override void OnAwake()
    {
        base.OnAwake();
        _aiController = transform.GetComponentInChildren<FAIController>();
    }

    public override TaskStatus OnUpdate()
    {
        // A missing controller, weapon manager or current weapon all report Failure, so a bot
        // without a weapon is never treated as reloading.
        if (null == _aiController
            || null == _aiController.MyWeaponManager
            || null == _aiController.MyWeaponManager.currentWeapon)
        {
            return TaskStatus.Failure;
        }

        var isReloading = _aiController.MyWeaponManager.currentWeapon.Reloading;

        return isReloading == true ? TaskStatus.Success : TaskStatus.Failure;
    }
}
