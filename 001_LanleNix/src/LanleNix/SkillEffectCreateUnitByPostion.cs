/*
 * Spawns a prefab from the projectile pool at a world position and, when it carries
 * FWeaponBigDickBomb, fills that component with the skill's damage, owner, id and its radius and
 * attenuation values from the skill range table. Outside PVP, Execute puts the object at the local
 * player's aim floor point. In PVP the position comes either from sync data already set on the
 * effect or from BuillNewSkillSyncData, which writes it into a new sync record and into
 * createdUnitPosition. ExecuteInPVP then schedules MakeBigDickDamage 0.4 seconds later, which
 * computes the explosion results around createdUnitPosition and sends them through the owner's
 * action sender. _createdObj and createdUnitPosition carry state from the spawn to that delayed
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace LanleNix
{
    /// <summary>
    /// Effect that places one unit at a point chosen by postype and, in PVP, also computes and
    /// reports the explosion damage itself.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 创建单位:按照位置创建
    /// </summary>
    public class SkillEffectCreateUnitByPostion : SkillEffect
    {
        /// <summary>
        /// 复制的prefab，可以为Projectile 或者 UI
        /// </summary>
        public GameObject loadPrefab;
        /// <summary>
        /// MainPlayer_LookAt is the only value and equals 0, so postype defaults to it.
        /// </summary>
        public enum PostionType
        {
            /// <summary>
            /// 主角镜头与地面交汇点
            /// </summary>
            MainPlayer_LookAt = 0 
        };
        /// <summary>
        /// 如何确定创建点
        /// </summary>
        public PostionType postype;
        /// <summary>
        /// 创建的位置
        /// </summary>
        private Vector3 createdUnitPosition;
        /// <summary>
        /// 创建的物体
        /// </summary>
        GameObject _createdObj;
        
        /// <summary>
        /// execute the effect 
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            //处理pvp模式
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                // Sync data that is already set supplies the position, so nothing is computed
                // locally and no delayed damage is scheduled on this path.
                if (null != skillEffectSyncData)
                {
                    ExecuteBySkillSyncData(parentSkill.OwnerPawn.controller, skillEffectSyncData.stDamageListData);
                }
                else
                {
                    // Without sync data the position is computed here, the unit is spawned and the
                    // damage call is scheduled.
                    ExecuteInPVP();
                }
                // The PVP branch returns here, so base.Execute and the code below run only outside
                // PVP.
                return true;
            }
            base.Execute(isServerNotify);

            //设置Offset的生成坐标
            Vector3 offset = new Vector3(0, 0, 0);

            // GetNowAimFloorPoint writes the point through the ref argument; the offset stays at
            // the origin when postype is any other value.
            if (postype == PostionType.MainPlayer_LookAt)
            {
                FPlayerController.Instance.GetNowAimFloorPoint( ref offset);
            }
            GameObject createdObj = FPoolUtils.Spawn(loadPrefab, EPoolType.Projectile);
            createdObj.transform.position = offset;
            _createdObj = createdObj;
            // InitBigDick changes nothing when the spawned prefab has no FWeaponBigDickBomb.
            InitBigDick(_createdObj);
            return true;
        }

        public void ExecuteInPVP()
        {
            // The type is passed by ref, and BuillNewSkillSyncData overwrites it with the same
            // Position value.
            protocol.NewSkillSynType iSkillSyncType = protocol.NewSkillSynType.NewSkillSynType_Position;

            protocol.CSNewSkillSyncData syncData = new protocol.CSNewSkillSyncData();
            // This fills syncData and createdUnitPosition with the same point, which the next two
            // steps both rely on.
            BuillNewSkillSyncData(ref iSkillSyncType, ref syncData);

            // The local unit is spawned from the record just built, so it sits at the position
            // that was encoded.
            ExecuteBySkillSyncData(parentSkill.OwnerPawn.controller, syncData.stDamageListData);

            // Invoked by name after 0.4 seconds; by then _createdObj holds the unit spawned above
            // and createdUnitPosition the point stored by BuillNewSkillSyncData.
            base.Invoke("MakeBigDickDamage", 0.4f);
        }

        /// <summary>
        /// Spawns the pooled prefab at the position carried in transdata; if the spawn returns null
        /// it logs and stops, leaving _createdObj unchanged.
        /// </summary>
        private void ExecuteBySkillSyncData(FController controller, protocol.CSNewSkillDamageList transdata)
        {
            GameObject createdObj = FPoolUtils.Spawn(loadPrefab, EPoolType.Projectile);
            if (null == createdObj)
            {
                FDebug.LogForDebug("Instanitiate " + this.loadPrefab + " failed, is not an GameObject!");
                return;
            }
            // ToNormalPos turns the protocol position back into a Vector3.
            createdObj.transform.position = Utility.ToNormalPos(transdata.stExplorePosition);
            _createdObj = createdObj;
            InitBigDick(_createdObj);
        }

        /// <summary>
        /// Chooses the explosion point by the owner's controller type and writes it into syncData
        /// and createdUnitPosition. It returns 0 on every path, including when the offline
        /// controller is missing.
        /// </summary>
        public override int BuillNewSkillSyncData(ref protocol.NewSkillSynType syncType, ref protocol.CSNewSkillSyncData syncData)
        {
            syncType = protocol.NewSkillSynType.NewSkillSynType_Position;
            // The record is constructed with the type before its damage list is read and filled
            // below.
            syncData.construct((int)syncType);

            protocol.CSNewSkillDamageList transdata = syncData.stDamageListData;

            Vector3 offset = new Vector3(0, 0, 0);
            // A player owner uses its aim floor point. Any other owner must be an
            // FOfflinePlayerAIController, which targets the first pawn returned by the NPC enemy
            // search for its team.
            if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                FPlayerController.Instance.GetNowAimFloorPoint(ref offset);
            }
            //离线AI
            else
            {
                FOfflinePlayerAIController controller = parentSkill.OwnerPawn.controller as FOfflinePlayerAIController;
                if (null == controller)
                {
                    FDebug.LogError("offlinecontroller is null");
                    // On this path neither transdata nor createdUnitPosition is written, so
                    // createdUnitPosition keeps the value from an earlier call.
                    return 0;
                }

                List<FPawn> pawns = new List<FPawn>();
                FMatchMsgDispatcher.FindEnemey(pawns, controller.teamNum, (int)FindEnemeyType.NPC);
                // With no enemy found, the offset stays at the origin (0,0,0).
                if (0 < pawns.Count)
                {
                    offset = pawns[0].gameObject.transform.position;
                }
            }

            transdata.iType = (sbyte)protocol.NewSkillSynType.NewSkillSynType_Position;
            transdata.stExplorePosition = Utility.ToProtoPos(offset);
            // Kept for MakeBigDickDamage, which runs 0.4 seconds later.
            createdUnitPosition = offset;
            return 0;
        }

        /// <summary>
        /// 如果为炸药桶
        /// </summary>
        private void MakeBigDickDamage()
        {
            // _createdObj is null when no spawn has succeeded on this effect.
            if (null == _createdObj)
            {
                FFileLogger.LogError("SkillEffectCreateUnitByPostion::MakeBigDickDamage\tnull == _createdObj, loadPrefab=" + loadPrefab + " has no FWeaponBigDickBomb script!");
                return;
            }

            FWeaponBigDickBomb bigDickBomb = _createdObj.GetComponent<FWeaponBigDickBomb>();
            if (null == bigDickBomb)
            {
                FFileLogger.LogError("SkillEffectCreateUnitByPostion::MakeBigDickDamage\tnull == bigDickBomb, loadPrefab=" + loadPrefab + " has no FWeaponBigDickBomb script!");
                return;
            }

            List<protocol.CSMatchSkillResultData> listDamageResult = new List<protocol.CSMatchSkillResultData>();
            // Fills listDamageResult with the pawns hit around createdUnitPosition, using the
            // bomb's radius, impulse, damage type and attenuation settings and the skill value as
            // damage.
            FWeaponBigDickBomb.ExloreDamageArea(createdUnitPosition, 
                bigDickBomb.explodeRadius, parentSkill.OwnerPawn, listDamageResult, 
                bigDickBomb.impulse, 
                parentSkill.skillEnv.skillValue, 
                bigDickBomb.damagetype,
                bigDickBomb.AttenuationType,
                bigDickBomb.AttenuationRadius,
                bigDickBomb.MaxAttenuation,
                parentSkill.skillId);
            // The results are sent only when the owner, its controller and its action sender are
            // all present.
            if (null != parentSkill.OwnerPawn && null != parentSkill.OwnerPawn.controller && null != parentSkill.OwnerPawn.controller.actionSender)
            {
                parentSkill.OwnerPawn.controller.actionSender.SendSkillResult(parentSkill.skillId, bigDickBomb.damagetype, listDamageResult, createdUnitPosition);
            }
        }

        ///<summary>
        ///初始化炸药桶数值
        ///</summary>
        private void InitBigDick(GameObject unitObject)
        {
            // Copies the skill's damage, owner and id onto the bomb component, then its radius and
            // attenuation settings from the skill range table.
            FWeaponBigDickBomb bigDickBomb = unitObject.GetComponent<FWeaponBigDickBomb>();
            if (null != bigDickBomb)
            {
                bigDickBomb.realdemage = this.parentSkill.skillEnv.skillValue;
                //获取炸弹的爆炸范围                
                bigDickBomb.owerpawn = parentSkill.OwnerPawn;
                bigDickBomb.skillId = parentSkill.skillId;
                RecordTable<tdrStruct.ResSkillRange> skillRangeTable = FTableMgr.Instance.SkillRangeTable;
                // A skill id with no range record leaves the bomb's radius and attenuation at
                // their prefab values, and the range is still drawn.
                if (skillRangeTable.ContainsKey(parentSkill.skillId))
                {
                    bool isPVPMode = FGlobalMiscData.Instance.IsPVPMode();
                    bool isFreeMovePVPMode = FGlobalMiscData.Instance.IsFreeMovePVP();
                    tdrStruct.ResSkillRange skillrange = skillRangeTable.FindRecord(parentSkill.skillId);
                    // Example: PVP with free movement uses fFreeMovePVPMaxRadius, PVP without it
                    // uses fPVPMaxRadius, and any other mode uses fMaxRadius. The next three
                    // fields follow the same three-way choice.
                    bigDickBomb.explodeRadius = isPVPMode
                        ? (isFreeMovePVPMode ? skillrange.fFreeMovePVPMaxRadius : skillrange.fPVPMaxRadius)
                        : skillrange.fMaxRadius;

                    bigDickBomb.AttenuationType = isPVPMode
                        ? (tdrStruct.SkillAttenuationType)(isFreeMovePVPMode ? skillrange.iFreeMovePVPAttenuationType : skillrange.iPVPAttenuationType)
                        : (tdrStruct.SkillAttenuationType)skillrange.iAttenuationType;

                    bigDickBomb.AttenuationRadius = isPVPMode
                        ? (isFreeMovePVPMode ? skillrange.fFreeMovePVPAttenuationRadius : skillrange.fPVPAttenuationRadius)
                        : skillrange.fAttenuationRadius;

                    bigDickBomb.MaxAttenuation = isPVPMode
                        ? (isFreeMovePVPMode ? skillrange.fFreeMovePVPMaxAttenuation : skillrange.fPVPMaxAttenuation)
                        : skillrange.fMaxAttenuation;
                }
                // Runs after the values above are set, so the drawn range uses the values just
                // loaded.
                bigDickBomb.DrawExplodeRange();
            }
        }
    }
}
