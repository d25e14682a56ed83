/// <summary>
/// Implicit values from Lottery 0, so None is 27 and default(EShopTabType) is Lottery, not None.
/// </summary>
public enum EShopTabType
{
    Lottery,                    //特权
    Prop,                       //商店--分类的大类
    PropWeapon,                 //商店--武器
    PropLansquent,              //商店--佣兵
    PropConsum,                 //商店--消耗品
    PropBag,                    //商店--背包

	PropSkin,                   //商店--皮肤商店
	PropDaily,                  //商店--今日限购
    PropWeaponSkin,             //武器皮肤商店
    PropRoleSkin,               //佣兵皮肤商店

    PropWeaponSubMachine,       //商店--冲锋枪
    PropWeaponSniper,           //商店--狙击枪
    PropWeaponShortGun,         //商店--短枪
    PropWeaponMachine,          //商店--机枪
    PropWeaponFragment,         //商店--武器碎片

    PropLansAssault,            //商店--士兵
    PropLansSniper,             //商店--狙击手
    PropLansShortGun,           //商店--神化之炮+突击手
    PropLansMachine,            //商店--金刚+医生

    PropBagEquipment,           //商店--背包装备
    PropBagParts,               //商店--背包部件
    PropBagExp,                 //商店--背包经验
    PropBagSpecial,             //商店--背包特殊

    PropNewer,                  //新手商店
    PropNewerWeapon,            //新手武器
    PropNewerLansquenet,        //新手佣兵
    PropNewerBag,               //新手背包

    /// <summary>
    /// Inserting any tab above shifts this value.
    /// </summary>
    None,                       //无或错误
}

/// <summary>
/// None is 0 and the default.
/// </summary>
public enum BuyBtnState
{
    None,
    Bought,     //已购买了
    Buy,        //购买
    Rent,       //租了
    Relet,      //续租
    NotSell,    //不出售
}
/// <summary>
/// NULL is 0, meaning nothing was dug.
/// </summary>
public enum ChlgGoldLV
{
    NULL = 0,       // 啥都没挖到 
    NICE   = 1,
    GOOD   = 2,
    PERFECT   = 3,
}

/// <summary>
/// VIP jumps to 101, so the values are not contiguous.
/// </summary>
public enum EStoreTipsType
{
    StorePVE = 1,
    StorePVP = 2,
    StoreCHLG = 3,
    StoreGUILD = 4,
    StoreVIP = 101,
}

public enum ConsumeRes
{
    RES_WEAPON_NORMAL = 0,          //正常
    RES_WEAPON_NO_ENOUGH_MONEY = 1, //没有足够的钱
    RES_WEAPON_EMPTY = 2,           //站位满了
}

/// <summary>
/// Starts at 1, so default 0 has no name.
/// </summary>
public enum ChouJiangAwardType
{
    Gold        = 1,                //金币
    GoldTen     = 2,                //10倍金币
    Diamond     = 3,                //钻石
    DiamondTem  = 4,
}



/// <summary>
/// Explicit values 0..10; None is the default.
/// </summary>
public enum AwardJumpType
{
    None = 0,
    Show_Text = 1,
    Store_ChouJiang = 2,
    Store_PiFu = 3,
    Store_Lans = 4,
    Chat = 5,
    Recharge = 6,
    Store_Weapon = 7,
    Welfare = 8,
    GetAward = 9,
    Share = 10,
    Realname = 11,
}
