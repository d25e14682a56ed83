/*
 * Runs an airstrike skill. StartSkill checks CanUse, sends the start message and lets DoSkillLogic
 * either fire the action at once or schedule it for doSkillActionTime. HealActionTimer does the
 * action: it confirms the skill, plays the sound, starts the cooldown, uses up one carried item
 * for human owners and spawns the effect with the plane showing and the explosion hidden. Update
 * then waits for flyTimeEnd, reveals the explosion, damages every hostile FPawn in the scene and
 * sends the results. When skillEndTime passes, OnSkillEnd destroys the effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FNuclearRoutine : FSkillRoutine
{
	[Tooltip("技能特效")]
	public GameObject effectPrefab;

	[Tooltip("技能音效")]
	public AudioClip skillSound;

	[Tooltip("飞机飞行时间")]
	public float flyTime = 2f;

	private GameObject effect;

	private float flyTimeEnd;

	private string planePath = "Internal/planegroup";

	private string explosionPath = "Internal/Explosion_baozha";

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.effectPrefab = null;
		this.effect = null;
		// The sound clip is released through Resources, so skillSound must be an asset loaded from
		// Resources and not one shared with other live objects.
		Resources.UnloadAsset(this.skillSound);
		this.skillSound = null;
	}

	public override bool IsInSkillState()
	{
		return false;
	}

	public override bool IsCanToggleCrouch()
	{
		return true;
	}

	public override bool CanUse()
	{
		// Only human-controlled owners need a carried item (count above zero). Every owner must
		// also be past the cooldown.
		return (!this.ownerPawn.IsHummanControlled() || FGlobalPlayerData.Instance.GetCanUseItemCount(this.itemResId) > 0) && UnityEngine.Time.time >= this.lastUseSkillTime + this.coolDown;
	}

	public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
	{
		// A second start while the skill is already running is refused with 0.
		if (this.bRunning || !this.CanUse())
		{
			return 0f;
		}
		this.bRunning = true;
		this.ownerAnimator = animator;
		this.skillTarget = target;
		base.StartSkill(target, animator, destPos);
		this.DoSkillLogic();
		return this.duration;
	}

	protected override void Update()
	{
		base.Update();
		if (!this.bRunning)
		{
			return;
		}
		// The explosion must come before skillEndTime. Once OnSkillEnd clears bRunning, Update
		// returns early and the damage never fires. For example, a start at t=10 with
		// actionDelayDuration 0.3, flyTime 2 and duration 5 explodes at 12.3 and ends at 15.
		if (this.flyTimeEnd > 0f && UnityEngine.Time.time > this.flyTimeEnd)
		{
			// Zeroing the timer makes the damage pass run only once per use.
			this.flyTimeEnd = 0f;
			if (this.effect)
			{
				Transform explosion = this.effect.transform.FindChild(this.explosionPath);
				if (explosion)
				{
					explosion.gameObject.SetActive(true);
				}
			}
			List<CSMatchSkillResultData> skillResults = new List<CSMatchSkillResultData>();
			FPawn[] pawns = UnityEngine.Object.FindObjectsOfType<FPawn>();
			for (int i = 0; i < pawns.Length; i++)
			{
				// Pawns with teamNum 255 and pawns on the owner's team are skipped. Each other
				// pawn takes skillValue once, however far away it is.
				if (pawns[i].teamNum != 255 && pawns[i].teamNum != this.ownerPawn.teamNum)
				{
					pawns[i].TakeDamage(this.skillValue, this.ownerPawn, pawns[i].transform.position, Vector3.zero, DamageType.DAMAGETYPE_BULLET, 0f);
					CSMatchSkillResultData cSMatchSkillResultData = new CSMatchSkillResultData();
					cSMatchSkillResultData.iTargetId = pawns[i].GetID();
					// The reported damage and kill flag are read after TakeDamage, so bKilled
					// reflects this hit.
					cSMatchSkillResultData.iDamage = pawns[i].GetFinalDamage(this.skillValue, DamageType.DAMAGETYPE_BULLET, null, 0f);
					cSMatchSkillResultData.bKilled = (byte)(pawns[i].isDead ? 1 : 0);
					Utility.ToProtoPos(cSMatchSkillResultData.stPosition, pawns[i].GetHeadPostion());
					skillResults.Add(cSMatchSkillResultData);
				}
			}
			// Without a controller and action sender, damage is still applied locally but no
			// result is sent.
			if (this.ownerPawn.controller != null && this.ownerPawn.controller.actionSender != null)
			{
				this.ownerPawn.controller.actionSender.SendSkillResult(this.skillId, CSDamageType.CS_DAMAGE_TYPE_BULLET, skillResults, this.ownerPawn.transform.position, 1);
				FDebug.Log("DamageType: DAMAGETYPE_BULLET  cout: " + skillResults.Count);
			}
		}
		if (this.doSkillActionTime > 0f && UnityEngine.Time.time > this.doSkillActionTime)
		{
			this.HealActionTimer();
		}
		if (this.skillEndTime > 0f && UnityEngine.Time.time > this.skillEndTime)
		{
			this.OnSkillEnd();
		}
	}

	private void DoSkillLogic()
	{
		// Delays under 0.01 s fire the action in the same call instead of waiting for the next
		// Update.
		if (this.actionDelayDuration < 0.01f)
		{
			this.HealActionTimer();
		}
		else
		{
			this.doSkillActionTime = UnityEngine.Time.time + this.actionDelayDuration;
		}
		this.skillEndTime = UnityEngine.Time.time + this.duration;
	}

	protected override void OnSkillEnd()
	{
		this.bRunning = false;
		if (this.effect)
		{
			UnityEngine.Object.Destroy(this.effect.gameObject);
		}
	}

	private void HealActionTimer()
	{
		this.doSkillActionTime = 0f;
		this.SendConfirmSkill(Vector3.zero, 0);
		if (this.skillSound != null && base.audio != null && FGlobalMiscData.IsPlaySound)
		{
			base.audio.PlayOneShot(this.skillSound);
		}
		this.lastUseSkillTime = UnityEngine.Time.time;
		// The cooldown and the flight timer both start at the action, not at StartSkill.
		this.flyTimeEnd = UnityEngine.Time.time + this.flyTime;
		if (this.ownerPawn.IsHummanControlled())
		{
			this.ownerPawn.controller.OnSkillUseTimeChanged(this.skillId, this.coolDown);
			FGlobalPlayerData.Instance.RemoveCarriedItem(this.itemResId, 1);
		}
		// The effect is placed at the owner with the owner's rotation. Its explosion child is
		// hidden here and shown only when the flight time runs out.
		if (this.effectPrefab)
		{
			this.effect = UnityEngine.Object.Instantiate(this.effectPrefab);
			this.effect.transform.position = this.ownerPawn.transform.position;
			Quaternion rotation = this.ownerPawn.transform.rotation;
			this.effect.transform.rotation = rotation;
			Transform plane = this.effect.transform.FindChild(this.planePath);
			if (plane)
			{
				plane.gameObject.SetActive(true);
			}
			Transform explosion = this.effect.transform.FindChild(this.explosionPath);
			if (explosion)
			{
				explosion.gameObject.SetActive(false);
			}
		}
	}
}
