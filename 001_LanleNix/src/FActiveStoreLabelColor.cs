/*
 * Indexes activities by each argument's iCon1 and answers whether the activity behind a given
 * iCon1 has started. A stale mapping is dropped and UpdateState runs before the answer is retried.
 */
using System.Collections.Generic;
using UnityEngine;

public class FActiveStoreLabelColor : FIDIPActiveBase
{
    public FActiveStoreLabelColor()
    { }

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
                // A repeated iCon1 stays with the first activity that used it.
                if (!dicActKey.ContainsKey(tmpArg.iCon1))
                    dicActKey.Add(tmpArg.iCon1, tmpAct.cfg.iActivityID);
            }
        }

        return true;
    }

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
                // Afterwards both the mapping and the activity must exist again for the check to
                // continue.
                UpdateState(curTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                { return false; }
            }

            tmp = dicAct[key];
            // Only the start is tested, strictly before server time; the end time plays no part.
            if (null != tmp.cfg && tmp.cfg.dwBeginTimeStamp < curTime)
            { return true; }
        }
        return false;
    }
}
