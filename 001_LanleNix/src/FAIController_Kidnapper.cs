/*
 * Kidnapper enemy controller that behaves as a normal enemy until a hostage recruits it. The
 * hostage sets KidnapAttackPos and calls ChangeBehavior(Kidnap). That swaps in the kidnap
 * behaviour tree and sets IsKidnapping so other hostages skip this kidnapper;
 * ChangeBehavior(Default) swaps back.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using protocol;


public class FAIController_Kidnapper : FAIController
{
	public enum EBehaviorType
	{
		EBehaviorType_Default,
		EBehaviorType_Kidnap,
	}

	protected EBehaviorType curBehaviorType;

	[HideInInspector]
	public FAIController_Hostage hostage;

	/// <summary>
	/// Read by hostages to skip kidnappers already taken; it is set only by ChangeBehavior and
	/// reset on spawn.
	/// </summary>
	protected bool isKidnapping = false;

	public bool IsKidnapping
	{
		get 
		{
			return isKidnapping;
		}
		set
		{
			isKidnapping = value;
		}
	}
	
	private GameObject kidnapAttackPos;

	public GameObject KidnapAttackPos
	{
		set
		{
			kidnapAttackPos = value;
		}
		get
		{
			return kidnapAttackPos;
		}
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
		//绑架犯初始状态应该为正常的敌人，可进行搜索、巡逻等
		myPawn.pawnType = EPawnType.EPawnType_Kidnapper;
	}



	protected override void Update()
	{
		base.Update();		
	}

	/// <summary>
	/// Does nothing when already in the requested mode or when the pawn is dead.
	/// baseBehaviorTreeGroup is indexed by the enum value, so entry 0 must be the default tree and
	/// entry 1 the kidnap tree.
	/// </summary>
	public void ChangeBehavior(EBehaviorType behaviorType)
	{
		if (curBehaviorType == behaviorType)
		{
			return;
		}

		if (myPawn.isDead == true)
		{
			return;
		}

		curBt.DisableBehavior(true);
		curBt.enabled = false;
		OnChangeBehavior();

		switch (behaviorType)
		{
			//绑架犯为默认行为模式
			case EBehaviorType.EBehaviorType_Default:
				needFollowTarget = true;
				// Default mode re-enables target following and the nav agent, and sets IsFirstRun
				// true on the restarted tree.
				myNavMeshAgent.enabled = true;

				BehaviorTree defaultBehaviorTree = baseBehaviorTreeGroup[(int)behaviorType];

				RestartBehaviorTree(defaultBehaviorTree);

				defaultBehaviorTree.enabled = true;

				SharedBool isFirstRun = defaultBehaviorTree.GetVariable("IsFirstRun") as SharedBool;

				if (isFirstRun != null)
				{
					isFirstRun.Value = true;
				}

				curBehaviorType = EBehaviorType.EBehaviorType_Default;
				IsKidnapping = false;
				curBt = defaultBehaviorTree;

				break;

			//绑架犯为绑架行为模式
			case EBehaviorType.EBehaviorType_Kidnap:
				needFollowTarget = false;

				BehaviorTree kidnapBehaviorTree = baseBehaviorTreeGroup[(int)behaviorType];

				RestartBehaviorTree(kidnapBehaviorTree);

				kidnapBehaviorTree.enabled = true;

				// The position is copied only if KidnapAttackPos was set before this call.
				if (kidnapAttackPos != null)
				{
					SharedGameObject kidnapAttackPosObject = kidnapBehaviorTree.GetVariable("KidnapAttackPos") as SharedGameObject;

					if (kidnapAttackPosObject != null)
					{
						kidnapAttackPosObject.Value = kidnapAttackPos;
					}
				}

				curBehaviorType = EBehaviorType.EBehaviorType_Kidnap;
				IsKidnapping = true;
				curBt = kidnapBehaviorTree;

				break;
		}
	}

	public override void OnDied(GameObject sender)
	{
		base.OnDied(sender);
	}

	/// <summary>
	/// A respawned kidnapper starts free and in default mode.
	/// </summary>
	protected override void OnSpawned()
	{
		base.OnSpawned();
		curBehaviorType = EBehaviorType.EBehaviorType_Default;
		isKidnapping = false;
	}

	public override void NotifyStartReload(FWeapon weapon)
	{
		//对于绑架犯来说不进入reload，主要考虑：绑架犯之后就会脱离人群等
		if (curBehaviorType == EBehaviorType.EBehaviorType_Kidnap)
		{
			return;
		}

		//绑架犯可以reload
		myAnimator.SetBool("bReload", true);
		myAnimator.SetBool("beFighting", false);
	}
}
