/*
 * Integer codes for unit kinds, shop kinds, tasks, skills, rewards and related settings, each held
 * in an enum whose members carry explicit values, plus an interface for structures that build
 * their own default values and load themselves from a byte buffer or a TdrReadBuf at a target data
 * version. Several enums give one value more than one name, so turning such a value back into text
 * yields only one of its names. Most enums start at 1, which leaves 0 as an unnamed default.
 */
using System;
using tsf4g_tdr_csharp;


namespace tdrStruct
{
	/*
	* 
	* 兵种类型
	*/
    public enum UnitType
    {
        /// <summary>
        /// There is no member for 0, so default(UnitType) or an unset field holds a value that
        /// names no unit; the codes run 1 to 14 with no gaps.
        /// </summary>
        UNIT_TYPE_INFANTRY = 1, // 步兵   
        UNIT_TYPE_GRENADE = 2,  // 手雷兵     
        UNIT_TYPE_ASSULT = 3,   // 突击兵  
        UNIT_TYPE_CURE = 4,		// 医疗兵  
        UNIT_TYPE_SNIPER = 5,	// 狙击手  
        UNIT_TYPE_RPG_SNIPER = 6,	// RPG狙击手  
        UNIT_TYPE_SHOTGUN = 7,		// 霰弹枪应用  
        UNIT_TYPE_GRENADE_SHOTGUN = 8, // 手雷霰弹兵
        UNIT_TYPE_EXPLOSION_DOG = 9, // 爆炸狗 
        UNIT_TYPE_ENGINNER = 10, // 工兵
        UNIT_TYPE_HELICOPTER = 11, // 直升机
        UNIT_TYPE_TRUCK = 12, // 卡车
        UNIT_TYPE_TANK = 13, // 坦克
        UNIT_TYPE_ARMORED_CAR = 14, // 装甲车
    }

	/*
	* 
	* 公共性 定义、结构、枚举 
	*/
	
	public enum StrorySpeakType
	{
		STORY_SPEAK_TYPE_COMMANDER = 1,		//指挥官
		STORY_SPEAK_TYPE_XIAOSHIMEI = 2,	//小师妹
		STORY_SPEAK_TYPE_ZHILANG = 3,		//治浪
	}

	public enum RandTaskType
	{
		/// <summary>
		/// BEGIN (0) and END (5) sit just outside the four task kinds 1 to 4, so a bounds test of
		/// the form BEGIN &lt; v &lt; END admits exactly 1, 2, 3 and 4.
		/// </summary>
		RAND_TASKTYPE_BEGIN = 0,
		RAND_TASKTYPE_PVE = 1,
		RAND_TASKTYPE_CHL = 2,
		RAND_TASKTYPE_PK = 3,
		RAND_TASKTYPE_MPVE = 4,
		RAND_TASKTYPE_END = 5,
		/// <summary>
		/// CHLG, PVP, SinglePVE and TEAM_PVE add no kinds: they reuse 2, 3, 1 and 4, so
		/// Enum.GetValues returns those values twice, and ToString on 3 may give either
		/// RAND_TASKTYPE_PK or PVP.
		/// </summary>
		CHLG = RAND_TASKTYPE_CHL,
		PVP = RAND_TASKTYPE_PK,
		SinglePVE = RAND_TASKTYPE_PVE,
		TEAM_PVE = RAND_TASKTYPE_MPVE,
		/// <summary>
		/// This value is 6, above END (5), so it falls outside the BEGIN to END span.
		/// </summary>
		eRESRANDTASK_RANDTASKTYPE_ALARM_INVALID = 6,
	}

	public enum ResGetOtherMilitaryScore
	{
		PVP_WIN = 1,
		PVP_LOSE = 2,
		One_Kill = 3,
		Even_Kill = 4,
	}

	/// <summary>
	/// Gift package codes run 1 to 23 in steps of one, with no aliases, so every value has exactly
	/// one name.
	/// </summary>
	public enum ResGiftPackageType
	{
		RES_SHOP_GIFT_NEW_PLAYER = 1,
		RES_SHOP_GIFT_VIP = 2,
		RES_SHOP_GIFT_OPERATION = 3,
		RES_SHOP_GIFT_RECRUIT = 4,
		RES_SHOP_GIFT_EXP = 5,
		RES_SHOP_GIFT_SHOTGUN = 6,
		RES_SHOP_GIFT_MACHINE_CARBINE = 7,
		RES_SHOP_GIFT_MACHINE_GUN = 8,
		RES_SHOP_GIFT_SNIPER = 9,
		RES_SHOP_GIFT_GREENWEAOPN = 10,
		RES_SHOP_GIFT_BLUEWEAOPN = 11,
		RES_SHOP_GIFT_PURPLEWEAOPN = 12,
		RES_SHOP_GIFT_ORANGEWEAOPN = 13,
		RES_SHOP_GIFT_GREENGOODS = 14,
		RES_SHOP_GIFT_BLUEGOODS = 15,
		RES_SHOP_GIFT_PURPLEGOODS = 16,
		RES_SHOP_GIFT_ORANGEGOODS = 17,
		RES_SHOP_GIFT_GOLD = 18,
		RES_SHOP_GIFT_GEM = 19,
		RES_SHOP_GIFT_NEWER_PLATVIP = 20,
		RES_SHOP_GIFT_PLATVIP = 21,
		RES_SHOP_GIFT_NEWER_SUPER_PLATVIP = 22,
		RES_SHOP_GIFT_SUPER_PLATVIP = 23,
	}

	public enum ResRechargeType
	{
		RECHARGE_WEEK = 1,
		RECHARGE_MONTH = 2,
		RECHARGE_DIAMOND = 3,
		RECHARGE_PLATVIPPAY = 4,
	}

	/// <summary>
	/// Difficulty codes ascend from 1 to 4 with no zero member.
	/// </summary>
	public enum SUBLEVEL_HARDMODE
	{
		SUBLEVEL_HARDMODE_NORMAL = 1,
		SUBLEVEL_HARDMODE_HARD = 2,
		SUBLEVEL_HARDMODE_NIGHTMARE = 3,
		SUBLEVEL_HARDMODE_HELL = 4,
	}

	/// <summary>
	/// The distinct codes run 1 to 47 with nothing skipped, and every other member is an alias of
	/// one of them, so 47 is the highest code.
	/// </summary>
	public enum ShopType
	{
		SHOP_TYPE_GEM = 1,
		SHOP_TYPE_GOLD = 2,
		SHOP_TYPE_VIGOR = 3,
		SHOP_TYPE_ATTRPOINT = 4,
		SHOP_TYPE_WEAPON = 5,
		SHOP_TYPE_LANSQUENET = 6,
		SHOP_TYPE_CONSUM = 7,
		SHOP_TYPE_WAR_BLESSING = 8,
		SHOP_TYPE_GIFT_PACKAGE = 9,
		SHOP_TYPE_FRAGMENT = 10,
		SHOP_TYPE_MATERIAL = 11,
		SHOP_TYPE_AVATAR = 12,
		SHOP_TYPE_SKIP_CHLG = 13,
		SHOP_TYPE_ARMER_DEFINE = 14,
		SHOP_TYPE_WEAPON_SKIN_DEFINE = 15,
		ARMORY = 16,
		BIG_SKILLBOOK = 17,
		CORE_CONSUM = 18,
		DAREN_ITEM = 19,
		DAREN_ROLE = 20,
		DAREN_WEAPON = 21,
		/// <summary>
		/// Aliases stack up: value 5 is SHOP_TYPE_WEAPON, EST_WEAPON and Weapon; value 6 is
		/// SHOP_TYPE_LANSQUENET, EST_ROLE and Role; value 10 is SHOP_TYPE_FRAGMENT,
		/// EST_WWEAPONPIECE and SHOPTYPE_WEAPON_COMPOSE.
		/// </summary>
		DIAMOND = SHOP_TYPE_GEM,
		ELECTRIC_ITEM = 22,
		EST_CONSUMABLE = SHOP_TYPE_CONSUM,
		EST_MATERIALMODULE = SHOP_TYPE_MATERIAL,
		EST_ROLE = SHOP_TYPE_LANSQUENET,
		EST_WEAPON = SHOP_TYPE_WEAPON,
		EST_WWEAPONPIECE = SHOP_TYPE_FRAGMENT,
		FIRE_CRYSTAL_ITEM = 23,
		FateCost = 24,
		GOLD = SHOP_TYPE_GOLD,
		GUILD_DAILY_RECOMMOND = 25,
		Hero = 26,
		ICE_CRYSTAL_ITEM = 27,
		MoneyCost = 28,
		/// <summary>
		/// This PVP is 29, which differs from RandTaskType.PVP (3) and ZeroIncomeOpType.PVP (1), so
		/// the name only makes sense when qualified by its enum.
		/// </summary>
		PVP = 29,
		PVP_ACTOR = 30,
		PVP_ATTRIBUTE = 31,
		PVP_BUFF = 32,
		PVP_DAILY = 33,
		PVP_EQUIP_SLOT = 34,
		PVP_SKILL = 35,
		PVP_WEAPON = 36,
		Role = SHOP_TYPE_LANSQUENET,
		SHOP_WEAPON_0 = 37,
		SMALL_SKILLBOOK = 38,
		SoulCost = 39,
		StrBall = 40,
		Time_Money = 41,
		Time_Selling_CORE_CONSUM = 42,
		Time_Selling_Consum = 43,
		Weapon = SHOP_TYPE_WEAPON,
		SHOPTYPE_WEAPON_COMPOSE = SHOP_TYPE_FRAGMENT,
		SHOPTYPE_MATERIAL = SHOP_TYPE_MATERIAL,
		EN_SHOP_TYPE_GENERAL = 44,
		EN_SHOP_TYPE_VIPGIFT = 45,
		EN_SHOP_TYPE_VIPBUY = 46,
		EN_SHOP_TYPE_RANDOMGIFT = 47,
	}

	/// <summary>
	/// There are seven distinct values, 0 to 6. Values 0 and 1 each carry five names and 2 carries
	/// three, so a switch may list only one name per value, since two case labels with the same
	/// constant do not compile.
	/// </summary>
	public enum SkillAttenuationType
	{
		/// <summary>
		/// Because Wu is 0, an unset SkillAttenuationType holds Wu, together with its aliases such
		/// as Attenuation_None.
		/// </summary>
		Wu = 0,
		XianXing = 1,
		GuDingBaiFenBi = 2,
		Attenuation_Linear = XianXing,
		Attenuation_None = Wu,
		Attenuation_Percent = GuDingBaiFenBi,
		ESAT_CONST = 3,
		ESAT_LINIER = XianXing,
		SKILL_ATTENUATION_LINER = XianXing,
		SKILL_ATTENUATION_UNDEFINED = Wu,
		SKILL_ATTENUATION_WITH_DAMAGE = 4,
		SKILL_ATTENUATION_WITH_RADIUS = 5,
		SkillAttenuationType_0 = Wu,
		SkillAttenuationType_1 = XianXing,
		SkillAttenuationType_2 = GuDingBaiFenBi,
		attenuType_None = Wu,
		attenuType_Position = 6,
	}

	public enum SkillTargetType
	{
		/// <summary>
		/// UNIT is 0, so default(SkillTargetType) targets a unit; BUNKER (2) is the only value with
		/// a single name.
		/// </summary>
		SKILL_TARGET_TYPE_UNIT = 0,
		SKILL_TARGET_TYPE_POSITION = 1,
		SKILL_TARGET_TYPE_BUNKER = 2,
		DR_TARGET_TYPE_POINT = SKILL_TARGET_TYPE_POSITION,
		DR_TARGET_TYPE_UNIT = SKILL_TARGET_TYPE_UNIT,
		ESTT_Position_Target = SKILL_TARGET_TYPE_POSITION,
	}

	public enum SoliderStrengthTag
	{
		/// <summary>
		/// The tags rise from 0 to 3, with ZaBing as the zero default; the aliases reuse these four
		/// values and add no rank.
		/// </summary>
		ZaBing = 0,
		JingYing = 1,
		TouMu = 2,
		Boss = 3,
		TAG_BOSS = Boss,
		TAG_CHIEF = TouMu,
		TAG_EXCELLENT = JingYing,
		TAG_MIN = ZaBing,
		emTag_JingYing = JingYing,
		emTag_ToumuJuntuan = TouMu,
	}

	public enum TaskCondType
	{
		TASK_COND_TYPE_AS_WIN = 1,
		TASK_COND_TYPE_AS_FAIL = 2,
	}

	public enum TaskProgressType
	{
		/// <summary>
		/// ONCE is 0, so an unset TaskProgressType reads as ONCE rather than CUMULATIVE.
		/// </summary>
		TASK_PROGRESS_ONCE = 0,
		TASK_PROGRESS_CUMULATIVE = 1,
	}

	public enum TaskSysCfgMode
	{
		TASK_MODE_DAILY = 1,
		TASK_MODE_MAIN = 2,
	}

	public enum TaskType
	{
		/// <summary>
		/// Task kinds run 1 to 42 with no gaps and no aliases.
		/// </summary>
		TASK_TYPE_KILL_ALL = 1,
		TASK_TYPE_TIME_LIMIT = 2,
		TASK_TYPE_BLOOD_LIMIT = 3,
		TASK_TYPE_MULTI_KILL = 4,
		TASK_TYPE_HEAD_SHOOT = 5,
		TASK_TYPE_USE_WEAPON = 6,
		TASK_TYPE_USE_GRENADE = 7,
		TASK_TYPE_USE_HEAL = 8,
		TASK_TYPE_USE_ROCKET = 9,
		TASK_TYPE_USE_PLANE = 10,
		TASK_TYPE_USE_FOCUSE_ATK = 11,
		TASK_TYPE_USE_BOMB = 12,
		TASK_TYPE_KILL_TARGET = 13,
		TASK_TYPE_SAVE_HOSTAGE = 14,
		TASK_TYPE_HIRE_FRIEND = 15,
		TASK_TYPE_FIGHT_ALONE = 16,
		TASK_TYPE_BARREL_EXPLOSION = 17,
		TASK_TYPE_VEHICLE_EXPLOSION = 18,
		TASK_TYPE_BOMB_EXPLOSION = 19,
		TASK_TYPE_PLAYER_DEAD = 20,
		TASK_TYPE_GAME_TIME_REACHED = 21,
		TASK_TYPE_BOSS_ESCAPE = 22,
		TASK_TYPE_BLOOD_RATIO_LIMIT = 23,
		TASK_TYPE_JUST_USE_WEAPON = 24,
		TASK_TYPE_TIME_LIMIT_WARNNING = 25,
		TASK_TYPE_ESCAPE_UNIT = 26,
		TASK_TYPE_ESCAPE_UNIT_BOSS = 27,
		TASK_TYPE_REACHTIME_BYEVENT = 28,
		TASK_TYPE_GOLD_LIMIT = 29,
		CollectRedDiamond = 30,
		KillMonsterByWeapon = 31,
		KillMonsterNum = 32,
		KillMonsterWithSkill = 33,
		PVPKillMonsterNum = 34,
		PVPMonsterFlow = 35,
		PVPScoreAchieve = 36,
		PVPWin = 37,
		ScoreAchieve = 38,
		ScoreRatio = 39,
		SubUseWeapon = 40,
		UseRoleFightPVP = 41,
		WinRatePVP = 42,
	}

	/// <summary>
	/// Blessing codes 1 to 15 each have one name, and there is no 0 member.
	/// </summary>
	public enum WarBlessingType
	{
		BLESSING_TYPE_ROLE_DAMAGE_BONUS = 1,
		BLESSING_TYPE_ROLE_BLOOD_BONUS = 2,
		BLESSING_TYPE_SCORE_BONUS = 3,
		BLESSING_TYPE_EXPIERENCE_BONUS = 4,
		BLESSING_TYPE_ROLE_CRIT_RATE_BONUS = 5,
		BLESSING_TYPE_ROLE_ARMOR_BONUS = 6,
		BLESSING_TYPE_LANSQUENET_DAMAGE_BONUS = 7,
		BLESSING_TYPE_LANSQUENET_BLOOD_BONUS = 8,
		BLESSING_TYPE_ROLE_CONSUM_BONUS = 9,
		BLESSING_TYPE_LANSQUENET_ARMOR_BONUS = 10,
		BLESSING_TYPE_LANSQUENET_CRIT_RATE_BONUS = 11,
		BLESSING_TYPE_VEHICLE_MACHINE_GUN_DAMAGE_BONUS = 12,
		BLESSING_TYPE_VEHICLE_HP_BONUS = 13,
		BLESSING_TYPE_VEHICLE_MACHINE_GUN_BULLET_BONUS = 14,
		BLESSING_TYPE_VEHICLE_CRIT_RATE_BONUS = 15,
	}

	public enum ZeroIncomeOpType
	{
		PVP = 1,
		HireFriend = 2,
		ChlgAward = 3,
	}
	
	/*
	* 供外部调用 接口
	*/
	public interface tsf4g_csharp_interface
	{
			 /*
		    * @brief 构造结构体默认值
		    * @param -
		    * @return 运行时错误
		    */
		    TdrError.ErrorType construct();

		    /*
		    * @brief 从外部数据加载结构体
		    * @param IN buffer 数据缓冲区
		    * @param IN size 数据缓冲区大小
		    * @param OUT usedSize 使用的缓冲区大小
		    * @param IN cutVer 目标数据版本
		    * @return 运行时错误
		    */
		    TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer);

		    /*
		    * @brief 从外部数据加载结构体
		    * @param IN 数据缓冲区
		    * @param IN cutVer 目标数据版本
		    * @return 运行时错误
		    */
		    TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer);
    }
}
