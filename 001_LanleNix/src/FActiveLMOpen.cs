/*
 * Exposes the iCon1 values of every argument across all held activities as one flat list, in
 * activity then argument order, with duplicates kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class FActiveLMOpen : FIDIPActiveBase
{
    public FActiveLMOpen()
    { 
    }

    /// <summary>
    /// 获取已开启地图ID列表.
    /// </summary>
    public List<int> GetOpenLMIDList()
    {
        List<int> tmpList = new List<int>();
        for (int i = 0; i < listAct.Count; ++i)
        {
            for (int j = 0; j < listAct[i].args.Count; ++j)
            {
                tmpList.Add(listAct[i].args[j].iCon1);
            }
        }
        return tmpList;
    }
}
