/*
 * After base init, records the pawn's original parent and moves this object under its spawn point,
 * if there is one.
 */
using UnityEngine;

public class FTargetController_Attachable : FTargetController
{
	override public bool Init()
	{
		base.Init();

        // 设置击中点直接挂载到父节点下面
        if (spawnPos != null)
        {
            myPawn.OriginalRoot = transform.parent;
            transform.parent = spawnPos.transform;
        }
		return true;
	}
};
