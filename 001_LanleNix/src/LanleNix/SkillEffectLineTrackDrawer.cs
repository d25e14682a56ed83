/*
 * Draws or hides a two-point line from a socket on the skill owner to the skill's target point,
 * and moves and toggles an optional effect object with it. When IsShow is set, Execute passes the
 * points from CalcTrack to the track drawer together with MaxShowTime and the owner; otherwise it
 * hides the line.
 */
using System;
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

namespace LanleNix
{
    public class SkillEffectLineTrackDrawer : SkillEffect
    {
        [Tooltip("轨迹绘制器")]
        public FTrackDrawer TrackDrawer;

        [Tooltip("显示/隐藏")]
        public bool IsShow;

        [Tooltip("最大显示时间,最大值为5")]
        public float MaxShowTime = 5.0f;
        [Tooltip("如果没有指定绑定位置，使用单位绑定的socketID")]
        public int socketID = 0;

        [Tooltip("单位绑定的位置")]
        public HoldWeaponType unitSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;
        
        [Tooltip("是否为列表攻击")]
        public bool IsListPoint = false;

        [Tooltip("攻击索引")]
        public int pointIndex = 0;

        //空中加速者需要隐藏空中位置
        public GameObject effectObject = null;


        public SkillEffectLineTrackDrawer()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (IsShow)
            {
                TrackDrawer.StartDraw(CalcTrack(), MaxShowTime, parentSkill.OwnerPawn);
                if (effectObject != null)
                {
                    effectObject.SetActive(true);
                }
            }
            else
            { 
                TrackDrawer.HideLine();
                if (effectObject != null)
                {
                    effectObject.SetActive(false);
                }
            }
            return true;
        }


        /// <summary>
        /// The end point comes from the skill only for position targets. With IsListPoint it uses
        /// destPointList[pointIndex] when that index exists; e.g. pointIndex 3 with 3 entries falls
        /// back to skillTargetPoint. Other target types end at the world origin.
        /// </summary>
        public Vector3[] CalcTrack()
        {
            Vector3 targetPosition = new Vector3(0,0,0);
            List<Vector3> endPoint;
            SkillTargetType subType = parentSkill.skillEnv.SkillTargetType;

            //目标类型判定
            switch (subType)
            {
                case SkillTargetType.ESTT_Position_Target:
                    if (!IsListPoint)
                        targetPosition = parentSkill.skillTargetPoint;
                    else if (parentSkill.destPointList.Count <= pointIndex)
                        targetPosition = parentSkill.skillTargetPoint;
                    else
                        targetPosition = parentSkill.destPointList[pointIndex];

                    break;
                default:
                    break;
            }

            endPoint = new List<Vector3>();
            endPoint.Add(parentSkill.OwnerPawn.GetSocketTransform(unitSocket, socketID).position);
            endPoint.Add(targetPosition);

            // The effect object is placed at the line's end point.
            if (effectObject != null)
            {
                effectObject.gameObject.transform.position = targetPosition;
            }

            return endPoint.ToArray();

        }

    }
} // end of namespace LanleNix
