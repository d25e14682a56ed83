/*
 * Turns an object created earlier by the same skill into an assisting turret that picks its own
 * targets and fires with the skill's damage. Execute takes the created object from skillEnv,
 * configures its pawn and mercenary controller, and caches both in fields. Update then runs every
 * frame until Finished sets bEffectFinished; it picks a new enemy whenever the current one is
 * missing or dead, and starts fire when the weapon is idle. Finished stops firing and clears the
 * turret flag; if the owner has died, it also removes the created objects from skillEnv. PVP and
 * PVE differ in the enemy source, aim limits and hit percentage.
 */
using UnityEngine;
using tdrStruct;
using System.Collections.Generic;

namespace LanleNix
{
    public class SkillEffectFortAttack : SkillEffect
    {
        public Vector3 posOffset = Vector3.zero;

        /// <summary>
        /// Set by Finished so that later Update calls return at once; Execute resets it to false.
        /// </summary>
        protected bool bEffectFinished = false;
        /// <summary>
        /// Last enemy reported to the server in PVP; a target change is sent only when the newly
        /// chosen enemy differs from it.
        /// </summary>
        protected FPawn targetPawn = null;
        protected FPawn forkPawn = null;
        protected FMercenaryController mercenaryCtrl = null;
        /// <summary>
        /// Cached in Execute; Update stops the turret's weapon while this camera is missing or
        /// disabled.
        /// </summary>
        private Camera mainCamera;

        public SkillEffectFortAttack()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            //PVP中由于旧的临时掩蔽单位(outdated DeformTurret)会在后面频繁重置Attack目标,导致新单位直接死亡!
            GameObject curCreatedObject = parentSkill.skillEnv.lastCreateObject;
            if (FGlobalMiscData.Instance.IsPVPMode() == true)
            {
                //新的临时掩蔽单位(new DeformTurret)还没有在SkillEffectAddLife::OnTimer创建好,所以先保存为tempCreateObject
                curCreatedObject = parentSkill.skillEnv.tempCreateObject;
            }

            if (curCreatedObject == null)
            {
                FDebug.LogForDebug("SkillEffectFortAttack Execute failed, lastCreateObject=" + parentSkill.skillEnv.lastCreateObject + ",tempCreateObject=" + parentSkill.skillEnv.tempCreateObject);
                return false;
            }

            forkPawn = curCreatedObject.GetComponentInChildren<FPawn>();
            // A turret pawn without a controller is left unconfigured.
            if (forkPawn && forkPawn.controller)
            {
                forkPawn.ParentPawn = parentSkill.OwnerPawn;
                forkPawn.SetIsTransformedTurret(true);
                // The cast gives null when the controller is not a mercenary controller, and
                // Update then skips all targeting and firing.
                mercenaryCtrl = forkPawn.controller as FMercenaryController;

                if (mercenaryCtrl)
                {
                    mercenaryCtrl.mercenaryType = EMercenaryType.Assist;
                    // This default is overwritten in both branches below. PVP turrets face and
                    // follow their target with aim angles 89 and 45. PVE turrets use 90 and 90 and
                    // do not follow.
                    mercenaryCtrl.SetNeedFollowTarget(false);

                    if (FGlobalMiscData.Instance.IsPVPMode())
                    {
                        mercenaryCtrl.IsFaceToTarget = true;
                        mercenaryCtrl.SetRangeAimAngleX(89.0f);
                        mercenaryCtrl.SetRangeAimAngleY(45.0f);
                        mercenaryCtrl.SetNeedFollowTarget(true);
                    }
                    else
                    {
                        mercenaryCtrl.SetRangeAimAngleX(90.0f);
                        mercenaryCtrl.SetRangeAimAngleY(90.0f);
                        mercenaryCtrl.SetNeedFollowTarget(false);
                    }
                }
                // Copying the owner's team number puts the turret on the owner's side for
                // team-based enemy searches.
                forkPawn.teamNum = parentSkill.OwnerPawn.teamNum;

                if (forkPawn.weaponManager && forkPawn.weaponManager.currentWeapon)
                {
                    // If the turret shares the local player's team, its shots are set to ignore
                    // the player; otherwise, including when the local player has no pawn, they are
                    // set to ignore bots.
                    if (FPlayerController.Instance.MyPawn && forkPawn.teamNum == FPlayerController.Instance.MyPawn.teamNum)
                    {
                        forkPawn.weaponManager.currentWeapon.SetIgnoreHitPlayer();
                    }
                    else
                    {
                        forkPawn.weaponManager.currentWeapon.SetIgnoreHitBot();
                    }
                }
            }

            bEffectFinished = false;

            mainCamera = Camera.main;

            return true;
        }

        public override void Update()
        {
            if (bEffectFinished)
            {
                return;
            }

            if (forkPawn == null || mercenaryCtrl == null)
            {
                return;
            }

            base.Update();

            GameObject closedTargetObject = null;

            // A new target is sought only when the current one is gone or dead; otherwise the
            // stored curAttackTarget is applied as the enemy again.
            if (mercenaryCtrl.CurAttackPawn == null || mercenaryCtrl.CurAttackPawn.isDead == true)
            {
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    List<FPawn> pawnList = new List<FPawn>();
                    // The PVP search uses the first entry of the returned list, with 3 as the
                    // final argument. An empty list leaves closedTargetObject null, which clears
                    // the turret's target below.
                    FMatchMsgDispatcher.FindEnemey(pawnList, parentSkill.OwnerPawn.teamNum, 3);

                    if (pawnList.Count > 0)
                    {
                        FPawn closedTargetPawn = pawnList[0];
                        closedTargetObject = closedTargetPawn.gameObject;
                        //PVP玩法中,包含TargetChange会话
                        if (closedTargetPawn != targetPawn)
                        {
                            targetPawn = closedTargetPawn;
                            // The change-target request goes out only on an actual change, and
                            // only when the owner's controller has an action sender.
                            if (parentSkill.OwnerPawn.controller.actionSender != null)
                            {
                                parentSkill.OwnerPawn.controller.actionSender.SendChangeTargetReq(forkPawn, targetPawn.GetID());
                            }
                        }
                    }
                }
                else
                {
                    //PVP中,mercenaryCtrl.SeekEnemy()会对BotList和VehicleList中所有单位执行计算操作,严重耗PP!
                    closedTargetObject = mercenaryCtrl.SeekEnemy();
                }

                mercenaryCtrl.curAttackTarget = closedTargetObject;
                mercenaryCtrl.SetEnemy(closedTargetObject);
            }
            else
            {
                mercenaryCtrl.SetEnemy(mercenaryCtrl.curAttackTarget);
            }

            FWeapon weapon = forkPawn.weaponManager.currentWeapon;
            if (weapon != null)
            {
                // With no active main camera, the weapon is stopped every frame whatever the
                // target.
                if (mainCamera == null || mainCamera.enabled == false)
                {
                    weapon.StopFire(false);
                }
                else if (mercenaryCtrl.curAttackTarget != null && mercenaryCtrl.CurAttackPawn != null && mercenaryCtrl.CurAttackPawn.isDead == false)
                {
                    // Fire is started only when the weapon is neither reloading nor already
                    // firing, so StartFire is not issued again every frame during a burst.
                    if (weapon.Reloading == false && weapon.IsFiring() == false)
                    {
                        mercenaryCtrl.SwitchState(FAIController.EAIState.AIState_Shooting);

                        // Hit percentage is 30 in PVP and 10000 in PVE; damage is refreshed from
                        // skillValue before each start of fire.
                        if (FGlobalMiscData.Instance.IsPVPMode())
                        {
                            weapon.SetBotHitPercent(30);
                        }
                        else
                        {
                            weapon.SetBotHitPercent(10000);
                        }
                        weapon.damage = parentSkill.skillEnv.skillValue;
                        mercenaryCtrl.StartFire();
                    }
                }
            }
        }

        public override void Finished()
        {
            // Setting this first keeps Update from starting fire again after the stop calls below.
            bEffectFinished = true;

            if (mercenaryCtrl != null)
            {
                mercenaryCtrl.StopFire();
                mercenaryCtrl.SwitchState(FAIController.EAIState.AIState_None);
            }

            if (forkPawn)
            {
                forkPawn.SetIsTransformedTurret(false);
                FWeapon weapon = forkPawn.weaponManager.currentWeapon;
                if (weapon != null)
                {
                    weapon.StopFire(false);
                }
            }

            // Note : 技能释放者死亡的情况下移除子弹药库
            if (parentSkill != null && parentSkill.OwnerPawn != null && parentSkill.OwnerPawn.IsDied())
            {
                // The created objects are removed only when the owner is dead; otherwise they stay
                // referenced in skillEnv after the effect ends.
                if (parentSkill.skillEnv.lastCreateObject != null)
                {
                    GameObject.Destroy(parentSkill.skillEnv.lastCreateObject);
                    parentSkill.skillEnv.lastCreateObject = null;
                }

                if (parentSkill.skillEnv.tempCreateObject != null)
                {
                    // With the PVP unit pool disabled the object is destroyed. Otherwise it is
                    // despawned through DespawnDeformTurret when it carries an FController, or
                    // through the generic unit-pool despawn with 2 as the limit argument.
                    if (FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL == true)
                    {
                        GameObject.Destroy(parentSkill.skillEnv.tempCreateObject);
                    }
                    else
                    {
                        FController ctrl = parentSkill.skillEnv.tempCreateObject.GetComponent<FController>();
                        if (ctrl != null)
                        {
                            FPVPUtil.DespawnDeformTurret(ctrl);
                        }
                        else
                        {
                            FPoolUtils.LimitMaxInactiveDespawn(parentSkill.skillEnv.tempCreateObject, EPoolType.Unit, 2);
                        }
                    }
                    parentSkill.skillEnv.tempCreateObject = null;
                }
            }

            // Clearing the target means the next PVP choice after a new Execute always counts as a
            // change and sends a request.
            targetPawn = null;
            mainCamera = null;

            base.Finished();
        }
    }
} // end of namespace LanleNix
