/*
 * Spawns the summoned aircraft for the skill owner. It instantiates goFortPrefab, links the child
 * FPawn to the owner as ParentPawn/ChildPawn with the owner's team, attaches a self-destruct buff
 * and initialises it as a summon of this skill. Placement depends on whether the owner's
 * controller is the local player or a simulated one. Only a cast with isServerNotify false
 * confirms the skill to the server, consumes one carried item and starts the cooldown. The object
 * is activated last and stored in skillEnv.lastCreateObject.
 */
using UnityEngine;
using protocol;

namespace LanleNix
{
    /// <summary>
    /// 空军支援技能的施放效果
    /// </summary>
    public class SkillEffectCreateAircraft : SkillEffect
    {

        public GameObject goFortPrefab;

        public int sucideBuffID = 7049;

        /// <summary>
        /// Used only for the local player in a bunker: posZOffsetRange is applied along the
        /// camera's forward and posYOffsetRange straight up.
        /// </summary>
        public float posZOffsetRange = 1.3f;

        public float posYOffsetRange = 3f;

        public override bool Execute(bool isServerNotify = false)
        {
            
            if (null == parentSkill || null == parentSkill.OwnerPawn || parentSkill.OwnerPawn.IsDied())
            {
                return false;
            }
            Vector3 targetPos = Vector3.zero;
            GameObject goAircraft = null;
            goAircraft = Instantiate(goFortPrefab);
            if (null == goAircraft)
            {
                return false;
            }
            Animator animtor = goAircraft.GetComponentInChildren<Animator>();
            // The first Animator found under the aircraft becomes the skill's ownerAnimator.
            parentSkill.ownerAnimator = animtor;
            FPawn pawnTurret = goAircraft.GetComponentInChildren<FPawn>();
            if (pawnTurret)
            {
                //设置所有者
                pawnTurret.ParentPawn = parentSkill.OwnerPawn;
                parentSkill.OwnerPawn.ChildPawn = pawnTurret;
                pawnTurret.teamNum = parentSkill.OwnerPawn.teamNum;
            }
            //先创建一个用来自毁的BUFF
            AddSucideBuff(pawnTurret);
            //玩家的召唤物的id属性需要进行初始化
            if (null != pawnTurret)
            {
                pawnTurret.InitPlayerSummonUnitBySkill(parentSkill.skillId, EPawnCategory.EPC_Summon);
            }

            if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                FPlayerController controller = parentSkill.OwnerPawn.controller as FPlayerController;
                if (null != controller)
                {
                    if (controller.CurBunker)
                    {
                        // Example with the defaults: cover position P becomes P + 1.3 × camera
                        // forward + (0, 3, 0), and the yaw is copied from the bunker's CameraYaw.
                        targetPos = FPlayerController.Instance.CurBunker.GetCoverPosition();
                        goAircraft.transform.localEulerAngles = new Vector3(0,controller.CurBunker.CameraYaw,0);
                        targetPos += posZOffsetRange * Camera.main.transform.forward.normalized;
                        targetPos += posYOffsetRange * Vector3.up;
                        goAircraft.transform.position = targetPos;
                    }
                    else
                    {
                        targetPos = FPlayerController.Instance.transform.position;
                    }
                    // When the player has a vehicleController, the aircraft is parented to it and
                    // keeps its current world position.
                    if (controller.vehicleController) {
                        goAircraft.transform.parent = controller.vehicleController.transform;
                    }
                    // Skill id 1005 also notifies the game manager's DesertStar when one exists.
                    if(parentSkill.skillId == 1005 && FGameManager.Instance && FGameManager.Instance.DesertStar)
                    {
                        FGameManager.Instance.DesertStar.OnPlayerAirCarftStateChange(true);
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (parentSkill.OwnerPawn.controller is FSimulateController){
                FSimulateController controller = parentSkill.OwnerPawn.controller as FSimulateController;
                if (null != controller)
                {
                    // A simulated owner supplies the summon's id: ChildCharactorId goes to both
                    // the summon controller's CharactorId and PawnID.
                    if(pawnTurret.controller)
                    {
                        pawnTurret.controller.CharactorId = controller.ChildCharactorId;
                        pawnTurret.PawnID = controller.ChildCharactorId;
                    }
                    if (controller.CurBunker)
                    {
                        // Simulated owners place the aircraft exactly at the cover position,
                        // without the local player's offsets.
                        targetPos = controller.CurBunker.GetCoverPosition();
                        goAircraft.transform.localEulerAngles = new Vector3(0, controller.CurBunker.CameraYaw, 0);
                        goAircraft.transform.position = targetPos;
                    }
                    else
                    {
                        targetPos = controller.transform.position;
                    }
                }
                else
                {
                    return false;
                }
            }

            // A server-notified replay skips the confirm, the item removal and the cooldown; only
            // the locally started cast does them.
            if (!isServerNotify)
            {
                if (parentSkill.OwnerPawn && parentSkill.OwnerPawn.controller)
                {
                    if (parentSkill.OwnerPawn.controller.actionSender)
                    {
                        parentSkill.OwnerPawn.controller.actionSender.SendConfirmSkill(parentSkill.skillId, 
                                                                                       parentSkill.skillTargetPoint,
                                                                                       0); 
                    }
                    FGlobalPlayerData.Instance.RemoveCarriedItem(parentSkill.ItemResId, 1);
                    // The cooldown includes the skill's duration: cooldown 20 and duration 10 give
                    // 30 for both arguments.
                    float tempCD = (parentSkill.GetCoolDownTime() + parentSkill.GetDurationTime());
                    parentSkill.UpdateSkillCD(tempCD, tempCD);
                }
            }
            goAircraft.SetActive(true);
            parentSkill.skillEnv.lastCreateObject = goAircraft;
            return true;
        }

        /// <summary>
        /// Builds a single-target buff with sucideBuffID, sourced from the owner, and fires it as
        /// BUFF_ADD_EVENT; a null pawn gets no buff.
        /// </summary>
        protected void AddSucideBuff(FPawn pawn)
        {
            if (null == pawn)
            {
                return;
            }
            BuffDataMsg buff = new BuffDataMsg();
            if (buff == null)
            {
                return;
            }
            buff.buffID = sucideBuffID;
            buff.buffTargetType = (byte)BuffTargetType.BTT_SINGEL;
            buff.source = parentSkill.OwnerPawn;
            buff.targetList.Add(pawn);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(
                GameLogicEventDefs.BUFF_ADD_EVENT,
                buff,
                new FBuffSrcInfo(BuffSrcType.BST_SKILL,
                                  /*skill id*/ 0,
                                  /*buff id*/ 0));
        }

        public override void Finished()
        {
            base.Finished();
        }
    }
}
