using UnityEngine;

/// <summary>
/// 老玩家冲级目标.
/// </summary>
public class FActiveOlderGoal : FIDIPActiveBase
{
    public FActiveOlderGoal()
    {
    }

    /// <summary>
    /// 处理活动.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    public override bool OnCreate(protocol.ActivityCfg net)
    {
        // Sends the request only while the data is null, so recreating the activity does not ask
        // again.
        if (null == FTaskSysMgr.Instance.dicOlderGoal)
            FTaskSysMgr.Instance.HandleOlderGoalReq();

        return base.OnCreate(net);
    }
}
