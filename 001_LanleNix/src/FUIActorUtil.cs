/*
 * Keeps the state and table lookups behind the character and mercenary screens in a single lazily
 * created instance. NowShowGid picks which character most methods read. ToEatItemList and
 * ToEatLansquenet hold the exp items and the mercenaries queued to be consumed. The list-editing
 * methods fire Lobby_LansquenetLevelupProp_Change after each edit. Other methods turn config
 * tables into levels, exp, gold, sprites and attribute text. The request methods call SavePreData
 * before sending, so GetPreLansquenentData returns the state from before the change. Weapon and
 * avatar expiry checks and equipment upgrade checks share the same instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;
using protocol;

/// <summary>
/// A plain class rather than a component, reached only through Instance, so its fields live as long
/// as the process and carry over between screens until they are cleared or overwritten.
/// </summary>
public class FUIActorUtil
{
    #region 属性列表
    /// <summary>
    /// Backing field for Instance; stays null until the first get creates the one shared object.
    /// </summary>
    private static FUIActorUtil m_Instance;
    /// <summary>
    /// Gid of the character shown; most lookups pass it to FindLansquenetData with 0 as the second
    /// argument, and IsLansquenetCanUp and IsLansquenetCanQuality overwrite it when given a known
    /// gid.
    /// </summary>
    public int NowShowGid = 0;
    /// <summary>
    /// Queued exp items, one entry per resid when filled through SetItemToList or AddItemToList;
    /// GetNowAllItemExp multiplies each entry's item exp by its num, and ReqLansquenentLevelUp
    /// sends the list as it stands.
    /// </summary>
    public List<ActorEatItem> ToEatItemList = new List<ActorEatItem>();
    /// <summary>
    /// Gids queued as material for quality-up; AddLansquenetToList skips duplicates, and
    /// ReqLansquenentQualityUp sends the list.
    /// </summary>
    public List<int> ToEatLansquenet = new List<int>();
	// battlepower change list
	//pattributevaluetable
	public static int[] AttrDescList = { 115,117,118,119,120,121,122,123,124,125 };
	public bool IsInLansquenetUping = false;
	/// <summary>
	/// Set by SavePreData to queued item exp minus the exp still needed to reach the quality's max
	/// level; for example 1200 queued against 1000 needed gives 200, and a negative value means the
	/// items do not reach the cap.
	/// </summary>
	public int nowLevelUpBackExp = 0;

    /// <summary>
    /// Reused buffer returned by GetUpLansquenetData; each call overwrites it, so a reference kept
    /// by a caller changes with the next call.
    /// </summary>
    private FTempLansquenetData nextLevelLansquenetData = new FTempLansquenetData();
    /// <summary>
    /// Snapshot filled by SavePreData before a level or quality request, handed out by
    /// GetPreLansquenentData for before-and-after display.
    /// </summary>
    private FTempLansquenetData PreLevelLansquenetData = new FTempLansquenetData();

    public static FUIActorUtil Instance
    {
        get
        {
            // Created on first access and reused after that, so every caller shares the same lists
            // and NowShowGid.
            if (m_Instance == null)
            {
                m_Instance = new FUIActorUtil();
            }
            return m_Instance;
        }
    }
    #endregion

	//显示主角对比界面，主角被装备相关的变化从使用消耗品引起，则需要显示和原始的界面的区 别。
    public void ShowActorCompare(int nowGid, int compareGid)
    {
        // The panel comes from the HUD singleton; when it is missing the error is logged and
        // nothing is shown.
        FFrontEndHUD mHUD = FFrontEndHUD.Instance;
        FUIActorComparePanel mActorComparePanel = mHUD.actorcomparePanel;
        if (mActorComparePanel == null)
        {
            FDebug.LogError("TheFActorComparePanel Is NUll");
            return;
        }
        // SetInfo runs before SetActive so the panel's first visible frame already carries both
        // characters' data.
        mActorComparePanel.SetInfo(nowGid, compareGid);
        mActorComparePanel.gameObject.SetActive(true);
    }
	
	public void ShowTipLansquenetProperty()
	{
		FFrontEndHUD.Instance.actorPanel.MsgBoxlansquenetpro.SetActive(true);
	}
	//判断是否是主角
    public bool IsMainRole()
    {
        // StorageModule decides whether the shown gid is the player's own character rather than a
        // mercenary.
        return StorageModule.Instance.IsMainRole(NowShowGid);
    }
	
	//是否有增加经验道具
    public bool IsAddItem()
    {
        return ToEatItemList.Count > 0;
    }
	
	//当前佣兵是否达到最高等级
	public bool IsQuailityMode()
	{
		// Returns true only when both the mercenary and its quality record exist and its level has
		// reached that quality's iMaxLevel; a missing record gives false.
		FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
		if(data == null)
			return false;	
		ResLansquenetQuality resInfo =  FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
		if(resInfo == null)
			return false;	
		if(data.level >= resInfo.iMaxLevel)
			return true;
		return false;
	}
	
    //判断增加的道具是否会超过当前主角等级
    public bool IsAddItemBeyondPlayerLevel(int resid)
    {
        // Projects the exp after adding one unit of resid on top of everything already queued; the
        // candidate's count is not multiplied in here.
        int itemeExp = GetItemExp(resid) + GetNowAllItemExp();
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data != null)
        {
            // Current exp is added so the projection is a total, which is what
            // GetLansquenetLevelByExp expects; for example curExp 500, queued 300 and item 200
            // give 1000 total.
            itemeExp += data.curExp;
            int nowlevel = GetLansquenetLevelByExp(itemeExp);
            ResLansquenetQuality qualityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
            if (qualityCfg != null)
            {
                // Too far means above the main role's level or above the quality's max level; when
                // the mercenary or its quality record is missing the method returns false.
                if (nowlevel > GetMainRoleLevel() || nowlevel > qualityCfg.iMaxLevel)
                    return true;
            }
        }
        return false;
    }
	
	//当前佣兵是否处于出战中
	public bool IsNowLansquentInTaken()
	{
	    // Only the active list is checked, so a gid that is owned but not active gives false.
	    List<int> activerlanslist = FLansquenetManager.Instance.GetActiveLansList();
	
	    if (activerlanslist.Contains(NowShowGid))
	    {
	        return true;
	    }
		return false;
	}
	
	//根据经验算等级
    public int GetLansquenetLevelByExp(int exp)
    {
        // Starts at level 1 and climbs while the record for the current level has an iTotalExp at
        // or below exp, so record L acts as the total exp needed to pass level L.
        int curlevel = 1;
        ResLansquenetUpgrade resUpgradeNow = FTableMgr.Instance.lansquenetUpgrade.FindRecord(curlevel);
        // Trace with totals 1:100, 2:300, 3:600 and exp 350: 100<=350 gives level 2, 300<=350
        // gives level 3, and 600>350 stops at 3. Exp below the first total stays at 1, and a
        // missing record also stops the climb, so the result is at most one past the last record.
        while (resUpgradeNow != null && resUpgradeNow.iTotalExp <= exp)
        {
            curlevel++;
            resUpgradeNow = FTableMgr.Instance.lansquenetUpgrade.FindRecord(curlevel);
        }
        return curlevel;
    }
    //根据装备ResId 取多少经验
    public int GetItemExp(int resId)
    {
        // An unknown resid yields 0 exp. Any other item returns its iExp, and an item outside type
        // 3 subtype 6 (the pair also used by GetPropItemByType for exp items) is only logged.
        ResItemInfo itemResInfo = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (itemResInfo != null)
        {
            if (itemResInfo.iType != 3 || itemResInfo.iSubType != 6)
                FDebug.Log("Item itemResId=" + resId + " is not an exp card");
            return itemResInfo.iExp;
        }
        return 0;
    }
    //吃的所有物品的经验
    public int GetNowAllItemExp()
    {
        // For example two entries of 100 exp times 3 and 500 exp times 1 sum to 800; an empty list
        // gives 0.
        int sum = 0;
        for (int i = 0; i < ToEatItemList.Count; i++)
        {
            sum += GetItemExp(ToEatItemList[i].resid) * ToEatItemList[i].num;
        }

        return sum;
    }
	
	//获取用户等级
    public int GetMainRoleLevel()
    {
        // Returns 0 when the role record is missing, which makes the level comparisons that use it
        // treat any mercenary level as too high.
        int gid = StorageModule.Instance.GetMainRoleGID();
        FTempRoleData rdata = FRoleManager.Instance.FindSingleRoleData(gid);
        if (rdata != null)
            return rdata.level;
        return 0;
    }
	
	//获取最大等级
    public int GetQualityMaxlevel(int quality)
    {
        // Returns 0 for an unknown quality, which callers then treat as a cap of 0.
        ResLansquenetQuality qualityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(quality);
        if (qualityCfg == null)
            return 0;
        return qualityCfg.iMaxLevel;
    }
    //获取最大等级经验值
    public int GetQualityMaxLevelExp(int quality)
    {
        int maxlevel = GetQualityMaxlevel(quality);
        // Reads the record one below the max level because that record's iTotalExp is the total
        // needed to reach the max; a max of 30 reads record 29, and a missing record gives 0.
        ResLansquenetUpgrade resupdateMax = FTableMgr.Instance.lansquenetUpgrade.FindRecord(maxlevel - 1);
        if (resupdateMax != null)
            return resupdateMax.iTotalExp;
        return 0;
    }
	
	//升级到最大等级所需经验
    public int GetToNowMaxLevelNeedExp()
    {
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data != null)
        {
            int maxExp = GetQualityMaxLevelExp(data.quality);
            // Exp still needed to reach the quality cap from current exp; it is not floored at
            // zero, so exp past the cap makes it negative.
            return maxExp - data.curExp;
        }

        return 0;
    }
    //一个经验区间
    public int GetExpFromLevelToLevel(int fromlevel, int Tolevel)
    {
        if (fromlevel > Tolevel)
            return 0;
        // Cumulative exp to reach a level sits in the record one below it, so both ends read level
        // minus one.
        ResLansquenetUpgrade pre = FTableMgr.Instance.lansquenetUpgrade.FindRecord(fromlevel - 1);
        ResLansquenetUpgrade now = FTableMgr.Instance.lansquenetUpgrade.FindRecord(Tolevel - 1);
        int pre_exp = 0;
        if (pre != null)
            pre_exp = pre.iTotalExp;
        int now_exp = 0;
        if(now!=null)
            now_exp = now.iTotalExp;
        // Missing records count as 0; a result below zero from the table order is reported as 0.
        // For example from 3 to 5 with record 2 at 300 and record 4 at 1000 gives 700.
        if (now_exp < pre_exp)
            return 0;

        return now_exp - pre_exp;
    }
	//升级需要的金币
    public int GetNowlevelUpCastMoney()
    {
        // Gold is charged only on exp that can actually be absorbed, so queued exp is capped at
        // what the quality max still needs.
        int cur_exp = GetNowAllItemExp();
        int max_exp = GetToNowMaxLevelNeedExp();
        if (cur_exp > max_exp)
            cur_exp = max_exp;

        // Integer division: 1250 queued against 1000 needed gives 1000/10 = 100 gold, and 55
        // queued gives 5.
        return cur_exp / 10;
    }
	//吞噬后的等级
    public int GetNowToLevel()
    {
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data == null)
            return 0;
        int toEatexp = GetNowAllItemExp();
        // Level from current exp plus all queued items, before any caps.
        int nowlevel = GetLansquenetLevelByExp(toEatexp + data.curExp);
        int rolelevel = GetMainRoleLevel();
        int minguildlevel = Mathf.Min(rolelevel, data.maxlevel);
        // Capped by the lower of the main role's level and the mercenary's own maxlevel; for
        // example 25 from exp, role 20 and maxlevel 30 give 20.
        nowlevel = Mathf.Min(minguildlevel, nowlevel);
        return nowlevel;
    }
	
	//吞噬升级后品质
    public int GetNowToQuality()
    {
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data == null)
            return 0;
        // Always one above the current quality with no check against the resource's iMaxQuality; 0
        // only when the mercenary is missing.
        return data.quality + 1;
    }

    //吞噬升级后雇佣兵
    public FTempLansquenetData GetUpLansquenetData()
    {
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data == null)
            return null;
        // The buffer starts as a copy of the live data so only the fields overwritten below differ
        // from it.
        nextLevelLansquenetData.CopyAttributes(data);
        nextLevelLansquenetData.level = GetNowToLevel();
        nextLevelLansquenetData.quality = GetNowToQuality();
        nextLevelLansquenetData.curExp = nextLevelLansquenetData.curExp + GetNowAllItemExp();
        // Level, quality and exp are set before CalcuLansquenet so the recalculated attributes
        // reflect the projected state.
        nextLevelLansquenetData.attrCalculator.CalcuLansquenet(nextLevelLansquenetData);
        return nextLevelLansquenetData;
    }


    public FTempLansquenetData GetNowLansquenetData()
    {
        // Direct lookup with no fallback; null when NowShowGid is not a known mercenary, which
        // includes the main role.
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid, 0);
        return data;
    }
	//升阶需要的雇佣兵数量
    public int GetNeedNumToNextQuality()
    {
        // Returns 0 when the mercenary is missing; otherwise the material count configured for its
        // current quality.
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data == null)
            return 0;
        ResLansquenetQuality resInfo = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
        return resInfo.iConsumNum;

    }
    public FTempLansquenetData GetPreLansquenentData()
    {
        // Before any SavePreData call this is the default object created with the instance.
        return PreLevelLansquenetData;
    }
	
	//获取可以达到最大品质
    public int GetLimitQualityByResId(int resid)
    {
        // Reads the max quality from the base resource table; 0 when the resource id is unknown.
        ResLansquenetBase res = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resid);
        if (res == null)
            return 0;

        return res.iMaxQuality;


    }
	
	//根据昵称获取可以达到的最大品质
    public int GetLimitQualityByGid(int Gid)
    {
        // Resolves the gid to its resource id first, because the quality limit is configured per
        // resource, not per owned mercenary.
        FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(Gid, 0);
        if (lansData == null)
            return 0;
        return GetLimitQualityByResId(lansData.resId);

    }
	
	//获取升级达到指定等级需要的金币
    public int GetUpNeedMoney(int type,int level)
    {
		// Branches on whether NowShowGid is the main role: the player refine table gives
		// iNeedGold, the mercenary upgrade table gives iRefineNeedGold, both keyed by level, and a
		// missing record yields 0.
		if(Instance.IsMainRole())
		{
			ResPlayerRefine rPlayerCfg = FTableMgr.Instance.defaultPlayerRefine.FindRecord(level);
			if(rPlayerCfg == null)
				return 0;
			return rPlayerCfg.iNeedGold;
		}
		else
		{			
	        ResLansquenetUpgrade rUpgrade = FTableMgr.Instance.lansquenetUpgrade.FindRecord(level);
	        if (rUpgrade == null)
	            return 0;
	        return rUpgrade.iRefineNeedGold;
		}
    }
    //升级到1级一个属性 花的金币
    public int GetUpPropertyMoney(int type)
    {
		return 0;
    }
    public void SetQualityStar(int quality, UISprite[] starList)
    {
        int type = 0;
        int star = 0;
        string lstarSprite = string.Empty, emptySprite = string.Empty;
        // FWeaponUtil decodes the quality into a sprite family (type) and a count of lit stars.
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(quality, out type, out star);
		// Type 0 and type 1 each select their own pair of lit and empty sprites; any other type
		// leaves both names empty, so every slot gets an empty sprite name.
		if(type == 0)
		{
			lstarSprite = "T_Icon_Label_04";
			emptySprite = "T_Icon_Label_05";
		}
		else if(type  == 1)
		{
			lstarSprite = "T_Icon_Label_06";
			emptySprite = "T_Icon_Label_07";
		}
		
        // Lights the first star slots and empties the rest; star 3 with five slots lights 0 to 2
        // and empties 3 and 4.
        for (int i = 0; i < starList.Length; i++)
        {
            if (star > i)
                starList[i].spriteName = lstarSprite;
            else
                starList[i].spriteName = emptySprite;
        }


    }
	
	//增加物品
    public void SetItemToList(int resid, int ItemCount = 0)
    {
        // Sets the count rather than adding to it. A matching entry takes ItemCount, or a new
        // entry is appended; an entry with count 0 stays in the list.
        bool isFind = false;
        for (int i = 0; i < ToEatItemList.Count; i++)
        {
            if (ToEatItemList[i].resid == resid)
            {
                isFind = true;
                ToEatItemList[i].num = ItemCount;
                break;
            }

        }

        if (!isFind)
        {
            ActorEatItem eatInfo = new ActorEatItem();
            eatInfo.resid = resid;
            eatInfo.num = ItemCount;
            ToEatItemList.Add(eatInfo);
        }
        //发一个消息
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change, null, null);
    }
	//修改增加的物品
    public void AddItemToList(int resid, int addCount = 0)
    {
        // Adds a delta to an existing entry: a result of 0 or less removes the entry, and a result
        // above the owned count is clamped to that count.
        bool isFind = false;
        for (int i = 0; i < ToEatItemList.Count; i++)
        {
            if (ToEatItemList[i].resid == resid)
            {
                isFind = true;
                ToEatItemList[i].num += addCount;
                FConsumeProp info = StorageModule.Instance.GetConsumeInfo(resid);
                if (ToEatItemList[i].num <= 0)
                {
                    // RemoveAt inside the loop is followed by break, so the shifted indices are
                    // never read.
                    ToEatItemList.RemoveAt(i);
                }
                else
                if (info != null && info.count < ToEatItemList[i].num)
                {
                    ToEatItemList[i].num = info.count;
                }
                break;
            }

        }

        // A new resid is appended with addCount as given, without the removal or clamping applied
        // to existing entries above.
        if (!isFind)
        {
            ActorEatItem eatInfo = new ActorEatItem();
            eatInfo.resid = resid;
            eatInfo.num = addCount;
            ToEatItemList.Add(eatInfo);
        }

        //发一个消息
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change, null, null);
    }
    //减少物品
    public void MinusItemToList(int resId, int minusCount)
    {
        // Subtracts from the matching entry and drops it at 0 or less; the change event fires only
        // when the resid was found, unlike the two methods above.
        for (int i = 0; i < ToEatItemList.Count; i++)
        {
            if (ToEatItemList[i].resid == resId)
            {
                ToEatItemList[i].num -= minusCount;
                if (ToEatItemList[i].num <= 0)
                {
                    ToEatItemList.RemoveAt(i);
                }
                //发一个消息
                FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change, null, null);
                break;
            }
            
        }

    }
	
	
	   //道具吞噬待选雇佣兵
    public void AddLansquenetToList(int gid, bool isadd = true)
    {
        // Adding needs the candidate and the shown mercenary to exist, the candidate's quality to
        // fall within the shown quality's iMinConsumGrade to iMaxConsumGrade range, and the same
        // resId.
        if (isadd)
        {
            FTempLansquenetData selectData = FLansquenetManager.Instance.FindLansquenetData(gid,0);
            FTempLansquenetData nowData = GetNowLansquenetData();
            if (selectData == null || nowData == null)
            {
                FDebug.LogError("FUIActorUtil AddLansquenetToList data or nowdata is null ");
                return;
            }
            ResLansquenetQuality nowQ = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nowData.quality);
            if (selectData.quality < nowQ.iMinConsumGrade || selectData.quality > nowQ.iMaxConsumGrade)
            {
                // A rejected candidate returns here, before the event at the end, so listeners are
                // not notified.
                return;
            }
            if (selectData.resId != nowData.resId)
                return;
            // Contains keeps the queue free of duplicates, so its Count is a count of distinct
            // mercenaries.
            if (!ToEatLansquenet.Contains(gid))
                ToEatLansquenet.Add(gid);
        }
        else
        {
            // Removal drops only the first match and still fires the event when the gid was not
            // queued.
            for (int i = 0; i < ToEatLansquenet.Count; i++)
            {
                if (ToEatLansquenet[i] == gid)
                {
                    ToEatLansquenet.RemoveAt(i);
                    break;
                }
            }

        }
        //发一个消息
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change, null, null);
    }
    //获取主角或雇佣兵等级限制
    /// <summary>
    /// 主角或雇佣兵等级限制
    /// </summary>
    /// <param name="detial">佣兵数据</param>
    /// <param name="levelLimit">返回限制等级</param>
    /// <param name="levelExpLimit">返回限制经验</param>
    /// <returns>true 获取成功,false 当前佣兵等级为最大值</returns>
    public bool GetLanLevelLimit(protocol.LansquenetDetail detial, out int levelLimit, out int levelExpLimit)
    {
        // Both outputs are zeroed first, so they read 0 on every false return.
        levelLimit = 0;
        levelExpLimit = 0;


        if (detial == null)
            return false;

        ResLansquenetQuality rQuailityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(detial.bQuality);
        if (rQuailityCfg == null)
            return false;
        int maxLevelLimit = rQuailityCfg.iMaxLevel;
        FMainRoleProp mainRoleProp = StorageModule.Instance.GetNowMainRoleInfo();
        if (mainRoleProp == null)
            return false;
        // The effective cap is the lower of the quality's iMaxLevel and the main role's team
        // level; for example 40 and 35 give 35.
        if (maxLevelLimit > mainRoleProp.teamMemberDetail.iLevel)
        {
            maxLevelLimit = mainRoleProp.teamMemberDetail.iLevel;
        }
        // Already at or above the cap means no exp can be absorbed, reported as false with zero
        // outputs.
        if (detial.wLevel >= maxLevelLimit)
        {
            return false;
        }

        // The exp limit is the cumulative total to reach the cap, read from the record one below
        // it as elsewhere; a cap of 35 reads record 34.
        ResLansquenetUpgrade rUpgradeCfg = FTableMgr.Instance.lansquenetUpgrade.FindRecord(maxLevelLimit - 1);
        if (rUpgradeCfg == null)
            return false;
        levelLimit = maxLevelLimit;
        levelExpLimit = rUpgradeCfg.iTotalExp;
        return true;

    }
    /// <summary>
    /// 等级升级需要金币和经验
    /// </summary>
    /// <param name="detial">雇佣兵数据</param>
    /// <param name="upLevel">升级到多少级</param>
    /// <param name="levelUpGold">返回升级需要多少金币</param>
    /// <param name="levelUpExp">返回升级需要多少经验</param>
    /// <returns>true 升级成功， false 当前等级为最大</returns>
    public bool GetLanUpGoldExpCost(protocol.LansquenetDetail detial, int upLevel,out int levelUpGold,out int levelUpExp)
    {
        levelUpGold = 0;
        levelUpExp = 0;
        if (detial == null)
            return false;

        // Only an exact match with the current level is rejected; a lower upLevel passes and
        // yields a negative exp and gold.
        if(detial.wLevel == upLevel)
        {
            return false;
        }

        ResLansquenetUpgrade rUpgradeCfg = FTableMgr.Instance.lansquenetUpgrade.FindRecord(upLevel - 1);
        if (rUpgradeCfg == null)
            return false;
        //需要的经验
        levelUpExp = rUpgradeCfg.iTotalExp - detial.iLevelExp;
        levelUpGold = levelUpExp / 10;
        return true;

    }
    /// <summary>
    /// 经验药水吞噬
    /// </summary>
    public bool AutoPutExpItem()
    {
        // Both queues are cleared before any check, so even a false return leaves them empty.
        ClearEatList();
        List<FBaseProp> expItemList = StorageModule.Instance.GetPropItemByType(3, 6);
        // Sorted with StorageModule's comparer so items are taken in its exp order.
        expItemList.Sort(StorageModule.Instance.CompareExpValue);
        FLansquenetProp lansquenetProp = StorageModule.Instance.GetLansqueneInfo(FUIActorUtil.Instance.NowShowGid);
        if (lansquenetProp == null || lansquenetProp.lansquenetDetail == null)
            return false;
        protocol.LansquenetDetail lansLevelDetail = lansquenetProp.lansquenetDetail;
        ResLansquenetQuality rQuailityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(lansLevelDetail.bQuality);
        if (rQuailityCfg == null)
            return false;
        // Repeats the cap from GetLanLevelLimit but compares against RealLevel instead of wLevel.
        int maxLevelLimit = rQuailityCfg.iMaxLevel;
        FMainRoleProp mainRoleProp = StorageModule.Instance.GetNowMainRoleInfo();
        if (mainRoleProp == null)
            return false;
        if (maxLevelLimit > mainRoleProp.teamMemberDetail.iLevel)
        {
            maxLevelLimit = mainRoleProp.teamMemberDetail.iLevel;
        }
        if (lansquenetProp.RealLevel >= maxLevelLimit)
        {
            return false;
        }
        int levelLimitExp = 0;
        int useLimitMoney = 0;
        // The exp returned here is the target the loop below fills; the gold output is not used
        // afterwards.
        GetLanUpGoldExpCost(lansLevelDetail, maxLevelLimit, out useLimitMoney, out levelLimitExp);
        FBaseProp baseProp = null;
        ResItemInfo resItem = null;
        int itemCount = 0;
        int sumExp = 0;
        // Fills greedily across item types with one running sum, taking units until the total
        // reaches the target; the last unit can overshoot, so 300-exp items against a 1000 target
        // take 4 for 1200.
        for (int i = 0; i < expItemList.Count; i++)
        {
            baseProp = StorageModule.Instance.GetConsumeInfo(expItemList[i].resID);
            if (baseProp == null)
                continue;
            resItem = FTableMgr.Instance.itemDescTable.FindRecord(baseProp.resID);
            if (resItem == null)
                continue;
            itemCount = 0;
            for (int j = 0; j < baseProp.count; j++)
            {
                sumExp += resItem.iExp;
                itemCount++;
               
                if (sumExp >= levelLimitExp)
                {
                    break;
                }
            }
            if (itemCount > 0)
                SetItemToList(baseProp.resID, itemCount);
            if (sumExp >= levelLimitExp)
            {
                break;
            }
        }
        return true;
    }
	
	//排序，当前雇佣兵之外的，优先最大品质，然后匹配相同品质
	public int CompareLansData(int gid1,int gid2)
	{
		FTempLansquenetData data1 = FLansquenetManager.Instance.FindLansquenetData(gid1,0);
		FTempLansquenetData data2 = FLansquenetManager.Instance.FindLansquenetData(gid2,0);
		
		// If either gid is unknown the pair reports -1 whatever their order.
		if(data1 == null || data2 == null)
			return -1;
		//强化需要的是其它雇佣兵的信息，它们是从后台传过来的，因此需要倒序从大找
		//后台的思路是是倒序，而不是正序 。因此
		//在这里修改成倒序
		if(data1!= null && data2 != null&& data1.quality  == data2.quality&& data1.maxQuality == data2.maxQuality&& data1.level == data2.level)
		{
			if(data1.attrCalculator.BattlePower < data2.attrCalculator.BattlePower)
				return -1;
			if(data1.attrCalculator.BattlePower > data2.attrCalculator.BattlePower)
				return 1;
			return 0;
		}
		
		// Otherwise ascending by maxQuality, then quality, then level, so sorting with this puts
		// the lowest entries first; maxQuality 5 quality 3 sorts before maxQuality 6 quality 2.
		if(data1.maxQuality < data2.maxQuality)
			return -1;
		if(data1.maxQuality > data2.maxQuality)
			return 1;
		
		if(data1.quality < data2.quality)
			return -1;
		if(data1.quality > data2.quality)
			return 1;
		
		if(data1.level < data2.level)
			return -1;	
		
		// Reaching here means maxQuality and quality match and the levels differ, so this return
		// covers only data1.level greater than data2.level.
		return 1;
	}
    /// <summary>
    /// 一键吞噬雇佣兵
    /// </summary>
    public void AutoPutLansquenent()
    {
        // Starts from empty queues so the auto pick replaces any manual selection.
        ClearEatList();
        FTempLansquenetData cutData = FLansquenetManager.Instance.FindLansquenetData(NowShowGid, 0);
        if (cutData == null)
        {
            FDebug.LogError("AutoPutLansquenent curLansData == null");
            return;
        }
        ResLansquenetQuality qualityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(cutData.quality);
        if (qualityCfg == null)
        {
            FDebug.LogError("AutoPutLansquenent qualityData == null");
            return;
        }
		
        List<int> gidList = StorageModule.Instance.GetOwnLansquenetList();
		//强化需要的是其它雇佣兵的信息，它们是从后台传过来的，因此需要倒序从大找
		//后台的思路是是倒序，而不是正序 。因此
		//在这里修改成倒序
		
		gidList.Sort(CompareLansData);
        // The consumable quality range comes from the shown mercenary's quality record, the same
        // range AddLansquenetToList checks again.
        int minQuality = qualityCfg.iMinConsumGrade;
        int maxQuality = qualityCfg.iMaxConsumGrade;
        for (int i = 0; i < gidList.Count; i++)
        {
            FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(gidList[i],0);
            if (data == null)
                continue;
            if (gidList[i] == NowShowGid)
                continue;
            //佣兵出战时不能吞噬
            if (FLansquenetManager.Instance.IsLansquentIsActive(data.lansquenetGID))
                continue;
            // Candidates must fit the range and share the shown mercenary's resId;
            // AddLansquenetToList repeats these checks and fires a change event per added gid.
            if (data.quality <= maxQuality && data.quality >= minQuality && data.resId == cutData.resId)
                AddLansquenetToList(gidList[i]);
            // Stops once the queue holds as many mercenaries as the next quality needs; skipped
            // gids never reach this check.
            if (ToEatLansquenet.Count >= GetNeedNumToNextQuality())
            {
                return;
            }
           
        }


    }
	
	//回到界面刷新的时候自动吞噬
	public bool CheckCanUpQualityLansquenet()
	{
		FTempLansquenetData cutData = FLansquenetManager.Instance.FindLansquenetData(NowShowGid, 0);
        if (cutData == null)
        {
            FDebug.LogError("AutoPutLansquenent curLansData == null");
            return false;
        }
        ResLansquenetQuality qualityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(cutData.quality);
        if (qualityCfg == null)
        {
            FDebug.LogError("AutoPutLansquenent qualityData == null");
            return false;
        }
		
		List<int> gidList = StorageModule.Instance.GetOwnLansquenetList();
		//强化需要的是其它雇佣兵的信息，它们是从后台传过来的，因此需要倒序从大找
		//后台的思路是是倒序，而不是正序 。因此
		//在这里修改成倒序
			
		gidList.Sort(CompareLansData);
        // Filters with the same rules as AutoPutLansquenent but only looks for one usable
        // candidate.
        int minQuality = qualityCfg.iMinConsumGrade;
        int maxQuality = qualityCfg.iMaxConsumGrade;
		for (int i = 0; i < gidList.Count; i++)
        {
            FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(gidList[i],0);
            if (data == null)
                continue;
            if (gidList[i] == NowShowGid)
                continue;
            //佣兵出战时不能吞噬
            if (FLansquenetManager.Instance.IsLansquentIsActive(data.lansquenetGID))
                continue;
           
            if (data.quality <= maxQuality && data.quality >= minQuality )
			{
				if(data.resId == cutData.resId)
				{
					// A single match is enough to return true, and no request is sent in that
					// case.
					return true;
				}
		    }
        }
		
		// With no match, the fight-prepare state gets a tip message and no request; otherwise a
		// one-click quality-up request is sent. Both paths return false, so false does not mean
		// nothing happened.
		if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(protocolMacros.ROLE_OP_ERR_INVALID_CONSUME), 2f, 0f, 0f);
        }
        else
    {
            FLansquenetManager.Instance.SendOneClickQualityUpInfoReq(NowShowGid);
		}
		
		return false;
	}
    //清除霸王餐清单
    public void ClearEatList()
    {
        // Empties both queues without firing the change event.
        ToEatItemList.Clear();
        ToEatLansquenet.Clear();
    }

    //保存等级升级之前数据
    public void SavePreData()
    {
        // No data means neither the snapshot nor nowLevelUpBackExp is updated, so they keep values
        // from the previous call.
        FTempLansquenetData expData = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if( expData == null)
            return ;
        PreLevelLansquenetData.CopyAttributes(expData);
        // Attributes are recalculated on the copy so the snapshot's numbers match its own copied
        // fields.
        PreLevelLansquenetData.attrCalculator.CalcuLansquenet(PreLevelLansquenetData);
		// Read before the request goes out, while the queue still describes what is being sent.
		nowLevelUpBackExp = GetNowAllItemExp() - GetToNowMaxLevelNeedExp();		
    }
    //一键吞噬
    public void SendOneClickUPGradeReq()
    {
        // Snapshot first, so the data replaced by the server's reply can still be shown as the
        // before state.
        SavePreData();		
        FLansquenetManager.Instance.SendOneClickUPGradeReq(NowShowGid);
    }
    //请求升级等级雇佣兵
    public void ReqLansquenentLevelUp()
    {
        // Snapshot first, then the queued items are sent for the shown mercenary.
        SavePreData();
        FLansquenetManager.Instance.ReqAddLansquenetExp(NowShowGid, ToEatItemList);
    }

    //请求雇佣兵品质升级
    public void ReqLansquenentQualityUp()
    {
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid,0);
        if (data == null)
        {
            FDebug.LogError("ReqLansquenentQualityUp data == null");
            return;
        }
        // Quality-up is refused with a popup when the resource's iMaxQuality is already reached; a
        // missing mercenary or resource only logs.
        ResLansquenetBase resbase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(data.resId);
        if (resbase == null)
        {
            FDebug.LogError("Find Reslansquenetbase error in ReqlansquenentQualityUp");
            return; 
        }
        if (data.quality >= resbase.iMaxQuality)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(50024), POPMSG_TYPE.TIPS);
            return;
        }
        SavePreData();
        // Sends the queued material gids; the queue is not cleared here.
        FLansquenetManager.Instance.ReqUpgradeLansquenetQuality(NowShowGid, ToEatLansquenet);
    }

    void Start()
    {

    }

    #region 检查过期
    /// <summary>
    /// 获取指定队员的武器过期情况
    /// </summary>
    /// <param name="detail"></param>
    /// <returns> 0:没有过期 1:主手武器过期 2:副手武器过期 3:双手武器过期</returns>
    public int GetActorWeaponExpired(protocol.PlayListDetail detail)
    {
        // A null detail gives -1, outside the documented range.
        if (detail == null)
            return -1;
        int weaponExpired = 0;
        if (FWeaponUtil.Instance.IsWeaponExpired(detail.iMainHandID))
        {
            weaponExpired = 1; //主手武器过期
        }
        // Off-hand expiry upgrades 1 to 3 or sets 2, so both expired gives 3.
        if (FWeaponUtil.Instance.IsWeaponExpired(detail.iOffHandID))
        {
            if (weaponExpired == 1)
                weaponExpired = 3;//双手武器都过期
            else
                weaponExpired = 2;//副手武器过期
        }
        return weaponExpired;
    }
    /// <summary>
    /// 获取佣兵担保武器装备情况
    /// </summary>
    /// <param name="gid"></param>
    /// <returns>0:武器都装备 1：双手武器都没有装备 2：主手没有装备 3：副手没有装备 =-1 数据错误</returns>
    public int GetActorWeaponEquipInfo(int gid)
    {
        // Gid 0 and a missing detail both return -1; a weapon id of 0 means the slot is empty.
        if (gid == 0)
            return -1;
        protocol.PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (detail == null)
            return -1;
        if (detail.iMainHandID == 0 && detail.iOffHandID == 0)
            return 1;//双手都没有装备武器
        else if (detail.iMainHandID == 0)
            return 2;//主手没有装备武器
        else if (detail.iOffHandID == 0)
            return 3;//副手没有装备武器

        return 0;
    }

    public bool CheckMainWeaponIsOn()
    {
        int eRet = GetActorWeaponEquipInfo(StorageModule.Instance.GetMainRoleGID());
        // Only an empty main hand (codes 1 and 2) blocks; a missing off-hand alone (code 3) still
        // returns true.
        if (eRet == 1 || eRet == 2)
        {
            string sMsg =FTableMgr.Instance.GetPopMsgStr(50029);
            sMsg = string.Format(sMsg, FTableMgr.Instance.GetPopMsgStr(114));
            // The OK popup hands GoToEquipWeapon as its callback.
            FPopMsgMgr.Instance.Show(sMsg, POPMSG_TYPE.OK, string.Empty, GoToEquipWeapon);
            return false;
        }
        return true;
    }
    void GoToEquipWeapon(bool confirm)
    {
        // Replaces the current state with the team screen whatever the confirm value is.
        FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
    }
    /// <summary>
    /// 检查战术小组的过期情况
    /// </summary>
    /// <returns><0 数据错误 =0 没有过期 >0 过期的GID</returns>
    public int CheckTeamValid()
    {
        // Checks the main role first, so its expired weapon is reported ahead of any mercenary's.
        int gid = StorageModule.Instance.GetMainRoleGID();
        protocol.PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (detail == null)
            return -1;
        if (GetActorWeaponExpired(detail) != 0)//有过期
        {
            return detail.iRoleID;
        }
        //检查所有过来的佣兵是否有过期
        List<int> gidLansList = StorageModule.Instance.GetOwnLansquenetList();
        if (gidLansList != null)
        {
            for (int i = 0; i < gidLansList.Count; i++)
            {
                // Only mercenaries that IsEquipLanquenet accepts are checked; the first one with
                // any expired weapon wins.
                if (!StorageModule.Instance.IsEquipLanquenet(gidLansList[i]))
                    continue;
                detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gidLansList[i]);
                if (detail == null)
                    continue;
                if (GetActorWeaponExpired(detail) != 0)//有过期
                {
                    return detail.iRoleID;
                }
            }

        }
        // 0 means nothing expired; a missing main role detail returned -1 above.
        return 0;
    }

    public void OnMainActorWeaponExpired(bool confirm)
    {
        // Declining leaves the expired weapons in place.
        if (!confirm)
            return;
        int gid = StorageModule.Instance.GetMainRoleGID();
        protocol.PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (detail == null)
            return;
        int delResId = 0;
        int delResId1 = 0;
        if (FWeaponUtil.Instance.IsWeaponExpired(detail.iMainHandID))//主手武器过期
        {
            delResId = detail.iMainHandID;
            // The slot id is cleared on the stored detail object and the weapon info is deleted;
            // unlike the mercenary handler, no destroy request is sent here.
            detail.iMainHandID = 0;
            StorageModule.Instance.DeleteWeaponInfo(delResId);
        }
        if (FWeaponUtil.Instance.IsWeaponExpired(detail.iOffHandID))//副手武器过期
        {
            delResId1 = detail.iOffHandID;
            detail.iOffHandID = 0;
            StorageModule.Instance.DeleteWeaponInfo(delResId1);
        }
        // Returns to the main page whether or not a weapon was removed.
        FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState));        
    }
    public void OnLanAtorWeaponExpired(bool confirm)
    {
        if (!confirm)
            return;
        protocol.PlayListDetail detail;
        List<int> gidLansList = StorageModule.Instance.GetOwnLansquenetList();
        int delResId = 0;
        if (gidLansList != null)
        {
            for (int i = 0; i < gidLansList.Count; i++)
            {
                if (!StorageModule.Instance.IsEquipLanquenet(gidLansList[i]))
                    continue;
                detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gidLansList[i]);
                if (detail == null)
                    continue;
                if (FWeaponUtil.Instance.IsWeaponExpired(detail.iMainHandID))
                {
                    delResId = detail.iMainHandID;
                    detail.iMainHandID = 0;
                    StorageModule.Instance.DeleteWeaponInfo(delResId);
                    // Mercenary weapons are also destroyed through FRoleManager after the local
                    // slot and weapon info are cleared.
                    FRoleManager.Instance.HandleReqDestoryItemReq(delResId, 0, 1);
                }
                if (FWeaponUtil.Instance.IsWeaponExpired(detail.iOffHandID))
                {
                    delResId = detail.iOffHandID;
                    detail.iOffHandID = 0;
                    StorageModule.Instance.DeleteWeaponInfo(delResId);

                    FRoleManager.Instance.HandleReqDestoryItemReq(delResId, 0, 1);
                }

            }

        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState));        
    }
    /// <summary>
    /// 自动取优，武器
    /// </summary>
    public void ReviseMainActorWeaponTaken()
    {
        FDebug.Log("[FUIActorUtil]::OnAutoAdjustMainActorWeaponTaken");
        // 监测主角道具对象是否有效
        int gid = StorageModule.Instance.GetMainRoleGID();
        // Gid 0 means no main role is known yet, so nothing is switched.
        if (gid == 0)
            return;
        protocol.PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (detail == null)
            return;
        // Only the main hand is revised; an empty slot counts the same as an expired weapon.
        if (detail.iMainHandID == 0 || FWeaponUtil.Instance.IsWeaponExpired(detail.iMainHandID))
        {
            int iWeaponID = FWeaponUtil.Instance.FindUnUsedWeapon();
            // Requests a switch to whatever FindUnUsedWeapon returns, with no check of that id
            // here.
            FWeaponUtil.Instance.HandleWeaponReqSwitch(0, 1, iWeaponID);
        }


    }

    #endregion

# region CheckAvatarInvalid

    /// <summary>
    /// check player weapon detail
    /// </summary>
    /// <returns>true: player default weapon is on</returns>
    public bool CheckPlayerMainWeaponValid()
    {
        int gid = StorageModule.Instance.GetMainRoleGID();
        // Same rule as CheckMainWeaponIsOn, but with an OK/No popup and OnPlayerWeaponInvalid as
        // the callback.
        int eRet = Instance.GetActorWeaponEquipInfo(gid);

        if (eRet == 1 || eRet == 2)
        {
            string sMsg = FTableMgr.Instance.GetPopMsgStr(50029);
            sMsg = string.Format(sMsg, FTableMgr.Instance.GetPopMsgStr(114));
            FPopMsgMgr.Instance.Show(sMsg, POPMSG_TYPE.OK_NO, string.Empty, OnPlayerWeaponInvalid);

            return false;
        }

        return true;
    }

    /// <summary>
    /// check player owned avatars for expiry.
    /// return 0: no expired avatar, or no game root
    /// return 1: an expired avatar exists
    /// return 2: the currently equipped avatar is expired
    /// </summary>
    /// <returns></returns>
    public int CheckPlayerOwnAvatarExpired()
    {
        // Without a game root nothing is checked and 0 is returned, the same as no expiry.
        if (FGameRoot.Instance == null)
        {
            FFileLogger.LogError("CheckPlayerOwnAvatarExpired failed, FGameRoot.Instance is null!");
            return 0;
        }
        int equipedAvatarID = StorageModule.Instance.GetPreEquipAvatarID();
        int retVal = 0;
        protocol.SkinOne avatarInfo = null;
        // chState 3 marks an expired avatar; the equipped avatar sets 2 and stops the scan, while
        // any other expired avatar sets 1 and the scan goes on in case the equipped one follows.
        for (int i = 0; i < StorageModule.Instance.PlayerAvatarAllInfo.Count; i++)
        {
            avatarInfo = StorageModule.Instance.PlayerAvatarAllInfo[i];
            if (avatarInfo == null)
                continue;
            if (avatarInfo.chState == 3)
            {
                if (avatarInfo.iAvatarID == equipedAvatarID)
                {
                    retVal = 2;
                    break;
                }
                else
                {
                    retVal = 1;
                }
            }
        }

        return retVal;
    }
    public void OnAvatarExpiredProcess(bool choose)
    {
        // Sends a use operation with avatar id 0 whatever choose is, then leaves the avatar screen
        // if it is the current state.
        StorageModule.Instance.HandleAvatarReqOperation(0, protocol.SkinOpType.SKIN_OP_TYPE_USE);

        FFEStateBase iCurrentState = FFEStateManager.Instance.GetCurrentState();
        if (iCurrentState is FFECharacterAvatarState)
        {
            FFEStateManager.Instance.ExitState();
        }
    }

    private void OnPlayerWeaponInvalid(bool confirm)
    {
        // The team screen opens only on confirm, but the invite panel is hidden on either answer.
        if (confirm)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
        }

        if (FFrontEndHUD.Instance != null)
        {
            if (FFrontEndHUD.Instance.PVPbeInviteFriendPanel != null)
            {
                FFrontEndHUD.Instance.PVPbeInviteFriendPanel.gameObject.SetActive(false);
            }          
        }
    }

    public RecordTable<ResEquipmentConsume> GetEquipConsumeTable(int equipindex)
    {
        RecordTable<ResEquipmentConsume> levelUpCfgTable = null;
        // Equipment slot index 0 to 4 picks the upgrade cost table; any other index logs and
        // returns null.
        switch (equipindex)
        {
            case 0:
                levelUpCfgTable = FTableMgr.Instance.equipmentHeadgearUpgradeTable;
                break;
            case 1:
                levelUpCfgTable = FTableMgr.Instance.equipmentClothesUpgradeTable;
                break;
            case 2:
                levelUpCfgTable = FTableMgr.Instance.equipmentTrousersUpgradeTable;
                break;
            case 3:
                levelUpCfgTable = FTableMgr.Instance.equipmentShoesUpgradeTable;
                break;
            case 4:
                levelUpCfgTable = FTableMgr.Instance.equipmentGloveUpgradeTable;
                break;
            default:
                FDebug.LogError("equipmentIndex is error");
                break;
        }
        return levelUpCfgTable;

    }

    public int IsEuqipCanUpLevel(int equipmentIndex, int equipmentCurLevel = -1, int roleLevel = -1)
    {
        // The four-argument version replaces equipmentCurLevel and roleLevel from stored data, so
        // the values passed here do not change the result.
        return IsEuqipCanUpLevel(Instance.NowShowGid, equipmentIndex, equipmentCurLevel, roleLevel);
    }


    public bool IsLansquenetCanUp(int gid = 0)
    {
        // Side effect: a known gid becomes the shown character before the checks run.
        if (gid != 0 && FLansquenetManager.Instance.FindLansquenetData(gid,0) != null)
            NowShowGid = gid;
        if (IsMainRole())
            return false;
        FTempLansquenetData data = GetNowLansquenetData();
        if (data == null)
            return false;
        // A mercenary at or above the main role level, or at its quality's max level, cannot
        // level.
        if (data.level >= GetMainRoleLevel())
            return false;
        ResLansquenetQuality resdata = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
        if (resdata != null && data.level >= resdata.iMaxLevel)
            return false;

        //计算当前等级和下级的差值
        ResLansquenetUpgrade resnowLevel = FTableMgr.Instance.lansquenetUpgrade.FindRecord(data.level);
        // Exp to the next level: record level's cumulative total minus current exp; level 5 at
        // 2000 with curExp 1800 needs 200.
        int differenceExp = resnowLevel.iTotalExp - data.curExp;

        // Sums owned exp items as exp times count, stopping once the total covers the gap; an item
        // without a record adds nothing.
        List<FBaseProp> protList = StorageModule.Instance.GetPropItemByType(3, 6);
        int expItemSum = 0;
        for (int i = 0; i < protList.Count; i++)
        {
            if (protList[i] != null)
            {
                ResItemInfo resItem = FTableMgr.Instance.itemDescTable.FindRecord(protList[i].resID);
                if (resItem != null)
                    expItemSum += resItem.iExp * protList[i].count;
            }
            if (expItemSum >= differenceExp)
                break;
        }

        if (expItemSum < differenceExp)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsLansquenetCanQuality(int gid = 0)
    {
        // Also sets NowShowGid as a side effect for a known gid.
        if (gid != 0 && FLansquenetManager.Instance.FindLansquenetData(gid, 0) != null)
            NowShowGid = gid;
        if (IsMainRole())
            return false;

        if (IsLansquenetMaxquality())
        {
            return false;
        }
        //是否有可用材料
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(NowShowGid, 0);
        if (data == null)
            return false;

        ResLansquenetQuality qualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
        if (qualityRes == null)
            return false;
        // Quality-up is only possible at the current quality's max level, so a lower level returns
        // false before materials are counted.
        if (qualityRes != null && data.level < qualityRes.iMaxLevel)
            return false;

        //可用材料
        List<int> gidList = StorageModule.Instance.GetOwnLansquenetList();
        gidList.Sort(CompareLansData);
        int minQuality = qualityRes.iMinConsumGrade;
        int maxQuality = qualityRes.iMaxConsumGrade;
        int useCount = 0;
        for (int i = 0; i < gidList.Count; i++)
        {
            FTempLansquenetData lans = FLansquenetManager.Instance.FindLansquenetData(gidList[i], 0);
            if (lans == null)
                continue;
            if (gidList[i] == NowShowGid)
                continue;
            //佣兵出战时不能吞噬
            if (FLansquenetManager.Instance.IsLansquentIsActive(lans.lansquenetGID))
                continue;

            // Counts candidates under the same rules as AutoPutLansquenent without queuing them,
            // and returns true once the count reaches the required number.
            if (lans.quality <= maxQuality && lans.quality >= minQuality && data.resId == lans.resId)
            {
                useCount++;
            }

            if (useCount >= GetNeedNumToNextQuality())
            {
                return true;
            }
        }
        return false;
    }

    public ResEquipmentConsume GetEquipConsume(int equipmentIndex, int equipmentCurLevel = -1, int roleLevel = -1)
    {
        int gid = Instance.NowShowGid;
        // Default arguments are overwritten here from stored data, so callers need only the slot
        // index.
        if (StorageModule.Instance.IsMainRole(gid))
        {
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);
            if (roleData == null)
                return null;
            if (equipmentIndex >= roleData.equipmentLevel.Length)
                return null;
            equipmentCurLevel = roleData.equipmentLevel[equipmentIndex];
            roleLevel = roleData.level;
        }
        else
        {
            FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(gid,0);
            if (lansquenetData == null)
            {

                return null;
            }
            if (equipmentIndex >= lansquenetData.equipmentLevel.Length)
                return null;
            equipmentCurLevel = lansquenetData.equipmentLevel[equipmentIndex];
            roleLevel = lansquenetData.level;
        }
        RecordTable<ResEquipmentConsume> levelUpCfgTable = GetEquipConsumeTable(equipmentIndex);
        if (levelUpCfgTable != null)
        {
            // Returns the cost record keyed by the current equipment level, which is the cost of
            // the step to the next level.
            return levelUpCfgTable.FindRecord(equipmentCurLevel);
        }

        return null;
    }
    /// <summary>
    /// 判断是否可以升级
    /// </summary>
    /// <param name="equipmentIndex"></param>
    /// <param name="equipmentCurLevel">-1的主角从其身上获取数据</param>
    /// <returns>0 可以升格, 1 升阶材料不足, 2 升阶失败, 低于角色等级, 3 金币不足, 4一阶水晶不足, 5到达装备最高等级，不能升</returns>
    public int IsEuqipCanUpLevel(int Gid, int equipmentIndex, int equipmentCurLevel, int roleLevel)
    {
        // Return codes follow EquipUpGradeResultType: 6 for missing data or table, then 5, 1, 2,
        // 3, 4 in the order of the checks below, and 0 when all pass.
        if (StorageModule.Instance.IsMainRole(Gid))
        {
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(Gid);
            if (roleData == null)
                return 6;
            if (equipmentIndex >= roleData.equipmentLevel.Length)
                return 6;
            equipmentCurLevel = roleData.equipmentLevel[equipmentIndex];
            roleLevel = roleData.level;
           
        }
        else
        {
            FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(Gid, 0);
            if (lansquenetData == null)
            {

                return 6;
            }
            if (equipmentIndex >= lansquenetData.equipmentLevel.Length)
                return 6;
	
            equipmentCurLevel = lansquenetData.equipmentLevel[equipmentIndex];
            roleLevel = lansquenetData.level;
        }
        RecordTable<ResEquipmentConsume> levelUpCfgTable = GetEquipConsumeTable(equipmentIndex);
        if (levelUpCfgTable == null)
            return 6;
        int nextLevel = equipmentCurLevel + 1;
        // Full level is detected by the next level's key being absent.
        if (!levelUpCfgTable.ContainsKey(nextLevel))
	{
		return 5;
	}
        // Costs come from the current level's record, so a move from 9 to 10 reads record 9 after
        // checking that key 10 exists.
        ResEquipmentConsume upLevelCost = levelUpCfgTable.FindRecord(equipmentCurLevel);
        if (!IsEquipMatrialEnough(upLevelCost))
	{
		return 1;
	}
        // Equipment cannot go past the owner's level; equal levels already fail.
        if (equipmentCurLevel >= roleLevel)
        {
            return 2;
        }
        if (FGlobalPlayerData.Instance.Gold < upLevelCost.iNeedGold)
        {
            return 3;
        }
        if (FGlobalPlayerData.Instance.Diamond < upLevelCost.iNeedDiamond)
        {
            return 4;
        }
        return 0;
    }

    bool IsEquipMatrialEnough(ResEquipmentConsume upLevelCost)
    {
        if (upLevelCost == null)
        {
            FDebug.LogError("IsEquipMatrialEnough upLevelCost == null");
            return false;
        }
        // Walks the five piece tiers in a fixed order; tiers with a need of 0 or less are skipped,
        // and the first shortage returns false.
        for (int i = 0; i < 5; i++)
        {
            int needNum = 0;
            int curResId = 0;
            if (i == 0)
            {
                needNum = upLevelCost.iWhitePieceNum;
                curResId = upLevelCost.iWhitePieceID;
            }
            else if (i == 1)
            {
                needNum = upLevelCost.iGreenPieceNum;
                curResId = upLevelCost.iGreenPieceID;
            }
            else if (i == 2)
            {
                needNum = upLevelCost.iBluePieceNum;
                curResId = upLevelCost.iBluePieceID;
            }
            else if (i == 3)
            {
                needNum = upLevelCost.iPurplePieceNum;
                curResId = upLevelCost.iPurplePieceID;
            }
            else if (i == 4)
            {
                needNum = upLevelCost.iOrangePieceNum;
                curResId = upLevelCost.iOrangePieceID;
            }
            if (needNum <= 0)
                continue;
            FMaterialProp prop = StorageModule.Instance.GetMaterialInfo(curResId);
            // A material not in storage counts as 0 held.
            int haveNum = prop == null ? 0 : prop.count;
            if (needNum > haveNum)
                return false;
        }
        return true;
    }

    public bool IsLansquenetMaxquality()
    {
        FTempLansquenetData data = GetNowLansquenetData();
        if (data == null)
            return false;
        // An unknown resource gives a limit of 0, so any quality counts as max.
        int maxquality = Instance.GetLimitQualityByGid(data.lansquenetGID);
        if (data.quality >= maxquality)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 装备GetEquipUpgreadeValue
    public RecordTable<ResEquipmentUpgrade> GetLansquentEquipUpgreade(int index)
    {
        RecordTable<ResEquipmentUpgrade> table = null;
        // Mercenary stat-upgrade tables by slot 0 to 4; an unknown index logs and returns null.
        switch (index)
        {
            case 0:
                table = FTableMgr.Instance.lanshelmetEquipmentUpgradeTable;
                break;
            case 1:
                table = FTableMgr.Instance.lansjacketEquipmentUpgradeTable;
                break;
            case 2:
                table = FTableMgr.Instance.lanstrousersEquipmentUpgradeTable;
                break;
            case 3:
                table = FTableMgr.Instance.lansshoesEquipmentUpgradeTable;
                break;
            case 4:
                table = FTableMgr.Instance.lansglovesEquipmentUpgradeTable;
                break;
            default:
                FDebug.LogError("Get EquipLevelUpCFg Error GetLansquenetEquipUpgrade");
                break;
        }
        return table;
        
    }

    public RecordTable<ResEquipmentUpgrade> GetPlayerEquipUpgreade(int index)
    {
        RecordTable<ResEquipmentUpgrade> table = null;
        // Player counterpart of the table above, with the same slot numbering.
        switch (index)
        {
            case 0:
                table = FTableMgr.Instance.playerhelmetEquipmentUpgradeTable;
                break;
            case 1:
                table = FTableMgr.Instance.playerjacketEquipmentUpgradeTable;
                break;
            case 2:
                table = FTableMgr.Instance.playertrousersEquipmentUpgradeTable;
                break;
            case 3:
                table = FTableMgr.Instance.playershoesEquipmentUpgradeTable;
                break;
            case 4:
                table = FTableMgr.Instance.playerglovesEquipmentUpgradeTable;
                break;
            default:
                FDebug.LogError("Get EquipLevelUpCFg Error GetLansquenetEquipUpgrade");
                break;
        }
        return table;

    }

    public float GetActorBattleValueByIndex(FCharactorAttrCalculator attr, int index)
    {
        float value = 0f;
			// Indices 0 to 9 map to the same attributes as GetActorValueDescByindex and
			// GetEquipUpgradeValueByIndex; an unknown index logs and returns 0.
			switch (index)
			{
			    case 0:
			        value = attr.maxHealth;
			        break;
			    case 1:
			        value = attr.finalArmor ;
			        break;
			    case 2:
			        value = attr.CriticalRate ;
			        break;
			    case 3:
			        value = attr.reloadSpeedFactor ;
			        break;
			    case 4:
			        value = attr.skillCDFactor ;
			        break;
			    case 5:
			        value = attr.moveSpeedFactor ;
			        break;
			    case 6:
			        value = attr.AIHitRate ;
			        break;
			    case 7:
			        value = attr.AIBeDeamageAvoid ;
			        break;
			    case 8:
			        value = attr.AICrouchDuration ;
			        break;
			    case 9:
			        value = attr.skillPower ;
			        break;
			    default:
			        FDebug.LogError("Get GetActorBattleValueByIndex Error");
			        break;
			}
			return value;
    }

    //插入字符设计复杂，只能拿几个属性看
    public string GetActorValueDescByindex(FCharactorAttrCalculator attr, int index)
    {
        string retStr = string.Empty;
        switch (index)
        {
            case 0:
                retStr = attr.maxHealth.ToString();
                break;
            case 1:
                retStr = attr.finalArmor.ToString();
                break;
            case 2:
                // Rates are shown times 100 with one decimal and a percent sign, so 0.125 shows as
                // 12.5%.
                retStr = (attr.CriticalRate * 100f).ToString("0.0")+"%";
                break;
            case 3:
                retStr = ((attr.reloadSpeedFactor) * 100f).ToString("0.0")+"%";
                break;
            case 4:
                retStr = ((attr.skillCDFactor) * 100f).ToString("0.0")+"%";
                break;
            case 5:
                // Move speed is shown as 5 times one plus the factor, so a factor of 0.2 shows
                // 6.0.
                retStr = (5f*(1 + attr.moveSpeedFactor)).ToString("0.0");
                break;
            case 6:
                retStr = (attr.AIHitRate * 100f).ToString("0.0")+"%";
                break;
            case 7:
                retStr = ((attr.AIBeDeamageAvoid) ).ToString("0.0");
                break;
            case 8://怪物中的不使用或在装备属性中不会变化，没法插值
                retStr = ((attr.AICrouchDuration) ).ToString("0.0");
                break;
            case 9:
                retStr = (attr.skillPower ).ToString();
                break;
            default:
                FDebug.LogError("Get GetActorBattleValueByIndex Error");
                break;
        }

        return retStr;
    }

    public string GetActorValueDescByvalue(float value1, int index)
    {
        string retStr = string.Empty;
        switch (index)
        {
            case 0:
                retStr = value1.ToString();
                break;
            case 1:
                retStr = value1.ToString();
                break;
            case 2:
                retStr = (value1 * 100f).ToString("0.0") + "%";
                break;
            case 3:
                retStr = (value1 * 100f).ToString("0.0") + "%";
                break;
            case 4:
                retStr = (value1 * 100f).ToString("0.0") + "%";
                break;
            case 5:
                retStr = (5f * (1 + value1)).ToString("0.0");
                break;
            case 6:
                retStr = (value1 * 100f).ToString("0.0") + "%";
                break;
            case 7:
                retStr = (value1).ToString("0.0");
                break;
            case 8:
                retStr = (value1).ToString("0.0");
                break;
            case 9:
                retStr = (value1).ToString();
                break;
            default:
                FDebug.LogError("Get GetActorBattleValueByIndex Error");
                break;
        }

        return retStr;
    }

    public float GetEquipUpgradeValueByIndex(ResEquipmentUpgrade cfg, int index)
    {
        float value = 0f;
        // Maps upgrade config fields onto the shared index scheme; index 8 reads fAttackInterval
        // while the actor methods read AICrouchDuration at 8.
        switch (index)
        {
            case 0:
                value = cfg.iHP;
                break;
            case 1:
                value = cfg.iArmor;
                break;
            case 2:
                value = cfg.fCriticaPercent;
                break;
            case 3:
                value = cfg.fReloadTime;
                break;
            case 4:
                value = cfg.fSkillCD;
                break;
            case 5:
                value = cfg.fMovePercent;
                break;
            case 6:
                value = cfg.fHitPercent;
                break;
            case 7:
                value = cfg.fDemageAvoid;
                break;
            case 8:
                value = cfg.fAttackInterval;
                break;
            case 9:
                value = cfg.iSkillPower;
                break;
            default:
                FDebug.LogError("Get GetActorBattleValueByIndex Error");
                break;
        }
        return value;
    }


    public List<int> GetEquipUpChangeAttrList(int index)
    {
        RecordTable<ResEquipmentUpgrade> upgradeList;
        // The player or mercenary upgrade table is chosen by IsMainRole, that is, by NowShowGid.
        if (IsMainRole())
        {
            upgradeList = GetPlayerEquipUpgreade(index);
        }
        else
        {
            upgradeList = GetLansquentEquipUpgreade(index);
        }
        if (upgradeList == null)
        {
            FDebug.LogError("GetEquipUpChangeAttrList upgradelist == null");
            return null;
        }
        // Only record 1 is examined, so an attribute counts as changing when that record gives it
        // a value above zero.
        ResEquipmentUpgrade upgradeCfg = upgradeList.GetRecord(1);
        List<int> retList = new List<int>();
        for (int i = 0; i < AttrDescList.Length; i++)
        {
            // For example a record with iHP 50, iArmor 10 and everything else 0 yields the list 0
            // and 1.
            if (GetEquipUpgradeValueByIndex(upgradeCfg, i) > 0f)
                retList.Add(i);
           
            
        }
        return retList;
    }

    public bool IsEqualFloat(float a,float b)
    {
        // Absolute tolerance of 0.00001, meant for values near the attribute scale and not for
        // relative comparison.
        return Math.Abs(a - b) < 0.00001f;
    }
    #endregion

    public FCharactorAttrCalculator GetNowAttrCaculator()
    {
        // Null when the selected role or mercenary data is missing.
        if (IsMainRole())
        {
            int gid = StorageModule.Instance.GetMainRoleGID();
            FTempRoleData data = FRoleManager.Instance.FindSingleRoleData(gid);
            if (data != null)
            {
                return data.attrCalculator;
            }
        }
        else
        {
            FTempLansquenetData lansData = GetNowLansquenetData();
            if (lansData != null)
            {
                return lansData.attrCalculator;
            }
        }
        return null;
       
    }
    public int GetLanquenetQualityLevelDesc(int quality)
    {
        string lstarSprite;
        // Only the type from FWeaponUtil is returned; the sprite name output is discarded.
        int type = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(quality,out lstarSprite);
        return type;
    }

    /// <summary>
    /// 是否触发雇佣兵的主动技能
    /// </summary>
    public bool IsLanquenetSkillHandle(int lansqunetGid)
    {
        FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(lansqunetGid, 0);
        if (lansData == null)
        {
            return false;
        }
        ResParallel resCfg = FTableMgr.Instance.parallelTable.FindRecord(lansData.resId);
        // No mercenary, no parallel record, or a quality above iTotal returns false.
        if (resCfg == null || lansData.quality > resCfg.iTotal)
            return false;
       // Quality is used as a 1-based slot index with a floor of 1, so qualities 0 and 1 both read
       // slot 0.
       Parallels lanParallels = resCfg.astParallels[Mathf.Max(1,lansData.quality) - 1];
        ResParallelAttr resAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(lanParallels.ParallelIDs[0]);
        // Only the first parallel id of that slot is looked up, and the check is that its trigger
        // event id equals 9.
        return resAttr.iTriggerEventID == 9;
    }

    public ResParallelAttr FindParallelAttr(int resId,int quality)
    {
        ResParallel resCfg = FTableMgr.Instance.parallelTable.FindRecord(resId);
        // Same lookup as IsLanquenetSkillHandle, returning the record itself or null.
        if (resCfg == null || quality > resCfg.iTotal)
            return null;
        Parallels lanParallels = resCfg.astParallels[Mathf.Max(1, quality) - 1];
        ResParallelAttr resAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(lanParallels.ParallelIDs[0]);
        return resAttr;
    }

    public string GetLansquentQualityName(int quality)
    {
        // Qualities up to 5 format message 700439 with the quality itself; higher ones use 700440
        // with quality minus 5, so 7 formats with 2.
        if (quality <= 5)
            return string.Format(FTableMgr.Instance.GetPopMsgStr(700439), quality);
        return string.Format(FTableMgr.Instance.GetPopMsgStr(700440), quality - 5);
    }

    /// <summary>
    /// Values 0 to 6 follow the declaration order and match the codes returned by
    /// IsEuqipCanUpLevel.
    /// </summary>
    public enum EquipUpGradeResultType
    {
        EquipUpGrade_Sucess = 0,
        EquipUpGrade_Fail_Material_notEnough,
        EquipUpGrade_Fail_BeyondActorLevel,
        EquipUpGrade_Fail_NotEnoughMoney,
        EquipUpGrade_Fail_NotEnoughDiamond,
        EquipUpGrade_Fail_FullLevel,// 满级
        EquipUpGrade_Fail_OterError

    }
}
