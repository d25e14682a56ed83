/// <summary>
/// Explicit values 0..15. Healing kinds (9, 12) are listed here too.
/// </summary>
public enum DamageType
{
    DAMAGETYPE_UNKNOW = 0,//未知
    DAMAGETYPE_BULLET = 1,//子弹
    DAMAGETYPE_EXPLOSION = 2,//爆炸
    DAMAGETYPE_BLOCK = 3,//撞击
    DAMAGETYPE_MELEE = 4,//近战打击
    DAMAGETYPE_POISON = 5, //中毒
    DAMAGETYPE_RPG = 6,//火箭筒攻击
    DAMAGETYPE_GRENADE = 7,//手雷攻击
    DAMAGETYPE_SUICIDE = 8, //自杀攻击
    DAMAGETYPE_HEAL = 9,//治疗
    DAMAGETYPE_PARALLEL = 10, //碰撞伤害类型
    DAMAGETYPE_LAVA = 11,//熔巖
    DAMAGETYPE_MEDIC_KIT_HEAL = 12,//医疗包治疗
    DAMAGETYPE_HOWITZER = 13,//榴弹
    DAMAGETYPE_AVATAR_DAMAGE = 14,//地图物件攻击
    DAMAGETYPE_IMPACT = 15,//冲击伤害
    DamageType_BulletDDZ = 16,
    DamageType_DefenseMagic = 17,
}
