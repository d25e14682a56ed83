/*
 * Data holders around weapons: a skin entry with state and expiry, the weapon detail record with
 * its level kept as a TssSdtShort, decompose and convert results, and the state of one upgrade.
 * UpgradeConsumeInfo collects costs and gained exp for a target and keeps a copy of a weapon's
 * detail in cacheWeaponDetail. Its Clear and Reset methods zero different subsets of its fields so
 * a new choice can start.
 */
using System.Collections.Generic;
using protocol;

/// <summary>
/// One weapon skin: its resource and instance ids, its state and its expiry time as given.
/// </summary>
public class WeaponAvatarItemData
{
    public int avatarResID;
    public int avatarInsID;
    public WEAPON_SKIN_STATE_TYPE avatarState;
    public uint dwExpiredTime;

    public WeaponAvatarItemData(int resid, int insID, WEAPON_SKIN_STATE_TYPE state, uint time)
    {
        avatarResID = resid;
        avatarInsID = insID;
        avatarState = state;
        dwExpiredTime = time;
    }
}

/// <summary>
/// 保存武器详细信息
/// </summary>
public class WeaponDetail_TssSdt
{
    /// <summary>
    /// 武器实例Id
    /// </summary>
    public int iId;
    /// <summary>
    /// 武器表中Id
    /// </summary>
    public int iResId;
    /// <summary>
    /// 武器品质
    /// </summary>
    public byte bQuality;
    /// <summary>
    /// 武器最大品质限制
    /// </summary>
    public byte bQualityLimit;
    /// <summary>
    /// 当前等级
    /// </summary>

    protected TssSdtShort nLevelTss;

    /// <summary>
    /// Public short view of nLevelTss; the level is stored only as a TssSdtShort and converted on
    /// each get and set.
    /// </summary>
    public short nLevel
    {
        get
        {
            return (short)nLevelTss;
        }
        set
        {
            nLevelTss = (TssSdtShort)value;
        }
    }
    /// <summary>
    /// 武器经验
    /// </summary>
    public uint dwExp;
    /// <summary>
    /// 武器战分
    /// </summary>
    public int iCombatScore;
    /// <summary>
    /// 武器零件 每个零件的实例Id
    /// </summary>
    public ushort[] Part; //6
    /// <summary>
    /// 标记，如：绑定 是否锁定
    /// </summary>
    public byte bFlag;

    /// <summary>
    /// 武器序列号
    /// </summary>
    public uint dwSerial;

    /// <summary>
    /// 武器到期时间[年月日小时分钟]:共12位如:201402101520
    /// </summary>
    public uint dwExpireTime;

    /// <summary>
    /// 商店紫武 是否已经误操作过，避免玩家多次误操作
    /// 注意: 是否能商店误操作 accessid
    /// </summary>
    public sbyte isLocked;


    //皮肤id
    public int iSkinAvatarId;
    public int iSkinId;

    public WeaponDetail_TssSdt()
    {
        // The part array's length comes from protocolMacros.WEAPON_PART_CNT.
        Part = new ushort[protocolMacros.WEAPON_PART_CNT];
    }
}

/// <summary>
/// 分解,转化需要的本地数据
/// </summary>
public class LocalRetItemInfo
{
    public int iResID;
    public int iItemCount;
}

/// <summary>
/// 分解转化返回的数据
/// </summary>
public class LocalRetItems
{
    public int iTarget;
    public List<LocalRetItemInfo> retItems;

    public WeaponDecomposeType decomposType;

    public enum LearnType
    {
        Learn_Type_GOLD = 0,
        Learn_Type_GEM = 1,
    }
    public LocalRetItems()
    {
        // Starts with target 0 and an empty result list rather than null.
        iTarget = 0;
        retItems = new List<LocalRetItemInfo>();
    }
}

/// <summary>
/// 武器进化品质 消耗信息 升级消耗金币
/// </summary>
public class UpgradeConsumeInfo
{
    public int iTarget;         // 武器或载具
    public int iWidgetID;       // 升级武器的资源Id
    public int iDiamond;        // 需要的钻石
    public int iMoney;          // 需要金币
    public int iMaxLevelExp;     // 升级武器到最大等级所需经验
    public int iGetExp;         // 吃的卡片可以得到多少经验
    public int iNextLevelExp;   // 升级到下一级还需要吃的经验值
    public int iCanUpLevel;     // 可以升级到的等 
    public int iToLevel;        // 欲达到的等级
    public int iCanUpQuality;   // 可以升级到的品质

    public List<FBaseProp> itemToBeConsumeList;        // 需要消耗的物品列表

    public WeaponDetail_TssSdt cacheWeaponDetail;

    public bool hasRetItem = false;         //  是否有道具购回

    public ConsumeRes consumeRes;

    public UpgradeConsumeInfo()
    {
        // All counters start at 0, and cacheWeaponDetail and the consume list are created here.
        iTarget = 0;
        iWidgetID = 0;
        iDiamond = 0;
        iMoney = 0;
        iGetExp = 0;
        iCanUpLevel = 0;
        iCanUpQuality = 0;
        iNextLevelExp = 0;
        iMaxLevelExp = 0;
        iToLevel = 0;
        cacheWeaponDetail = new WeaponDetail_TssSdt();
        itemToBeConsumeList = new List<FBaseProp>(6);
    }

    public void Clear()
    {
        // Clear resets the per-choice values but keeps iTarget, iNextLevelExp and iMaxLevelExp.
        // Reset also zeroes iTarget and iNextLevelExp but keeps iMaxLevelExp. Neither touches
        // hasRetItem, consumeRes or cacheWeaponDetail.
        iWidgetID = 0;
        iDiamond = 0;
        iMoney = 0;
        iGetExp = 0;
        iCanUpLevel = 0;
        iCanUpQuality = 0;
        iToLevel = 0;
        itemToBeConsumeList.Clear();
    }

    public void Reset()
    {
        iTarget = 0;
        iWidgetID = 0;
        iDiamond = 0;
        iMoney = 0;
        iGetExp = 0;
        iCanUpLevel = 0;
        iCanUpQuality = 0;
        iNextLevelExp = 0;
        iToLevel = 0;
        itemToBeConsumeList.Clear();
    }

    public void CacheWeaponDetail(WeaponDetail_TssSdt detail)
    {
        // Copies id, resource id, level, exp, quality, quality limit and parts into the existing
        // cached object; serial, score, flags, expiry and skin fields are not copied. Does nothing
        // when either object is null.
        if (detail == null || cacheWeaponDetail == null)
        {
            return;
        }

        cacheWeaponDetail.dwExp = detail.dwExp;
        cacheWeaponDetail.bQuality = detail.bQuality;
        cacheWeaponDetail.bQualityLimit = detail.bQualityLimit;
        cacheWeaponDetail.nLevel = detail.nLevel;
        cacheWeaponDetail.iResId = detail.iResId;
        cacheWeaponDetail.iId = detail.iId;

        // Stops at the shorter of WEAPON_PART_CNT and detail.Part, so a shorter source leaves the
        // remaining cached parts unchanged.
        for (int i = 0; i < protocolMacros.WEAPON_PART_CNT; i++)
        {

            if (i >= detail.Part.Length)
            {
                break;
            }

            cacheWeaponDetail.Part[i] = detail.Part[i];
        }
    }

    /// <summary>
    /// 构造 白严格强化提示信息
    /// </summary>
    /// <returns></returns>
    public ConsumeRes GetConsumeDesc()
    {
        // This returns whatever was assigned to consumeRes, which is RES_WEAPON_NORMAL unless it was set.
        return consumeRes;
    }

}
