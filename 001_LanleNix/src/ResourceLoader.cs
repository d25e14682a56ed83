/// <summary>
/// ENUM_COUNT is 11, one past Normal_Scene; new kinds go above it.
/// </summary>
public enum ELoadResType
{
    Default,                  // Default value for other Resource
    Normal = Default,

    PreBundle,
    XmlBin,

    Section_Scene,            // Section关卡场景
    Section_Prefab,           // Section前端预制相关

    SubLevel_Icon,            // 当前切换的关卡Icon

    UI_FrontEnd,              // 主城UI资源

    UI_InGame,                // 游戏内UI资源

    MP_Scene,                 // MP 场景

    MP_Prefab,                // MP prefab

    Normal_Scene,             // Preload Scene

    ENUM_COUNT
};

public enum ELoadFromType
{
    None,
    Resources,
    AssetBundle,
}

public enum EPoolType
{
    Default,
    Effect,
    Unit,
    Projectile,
    Story,
}
