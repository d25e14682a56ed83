/*
 * Tracks each player's damage total and share in a team PVE match. InitDamageRankList rebuilds the
 * list with zero damage. OnPlayerMakeDmg adds damage, re-sorts the list descending through
 * CompareDamageRankData, and recomputes integer percentages. GetTeamateBunkerForPlayer returns the
 * FBunker on the object named Bunker0.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

// Team PVE 占位 管理
// 管理队形里玩家的实时数据
public class DamageRankData
{
    public ushort charId;
    public string playerName;
    public int totalDamage;
    public int percent;
}

public class FPVEWidgetMgr : MonoBehaviour
{
    public List<DamageRankData> damageRankDataList = new List<DamageRankData>();

    private int curGroupId;

    void Start()
    {
    }

    public void InitDamageRankList(CSMatchPlayerData[] matchPlayerDatas)
    {
        // Null or empty input logs and returns, leaving the previous list untouched.
        if (null == matchPlayerDatas || 0 == matchPlayerDatas.Length)
        {
            FFileLogger.LogError(string.Format("FPVEWidgetMgr::InitDamageRankList\tnull == matchPlayerDatas || 0 == matchPlayerDatas.Length"));
            return;
        }

        damageRankDataList.Clear();
        for (int i = 0; i < matchPlayerDatas.Length; ++i)
        {
            CSMatchPlayerData playerData = matchPlayerDatas[i];

            if (null == playerData)
                continue;

            DamageRankData data = new DamageRankData();
            data.charId = playerData.wCharacterId;
            data.playerName = FTableMgr.BytesToString(ref playerData.szPlayerName);
            data.totalDamage = 0;
            data.percent = 0;
            damageRankDataList.Add(data);
        }
    }

    public static int CompareDamageRankData(DamageRankData a, DamageRankData b)
    {
        if (a.totalDamage > b.totalDamage)
            return -1;
        else if (a.totalDamage < b.totalDamage)
            return 1;
        else return 0;
    }

    public void OnPlayerMakeDmg(ushort charId, int damage)
    {
        // Only character IDs from 10000 to 10999 count.
        if (charId < 10000 || charId >= 11000)
            return;

        int totalDamage = 0;
        // The sum includes the damage just added. A charId not in the list loses its damage, but
        // the percentages are still recomputed.
        for (int i = 0; i < damageRankDataList.Count; )
        {
            DamageRankData data = damageRankDataList[i];

            if (data.charId == charId)
            {
                data.totalDamage += damage;
            }

            totalDamage += data.totalDamage;
            i++;
        }

        damageRankDataList.Sort(CompareDamageRankData);

        // The guard avoids dividing by zero. Integer division truncates, so 150 of 400 gives 37,
        // and the shares can total below 100.
        if (totalDamage > 0)
        {
            for (int i = 0; i < damageRankDataList.Count; ++i)
            {
                DamageRankData data = damageRankDataList[i];
                data.percent = data.totalDamage * 100 / totalDamage;
            }
        }
    }

    public FBunker GetTeamateBunkerForPlayer()
    {
        FDebug.LogError("GetTeamateBunkerForPlayer, no bunker 's groupId=" + curGroupId);

        // GameObject.Find returns only an active object with this name, or null when there is
        // none.
        GameObject obj = GameObject.Find("Bunker0");
        if (obj == null)
        {
            FDebug.LogError("GetTeamateBunkerForPlayer, Bunker0 is not exited!");
            return null;
        }

        return obj.GetComponent<FBunker>();
    }

}
