/*
 * Indexes activities by the argument's iCon1, treated as a level per the comments, and keeps each
 * level's argument in dicLevelArg. dicLevelArg is filled alongside dicActKey in OnAdd, emptied in
 * OnCreate and OnDestroy, and trimmed with dicActKey when CheckActiveState finds a stale mapping.
 * GetActivityInfo and GetActivityCfg both look up by that same level.
 */
using System.Collections.Generic;
using UnityEngine;

public class FActiveShareAward : FIDIPActiveBase
{
    //等级对应玩家参数.
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    public FActiveShareAward()
    { }

    /// <summary>
    /// 处理活动.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    public override bool OnCreate(protocol.ActivityCfg net)
    {
        dicLevelArg.Clear();
        return base.OnCreate(net);
    }

    /// <summary>
    /// 添加活动数据.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    public override bool OnAdd(protocol.ActivityCfg net)
    {
        base.OnAdd(net);

        protocol.ActivityArgInfo tmpArg = null;
        FIdipAct tmpAct = null;
        for (int i = 0; i < listAct.Count; ++i)
        {
            tmpAct = listAct[i];
            for (int index = 0; index < tmpAct.args.Count; ++index)
            {
                tmpArg = tmpAct.args[index];
                if (!dicActKey.ContainsKey(tmpArg.iCon1))
                {
                    dicActKey.Add(tmpArg.iCon1, tmpAct.cfg.iActivityID);
                    // Added only when the level is new to dicActKey, so for a repeated level the
                    // first activity's argument wins.
                    dicLevelArg.Add(tmpArg.iCon1, tmpArg);
                }
            }
        }

        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
    }

    /// <summary>
    /// 判断活动是否可用.
    /// </summary>
    /// <param name="obj">等级.</param>
    /// <returns></returns>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct tmp = null;
            int key = dicActKey[obj];
            uint curTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                // Keeps dicLevelArg in step with dicActKey.
                dicLevelArg.Remove(obj);
                UpdateState(curTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                { return false; }
            }

            tmp = dicAct[key];
            // Only the start is checked: with begin 1000, server time 1000 gives false and 1001
            // gives true; the end time plays no part here.
            if (null != tmp.cfg && tmp.cfg.dwBeginTimeStamp < curTime)
            { return true; }
        }
        return false;
    }

    public override protocol.ActivityArgInfo GetActivityInfo(int obj = 0)
    {
        if(dicLevelArg.ContainsKey(obj))
        {
            return dicLevelArg[obj];
        }
        return null;
    }

    public override protocol.ActivityCfg GetActivityCfg(int obj = 0)
    {
        // Null when the level has no mapping or its activity is no longer in dicAct.
        if(dicActKey.ContainsKey(obj) && dicAct.ContainsKey(dicActKey[obj]))
        {
            return dicAct[dicActKey[obj]].cfg;
        }
        return null;
    }
}
