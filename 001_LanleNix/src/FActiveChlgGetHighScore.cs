/*
 * Indexes the held activities by each argument's iCon1 value, so callers can ask by that value
 * whether the owning activity is active and can drop single arguments. OnAdd rebuilds the
 * iCon1-to-activity-ID index in dicActKey from listAct after the base has taken the config.
 * CheckActiveState and RemoveArg follow dicActKey into dicAct.
 */
using System.Collections.Generic;
using UnityEngine;

public class FActiveChlgGetHighScore : FIDIPActiveBase
{
    public FActiveChlgGetHighScore()
    {
    }

    /// <summary>
    /// 处理活动.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    public override bool OnCreate(protocol.ActivityCfg net)
    {
        base.OnCreate(net);
        // The base result is ignored; this override always reports success.
        return true;
    }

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
                // On a repeated iCon1 the first activity keeps it and later duplicates are
                // skipped, so re-running OnAdd leaves existing entries alone.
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
                UpdateState(curTime);
                // The stale mapping is dropped and UpdateState runs; the check goes on only if
                // both the mapping and the activity exist afterwards.
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                { return false; }
            }

            tmp = dicAct[key];
            return base.CheckCommonState(tmp.cfg, curTime);
        }
        return false;
    }

    //移除一个活动，这里只作占用处理，没有实际移除
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
        {
            return;
        }
        int key = dicActKey[argKey];

        if (!dicAct.ContainsKey(key))
        {
            return;
        }

        FIdipAct tmp = dicAct[key];

        if (tmp.args == null)
        {
            return;
        }

        for (int i = 0; i < tmp.args.Count; i++)
        {
            if (argKey == tmp.args[i].iCon1)
            {
                // Only the first argument with this iCon1 is removed, together with its index
                // entry.
                tmp.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}
