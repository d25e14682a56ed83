/*
 * Describes one group of units inside a tactical order: which pawn flag to draw from, the minimum
 * number needed, the per-unit conditions, how many should respond and what action they perform.
 * FTacticalOrder fills canExecOrderUnits while checking its conditions. RunOrderEntity later sends
 * the action to exactly those units.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FOrderEntity
{
    public EPawnFlagType pawnType;
    public int minPawnNum = 1;
    public float actionDelayTime = 0.0f;
    public EOrderActionType orderActionType;
    public ERspOrderNumType rspOrderNumType;
    public FOrderCondition[] entityConditions;

    [HideInInspector]
    public List<FStrategicInfo.PawnInfo> canExecOrderUnits = new List<FStrategicInfo.PawnInfo>();

    /// <summary>
    /// AllBot means every qualifying bot responds. Any other value is cast directly, so the enum's
    /// underlying integer is the response count itself.
    /// </summary>
    public int GetRspOrderNum(int serchBotNum)
    {
        if (rspOrderNumType == ERspOrderNumType.ERspOrderNum_AllBot)
        {
            return serchBotNum;
        }
        else
        {
            return (int)rspOrderNumType;
        }
    }

    /// <summary>
    /// Every non-null condition must pass (logical AND). Null entries are skipped and an empty
    /// array passes, but the array itself must not be null.
    /// </summary>
    public bool CheckCondition(FStrategicInfo stgInfo, GameObject bot)
    {
        for (int i = 0; i < entityConditions.Length; i++)
        {
            FOrderCondition condition = entityConditions[i];
            if (condition != null)
            {
                if (!condition.Check(stgInfo, bot))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Sends orderActionType and actionDelayTime to each selected unit's controller, with -1 as the
    /// first argument and the unit's gesture flag. Null entries, destroyed objects and units
    /// without a controller are skipped. This method always returns true.
    /// </summary>
    public bool RunOrderEntity()
    {
        for (int i = 0; i < canExecOrderUnits.Count; i++)
        {
            if (canExecOrderUnits[i] != null && canExecOrderUnits[i].unitObj != null)
            {
                FAIController aiController = canExecOrderUnits[i].unitObj.GetComponent<FAIController>();

                if (aiController != null)
                {
                    bool isGesture = canExecOrderUnits[i].isGesture;
                    aiController.OnTacticalOrderAction(-1, orderActionType, isGesture, actionDelayTime);
                }
            }
        }
        return true;
    }
}
