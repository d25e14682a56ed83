/*
 * Picks the next skill target from a list of enemies sorted nearest-first, so repeated executions
 * of the same skill cycle through nearby enemies. Execute rebuilds the list through InitAttackList
 * on every call. InitAttackList gathers candidates from the match dispatcher in PVP or from the
 * global bot and vehicle lists in PVE, then orders them by distance to the skill owner. The shared
 * skillEnv.skillCastIndex works as a cursor: Execute reads it to choose an entry, writes that
 * entry to parentSkill.skillTarget and then advances it by one.
 */
using UnityEngine;
using tdrStruct;
using System.Collections.Generic;

namespace LanleNix
{
    [System.Serializable]
    public class SkillEffectFindAttackTarget : SkillEffect
    {
        /// <summary>
        /// Upper bound on skillEnv.skillCastIndex; with the default 5, a call made when the index
        /// is already 6 returns false before any search.
        /// </summary>
        public int maxAttackUnitCount = 5;              // 记录已范围标记触发单元最大数目
        /// <summary>
        /// Emptied and refilled by InitAttackList on every Execute, so it carries no choice of
        /// targets from one call to the next.
        /// </summary>
        protected List<FPawn> attackPawnList = new List<FPawn>();

        public SkillEffectFindAttackTarget()
        {

        }

        override public bool Execute(bool isServerNotify = false)
        {
            //过滤发过来的多余执行命令
            if (parentSkill.skillEnv.skillCastIndex > maxAttackUnitCount)
                return false;

            base.Execute(isServerNotify);

            InitAttackList();

            int nCastIndex = parentSkill.skillEnv.skillCastIndex;
            int nMaxAttackCount = attackPawnList.Count;

            // No enemies were found, so the skill is broken off, but true is still returned.
            if (nMaxAttackCount <= 0)
            {
                parentSkill.Break();
                return true;
            }

            // Wraps the cursor onto the list; e.g. with 3 enemies and skillCastIndex 4 the target
            // is entry 4 % 3 = 1, the second nearest.
            int nNextAttackIndex = 0;
            if (nCastIndex >= nMaxAttackCount)//执行索引 >= 最大发射导弹数
            {
                nNextAttackIndex = nCastIndex % nMaxAttackCount;
            }
            else
            {
                nNextAttackIndex = nCastIndex;
            }

            if (nNextAttackIndex >= nMaxAttackCount)
            {
                parentSkill.Break();
            }
            else
            {
                parentSkill.skillTarget = attackPawnList[nNextAttackIndex].gameObject;

                // Advancing the shared cursor makes the next Execute choose the following enemy in
                // distance order.
                parentSkill.skillEnv.skillCastIndex++;
            }

            return true;
        }

        protected void InitAttackList()
        {
            // Without a skill or an owner there is no position to sort by, so the list keeps
            // whatever it held before.
            if (parentSkill == null || parentSkill.OwnerPawn == null)
            {
                FDebug.LogWarning("[SkillEffectFindAttackTarget]::InitAttackList error!");
                return;
            }

            if( attackPawnList == null )
                attackPawnList = new List<FPawn>();
            else
                attackPawnList.Clear();


            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                FindEnemyInPVPMode();     // Note : PVP模式下搜索敌人
            }
            else
            {
                FindEnemyInPVEMode();     // Note : PVE模式下搜索敌人
            }

            // Note : 根据目标对象与技能释放者之间的距离远近进行排序
            int nAttackPawnCount = attackPawnList.Count;
            Vector3 ownerPosition = parentSkill.OwnerPawn.gameObject.transform.position;
            float originalDistance = 0;
            float destDistance = 0;

            // Exchange sort: position i is compared with every later j and swapped when j is
            // closer, so after each outer pass the nearest remaining enemy sits at i; distances
            // are recomputed at each comparison rather than cached.
            for (int i = 0; i < nAttackPawnCount; i++)
            {
                for (int j = i + 1; j < nAttackPawnCount; j++)
                {
                    if (attackPawnList[i] != null )
                        originalDistance = (attackPawnList[i].gameObject.transform.position - ownerPosition).magnitude;

                    if (attackPawnList[j] != null )
                        destDistance = (attackPawnList[j].gameObject.transform.position - ownerPosition).magnitude;

                    if (destDistance < originalDistance)
                    {
                       FPawn temp = attackPawnList[i];
                       attackPawnList[i] = attackPawnList[j];
                       attackPawnList[j] = temp;
                    }
                }
            }
        }

        private void FindEnemyInPVEMode()
        {
            int nBotCount = FBotPawn.BotList.Count;
            FPawn pawn = null;
            for (int i = 0; i < nBotCount; ++i)
            {
                pawn = FBotPawn.BotList[i];
                // The bool conversion drops entries in the bot list that convert to false.
                if ((bool)pawn)
                {
                    attackPawnList.Add(pawn);
                }
            }

            int nVehicleCount = FVehicle.VehicleList.Count;
            for (int j = 0; j < nVehicleCount; ++j)
            {
                pawn = FVehicle.VehicleList[j];
                // Vehicles are left out when they are immune to skills; bots get no such check.
                if ((bool)pawn && !pawn.IsSkillImmunity)
                {
                    attackPawnList.Add(pawn);
                }
            }
        }

        private void FindEnemyInPVPMode()
        {
            // Fills the list in place with the enemies of the owner's team number; the final
            // argument 10 is passed through unchanged.
            FMatchMsgDispatcher.FindEnemey(attackPawnList, parentSkill.OwnerPawn.teamNum, 10);
        }
    }

} // end of namespace LanleNix
