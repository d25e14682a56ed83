/*
 * Loads the game's data tables into one object that callers reach through FGameRoot, and answers
 * look-ups on them. InstanceInit has to run before anything reads a table: it fills the table
 * fields from their files, points one field at another's table, and then builds the unit type
 * helper from the soldier and vehicle base tables. The text look-ups answer empty strings, or
 * NONE, for ids the tables lack. The string helpers convert the zero-terminated string fields that
 * records and messages carry. CheckNumber hashes a record's public numeric fields into the number
 * the record must carry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using tdrStruct;

/// <summary>
/// The game's data tables, each loaded at start from its table file (Bin/&lt;name&gt;) by
/// RecordTable, and the look-ups built on them: pop-up texts, level and task settings, resource
/// paths, and the check numbers that guard the records players could tamper with.
/// </summary>
public class FTableMgr
{
    /// <summary>Every table is keyed by the 32-bit integer its records start with.</summary>
    private const int KEY_SIZE = 4;

    /// <summary>
    /// Reads through FGameRoot on every access and keeps no instance of its own, so it works only
    /// once the game root exists and holds this object in tableMgr.
    /// </summary>
    public static FTableMgr Instance
    {
        get { return FGameRoot.Instance.tableMgr; }
    }

    /// <summary>
    /// Read by GetPopMsgStr and GetPopMsgType, and through them by TryGetTranslation; those
    /// look-ups test it for null, so before InstanceInit they answer empty or NONE instead of
    /// throwing.
    /// </summary>
    public RecordTable<ResPopMsgStrCfg> popMsgTable;
    public RecordTable<ResItemInfo> itemDescTable;
    public RecordTable<ResWeaponType> weaponTypeTable;
    public RecordTable<ResLansquenetBase> lansquenetBaseTable;
    public RecordTable<ResWeaponAvatarInfo> weaponAvatarCfg;
    public RecordTable<ResGlobalCfg> globalCfg;
    public RecordTable<ResSubLevelDesc> subLevelDescTable;
    public RecordTable<ResSubLevelTaskDesc> subLevelTaskDescTable;
    public RecordTable<ResItemRevInfo> itemIDRevTable;
    public RecordTable<ResPvpRankCfg> ResPvpRankCfgTable;
    public RecordTable<ResVipCfg> vipcfg;
    public RecordTable<ResLansquenetQuality> lansquenetQualityTable;
    public RecordTable<ResSkillBase> skillBaseTable;
    public RecordTable<ResBuffCfg> buffCfgTable;
    public RecordTable<ResLmLevelConfig> resLMLevelCfg;
    public RecordTable<ResSoldierBase> soldierBaseTable;
    public RecordTable<ResVehicleUpInfo> vehicleUpInfoTable;
    public RecordTable<ResParallel> parallelTable;
    public RecordTable<ResParallelAttr> parallelAttrTable;
    public RecordTable<ResLansquenetUpgrade> lansquenetUpgrade;
    public RecordTable<ResPlayerUpgrade> playerUpgradeTable;
    public RecordTable<ResShopCfg> shopCfg;
    public RecordTable<ResPushMsgCfg> pushMsgCfg;
    public RecordTable<ResMultiPlayerMap> multiplayerMapTable;
    public RecordTable<ResSoldierAIConfig> soldierAIConfigTable;
    public RecordTable<ResPVETeamLevelCfg> pveTeamLevelCfg;
    public RecordTable<ResLansquenetLatticeUnlock> lansUnLockCfg;
    public RecordTable<ResChlgRebornPriceCfg> chlgRebornPriceCfg;
    public RecordTable<ResWarBlessingCfg> warblesscfg;
    public RecordTable<ResSpecialLevelDesc> specialLevelDescTable;
    /// <summary>
    /// This is the loaded one of the two ResPvpRankLevelCfg fields; pvpRankLevelCfg further down is
    /// set to this same table object.
    /// </summary>
    public RecordTable<ResPvpRankLevelCfg> ResPvpRankLevelCfgTable;
    public RecordTable<ResAvatarType> resAvatarType;
    public RecordTable<ResMultiPVELevelList> multiPVELevelListTable;
    /// <summary>
    /// Loaded with MultiRecordTable rather than RecordTable, as levelloadtips is; every other table
    /// field here uses RecordTable.
    /// </summary>
    public MultiRecordTable<ResLootEntry> lootEntryCfg;
    public RecordTable<ResPvpRankExpBaseCfg> ResPvpRankExpBaseCfgTable;
    public RecordTable<ResVehiclePower> vehiclePowerTable;
    public RecordTable<ResVehicleBase> vehicleBaseTable;
    public RecordTable<ResMultiPveReliveCfg> resMultiPveReliveCfg;
    public RecordTable<ResArmorSystem> resArmorSysCfg;
    public RecordTable<ResInGameDropItemMappingCfg> inGameDropItemMappingCfg;
    public RecordTable<ResMobileInfo> ResMobileInfoTable;
    public RecordTable<ResWeaponLearnFluidDetail> weaponLearnFluidDetail;
    public RecordTable<ResSpecialDropItemResCfg> specialDropItemResCfg;
    public RecordTable<ResWeaponSpecialParam> resWeaponSpecialParamCfg;
    public RecordTable<ResRuleInfoCfg> resRuleInfoCfg;
    public RecordTable<ResAndroidDiamondCfg> androidDiamondCfg;
    public RecordTable<ResSkillRange> SkillRangeTable;
    public RecordTable<ResRandomVehicleTypeSet> rdmVehicleTypeSetTable;
    public RecordTable<ResRandomSoldierTypeSet> rdmSoldierTypeSetTable;
    public RecordTable<ResPickupInfo> pickupInfoTable;
    public RecordTable<ResLobbyRedPointCfg> lobbyRedPointCfg;
    public RecordTable<ResItemUseCfg> itemUseCfg;
    public RecordTable<EquipSchemeUnlockCfg> equipSchemeUnlockCfg;
    public RecordTable<ResDropIndex> dropIndexTable;
    public RecordTable<ResVipToPvpValueCfg> ResVipToPvpMoneyCfgTable;
    /// <summary>
    /// These three fields share the ResWeaponCSBullet record type but are read from three different
    /// table files, so the same key can give a different record in each.
    /// </summary>
    public RecordTable<ResWeaponCSBullet> weaponCSFreeMoveBulletTable;
    public RecordTable<ResWeaponCSBullet> weaponCSFixMoveBulletTable;
    public RecordTable<ResWeaponCSBullet> weaponCSBulletTable;
    public RecordTable<ResSoldierScore> soldierScoreTable;
    public RecordTable<ResSectionIndex> sectionIndexTable;
    public RecordTable<ResSectionDesc> sectionDescTable;
    public RecordTable<ResSavePlayerDailyAwardCfg> savePlayerDailyAwardCfg;
    public RecordTable<ResSavePlayerAwardCfg> savePlayerAwardCfg;
    public RecordTable<ResTitleCfg> resTitleInfoCfg;
    public RecordTable<ResChlgDropInfo> resChlgDropInfo;
    public RecordTable<ResRdmBagDescCfg> rdmBagDescCfg;
    /// <summary>
    /// Not read from a file of its own: InstanceInit points it at the table already loaded into
    /// ResPvpRankLevelCfgTable.
    /// </summary>
    public RecordTable<ResPvpRankLevelCfg> pvpRankLevelCfg;
    public RecordTable<ResPullNewerCfg> pullNewerCfg;
    public RecordTable<ResPickupSpawn> pickupSpawnTable;
    public RecordTable<ResOlderTaskCfg> olderTaskCfg;
    public RecordTable<ResNewerTaskCfg> newerTaskCfg;
    public RecordTable<ResMainTaskCfg> mainTaskCfg;
    public MultiRecordTable<LevelLoadTips> levelloadtips;
    public RecordTable<ResIDIPResCfg> idipResCfg;
    public RecordTable<ResCrusadeLevel> expeditionLevelCfg;
    /// <summary>
    /// The five equipment consume tables share ResEquipmentConsume and differ only in the file each
    /// one is read from.
    /// </summary>
    public RecordTable<ResEquipmentConsume> equipmentTrousersUpgradeTable;
    public RecordTable<ResEquipmentConsume> equipmentShoesUpgradeTable;
    public RecordTable<ResEquipmentConsume> equipmentHeadgearUpgradeTable;
    public RecordTable<ResEquipmentConsume> equipmentGloveUpgradeTable;
    public RecordTable<ResEquipmentConsume> equipmentClothesUpgradeTable;
    public RecordTable<ResEnemySoldierProp> enemySoldierProp;
    public RecordTable<ResDefaultValues> defaultValues;
    public RecordTable<ResDailyTaskCfg> dailyTaskCfg;
    public RecordTable<ResClgLevelAward> clgLevelAwardTable;
    public RecordTable<ResChlgLevelDesc> chlgLevel;
    public RecordTable<ResChestToKeyCfg> chestToKeyCfg;
    public RecordTable<ResBuyPowerCfg> buyPowerCfg;
    public RecordTable<ResBuyGoldCfg> buyGoldCfg;
    public RecordTable<ResBossIntroInfoCfg> bossIntroInfoCfg;
    public RecordTable<ResRandTaskCfg> alarmTaskCfg;
    public RecordTable<ResAchieveTaskCfg> achievementCfg;
    public RecordTable<ResWeaponUIMat> weaponUIMatTable;
    public RecordTable<ResWeaponQuality> weaponQualityTable;
    public RecordTable<ResVehicleInfo> vehicleInfoTable;
    public RecordTable<ResVehicleBaseProp> vehicleBasePropTable;
    /// <summary>
    /// FStoryPanel.ShowStory looks a level's story up here by level id, and closes at once when no
    /// record comes back.
    /// </summary>
    public RecordTable<StoryDescriCfg> storyDescriCfg;
    public RecordTable<ResShakeDropCfgInfo> shakeDropCfg;
    public RecordTable<ResPVEWeaponAttr> resPveWeaponAttrCfg;
    public RecordTable<ResPVELevelStrategyCfg> resPVELevelStrategyCfg;
    public RecordTable<ResRawMatWeaponCompose> rawMatWeaponCompose;
    public RecordTable<ResPullNewerAcceptAwardCfg> pullNewerAcceptAwardCfg;
    /// <summary>
    /// ResEquipmentUpgrade backs ten tables, these five player ones and five lans ones further
    /// down; InstanceInit alone decides which file fills each field.
    /// </summary>
    public RecordTable<ResEquipmentUpgrade> playertrousersEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> playershoesEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> playerjacketEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> playerhelmetEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> playerglovesEquipmentUpgradeTable;
    public RecordTable<ResOlderGoalCfg> olderGoldCfg;
    public RecordTable<ResNewerGoalCfg> newerGoalCfg;
    public RecordTable<ResNewClgLevelGrade> newChlgLevelGradeTable;
    public RecordTable<ResMultiTaskLevel> multiTaskLevelTable;
    public RecordTable<ResMopUpVoiceCfg> mopUpVoiceCfg;
    public RecordTable<ResMaterialGuide> materialGuigeCfg;
    public RecordTable<ResLevelDropItemCfg> levelDropItemCfg;
    public RecordTable<ResEquipmentUpgrade> lanstrousersEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> lansshoesEquipmentUpgradeTable;
    public RecordTable<ResLansquenetParam> lansquenetParamTable;
    public RecordTable<ResLansquenetAvatar> lansquenetAvatarTable;
    public RecordTable<ResEquipmentUpgrade> lansjacketEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> lanshelmetEquipmentUpgradeTable;
    public RecordTable<ResEquipmentUpgrade> lansglovesEquipmentUpgradeTable;
    public RecordTable<ResItemLimitCfg> itemLimitCfg;
    public RecordTable<ResInGameDropItemCfg> inGameDropItemCfg;
    public RecordTable<ResGuildLogCfg> guildLogCfg;
    public RecordTable<ResGameUICfg> gameUIcfg;
    public RecordTable<ResFrontUICfg> frontUIcfg;
    public RecordTable<ResExpAdditionCfg> expAdditionCfg;
    public RecordTable<ResDropRestrictions> dropRestrictionsTable;
    public RecordTable<ResPlayerRefine> defaultPlayerRefine;
    public RecordTable<ResClgLevelGrade> clgLevelGradeTable;
    public RecordTable<ResBunkerHealth> bunkerHealthTable;
    public RecordTable<ResVipToRankExpCfg> ResVipToRankExpCfgTable;
    public RecordTable<ResRankToExpCfg> ResRankToExpCfgTable;
    public RecordTable<ResOfflineAIConfig> OfflineAITable;
    /// <summary>
    /// Backs ResourcePathIDToString.
    /// </summary>
    public RecordTable<ResourcePathIDMap> resourcePathIDMap;
    public RecordTable<ResSkipChlg> skipChlgCfg;
    public RecordTable<ResWeaponDecomposQuality> weaponDecomposQualityTable;
    public RecordTable<ResWeaponWidgetUpgrade> weaponWidgetUpgradeTable;
    public RecordTable<ResWeaponLevelUpCost> weaponLevelUpCostTable;

    /// <summary>
    /// Built at the end of InstanceInit from soldierBaseTable and vehicleBaseTable, and null until
    /// then.
    /// </summary>
    public FUnitTypeHelper unitTypeHelper;

    /// <summary>
    /// Each table is read under the name passed as a string. That name usually matches the record
    /// type, but the bullet, equipment consume and equipment upgrade tables use their own file
    /// names. Calling this again reassigns every table field and builds a new helper.
    /// </summary>
    public void InstanceInit()
    {
        // None of these loads reads another table field. Only the alias and the helper at the end
        // depend on earlier loads, needing ResPvpRankLevelCfgTable, soldierBaseTable and
        // vehicleBaseTable to be filled first.
        popMsgTable = RecordTable<ResPopMsgStrCfg>.LoadTable<ResPopMsgStrCfg>("ResPopMsgStrCfg", KEY_SIZE);
        itemDescTable = RecordTable<ResItemInfo>.LoadTable<ResItemInfo>("ResItemInfo", KEY_SIZE);
        weaponTypeTable = RecordTable<ResWeaponType>.LoadTable<ResWeaponType>("ResWeaponType", KEY_SIZE);
        lansquenetBaseTable = RecordTable<ResLansquenetBase>.LoadTable<ResLansquenetBase>("ResLansquenetBase", KEY_SIZE);
        weaponAvatarCfg = RecordTable<ResWeaponAvatarInfo>.LoadTable<ResWeaponAvatarInfo>("ResWeaponAvatarInfo", KEY_SIZE);
        globalCfg = RecordTable<ResGlobalCfg>.LoadTable<ResGlobalCfg>("ResGlobalCfg", KEY_SIZE);
        subLevelDescTable = RecordTable<ResSubLevelDesc>.LoadTable<ResSubLevelDesc>("ResSubLevelDesc", KEY_SIZE);
        subLevelTaskDescTable = RecordTable<ResSubLevelTaskDesc>.LoadTable<ResSubLevelTaskDesc>("ResSubLevelTaskDesc", KEY_SIZE);
        itemIDRevTable = RecordTable<ResItemRevInfo>.LoadTable<ResItemRevInfo>("ResItemRevInfo", KEY_SIZE);
        ResPvpRankCfgTable = RecordTable<ResPvpRankCfg>.LoadTable<ResPvpRankCfg>("ResPvpRankCfg", KEY_SIZE);
        vipcfg = RecordTable<ResVipCfg>.LoadTable<ResVipCfg>("ResVipCfg", KEY_SIZE);
        lansquenetQualityTable = RecordTable<ResLansquenetQuality>.LoadTable<ResLansquenetQuality>("ResLansquenetQuality", KEY_SIZE);
        skillBaseTable = RecordTable<ResSkillBase>.LoadTable<ResSkillBase>("ResSkillBase", KEY_SIZE);
        buffCfgTable = RecordTable<ResBuffCfg>.LoadTable<ResBuffCfg>("ResBuffCfg", KEY_SIZE);
        resLMLevelCfg = RecordTable<ResLmLevelConfig>.LoadTable<ResLmLevelConfig>("ResLmLevelConfig", KEY_SIZE);
        soldierBaseTable = RecordTable<ResSoldierBase>.LoadTable<ResSoldierBase>("ResSoldierBase", KEY_SIZE);
        vehicleUpInfoTable = RecordTable<ResVehicleUpInfo>.LoadTable<ResVehicleUpInfo>("ResVehicleUpInfo", KEY_SIZE);
        parallelTable = RecordTable<ResParallel>.LoadTable<ResParallel>("ResParallel", KEY_SIZE);
        parallelAttrTable = RecordTable<ResParallelAttr>.LoadTable<ResParallelAttr>("ResParallelAttr", KEY_SIZE);
        lansquenetUpgrade = RecordTable<ResLansquenetUpgrade>.LoadTable<ResLansquenetUpgrade>("ResLansquenetUpgrade", KEY_SIZE);
        playerUpgradeTable = RecordTable<ResPlayerUpgrade>.LoadTable<ResPlayerUpgrade>("ResPlayerUpgrade", KEY_SIZE);
        shopCfg = RecordTable<ResShopCfg>.LoadTable<ResShopCfg>("ResShopCfg", KEY_SIZE);
        pushMsgCfg = RecordTable<ResPushMsgCfg>.LoadTable<ResPushMsgCfg>("ResPushMsgCfg", KEY_SIZE);
        multiplayerMapTable = RecordTable<ResMultiPlayerMap>.LoadTable<ResMultiPlayerMap>("ResMultiPlayerMap", KEY_SIZE);
        soldierAIConfigTable = RecordTable<ResSoldierAIConfig>.LoadTable<ResSoldierAIConfig>("ResSoldierAIConfig", KEY_SIZE);
        pveTeamLevelCfg = RecordTable<ResPVETeamLevelCfg>.LoadTable<ResPVETeamLevelCfg>("ResPVETeamLevelCfg", KEY_SIZE);
        lansUnLockCfg = RecordTable<ResLansquenetLatticeUnlock>.LoadTable<ResLansquenetLatticeUnlock>("ResLansquenetLatticeUnlock", KEY_SIZE);
        chlgRebornPriceCfg = RecordTable<ResChlgRebornPriceCfg>.LoadTable<ResChlgRebornPriceCfg>("ResChlgRebornPriceCfg", KEY_SIZE);
        warblesscfg = RecordTable<ResWarBlessingCfg>.LoadTable<ResWarBlessingCfg>("ResWarBlessingCfg", KEY_SIZE);
        specialLevelDescTable = RecordTable<ResSpecialLevelDesc>.LoadTable<ResSpecialLevelDesc>("ResSpecialLevelDesc", KEY_SIZE);
        ResPvpRankLevelCfgTable = RecordTable<ResPvpRankLevelCfg>.LoadTable<ResPvpRankLevelCfg>("ResPvpRankLevelCfg", KEY_SIZE);
        resAvatarType = RecordTable<ResAvatarType>.LoadTable<ResAvatarType>("ResAvatarType", KEY_SIZE);
        multiPVELevelListTable = RecordTable<ResMultiPVELevelList>.LoadTable<ResMultiPVELevelList>("ResMultiPVELevelList", KEY_SIZE);
        // The loot entries go through MultiRecordTable.LoadTable, with the same key size as every
        // other table.
        lootEntryCfg = MultiRecordTable<ResLootEntry>.LoadTable<ResLootEntry>("ResLootEntry", KEY_SIZE);
        ResPvpRankExpBaseCfgTable = RecordTable<ResPvpRankExpBaseCfg>.LoadTable<ResPvpRankExpBaseCfg>("ResPvpRankExpBaseCfg", KEY_SIZE);
        vehiclePowerTable = RecordTable<ResVehiclePower>.LoadTable<ResVehiclePower>("ResVehiclePower", KEY_SIZE);
        vehicleBaseTable = RecordTable<ResVehicleBase>.LoadTable<ResVehicleBase>("ResVehicleBase", KEY_SIZE);
        resMultiPveReliveCfg = RecordTable<ResMultiPveReliveCfg>.LoadTable<ResMultiPveReliveCfg>("ResMultiPveReliveCfg", KEY_SIZE);
        resArmorSysCfg = RecordTable<ResArmorSystem>.LoadTable<ResArmorSystem>("ResArmorSystem", KEY_SIZE);
        inGameDropItemMappingCfg = RecordTable<ResInGameDropItemMappingCfg>.LoadTable<ResInGameDropItemMappingCfg>("ResInGameDropItemMappingCfg", KEY_SIZE);
        ResMobileInfoTable = RecordTable<ResMobileInfo>.LoadTable<ResMobileInfo>("ResMobileInfo", KEY_SIZE);
        weaponLearnFluidDetail = RecordTable<ResWeaponLearnFluidDetail>.LoadTable<ResWeaponLearnFluidDetail>("ResWeaponLearnFluidDetail", KEY_SIZE);
        specialDropItemResCfg = RecordTable<ResSpecialDropItemResCfg>.LoadTable<ResSpecialDropItemResCfg>("ResSpecialDropItemResCfg", KEY_SIZE);
        resWeaponSpecialParamCfg = RecordTable<ResWeaponSpecialParam>.LoadTable<ResWeaponSpecialParam>("ResWeaponSpecialParam", KEY_SIZE);
        resRuleInfoCfg = RecordTable<ResRuleInfoCfg>.LoadTable<ResRuleInfoCfg>("ResRuleInfoCfg", KEY_SIZE);
        androidDiamondCfg = RecordTable<ResAndroidDiamondCfg>.LoadTable<ResAndroidDiamondCfg>("ResAndroidDiamondCfg", KEY_SIZE);
        SkillRangeTable = RecordTable<ResSkillRange>.LoadTable<ResSkillRange>("ResSkillRange", KEY_SIZE);
        rdmVehicleTypeSetTable = RecordTable<ResRandomVehicleTypeSet>.LoadTable<ResRandomVehicleTypeSet>("ResRandomVehicleTypeSet", KEY_SIZE);
        rdmSoldierTypeSetTable = RecordTable<ResRandomSoldierTypeSet>.LoadTable<ResRandomSoldierTypeSet>("ResRandomSoldierTypeSet", KEY_SIZE);
        pickupInfoTable = RecordTable<ResPickupInfo>.LoadTable<ResPickupInfo>("ResPickupInfo", KEY_SIZE);
        lobbyRedPointCfg = RecordTable<ResLobbyRedPointCfg>.LoadTable<ResLobbyRedPointCfg>("ResLobbyRedPointCfg", KEY_SIZE);
        itemUseCfg = RecordTable<ResItemUseCfg>.LoadTable<ResItemUseCfg>("ResItemUseCfg", KEY_SIZE);
        equipSchemeUnlockCfg = RecordTable<EquipSchemeUnlockCfg>.LoadTable<EquipSchemeUnlockCfg>("EquipSchemeUnlockCfg", KEY_SIZE);
        dropIndexTable = RecordTable<ResDropIndex>.LoadTable<ResDropIndex>("ResDropIndex", KEY_SIZE);
        ResVipToPvpMoneyCfgTable = RecordTable<ResVipToPvpValueCfg>.LoadTable<ResVipToPvpValueCfg>("ResVipToPvpValueCfg", KEY_SIZE);
        // WeaponCSFreeMoveBullet and WeaponCSFixMoveBullet are file names, not record types; both
        // files are decoded as ResWeaponCSBullet records.
        weaponCSFreeMoveBulletTable = RecordTable<ResWeaponCSBullet>.LoadTable<ResWeaponCSBullet>("WeaponCSFreeMoveBullet", KEY_SIZE);
        weaponCSFixMoveBulletTable = RecordTable<ResWeaponCSBullet>.LoadTable<ResWeaponCSBullet>("WeaponCSFixMoveBullet", KEY_SIZE);
        weaponCSBulletTable = RecordTable<ResWeaponCSBullet>.LoadTable<ResWeaponCSBullet>("ResWeaponCSBullet", KEY_SIZE);
        soldierScoreTable = RecordTable<ResSoldierScore>.LoadTable<ResSoldierScore>("ResSoldierScore", KEY_SIZE);
        sectionIndexTable = RecordTable<ResSectionIndex>.LoadTable<ResSectionIndex>("ResSectionIndex", KEY_SIZE);
        sectionDescTable = RecordTable<ResSectionDesc>.LoadTable<ResSectionDesc>("ResSectionDesc", KEY_SIZE);
        savePlayerDailyAwardCfg = RecordTable<ResSavePlayerDailyAwardCfg>.LoadTable<ResSavePlayerDailyAwardCfg>("ResSavePlayerDailyAwardCfg", KEY_SIZE);
        savePlayerAwardCfg = RecordTable<ResSavePlayerAwardCfg>.LoadTable<ResSavePlayerAwardCfg>("ResSavePlayerAwardCfg", KEY_SIZE);
        resTitleInfoCfg = RecordTable<ResTitleCfg>.LoadTable<ResTitleCfg>("ResTitleCfg", KEY_SIZE);
        resChlgDropInfo = RecordTable<ResChlgDropInfo>.LoadTable<ResChlgDropInfo>("ResChlgDropInfo", KEY_SIZE);
        rdmBagDescCfg = RecordTable<ResRdmBagDescCfg>.LoadTable<ResRdmBagDescCfg>("ResRdmBagDescCfg", KEY_SIZE);
        pullNewerCfg = RecordTable<ResPullNewerCfg>.LoadTable<ResPullNewerCfg>("ResPullNewerCfg", KEY_SIZE);
        pickupSpawnTable = RecordTable<ResPickupSpawn>.LoadTable<ResPickupSpawn>("ResPickupSpawn", KEY_SIZE);
        olderTaskCfg = RecordTable<ResOlderTaskCfg>.LoadTable<ResOlderTaskCfg>("ResOlderTaskCfg", KEY_SIZE);
        newerTaskCfg = RecordTable<ResNewerTaskCfg>.LoadTable<ResNewerTaskCfg>("ResNewerTaskCfg", KEY_SIZE);
        mainTaskCfg = RecordTable<ResMainTaskCfg>.LoadTable<ResMainTaskCfg>("ResMainTaskCfg", KEY_SIZE);
        // The load tips are the second table read through MultiRecordTable.
        levelloadtips = MultiRecordTable<LevelLoadTips>.LoadTable<LevelLoadTips>("LevelLoadTips", KEY_SIZE);
        idipResCfg = RecordTable<ResIDIPResCfg>.LoadTable<ResIDIPResCfg>("ResIDIPResCfg", KEY_SIZE);
        expeditionLevelCfg = RecordTable<ResCrusadeLevel>.LoadTable<ResCrusadeLevel>("ResCrusadeLevel", KEY_SIZE);
        // Five files, one record type: each equipment part's consume table goes into its own
        // field.
        equipmentTrousersUpgradeTable = RecordTable<ResEquipmentConsume>.LoadTable<ResEquipmentConsume>("EquipmentTrousersConsume", KEY_SIZE);
        equipmentShoesUpgradeTable = RecordTable<ResEquipmentConsume>.LoadTable<ResEquipmentConsume>("EquipmentShoesConsume", KEY_SIZE);
        equipmentHeadgearUpgradeTable = RecordTable<ResEquipmentConsume>.LoadTable<ResEquipmentConsume>("EquipmentHeadgearConsume", KEY_SIZE);
        equipmentGloveUpgradeTable = RecordTable<ResEquipmentConsume>.LoadTable<ResEquipmentConsume>("EquipmentGloveConsume", KEY_SIZE);
        equipmentClothesUpgradeTable = RecordTable<ResEquipmentConsume>.LoadTable<ResEquipmentConsume>("EquipmentClothesConsume", KEY_SIZE);
        enemySoldierProp = RecordTable<ResEnemySoldierProp>.LoadTable<ResEnemySoldierProp>("ResEnemySoldierProp", KEY_SIZE);
        defaultValues = RecordTable<ResDefaultValues>.LoadTable<ResDefaultValues>("ResDefaultValues", KEY_SIZE);
        dailyTaskCfg = RecordTable<ResDailyTaskCfg>.LoadTable<ResDailyTaskCfg>("ResDailyTaskCfg", KEY_SIZE);
        clgLevelAwardTable = RecordTable<ResClgLevelAward>.LoadTable<ResClgLevelAward>("ResClgLevelAward", KEY_SIZE);
        chlgLevel = RecordTable<ResChlgLevelDesc>.LoadTable<ResChlgLevelDesc>("ResChlgLevelDesc", KEY_SIZE);
        chestToKeyCfg = RecordTable<ResChestToKeyCfg>.LoadTable<ResChestToKeyCfg>("ResChestToKeyCfg", KEY_SIZE);
        buyPowerCfg = RecordTable<ResBuyPowerCfg>.LoadTable<ResBuyPowerCfg>("ResBuyPowerCfg", KEY_SIZE);
        buyGoldCfg = RecordTable<ResBuyGoldCfg>.LoadTable<ResBuyGoldCfg>("ResBuyGoldCfg", KEY_SIZE);
        bossIntroInfoCfg = RecordTable<ResBossIntroInfoCfg>.LoadTable<ResBossIntroInfoCfg>("ResBossIntroInfoCfg", KEY_SIZE);
        alarmTaskCfg = RecordTable<ResRandTaskCfg>.LoadTable<ResRandTaskCfg>("ResRandTaskCfg", KEY_SIZE);
        achievementCfg = RecordTable<ResAchieveTaskCfg>.LoadTable<ResAchieveTaskCfg>("ResAchieveTaskCfg", KEY_SIZE);
        weaponUIMatTable = RecordTable<ResWeaponUIMat>.LoadTable<ResWeaponUIMat>("ResWeaponUIMat", KEY_SIZE);
        weaponQualityTable = RecordTable<ResWeaponQuality>.LoadTable<ResWeaponQuality>("ResWeaponQuality", KEY_SIZE);
        vehicleInfoTable = RecordTable<ResVehicleInfo>.LoadTable<ResVehicleInfo>("ResVehicleInfo", KEY_SIZE);
        vehicleBasePropTable = RecordTable<ResVehicleBaseProp>.LoadTable<ResVehicleBaseProp>("ResVehicleBaseProp", KEY_SIZE);
        storyDescriCfg = RecordTable<StoryDescriCfg>.LoadTable<StoryDescriCfg>("StoryDescriCfg", KEY_SIZE);
        shakeDropCfg = RecordTable<ResShakeDropCfgInfo>.LoadTable<ResShakeDropCfgInfo>("ResShakeDropCfgInfo", KEY_SIZE);
        resPveWeaponAttrCfg = RecordTable<ResPVEWeaponAttr>.LoadTable<ResPVEWeaponAttr>("ResPVEWeaponAttr", KEY_SIZE);
        resPVELevelStrategyCfg = RecordTable<ResPVELevelStrategyCfg>.LoadTable<ResPVELevelStrategyCfg>("ResPVELevelStrategyCfg", KEY_SIZE);
        rawMatWeaponCompose = RecordTable<ResRawMatWeaponCompose>.LoadTable<ResRawMatWeaponCompose>("ResRawMatWeaponCompose", KEY_SIZE);
        pullNewerAcceptAwardCfg = RecordTable<ResPullNewerAcceptAwardCfg>.LoadTable<ResPullNewerAcceptAwardCfg>("ResPullNewerAcceptAwardCfg", KEY_SIZE);
        // The player and lans equipment upgrade files all decode as ResEquipmentUpgrade, so only
        // the file name separates them.
        playertrousersEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("PlayerTrousersEquipmentUpgrade", KEY_SIZE);
        playershoesEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("PlayerShoesEquipmentUpgrade", KEY_SIZE);
        playerjacketEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("PlayerJacketEquipmentUpgrade", KEY_SIZE);
        playerhelmetEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("PlayerHelmetEquipmentUpgrade", KEY_SIZE);
        playerglovesEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("PlayerGlovesEquipmentUpgrade", KEY_SIZE);
        olderGoldCfg = RecordTable<ResOlderGoalCfg>.LoadTable<ResOlderGoalCfg>("ResOlderGoalCfg", KEY_SIZE);
        newerGoalCfg = RecordTable<ResNewerGoalCfg>.LoadTable<ResNewerGoalCfg>("ResNewerGoalCfg", KEY_SIZE);
        newChlgLevelGradeTable = RecordTable<ResNewClgLevelGrade>.LoadTable<ResNewClgLevelGrade>("ResNewClgLevelGrade", KEY_SIZE);
        multiTaskLevelTable = RecordTable<ResMultiTaskLevel>.LoadTable<ResMultiTaskLevel>("ResMultiTaskLevel", KEY_SIZE);
        mopUpVoiceCfg = RecordTable<ResMopUpVoiceCfg>.LoadTable<ResMopUpVoiceCfg>("ResMopUpVoiceCfg", KEY_SIZE);
        materialGuigeCfg = RecordTable<ResMaterialGuide>.LoadTable<ResMaterialGuide>("ResMaterialGuide", KEY_SIZE);
        levelDropItemCfg = RecordTable<ResLevelDropItemCfg>.LoadTable<ResLevelDropItemCfg>("ResLevelDropItemCfg", KEY_SIZE);
        lanstrousersEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("LansTrousersEquipmentUpgrade", KEY_SIZE);
        lansshoesEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("LansShoesEquipmentUpgrade", KEY_SIZE);
        lansquenetParamTable = RecordTable<ResLansquenetParam>.LoadTable<ResLansquenetParam>("ResLansquenetParam", KEY_SIZE);
        lansquenetAvatarTable = RecordTable<ResLansquenetAvatar>.LoadTable<ResLansquenetAvatar>("ResLansquenetAvatar", KEY_SIZE);
        lansjacketEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("LansJacketEquipmentUpgrade", KEY_SIZE);
        lanshelmetEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("LansHelmetEquipmentUpgrade", KEY_SIZE);
        lansglovesEquipmentUpgradeTable = RecordTable<ResEquipmentUpgrade>.LoadTable<ResEquipmentUpgrade>("LansGlovesEquipmentUpgrade", KEY_SIZE);
        itemLimitCfg = RecordTable<ResItemLimitCfg>.LoadTable<ResItemLimitCfg>("ResItemLimitCfg", KEY_SIZE);
        inGameDropItemCfg = RecordTable<ResInGameDropItemCfg>.LoadTable<ResInGameDropItemCfg>("ResInGameDropItemCfg", KEY_SIZE);
        guildLogCfg = RecordTable<ResGuildLogCfg>.LoadTable<ResGuildLogCfg>("ResGuildLogCfg", KEY_SIZE);
        gameUIcfg = RecordTable<ResGameUICfg>.LoadTable<ResGameUICfg>("ResGameUICfg", KEY_SIZE);
        frontUIcfg = RecordTable<ResFrontUICfg>.LoadTable<ResFrontUICfg>("ResFrontUICfg", KEY_SIZE);
        expAdditionCfg = RecordTable<ResExpAdditionCfg>.LoadTable<ResExpAdditionCfg>("ResExpAdditionCfg", KEY_SIZE);
        dropRestrictionsTable = RecordTable<ResDropRestrictions>.LoadTable<ResDropRestrictions>("ResDropRestrictions", KEY_SIZE);
        defaultPlayerRefine = RecordTable<ResPlayerRefine>.LoadTable<ResPlayerRefine>("ResPlayerRefine", KEY_SIZE);
        clgLevelGradeTable = RecordTable<ResClgLevelGrade>.LoadTable<ResClgLevelGrade>("ResClgLevelGrade", KEY_SIZE);
        bunkerHealthTable = RecordTable<ResBunkerHealth>.LoadTable<ResBunkerHealth>("ResBunkerHealth", KEY_SIZE);
        ResVipToRankExpCfgTable = RecordTable<ResVipToRankExpCfg>.LoadTable<ResVipToRankExpCfg>("ResVipToRankExpCfg", KEY_SIZE);
        ResRankToExpCfgTable = RecordTable<ResRankToExpCfg>.LoadTable<ResRankToExpCfg>("ResRankToExpCfg", KEY_SIZE);
        OfflineAITable = RecordTable<ResOfflineAIConfig>.LoadTable<ResOfflineAIConfig>("ResOfflineAIConfig", KEY_SIZE);
        resourcePathIDMap = RecordTable<ResourcePathIDMap>.LoadTable<ResourcePathIDMap>("ResourcePathIDMap", KEY_SIZE);
        skipChlgCfg = RecordTable<ResSkipChlg>.LoadTable<ResSkipChlg>("ResSkipChlg", KEY_SIZE);
        weaponDecomposQualityTable = RecordTable<ResWeaponDecomposQuality>.LoadTable<ResWeaponDecomposQuality>("ResWeaponDecomposQuality", KEY_SIZE);
        weaponWidgetUpgradeTable = RecordTable<ResWeaponWidgetUpgrade>.LoadTable<ResWeaponWidgetUpgrade>("ResWeaponWidgetUpgrade", KEY_SIZE);
        weaponLevelUpCostTable = RecordTable<ResWeaponLevelUpCost>.LoadTable<ResWeaponLevelUpCost>("ResWeaponLevelUpCost", KEY_SIZE);
        // Both fields now hold one table object. A later reassignment of either field leaves the
        // other one on the old table.
        pvpRankLevelCfg = ResPvpRankLevelCfgTable;
        // Runs after the last LoadTable call of this method, when every table read above is
        // already in its field.
        FResourceMgr.Instance.UnloadXmlBin();

        // The helper is built last because it reads the soldier and vehicle base tables loaded
        // above. On a first call, moving it earlier would hand it null tables.
        unitTypeHelper = new FUnitTypeHelper();
        unitTypeHelper.InitSoldierBase(soldierBaseTable);
        unitTypeHelper.InitVehicleBase(vehicleBaseTable);
    }

    /// <summary>
    /// The text of a pop-up message or error code; empty for an id the table does not hold.
    /// </summary>
    public string GetPopMsgStr(int id)
    {
        // The null test on the table lets this run before InstanceInit.
        // FShareManager.GetAwardString uses it for its diamond and gold names (DIAMOND_NAME_MSG
        // and GOLD_NAME_MSG).
        ResPopMsgStrCfg cfg = (popMsgTable == null) ? null : popMsgTable.FindRecord(id);
        if (cfg == null)
        {
            // Callers that join this text into a longer one, as GetAwardString does, then show
            // nothing where the text would be.
            return string.Empty;
        }
        // BytesToString drops anything from the first '\0' of the stored text onward.
        return BytesToString(ref cfg.szContent);
    }

    /// <summary>
    /// How an error code is shown; NONE for a code shown by no pop-up or unknown to the table.
    /// </summary>
    public POPMSG_TYPE GetPopMsgType(int id)
    {
        ResPopMsgStrCfg cfg = (popMsgTable == null) ? null : popMsgTable.FindRecord(id);
        if (cfg == null)
        {
            return POPMSG_TYPE.NONE;
        }
        // The raw iType is cast with no range check. A value that no POPMSG_TYPE member has still
        // comes back as that number, not as NONE.
        return (POPMSG_TYPE)cfg.iType;
    }

    /// <summary>
    /// A text that is a pop-up message id stands for that message; any other text is shown as
    /// it is.
    /// </summary>
    public string TryGetTranslation(string text)
    {
        int id;
        // Example: " 700601 " trims to 700601 and returns that message. "Retry" fails to parse,
        // and so does "99999999999", which is too big for int; both come back unchanged.
        if (!string.IsNullOrEmpty(text) && int.TryParse(text.Trim(), out id))
        {
            string translated = GetPopMsgStr(id);
            // A number with no message, or with an empty one, falls through, and the original text
            // is returned untrimmed, spaces included.
            if (!string.IsNullOrEmpty(translated))
            {
                return translated;
            }
        }
        return text;
    }

    /// <summary>
    /// Unlike the pop-up look-ups, neither this method nor GetTaskConf tests its table for null, so
    /// calling either before InstanceInit throws NullReferenceException.
    /// </summary>
    public ResSubLevelDesc GetLevelConf(int levelId)
    {
        return subLevelDescTable.FindRecord(levelId);
    }

    /// <summary>
    /// Takes the same level id as GetLevelConf, but looks it up in the task table.
    /// </summary>
    public ResSubLevelTaskDesc GetTaskConf(int levelId)
    {
        return subLevelTaskDescTable.FindRecord(levelId);
    }

    /// <summary>The name of an item; empty for an unknown item.</summary>
    public string GetItemName(int resId)
    {
        // No null test on the table, as in GetLevelConf. GetAwardString names reward items through
        // this method, so an unknown item id shows in the reward as just " x3" for a count of 3.
        ResItemInfo item = itemDescTable.FindRecord(resId);
        if (item == null)
        {
            return string.Empty;
        }
        return BytesToString(ref item.szItemName);
    }

    /// <summary>The resource path stored under an id; empty for an unknown id.</summary>
    public string ResourcePathIDToString(int id)
    {
        // Needs InstanceInit first, like GetItemName; an id missing from resourcePathIDMap gives
        // an empty path rather than null.
        ResourcePathIDMap path = resourcePathIDMap.FindRecord(id);
        if (path == null)
        {
            return string.Empty;
        }
        return BytesToString(ref path.szResourcePath);
    }

    /// <summary>
    /// These four wrappers and GetLansquqnetCheckNumber all return CheckNumber unchanged, so a null
    /// record gives 0. The record type in each signature only limits what callers can pass.
    /// </summary>
    public int CalculateChecksumOfResSoldierBase(ResSoldierBase record)
    {
        return CheckNumber(record);
    }

    public int CalculateChecksumOfResEnemySoldierProp(ResEnemySoldierProp record)
    {
        return CheckNumber(record);
    }

    public int CalculateChecksumOfResSkillBase(ResSkillBase record)
    {
        return CheckNumber(record);
    }

    public int CalculateChecksumOfResWeaponType(ResWeaponType record)
    {
        return CheckNumber(record);
    }

    /// <summary>
    /// The one static wrapper, so it can be called without going through Instance.
    /// </summary>
    public static int GetLansquqnetCheckNumber(ResLansquenetBase record)
    {
        return CheckNumber(record);
    }

    /// <summary>
    /// The check number a record must carry in iCheckNumber: a hash of its other numeric fields
    /// (integers, floats and arrays of them) in the order the record declares them, so changing
    /// any of them breaks the match.
    /// </summary>
    public static int CheckNumber(object record)
    {
        if (record == null)
        {
            return 0;
        }
        // Only public instance fields count; private fields, properties and static fields never
        // change the check number.
        FieldInfo[] fields = record.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Reflection promises no field order, so the fields are sorted by metadata token to get
        // one fixed order. Without this sort, the same record could hash differently between runs
        // or platforms.
        Array.Sort(fields, delegate(FieldInfo a, FieldInfo b) { return a.MetadataToken.CompareTo(b.MetadataToken); });
        // Worked example: int fields 1 then 2, with iCheckNumber skipped, give 17*31+1 = 528, then
        // 528*31+2 = 16370.
        int hash = 17;
        for (int i = 0; i < fields.Length; i++)
        {
            // Matched by exact name, so the stored check number never feeds its own hash. A record
            // with no such field hashes all of its public fields.
            if (fields[i].Name == "iCheckNumber")
            {
                continue;
            }
            object value = fields[i].GetValue(record);
            // Arrays are mixed element by element in index order. An empty array adds nothing, and
            // an array {3, 4} mixes exactly like two int fields 3 and 4 in a row.
            Array array = value as Array;
            if (array != null)
            {
                for (int j = 0; j < array.Length; j++)
                {
                    hash = MixCheckNumber(hash, array.GetValue(j));
                }
            }
            else
            {
                // Strings, bools, chars, longs, doubles and nested structs also reach
                // MixCheckNumber and are skipped there, so changing them leaves the result as it
                // was.
                hash = MixCheckNumber(hash, value);
            }
        }
        return hash;
    }

    private static int MixCheckNumber(int hash, object value)
    {
        int bits;
        if (value is float)
        {
            // A float is taken by its raw IEEE 754 bits. So 1.0f adds 1065353216, and 0.0f and
            // -0.0f give different hashes though they compare equal.
            bits = BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0);
        }
        else if (value is int || value is uint || value is short || value is ushort || value is sbyte || value is byte)
        {
            // Integer types up to 32 bits widen through Int64 and keep their low 32 bits: a uint
            // of 4294967295 adds -1, and a byte of 200 adds 200.
            bits = unchecked((int)Convert.ToInt64(value));
        }
        else
        {
            // long, ulong, double, bool, char, string and any other type return the hash
            // untouched.
            return hash;
        }
        // unchecked keeps overflow wrapping even in a build with overflow checks on; without it, a
        // record with many fields could throw OverflowException here.
        return unchecked(hash * 31 + bits);
    }

    /// <summary>Quits the game; the callback of the pop-up shown for a tampered record.</summary>
    public static void CALLBACK_QUIT(bool isConfirmed)
    {
        // isConfirmed is never read, so the game quits whichever way the pop-up closes.
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }

    /// <summary>The text of a table or message string; empty for none.</summary>
    public static string BytesToString(ref string str)
    {
        // ref passes the field itself and the string is never changed. It also means callers must
        // pass a field or variable, as FStoryPanel does with cfg.szTitle, and not a property.
        if (str == null)
        {
            return string.Empty;
        }
        // Example: "abc\0xyz" gives "abc". A string with no '\0' comes back whole, and one that
        // starts with '\0' gives an empty string.
        int end = str.IndexOf('\0');
        return (end < 0) ? str : str.Substring(0, end);
    }

    /// <summary>The UTF-8 text before the first 0 of a message's fixed string field.</summary>
    public static string BytesToString(ref byte[] bytes)
    {
        // A null array gives an empty string without calling Utility.TdrBytesToString.
        return (bytes == null) ? string.Empty : Utility.TdrBytesToString(bytes);
    }

    /// <summary>A text as a message's string field: its UTF-8 bytes and a closing 0.</summary>
    public static byte[] StringToBytes(string str)
    {
        // A null text is encoded as an empty one, which gives the one-byte array {0}.
        byte[] utf8 = Encoding.UTF8.GetBytes(str == null ? string.Empty : str);
        // One byte longer than the UTF-8 text. The new array is zero-filled, so its last byte is
        // the closing 0 without ever being written. "ab" gives {0x61, 0x62, 0}; "é" takes two
        // UTF-8 bytes and gives three.
        byte[] bytes = new byte[utf8.Length + 1];
        // Fills every byte but the last.
        Array.Copy(utf8, bytes, utf8.Length);
        return bytes;
    }
}
