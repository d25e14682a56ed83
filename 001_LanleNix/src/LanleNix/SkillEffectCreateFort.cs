/*
 * Spawns a fort unit in front of the player's cover. In PVP mode the spawn is driven by summon
 * data: received skillEffectSyncData is used when present, otherwise BuillNewSkillSyncData builds
 * it locally. ExecuteBySkillSyncData then spawns the unit, places it, assigns the synced id,
 * registers it with the match message dispatcher and stores it in skillEnv.tempCreateObject.
 * Outside PVP, Execute instantiates the prefab near FPlayerController.Instance's bunker and stores
 * it in skillEnv.lastCreateObject. Both paths attach the self-destruct buff and initialise the
 * unit as a summon with resource id 209000.
 */
using UnityEngine;
using protocol;

namespace LanleNix
{
    /// <summary>
    /// 创建炮台的施放效果
    /// </summary>
    public class SkillEffectCreateFort : SkillEffect
    {
        public GameObject goFortPrefab;

        public int sucideBuffID = 7050;

        /// <summary>
        /// Distance at which the fort is placed, measured from the cover position along the camera
        /// outside PVP, or from the controller along the fort's own forward in PVP.
        /// </summary>
        public float posOffsetRange = 1.3f;

        public override bool Execute(bool isServerNotify = false)
        {
            // In PVP mode the return value is true even when ExecuteBySkillSyncData returns early
            // without spawning.
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                if (skillEffectSyncData != null)
                {
                    ExecuteBySkillSyncData(parentSkill.OwnerPawn.controller, skillEffectSyncData.stSummonPawnData);
                }
                else
                {
                    ExecuteInPVP();
                }
                return true;
            }

            // Outside PVP the placement always uses the local player's controller and bunker, not
            // the owner's controller.
            if (null == FPlayerController.Instance)
                return false;
            if (null == parentSkill || null == parentSkill.OwnerPawn || parentSkill.OwnerPawn.IsDied())
            {
                return false;
            }
            Vector3 targetPos = Vector3.zero;
            GameObject goFort = Instantiate(goFortPrefab);
            if (null != goFort)
            {
                goFort.transform.parent = null;
                if (FPlayerController.Instance.CurBunker)
                {
                    targetPos = FPlayerController.Instance.CurBunker.GetCoverPosition();
                    goFort.transform.localEulerAngles = new Vector3(0,FPlayerController.Instance.CurBunker.CameraYaw,0);
                    // Example: cover position P with posOffsetRange 1.3 yields P + 1.3 × camera
                    // forward.
                    targetPos += posOffsetRange * Camera.main.transform.forward.normalized;
                    goFort.transform.position = targetPos;
                }
                else
                {
                    targetPos = FPlayerController.Instance.transform.position;
                }
                FPawn fortPawn = goFort.GetComponentInChildren<FPawn>();
                //先创建一个用来自毁的BUFF
                AddSucideBuff(fortPawn);
                //玩家的召唤物的id属性需要进行初始化
                if (null != fortPawn)
                {
                    fortPawn.InitPlayerSummonUnitProperties(209000, EPawnCategory.EPC_Summon);
                }
                goFort.SetActive(true);
                Animator animtor = goFort.GetComponentInChildren<Animator>();
                parentSkill.ownerAnimator = animtor;
            }

            parentSkill.skillEnv.lastCreateObject = goFort;
            return true;
        }

        private void ExecuteInPVP()
        {
            NewSkillSynType syncType = NewSkillSynType.NewSkillSynType_SummonPawd;
            CSNewSkillSyncData syncData = new CSNewSkillSyncData();
            BuillNewSkillSyncData(ref syncType, ref syncData);
            ExecuteBySkillSyncData(parentSkill.OwnerPawn.controller, syncData.stSummonPawnData);
        }

        /// <summary>
        /// Fills the summon data for the owner's controller. The id comes from
        /// pvpSkillMananger.SummonPawnId, or stays 0 when there is no manager. A 0 id is logged,
        /// but the data is still built and 0 is always returned.
        /// </summary>
        public override int BuillNewSkillSyncData(ref NewSkillSynType syncType, ref CSNewSkillSyncData syncData)
        {
            FController controller = parentSkill.OwnerPawn.controller;
            ushort pawnUnitCharactorID = 0;
            if (null != controller.pvpSkillMananger)
            {
                pawnUnitCharactorID = controller.pvpSkillMananger.SummonPawnId;
            }
            if (pawnUnitCharactorID <= 0)
            {
                FDebug.LogError("SkillEffectCreateFort, BuillNewSkillSyncData failed, summonPawnId=" + pawnUnitCharactorID + ",skillId=" + parentSkill.skillId);
            }
            syncType = NewSkillSynType.NewSkillSynType_SummonPawd;
            // construct runs before stSummonPawnData is read and filled.
            syncData.construct((long)syncType);
            FBunker targetBunker = controller.GetCurBunker();
            CSNewSkillSummonPawnData summonPawnData = syncData.stSummonPawnData;
            summonPawnData.wCharactorId = pawnUnitCharactorID;
            summonPawnData.iMaxHP = 1000;
            summonPawnData.iResId = 209000;
            summonPawnData.chIsDestroy = 0;
            // Without a bunker, iCoverId and stPosition keep whatever construct set.
            if (null != targetBunker)
            {
                summonPawnData.iCoverId = targetBunker.GetWidgetID();
                summonPawnData.stPosition = Utility.ToProtoPos(targetBunker.GetCoverPosition());
            }
            return 0;
        }

        /// <summary>
        /// Spawns the unit described by summonPawnData next to controller. The dead-owner check
        /// applies only when isNewSyncSkillNotify is false, so notified summons still spawn for a
        /// dead owner.
        /// </summary>
        private void ExecuteBySkillSyncData(FController controller, CSNewSkillSummonPawnData summonPawnData)
        {
            if (null == parentSkill || null == parentSkill.OwnerPawn)
            {
                return;
            }
            if (!parentSkill.isNewSyncSkillNotify)
            {
                if (parentSkill.OwnerPawn.IsDied())
                {
                    FDebug.LogForDebug("can't summon turret ,ownerPawn is dead! parentSkill.OwnerPawn=" + parentSkill.OwnerPawn + ",skillId=" + parentSkill.skillId);
                    return;
                }
            }
            Vector3 targetPos = Vector3.zero;
            GameObject goFort = null;
            // Units come from the Unit pool unless DISABLE_PVP_SUMMON_UNIT_POOL forces plain
            // instantiation.
            if (FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL)
            {
                goFort = Instantiate(goFortPrefab);
            }
            else
            {
                goFort = FPoolUtils.Spawn(goFortPrefab, EPoolType.Unit);
            }
            if (null != goFort)
            {
                goFort.transform.parent = null;
                Transform[] childObjects = goFort.GetComponentsInChildren<Transform>();
                // Every transform returned, the root included, is moved to the owner's layer, so
                // the fort's physics and rendering follow that layer.
                foreach (Transform trans in childObjects)
                {
                    trans.gameObject.layer = parentSkill.OwnerPawn.gameObject.layer;
                }

                FBunker targetFBunker = controller.GetCurBunker();
                if (null != targetFBunker)
                {
                    // The yaw is set before forward is read, so the offset follows the bunker's
                    // CameraYaw: with yaw 90 and posOffsetRange 1.3 the fort lands 1.3 units along
                    // world +X from the controller.
                    targetPos = controller.transform.position;
                    goFort.transform.localEulerAngles = new Vector3(0, targetFBunker.CameraYaw, 0);
                    targetPos += posOffsetRange * goFort.transform.forward;
                    goFort.transform.position = targetPos;
                }
                else
                {
                    targetPos = controller.transform.position;
                    goFort.transform.position = targetPos;
                }
                FPawn pawnUnit = null;
                // Inactive children are searched too, and the first FPawn found is taken as the
                // unit.
                FPawn[] pawnUnits = goFort.GetComponentsInChildren<FPawn>(true);
                if (null != pawnUnits && pawnUnits.Length > 0)
                {
                    pawnUnit = pawnUnits[0];
                }
                

                if (null == pawnUnit)
                {
                    FDebug.LogError("pawnUnit is null, skillId=" + parentSkill.skillId + ", OwnerPanw=" + parentSkill.OwnerPawn + ",unitObject=" + goFort);
                    return;
                }
                //先创建一个用来自毁的BUFF
                AddSucideBuff(pawnUnit);
                //玩家的召唤物的id属性需要进行初始化
                if (null != pawnUnit)
                {
                    pawnUnit.InitPlayerSummonUnitProperties(209000, EPawnCategory.EPC_Summon);
                    pawnUnit.ParentPawn = parentSkill.OwnerPawn;
                }
                // PawnID and CharactorId take the synced wCharactorId, and AddToPawnMapping later
                // keys on PawnID, so these must be set before registration.
                pawnUnit.PawnID = summonPawnData.wCharactorId;
                pawnUnit.teamNum = parentSkill.OwnerPawn.teamNum;
                if (null != pawnUnit.controller)
                {
                    pawnUnit.controller.CharactorId = summonPawnData.wCharactorId;
                }
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    RemoveShereCollider(pawnUnit);
                }
                FGameManager.Instance.MatchMsgDispatcher.AddToPawnMapping(pawnUnit.PawnID, pawnUnit, false);
                goFort.SetActive(true);
                Animator animtor = goFort.GetComponentInChildren<Animator>();
                parentSkill.ownerAnimator = animtor;
                // Unlike the non-PVP path, the unit is stored in tempCreateObject, not
                // lastCreateObject.
                parentSkill.skillEnv.tempCreateObject = goFort.gameObject;
            }
        }

        /// <summary>
        /// Disables the SphereCollider on each chest-type FWeaponSocket of the pawn; sockets of
        /// other hold types and sockets without a sphere collider are left untouched.
        /// </summary>
        private void RemoveShereCollider(FPawn pawn)
        {
            if (null == pawn)
            {
                return;
            }
            FWeaponSocket[] sockets = pawn.GetComponentsInChildren<FWeaponSocket>();
            if (null != sockets)
            {
                for (int i = 0; i < sockets.Length; i++)
                {
                    FWeaponSocket single = sockets[i];
                    if (single.HoldType == HoldWeaponType.HOLD_WEAPON_TYPE_CHEST)
                    {
                        SphereCollider trans = single.transform.GetComponent<SphereCollider>();
                        if (null != trans)
                        {
                            trans.enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same single-target self-destruct buff as the aircraft effect, using this class's
        /// sucideBuffID.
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
