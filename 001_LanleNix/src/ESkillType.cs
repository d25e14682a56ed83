/// <summary>
/// None is 0 and the default.
/// </summary>
public enum ESkillType
{
    ESkillType_None = 0,
    ESkillType_Grenade,     //手雷
    ESkillType_LaunchRocket,//火箭筒发射弹头
    ESkillType_Cure,        //治疗
    ESkillType_FocusAtk,    //密集攻击
    ESkillType_Plane,       //飞机轰炸
    ESkillType_Bomb,        //炸弹手放置炸弹
}
