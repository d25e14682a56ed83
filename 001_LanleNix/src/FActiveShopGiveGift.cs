/*
 * Indexes gift activities by each argument's iCon1 and reports one as active once its start time
 * has passed. CheckShopItemExist prunes arguments whose iCon1 no longer resolves to a shop item
 * through FBusinessMgr. Pruned arguments are dropped from the index, and activities left with no
 * valid argument are dropped from listAct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//礼包赠送活动
public class FActiveShopGiveGift : FIDIPActiveBase
{
    public FActiveShopGiveGift()
    { }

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
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                { return false; }
            }

            tmp = dicAct[key];
            // Start time only: active when dwBeginTimeStamp is strictly earlier than server time.
            if (null != tmp.cfg && tmp.cfg.dwBeginTimeStamp < curTime)
            { return true; }
        }
        return false;
    }

    ///检查商品是有有存在.
    public void CheckShopItemExist()
    {
        FIdipAct tmp = null;
        protocol.ActivityArgInfo argTmp = null;
        int index = 0;
        // A while loop with a manual index, because RemoveAt shifts the next activity into the
        // same slot.
        while (index < listAct.Count)
        {
            int argCount = 0;
            tmp = listAct[index];
            for (int i = 0; i < tmp.args.Count; ++i)
            {
                argTmp = tmp.args[i];
                if(0 != argTmp.iCon1)
                {
                    if(null != FBusinessMgr.Instance.GetShopItem(argTmp.iCon1))
                    {
                        // Items that are found skip the counter, so argCount counts only zero or
                        // newly zeroed arguments.
                        continue;
                    }
                    if(dicActKey.ContainsKey(argTmp.iCon1))
                    {
                        dicActKey.Remove(argTmp.iCon1);
                    }
                    argTmp.iCon1 = 0;
                }
                ++argCount;
            }

            //可能有某个商品从数据表中删除了，做下清理
            if(argCount >= tmp.args.Count)
            {
                // Example: args A (found), B (missing) and 0 give argCount 2 of 3, so the activity
                // is kept; if all three are missing or zero the count is 3 of 3 and it is removed.
                listAct.RemoveAt(index);
            }
            else
            {
                index++;
            }
        }
    }
}
