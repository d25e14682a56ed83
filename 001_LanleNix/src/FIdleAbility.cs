/*
 * Idle behavior that looks for the nearest enemy on each Update and queues follow-up abilities on
 * the controller when it is an FNetController. If any of the four skill slots has the enemy in
 * range, it queues a rotate and then a skill use and returns Failure. If none does, it looks up
 * the enemy's current bunker, queues a move to a free melee point and again returns Failure. In
 * every other case it keeps returning Running.
 */
using UnityEngine;
using protocol;


public class FIdleAbility : FAbility
{
	public FIdleAbility(FAIController c) : base(c)
	{
	}
	
	public override bool Init(FAbilityParam in_param)
	{
		return true;
	}
	
	public override bool Start()
	{
		return true;
	}

	public override ERunningState Update()
	{
		GameObject nearEnemy = Controller.SeekEnemy();

		if (nearEnemy != null)
		{
			FController nearEnemyController = nearEnemy.GetComponent<FController>();
			if (nearEnemyController != null && nearEnemyController.MyPawn != null)
			{
				bool isCanUseSkill = false;

				// Every slot from 0 to 3 is checked without stopping at the first match, so each
				// slot in range queues its own rotate and skill pair.
				for (int skillIndex = 0; skillIndex < 4; ++skillIndex)
				{
					float skillRange = Controller.GetSkillRangeByIndex(skillIndex);

					// Compares squared values; a range of 5 accepts a squared distance under 25.
					float distanceSqu = Vector3.SqrMagnitude(Controller.transform.position - nearEnemy.transform.position);

					if (distanceSqu < skillRange * skillRange)
					{
                        FNetController netCtrl = Controller as FNetController;

                        if (netCtrl != null)
                        {
                            FRotateToTargetParam rotateParam = new FRotateToTargetParam();
                            rotateParam.type = FNetController.EAbilityType.RotateToTarget;
                            rotateParam.target = nearEnemyController.MyPawn;
                            
                            netCtrl.PushAbility(rotateParam);

                            FUseSkillParam useSkillParam = new FUseSkillParam();
                            useSkillParam.type = FNetController.EAbilityType.UseSkill;
                            useSkillParam.skillIndex = skillIndex;
                            // Range was already tested above, and the queued skill is told not to
                            // test it again.
                            useSkillParam.checkRange = false;
                            useSkillParam.target = nearEnemyController.MyPawn;
                            
                            netCtrl.PushAbility(useSkillParam);
                            isCanUseSkill = true;
                        }
					}
				}

				if ( ! isCanUseSkill)
				{
					FBunker bunker = null;

					// Only the three listed controller kinds supply a current bunker. For any
					// other kind the bunker stays null and the ability keeps Running.
					if (nearEnemyController is FPlayerController)
					{
						FPlayerController temp = nearEnemyController as FPlayerController;
						
						if (temp != null)
						{
							bunker = temp.CurBunker;
						}
					}
                    else if (nearEnemyController is FSimulateController)
                    {
                        FSimulateController temp = nearEnemyController as FSimulateController;

                        if (temp != null)
						{
							bunker = temp.CurBunker;
						}
                    }
                    else if (nearEnemyController is FOfflinePlayerAIController)
                    {
                        FOfflinePlayerAIController temp = nearEnemyController as FOfflinePlayerAIController;
                        if (temp != null)
                        {
                            bunker = temp.CurBunker;
                        }
                    }

					if (bunker != null)
					{
						float melleSkillRange = Controller.GetSkillRangeByIndex(0);

						// Asks the bunker for a free melee point within 80% of slot 0's range; for
						// example, a range of 2 gives 1.6.
						FMeleeAttackPoint point = bunker.GetUnoccupiedMeleeAttackPoint(Controller.gameObject, nearEnemy, melleSkillRange * 0.8f);

						if (point != null)
						{
							FMovePosParam meleeMoveParam = new FMovePosParam();
							meleeMoveParam.type = FNetController.EAbilityType.MovePos;
							meleeMoveParam.destPos = point.transform.position;
							// A timeLimit of -1 is passed, the same value as FMovePathParam's
							// default.
							meleeMoveParam.timeLimit = -1f;
							meleeMoveParam.moveSpeed = Controller.GetMoveSpeed();

							FNetController netCtrl = Controller as FNetController;
							if (netCtrl != null)
							{
								netCtrl.PushAbility(meleeMoveParam);
							}

							// Failure is returned once a point is found, even when the controller
							// is not an FNetController and nothing was queued.
							return ERunningState.Failure;
						}
					}
				}
				else
				{
					return ERunningState.Failure;
				}
            }
		}

		return ERunningState.Running;
	}
}
