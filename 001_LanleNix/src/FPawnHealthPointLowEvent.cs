/*
 * Watches the first FPawn found on this object or its children and, on each physics step while its
 * Health is at or below triggerHPRate times maxHealth, fires PAWN_HP_LOW synchronously, up to
 * maxTriggerTimes in total.
 */
using UnityEngine;

/// <summary>
/// 监听角色的HP变化
/// 当HP低于预期比例后, 发出HP过低事件
/// </summary>
public class FPawnHealthPointLowEvent : FLevelEventTrigger
{
    /// <summary>
    /// 此级别关卡的主角Pawn实体
    /// </summary>
    protected FPawn myPawn;
    /// <summary>
    /// 触发的HP比例(相对最大HP)
    /// </summary>
    public float triggerHPRate = 0.5f;

    /// <summary>
    /// 最大触发次数
    /// </summary>
    public int maxTriggerTimes = 1;

    /// <summary>
    /// 触发次数计数,默认从1开始
    /// </summary>
    protected int triggerCount = 1;

    protected override void Start()
    {
        base.Start();

        // 获取主角Pawn
        myPawn = transform.GetComponentInChildren<FPawn>();
        triggerCount = 1;
    }

    protected virtual void FixedUpdate()
    {
        // triggerCount starts at 1, so maxTriggerTimes 1 allows exactly one event and a rate of 0
        // or less disables the check; with a higher cap it fires on consecutive steps while HP
        // stays low.
        if (triggerCount <= maxTriggerTimes
            && triggerHPRate > 0 && myPawn != null)
        {
            if (myPawn.Health <= triggerHPRate*myPawn.maxHealth)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PAWN_HP_LOW, new PawnHPLowEvent(myPawn), null);
                triggerCount++;
                FDebug.Log("PLAYER_CUTSCENES_NORMAL_EVENT");
            }
        }
    }
}
