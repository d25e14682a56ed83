/*
 * Links a devourer skill to the zombies it eats. When an EatenZombie spawns, it becomes the skill
 * target, and its AI receives the devourer's eat point. When such a zombie dies by a killer other
 * than the skill owner, the skill is broken, and any waypoint arrival finishes the current skill
 * step.
 */
using UnityEngine;

namespace LanleNix
{
	public class SkillEffectUnitEvent_Devourer : SkillEffectUnitEvent
	{
		public override bool OnUnitSpawnEvent (UnitSpawnEvent unitSpawnEvent)
		{
			if (unitSpawnEvent.identifier == UnitType.EatenZombie) {

				if (parentSkill != null && parentSkill.OwnerPawn != null) {
					// The target is set before the controller is checked, so it is assigned even
					// when the owner's controller is not a devourer.
					parentSkill.skillTarget = unitSpawnEvent.sender;

					FAIController_Devourer devourer = parentSkill.OwnerPawn.controller as FAIController_Devourer;
					if (devourer != null) {
						if (devourer.eatAp != null) {
							FAIController_EatenZombie ai = unitSpawnEvent.sender.GetComponent<FAIController_EatenZombie> ();
							if (ai != null) {
								ai.EatenAttackPos = devourer.eatAp;
							}
						} else {
							// Returns false with the skill target already assigned.
							FDebug.LogError ("FAIController_Devourer this.eatAp == null");
							return false;
						}
					}
				}
			}

			return false;
		}

		public override bool OnUnitDiedEvent (UnitDiedEvent unitDiedEvent)
		{
			if (unitDiedEvent.identifier == UnitType.EatenZombie && parentSkill != null) {

				FPawn pawn = unitDiedEvent.sender.GetComponentInChildren<FPawn> ();
				// A death caused by the skill owner itself leaves the skill running.
				if (pawn != null && pawn.Killer != parentSkill.OwnerPawn) {
					return parentSkill.Break ();
				}
			}

			return false;
		}

		public override bool OnUnitArriveWaypointEvent (UnitArriveWayPointEvent unitArriveWaypointEvent)
		{
			if (parentSkill != null) {
				// No sender check is made, so any unit arriving at any waypoint advances the step.
				return parentSkill.FinishCurrentStep ();
			}
			return false;
		}

		/// <summary>
		/// Overridden with an empty body, so this effect has no per-frame work.
		/// </summary>
		public override void Update ()
		{
		}
	}
}
