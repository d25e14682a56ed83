/*
 * Runs the base effect, then has the owner's controller use the skill at skillIndex, and always
 * reports success.
 */
using UnityEngine;
using System;

namespace LanleNix
{
	[Serializable]
	public class SkillEffectUseOldSkill : SkillEffect
	{
		public int skillIndex;

		public override bool Execute (bool isServerNotify = false)
		{
			base.Execute (isServerNotify);

			parentSkill.OwnerPawn.controller.UseSkillByIndex (skillIndex, null);

			return true;
		}
	}
}
