/*
 * A waypoint that, when reached by a non-null sender, notifies every RouteTrigger and then every
 * TriggerBase on the same object, and finally sends its level event if onReachedEventID is
 * positive.
 */
using UnityEngine;

/// <summary>
/// 车轨道上的点
/// </summary>
public class FRouteNode : FWayPoint
{
    /// <summary>
    /// 到达小车轨道后产生的关卡事件ID
    /// </summary>
    public int onReachedEventID;

    public override void OnReached(GameObject sender)
    {
        if (sender != null)
        {
            //查找RouteTrigger组件
            var routeTriggers = gameObject.GetComponents<RouteTrigger>();
            if (routeTriggers != null)
            {
                for (int i = 0; i < routeTriggers.Length; ++i)
                {
                    routeTriggers[i].OnTrigger(this, sender);
                }
            }

            // TriggerBase receives the sender first and this node's object second, whereas
            // RouteTrigger received the node first.
            var triggers = gameObject.GetComponents<TriggerBase>();
            if (triggers != null)
            {
                for (int i = 0; i < triggers.Length; ++i)
                {
                    triggers[i].OnTrigger(sender, gameObject);
                }
            }

            //是否产生事件
            if (onReachedEventID > 0)
            {
                FGameManager.Instance.GameLevel.SendInLevelEvent(onReachedEventID);
            }
        }
        
    }
}
