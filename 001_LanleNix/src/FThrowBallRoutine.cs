/*
 * Runs a throw skill as a phase machine: LIFT, then GATHER, then THROW, then END, then stop.
 * StartSkill takes a projectile ball from the pool, holds it kinematic at the head socket and
 * listens for its death. Update ends each phase after its phaseDuration. Leaving GATHER schedules
 * DoThrow after actionDelayDuration, which releases the ball toward the target. StopSkill and
 * OnBallDied both explode any held ball, apply the phaseList entry at index 4 and return to
 * PHASE_NONE.
 */
using System;
using UnityEngine;

[Serializable]
public class ThrowBallPhaseData
{
	public EThrowBallPhase phase;

	public AudioClip audioClip;

	public AnimaPropertyData[] animProperties;

	public float phaseDuration = 1f;
}

public class FThrowBallRoutine : FSkillRoutine
{
	public GameObject ballPrefab;

	/// <summary>
	/// SetNextPhaseProperty indexes this array directly by phase value. Entries must be in enum
	/// order, and at least indices up to 4 must exist.
	/// </summary>
	public ThrowBallPhaseData[] phaseList;

	public float ballSpeed = 50f;

	private float phaseDuration = 0.5f;

	private float phaseStartTime;

	private EThrowBallPhase curPhase;

	private FProjectile ball;

	private bool tobeThrow;

	private float tobeThrowTime;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.ballPrefab = null;
		this.ball = null;
		for (int i = 0; i < this.phaseList.Length; i++)
		{
			Resources.UnloadAsset(this.phaseList[i].audioClip);
			this.phaseList[i].audioClip = null;
		}
	}

	public override bool IsInSkillState()
	{
		// Unlike the poison skill, only the phase decides whether this skill is busy.
		return this.curPhase != EThrowBallPhase.PHASE_NONE;
	}

	protected override void Update()
	{
		base.Update();
		if (!this.bRunning)
		{
			return;
		}
		// The throw is checked before the phase update, so a throw that is due happens in the same
		// frame even if the phase also ends.
		if (this.tobeThrow && UnityEngine.Time.time > this.tobeThrowTime)
		{
			this.tobeThrow = false;
			this.DoThrow(this.skillTarget);
		}
		if (this.curPhase != EThrowBallPhase.PHASE_NONE && UnityEngine.Time.time > this.phaseStartTime + this.phaseDuration)
		{
			this.OnPhaseEnd();
		}
	}

	private void OnPhaseEnd()
	{
		switch (this.curPhase)
		{
		case EThrowBallPhase.PHASE_NONE:
			this.curPhase = EThrowBallPhase.PHASE_LIFT;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EThrowBallPhase.PHASE_LIFT:
			this.curPhase = EThrowBallPhase.PHASE_GATHER;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EThrowBallPhase.PHASE_GATHER:
			// The throw waits actionDelayDuration after entering THROW, so the release can line up
			// with the animation.
			this.tobeThrow = true;
			this.tobeThrowTime = UnityEngine.Time.time + this.actionDelayDuration;
			this.curPhase = EThrowBallPhase.PHASE_THROW;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EThrowBallPhase.PHASE_THROW:
			this.curPhase = EThrowBallPhase.PHASE_END;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EThrowBallPhase.PHASE_END:
			this.StopSkill();
			break;
		}
	}

	private void SetNextPhaseProperty(int phaseIndex)
	{
		// There is no bounds check: a phase value with no matching index throws.
		this.phaseDuration = this.phaseList[phaseIndex].phaseDuration;
		if (this.ownerPawn != null && this.phaseList[phaseIndex].audioClip != null)
		{
			this.ownerPawn.audio.PlayOneShot(this.phaseList[phaseIndex].audioClip);
		}
		this.phaseStartTime = UnityEngine.Time.time;
		if (this.ownerAnimator == null)
		{
			return;
		}
		for (int i = 0; i < this.phaseList[phaseIndex].animProperties.Length; i++)
		{
			if (this.phaseList[phaseIndex].animProperties[i].propertyType == AnimPropertyType.PROPERTY_TYPE_BOOL)
			{
				this.ownerAnimator.SetBool(this.phaseList[phaseIndex].animProperties[i].propertyName, this.phaseList[phaseIndex].animProperties[i].boolValue);
			}
			else if (this.phaseList[phaseIndex].animProperties[i].propertyType == AnimPropertyType.PROPERTY_TYPE_INT)
			{
				this.ownerAnimator.SetInteger(this.phaseList[phaseIndex].animProperties[i].propertyName, this.phaseList[phaseIndex].animProperties[i].intValue);
			}
			else
			{
				FDebug.Log("===========Unkown propertyType=" + this.phaseList[phaseIndex].animProperties[i].propertyType);
			}
		}
	}

	public override bool CanUse()
	{
		if (this.IsSimSkill())
		{
			return true;
		}
		// Cooldown is checked before the phase, so a skill in cooldown logs the last use time and
		// reports false.
		if (UnityEngine.Time.time < this.lastUseSkillTime + this.coolDown)
		{
			FDebug.Log("lastlaunchRocketTime =" + this.lastUseSkillTime);
			return false;
		}
		// A new throw is refused while any phase is still running.
		if (this.curPhase != EThrowBallPhase.PHASE_NONE)
		{
			return false;
		}
		if (!this.IsInSkillRange())
		{
			return false;
		}
		return true;
	}

	public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
	{
		if (!this.CanUse())
		{
			FDebug.Log("FThrowBallRoutine StartSkill fail!");
			return 0f;
		}
		this.bRunning = true;
		this.lastUseSkillTime = UnityEngine.Time.time;
		this.skillPosition = destPos;
		this.curPhase = EThrowBallPhase.PHASE_LIFT;
		this.ownerAnimator = animator;
		this.skillTarget = target;
		Transform socket = this.ownerPawn.GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_HEAD);
		if (socket == null)
		{
			FDebug.Log("FThrowBallRoutine slot is null!");
			// If the pawn has no head socket, the ball is held at the pawn's own transform.
			socket = this.ownerPawn.transform;
		}
		if (this.ballPrefab == null)
		{
			FDebug.LogError("FThrowBallRoutine ballPrefab is null!");
		}
		GameObject ballObject = FPoolUtils.Spawn(this.ballPrefab, socket.position, Quaternion.identity, EPoolType.Projectile);
		// The ball is kinematic with gravity off while held. useGravity is never turned back on,
		// so the released ball flies in a straight line.
		ballObject.rigidbody.isKinematic = true;
		ballObject.rigidbody.useGravity = false;
		ballObject.transform.parent = socket;
		ballObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.ball = ballObject.GetComponent<FProjectile>();
		if (this.ball)
		{
			this.ball.ownerPawn = this.ownerPawn;
			this.ball.damage = this.skillValue;
			// The projectile component stays disabled until DoThrow, so it does nothing while
			// carried.
			this.ball.enabled = false;
			this.ball.skillId = this.skillId;
		}
		FPawn ballPawn = ballObject.GetComponent<FPawn>();
		if (ballPawn)
		{
			// The ball's death routes to OnBallDied, which stops the skill if it is still running.
			ballPawn.onDied += new FPawn.OnDiedDelegate(this.OnBallDied);
		}
		else
		{
			FDebug.LogError("FThrowBallRoutine no pawn on ball!");
		}
		base.StartSkill(target, animator, destPos);
		this.SetNextPhaseProperty((int)this.curPhase);
		// Returns animLength, not duration, unlike the other skills.
		return this.animLength;
	}

	private void DoThrow(GameObject targetObj)
	{
		if (this.ball == null || targetObj == null)
		{
			FDebug.LogWarning("ThrowGrenade, but tobeThrowedGrenade is null!");
			return;
		}
		// The cooldown restarts at release, so it counts from the throw, not from the start.
		this.lastUseSkillTime = UnityEngine.Time.time;
		this.ball.enabled = true;
		Vector3 ballPos = this.ball.transform.position;
		Vector3 targetPos = targetObj.transform.position;
		Vector3 direction = (targetPos - ballPos).normalized;
		// The ball is moved 1 unit toward the target before being unparented, so it starts clear
		// of the socket.
		this.ball.transform.position = ballPos + direction * 1f;
		this.ball.transform.parent = null;
		if (this.ball.gameObject.rigidbody != null)
		{
			this.ball.gameObject.rigidbody.isKinematic = false;
		}
		this.ball.gameObject.collider.enabled = true;
		// For example, ballSpeed 50 gives a velocity of magnitude 50 along the direction to where
		// the target was at release.
		this.ball.rigidbody.velocity = direction * this.ballSpeed;
	}

	public override bool StopSkill()
	{
		if (!this.bRunning)
		{
			return true;
		}
		if (this.ball)
		{
			this.ball.AutoExplode();
		}
		this.bRunning = false;
		this.tobeThrow = false;
		// Index 4 of phaseList is applied for its animator parameters and sound before the phase
		// resets.
		this.SetNextPhaseProperty(4);
		this.curPhase = EThrowBallPhase.PHASE_NONE;
		return true;
	}

	public void OnBallDied(GameObject sender)
	{
		// Only resets when running, and still fires the death event in both cases.
		if (this.bRunning)
		{
			if (this.ball)
			{
				this.ball.AutoExplode();
			}
			this.bRunning = false;
			this.tobeThrow = false;
			this.SetNextPhaseProperty(4);
			this.curPhase = EThrowBallPhase.PHASE_NONE;
		}
		// The event carries the ball as the dead unit and this skill's owner.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UINT_DIED, new UnitDiedEvent(UnitType.Ball, sender, this.ownerPawn), null);
	}
}
