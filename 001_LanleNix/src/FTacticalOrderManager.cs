/*
 * Runs the tactical order loop for one side. At Start it numbers the configured orders and sorts
 * them by descending priority. Each frame it ticks the current order; when that order is back in
 * None, it releases pawn claims and picks the next one. Picking means queuing the first idle order
 * whose conditions pass, then popping the first still-active order from the queue and marking it
 * PopQuene. Unit spawns and deaths are forwarded to the shared FStrategicInfo.
 */
using UnityEngine;
using System.Collections.Generic;




public class FTacticalOrderManager : MonoBehaviour
{
    public FTacticalOrder[] orders;

    #region 战术指令和战术战略影响力作战指令的管理
    [HideInInspector]
    public FStrategicInfo stgInfo = new FStrategicInfo();
    [HideInInspector]
    public FPriorityQueue<FTacticalOrder> tacticalOrders = new FPriorityQueue<FTacticalOrder>(16, FTacticalOrder.GetPriorityComparer());
    [HideInInspector]
    public bool isSetDefaultOrder = false;
    /// <summary>
    /// Order currently being executed. It is null until an order is taken, or when none was
    /// available.
    /// </summary>
    FTacticalOrder curTacticalOrder = null;
    private List<FTacticalOrder> priorityOrders = new List<FTacticalOrder>();
    #endregion

    private void Start()
    {
        #region 战术指令和战术战略影响力作战指令的管理
        for (int i = 0; i < orders.Length; i++)
        {
            // mark current instance id
            if (orders[i] != null)
            {
                // The index becomes the order's identity for OnEnterOrder and OnLeaveOrder.
                orders[i].orderInstId = i;
            }
            priorityOrders.Add(orders[i]);
        }
        // Uses FTacticalOrder.CompareTo, so the highest priority comes first and is checked first
        // in PreDoOrders.
        priorityOrders.Sort();
        #endregion
    }

    private void Update()
    {
        #region 战术指令和战术战略影响力作战指令的管理
        if (curTacticalOrder != null)
        {
            curTacticalOrder.OnTick();

            //战术指令完成后, 移除局部状态, 并且计算出下一个指令...
            if (curTacticalOrder.orderState == FTacticalOrder.EOrderState.EOrderState_None)
            {
                // Releases all pawn claims before the next order is chosen.
                stgInfo.OnLeaveOrder(curTacticalOrder.orderInstId);
                ProcessNextOrder();
            }
        }
        else
        {
            ProcessNextOrder();
        }

        // Queued orders tick as well, so any that wait past their duration become inactive and
        // return to None.
        for (int i = 0; i < tacticalOrders.Count; i++)
        {
            tacticalOrders[i].OnTick();
        }
        #endregion
    }

    /// <summary>
    /// Queues at most one order per call: the first idle order, in priority order, whose conditions
    /// pass. A failing order's partial claims are cleared so that lower-priority orders see every
    /// pawn as free.
    /// </summary>
    private void PreDoOrders()
    {
        for (int i = 0; i < this.priorityOrders.Count; i++)
        {
            if (this.priorityOrders[i] != null
                && this.priorityOrders[i].orderState == FTacticalOrder.EOrderState.EOrderState_None)
            {
                if (this.priorityOrders[i].CheckOrderCondition(stgInfo))
                {
                    // 通知Unit执行战术指令
                    tacticalOrders.Push(this.priorityOrders[i]);
                    this.priorityOrders[i].SwitchState(FTacticalOrder.EOrderState.EOrderState_PushQuene);
                    break;
                }

                // 指令不符合执行条件, 清空局部计算状态...
                stgInfo.ClearUseFlag();
            }
        }
    }

    /// <summary>
    /// Pops until it finds an active order, dropping expired ones along the way. Returns null once
    /// the queue is empty.
    /// </summary>
    private FTacticalOrder GetActiveOrder()
    {
        while (this.tacticalOrders.Count > 0)
        {
            FTacticalOrder info = this.tacticalOrders.Pop();

            if (info.isActive)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// A null order leaves curTacticalOrder null, so the next Update tries again through
    /// ProcessNextOrder.
    /// </summary>
    private void DoOrder(FTacticalOrder tacticalOrder)
    {
        curTacticalOrder = tacticalOrder;
        if (tacticalOrder != null)
        {
            // 设置战术指令执行状态为EOrderState_PopQuene
            // 战术指令将会在下一帧开始执行...
            tacticalOrder.SwitchState(FTacticalOrder.EOrderState.EOrderState_PopQuene);
            stgInfo.OnEnterOrder(tacticalOrder.orderInstId);
        }
    }

    public bool ProcessNextOrder()
    {
        // An order queued here can be popped in the same call, so a passing order needs no extra
        // frame before it is taken.
        PreDoOrders();

        FTacticalOrder order = GetActiveOrder();
        DoOrder(order);

        return true;
    }

    # region 处理伙伴死亡
    public void OnUnitDie(GameObject unitObj)
    {
        this.stgInfo.OnUnitDie(unitObj);
    }
    # endregion

    # region 处理新的伙伴出现
    public void OnUnitSpawn(GameObject unitObj)
    {
        this.stgInfo.OnUnitSpawn(unitObj);
    }
    # endregion
}
