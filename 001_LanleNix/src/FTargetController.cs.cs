/*
 * Controls a target that reacts with animator flags and may shuttle back and forth. It sets
 * IsSpawn, IsHurt and IsDead, and holds IsHurt for a short time after each hit. After
 * StartMoveTargetPawn it moves between its start position and a target point, waiting at each end.
 * Damage is ignored through an empty OnTakeDamage, and hurt feedback comes only from OnHurt. When
 * a move ends at a bunker, it fires that bunker's route triggers and other triggers.
 */
using UnityEngine;

public class FTargetController : FAIController
{
	/// <summary>
	/// The number of seconds IsHurt stays true after a hit. OnDespawned sets it back to 0.3.
	/// </summary>
	private float hurtAnimationDuration = 0.3f;

	private bool isShowHurtAnimation;

	private float hurtAnimationTime;

	protected bool mIsMoving;

	protected Vector3 mMoveStartPoint;

	protected Vector3 mMoveTargetPoint;

	/// <summary>
	/// mMoveWaitingTime is the pause at each end of the shuttle. mCurrentWaitTime counts that pause
	/// down.
	/// </summary>
	protected float mMoveWaitingTime;

	protected float mCurrentWaitTime;

	protected float mCurrentMoveSpeed;

	protected bool mIsMoveWaiting;

	/// <summary>
	/// When true, the current leg heads back to the start point. When false, it heads to the target
	/// point.
	/// </summary>
	protected bool mIsMoveStartPoint;

	public override void Start()
	{
		this.myAnimator.SetBool("IsSpawn", true);
	}

	public override void OnDied(GameObject sender)
	{
		base.OnDied(sender);
		this.myAnimator.SetBool("IsDead", true);
		this.StopMove();
	}

	/// <summary>
	/// Each hit restarts the timer, so hits less than 0.3 s apart keep IsHurt true without a break.
	/// The base OnHurt is not called.
	/// </summary>
	public override void OnHurt(GameObject sender)
	{
		this.isShowHurtAnimation = true;
		this.hurtAnimationTime = 0f;
		this.myAnimator.SetBool("IsHurt", true);
	}

	/// <summary>
	/// Overrides Update without calling the base. It only counts down the hurt flag and turns
	/// IsHurt off once hurtAnimationTime reaches the duration.
	/// </summary>
	protected override void Update()
	{
		if (this.isShowHurtAnimation)
		{
			this.hurtAnimationTime += Time.deltaTime;
			if (this.hurtAnimationTime < this.hurtAnimationDuration)
			{
				return;
			}
			this.isShowHurtAnimation = false;
			this.myAnimator.SetBool("IsHurt", false);
		}
	}

	protected override void LateUpdate()
	{
		// The shuttle moves only while the pawn exists, is alive and mIsMoving is set.
		if (this.myPawn != null && !this.myPawn.isDead && this.mIsMoving)
		{
			this.UpdateMoving();
		}
	}

	public override void ResetAnimParams()
	{
		this.myAnimator.SetBool("IsSpawn", false);
		this.myAnimator.SetBool("IsDead", false);
		this.myAnimator.SetBool("IsHurt", false);
	}

	protected override void OnDespawned()
	{
		this.isShowHurtAnimation = false;
		this.hurtAnimationDuration = 0.3f;
		this.hurtAnimationTime = 0f;
		base.OnDespawned();
	}

	protected override void OnSpawned()
	{
		base.OnSpawned();
		this.myAnimator.SetBool("IsSpawn", true);
	}

	/// <summary>
	/// For example, with speed 2 and a wait of 1.5, the target moves 2 units per second until it is
	/// within 1 unit of the end point. It then sets IsSpawn and waits 1.5 s. After that it clears
	/// IsSpawn, reverses direction and reloads the wait.
	/// </summary>
	private void UpdateMoving()
	{
		if (this.mIsMoveWaiting)
		{
			this.mCurrentWaitTime -= Time.deltaTime;
			if (this.mCurrentWaitTime <= 0f)
			{
				this.myAnimator.SetBool("IsSpawn", false);
				this.mIsMoveWaiting = false;
				this.mIsMoveStartPoint = !this.mIsMoveStartPoint;
				this.mCurrentWaitTime = this.mMoveWaitingTime;
			}
		}
		else if (this.mIsMoveStartPoint)
		{
			// Translate uses local space by default, so each leg moves along the object's own
			// right or left axis. Arrival is judged only by being within 1 unit of the end point.
			base.transform.Translate(Vector3.right * this.mCurrentMoveSpeed * Time.deltaTime);
			float distanceToStart = Vector3.Distance(base.transform.position, this.mMoveStartPoint);
			if (distanceToStart <= 1f)
			{
				this.mIsMoveWaiting = true;
				this.myAnimator.SetBool("IsSpawn", true);
			}
		}
		else
		{
			base.transform.Translate(Vector3.left * this.mCurrentMoveSpeed * Time.deltaTime);
			float distanceToTarget = Vector3.Distance(base.transform.position, this.mMoveTargetPoint);
			if (distanceToTarget <= 1f)
			{
				this.mIsMoveWaiting = true;
				this.myAnimator.SetBool("IsSpawn", true);
			}
		}
	}

	/// <summary>
	/// The start point is always overwritten. Movement starts only when target is set, and the
	/// first leg goes toward the target point along local left with no initial wait.
	/// </summary>
	public void StartMoveTargetPawn(GameObject target, float fSpeed, float durationTime)
	{
		this.mMoveStartPoint = base.transform.position;
		if (target)
		{
			this.mMoveTargetPoint = target.transform.position;
			this.mCurrentMoveSpeed = fSpeed;
			this.mMoveWaitingTime = durationTime;
			this.mCurrentWaitTime = this.mMoveWaitingTime;
			this.mIsMoving = true;
			this.mIsMoveStartPoint = false;
			this.mIsMoveWaiting = false;
		}
	}

	public void StopMove()
	{
		this.mIsMoving = false;
		this.myAnimator.SetBool("IsSpawn", true);
	}

	public override bool IsStandState()
	{
		return true;
	}

	public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
	}

	public override bool OnWillOccupyBunker(GameObject willMoveToBunker)
	{
		this.curMoveToBunker = willMoveToBunker;
		return true;
	}

	public override bool OnMoveStart(GameObject newMoveToBunker)
	{
		this.currentAttackPosition = null;
		this.curAttackingBunker = null;
		return true;
	}

	/// <summary>
	/// Clears the bunker being moved to and records the reached bunker. On the first arrival it
	/// calls OnFirstEnterBunker, then fires every RouteTrigger on the bunker with the bunker's
	/// FWayPoint and every TriggerBase on it.
	/// </summary>
	public override bool OnMoveEnd(GameObject newAttackBunker)
	{
		this.curMoveToBunker = null;
		this.curAttackingBunker = newAttackBunker;
		if (this.curAttackingBunker != null)
		{
			if (this.isFirstEnterBunker)
			{
				this.isFirstEnterBunker = false;
				this.OnFirstEnterBunker(this.curAttackingBunker);
			}
			// Checked again after OnFirstEnterBunker runs, so a bunker that has been cleared skips
			// the triggers.
			if (this.curAttackingBunker != null)
			{
				RouteTrigger[] routeTriggers = this.curAttackingBunker.GetComponents<RouteTrigger>();
				if (routeTriggers != null)
				{
					for (int i = 0; i < routeTriggers.Length; i++)
					{
						// A RouteTrigger is fired only when the bunker also carries an FWayPoint.
						FWayPoint wayPoint = this.curAttackingBunker.GetComponent<FWayPoint>();
						if (wayPoint != null)
						{
							routeTriggers[i].OnTrigger(wayPoint, base.gameObject);
						}
					}
				}
			}
			if (this.curAttackingBunker != null)
			{
				TriggerBase[] triggers = this.curAttackingBunker.GetComponents<TriggerBase>();
				if (triggers != null)
				{
					for (int j = 0; j < triggers.Length; j++)
					{
						triggers[j].OnTrigger(base.gameObject, this.curAttackingBunker);
					}
				}
			}
		}
		return true;
	}
}
