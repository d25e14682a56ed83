/// <summary>
/// Enums for chat channels, target flags, room ready state, rank views, anti-cheat punishments and
/// multiplayer widget types. EFlagType and EAntiCheatPunishType hold single-bit values that can be
/// joined with | and tested with &amp;.
/// </summary>
public enum EChatChn
{
    All,
    World,
    Team,
    Private,
    System,
    PveRoom,
    PvpRoom,
    PvpTeam,

    /// <summary>
    /// Panel entries continue the channel numbering: PvpTeam is 7, so MainPanel is 8.
    /// </summary>
    MainPanel,
    TeamPanel,
    PveRoomPanel,
    PvpRoomPanel,
    PvpTeamPanel,

}

public enum EFlagType
{
    /// <summary>
    /// Each value after None is the next power of two, up to 65536, so Enemy | Boss = 2048 | 16384
    /// = 18432.
    /// </summary>
    EFlagType_None = 0,                 //NONE
    EFlagType_Flyable = 1,              //空袭
    EFlagType_Aggressive = 2,           //攻击性
    EFlagType_StrongFirepower = 4,      //强火力
    EFlagType_LightFirepower = 8,       //轻火力
    EFlagType_Vehicle = 16,             //载具
    EFlagType_Explosible = 32,          //爆炸
    EFlagType_Ranged = 64,              //远距离
    EFlagType_Melee = 128,              //近距离
    EFlagType_Curable = 256,            //可治疗
    EFlagType_Grende = 512,             //手雷
    EFlagType_Rocket = 1024,            //火箭筒
    EFlagType_Enemy = 2048,             //可攻击目标
    EFlagType_Ally = 4096,              //可保护目标
    EFlagType_Self = 8192,              //自己
    EFlagType_Boss = 16384,             //BOSS
    EFlagType_Hostage = 32768,          //人质（小女孩）
    EFlagType_Enginner = 65536,         //工程兵
}

public enum EPVPRoomReadyState
{
    EPVPoomReadyState_NotReady = 0,
    EPVPoomReadyState_HasReady,
}


public enum ERankViewType
{
    /// <summary>
    /// Friend views take 0 to 3 and area views 4 to 7 in the same order, so an area view equals its
    /// friend view plus 4.
    /// </summary>
    RVT_FriendChalg = 0,    //好友矿洞排名
    RVT_FriendPVP,          //好友竞技场
    RVT_FriendFreePVP,      //好友纯享战
    RVT_FriendMultPVE,      //好友团队防守战

    RVT_AreaChalg,          //區服矿洞排名
    RVT_AreaPVP,            //區服竞技场
    RVT_AreaFreePVP,        //區服纯享战
    RVT_AreaMultPVE,        //區服团队防守战

};

public enum EAntiCheatPunishType
{
    /// <summary>
    /// 0x02 | 0x08 = 0x0A sets BAN_1DAY and CLEAR_GOLD together.
    /// </summary>
    CHEAT_PUNISH_NONE = 0x00,
    CHEAT_PUNISH_DISCARD = 0x01,
    CHEAT_PUNISH_BAN_1DAY = 0x02,
    CHEAT_PUNISH_BAN_FEVER = 0x04,
    CHEAT_PUNISH_CLEAR_GOLD = 0x08,
}

public enum EMutiPlayerWidgetType
{
    WIDGET_TYPE_NONE,
    WIDGET_TYPE_BUNKER,				// 碉堡
    WIDGET_TYPE_FRACTURED_CHUNK,	// 碎块
    WIDGET_TYPE_BARRAL_PAWN,		// 木桶
    WIDGET_TYPE_AUTO_DOOR,			// 自动门
    WIDGET_TYPE_PICKUP_SPAWN_POINT,	// 道具生成点
    WIDGET_TYPE_SMALL_BARREL_SP,	// 爆炸物1
    WIDGET_TYPE_BIG_BARREL_SP,		// 爆炸物2
    WIDGET_TYPE_POISION_BARREL_SP,	// 毒瓶
    WIDGET_TYPE_BOMB_SP,			// 炸弹
    WIDGET_TYPE_SCORE_WIDGET_SP,	// 给分物件
    WIDGET_TYPE_DAMGE_AREA_WIDGET_SP,//伤害区域
    WIDGET_TYPE_ROCKET_WIDGET_SP,	// 火箭
    /// <summary>
    /// WIDGET_TYPE_MAX is 13, one past ROCKET_WIDGET_SP.
    /// </summary>
    WIDGET_TYPE_MAX,	
}
