/*
 * Heals the owner alone through the same start, wait-for-stand-up and delayed-action flow as the
 * other skill routines. Healing plays the clip on this component's own audio source and consumes
 * the carried item for human players. It also attaches a newly instantiated effect to the first
 * gun's fire socket, which OnSkillEnd destroys.
 */
using UnityEngine;

public class FVehicleHealingRoutine : FSkillRoutine {

	[Tooltip("技能声音")]
	public AudioClip skillSound;

	[Tooltip("特效")]
	public GameObject effectTemplate;

	/// <summary>
	/// 技能特效
	/// </summary>
	private GameObject healEffect;
	
	
	public override bool IsInSkillState()
	{
		return false;
	}
	
	public override bool IsCanToggleCrouch()
	{
		return true;
	}
	
	/// <summary>
	/// Unlike the other routines, CanUse has no simulated-skill branch, so cooldown and busy checks
	/// always apply.
	/// </summary>
	public override bool CanUse()
	{
		if (effectTemplate == null)
		{
			FDebug.Log("Throw MedicKit fail, healEffectTemplate is null");
			return false;
		}
		
		
		if (Time.time < (lastUseSkillTime + coolDown))
		{
			return false;
		}
		
		if (bWaitingStandUp || bRunning) return false;
		
		return true;
	}
	
    public override float StartSkill(UnityEngine.GameObject target, Animator animator, Vector3 destPos)
	{
		if (bRunning) return 0f;
		if (!CanUse()) return 0f;
		if (isNeedStandUp && !ownerPawn.controller.StandUp()) { bRunning = false; return 0f; }
		
		if (ownerPawn.IsHummanControlled())
		{
			FTaskManager.NotifyUseSkillBy(new FTaskTargetUseSkill(){obj = ownerPawn, skillType = ESkillType.ESkillType_Cure});
		}
		bRunning = true;
		
		this.ownerAnimator = animator;
		this.skillTarget = target;
		base.StartSkill(target, animator, destPos);
		
		if (isNeedStandUp && !ownerPawn.controller.IsStandState())
		{
			// 等待起立，起立后回来继续
			bWaitingStandUp = true;
			return 0f;
		}
		
		DoSkillLogic();
		
		return 0f;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (!bRunning) return;
		
		// 等待起立过程
		if (bWaitingStandUp)
		{
			if (ownerPawn.controller.IsStandState())
			{
				DoSkillLogic();
				bWaitingStandUp = false;
			}
			return;
		}
		
		if (doSkillActionTime > 0 && Time.time > doSkillActionTime)
		{
			HealActionTimer();
		}
		
		if (skillEndTime > 0 && Time.time > skillEndTime)
		{
			OnSkillEnd();
		}
	}
	
	private void DoSkillLogic()
	{
		if (actionDelayDuration < 0.01)
		{
			HealActionTimer();
		}
		else
		{
			doSkillActionTime = Time.time + actionDelayDuration;
		}
		skillEndTime = Time.time + animLength;
	}
	
	/// <summary>
	/// Ends without calling the base version: it clears bRunning itself and destroys the
	/// instantiated effect, which was never taken from a pool.
	/// </summary>
	protected override void OnSkillEnd()
	{
		bRunning = false;
		if (healEffect)
		{
			GameObject.Destroy(healEffect);
		}
	}
	
	/// <summary>
	/// The skill is confirmed before the sound and cooldown. The cooldown starts here, and the
	/// health passed to HealDamage is skillValue, with false as the third argument.
	/// </summary>
	private void HealActionTimer()
	{
		doSkillActionTime = 0;
		
		// 上传技能使用，不需要等待服务器返回，这样坐标值对才是正确的
		SendConfirmSkill(Vector3.zero, 0);
		
		if (skillSound != null && audio != null && FGlobalMiscData.IsPlaySound)
		{
			audio.PlayOneShot(skillSound);
		}
		
		lastUseSkillTime = Time.time;
		
		if (ownerPawn.IsHummanControlled())
		{
			ownerPawn.controller.OnSkillUseTimeChanged(skillId, coolDown);
			FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
		}
		ownerPawn.HealDamage(skillValue, ownerPawn, false);
		
		// The effect needs at least one gun entry and a live gun in slot 0; otherwise the heal
		// still happens, just with no visual.
		if (ownerPawn.weaponManager.guns.GetLength(0) > 0)
		{
			FWeapon gun = ownerPawn.weaponManager.guns[0].gun;
			if (gun)
			{
				healEffect = Instantiate(effectTemplate);
				healEffect.transform.parent = gun.fireSocket;
				healEffect.transform.localPosition = Vector3.zero;
			}
		}
	}
}
