/*
 * Spawns a unit by its resource id through FTaskLevel.Spawn, at a socket on the skill owner's
 * pawn. Execute runs the base effect and then CreateUnit, which subclasses may override.
 * CreateUnit skips spawning when no socket is found.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 在spawn点上创建单位
    /// </summary>
    public class SkillEffectCreateUnitFromSpawnPoint : SkillEffect {
        [Tooltip("单位资源ID")]
        public int NpcResID;
        [Tooltip("如果没有指定绑定位置，使用单位绑定的socketID")]
        public int SpawnPointSocketID;
        [Tooltip("单位绑定的位置")]
        public HoldWeaponType SpawnPointSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;//绑定的socket
        /// <summary>
        /// 执行创建
        /// </summary>
        public override bool Execute(bool isServerNotify = false) {
            base.Execute(isServerNotify);

            CreateUnit();

            // Returns true even when no socket was found and nothing was spawned.
            return true;
        }

        /// <summary>
        /// 可以重写创建方法
        /// </summary>
        protected virtual void CreateUnit() {
            Transform createSocket = GetCreateSocket();
            if (createSocket != null) {
                FTaskLevel.Spawn(
                    new FTLSpawnItem() { 
                        npcResId = this.NpcResID,
                        spawnPos = createSocket.gameObject,                    
                    }
                );
            }
        }

        protected Transform GetCreateSocket()
        {
            // The owner's transform set here is replaced by the next line, so a missing socket
            // returns null, not the owner.
            Transform socket = parentSkill.OwnerPawn.transform;
            // The socket is looked up by both the HoldWeaponType value and the numeric socket id.
            socket = parentSkill.OwnerPawn.GetSocketTransform(this.SpawnPointSocket, this.SpawnPointSocketID);
            if (socket == null)
            {
                FDebug.Log("socket is null!");
            }
            return socket;
        }
    }
}
