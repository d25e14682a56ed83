/*
 * Runs a poison beam skill as a small phase machine: PRE, then ATTACK, then stop. StartSkill
 * attaches a chest effect and enters PRE. Update ends each phase after its phaseDuration. Entering
 * ATTACK draws the beam, and during ATTACK the target takes poison damage once per damageInterval.
 * SetNextPhaseProperty applies the matching PoisonousWaterPhaseData: its duration, its sound, an
 * optional delayed level event and its animator parameters. StopSkill removes both effects and
 * returns to PHASE_NONE.
 */
using System;
using UnityEngine;

[Serializable]
public class PoisonousWaterPhaseData
{
	public EPoisonousWaterPhase phase;

	public AudioClip audioClip;

	public float spawnDelay;

	public AnimaPropertyData[] animProperties;

	public float phaseDuration = 1f;

	/// <summary>
	/// A value of -1 means no level event is sent for this phase.
	/// </summary>
	public int spawnEventId = -1;
}

public class FPoisonousWaterRoutine : FSkillRoutine
{
	public GameObject lineEffectPrefab;

	public GameObject chestEffectPrefab;

	public PoisonousWaterPhaseData[] phaseList;

	private float phaseDuration = 0.5f;

	private float phaseStartTime;

	private EPoisonousWaterPhase curPhase;

	private GameObject lineEffect;

	private GameObject chestEffect;

	private float nextDamageTime;

	/// <summary>
	/// During ATTACK, damage repeats every second. With an ATTACK phaseDuration of 3, the target is
	/// hit about three times, depending on frame timing.
	/// </summary>
	private float damageInterval = 1f;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.lineEffectPrefab = null;
		this.chestEffectPrefab = null;
		this.lineEffect = null;
		this.chestEffect = null;
		for (int i = 0; i < this.phaseList.Length; i++)
		{
			Resources.UnloadAsset(this.phaseList[i].audioClip);
			this.phaseList[i].audioClip = null;
		}
	}

	public override bool IsInSkillState()
	{
		// Counts as busy while either a phase is set or the skill is flagged running.
		return this.curPhase != EPoisonousWaterPhase.PHASE_NONE || this.bRunning;
	}

	protected override void Update()
	{
		base.Update();
		if (!this.bRunning)
		{
			return;
		}
		// Damage needs a live target that holds an FPawn somewhere in its children. Each hit is
		// applied locally and also reported to the server.
		if (this.curPhase == EPoisonousWaterPhase.PHASE_ATTACK && UnityEngine.Time.time > this.nextDamageTime && this.skillTarget != null)
		{
			this.nextDamageTime = UnityEngine.Time.time + this.damageInterval;
			FPawn targetPawn = this.skillTarget.GetComponentInChildren<FPawn>();
			if (targetPawn)
			{
				targetPawn.TakeDamage(this.skillValue, this.ownerPawn, Vector3.zero, Vector3.zero, DamageType.DAMAGETYPE_POISON, 0f);
				LanleNix.SkillEffect.SendSkillResult(this.ownerPawn, targetPawn, this.skillId, this.skillValue, DamageType.DAMAGETYPE_POISON);
			}
		}
		// Phase timing runs separately from the damage ticks; when a phase expires, OnPhaseEnd
		// moves the state machine on.
		if (UnityEngine.Time.time > this.phaseStartTime + this.phaseDuration)
		{
			this.OnPhaseEnd();
		}
	}

	private void OnPhaseEnd()
	{
		switch (this.curPhase)
		{
		case EPoisonousWaterPhase.PHASE_NONE:
			this.curPhase = EPoisonousWaterPhase.PHASE_PRE;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EPoisonousWaterPhase.PHASE_PRE:
			this.DoAttack();
			this.curPhase = EPoisonousWaterPhase.PHASE_ATTACK;
			this.SetNextPhaseProperty((int)this.curPhase);
			break;
		case EPoisonousWaterPhase.PHASE_ATTACK:
			this.StopSkill();
			break;
		}
	}

	private void SetNextPhaseProperty(int phaseIndex)
	{
		PoisonousWaterPhaseData poisonousWaterPhaseData = null;
		EPoisonousWaterPhase ePoisonousWaterPhase = (EPoisonousWaterPhase)phaseIndex;
		// Entries are matched by their phase field, so phaseList can be in any order. The first
		// match wins.
		for (int i = 0; i < this.phaseList.Length; i++)
		{
			if (this.phaseList[i].phase == ePoisonousWaterPhase)
			{
				poisonousWaterPhaseData = this.phaseList[i];
				break;
			}
		}
		// If no entry matches, phaseDuration and phaseStartTime keep their previous values.
		if (poisonousWaterPhaseData == null)
		{
			return;
		}
		this.phaseDuration = poisonousWaterPhaseData.phaseDuration;
		if (this.ownerPawn != null && poisonousWaterPhaseData.audioClip != null)
		{
			this.ownerPawn.audio.PlayOneShot(poisonousWaterPhaseData.audioClip);
		}
		if (poisonousWaterPhaseData.spawnEventId != -1)
		{
			// Invoke calls SpawnSoldier by name after spawnDelay seconds, so renaming that method
			// breaks the call silently.
			base.Invoke("SpawnSoldier", poisonousWaterPhaseData.spawnDelay);
		}
		this.phaseStartTime = UnityEngine.Time.time;
		// Animator parameters are skipped when there is no animator, but the timer and sound above
		// still apply.
		if (this.ownerAnimator == null)
		{
			return;
		}
		for (int j = 0; j < poisonousWaterPhaseData.animProperties.Length; j++)
		{
			if (poisonousWaterPhaseData.animProperties[j].propertyType == AnimPropertyType.PROPERTY_TYPE_BOOL)
			{
				this.ownerAnimator.SetBool(poisonousWaterPhaseData.animProperties[j].propertyName, poisonousWaterPhaseData.animProperties[j].boolValue);
			}
			else if (poisonousWaterPhaseData.animProperties[j].propertyType == AnimPropertyType.PROPERTY_TYPE_INT)
			{
				this.ownerAnimator.SetInteger(poisonousWaterPhaseData.animProperties[j].propertyName, poisonousWaterPhaseData.animProperties[j].intValue);
			}
			else
			{
				FDebug.Log("===========Unkown propertyType=" + poisonousWaterPhaseData.animProperties[j].propertyType);
			}
		}
	}

	private void SpawnSoldier()
	{
		// This reads phaseList by index, using the phase value current when the Invoke fires, not
		// by searching the phase field.
		if (this.phaseList[(int)this.curPhase].spawnEventId != -1)
		{
			FGameManager.Instance.GameLevel.SendInLevelEvent(this.phaseList[(int)this.curPhase].spawnEventId, 0);
		}
	}

	public override bool CanUse()
	{
		// Owners with a simulate controller skip the cooldown and range checks. This CanUse does
		// not check bRunning.
		return this.IsSimSkill() || (UnityEngine.Time.time >= this.lastUseSkillTime + this.coolDown && this.IsInSkillRange());
	}

	public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
	{
		if (!this.CanUse())
		{
			return 0f;
		}
		this.skillPosition = destPos;
		this.bRunning = true;
		this.ownerAnimator = animator;
		this.skillTarget = target;
		this.lastUseSkillTime = UnityEngine.Time.time;
		// Zeroing this makes the first damage tick land on the first ATTACK frame.
		this.nextDamageTime = 0f;
		if (this.chestEffectPrefab)
		{
			// The chest effect is parented to the chest socket, so it follows the owner until
			// StopSkill destroys it.
			Transform weponSocketTransform = this.ownerPawn.GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_CHEST);
			this.chestEffect = UnityEngine.Object.Instantiate(this.chestEffectPrefab);
			this.chestEffect.transform.parent = weponSocketTransform;
			this.chestEffect.transform.localPosition = Vector3.zero;
			this.chestEffect.transform.localScale = Vector3.one;
		}
		base.StartSkill(target, animator, destPos);
		this.curPhase = EPoisonousWaterPhase.PHASE_PRE;
		this.SetNextPhaseProperty((int)this.curPhase);
		return this.duration;
	}

	private void DoAttack()
	{
		if (this.lineEffectPrefab && this.skillTarget != null)
		{
			this.lineEffect = UnityEngine.Object.Instantiate(this.lineEffectPrefab);
			Transform weponSocketTransform = this.ownerPawn.GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_CHEST);
			LineRenderer[] lines = this.lineEffect.GetComponentsInChildren<LineRenderer>();
			// Each line is set once, from the chest socket to where the target is now. It does not
			// follow later movement.
			for (int i = 0; i < lines.GetLength(0); i++)
			{
				lines[i].useWorldSpace = true;
				lines[i].SetPosition(0, weponSocketTransform.position);
				lines[i].SetPosition(1, this.skillTarget.transform.position);
			}
		}
	}

	public override bool StopSkill()
	{
		if (!this.bRunning)
		{
			return true;
		}
		this.bRunning = false;
		if (this.lineEffect)
		{
			UnityEngine.Object.Destroy(this.lineEffect);
		}
		if (this.chestEffect)
		{
			UnityEngine.Object.Destroy(this.chestEffect);
		}
		// Applies the entry whose phase equals enum value 0, if there is one, before the state
		// returns to PHASE_NONE.
		this.SetNextPhaseProperty(0);
		this.curPhase = EPoisonousWaterPhase.PHASE_NONE;
		return base.StopSkill();
	}
}
