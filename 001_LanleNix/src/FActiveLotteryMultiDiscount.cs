/*
 * Keeps a single activity at a time, the one with the highest ID, and indexes it by each
 * argument's non-zero iCon2. CheckActiveState resolves an iCon2 through dicActKey to the activity
 * in dicAct and applies the base common-state check. The value 10 skips the index and goes
 * straight to the base check.
 */
using System.Collections.Generic;
using UnityEngine;

public class FActiveLotteryMultiDiscount : FIDIPActiveBase
{
    public FActiveLotteryMultiDiscount()
    {  
    }

    /// <summary>
    /// 添加活动数据.
    /// </summary>
    /// <param name="net"></param>
    /// <returns></returns>
    public override bool OnAdd(protocol.ActivityCfg net)
    {
        // Example: held ID 105 and incoming 103 gives false with nothing changed; incoming 105 or
        // 110 tears down the held data through OnDestroy, then adds the new config.
        if (listAct.Count > 0 && null != net)
        {
            //如果现在的活动ID比较大，那么就删除原来的，更新为新的活动
            if (listAct[0].id > net.iActivityID)
                return false;
            else
                OnDestroy();
        }

        base.OnAdd(net);

        protocol.ActivityArgInfo tmpArg = null;
        FIdipAct tmpAct = null;
        for (int i = 0; i < listAct.Count; ++i)
        {
            tmpAct = listAct[i];
            for (int index = 0; index < tmpAct.args.Count; ++index)
            {
                tmpArg = tmpAct.args[index];
                // Zero iCon2 values are not indexed, and a repeated iCon2 stays with the first
                // activity that used it.
                if (0 != tmpArg.iCon2 && !dicActKey.ContainsKey(tmpArg.iCon2))
                    dicActKey.Add(tmpArg.iCon2, tmpAct.cfg.iActivityID);
            }
        }

        return true;
    }

    /// <summary>
    /// 判断活动是否可用.
    /// </summary>
    /// <param name="obj">活动id</param>
    /// <returns></returns>
    public override bool CheckActiveState(int obj)
    {
        if(10==obj)
        {
            return base.CheckActiveState(obj);
        }
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct tmp = null;
            int key = dicActKey[obj];
            uint curTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                UpdateState(curTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                { return false; }
            }

            tmp = dicAct[key];
            return base.CheckCommonState(tmp.cfg, curTime);                
        }
        return false;
    }
}
