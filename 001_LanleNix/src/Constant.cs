/// <summary>
/// None is 0, so an unassigned JalvoLiaState field reads as None.
/// </summary>
public enum JalvoLiaState
{
    None,       //无状况（默认状态）

    FrontEnd,   //前端操作与逻辑状态

    GameInner,   //游戏内逻辑状态
}

public enum EUnitType
{
    /// <summary>
    /// Values are implicit: None is 0, Infantry 1 and so on to Armored_Car 14, which puts Max at
    /// 15, one past the last unit.
    /// </summary>
    EUnitType_None,

    EUnitType_Infantry,
    EUnitType_Grenade,
    EUnitType_Assult,
    EUnitType_Cure,
    EUnitType_Sniper,
    EUnitType_RPG_Sniper,
    EUnitType_Shotgun,
    EUnitType_Grenade_Shotgun,
    EUnitType_Explosion_Dog,
    EUnitType_Enginner,
    EUnitType_Heilicopter,
    EUnitType_Truck,
    EUnitType_Tank,
    EUnitType_Armored_Car,
    EUnitType_Max
}


/// <summary>
/// 玩家拥有的对象的通用类型
/// </summary>
public enum EPawnType
{
    /// <summary>
    /// Values run from None 0 to SuperEliteUnit 11, with Max at 12. They do not line up with
    /// EUnitType: 4 is Cure there but Sniper here, so a cast between the two changes the unit.
    /// </summary>
    EPawnType_None,
    EPawnType_Grenade,      // RoleType_Grenade,
    EPawnType_Rocket,       // RoleType_Rocket,            
    EPawnType_Assault,      //突击手
    EPawnType_Sniper,       //狙击手    
    EPawnType_Cure,
    EPawnType_Boss,        
    EPawnType_FixBomb,
    EPawnType_Kidnapper,        //绑架手
    EPawnType_Hostage,          //人质
    EPawnType_Aircraft,         //空袭
    EPawnType_SuperEliteUnit,   //精英暴乱分子
    EPawnType_Max,

}

public enum EOrderConditionType
{
    EOrderConditionType_None,
    EOrderConditionType_CheckNum,       //检查角色数量
    EOrderConditionType_CheckSkill,     //检查技能是否冷却
    EOrderConditionType_CheckHp         //检查自己的HP
}


public enum EOrderType
{
    EOrderType_None,
    
    EOrderType_FireControl,         //火力压制
    EOrderType_TeamAssault,         //集体冲锋
    EOrderType_DamageBunker,
    EOrderType_SniperFire,          //狙击火力
    EOrderType_TeamCure             //集体治疗
}

public enum EOrderActionType
{
    EOrderActionType_None,

    EOrderActionType_ThrowGrenade,  //丢手雷
    EOrderActionType_LaunchRocket,  //发射火箭
    EOrderActionType_AimAndShoot,   //瞄准并射击
    EOrderActionType_Cure,          //治疗
    EOrderActionType_Assault,       //移动到位置
    EOrderActionType_UseSkill       //使用技能
}

public enum EPawnFlagType
{
    /// <summary>
    /// Each single flag is a distinct power of two, so flags can be joined with | and tested with
    /// &amp;. None is 0 and sets no bit.
    /// </summary>
    EPawnFlagType_None = 0,
    EPawnFlagType_Assault = 1,
    EPawnFlagType_FireControl = 2,
    EPawnFlagType_Cure = 4,
    EPawnFlagType_ThrowGrenade = 8,
    EPawnFlagType_LaunchRocket = 16,
    /// <summary>
    /// Demoman is 8 | 16 = 24, so (flags &amp; Demoman) == Demoman holds only when both bits are
    /// set, while (flags &amp; Demoman) != 0 holds for either one.
    /// </summary>
    EPawnFlagType_Demoman = EPawnFlagType_ThrowGrenade | EPawnFlagType_LaunchRocket,   //当炸弹手（手雷、火箭）
    EPawnFlagType_Boss = 32,
    EPawnFlagType_GrenadePoison = 64,        //施放毒手雷（毒瓶）
}

public enum EPawnDiffType
{
    /// <summary>
    /// Values are 0 to 3, so a default value reads as Common, not Non.
    /// </summary>
    EPawnDiffType_Common,   //普通
    EPawnDiffType_Elite,    //精英
    EPawnDiffType_Boss,     //BOSS
    EPawnDiffType_Non,      //无等级，包括主角
}

public enum EMercenaryType
{
    None,       //未配置对应的颜色
    Assist,     //辅助类
    Protect,    //保护类
    Violent,    //暴力类
}

public enum EChlgType
{
    normal,         //普通矿洞
    vs,             //PVP矿洞
}

public enum ELevelDIF
{
    /// <summary>
    /// Values start at 1, so default(ELevelDIF) is 0, which matches no named difficulty.
    /// </summary>
    LEVEL_DIF_EASY = 1,
    LEVEL_DIF_COMM = 2,
    LEVEL_DIF_NIGHTMARE = 3,
    LEVEL_DIF_HELL = 4,
}

public enum ESimPlayerState
{
    SIM_STATE_CROUCH,
    SIM_STATE_STANDING_UP,
    SIM_STATE_STAND,
    SIM_STATE_CROUCHING,
}

public enum ESoundBankItemType
{
    /// <summary>
    /// Values are implicit, from Died 0 to Speech_TeamWillWin 22, so an entry inserted in the
    /// middle shifts every number after it.
    /// </summary>
    Sound_Bank_Item_Type_Died,                   //死亡
    Sound_Bank_Item_Type_HeadShot,               //爆头
    Sound_Bank_Item_Type_OneKill,                //秒杀
    Sound_Bank_Item_Type_MultiKill,
    Sound_Bank_Item_Type_MonsterKill,            //怪物杀手
    Sound_Bank_Item_Type_Wounded,                //受伤
    Sound_Bank_Item_Type_KilledByExplosion,      //爆炸杀
    Sound_Bank_Item_Type_Zip,
    Sound_Bank_Item_Type_HPPERCENT,              //血量为30%
    Sound_Bank_Item_Type_RandomTips,             //进入关卡随机tips

    Sound_Bank_Item_Type_JumpLand,               //跳起着落
    Sound_Bank_Item_Type_HeadShotShout,          //爆头时的欢呼
    Sound_Bank_Item_Type_Moribund,               //濒危状态

    /// <summary>
    /// The Speech_ entries start at 13 and list each kill streak separately, while ESpeechLevel
    /// folds them into one MultiKill value.
    /// </summary>
    Sound_Bank_Item_Type_Speech_FirstBlood,
    Sound_Bank_Item_Type_Speech_Ace,
    Sound_Bank_Item_Type_Speech_HeadShot,
    Sound_Bank_Item_Type_Speech_DoubleKill,
    Sound_Bank_Item_Type_Speech_TripleKill,
    Sound_Bank_Item_Type_Speech_QuatraKill,
    Sound_Bank_Item_Type_Speech_PentaKill,
    Sound_Bank_Item_Type_Speech_HexaKill,
    Sound_Bank_Item_Type_Speech_Revenge,
    Sound_Bank_Item_Type_Speech_TeamWillWin,
}

//客户端技能的ID
public enum ESpecialSkillId
{
    /// <summary>
    /// Ids are explicit and not contiguous: 1001 to 1006 for the first group, then 7002 upward.
    /// </summary>
    SPECIAL_SKILL_THROW_GRENADE     = 1001,
    SPECIAL_SKILL_LAUNCH_RPG        = 1002,
    SPECIAL_SKILL_THROW_MEDIKIT     = 1003,
    SPECIAL_SKILL_FOCUS_ATTACK      = 1004,
    SPECIAL_SKILL_CALL_AIRCRAFT     = 1005,
    SPECIAL_SKILL_FLASH_GRENADE     = 1006,

    SPECIAL_SKILL_LANS_BLADE        = 7002,

    /// <summary>
    /// MIN and MAX bound a closed range, 7004 to 7006, so 7005 falls inside it without a name of
    /// its own.
    /// </summary>
    SPECIAL_SKILL_LANS_ROBOT_TRANSFORM_MIN  = 7004,
    SPECIAL_SKILL_LANS_ROBOT_TRANSFORM_MAX  = 7006,
    SPECIAL_SKILL_LANS_SPIT_FIRE    = 7007,

    SPECIAL_SKILL_LANS_SNOW_FOX_CALL = 7008,
    SPECIAL_SKILL_LANS_SNOW_FOX_NORAMAL_ATTACK = 7009,
    SPECIAL_SKILL_LANS_SNOW_FOX_MAD_ATTACK = 7010,

    /// <summary>
    /// Each BEGIN/END pair spans ten ids inclusive, for example 7011 to 7020.
    /// </summary>
    SPECIAL_SKILL_LANS_BLADE_PVP_BEGIN = 7011,
    SPECIAL_SKILL_LANS_BLADE_PVP_END = 7020,

    SPECIAL_SKILL_LANS_SPIT_FIRE_BEGIN = 7031,
    SPECIAL_SKILL_LANS_SPIT_FIRE_END = 7040,

    /// <summary>
    /// This reuses 7008, the value of SNOW_FOX_CALL, so the two names compare equal and 7008
    /// converts to the string of only one of them.
    /// </summary>
    SPECIAL_SKILL_LANS_SNOW_FOX_CALL_PVP = 7008,
    SPECIAL_SKILL_LANS_SNOW_FOX_MAD_ATTACK_PVP_BEGIN = 7051,
    SPECIAL_SKILL_LANS_SNOW_FOX_MAD_ATTACK_PVP_END = 7060,

    SPECIAL_SKILL_LANS_WUKONG_MKB = 7061,
    
}

/// <summary>
/// 特殊道具ID
/// </summary>
public enum ESpecialItemResId
{
    /// <summary>
    /// Declared out of numeric order; sorted, the ids step by 10 from MEDIKIT 3011 to FLASH_GRENADE
    /// 3051.
    /// </summary>
    SPECIAL_ITEM_GRENADE        =   3031,       //手雷
    SPECIAL_ITEM_RPG            =    3021,      //导弹
    SPECIAL_ITEM_MEDIKIT        = 3011,         //医疗包
    SPECIAL_ITEM_FOCUS_ATTACK   = 3041,         //密集攻击
    SPECIAL_ITEM_FLASH_GRENADE  = 3051,         //闪光弹
}

/// <summary>
/// 特殊武器的资源ID
/// </summary>
public enum ESpcecialWeaponResId
{
    /// <summary>
    /// Explicit six-digit ids with no zero member, so default(ESpcecialWeaponResId) matches no
    /// weapon.
    /// </summary>
    SPEICAL_WEAPON_GoldAK47         =   101011,     //金AK47ID
    SPEICAL_WEAPON_SCAR_H           =   101018,     //    SCAR_H  
    SPEICAL_WEAPON_DRAGON           =   101020,     //龙息突击步枪id         
    SPEICAL_WEAPON_QBZ97            = 101023,       //qbz97
    SPEICAL_WEAPON_BARRETT          = 102016,
    SPEICAL_WEAPON_T2               = 104017,
}

public enum ESpeechLevel
{
    /// <summary>
    /// Values are 0 to 6 with None last, so the default value 0 is FirstBlood, not None.
    /// </summary>
    Speech_Level_FirstBlood,
    Speech_Level_Ace,
    Speech_Level_HeadShot,
    Speech_Level_MultiKill,
    Speech_Level_Revenge,
    Speech_Level_TeamWillWin,
    Speech_Level_None
}

public enum ESpecialWeaponBuffId
{
    /// <summary>
    /// Ids are explicit and out of numeric order; each MIN/MAX pair spans ten ids inclusive, such
    /// as 7401 to 7410.
    /// </summary>
    SPECIAL_WEAPON_BUFF_SCAR_H = 7393,
    SPECIAL_WEAPON_BUFF_GOLD_AK_ENHANCE_DAMGE_MIN = 7422,
    SPECIAL_WEAPON_BUFF_GOLD_AK_ENHANCE_DAMGE_MAX = 7431,
    SPECIAL_WEAPON_BUFF_BarretM95_ENHANCE_DAMGE_HALO = 7453,
    SPECIAL_WEAPON_BUFF_BarretM95_ENHANCE_DAMGE = 7454,
    SPECIAL_WEAPON_BUFF_BARRETT = 7398,
    SPECIAL_WEAPON_BUFF_DRAGON_DAMAGE_BUFF_MIN = 7401,
    SPECIAL_WEAPON_BUFF_DRAGON_DAMAGE_BUFF_MAX = 7410,
    SPECIAL_WEAPON_BUFF_DRAGON_ADD_HP_MIN      = 7411,
    SPECIAL_WEAPON_BUFF_DRAGON_ADD_HP_MAX = 7420,
    SPECIAL_WEAPON_BUFF_T2_ENHANCE_DAMGE = 7421,
    SPECIAL_WEAPON_BUFF_BOT_DROP_AMMO_BUFF = 4004,
    SPECIAL_WEAPON_BUFF_TEAM_PVE_DOUBLE_CLIP = 8003,
    SPECIAL_WEAPON_BUFF_REBORN_AMMO_BUFF = 8004,
    SPECIAL_WEAPON_BUFF_QBZ97_ENHANCE_DAMGE_MIN = 7443,
    SPECIAL_WEAPON_BUFF_QBZ97_ENHANCE_DAMGE_MAX = 7452,
}

public enum ELevelCutsceneType
{
    /// <summary>
    /// SpawnZoom aliases SpawnIntroduce, so both are 0 and converting 0 to a string gives only one
    /// of the two names.
    /// </summary>
    ELevelCutsceneType_SpawnIntroduce = 0,    	                //敌人出生前面近距离镜头
    ELevelCutsceneType_DeadCloseUp = 1,    		                //主角死亡
    ELevelCutsceneType_SpawnIntroduceNew = 2,                   //1.5.0版本战地武器道具的过场
    ELevelCutsceneType_SpawnZoom = ELevelCutsceneType_SpawnIntroduce,
}

/// <summary>
/// 战地小关卡的类型
/// </summary>
public enum ELevelType
{
    /// <summary>
    /// Values run from Tutorial 0 to Undefine 17; the default value is Tutorial, not Undefine.
    /// </summary>
    Tutorial,
    Pass,
    Vehicle,
    Challenge,
    Award,                       //宝箱小怪
    WetNurse,                    //保护
    Props,                       //桶战地关卡
    Zombie,                      //僵尸战
    TeamPVP,                     //挑战赛
    TeamPVE,                     //防守战
    Sniper,                      //狙击战
    Gold,                        //挖矿关卡
    Explode,                     //投弹战
    GiveGoldByScore,             //分数换金钱
    KOF,                         //决斗，暂时不用
    PlayerInVehicle,             //可操纵载具的关卡
    Boss,
    Undefine,
}
