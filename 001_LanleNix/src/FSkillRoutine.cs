/*
 * Provides the base class for pawn skills. It holds the tuning fields, the cooldown clock, the
 * running flag and the network messages each skill sends at start, confirm and end. Init fills
 * damage, id, cooldown, item and duration from a skill table row. Subclasses override CanUse,
 * StartSkill, Update and StopSkill, and call the base StartSkill after their own checks so the
 * start message is sent. The static GetPlayerAimPostion raycasts from the screen centre for aim
 * points.
 */
using UnityEngine;
using tdrStruct;

public abstract class FSkillRoutine : MonoBehaviour
{
	public int skillIndex;

	public int skillId = 1;

	public int skillValue = 100;

	public int botSkillType;

	public int itemResId;

	public float skillRange = 40f;

	public float animLength = 1f;

	public float actionDelayDuration = 0.3f;

	public float standUpDuration = 1.5f;

	public bool checkSkillRange;

	public float skillPower;

	protected bool bRunning;

	/// <summary>
	/// Starting at -99 means the cooldown has already passed when play begins, as long as coolDown
	/// is under 99 s. ClearCD restores this value.
	/// </summary>
	protected float lastUseSkillTime = -99f;

	public float coolDown = 5f;

	public float duration = 5f;

	public float crouchNeedTime = 1f;

	public bool isNeedStandUp;

	protected bool bWaitingStandUp;

	protected bool bShouldCrounchWhenSkillEnd;

	protected float finishCrounchTime;

	public FPawn ownerPawn;

	protected Animator ownerAnimator;

	protected GameObject skillTarget;

	protected float doSkillActionTime;

	protected float skillEndTime;

	protected Vector3 skillPosition;

	protected virtual void OnSpawned()
	{
	}

	protected virtual void OnDespawned()
	{
	}

	public virtual void Init(FPawn owner, FWeaponManager weaponMgr, ResSkillBase skillBase, int skillPower)
	{
		this.ownerPawn = owner;
		this.skillPower = skillPower;
		if (skillBase != null)
		{
			if (this.ownerPawn is FPlayerPawn)
			{
				// Damage is the base plus factor times power. For example, base 100, factor 2.5
				// and power 40 give 350, truncated to int. Owners of any other pawn type keep the
				// current skillValue.
				this.skillValue = (int)(skillBase.iPlayerBaseDamage + skillBase.fPlayerSkillFactor * skillPower);
			}
			else if (this.ownerPawn is FLansquenetPawn)
			{
				this.skillValue = (int)(skillBase.iLansquenetBaseDamage + skillBase.fLansquenetSkillFactor * skillPower);
			}
			else if (this.ownerPawn is FBotPawn || this.ownerPawn is FVehicle)
			{
				this.skillValue = (int)(skillBase.iEnemyBaseDamage + skillBase.fEnemySkillFactor * skillPower);
			}
			this.skillId = skillBase.iSkillId;
			this.coolDown = skillBase.fCoolDown;
			this.itemResId = skillBase.iItemResId;
			this.duration = skillBase.fDuration;
		}
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
		this.skillTarget = null;
		this.ownerAnimator = null;
		this.ownerPawn = null;
	}

	public virtual bool IsInSkillState()
	{
		return false;
	}

	public void ClearCD()
	{
		this.lastUseSkillTime = -99f;
	}

	public virtual bool IsCanToggleCrouch()
	{
		return true;
	}

	public virtual bool CanUse()
	{
		return false;
	}

	public float GetCoolDownTime()
	{
		return this.coolDown;
	}

	public virtual float GetCoolDownRestTime()
	{
		// For example, coolDown 5 with a last use at t=10 leaves 3 s at t=12 and 0 from t=15 on.
		return (UnityEngine.Time.time >= this.lastUseSkillTime + this.coolDown) ? 0f : (this.coolDown - (UnityEngine.Time.time - this.lastUseSkillTime));
	}

	public virtual float StartSkill(GameObject target, Animator animator, Vector3 destPos)
	{
		// Each message first sets the sender's current pawn id, so the message is tagged with this
		// owner.
		if (this.ownerPawn.controller != null && this.ownerPawn.controller.actionSender != null)
		{
			this.ownerPawn.controller.actionSender.SetCurPawnId(this.ownerPawn.GetID());
			this.ownerPawn.controller.actionSender.SendUseSkillStart(this.skillId, destPos);
		}
		// The base start only sends the message and returns 0. Subclasses return their own
		// duration.
		return 0f;
	}

	protected virtual void OnSkillEnd()
	{
		this.bRunning = false;
		if (this.ownerPawn.controller != null && this.ownerPawn.controller.actionSender != null)
		{
			this.ownerPawn.controller.actionSender.SetCurPawnId(this.ownerPawn.GetID());
			this.ownerPawn.controller.actionSender.SendUseSkillEnd(this.skillId);
		}
	}

	public virtual void PlayerConfirm(Vector3 newSkillPoint)
	{
		this.skillPosition = newSkillPoint;
	}

	public virtual void SimPlayerConfirm(Vector3 newSkillPoint, short skillParse)
	{
		this.skillPosition = newSkillPoint;
	}

	protected virtual void SendConfirmSkill(Vector3 finalPoint, short skillParse = 0)
	{
		if (this.ownerPawn.controller != null && this.ownerPawn.controller.actionSender != null)
		{
			this.ownerPawn.controller.actionSender.SetCurPawnId(this.ownerPawn.GetID());
			this.ownerPawn.controller.actionSender.SendConfirmSkill(this.skillId, finalPoint, skillParse);
		}
	}

	public virtual bool StopSkill()
	{
		return true;
	}

	public virtual bool IsRunning()
	{
		return this.bRunning;
	}

	public static Vector3 GetPlayerAimPostion(float distance = 200f)
	{
		Vector3 result;
		Camera mainCamera = Camera.main;
		if (mainCamera == null)
		{
			return Vector3.zero;
		}
		Vector3 rayStart;
		Vector3 rayDirection;
		// The ray goes through the screen centre and starts 0.1 units along its direction from its
		// origin.
		Ray ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		rayStart = ray.origin;
		rayDirection = ray.direction;
		rayStart += rayDirection * 0.1f;
		// With no current weapon the mask stays 0, which matches no layers. The raycast then
		// misses and the 50-unit fallback is used.
		LayerMask layerMask = 0;
		if (FPlayerController.Instance.MyWeaponManager && FPlayerController.Instance.MyWeaponManager.currentWeapon)
		{
			layerMask = FPlayerController.Instance.MyWeaponManager.currentWeapon.hitLayer;
		}
		RaycastHit raycastHit;
		if (Physics.Raycast(rayStart, rayDirection, out raycastHit, distance, layerMask))
		{
			result = raycastHit.point;
		}
		else
		{
			// The fallback point is 50 units along the ray, whatever distance was requested.
			result = rayStart + rayDirection * 50f;
		}
		return result;
	}

	protected virtual bool IsInSkillRange()
	{
		if (this.checkSkillRange && this.ownerPawn != null && this.skillTarget != null)
		{
			// Distance is measured from the owner's controller object, not the pawn. Comparing
			// squares avoids a square root; range 40 means up to 1600.
			Vector3 offset = this.ownerPawn.controller.gameObject.transform.position - this.skillTarget.transform.position;
			float sqrDistance = Vector3.SqrMagnitude(offset);
			if (sqrDistance > this.skillRange * this.skillRange)
			{
				return false;
			}
		}
		return true;
	}

	public virtual void SetInCooldown()
	{
		this.lastUseSkillTime = UnityEngine.Time.time;
		// Needs ownerPawn.controller to be set, because this call does not check it for null.
		this.ownerPawn.controller.OnSkillUseTimeChanged(this.skillId, this.coolDown);
	}

	protected bool IsSimSkill()
	{
		// Subclasses use this to let simulated owners skip the cooldown and range checks.
		return this.ownerPawn.controller is FSimulateController;
	}
}
