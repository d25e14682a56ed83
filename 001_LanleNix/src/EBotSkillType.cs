/// <summary>
/// A bot's skill (the soldier table's iSkillType); 0 is none.
/// </summary>
public enum EBotSkillType
{
    EBotSkillType_None = 0,
    EBotSkillType_SingleShoot = 1,
    EBotSkillType_AutoFire = 2,
    EBotSkillType_ThrowGrenade = 3,
    EBotSkillType_LauchRocket = 4,
    EBotSkillType_LauchDoubleRocket = 5,
    EBotSkillType_ThrowMedicKit = 6,
    EBotSkillType_ThrowPoisonBall = 7,
}
