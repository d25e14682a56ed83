/*
 * Instantiates unitPrefab on a socket of either the caster or the skill target, parents it to that
 * socket at zero local offset, leaves it inactive and stores it in skillEnv.lastCreateObject.
 * Execute copies unitSocket into curSocketType before calling the virtual CreateUnit, and
 * GetCreateSocket reads curSocketType in the caster case.
 */
using UnityEngine;
using System;
using protocol;

namespace LanleNix
{
    [Serializable]
    public class SkillEffectCreateUnit : SkillEffect
    {
        public enum CreateUnitPositionType
        {
            CreateUnitPositionType_Caster,//创建单位的位置
            CreateUnitPositionType_Target//目标身上的位置
        }
        [Tooltip("创建单位的prefab")]
        public GameObject unitPrefab;
        [Tooltip("绑定的位置类型")]
        public CreateUnitPositionType posType;
        [Tooltip("单位绑定的位置")]
        public HoldWeaponType unitSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;
        [Tooltip("如果没有指定绑定位置，使用单位绑定的socketID")]
        public int socketID;
        [Tooltip("目标单位绑定的位置")]
        public HoldWeaponType targetUnitSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;
        [Tooltip("目标单位的socketID")]
        public int targetSocketID;
        [Tooltip("删除持续时间")]
        public float deleteDuration;
        [Tooltip("创建单位的小兵ID")]
        public int CreateUnitID;
        [Tooltip("CreateUnitID不为0必填,刷兵填unit,刷抛体填Projectile")]
        public EPoolType CreateUnitType = EPoolType.Unit;

        /// <summary>
        /// Socket type used for the caster, reset from unitSocket on every Execute.
        /// </summary>
        protected HoldWeaponType curSocketType = HoldWeaponType.HOLE_WEAPON_TYPE_NA;
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);
            curSocketType = unitSocket;
            CreateUnit();
            return true;
        }
      
        protected virtual void CreateUnit()
        {
            Transform socketTransform = GetCreateSocket();
            GameObject goUnit = (GameObject)(Instantiate(unitPrefab, socketTransform.position, Quaternion.identity));
            // Parenting to the socket with a zero local position keeps the unit on the socket as
            // the socket moves.
            goUnit.transform.parent = socketTransform;
            goUnit.transform.localPosition = new Vector3(0, 0, 0);
            goUnit.SetActive(false);
            
            parentSkill.skillEnv.lastCreateObject = goUnit;
        }

        /// <summary>
        /// Falls back to the owner's transform when the target case has no skillTarget or the
        /// target has no FPawn. In the caster case a missing socket is only logged, and null is
        /// returned.
        /// </summary>
        protected Transform GetCreateSocket()
        {
            Transform socketTransform = parentSkill.OwnerPawn.transform;
            if (posType == CreateUnitPositionType.CreateUnitPositionType_Caster)
            {
                socketTransform = parentSkill.OwnerPawn.GetSocketTransform(curSocketType, socketID);
                if (null == socketTransform)
                {
                    FDebug.Log("socket is null!");
                }
            }
            else
            {
                if (null != parentSkill.skillTarget)
                {
                    FPawn target = parentSkill.skillTarget.GetComponent<FPawn>();
                    if (null != target)
                    {
                        socketTransform = target.GetSocketTransform(targetUnitSocket, targetSocketID);
                    }
                }
            }
            return socketTransform;
        }

    }
}
