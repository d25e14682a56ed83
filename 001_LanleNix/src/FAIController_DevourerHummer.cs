/*
 * Controls an enemy with two behavior trees: it runs the default one until its health ratio drops
 * below tansformHealthRate, then switches to the second tree and hands it the transform attack
 * position found by name in Start.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FAIController_DevourerHummer : FAIController {

	public enum EBehaviorType
	{
		EBehaviorType_Default = 0,
		EBehaviorType_Transform ,
	}

	public string transformAPName;
	
	private GameObject transformAp;
	private EBehaviorType		curBehaviorType = EBehaviorType.EBehaviorType_Default;	// 目前行为类型
	public float tansformHealthRate = 0.5f;

	public override void Start ()
	{
		transformAp = GameObject.Find(transformAPName);
		if(transformAp == null)
		{
			FDebug.LogError("FAIController_DevourerHummer this.transformAp == null");
		}
	}

	public override bool Init ()
	{
		base.Init();
		if(aiConfig != null)
		{
			eventFlagTimers[(int)EFlagTimerType.ETimerType_SeekAttackBunker].IsActive = false;
		}
		return true;
	}

	public virtual bool ChangeBehavior(EBehaviorType behaviorType)
	{
		if(curBehaviorType == behaviorType)
			return true;

		if(myPawn.isDead)
			return false;

		curBt.DisableBehavior(true);
		curBt.enabled = false;
		
		OnChangeBehavior();
		// Only the Transform target starts a tree; asking for Default while transformed just stops
		// the current tree.
		if(behaviorType == EBehaviorType.EBehaviorType_Transform)
		{
			BehaviorTree transformBt = baseBehaviorTreeGroup[1];
			RestartBehaviorTree(transformBt);
			transformBt.enabled = true;
			SharedGameObject transformApVar = transformBt.GetVariable("TransformAttackPos") as SharedGameObject;
			if(transformApVar != null)
			{
				transformApVar.Value = transformAp;
			}
			curBehaviorType = EBehaviorType.EBehaviorType_Transform;
		}
		return false;
	}

	protected override void Update ()
	{
		base.Update();
		Update_Stage();
	}

	private void Update_Stage()
	{	// 持续检查是否转变行为
		if(curBehaviorType == EBehaviorType.EBehaviorType_Default)
		{
			// Example: Health 40 of 100 gives 0.4, below the default 0.5, so the switch happens;
			// afterwards the state is Transform and this check stops running.
			float hpRate = myPawn.Health / (float)myPawn.maxHealth;
			if(hpRate < tansformHealthRate)
			{
				ChangeBehavior(EBehaviorType.EBehaviorType_Transform);
			}
		}
	}
}
