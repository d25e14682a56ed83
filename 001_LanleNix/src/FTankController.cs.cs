/*
 * A vehicle controller for a tank that fires its skill in slot 0 through a child cannon. The base
 * skill loop asks UpdateAutoSkill to aim the cannon and fire once aiming is done. The
 * fire-animation notifications are emptied out.
 */
using UnityEngine;

public class FTankController : FVehicleController
{
	protected FVehicleTankCannon myCannon;

	public override void Awake()
	{
		base.Awake();
		this.myCannon = base.transform.GetComponentInChildren<FVehicleTankCannon>();
	}

	protected override bool IsAutoSkillCanUse()
	{
		return base.CanUseSkillByIndex(0);
	}

	/// <summary>
	/// Returns true only on the call that uses skill 0, which lets the base record the finish time.
	/// While the skill is usable but the cannon is still aiming, it returns false and keeps
	/// isInAutoSkillDuration true.
	/// </summary>
	protected override bool UpdateAutoSkill()
	{
		if (this.myCannon != null)
		{
			if (base.CanUseSkillByIndex(0))
			{
				this.isInAutoSkillDuration = true;
				if (!this.myCannon.NeedAimToEnemy)
				{
					this.myCannon.NeedAimToEnemy = true;
				}
				// Skill 0 is fired at _skillTarget only once the cannon no longer reports
				// IsAiming. Aiming is then switched off.
				if (!this.myCannon.IsAiming && base.CanUseSkillByIndex(0))
				{
					this.UseSkillByIndex(0, this._skillTarget);
					this.myCannon.NeedAimToEnemy = false;
					this.isInAutoSkillDuration = false;
					return true;
				}
			}
			else
			{
				this.isInAutoSkillDuration = false;
			}
		}
		return false;
	}

	public override void NotifyStartFire(bool bLoopFireAnim)
	{
	}

	public override void NotifyStopFire()
	{
	}
}
