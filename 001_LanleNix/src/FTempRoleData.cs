/*
 * Holds the player's level, experience and five equipment levels for attribute display, filled
 * from a TeamMemberDetail and recomputed by FPlayerAttrCalculator. Experience needs are
 * differences of the cumulative totals in playerUpgradeTable, read by AddExp, GetLeveUpNeedExp and
 * GetLevelTotalExp.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;

/// <summary>
/// 玩家临时数据，用于玩家属性展示
/// </summary>
[Serializable] 
public class FTempRoleData
{
    public int roleGID;
    public int resId;
    public int curExp;
    public string roleName = "Player";
    public int level = 1;
    public List<int> skillIdList = new List<int>();        //技能id列表

    public FPlayerAttrCalculator attrCalculator = new FPlayerAttrCalculator();

    public int[] equipmentLevel = new int[5];

	public FTempRoleData()
	{

	}

    public void Init(TeamMemberDetail detail)
    {
        // A null detail keeps the current values, but attributes are still recalculated.
        if (detail != null)
        {
            roleGID = detail.iId;
            resId = detail.iResId;
            level = detail.iLevel;
            curExp = detail.iLevelExp;

            // Slots 0 to 4 hold the helmet, jacket, trousers, shoes and gloves levels.
            equipmentLevel[0] = detail.iHelmetLevel;
            equipmentLevel[1] = detail.iJacketLevel;
            equipmentLevel[2] = detail.iTrousersLevel;
            equipmentLevel[4] = detail.iGlovesLevel;
            equipmentLevel[3] = detail.iShoesLevel;
        }
        attrCalculator.CalcuMainRole(this);
    }

    public void AddExp(int exp)
    {
        curExp += exp;

        // The record for the current level must exist. At most one level is gained per call: with
        // totals of 300 at level 3 and 500 at level 4, curExp 250 becomes level 4 with 50.
        int expLeve = FTableMgr.Instance.playerUpgradeTable.FindRecord(level).iTotalExp;
        if (FTableMgr.Instance.playerUpgradeTable.FindRecord(level + 1) != null)
        {
            expLeve = FTableMgr.Instance.playerUpgradeTable.FindRecord(level + 1).iTotalExp - expLeve;
        }
        else 
        {
            // At the last table level exp is still added but never turned into a level.
            return;
        }

        if (curExp >= expLeve)
        {
            level++;
            attrCalculator.CalcuMainRole(this);
            curExp -= expLeve;
        }
    }
    
    public int GetLeveUpNeedExp(int curLevel)
    {
        if (curLevel >= FTableMgr.Instance.playerUpgradeTable.Count)
        {
            // Past the table end it returns 1000000000, a need that cannot be reached.
            return 1000000000;
        }

        int leveUpNeedExp = 10000;

        if (curLevel < 1)
        {
            leveUpNeedExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(1).iTotalExp;
        }
        else
        {
            leveUpNeedExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(curLevel).iTotalExp;
            leveUpNeedExp = FTableMgr.Instance.playerUpgradeTable.FindRecord(curLevel + 1).iTotalExp - leveUpNeedExp;
        }
        return leveUpNeedExp;
    }

    /// <summary>
    /// 根据等级获取该等级下已有的经验值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelTotalExp(int level)
    {
        // Returns 0 both at or past the table end and for levels with no record.
        if (level >= FTableMgr.Instance.playerUpgradeTable.Count)
        {
            return 0;
        }
        if (FTableMgr.Instance.playerUpgradeTable.ContainsKey(level))
        {
            return FTableMgr.Instance.playerUpgradeTable.FindRecord(level).iTotalExp;
        }
        else
        {
            return 0;
        }

    }

    public void ReCalcuAttr()
    {
        attrCalculator.CalcuMainRole(this);
    }
}
