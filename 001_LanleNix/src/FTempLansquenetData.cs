/*
 * Holds a mercenary's level, experience, quality and five equipment levels for display, filled
 * from a LansquenetDetail and the lansquenet tables, with FLansquenetAttrCalculator deriving
 * attributes from this object. Init fills the level and the level limits from the detail and
 * tables. AddExp and GetLevelAfterGainExp both step one level at a time through GetLeveUpNeedExp,
 * whose huge value past the upgrade table's end stops the loops. GetMaxData builds a copy at
 * maximum quality, level and equipment for comparison. Equipment changes made through UpEquipLevel
 * need ReCalcuAttr afterwards to refresh attributes.
 */
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// 雇佣兵临时数据
/// </summary>
public class FTempLansquenetData
{
    public int lansquenetGID;
    public int resId;
    public int curExp;
    public int curExpToFrontlevel;
    public int ToNextLevelTotalExp;
    public sbyte isLocked;
    public string roleName = "Lansquenet";
    public int level = 1;
    public int maxlevel = 10;
    public int maxExp = 1000;
    public List<int> skillIdList = new List<int>();        //技能id列表

    public int quality = 1;
    public int maxQuality = 5;

    public FLansquenetAttrCalculator attrCalculator = new FLansquenetAttrCalculator();

    /// <summary>
    /// Slots 0 to 4 hold the helmet, jacket, trousers, shoes and gloves levels, as Init fills them.
    /// </summary>
    public int[] equipmentLevel = new int[5];

	public FTempLansquenetData()
	{

	}
    /// <summary>
    /// Callback for the popup Init shows when the table check fails; it quits the application.
    /// </summary>
    public void ApplicationExit(bool isConfirmed)
    {
        UnityEngine.Application.Quit();
    }

	public void Init(LansquenetDetail detail)
    {
        lansquenetGID = detail.iId;
        resId = detail.iResId;
        // In lansquenet PK the level comes from the detail itself; otherwise it comes from
        // FLansquenetManager.
        if (FPVPManger.Instance.IsLansquenetPK())
            level = detail.wLevel;
        else
            level = FLansquenetManager.Instance.GetLansquenetLevel(lansquenetGID);

        curExp = detail.iLevelExp;
        quality = detail.bQuality;
        isLocked = detail.chIsLock;
 
        equipmentLevel[0] = detail.wHelmetLevel;
        equipmentLevel[1] = detail.wJacketLevel;
        equipmentLevel[2] = detail.wTrousersLevel;
        equipmentLevel[4] = detail.wGlovesLevel;
        equipmentLevel[3] = detail.wShoesLevel;

        var rda = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
        // When the base record's stored check number differs from the one FTableMgr computes, Init
        // shows a popup whose callback quits the application and then stops, so the name, limits
        // and attributes keep their defaults.
        if (rda != null && rda.iCheckNumber != FTableMgr.GetLansquqnetCheckNumber(rda))
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, ApplicationExit);
            return;
        }
        if (rda != null)
        {
            roleName = FTableMgr.BytesToString(ref rda.szDisplayName);
            maxQuality = rda.iMaxQuality;

            var rdb = FTableMgr.Instance.lansquenetQualityTable.FindRecord(quality);
            if (rdb != null)
            {
                maxlevel = rdb.iMaxLevel;
                maxExp = rdb.iMaxExp;
            }
        }
        else
        {
            FDebug.Log("resId=" + resId + "'s lanquenet does not exist!");
        }

        // This is the exp gained within the current level. For example, level 5 with curExp 450
        // and a level-4 total of 400 gives 50; without that record the previous value stays.
        var rdc = FTableMgr.Instance.lansquenetUpgrade.FindRecord(level - 1);
        if (rdc != null)
            curExpToFrontlevel = curExp - rdc.iTotalExp;

        ToNextLevelTotalExp = FUIActorUtil.Instance.GetExpFromLevelToLevel(level, level + 1);

        attrCalculator.CalcuLansquenet(this);
    }

    public void CopyAttributes(FTempLansquenetData template)
    {
        // roleName, maxQuality, maxExp and skillIdList are not copied, so the copy keeps its own
        // values for them.
        lansquenetGID = template.lansquenetGID;
        resId = template.resId;
        level = template.level;
        maxlevel = template.maxlevel;
        curExp = template.curExp;
        quality = template.quality;
        curExpToFrontlevel = template.curExpToFrontlevel;
        ToNextLevelTotalExp = template.ToNextLevelTotalExp;
        isLocked = template.isLocked;

        for (int i = 0; i < template.equipmentLevel.Length; ++i)
            equipmentLevel[i] = template.equipmentLevel[i];
    }

    /// <summary>
    /// 获得exp
    /// </summary>
    /// <param name="value"></param>
    public void AddExp(int value)
    {
        curExp += value;

        int lastLevel = level;

        // Several levels can be gained at once. At level 3, curExp 150 plus 100 makes 250; with
        // 200 needed it becomes level 4 with 50, and stops there if level 4 needs more than 50.
        while (curExp >= GetLeveUpNeedExp(level))
        {
            curExp -= GetLeveUpNeedExp(level);
            level++;
            FDebug.Log("Lansquenet LevelUp, curLevel=" + level + ", curExp=" + curExp );
        }

        // Attributes are recalculated and the level event fires only when the level rose; the exp
        // event fires on every call.
        if (lastLevel != level)
        {
            attrCalculator.CalcuLansquenet(this);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameInfoDataEventDefs.LANSQUENET_LEVEL_CHANED, lansquenetGID, level);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameInfoDataEventDefs.LANSQUENET_EXP_CHANED, lansquenetGID, curExp);
    }


    /// <summary>
    /// 获得经验之后等级的变化
    /// </summary>
    /// <param name="exp">获得的经验值</param>
    /// <param name="restExp">剩余可用经验值</param>
    /// <param name="maxLevel">最大等级限制（默认游戏中最大等级）</param>
    /// <returns></returns>
    public int GetLevelAfterGainExp(int exp,out int restExp, int maxLevel = 70)
    {
        int curLevel = level;
        int curExp = this.curExp + exp;

        // Uses the same stepping as AddExp but on local copies, so the object is not changed. It
        // also stops on reaching maxlevel or the global MAX_LEVEL, and restExp is the exp left
        // over at that level.
        while (curExp >= GetLeveUpNeedExp(curLevel))
        {
            curExp -= GetLeveUpNeedExp(curLevel);
            curLevel++;

            ///是否超级最大等级或者超过限制
            if (curLevel >= maxlevel || curLevel >= FGlobalMiscData.MAX_LEVEL)
                break;
        }

        restExp = curExp;
        return curLevel;
    }


    /// <summary>
    /// 获取从当前等级升级到下一级所需的经验
    /// </summary>
    /// <param name="tempLevel"></param>
    /// <returns></returns>
    public int GetLeveUpNeedExp(int tempLevel)
    {
        int leveUpNeedExp = 10000;

        // Levels at or past the table's record count return 1000000000, so the level-up loops stop
        // there.
        if (tempLevel >= FTableMgr.Instance.lansquenetUpgrade.Count)
        {
            return 1000000000;
        }
        // The need is the difference of cumulative totals: records of 300 at level 3 and 500 at
        // level 4 give 200. Below level 1 the level-1 total is used.
        if (tempLevel < 1)
        {
            leveUpNeedExp = FTableMgr.Instance.lansquenetUpgrade.FindRecord(1).iTotalExp;
        }
        else
        {
            leveUpNeedExp = FTableMgr.Instance.lansquenetUpgrade.FindRecord(tempLevel + 1).iTotalExp 
                - FTableMgr.Instance.lansquenetUpgrade.FindRecord(tempLevel).iTotalExp;
        }
        return leveUpNeedExp;
    }

    public FTempLansquenetData GetMaxData()
    {
        FTempLansquenetData tempdataMax = new FTempLansquenetData();
        tempdataMax.CopyAttributes(this);

        // maxQuality is read from this object because CopyAttributes does not copy it. The quality
        // record's iMaxLevel replaces the table-count level when that record is found.
        tempdataMax.quality = maxQuality;
        tempdataMax.level = FTableMgr.Instance.lansquenetUpgrade.Count;
        var quality = FTableMgr.Instance.lansquenetQualityTable.FindRecord(tempdataMax.quality);
        if (quality != null)
        { tempdataMax.level = quality.iMaxLevel; }

        for (int i = 0; i < equipmentLevel.Length; i++)
        {
            RecordTable<ResEquipmentUpgrade> table = FUIActorUtil.Instance.GetPlayerEquipUpgreade(i);
            // Each slot takes its upgrade table's length, capped at the max level: a table of 80
            // with level 60 gives 60.
            tempdataMax.equipmentLevel[i] = table.Count;
            if (tempdataMax.equipmentLevel[i] > tempdataMax.level)
            { tempdataMax.equipmentLevel[i] = tempdataMax.level; }
        }

        tempdataMax.attrCalculator.CalcuLansquenet(tempdataMax);
        return tempdataMax;
    }

    public void UpEquipLevel(int levelnum, int index)
    {
        RecordTable<ResEquipmentUpgrade> table = FUIActorUtil.Instance.GetPlayerEquipUpgreade(index);
        if (table == null)
        {
            return;
        }
        // Adds levelnum and caps the result at the slot's table length; attributes are not
        // recalculated here.
        equipmentLevel[index] = equipmentLevel[index] + levelnum;
        if (equipmentLevel[index] > table.Count)
        { equipmentLevel[index] = table.Count; }
    }

    public void UpAllEquipLevel(int levelnum)
    {
        for (int i = 0; i < equipmentLevel.Length; i++)
        {
            UpEquipLevel(levelnum, i);
        }
    }

    public void ReCalcuAttr()
    {
        attrCalculator.CalcuLansquenet(this);
    }
}
