/*
 * Weapon logic for the client, kept in one lazily created singleton that reads the weapon,
 * quality, level-cost, part-upgrade, skin and decompose tables together with StorageModule's
 * weapons and items. Attribute values and battle power are computed from a WeaponDetail_TssSdt,
 * and the preview overloads briefly write a level, quality or part into that detail and restore it
 * before returning. The upgrade screen's choice is shared state: selectedItems and selectedWeapons
 * feed OnUpdateConsumInfo, which rebuilds consumeInfo, and HandleReqWeaponOp sends that list to
 * the server. The answer handlers are registered when the singleton is created. They apply the
 * server's result to storage using the same consumeInfo and selectedBatchWeapons, so those must
 * still describe the request when its answer arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// Weapon rules on top of the weapon tables and the player's storage: attribute values by level,
/// quality and part level, battle power, quality tiers, lease time, the weapon upgrade and
/// decompose screens' selections and previews, and the weapon requests to the server with their
/// answers.
/// </summary>
public class FWeaponUtil
{
    private static FWeaponUtil mInstance = null;

    /// <summary>
    /// The singleton is created on first read, and that is the only time RegisterMsgHandlers runs.
    /// If FNetMsgManager does not exist yet at that moment, the answer handlers are never
    /// registered, so the first read has to come after the network manager is up.
    /// </summary>
    public static FWeaponUtil Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FWeaponUtil();
                mInstance.RegisterMsgHandlers();
            }
            return mInstance;
        }
    }

    /// <summary>Attribute ids 1..9: damage, critical, reload time, accuracy, clip, fire rate, range, penetration, recoil.</summary>
    public const int ATTR_HURT = 1;
    public const int ATTR_CRIT = 2;
    public const int ATTR_RELOAD = 3;
    public const int ATTR_PRECISE = 4;
    public const int ATTR_CLIP = 5;
    public const int ATTR_SHOTRATE = 6;
    public const int ATTR_RANGE = 7;
    public const int ATTR_PENETRATE = 8;
    public const int ATTR_KICKBACK = 9;

    /// <summary>Pop-up message ids of the attribute names, by attribute id - 1.</summary>
    public static int[] propertyNameList = new int[] { 600101, 600102, 600103, 600104, 600105, 600106, 600107, 600108, 600109 };
    /// <summary>The attributes the weapon screens list, in order.</summary>
    public static int[] weaponPropShowList = new int[] { ATTR_HURT, ATTR_CRIT, ATTR_RELOAD, ATTR_PRECISE, ATTR_CLIP, ATTR_SHOTRATE };
    /// <summary>Parts (widgets) 1..6 and the attribute each one raises.</summary>
    public static int[] weaponWidgetIDShowList = new int[] { 1, 2, 3, 4, 5, 6 };
    /// <summary>
    /// Entry i is the attribute that part i + 1 raises, so part 1 raises damage and part 4 raises
    /// accuracy. Range, penetration and recoil have no part here and therefore grow with the weapon
    /// level.
    /// </summary>
    private static int[] widgetAttr = new int[] { ATTR_HURT, ATTR_CRIT, ATTR_RELOAD, ATTR_PRECISE, ATTR_CLIP, ATTR_SHOTRATE };
    public static int[] weaponWidgetNameList = new int[] { 600201, 600202, 600203, 600204, 600205, 600206 };
    public static int[] weaponWidgetPropList = new int[] { 600211, 600212, 600213, 600214, 600215, 600216 };
    /// <summary>Pop-up message ids of the weapon type names (index 0: all).</summary>
    public static int[] mWeaponTypeStr = new int[] { 600301, 600302, 600303, 600304, 600305, 600306, 600307 };
    /// <summary>Weapon type sprites, by weapon type - 1.</summary>
    public static string[] mWeaponTypeFlag = new string[] { "T_Icon_Weapon_Rifle", "T_Icon_Weapon_Sniper", "T_Icon_Weapon_Shotgun", "T_Icon_Weapon_MachineGun", "T_Icon_Weapon_Rocket", "T_Icon_Weapon_Pistol" };
    public static string[] mWeaponTypeFlag1 = new string[] { "T_Icon_Weapon_Rifle_S", "T_Icon_Weapon_Sniper_S", "T_Icon_Weapon_Shotgun_S", "T_Icon_Weapon_MachineGun_S", "T_Icon_Weapon_Rocket_S", "T_Icon_Weapon_Pistol_S" };
    public static string[] mWeaponTypeFlag2 = new string[] { "T_Icon_Weapon_Rifle_K", "T_Icon_Weapon_Sniper_K", "T_Icon_Weapon_Shotgun_K", "T_Icon_Weapon_MachineGun_K", "T_Icon_Weapon_Rocket_K", "T_Icon_Weapon_Pistol_K" };

    public bool WeaponInSold = false;
    /// <summary>
    /// Ids of the halo traits gathered for the current match, each held once.
    /// ProcessWeaponExParralles only adds to this list, so ResetExParallelAttrs must run between
    /// matches or the previous match's traits remain.
    /// </summary>
    public List<int> ExParallelAttrList = new List<int>();

    /// <summary>
    /// The upgrade screen's working result. OnUpdateConsumInfo rebuilds it, and HandleReqWeaponOp
    /// and the answer handlers read it.
    /// </summary>
    private UpgradeConsumeInfo consumeInfo = new UpgradeConsumeInfo();
    /// <summary>
    /// Chosen material weapons for a quality step and chosen experience items for a level step.
    /// Both are cleared after a successful level or quality answer.
    /// </summary>
    private List<FBaseProp> selectedWeapons = new List<FBaseProp>();
    private List<FBaseProp> selectedItems = new List<FBaseProp>();
    /// <summary>
    /// Weapon ids chosen for batch decompose, each held once. The batch answer deletes exactly
    /// these from storage.
    /// </summary>
    private List<int> selectedBatchWeapons = new List<int>();
    /// <summary>
    /// Return preview written by DecomposeItems; iTarget names the weapon last previewed.
    /// </summary>
    private LocalRetItems localRetItems = new LocalRetItems();

    #region conversions

    /// <summary>
    /// Copies field by field into a new object; a null input gives null.
    /// </summary>
    public static WeaponDetail_TssSdt DetailToTss(WeaponDetail detail)
    {
        if (detail == null)
        {
            return null;
        }
        WeaponDetail_TssSdt tss = new WeaponDetail_TssSdt();
        tss.iId = detail.iId;
        tss.iResId = detail.iResId;
        tss.bQuality = detail.bQuality;
        tss.bQualityLimit = detail.bQualityLimit;
        tss.nLevel = detail.nLevel;
        tss.dwExp = detail.dwExp;
        tss.iCombatScore = detail.iCombatScore;
        // Copies only up to the shorter of the two Part arrays, so extra target slots keep their
        // defaults.
        for (int i = 0; detail.Part != null && i < detail.Part.Length && i < tss.Part.Length; i++)
        {
            tss.Part[i] = detail.Part[i];
        }
        tss.bFlag = detail.bFlag;
        tss.dwSerial = detail.dwSerial;
        tss.dwExpireTime = detail.dwExpireTime;
        tss.isLocked = detail.chIsLock;
        tss.iSkinAvatarId = detail.iSkinAvatarId;
        tss.iSkinId = detail.iSkinId;
        return tss;
    }

    public static WeaponDetail TssToDetail(WeaponDetail_TssSdt tss)
    {
        if (tss == null)
        {
            return null;
        }
        WeaponDetail detail = new WeaponDetail();
        detail.construct();
        detail.iId = tss.iId;
        detail.iResId = tss.iResId;
        detail.bQuality = tss.bQuality;
        detail.bQualityLimit = tss.bQualityLimit;
        detail.nLevel = tss.nLevel;
        detail.dwExp = tss.dwExp;
        detail.iCombatScore = tss.iCombatScore;
        // Part is reallocated only when it is missing or shorter than the source. A longer array
        // keeps its tail entries after the copy.
        if (detail.Part == null || detail.Part.Length < tss.Part.Length)
        {
            detail.Part = new ushort[tss.Part.Length];
        }
        Array.Copy(tss.Part, detail.Part, tss.Part.Length);
        detail.bFlag = tss.bFlag;
        detail.dwSerial = tss.dwSerial;
        detail.dwExpireTime = tss.dwExpireTime;
        detail.chIsLock = tss.isLocked;
        detail.iSkinAvatarId = tss.iSkinAvatarId;
        detail.iSkinId = tss.iSkinId;
        return detail;
    }

    /// <summary>
    /// Does nothing when either side is null.
    /// </summary>
    public void ParallelAttrCopy(ResParallelAttr src, ResParallelAttr dest)
    {
        if (src == null || dest == null)
        {
            return;
        }
        dest.iID = src.iID;
        dest.fProbability = src.fProbability;
        dest.iCDTime = src.iCDTime;
        dest.iLastTriggerTime = src.iLastTriggerTime;
        dest.iIsActive = src.iIsActive;
        dest.iIsHalo = src.iIsHalo;
        dest.iTriggerEventID = src.iTriggerEventID;
        dest.iTriggerDataNum = src.iTriggerDataNum;
        dest.astTriggerData = src.astTriggerData;
        dest.iTriggerSkillID = src.iTriggerSkillID;
        dest.iBuffNum = src.iBuffNum;
        // Buffs is cloned, so later edits to dest.Buffs do not reach src. The other fields are
        // assigned as they are.
        dest.Buffs = (src.Buffs == null) ? null : (int[])src.Buffs.Clone();
        dest.szName = src.szName;
        dest.szDesc = src.szDesc;
        dest.szIconPath = src.szIconPath;
        dest.nManualTrigger = src.nManualTrigger;
    }

    #endregion

    #region look-ups

    /// <summary>
    /// Null when storage has no weapon with that instance id. Most methods below start from this
    /// look-up and treat null as nothing to do.
    /// </summary>
    public WeaponDetail_TssSdt GetWeaponDetail(int weaponGID)
    {
        FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(weaponGID);
        return (prop == null) ? null : prop.weaponDetail;
    }

    public ResWeaponType GetWeaponResInfo(int weaponGID)
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        return (detail == null) ? null : FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
    }

    public ResWeaponBaseAttr GetWeaponLocalCfgByResID(int weaponResID)
    {
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        return (res == null) ? null : res.stWeaponBaseAttr;
    }

    /// <summary>
    /// A resource id the weapon table lacks gives type 0, the same result as a null detail in the
    /// overload below.
    /// </summary>
    public int GetWeaponType(int weaponResID)
    {
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        return (res == null) ? 0 : res.iWeaponType;
    }

    public int GetWeaponType(WeaponDetail_TssSdt detail)
    {
        return (detail == null) ? 0 : GetWeaponType(detail.iResId);
    }

    public int GetWeaponQualiytLimit(int weaponResID)
    {
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        return (res == null) ? 0 : res.iWeaponQualityLimit;
    }

    /// <summary>A weapon as the table makes it: of a level, a quality (0: the table's), parts at 0.</summary>
    public WeaponDetail_TssSdt GetWeaponLevelDetail(int weaponResID, int level, int quality = 0, bool full = false)
    {
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        if (res == null)
        {
            return null;
        }
        WeaponDetail_TssSdt detail = new WeaponDetail_TssSdt();
        detail.iResId = weaponResID;
        // Levels below 1 are raised to 1, so a request for level 0 builds a level-1 weapon.
        detail.nLevel = (short)Math.Max(1, level);
        detail.bQuality = (byte)((quality > 0) ? quality : res.iWeaponQuality);
        detail.bQualityLimit = (byte)res.iWeaponQualityLimit;
        // full ignores the quality argument. The weapon takes its quality limit and that quality's
        // level limit (the requested level stays if the quality table has no record), and every
        // part is set to that level. This is the ceiling that GetWeaponAttrLimitValue and
        // GetWeaponLimitBattlePower measure against.
        if (full)
        {
            detail.bQuality = detail.bQualityLimit;
            int maxLevel;
            if (GetWeaponQualityLevel(detail.bQuality, out maxLevel))
            {
                detail.nLevel = (short)maxLevel;
            }
            for (int i = 0; i < detail.Part.Length; i++)
            {
                detail.Part[i] = (ushort)detail.nLevel;
            }
        }
        // Power is filled in now so the built detail can be shown like a stored one.
        detail.iCombatScore = GetWeaponBattlePower(detail, false);
        return detail;
    }

    /// <summary>Applies an item's revision (quality, level, part level, lease time); false for an unknown revision.</summary>
    public bool ReviseWeaponDetail(WeaponDetail_TssSdt detail, int revID)
    {
        if (detail == null)
        {
            return false;
        }
        // Revision 0 means the item carries no revision. It counts as success and leaves the
        // detail unchanged.
        if (revID == 0)
        {
            return true;
        }
        ResItemRevInfo rev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        if (rev == null)
        {
            return false;
        }
        // Only positive revision fields override. A revision can therefore change quality alone
        // and leave level and parts as they were.
        if (rev.iQuality > 0)
        {
            detail.bQuality = (byte)rev.iQuality;
        }
        if (rev.iLevel > 0)
        {
            detail.nLevel = (short)rev.iLevel;
        }
        if (rev.iPartOrAttrLevel > 0)
        {
            for (int i = 0; i < detail.Part.Length; i++)
            {
                detail.Part[i] = (ushort)rev.iPartOrAttrLevel;
            }
        }
        if (rev.iLeaseTime > 0)
        {
            // The expiry is absolute: the server's current time plus the lease length.
            detail.dwExpireTime = StorageModule.ServerNow() + (uint)rev.iLeaseTime;
        }
        detail.iCombatScore = GetWeaponBattlePower(detail, false);
        return true;
    }

    /// <summary>
    /// Tells from the revision alone, before any weapon exists, whether the item grants a lease
    /// weapon.
    /// </summary>
    public bool IsLeaseWeaponByRevID(int revID)
    {
        ResItemRevInfo rev = (revID == 0) ? null : FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        return rev != null && rev.iLeaseTime > 0;
    }

    public bool isLeaseWeapon(WeaponDetail_TssSdt detail)
    {
        // An expiry of 0 marks a permanent weapon. Any other value is a lease, whether or not it
        // has expired.
        return detail != null && detail.dwExpireTime != 0;
    }

    public bool IsWeaponExpired(int weaponGID)
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        // Expiry is compared with server time, and a weapon whose expiry equals now already counts
        // as expired.
        return isLeaseWeapon(detail) && detail.dwExpireTime <= StorageModule.ServerNow();
    }

    /// <summary>The time left until expire, split into days, hours, minutes and seconds (0 when past).</summary>
    public void GetLeaseLeftTimeShow(uint expireTime, uint now, out int day, out int hour, out int min, out int sec)
    {
        // Casting to long before the subtraction keeps a past expiry from wrapping round as an
        // unsigned value; it becomes 0 instead. For example, 90061 seconds left gives 1 day, 1
        // hour, 1 minute and 1 second.
        long left = Math.Max(0L, (long)expireTime - now);
        day = (int)(left / 86400);
        hour = (int)(left % 86400 / 3600);
        min = (int)(left % 3600 / 60);
        sec = (int)(left % 60);
    }

    /// <summary>Whether a weapon is held by a mercenary (in a play list slot after the main role's).</summary>
    public bool CheckIsLansWeapon(int weaponGID)
    {
        List<PlayListDetail> list = StorageModule.Instance.playerWeaponTaken;
        // Starts at index 1, so the first play list entry is never checked. A weapon id of 0 never
        // matches, so empty hands are not counted.
        for (int i = 1; i < list.Count; i++)
        {
            if (weaponGID != 0 && (list[i].iMainHandID == weaponGID || list[i].iOffHandID == weaponGID))
            {
                return true;
            }
        }
        return false;
    }

    public int GetWeaponOwnerRoleID(int weaponGID)
    {
        // Returns the role of the first play list entry that holds the weapon in either hand. Id
        // 0, or a weapon nobody holds, gives 0.
        foreach (PlayListDetail p in StorageModule.Instance.playerWeaponTaken)
        {
            if (weaponGID != 0 && (p.iMainHandID == weaponGID || p.iOffHandID == weaponGID))
            {
                return p.iRoleID;
            }
        }
        return 0;
    }

    /// <summary>1 in a main hand, 2 in an off hand, 0 unequipped.</summary>
    public int GetWeaponEquipType(int weaponGID)
    {
        foreach (PlayListDetail p in StorageModule.Instance.playerWeaponTaken)
        {
            // An id of 0 would match every empty hand, so the loop stops at once and reports
            // unequipped.
            if (weaponGID == 0)
            {
                break;
            }
            if (p.iMainHandID == weaponGID)
            {
                return 1;
            }
            if (p.iOffHandID == weaponGID)
            {
                return 2;
            }
        }
        return 0;
    }

    /// <summary>A weapon in storage that nobody holds; 0 when none.</summary>
    public int FindUnUsedWeapon()
    {
        // The list is first sorted in StorageModule's descending order. The result is the first
        // weapon in that order that is neither equipped nor expired.
        List<int> list = StorageModule.Instance.GetOwnWeaponList();
        StorageModule.Instance.SortWeaponListByDesc(list);
        foreach (int gid in list)
        {
            if (!StorageModule.Instance.IsEquipWeapon(gid) && !IsWeaponExpired(gid))
            {
                return gid;
            }
        }
        return 0;
    }

    /// <summary>A skin instance of this skin kind not bound to any weapon; 0 when none.</summary>
    public int GetAUnUsedAvatarInsID(int avatarResID)
    {
        // A skin with iWeaponId 0 is free; the first match in storage order wins.
        foreach (WeaponSkinInfo skin in StorageModule.Instance.WeaponAvatarInfoList)
        {
            if (skin.iAvatarId == avatarResID && skin.iWeaponId == 0)
            {
                return skin.iId;
            }
        }
        return 0;
    }

    #endregion

    #region quality

    private ResWeaponQuality QualityCfg(int quality)
    {
        return FTableMgr.Instance.weaponQualityTable.FindRecord(quality);
    }

    /// <summary>The colour tier of a quality (0-based).</summary>
    public int GetGetWeaponQualityParent(int quality)
    {
        return StorageModule.Instance.GetColorIndexByQuality(quality);
    }

    /// <summary>The tier of a quality, 1-based, and its description.</summary>
    public int GetWeaponQualityLevelDesc(int quality, out string desc)
    {
        ResWeaponQuality cfg = QualityCfg(quality);
        desc = (cfg == null) ? string.Empty : FTableMgr.BytesToString(ref cfg.szWeaponQualityDesc);
        // Adding 1 turns the 0-based colour index into a 1-based tier. An unknown quality still
        // gets a tier, with an empty description.
        return GetGetWeaponQualityParent(quality) + 1;
    }

    /// <summary>
    /// The star row of a quality: its tier and the stars lit. An exact multiple of the steps
    /// fills the lower tier: with 5 steps, quality 10 is tier 1 with 5 stars, 11 tier 2 with 1.
    /// </summary>
    public void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
    {
        // Quality 0 also takes the first branch: the tier of -1 is clamped to 0 and all the stars
        // are lit.
        int steps = StorageModule.mQualityLvlMaxCount;
        if (quality % steps == 0)
        {
            flag = Math.Max(0, quality / steps - 1);
            num = steps;
        }
        else
        {
            flag = quality / steps;
            num = quality % steps;
        }
    }

    /// <summary>The level limit of a quality; false for a quality the table lacks.</summary>
    public bool GetWeaponQualityLevel(int quality, out int levelLimit)
    {
        ResWeaponQuality cfg = QualityCfg(quality);
        // levelLimit is 0 when the record is missing, so a caller that ignores the return value
        // treats the level cap as 0.
        levelLimit = (cfg == null) ? 0 : cfg.iQualityLevelLimit;
        return cfg != null;
    }

    /// <summary>The lowest quality whose level limit reaches a level, and that quality's tier number (1-based).</summary>
    public void GetWeaponQualityByLevel(int level, out int quality, out int tierNum)
    {
        // Scans every record and keeps the smallest iCurWeaponQuality whose iQualityLevelLimit is
        // at least the level; quality stays 0 when no record reaches it. For example, with limits
        // 20, 40 and 60 for qualities 1, 2 and 3, level 35 gives quality 2.
        quality = 0;
        RecordTable<ResWeaponQuality> table = FTableMgr.Instance.weaponQualityTable;
        for (int i = 0; i < table.Count; i++)
        {
            ResWeaponQuality cfg = table.GetRecord(i);
            if (cfg.iQualityLevelLimit >= level && (quality == 0 || cfg.iCurWeaponQuality < quality))
            {
                quality = cfg.iCurWeaponQuality;
            }
        }
        tierNum = quality;
    }

    public string GetWeaponQualityDesc(string weaponName, int quality)
    {
        Color c = StorageModule.Instance.GetColorVaule(StorageModule.Instance.GetColorIndexByQuality(quality));
        // Wraps the name in NGUI colour tags, as in [rrggbb]name[-], using the colour of the
        // quality's tier. TrimStart removes any leading '#', because the tag takes bare hex
        // digits.
        return "[" + Utility.ToHexColor(c).TrimStart('#') + "]" + weaponName + "[-]";
    }

    /// <summary>
    /// 0: the level can still rise; 1: the level is at its quality's limit and the quality can
    /// rise; 2: both are at their limits.
    /// </summary>
    public int IsCanUpLevelQuality(int weaponGID)
    {
        // A missing weapon reports 2, so callers offer no upgrade.
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        if (detail == null)
        {
            return 2;
        }
        // For a quality the table lacks, the limit is 0. The level test then fails, and the record
        // check below returns 2.
        int levelLimit;
        GetWeaponQualityLevel(detail.bQuality, out levelLimit);
        if (detail.nLevel < levelLimit)
        {
            return 0;
        }
        ResWeaponQuality cfg = QualityCfg(detail.bQuality);
        // Quality can rise only when the table names a next quality and the weapon is still below
        // its own quality limit.
        if (cfg != null && cfg.iNextWeaponQuality != 0 && detail.bQuality < detail.bQualityLimit)
        {
            return 1;
        }
        return 2;
    }

    public int GetWeaponUpQualityNeedWeapons(int quality)
    {
        ResWeaponQuality cfg = QualityCfg(quality);
        return (cfg == null) ? 0 : cfg.iWeaponNum;
    }

    /// <summary>The level limit at the weapon's quality and at its quality limit.</summary>
    public bool GetWeaponMaxLevelLimit(WeaponDetail_TssSdt detail, out int levelLimit, out int maxLevelLimit)
    {
        levelLimit = 0;
        maxLevelLimit = 0;
        if (detail == null)
        {
            return false;
        }
        bool ok = GetWeaponQualityLevel(detail.bQuality, out levelLimit);
        // The larger of quality and quality limit is used, so a weapon already above its limit
        // reports its own quality's cap. Only the first look-up decides the return value.
        GetWeaponQualityLevel(Math.Max(detail.bQuality, detail.bQualityLimit), out maxLevelLimit);
        return ok;
    }

    public int GetWeaponLevelExpThreshold(int level)
    {
        // Returns the cumulative experience held in the record for that level, or 0 when the level
        // has no record.
        ResWeaponLevelUpCost cost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(level);
        return (cost == null) ? 0 : cost.iAccumulationExp;
    }

    #endregion

    #region attributes

    /// <summary>
    /// Returns the attribute's base value. The out parameters give its growth per step and its
    /// display format. An unknown attribute id gives 0 with no growth, formatted as an integer.
    /// Clip is stored as an int and widens to float.
    /// </summary>
    private static float BaseAttr(ResWeaponBaseAttr a, int attr, out float grow, out ValueType valueType)
    {
        grow = 0f;
        valueType = ValueType.VALUE_TYPE_INT;
        switch (attr)
        {
            case ATTR_HURT: grow = a.fWeaponHurtGrow; return a.fWeaponHurt;
            case ATTR_CRIT: grow = a.fWeaponCritGrow; valueType = ValueType.VALUE_TYPE_RATIO; return a.fWeaponCrit;
            case ATTR_RELOAD: grow = a.fWeaponReloadTimeGrow; valueType = ValueType.VALUE_TYPE_FLOAT2; return a.fWeaponReloadTime;
            case ATTR_PRECISE: grow = a.fWeaponPreciseGrow; valueType = ValueType.VALUE_TYPE_FLOAT1; return a.fWeaponPrecise;
            case ATTR_CLIP: grow = a.fWeaponClipGrow; return a.iWeaponClip;
            case ATTR_SHOTRATE: grow = a.fWeaponShotRateGrow; valueType = ValueType.VALUE_TYPE_FLOAT1; return a.fWeaponShotRate;
            case ATTR_RANGE: grow = a.fWeaponFireRangeGrow; valueType = ValueType.VALUE_TYPE_FLOAT1; return a.fWeaponFireRange;
            case ATTR_PENETRATE: grow = a.fWeaponPenetrateGrow; valueType = ValueType.VALUE_TYPE_FLOAT1; return a.fWeaponPenetrate;
            case ATTR_KICKBACK: grow = a.fWeaponKickBackGrow; valueType = ValueType.VALUE_TYPE_FLOAT1; return a.fWeaponKickBack;
            default: return 0f;
        }
    }

    /// <summary>Whether an attribute rises with the weapon level (the others rise with their part).</summary>
    public bool IsWeaponUpAttr(int attr)
    {
        // True for damage and for the three attributes that no part raises: range, penetration and
        // recoil.
        return GetWeaponWidgetIDByAttrID(attr) == 0;
    }

    public int GetWeaponWidgetIDByAttrID(int attr)
    {
        // Damage rises with the level; the other part attributes with their part.
        for (int i = 1; i < widgetAttr.Length; i++)
        {
            if (widgetAttr[i] == attr)
            {
                // Index i holds the attribute of part i + 1, so ATTR_CRIT at index 1 maps to part
                // 2.
                return i + 1;
            }
        }
        return 0;
    }

    public int GetWeaponWidgetEffectAttrID(int widgetID)
    {
        // Part ids outside the table give attribute 0, which BaseAttr turns into a value of 0.
        return (widgetID >= 1 && widgetID <= widgetAttr.Length) ? widgetAttr[widgetID - 1] : 0;
    }

    public int GetWeaponWidgetLvl(WeaponDetail_TssSdt detail, int widgetID)
    {
        // Part ids are 1-based indexes into Part. An id of 0, or one past the array, reads as
        // level 0.
        if (detail == null || widgetID < 1 || widgetID > detail.Part.Length)
        {
            return 0;
        }
        return detail.Part[widgetID - 1];
    }

    /// <summary>The quality bonus on an attribute: damage takes the damage addition, the others the attribute addition.</summary>
    private float QualityFactor(int quality, int attr)
    {
        ResWeaponQuality cfg = QualityCfg(quality);
        if (cfg == null)
        {
            return 0f;
        }
        return (attr == ATTR_HURT) ? cfg.fQualityDamageAddition : cfg.fQualityAttrAddition;
    }

    /// <summary>
    /// An attribute at a quality and level: base + grow per level above 1 (per part level for
    /// part attributes), raised by the quality's addition when withQuality.
    /// </summary>
    private float AttrValue(WeaponDetail_TssSdt detail, int quality, int level, int attr, bool withQuality, out ValueType valueType)
    {
        valueType = ValueType.VALUE_TYPE_INT;
        ResWeaponBaseAttr a = (detail == null) ? null : GetWeaponLocalCfgByResID(detail.iResId);
        if (a == null)
        {
            return 0f;
        }
        float grow;
        float value = BaseAttr(a, attr, out grow, out valueType);
        int widget = GetWeaponWidgetIDByAttrID(attr);
        // Level-grown attributes take one step per level above 1. Part attributes take one step
        // per part level and ignore the weapon level.
        int steps = (widget == 0) ? Math.Max(0, level - 1) : GetWeaponWidgetLvl(detail, widget);
        value += grow * steps;
        // Damage also gains from part 1, even though damage maps to no part here. For example,
        // base 100 with growth 5 at level 10 gives 145. Part 1 at level 3 with a part growth of 2
        // adds 6, giving 151, and a quality addition of 0.2 then makes 181.2.
        if (attr == ATTR_HURT)
        {
            value += a.fWidgetHurtGrow * GetWeaponWidgetLvl(detail, 1);
        }
        if (withQuality)
        {
            // The addition multiplies the whole value, base included, not just the growth.
            value *= 1f + QualityFactor(quality, attr);
        }
        return value;
    }

    public float GetWeaponAttrValue(WeaponDetail_TssSdt detail, int attr, out ValueType valueType, bool withQuality = true)
    {
        if (detail == null)
        {
            valueType = ValueType.VALUE_TYPE_INT;
            return 0f;
        }
        // Uses the weapon's own quality and level; the preview methods pass other values to
        // AttrValue.
        return AttrValue(detail, detail.bQuality, detail.nLevel, attr, withQuality, out valueType);
    }

    /// <summary>What the weapon's quality adds to an attribute.</summary>
    public float GetWeaponAttrValueAddtion(WeaponDetail_TssSdt detail, int attr)
    {
        ValueType valueType;
        return GetQualityAddtionAttrValue(detail, attr, out valueType);
    }

    public float GetQualityAddtionAttrValue(WeaponDetail_TssSdt detail, int attr, out ValueType valueType)
    {
        // Computes the value with and without the quality addition and returns the difference.
        // Both calls set valueType to the same format.
        float with = GetWeaponAttrValue(detail, attr, out valueType, true);
        float without = GetWeaponAttrValue(detail, attr, out valueType, false);
        return with - without;
    }

    /// <summary>The attribute after raising the weapon to a quality and level.</summary>
    public float GetWeaponUpValue(WeaponDetail_TssSdt detail, int quality, int level, int attr, out ValueType valueType)
    {
        // quality and level replace the weapon's own only for this calculation; parts still come
        // from detail.
        return AttrValue(detail, quality, level, attr, true, out valueType);
    }

    /// <summary>A part attribute at a part level, and its value now.</summary>
    public float GetWeaponWidgetUpValue(WeaponDetail_TssSdt detail, int widgetID, int level, out ValueType valueType, out float valueNow)
    {
        int attr = GetWeaponWidgetEffectAttrID(widgetID);
        // valueNow is taken before the part is changed, so it reflects the detail as stored.
        valueNow = GetWeaponAttrValue(detail, attr, out valueType, true);
        if (detail == null || widgetID < 1 || widgetID > detail.Part.Length)
        {
            return valueNow;
        }
        ushort old = detail.Part[widgetID - 1];
        // The part level is written into detail, measured and then put back. A negative level
        // counts as 0.
        detail.Part[widgetID - 1] = (ushort)Math.Max(0, level);
        float value = GetWeaponAttrValue(detail, attr, out valueType, true);
        detail.Part[widgetID - 1] = old;
        return value;
    }

    /// <summary>The attribute now and at the weapon's quality limit with its level and parts at their limit.</summary>
    public bool GetWeaponAttrLimitValue(WeaponDetail_TssSdt detail, int attr, out float value, out float limitValue, out ValueType valueType)
    {
        value = 0f;
        limitValue = 0f;
        valueType = ValueType.VALUE_TYPE_INT;
        if (detail == null)
        {
            return false;
        }
        value = GetWeaponAttrValue(detail, attr, out valueType, true);
        // The ceiling comes from a full detail built for the same weapon. full replaces the
        // quality passed here, and the level too unless the limit quality has no record.
        WeaponDetail_TssSdt full = GetWeaponLevelDetail(detail.iResId, detail.nLevel, detail.bQuality, true);
        if (full == null)
        {
            return false;
        }
        limitValue = GetWeaponAttrValue(full, attr, out valueType, true);
        return true;
    }

    public string GetFormatValueString(float value, ValueType valueType)
    {
        switch (valueType)
        {
            // Values are floored, not rounded, to the shown precision. 12.39 as FLOAT1 shows 12.3,
            // and 0.1236 as RATIO becomes 0.123, printed as a percentage with one decimal in the
            // current culture's format.
            case ValueType.VALUE_TYPE_FLOAT1:
                return (Mathf.FloorToInt(value * 10) / 10.0f).ToString("F1");
            case ValueType.VALUE_TYPE_FLOAT2:
                return (Mathf.FloorToInt(value * 100) / 100.0f).ToString("F2");
            case ValueType.VALUE_TYPE_RATIO:
                return (Mathf.FloorToInt(value * 1000) / 1000.0f).ToString("p1");
            default:
                return Mathf.FloorToInt(value).ToString();
        }
    }

    /// <summary>The fire rate the weapon's quality adds, as a ratio.</summary>
    public float GetWeaponFireRateAddition(WeaponDetail_TssSdt detail)
    {
        ResWeaponBaseAttr a = (detail == null) ? null : GetWeaponLocalCfgByResID(detail.iResId);
        if (a == null)
        {
            return 0f;
        }
        // Adds the base fire-rate bonus to the quality's attribute addition, capped by
        // fWeaponMaxShotRate only when that cap is positive. For example, 0.1 + 0.15 with a cap of
        // 0.2 gives 0.2.
        float rate = a.fWeaponShotRateAddtion + QualityFactor(detail.bQuality, ATTR_SHOTRATE);
        return (a.fWeaponMaxShotRate > 0f) ? Mathf.Min(rate, a.fWeaponMaxShotRate) : rate;
    }

    /// <summary>
    /// A PVP-locked attribute: the weapon's special parameters hold, per attribute id, a fixed
    /// PVP value (0: not locked).
    /// </summary>
    public bool IsWeaponPVPAttrLocked(int weaponResID, int attr, out float lockValue)
    {
        lockValue = 0f;
        ResWeaponSpecialParam param = FTableMgr.Instance.resWeaponSpecialParamCfg.FindRecord(weaponResID);
        // Params is indexed directly by attribute id, so index 0 is read as well. An id outside
        // the array, or a missing record, means not locked.
        if (param == null || param.Params == null || attr < 0 || attr >= param.Params.Length)
        {
            return false;
        }
        lockValue = param.Params[attr];
        return lockValue != 0f;
    }

    #endregion

    #region battle power

    /// <summary>
    /// The quality's initial power plus its power per level above 1 and per part level, scaled by
    /// the weapon's power factor; withExpire counts an expired lease weapon as 0.
    /// </summary>
    public int GetWeaponBattlePower(WeaponDetail_TssSdt detail, bool withExpire = false)
    {
        if (detail == null)
        {
            return 0;
        }
        // Expiry is checked only when withExpire is set; by default an expired lease weapon keeps
        // its power.
        if (withExpire && isLeaseWeapon(detail) && detail.dwExpireTime <= StorageModule.ServerNow())
        {
            return 0;
        }
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
        ResWeaponQuality cfg = QualityCfg(detail.bQuality);
        // An unknown weapon gives 0. An unknown quality still gets the weapon's base power,
        // scaled.
        if (res == null)
        {
            return 0;
        }
        float power = res.iBattlePower;
        if (cfg != null)
        {
            int parts = 0;
            for (int i = 0; i < detail.Part.Length; i++)
            {
                parts += detail.Part[i];
            }
            // Level steps start above level 1, and every part level counts. For example, base
            // 1000, initial 200, 30 per level at level 5 (120) and 10 per part level with parts
            // summing to 6 (60) give 1380.
            power += cfg.iWeaponInitBattlePower + cfg.iWeaponAddBattlePower * Math.Max(0, detail.nLevel - 1) + cfg.iWidgetAddBattlePower * parts;
        }
        // A coefficient of 0 or below leaves the power unscaled instead of zeroing it; 1380 with a
        // coefficient of 1.5 becomes 2070.
        if (res.fBattlePowerCoff > 0f)
        {
            power *= res.fBattlePowerCoff;
        }
        // FloorToInt drops the fraction, so 2070.9 reports 2070.
        return Mathf.FloorToInt(power);
    }

    /// <summary>
    /// The power the weapon would have at another level or quality (0: its own), or with one part
    /// (widgetID, from 1; 0: none) a level higher: the previews of the upgrade screens.
    /// </summary>
    public int GetWeaponBattlePower(WeaponDetail_TssSdt detail, int level, int quality, int widgetID)
    {
        if (detail == null)
        {
            return 0;
        }
        // Level, quality and the one part are saved here and restored after the calculation, so
        // detail is left as it was passed in.
        short oldLevel = detail.nLevel;
        byte oldQuality = detail.bQuality;
        // A widgetID outside 1..Part.Length changes no part, so 0 previews level or quality alone.
        // Level or quality 0 keeps the weapon's own.
        bool part = widgetID >= 1 && widgetID <= detail.Part.Length;
        ushort oldPart = part ? detail.Part[widgetID - 1] : (ushort)0;
        if (level > 0)
        {
            detail.nLevel = (short)level;
        }
        if (quality > 0)
        {
            detail.bQuality = (byte)quality;
        }
        if (part)
        {
            detail.Part[widgetID - 1] = (ushort)(oldPart + 1);
        }
        int power = GetWeaponBattlePower(detail, false);
        detail.nLevel = oldLevel;
        detail.bQuality = oldQuality;
        if (part)
        {
            detail.Part[widgetID - 1] = oldPart;
        }
        return power;
    }

    public int GetWeaponLimitBattlePower(WeaponDetail_TssSdt detail)
    {
        if (detail == null)
        {
            return 0;
        }
        // If the weapon's resource is unknown, the full detail is null and the power is 0.
        return GetWeaponBattlePower(GetWeaponLevelDetail(detail.iResId, detail.nLevel, detail.bQuality, true), false);
    }

    #endregion

    #region paths

    private ResWeaponAvatarInfo Avatar(int weaponAvatarResID)
    {
        // Id 0 means no skin and skips the look-up.
        return (weaponAvatarResID == 0) ? null : FTableMgr.Instance.weaponAvatarCfg.FindRecord(weaponAvatarResID);
    }

    private static string Pick(string skin, string weapon)
    {
        // The skin's path wins, and the weapon's own path is used when the skin's comes back
        // blank.
        string s = FTableMgr.BytesToString(ref skin);
        return (s != string.Empty) ? s : FTableMgr.BytesToString(ref weapon);
    }

    public string GetWeapon2DIconPath2(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponAvatarInfo avatar = Avatar(weaponAvatarResID);
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        // The fallback is the weapon's second item icon, while the skin supplies its big icon.
        string own = (res == null) ? null : res.stWeaponIconPath.szItemIconPath2;
        return Pick((avatar == null) ? null : avatar.szIconPathBig, own);
    }

    public string GetWeaponAdjustAttachmentPath(int weaponResID, int weaponAvatarResID, EGraphicLevel level)
    {
        ResWeaponAvatarInfo avatar = Avatar(weaponAvatarResID);
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        if (res == null)
        {
            return string.Empty;
        }
        // Any graphic level other than LOW and MIDDLE takes the full attachment template.
        switch (level)
        {
            case EGraphicLevel.LOW:
                return Pick((avatar == null) ? null : avatar.szLowAttachTemplatePath, res.szLowAttachTemplatePath);
            case EGraphicLevel.MIDDLE:
                return Pick((avatar == null) ? null : avatar.szMidAttachTemplatePath, res.szMidAttachTemplatePath);
            default:
                return Pick((avatar == null) ? null : avatar.szAttachTemplatePath, res.szAttachTemplatePath);
        }
    }

    /// <summary>
    /// Returns the skin's effect block and hands back the weapon's own through own, so each path
    /// getter can prefer the skin and fall back to the weapon.
    /// </summary>
    private ResWeaponEffect Effect(int weaponResID, int weaponAvatarResID, out ResWeaponEffect own)
    {
        ResWeaponAvatarInfo avatar = Avatar(weaponAvatarResID);
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        own = (res == null) ? null : res.stWeaponEffect;
        return (avatar == null) ? null : avatar.stWeaponEffect;
    }

    /// <summary>
    /// Splits sounds the same way Effect splits effects.
    /// </summary>
    private ResWeaponSound Sound(int weaponResID, int weaponAvatarResID, out ResWeaponSound own)
    {
        ResWeaponAvatarInfo avatar = Avatar(weaponAvatarResID);
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        own = (res == null) ? null : res.stWeaponSound;
        return (avatar == null) ? null : avatar.stWeaponSound;
    }

    public string GetWeaponShotEmitTemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szShotEmitTemplatePath, (own == null) ? null : own.szShotEmitTemplatePath);
    }

    public string GetWeaponAmmoTemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szAmmoTemplatePath, (own == null) ? null : own.szAmmoTemplatePath);
    }

    public string GetWeaponLaserRayTemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szLaserTemplatePath, (own == null) ? null : own.szLaserTemplatePath);
    }

    public string GetWeaponLaserFlashTemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szLaserFlashTemplatePath, (own == null) ? null : own.szLaserFlashTemplatePath);
    }

    public string GetWeaponBulletTemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szBulletTemplatePath, (own == null) ? null : own.szBulletTemplatePath);
    }

    public string GetWeaponBulletFly1TemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        // Either side may lack a bullet-fly block; a missing block offers no path.
        return Pick((skin == null || skin.stBulletFlyTemplatePath == null) ? null : skin.stBulletFlyTemplatePath.szBulletFlyTemplatePath1,
            (own == null || own.stBulletFlyTemplatePath == null) ? null : own.stBulletFlyTemplatePath.szBulletFlyTemplatePath1);
    }

    public string GetWeaponBulletFly2TemplatePath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null || skin.stBulletFlyTemplatePath == null) ? null : skin.stBulletFlyTemplatePath.szBulletFlyTemplatePath2,
            (own == null || own.stBulletFlyTemplatePath == null) ? null : own.stBulletFlyTemplatePath.szBulletFlyTemplatePath2);
    }

    /// <summary>How many shots pass between two shown bullet trails.</summary>
    public int GetWeaponBulletFlyDelta(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponEffect own;
        ResWeaponEffect skin = Effect(weaponResID, weaponAvatarResID, out own);
        // Only a positive skin value overrides. Otherwise the weapon's own value is used, or 0
        // when it has none.
        if (skin != null && skin.stBulletFlyTemplatePath != null && skin.stBulletFlyTemplatePath.iDetlaShow > 0)
        {
            return skin.stBulletFlyTemplatePath.iDetlaShow;
        }
        return (own == null || own.stBulletFlyTemplatePath == null) ? 0 : own.stBulletFlyTemplatePath.iDetlaShow;
    }

    public string GetWeaponSoundPlayerShotingPath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponSound own;
        ResWeaponSound skin = Sound(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szSoundPlayerShoting, (own == null) ? null : own.szSoundPlayerShoting);
    }

    public string GetWeaponSoundTeammateShotingPath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponSound own;
        ResWeaponSound skin = Sound(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szSoundTeammateShoting, (own == null) ? null : own.szSoundTeammateShoting);
    }

    public string GetWeaponSoundEnemyShotingPath(int weaponResID, int weaponAvatarResID)
    {
        ResWeaponSound own;
        ResWeaponSound skin = Sound(weaponResID, weaponAvatarResID, out own);
        return Pick((skin == null) ? null : skin.szSoundEnemyShoting, (own == null) ? null : own.szSoundEnemyShoting);
    }

    /// <summary>The icon of a weapon type's part slot.</summary>
    public string GetWidgetIconPath(int weaponType, int widgetID)
    {
        // For example, weapon type 1 and part 3 give UI/Icon/Widget/T_Icon_Widget_1_3.
        return "UI/Icon/Widget/T_Icon_Widget_" + weaponType + "_" + widgetID;
    }

    #endregion

    #region parts (widgets)

    /// <summary>The part upgrade of a weapon type, part and level: record id type × 10000 + part × 100 + level.</summary>
    private WidgetInfo WidgetCfg(int weaponType, int widgetID, int level, out int gold)
    {
        gold = 0;
        // For example, type 2, part 3 at level 4 looks up record 20304. The encoding stays unique
        // only while part ids and levels are below 100.
        ResWeaponWidgetUpgrade cfg = FTableMgr.Instance.weaponWidgetUpgradeTable.FindRecord(weaponType * 10000 + widgetID * 100 + level);
        if (cfg == null || cfg.astWidgetsInfo == null)
        {
            return null;
        }
        gold = cfg.iNeedGold;
        // Only the first iWidgetCount entries are searched, and the entry must name the same part.
        for (int i = 0; i < cfg.iWidgetCount && i < cfg.astWidgetsInfo.Length; i++)
        {
            if (cfg.astWidgetsInfo[i].iWidgetID == widgetID)
            {
                return cfg.astWidgetsInfo[i];
            }
        }
        return null;
    }

    /// <summary>The items and gold raising a part from a level; null at the part's last level.</summary>
    public Item[] GetWidgetUpgradeNeedItems(int weaponType, int widgetID, int level, out int gold, out int count)
    {
        WidgetInfo info = WidgetCfg(weaponType, widgetID, level, out gold);
        // count is capped by the array length, so callers must loop up to count rather than over
        // the whole returned array.
        count = (info == null) ? 0 : Math.Min(info.iNeedItemsCount, (info.astItemInfo == null) ? 0 : info.astItemInfo.Length);
        return (info == null) ? null : info.astItemInfo;
    }

    /// <summary>0 the part can rise, 1 it is at its last level, 2 gold is short, 3 items are short, 4 no such weapon.</summary>
    public int IsWeaponWigetCanUpgrade(int weaponGID, int widgetID, bool showTips)
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        if (detail == null)
        {
            return 4;
        }
        int lvl = GetWeaponWidgetLvl(detail, widgetID);
        int gold, count;
        Item[] items = GetWidgetUpgradeNeedItems(GetWeaponType(detail), widgetID, lvl, out gold, out count);
        int ret = 0;
        // A part cannot rise above the weapon's level; a level-5 weapon with that part at 5
        // reports 1.
        if (items == null || lvl >= detail.nLevel)
        {
            ret = 1;
        }
        else if (FGlobalPlayerData.Instance.Gold < gold)
        {
            ret = 2;
        }
        else
        {
            // There is no break, so any short item gives 3. Items are checked only after gold, so
            // a player short on both sees the gold tip.
            for (int i = 0; i < count; i++)
            {
                if (StorageModule.Instance.GetItemCount(items[i].iItemResID) < items[i].iItemCount)
                {
                    ret = 3;
                }
            }
        }
        if (showTips && ret != 0)
        {
            // Tips use consecutive pop message ids starting at 50040: code 1 shows 50040, 2 shows
            // 50041 and 3 shows 50042. Code 4 has already returned without a tip.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50040 + ret - 1), 2f, 0f, 0f);
        }
        return ret;
    }

    /// <summary>Puts the items a part upgrade needs into the consume list; the check's result.</summary>
    public int OnFastAddWidgetUp(WeaponDetail_TssSdt detail, int widgetID)
    {
        int ret = (detail == null) ? 4 : IsWeaponWigetCanUpgrade(detail.iId, widgetID, false);
        // The consume list is cleared whatever the check returns, so a failed check leaves no
        // earlier cost behind.
        consumeInfo.Clear();
        if (ret != 0)
        {
            return ret;
        }
        int gold, count;
        Item[] items = GetWidgetUpgradeNeedItems(GetWeaponType(detail), widgetID, GetWeaponWidgetLvl(detail, widgetID), out gold, out count);
        consumeInfo.iTarget = detail.iId;
        consumeInfo.iWidgetID = widgetID;
        consumeInfo.iMoney = gold;
        for (int i = 0; i < count; i++)
        {
            // Items with no storage entry are left out of the list.
            FBaseProp prop = StorageModule.Instance.GetBaseItem(items[i].iItemResID);
            if (prop != null)
            {
                FConsumeProp use = new FConsumeProp();
                use.resID = prop.resID;
                use.count = items[i].iItemCount;
                consumeInfo.itemToBeConsumeList.Add(use);
            }
        }
        return 0;
    }

    /// <summary>A weapon that can rise in level or quality with what the player holds.</summary>
    public bool OnTipUserToUpWeapon(int weaponGID)
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        // Lease weapons are never suggested for upgrade.
        if (detail == null || isLeaseWeapon(detail))
        {
            return false;
        }
        int state = IsCanUpLevelQuality(weaponGID);
        if (state == 0)
        {
            // While the level can still rise, holding any weapon upgrade item is enough for the
            // hint.
            return StorageModule.Instance.GetPropItemByType((int)ITEM_INFO_TYPE.IIT_COMMON, (int)ITEM_INFO_COMMON_TYPE.IICT_COMMON_WEAPONUPITEM).Count > 0;
        }
        if (state == 1)
        {
            // At the level cap, the hint needs as many eligible material weapons in storage as the
            // quality step asks for.
            return CountUpQualityMaterials(detail) >= GetWeaponUpQualityNeedWeapons(detail.bQuality);
        }
        return false;
    }

    public bool OnTipUserToUpWeaponWidget(int weaponGID)
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        if (detail == null || isLeaseWeapon(detail))
        {
            return false;
        }
        for (int i = 0; i < weaponWidgetIDShowList.Length; i++)
        {
            // The first part that can rise ends the scan, and no tips are shown.
            if (IsWeaponWigetCanUpgrade(weaponGID, weaponWidgetIDShowList[i], false) == 0)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region upgrade screen

    public UpgradeConsumeInfo GetConsumeListInfo()
    {
        return consumeInfo;
    }

    public void SetWeaponUpTarget(WeaponDetail_TssSdt detail)
    {
        // Reset comes before the target is set. OnUpdateConsumInfo then rebuilds the list from
        // whatever is still chosen.
        consumeInfo.Reset();
        if (detail == null)
        {
            return;
        }
        consumeInfo.iTarget = detail.iId;
        consumeInfo.CacheWeaponDetail(detail);
        OnUpdateConsumInfo();
    }

    public void ClearItemToBeConsumeList()
    {
        consumeInfo.Clear();
    }

    public void ResetItemToBeConsumeList()
    {
        consumeInfo.Reset();
        selectedWeapons.Clear();
        selectedItems.Clear();
    }

    /// <summary>
    /// Drops the chosen items whose count the screen took to none; OnUpdateConsumInfo then
    /// rebuilds the consume list from what is left.
    /// </summary>
    public void RevItemToBeConsumeList()
    {
        consumeInfo.itemToBeConsumeList.Clear();
        // Removes in place, so the screen's list stays the same object. The consume list is
        // emptied here but not rebuilt.
        selectedItems.RemoveAll(delegate(FBaseProp p) { return p.count <= 0; });
    }

    /// <summary>
    /// Works out what the chosen items bring: experience, the level it reaches (within the
    /// quality's limit), the gold it costs and the quality the chosen weapons allow, and whether
    /// anything is chosen and the gold is there.
    /// </summary>
    public void OnUpdateConsumInfo()
    {
        // The target is read before Clear, so the look-up does not depend on what Clear keeps.
        WeaponDetail_TssSdt detail = GetWeaponDetail(consumeInfo.iTarget);
        consumeInfo.Clear();
        if (detail == null)
        {
            return;
        }
        consumeInfo.CacheWeaponDetail(detail);
        foreach (FBaseProp prop in selectedItems)
        {
            consumeInfo.itemToBeConsumeList.Add(prop);
            ResItemInfo res = StorageModule.Instance.GetLocalItemDescByResID(prop.resID);
            if (res != null)
            {
                // Each item adds its table experience times its count, with a count of 0 still
                // counting once. Two of a 100-exp item add 200.
                consumeInfo.iGetExp += res.iExp * Math.Max(1, prop.count);
            }
        }
        foreach (FBaseProp prop in selectedWeapons)
        {
            consumeInfo.itemToBeConsumeList.Add(prop);
        }
        int levelLimit;
        GetWeaponQualityLevel(detail.bQuality, out levelLimit);
        long exp = detail.dwExp + consumeInfo.iGetExp;
        int level = detail.nLevel;
        ResWeaponLevelUpCost cost;
        // Record L holds the cumulative experience needed to leave level L, and each level crossed
        // adds that record's gold. For example, from level 3 with 500 stored and 700 chosen, exp
        // is 1200. With record 3 at 800 and record 4 at 1300, the weapon reaches level 4 at record
        // 3's gold, with 100 still needed.
        while (level < levelLimit && (cost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(level)) != null && exp >= cost.iAccumulationExp)
        {
            consumeInfo.iMoney += cost.iLevelUpMoney;
            level++;
        }
        cost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(level);
        // Experience still missing after the level reached. It is 0 when that level has no record.
        consumeInfo.iNextLevelExp = (cost == null) ? 0 : (int)Math.Max(0L, cost.iAccumulationExp - exp);
        // The record one below the limit holds the cumulative experience to reach the cap, so this
        // is what is still needed from the stored experience. Math.Max guards a limit of 0 or 1.
        ResWeaponLevelUpCost maxCost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(Math.Max(1, levelLimit - 1));
        consumeInfo.iMaxLevelExp = (maxCost == null) ? 0 : (int)Math.Max(0L, maxCost.iAccumulationExp - detail.dwExp);
        consumeInfo.iCanUpLevel = level;
        consumeInfo.iToLevel = level;
        // Quality rises by one only when the weapon is at its level cap and enough material
        // weapons are chosen.
        consumeInfo.iCanUpQuality = OnConsumeCanUpQuality() ? detail.bQuality + 1 : detail.bQuality;
        // The cached detail takes the reached level, so previews show the upgraded weapon.
        consumeInfo.cacheWeaponDetail.nLevel = (short)level;
        if (consumeInfo.itemToBeConsumeList.Count == 0)
        {
            // An empty choice takes precedence over missing gold. Otherwise the gold for all
            // levels crossed is compared with the player's gold.
            consumeInfo.consumeRes = ConsumeRes.RES_WEAPON_EMPTY;
        }
        else
        {
            consumeInfo.consumeRes = (consumeInfo.iMoney > FGlobalPlayerData.Instance.Gold) ? ConsumeRes.RES_WEAPON_NO_ENOUGH_MONEY : ConsumeRes.RES_WEAPON_NORMAL;
        }
    }

    /// <summary>Fills the consume list with the experience items that reach the quality's level limit, smallest first.</summary>
    public void OnFastAddConsumeList(UpgradeStage stage, int weaponGID)
    {
        // The target is set first because OnUpdateConsumInfo reads it at the end.
        consumeInfo.iTarget = weaponGID;
        selectedItems.Clear();
        selectedWeapons.Clear();
        WeaponDetail_TssSdt detail = GetWeaponDetail(weaponGID);
        if (detail == null)
        {
            return;
        }
        if (stage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            // Storage weapons are taken in storage order until the required count is reached. The
            // target is skipped, as is any weapon that is locked, equipped, leased or not a
            // matching material.
            int need = GetWeaponUpQualityNeedWeapons(detail.bQuality);
            foreach (int gid in StorageModule.Instance.GetOwnWeaponList())
            {
                if (selectedWeapons.Count >= need)
                {
                    break;
                }
                FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(gid);
                if (gid != weaponGID && IsWeaonCanAsMaterail(prop.weaponDetail) && IsUpQualityMaterial(detail, prop.weaponDetail))
                {
                    selectedWeapons.Add(prop);
                }
            }
        }
        else
        {
            List<FBaseProp> exps = StorageModule.Instance.GetPropItemByType((int)ITEM_INFO_TYPE.IIT_COMMON, (int)ITEM_INFO_COMMON_TYPE.IICT_COMMON_WEAPONUPITEM);
            exps.Sort(StorageModule.Instance.CompareExpValue);
            int levelLimit;
            GetWeaponQualityLevel(detail.bQuality, out levelLimit);
            ResWeaponLevelUpCost cost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(Math.Max(1, levelLimit - 1));
            // Needed experience is the distance to the level cap. If the weapon is already there,
            // needExp is 0 or less and no item is taken.
            long needExp = (cost == null) ? 0 : cost.iAccumulationExp - detail.dwExp;
            foreach (FBaseProp prop in exps)
            {
                ResItemInfo res = StorageModule.Instance.GetLocalItemDescByResID(prop.resID);
                if (needExp <= 0 || res == null || res.iExp <= 0)
                {
                    continue;
                }
                // Ceiling division takes just enough of each item. For example, with 250 exp
                // needed and five 100-exp items held, 3 are taken, leaving needExp at -50, so
                // later items are skipped.
                int use = (int)Math.Min(prop.count, (needExp + res.iExp - 1) / res.iExp);
                FConsumeProp take = new FConsumeProp();
                take.resID = prop.resID;
                take.count = use;
                // New FConsumeProp objects are added, whose count is the amount to use, not the
                // player's holding.
                selectedItems.Add(take);
                needExp -= (long)use * res.iExp;
            }
        }
        OnUpdateConsumInfo();
    }

    public bool IsCanFastAdd(WeaponDetail_TssSdt detail)
    {
        ResWeaponType res = (detail == null) ? null : FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
        // A flag in the weapon table decides whether fast add applies.
        return res != null && res.iBWeaponFastAdd != 0;
    }

    private bool IsUpQualityMaterial(WeaponDetail_TssSdt target, WeaponDetail_TssSdt material)
    {
        ResWeaponQuality cfg = QualityCfg(target.bQuality);
        // A material must be the same weapon resource and unequipped. Its quality must reach the
        // table's requirement, or the target's own quality if that quality has no record.
        int need = (cfg == null) ? target.bQuality : cfg.iNeedWeaponQuality;
        return material != null && material.iResId == target.iResId && material.bQuality >= need && !StorageModule.Instance.IsEquipWeapon(material.iId);
    }

    private int CountUpQualityMaterials(WeaponDetail_TssSdt target)
    {
        int count = 0;
        foreach (int gid in StorageModule.Instance.GetOwnWeaponList())
        {
            FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(gid);
            // The target itself is not counted.
            if (gid != target.iId && IsUpQualityMaterial(target, prop.weaponDetail))
            {
                count++;
            }
        }
        return count;
    }

    public bool OnHasUpQualityConsum()
    {
        // True as soon as any material weapon is chosen, even if fewer are chosen than the step
        // needs.
        return selectedWeapons.Count > 0;
    }

    /// <summary>Whether the chosen weapons are as many as the quality step needs.</summary>
    public bool OnConsumeCanUpQuality()
    {
        WeaponDetail_TssSdt detail = GetWeaponDetail(consumeInfo.iTarget);
        // Only a weapon at its level cap, with a quality still to gain, qualifies.
        if (detail == null || IsCanUpLevelQuality(detail.iId) != 1)
        {
            return false;
        }
        return selectedWeapons.Count >= GetWeaponUpQualityNeedWeapons(detail.bQuality);
    }

    public List<FBaseProp> GetSelectedWeaponList()
    {
        return selectedWeapons;
    }

    public List<FBaseProp> GetSelectedItemList()
    {
        return selectedItems;
    }

    public void AddSingleWeapon(FBaseProp prop)
    {
        // A prop already in the list is not added again. The consume list is not rebuilt until
        // OnUpdateConsumInfo runs.
        if (prop != null && !selectedWeapons.Contains(prop))
        {
            selectedWeapons.Add(prop);
        }
    }

    public void DelSingleWeapon(FBaseProp prop)
    {
        selectedWeapons.Remove(prop);
    }

    public void AddSingleItem(FBaseProp prop)
    {
        if (prop != null && !selectedItems.Contains(prop))
        {
            selectedItems.Add(prop);
        }
    }

    /// <summary>Replaces the chosen weapons with the user's choice.</summary>
    public void AddUserChoiceItems(List<FBaseProp> props)
    {
        // Replaces the chosen weapons rather than adding to them, then rebuilds the consume info
        // at once.
        selectedWeapons.Clear();
        if (props != null)
        {
            selectedWeapons.AddRange(props);
        }
        OnUpdateConsumInfo();
    }

    public void ClearSelectedWeapon()
    {
        selectedWeapons.Clear();
    }

    public void ClearSelectedItem()
    {
        selectedItems.Clear();
    }

    #endregion

    #region sale, decompose and batch

    public List<int> GetSelectedBatchWeaponList()
    {
        return selectedBatchWeapons;
    }

    public void AddSingleBatchWeapon(int weaponGID)
    {
        if (!selectedBatchWeapons.Contains(weaponGID))
        {
            selectedBatchWeapons.Add(weaponGID);
        }
    }

    public void DelSingleBatchWeapon(int weaponGID)
    {
        selectedBatchWeapons.Remove(weaponGID);
    }

    public bool IsBatchWeaponListContain(int weaponGID)
    {
        return selectedBatchWeapons.Contains(weaponGID);
    }

    public void ClearSelectedBatchWeapon()
    {
        selectedBatchWeapons.Clear();
    }

    /// <summary>Whether a chosen weapon was raised: 1 in level, 2 in a part, 3 in quality.</summary>
    public bool IsBatchWeaponWithUpQuality(uint increaseType)
    {
        foreach (int gid in selectedBatchWeapons)
        {
            WeaponDetail_TssSdt detail = GetWeaponDetail(gid);
            ResWeaponType res = (detail == null) ? null : FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
            if (res == null)
            {
                continue;
            }
            bool raised = false;
            // Any increaseType other than 1 and 2 compares quality with the table's starting
            // quality.
            if (increaseType == 1)
            {
                raised = detail.nLevel > 1;
            }
            else if (increaseType == 2)
            {
                // Any part above level 0 counts as raised.
                raised = Array.Exists(detail.Part, delegate(ushort p) { return p > 0; });
            }
            else
            {
                raised = detail.bQuality > res.iWeaponQuality;
            }
            if (raised)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsWeaponFree(WeaponDetail_TssSdt detail)
    {
        // Locked, equipped or leased weapons can be neither sold nor used as material.
        return detail != null && detail.isLocked == 0 && !StorageModule.Instance.IsEquipWeapon(detail.iId) && !isLeaseWeapon(detail);
    }

    public bool IsWeaponCanSale(WeaponDetail_TssSdt detail)
    {
        return IsWeaponFree(detail);
    }

    public bool IsWeaonCanAsMaterail(WeaponDetail_TssSdt detail)
    {
        return IsWeaponFree(detail);
    }

    /// <summary>0 can be decomposed, 1 locked, 2 equipped, 3 leased, 4 unknown.</summary>
    public int IsWeaponCanDecompose(WeaponDetail_TssSdt detail)
    {
        // Checks run in this order, so a weapon that is both locked and equipped reports 1.
        if (detail == null || FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId) == null)
        {
            return 4;
        }
        if (detail.isLocked != 0)
        {
            return 1;
        }
        if (StorageModule.Instance.IsEquipWeapon(detail.iId))
        {
            return 2;
        }
        return isLeaseWeapon(detail) ? 3 : 0;
    }

    /// <summary>The gold a weapon sells for: its item price and the gold its levels cost.</summary>
    public bool GetWeaponSalePrice(WeaponDetail_TssSdt detail, out int price)
    {
        price = 0;
        if (!IsWeaponCanSale(detail))
        {
            return false;
        }
        ResItemInfo res = StorageModule.Instance.GetLocalItemDescByResID(detail.iResId);
        ResWeaponLevelUpCost cost = FTableMgr.Instance.weaponLevelUpCostTable.FindRecord(detail.nLevel);
        // For example, an item price of 500 plus 1200 gold accumulated at the weapon's level sells
        // for 1700.
        price = ((res == null) ? 0 : res.iPrice) + ((cost == null) ? 0 : cost.iAccumulationMoney);
        return true;
    }

    public LocalRetItems GetLocalRetItemsInfo()
    {
        return localRetItems;
    }

    public void ClearLocalRetItem()
    {
        localRetItems.iTarget = 0;
        localRetItems.retItems.Clear();
    }

    private void AddRetItem(int resID, int count)
    {
        if (resID == 0 || count <= 0)
        {
            return;
        }
        // Returns of the same resource merge into one entry, so previews across several weapons
        // add up.
        LocalRetItemInfo old = localRetItems.retItems.Find(delegate(LocalRetItemInfo r) { return r.iResID == resID; });
        if (old != null)
        {
            old.iItemCount += count;
            return;
        }
        LocalRetItemInfo info = new LocalRetItemInfo();
        info.iResID = resID;
        info.iItemCount = count;
        localRetItems.retItems.Add(info);
    }

    /// <summary>
    /// What decomposing or melting a weapon returns, into the shared return list (cleared first
    /// when clear): the quality's raw materials, more for each part level, and the gold it
    /// costs. 0 when it can be done, else IsWeaponCanDecompose's code.
    /// </summary>
    private int DecomposeItems(WeaponDetail_TssSdt detail, bool learn, float addition, out int cost, bool clear)
    {
        cost = 0;
        // With clear false, returns accumulate across calls, so a preview can sum several weapons.
        if (clear)
        {
            ClearLocalRetItem();
        }
        int state = IsWeaponCanDecompose(detail);
        if (state != 0)
        {
            return state;
        }
        ResWeaponDecomposQuality cfg = FTableMgr.Instance.weaponDecomposQualityTable.FindRecord(detail.bQuality);
        if (cfg == null)
        {
            return 4;
        }
        // learn picks the melt numbers instead of the plain decompose numbers from the same
        // quality record.
        QualityDecomposDetail d = learn ? cfg.stQualityWeaponLearn : cfg.stQualityWeaponDecompos;
        int parts = 0;
        for (int i = 0; i < detail.Part.Length; i++)
        {
            parts += detail.Part[i];
        }
        // Each raw material returns a base plus an amount per part level, scaled and floored. For
        // example, base 10, 2 per level and part levels summing to 6 with an addition of 0.5 give
        // (10 + 12) × 1.5 = 33.
        int count = Mathf.FloorToInt((d.iRawMatRetBase + d.iRawMatReAddtion * parts) * (1f + addition));
        for (int i = 0; cfg.RawMatResIDS != null && i < cfg.RawMatResIDS.Length; i++)
        {
            AddRetItem(cfg.RawMatResIDS[i], count);
        }
        localRetItems.iTarget = detail.iId;
        localRetItems.decomposType = learn ? WeaponDecomposeType.DecomposeTypeLearn : WeaponDecomposeType.DecomposeTypeDecompose;
        // Only the base gold is charged; part levels raise the return but not the cost.
        cost = d.iGoldBase;
        return 0;
    }

    public int HandleWeaponDecompos(WeaponDetail_TssSdt detail, out int cost, bool clear = true)
    {
        return DecomposeItems(detail, false, 0f, out cost, clear);
    }

    public int HandleWeaponDecomposLearn(WeaponDetail_TssSdt detail, LocalRetItems.LearnType learnType, int fluidResID, out int cost)
    {
        float addition = 0f;
        GetWeaponGemLearn(detail, out addition);
        // The gem bonus applies only to the gem learn type. A fluid's addition is added on top for
        // every type.
        if (learnType != LocalRetItems.LearnType.Learn_Type_GEM)
        {
            addition = 0f;
        }
        ResWeaponLearnFluidDetail fluid = (fluidResID == 0) ? null : FTableMgr.Instance.weaponLearnFluidDetail.FindRecord(fluidResID);
        if (fluid != null)
        {
            addition += fluid.fAddtion;
        }
        return DecomposeItems(detail, true, addition, out cost, true);
    }

    /// <summary>The diamonds melting with gems costs.</summary>
    public int GetWeaponLearnGEMCost(WeaponDetail_TssSdt detail)
    {
        // 0 for a null weapon or for a quality with no decompose record.
        ResWeaponDecomposQuality cfg = (detail == null) ? null : FTableMgr.Instance.weaponDecomposQualityTable.FindRecord(detail.bQuality);
        return (cfg == null) ? 0 : cfg.stQualityWeaponLearn.iGemCost;
    }

    /// <summary>The extra return melting with gems brings, as a ratio.</summary>
    public void GetWeaponGemLearn(WeaponDetail_TssSdt detail, out float addition)
    {
        ResWeaponDecomposQuality cfg = (detail == null) ? null : FTableMgr.Instance.weaponDecomposQualityTable.FindRecord(detail.bQuality);
        addition = (cfg == null) ? 0f : cfg.stQualityWeaponLearn.fExpRetRatioAddtion;
    }

    #endregion

    #region extra parallel attributes

    public void ResetExParallelAttrs()
    {
        ExParallelAttrList.Clear();
    }

    /// <summary>
    /// Gathers the halo traits of the weapons in a match (the players' main and off hands, or
    /// the role's own when null), which every weapon of the team then carries.
    /// </summary>
    public void ProcessWeaponExParralles(CSMatchPlayerData[] players)
    {
        // With no player array, the two hands of the main role's play list entry are used.
        if (players == null)
        {
            PlayListDetail own = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (own != null)
            {
                AddHaloTraits(GetWeaponDetail(own.iMainHandID) == null ? 0 : GetWeaponDetail(own.iMainHandID).iResId);
                AddHaloTraits(GetWeaponDetail(own.iOffHandID) == null ? 0 : GetWeaponDetail(own.iOffHandID).iResId);
            }
            return;
        }
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            AddHaloTraits((players[i].stMainWeapon == null) ? 0 : players[i].stMainWeapon.iResId);
            AddHaloTraits((players[i].stSubWeapon == null) ? 0 : players[i].stSubWeapon.iResId);
        }
    }

    private void AddHaloTraits(int weaponResID)
    {
        ResParallel parallel = (weaponResID == 0) ? null : FTableMgr.Instance.parallelTable.FindRecord(weaponResID);
        if (parallel == null || parallel.astParallels == null)
        {
            return;
        }
        // Bounded by both the declared counts and the array lengths. Only halo attributes are
        // kept, each id once.
        for (int i = 0; i < parallel.iTotal && i < parallel.astParallels.Length; i++)
        {
            Parallels p = parallel.astParallels[i];
            for (int j = 0; p != null && p.ParallelIDs != null && j < p.iParallelNum && j < p.ParallelIDs.Length; j++)
            {
                ResParallelAttr attr = FTableMgr.Instance.parallelAttrTable.FindRecord(p.ParallelIDs[j]);
                if (attr != null && attr.iIsHalo != 0 && !ExParallelAttrList.Contains(attr.iID))
                {
                    ExParallelAttrList.Add(attr.iID);
                }
            }
        }
    }

    #endregion

    #region requests and answers

    private CSItemEntry[] ConsumeEntries(out sbyte count)
    {
        List<FBaseProp> list = consumeInfo.itemToBeConsumeList;
        // One entry per consume-list element, with a count of at least 1 and the element's
        // instance id.
        CSItemEntry[] entries = new CSItemEntry[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            entries[i] = new CSItemEntry();
            entries[i].iResId = list[i].resID;
            entries[i].nCnt = (short)Math.Max(1, list[i].count);
            entries[i].iInstId = list[i].gID;
        }
        count = (sbyte)entries.Length;
        return entries;
    }

    /// <summary>
    /// Sends the weapon request msgID names: a part's upgrade (widgetID the part) or the level or
    /// quality upgrade with the chosen items, a decompose, or a melt (widgetID the learn type,
    /// opType the fluid).
    /// </summary>
    public void HandleReqWeaponOp(MsgID msgID, int weaponGID, int widgetID = 0, int opType = 0)
    {
        sbyte count;
        // Entries are built for every kind of request, though the decompose and melt requests do
        // not carry them.
        CSItemEntry[] entries = ConsumeEntries(out count);
        protocol.tsf4g_csharp_interface msg;
        switch (msgID)
        {
            case MsgID.MSGID_WEAPON_PART_LEVELUP_REQ:
                CSWeaponPartLevelUpReq part = new CSWeaponPartLevelUpReq();
                part.iTarget = weaponGID;
                part.chPart = (sbyte)widgetID;
                part.chItemCnt = count;
                part.astItem = entries;
                msg = part;
                break;
            case MsgID.MsgIDWeaponDecomposeReq:
                CSWeaponDecomposeReq decompose = new CSWeaponDecomposeReq();
                decompose.iTarget = weaponGID;
                msg = decompose;
                break;
            case MsgID.MsgIDWeaponLearnReq:
                CSWeaponDrawReq draw = new CSWeaponDrawReq();
                draw.iTarget = weaponGID;
                draw.iUseNum = widgetID;
                draw.iDrawLiquildResID = opType;
                msg = draw;
                break;
            default:
                // Any other message id sends a level request, unless it is the quality upgrade id.
                CSWeaponPromptReq up = (msgID == MsgID.MsgID_WEAPON_UPQUALITY) ? new CSWeaponPromptReq() : new CSWeaponLevelUpReq();
                up.iTarget = weaponGID;
                up.chItemCnt = count;
                up.astItem = entries;
                msg = up;
                break;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)msgID, msg);
    }

    /// <summary>
    /// Asks to put a weapon in a play list slot's main or off hand (handType a ChangeTypeMacros
    /// hand); the play list the server answers with (FGlobalPlayerData) shows it.
    /// </summary>
    public void HandleWeaponReqSwitch(int slotIndex, int handType, int weaponGID)
    {
        // Nothing is sent for a slot index that has no play list entry.
        if (StorageModule.Instance.GetPlayerWeaponTakenInfoByIndex(slotIndex) == null)
        {
            return;
        }
        CSChangePlayListReq req = new CSChangePlayListReq();
        req.iChangeType = handType;
        req.iIndex = slotIndex;
        req.iTarget = weaponGID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHANGE_PLAY_LIST_REQ, req);
    }

    public void OnWeaponBatchDecomposeReq(List<int> weaponGIDs)
    {
        // A null or empty list sends nothing.
        if (weaponGIDs == null || weaponGIDs.Count == 0)
        {
            return;
        }
        CSBatchWeaponDecomposeReq req = new CSBatchWeaponDecomposeReq();
        req.iTargetNum = weaponGIDs.Count;
        req.Targets = weaponGIDs.ToArray();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_REQ, req);
    }

    public void OnWeaponReqWeaponCompose(int rawResID, int weaponResID, int weaponRevID)
    {
        CSWeaponComposeReq req = new CSWeaponComposeReq();
        req.iRawResID = rawResID;
        req.iWeaponResID = weaponResID;
        req.iWeaponRevID = weaponRevID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_WEAPON_COMPOSE_REQ, req);
    }

    public void OnOtherReqExchange(int rawResID, int exchangeResID)
    {
        CSOtherComposeReq req = new CSOtherComposeReq();
        req.iRawResID = rawResID;
        req.iExchangeResID = exchangeResID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OTHER_COMPOSE_REQ, req);
    }

    public void OnOtherReqDaliyExchangeInfo(int resID)
    {
        CSOtherComposeDailyLimitReq req = new CSOtherComposeDailyLimitReq();
        req.iResID = resID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OTHER_COMPOSE_DAILYLIMIT_REQ, req);
    }

    /// <summary>Binds a skin to a weapon: the weapon shows it and the skin is taken.</summary>
    public void HandelWeaponAvatarBindReq(WeaponDetail_TssSdt detail, int avatarInsID)
    {
        if (detail == null)
        {
            return;
        }
        // One pass both unbinds any skin on this weapon and binds the chosen one. The bind check
        // comes second in each step, so choosing the skin already on the weapon leaves it bound.
        // Storage changes before the server answers.
        foreach (WeaponSkinInfo skin in StorageModule.Instance.WeaponAvatarInfoList)
        {
            if (skin.iWeaponId == detail.iId)
            {
                skin.iWeaponId = 0;
            }
            if (skin.iId == avatarInsID)
            {
                skin.iWeaponId = detail.iId;
                detail.iSkinAvatarId = skin.iAvatarId;
                detail.iSkinId = skin.iId;
            }
        }
        CSWeaponSkinBindReq req = new CSWeaponSkinBindReq();
        req.iTarget = avatarInsID;
        req.iWeaponId = detail.iId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_WEAPON_SKIN_BIND_REQ, req);
    }

    private void RegisterMsgHandlers()
    {
        if (FNetMsgManager.Instance == null)
        {
            return;
        }
        // Level and promote answers share HandleWeaponUpRsp, which tells them apart by message id.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_WEAPON_LEVELUP_RSP, new HandlePackage(HandleWeaponUpRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_WEAPON_PROMOTE_RSP, new HandlePackage(HandleWeaponUpRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_WEAPON_PART_LEVELUP_RSP, new HandlePackage(HandleWeaponPartUpRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_RSP, new HandlePackage(HandleBatchDecomposeRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_WEAPON_COMPOSE_RSP, new HandlePackage(HandleWeaponComposeRsp));
    }

    private bool ShowError(int eno)
    {
        // A non-zero code shows a tip only when the pop message table knows it. The return is true
        // only for code 0.
        if (eno != 0 && FTableMgr.Instance.GetPopMsgType(eno) != POPMSG_TYPE.NONE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(eno), 2f, 0f, 0f);
        }
        return eno == 0;
    }

    /// <summary>A level or quality answer: the weapon takes its new level, quality, experience and power; returned items go back to storage.</summary>
    private bool HandleWeaponUpRsp(ushort msgID, ref CSMsgBody pkg)
    {
        bool quality = msgID == (ushort)MsgID.MSGID_WEAPON_PROMOTE_RSP;
        CSWeaponLevelUpRsp up = quality ? null : pkg.stWeaponLevelUpRsp;
        CSWeaponPromptRsp promote = quality ? pkg.stWeaponPromptRsp : null;
        // A missing body counts as code -1, so the answer is rejected.
        int eno = quality ? (promote == null ? -1 : promote.iEno) : (up == null ? -1 : up.iEno);
        if (!ShowError(eno))
        {
            return false;
        }
        WeaponDetail_TssSdt detail = GetWeaponDetail(quality ? promote.iTarget : up.iTarget);
        if (detail != null)
        {
            detail.bQuality = (byte)(quality ? promote.iQuality : up.iQuality);
            detail.nLevel = (short)(quality ? promote.wLevel : up.wLevel);
            detail.dwExp = (uint)(quality ? promote.iExp : up.iExp);
            detail.iCombatScore = quality ? promote.iCombatScore : up.iCombatScore;
        }
        // The storage change follows the consume list as it stands when the answer arrives, so the
        // list must not change between the request and its answer. Weapons are deleted by instance
        // id, and items are subtracted by count, at least 1.
        foreach (FBaseProp used in consumeInfo.itemToBeConsumeList)
        {
            if (used.type == ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON)
            {
                StorageModule.Instance.DeleteWeaponInfo(used.gID);
            }
            else
            {
                StorageModule.Instance.AddPropItem(used.resID, -Math.Max(1, used.count));
            }
        }
        PropItem[] back = quality ? promote.astItem : up.astItem;
        int backCount = quality ? promote.wReturnCnt : up.wReturnCnt;
        // Returned items are bounded by both the declared count and the array length.
        for (int i = 0; back != null && i < backCount && i < back.Length; i++)
        {
            StorageModule.Instance.AddPropItem(back[i].wResID, back[i].wNum);
        }
        consumeInfo.hasRetItem = backCount > 0;
        selectedWeapons.Clear();
        selectedItems.Clear();
        // With the choice cleared, the rebuild leaves an empty consume info for the same target,
        // ready for the next step.
        OnUpdateConsumInfo();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(quality ? FEventDefine.EVENT_WEAPON_RSP_QUALITY_SUCC : FEventDefine.EVENT_WEAPON_RSP_LEVEL_SUCC, null, null);
        return true;
    }

    private bool HandleWeaponPartUpRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSWeaponPartLevelUpRsp rsp = pkg.stWeaponPartLevelUpRsp;
        if (rsp == null || !ShowError(rsp.iEno))
        {
            return false;
        }
        WeaponDetail_TssSdt detail = GetWeaponDetail(rsp.iTarget);
        if (detail != null && rsp.chPart >= 1 && rsp.chPart <= detail.Part.Length)
        {
            // The server's part level replaces the local one. An out-of-range part is ignored, but
            // the items are still subtracted below.
            detail.Part[rsp.chPart - 1] = rsp.wLevel;
            detail.iCombatScore = rsp.iCombatScore;
        }
        foreach (FBaseProp used in consumeInfo.itemToBeConsumeList)
        {
            StorageModule.Instance.AddPropItem(used.resID, -Math.Max(1, used.count));
        }
        consumeInfo.Clear();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.COMMON_WIDGET_UP, null, null);
        return true;
    }

    /// <summary>A compose answer: the storage dialog shows the weapon made (its res and rev id).</summary>
    private bool HandleWeaponComposeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSWeaponComposeRsp rsp = pkg.stWeaponComposeRsp;
        if (rsp == null || !ShowError(rsp.iRetCode))
        {
            return false;
        }
        // The resource and revision ids travel as the event's two arguments.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.WEAPON_COMPOSE_CHANGE, rsp.iWeaponResID, rsp.iWeaponRevID);
        return true;
    }

    private bool HandleBatchDecomposeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSBatchWeaponDecomposeRsp rsp = pkg.stBatchWeaponDecomposeRsp;
        if (rsp == null || !ShowError(rsp.iRetCode))
        {
            return false;
        }
        // Deletes the locally chosen list, not ids from the answer, so the choice must stay as
        // sent until the answer comes.
        foreach (int gid in selectedBatchWeapons)
        {
            StorageModule.Instance.DeleteWeaponInfo(gid);
        }
        selectedBatchWeapons.Clear();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.STORAGE_WEAPON_DECOMPOSE_SUC, null, null);
        return true;
    }

    #endregion
}
