/*
 * Behavior-tree action that, when FBuffMgr exists, applies buff BuffID with targetType to the AI's
 * own pawn, passed in both pawn arguments, and succeeds on its first update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using protocol;

//-----添加buff-----

public class AtomAddBuff : FKAction
{

    [BehaviorDesigner.Runtime.Tasks.Tooltip("1: Pawn buff; 2: Weapon buff; 3: Vehicle buff")]
    public int targetType;
    public int BuffID = -1;

	public override TaskStatus OnUpdate ()
	{
		base.OnUpdate();
		if (null != FBuffMgr.Instance)
		{
			FBuffMgr.Instance.ApplyBuff(BuffID,aiController.MyPawn, aiController.MyPawn,targetType,null, 0f, new FBuffSrcInfo(BuffSrcType.BST_UNKNOWN));
		}
		return TaskStatus.Success; 
	}

}
