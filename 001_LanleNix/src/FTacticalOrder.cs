/*
 * A data-driven tactical order plus its lifecycle. The manager calls CheckOrderCondition on idle
 * orders; if it passes, the order is queued as PushQuene, then popped as PopQuene. OnTick then
 * sends the actions and moves the order to Running. After runningTime it returns to None and
 * becomes eligible again. A queued order that waits longer than duration expires back to None as
 * inactive. Pawn selection claims flags in the shared FStrategicInfo, and the manager releases
 * those claims after a failure or when the order ends.
 */
using UnityEngine;
using System.Collections.Generic;




[System.Serializable]
public class FTacticalOrder : System.IComparable<FTacticalOrder>
{
    /// <summary>
    /// None means idle and eligible for checking. PushQuene means waiting in the manager's queue.
    /// PopQuene means taken from the queue and due to run on its next tick. Running means the
    /// actions were sent and the order waits out runningTime.
    /// </summary>
    public enum EOrderState
    {
        EOrderState_None = 0,
        EOrderState_PushQuene = 1,
        EOrderState_PopQuene = 2,
        EOrderState_Running = 3,
    }

    /// <summary>
    /// Higher values come first in the manager's sorted list, because CompareTo sorts in descending
    /// order.
    /// </summary>
    public int orderPriority;
    public EOrderType orderType;
    /// <summary>
    /// Minimum number of seconds between condition evaluations. Calling CheckOrderCondition sooner
    /// returns false without checking anything.
    /// </summary>
    public float interval;
    // 指挥官的flag类型
    public EPawnFlagType leaderPawnFlag;
    public float duration = 1.0f;                           // 持续时间，超过duration, 则orderState设为EOrderState_None
    public FOrderCondition[] globalConditions;          // 检查兵符合指定条件
    public FOrderEntity[] orderEntitys;
    /// <summary>
    /// Seconds the order stays Running after its actions are sent, before it falls back to None.
    /// </summary>
    public float runningTime = 3.0f;


    [HideInInspector]
    public EOrderState orderState;
    [HideInInspector]
    public List<GameObject> receivers = new List<GameObject>();
    [HideInInspector]
    public int orderInstId;
    [HideInInspector]
    public float sendTime;
    [HideInInspector]
    public int responseNum;
    [HideInInspector]
    public bool isHandled;
    [HideInInspector]
    public bool isSuccess;
    [HideInInspector]
    public bool isActive = true;
    [HideInInspector]
    public float lastCheckTime;
    [HideInInspector]
    public float runningStartTime;

    /// <summary>
    /// tmpCacheList holds the bots that passed an entity's conditions, and bots holds the raw flag
    /// query. Both are reused on every check to avoid allocations.
    /// </summary>
    private List<FStrategicInfo.PawnInfo> tmpCacheList = new List<FStrategicInfo.PawnInfo>(16);
    private List<FStrategicInfo.PawnInfo> bots = new List<FStrategicInfo.PawnInfo>(16);

    /// <summary>
    /// Descending by priority: a higher orderPriority returns -1 and sorts first. For example,
    /// priorities 1, 5 and 3 sort to 5, 3, 1. obj must not be null.
    /// </summary>
    public int CompareTo(FTacticalOrder obj)
    {
        FTacticalOrder order = obj;
        if (this.orderPriority > order.orderPriority)
        {
            return -1;
        }
        else if (this.orderPriority < order.orderPriority)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Ascending comparison, the reverse of CompareTo. It is the comparer the manager hands to its
    /// priority queue.
    /// </summary>
    private class PriorityComparer : System.Collections.Generic.IComparer<FTacticalOrder>
    {
        public int Compare(FTacticalOrder a, FTacticalOrder b)
        {
            if (a.orderPriority > b.orderPriority)
            {
                return 1;
            }
            else if (a.orderPriority < b.orderPriority)
            {
                return -1;
            }

            return 0;
        }
    }

    public static System.Collections.Generic.IComparer<FTacticalOrder> GetPriorityComparer()
    {
        return new PriorityComparer();
    }

    /// <summary>
    /// None and PushQuene both reset the per-run bookkeeping and restart sendTime. PopQuene and
    /// Running only change the state. The parameter shadows the field, which is why this.orderState
    /// is used.
    /// </summary>
    public void SwitchState(EOrderState orderState)
    {
        switch (orderState)
        {
            case EOrderState.EOrderState_None:
                {
                    this.isActive = true;
                    this.responseNum = 0;
                    this.receivers.Clear();
                    this.isHandled = false;
                    this.isSuccess = false;
                    this.sendTime = Time.time;
                    this.orderState = orderState;
                }
                break;
            case EOrderState.EOrderState_PushQuene:
                {
                    this.isActive = true;
                    this.responseNum = 0;
                    this.receivers.Clear();
                    this.isHandled = false;
                    this.isSuccess = false;
                    this.sendTime = Time.time;
                    this.orderState = orderState;
                }
                break;
            case EOrderState.EOrderState_Running:
                {
                    this.orderState = orderState;
                }
                break;
            case EOrderState.EOrderState_PopQuene:
                {
                    this.orderState = orderState;
                }
                break;
        }
    }

    /// <summary>
    /// Runs at most once per interval. All non-null global conditions must pass. Then, for each
    /// entity, the method claims matching unclaimed pawns, keeps those that pass the entity's
    /// conditions and selects the response count of them. Finally it picks one unit to gesture. Any
    /// failure returns false and leaves the claimed flags for the caller to clear with
    /// ClearUseFlag.
    /// </summary>
    public bool CheckOrderCondition(FStrategicInfo stgInfo)
    {
        if (Time.time - lastCheckTime > interval)
        {
            // Updated before the checks run, so a failed check also waits a full interval before
            // retrying.
            lastCheckTime = Time.time;
            # region 检查全局条件
            for (int i = 0; i < globalConditions.Length; i++)
            {
                if (globalConditions[i] == null)
                {
                    continue;
                }

                if (globalConditions[i] != null)
                {
                    // Global conditions are evaluated once for the whole order, with no specific
                    // bot.
                    if (!globalConditions[i].Check(stgInfo, null))
                    {
                        return false;
                    }
                }
            }
            # endregion
            # region 没有设置Pawn信息
            if (orderEntitys.Length == 0)
            {
                return false;
            }
            # endregion
            # region 检查各个部分
            for (int i = 0; i < orderEntitys.Length; i++)
            {
                if (orderEntitys[i] == null)
                {
                    continue;
                }

                FOrderEntity entity = orderEntitys[i];
                // ignoreUse false claims every returned pawn, and includeUsed false skips pawns
                // already claimed by earlier entities, so no pawn serves two entities.
                stgInfo.GetPawnListByFlag(bots, (int)orderEntitys[i].pawnType, false, false);
                // Exits early when there are too few candidates even before per-unit conditions,
                // for example minPawnNum 2 with only one matching pawn.
                if (bots.Count < entity.minPawnNum)
                {
                    bots.Clear();
                    return false;
                }
                # region 找到符合条件的兵(i.e. 弹药充足，血条充足...)
                entity.canExecOrderUnits.Clear();
                tmpCacheList.Clear();
                for (int j = 0; j < bots.Count; j++)
                {
                    if (bots[j] == null)
                    {
                        continue;
                    }

                    if (entity.CheckCondition(stgInfo, bots[j].unitObj))
                    {
                        tmpCacheList.Add(bots[j]);
                    }
                    else
                    {
                        // Rejected bots are released, which also clears isGesture, so later
                        // entities or orders can still claim them.
                        bots[j].ClearFlag();
                    }
                }
                bots.Clear();
                # endregion
                # region check condition
                if (tmpCacheList.Count < entity.minPawnNum)
                {
                    return false;
                }

                // If three bots pass and the type is AllBot, orderNum is 3. With a fixed count of
                // 2, the first two in botList order are selected and the third is released below.
                int orderNum = entity.GetRspOrderNum(tmpCacheList.Count);
                // A fixed response count larger than the number of qualifying bots fails the whole
                // order. For example, a count of 2 with only 1 bot passing returns false.
                if (tmpCacheList.Count < orderNum)
                {
                    return false;
                }

                for (int j = 0; j < orderNum; j++)
                {
                    entity.canExecOrderUnits.Add(tmpCacheList[j]);
                }

                // Surplus bots beyond orderNum are released, freeing them for other orders.
                for (int j = orderNum; j < tmpCacheList.Count; j++)
                {
                    tmpCacheList[j].ClearFlag();
                }
                # endregion
            }
            # endregion

            # region 设置谁做手势
            // The first selected unit, scanning entities and then units in order, whose pawnFlag
            // overlaps leaderPawnFlag is made the gesturer. The loops stop there, so at most one
            // unit gestures.
            bool hasLeader = false;
            for (int i = 0; i < orderEntitys.Length; i++)
            {
                for (int j = 0; j < orderEntitys[i].canExecOrderUnits.Count; j++)
                {
                    FStrategicInfo.PawnInfo info = orderEntitys[i].canExecOrderUnits[j];
                    int tmpFlagValue = 0;
                    tmpFlagValue |= (int)leaderPawnFlag;
                    if ((info.unitPawn.pawnFlag & tmpFlagValue) > 0)
                    {
                        hasLeader = true;
                        info.isGesture = true;
                        break;
                    }
                }
                if (hasLeader)
                {
                    break;
                }
            }

            // If entity 0 selected no units and no leader was found, no unit gestures.
            if (!hasLeader
                && orderEntitys.Length > 0
                && orderEntitys[0].canExecOrderUnits.Count > 0)
            {
                //如果没有指挥官, 则第一个pawnType的第一个人做手势
                orderEntitys[0].canExecOrderUnits[0].isGesture = true;
            }
            # endregion
            // Selected units stay claimed until the manager calls OnLeaveOrder once this order
            // returns to None.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Advances the state timers once per frame. The return value is isActive, which stays true
    /// until the order expires or finishes.
    /// </summary>
    public bool OnTick()
    {
        switch (orderState)
        {
            case EOrderState.EOrderState_None:
                break;
            case EOrderState.EOrderState_PushQuene:
                {
                    # region 超过duration时间, 依然没有人响应指令, 则指令无效; 下次继续重新check order condition...
                    // For example, with duration 1 and sendTime 10, the order expires on the first
                    // tick after time 11.
                    if (Time.time - sendTime > duration)
                    {
                        isActive = false;
                        isHandled = true;
                        orderState = EOrderState.EOrderState_None;
                    }
                    # endregion
                }
                break;
            case EOrderState.EOrderState_PopQuene:
                {
                    // RunOrder can only fail if an entity reports failure, and RunOrderEntity
                    // always returns true. The order therefore enters Running on its first
                    // PopQuene tick, and the running clock starts there.
                    if (RunOrder())
                    {
                        orderState = EOrderState.EOrderState_Running;
                        runningStartTime = Time.time;
                    }
                }
                break;
            case EOrderState.EOrderState_Running:
                {
                    // Once runningTime has passed, for example 3 seconds, the order ends. The
                    // manager sees state None and calls OnLeaveOrder.
                    if (Time.time - runningStartTime > runningTime)
                    {
                        isActive = false;
                        isHandled = true;
                        orderState = EOrderState.EOrderState_None;
                    }
                }
                break;
            default:
                break;
        }

        return isActive;
    }

    /// <summary>
    /// Sends each non-null entity's action to its selected units, and stops at the first entity
    /// that reports failure.
    /// </summary>
    public bool RunOrder()
    {
        for (int i = 0; i < orderEntitys.Length; i++)
        {
            if (orderEntitys[i] != null)
            {
                if (!orderEntitys[i].RunOrderEntity())
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Logs priority and duration between separator lines for debugging.
    /// </summary>
    public void Print()
    {
        FDebug.Log("######################");
        FDebug.Log("orderPriority: " + orderPriority);
        FDebug.Log("duration: " + duration);
        FDebug.Log("######################");
    }
}
