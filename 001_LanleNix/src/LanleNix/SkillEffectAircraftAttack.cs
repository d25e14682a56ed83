/*
 * Runs a summoned pawn, the one found under the skill's last created object, as an auto-firing
 * unit until the effect finishes. Execute reads a hit percent from the skill and summon tables. It
 * also sets up the pawn's FMercenaryController: 90-degree aim ranges, no following, the owner's
 * bunker and the owner's team. Each Update picks a new target when the current one is gone or
 * dead, and turns toward it when its direction shifts by more than 5 degrees. It starts firing
 * when the weapon is idle, and for player owners it draws an aim line while turning. Finished
 * stops firing and sets a flag that makes Update do nothing.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 战机攻击技能
    /// 
    /// </summary>
    public class SkillEffectAircraftAttack : SkillEffect
    {
        protected FPawn targetPawn;
        /// <summary>
        /// The summoned pawn; every Update step returns early while it, its controller or its
        /// weaponManager is missing.
        /// </summary>
        protected FPawn forkPawn;
        protected FMercenaryController mercenaryCtrl;
        /// <summary>
        /// Set by Finished and cleared by Execute; while true, Update returns before doing
        /// anything.
        /// </summary>
        private bool bFinished = false;
        protected bool isInUpdateRotation = false;
        private Quaternion targetRotation = new Quaternion();

        /// <summary>
        /// Direction to the target at the last retarget; each frame's new direction is compared
        /// with it for the 5-degree test.
        /// </summary>
        private Vector3 attackTargetDir = Vector3.zero;
        protected FPawn attackPawn;
        /// <summary>
        /// Execute overwrites it with 100 × fHitPercent when both table records exist, otherwise it
        /// keeps its current value; Update truncates it to int, so 0.755 gives 75.5 and then 75.
        /// </summary>
        public float hitPercent = 100 * 100 ;
        public override bool Execute(bool isServerNotify = false)
        {
            // Returns false when the skill, its created object or its owner is missing;
            // base.Execute is not called in this method.
            if (null == parentSkill || null == parentSkill.skillEnv.lastCreateObject || null == parentSkill.OwnerPawn)
                return false;

            // Resetting these lets a reused effect instance start turning and updating again.
            isInUpdateRotation = false;
            bFinished = false;

            tdrStruct.ResSkillBase skilldata = FTableMgr.Instance.skillBaseTable.FindRecord(parentSkill.skillId);
            if (skilldata != null)
            {
                // The hit percent comes from the summon record that the skill record names through
                // iSummonID.
                tdrStruct.ResLansquenetBase data = FTableMgr.Instance.lansquenetBaseTable.FindRecord(skilldata.iSummonID);
                if (data != null)
                {
                    hitPercent = 100 * data.fHitPercent;
                }
            }
 
            forkPawn = parentSkill.skillEnv.lastCreateObject.GetComponentInChildren<FPawn>();
            if (forkPawn && forkPawn.controller)
            {
                // Links the summoned pawn back to the skill owner.
                forkPawn.ParentPawn = parentSkill.OwnerPawn;
                mercenaryCtrl = forkPawn.controller as FMercenaryController;
                if (mercenaryCtrl)
                {
                    mercenaryCtrl.SetRangeAimAngleX(90);
                    mercenaryCtrl.SetRangeAimAngleY(90);
                    mercenaryCtrl.mercenaryType = EMercenaryType.None;
                    // mercenaryType None and no target following keep the summon stationary while
                    // it shoots.
                    mercenaryCtrl.SetNeedFollowTarget(false);

                    // The bunker is taken from whichever controller type the owner has: player or
                    // simulated.
                    FPlayerController PlayerController = parentSkill.OwnerPawn.controller as FPlayerController;
                    if ( PlayerController != null )
                    {
                        mercenaryCtrl.curAttackingBunker = PlayerController.CurBunker.gameObject;
                    }

                    FSimulateController SimController = parentSkill.OwnerPawn.controller as FSimulateController;
                    if ( SimController != null )
                    {
                        mercenaryCtrl.curAttackingBunker = SimController.CurBunker.gameObject;
                        // Only for a simulated owner, its controller's actionSender is cleared
                        // here.
                        SimController.actionSender = null;
                    }
                }
                // The summon shares the owner's team number.
                forkPawn.teamNum = parentSkill.OwnerPawn.teamNum;
                // SetHitBot runs only when the summon is on the local player's team.
                if (forkPawn.weaponManager && forkPawn.weaponManager.currentWeapon && FPlayerController.Instance.MyPawn
                    && forkPawn.teamNum == FPlayerController.Instance.MyPawn.teamNum)
                {
                    forkPawn.weaponManager.currentWeapon.SetHitBot();
                }
            }

            return true;
        }

        public override void Update()
        {
            if (bFinished)
            {
                return;
            }

            // base.Update runs only while the effect is not finished.
            base.Update();

            if (forkPawn == null || mercenaryCtrl == null || forkPawn.weaponManager == null)
                return;

            FWeapon curWeapon = forkPawn.weaponManager.currentWeapon;

            if (curWeapon == null)
                return;

            // In a team game, a controller whose CharactorId is 0 never fires.
            if (FGlobalMiscData.Instance.IsTeamGame() && mercenaryCtrl.CharactorId == 0)
            {
                curWeapon.StopFire();
                return;
            }

            //先选取下一个需要攻击的目标
            GameObject attackTarget = null;
            // A new target is chosen only when there is no current attack pawn or it is dead. If
            // SeekEnemy finds nothing, attackTargetDir keeps its previous value.
            if (mercenaryCtrl.CurAttackPawn == null || mercenaryCtrl.CurAttackPawn.isDead )
            {
                attackTarget = mercenaryCtrl.SeekEnemy();
                mercenaryCtrl.curAttackTarget = attackTarget;
                mercenaryCtrl.SetEnemy(attackTarget);
                if (attackTarget)
                {
                    attackTargetDir = attackTarget.transform.position - mercenaryCtrl.transform.position;
                }
                targetRotation = Quaternion.LookRotation(attackTargetDir);
                isInUpdateRotation = true;
                attackPawn = mercenaryCtrl.CurAttackPawn;
            }
            else
            {
                if (mercenaryCtrl.curAttackTarget)
                {
                    Vector3 newAttackTargetDir = mercenaryCtrl.curAttackTarget.transform.position - mercenaryCtrl.transform.position;
                    float angle = Vector3.Angle(newAttackTargetDir, attackTargetDir);
                    // Only changes of more than 5 degrees restart the turn, so small target
                    // movement does not reset the rotation goal each frame.
                    if (angle > 5)//偏移大于5度
                    {
                        targetRotation = Quaternion.LookRotation(mercenaryCtrl.curAttackTarget.transform.position - mercenaryCtrl.transform.position);
                        isInUpdateRotation = true;
                        attackTargetDir = newAttackTargetDir;
                    }
                }
                
                // The current target is given to SetEnemy again on every frame.
                mercenaryCtrl.SetEnemy(mercenaryCtrl.curAttackTarget);
            }

            //如果之前有目标，就绑定在上面
            if (mercenaryCtrl.curAttackTarget != null && mercenaryCtrl.CurAttackPawn != null && !mercenaryCtrl.CurAttackPawn.isDead)
            {
                // Without an enabled main camera the summon stops firing.
                if (Camera.main == null || Camera.main.enabled == false)
                {
                    mercenaryCtrl.StopFire();
                }
                else if ( ! curWeapon.Reloading && ( ! curWeapon.IsFiring()) )
                {
                    // Firing starts only when the weapon is neither reloading nor firing. Each
                    // start sets the hit percent and takes the damage from the skill's current
                    // skillValue.
                    mercenaryCtrl.SwitchState(FAIController.EAIState.AIState_Shooting);
                    curWeapon.SetBotHitPercent((int)hitPercent);
                    curWeapon.damage = parentSkill.skillEnv.skillValue;
                    mercenaryCtrl.StartFire();
                }
            }

            // Slerp with t = 3 × deltaTime moves the rotation part of the way each frame; at 60
            // frames per second t is 0.05, so about 5% of the remaining angle is covered.
            if (isInUpdateRotation)
            {
                // 实现旋转
                mercenaryCtrl.transform.rotation = Quaternion.Slerp(
                        mercenaryCtrl.transform.rotation, targetRotation, 3f * Time.deltaTime);

                // The turn stops once Unity's quaternion equality counts the rotations as equal;
                // that test allows a small tolerance.
                if (mercenaryCtrl.transform.rotation == targetRotation)
                {
                    isInUpdateRotation = false;
                }

                // The aim line starts at the fire socket, or at the weapon itself if there is
                // none.
                Vector3 firePoint = new Vector3();
                if (curWeapon.fireSocket)
                {
                    firePoint = curWeapon.fireSocket.position;
                }
                else
                {
                    firePoint = curWeapon.transform.position;
                }
                
                Vector3 fireForward = curWeapon.fireSocket ? curWeapon.fireSocket.forward : curWeapon.transform.forward;
                // The line ends 30 units ahead along the weapon's forward, or at the attack pawn's
                // eye position when there is one.
                Vector3 endPoint = firePoint + fireForward * 30;
                if (mercenaryCtrl.CurAttackPawn != null)
                {
                    endPoint = mercenaryCtrl.CurAttackPawn.GetEyePosition();
                }

                FMercenaryController_AirCraft airCraft = mercenaryCtrl as FMercenaryController_AirCraft;
                // The aim line is drawn only while turning, only for an aircraft controller, and
                // only when the owner is player-controlled.
                if (airCraft && parentSkill.OwnerPawn && ( parentSkill.OwnerPawn.controller is FPlayerController ))
                {
                    airCraft.UpdateAimLineRender(firePoint, endPoint);
                }
            }
        }

        public override void Finished()
        {
            // The flag is set before stopping, so any later Update returns at once; the controller
            // then stops firing and goes back to AIState_None before base.Finished runs.
            bFinished = true;
            if (mercenaryCtrl != null)
            {
                mercenaryCtrl.StopFire();
                mercenaryCtrl.SwitchState(FAIController.EAIState.AIState_None);
            }
            base.Finished();
        }
    }
}
