/// <summary>
/// Starts at 1 and runs to SELF_DESTRUCT_DOG 16, so the default 0 has no name.
/// </summary>
public enum BotAttributeType
{
    BOT_TYPE_ASSAULT = 1,			    // 突击手
    BOT_TYPE_SNIPER,				    // 狙击手
    BOT_TYPE_MACHINE_GUN,			    // 机枪手
    BOT_TYPE_SHOT_GUN,				    // 盾牌兵
    BOT_TYPE_ELITE_ASSAULT,			    // 精英突击手
    BOT_TYPE_ELITE_SNIPER,			    // 精英狙击手
    BOT_TYPE_ELITE_MACHINE_GUN,		    // 精英机枪手
    BOT_TYPE_ELITE_SHOT_GUN,		    // 精英盾牌兵
    BOT_TYPE_UAV,					    // 无人机
    BOT_TYPE_PLAYER_UAV,			    // 我的无人机
    BOT_TYPE_ENERMY_UAV,			    // 敌人的无人机
    BOT_TYPE_MELEE_ZOMBIE,			    // 近战僵尸
    BOT_TYPE_SELF_DESTRUCT_ZOMBIE,	    // 自爆僵尸
    BOT_TYPE_RANGED_ZOMBIE,			    // 远程僵尸
    BOT_TYPE_ZOMBIE_DOG,			    // 僵尸犬
    BOT_TYPE_SELF_DESTRUCT_DOG      	// 自爆僵尸犬
}
