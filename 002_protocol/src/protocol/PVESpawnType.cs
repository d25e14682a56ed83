namespace protocol
{
    public enum PVESpawnType
    {
        /// <summary>
        /// None is 0 as the default. MAX is implicit, 11, so new spawn types go just before it.
        /// </summary>
        Spawn_Type_None = 0,
        Spawn_Type_Genade = 1,//闪光
        Spawn_Type_Rocket = 2,//火箭筒
        Spawn_Type_Assault = 3,//自动步枪
        Spawn_Type_Sniper = 4,//重狙
        Spawn_Type_Cure = 5,//治疗
        Spawn_Type_Boss = 6,//Boss
        Spawn_Type_Fixbomb = 7,//定时炸弹
        Spawn_Type_Kidnapper = 8,//抢劫者
        Spawn_Type_Hostage = 9,//人质
        Spawn_Type_Aircraft = 10,//飞机
        Spawn_Type_MAX
    }
}
