/// <summary>
/// The skill an AI controller holds, as the wait-for-skill task reads it: the bot skill types,
/// plus combo and blast, which have no single skill to wait for.
/// </summary>
public enum EAISkillType
{
    EAISkillType_None = EBotSkillType.EBotSkillType_None,
    EAISkillType_Grenade = EBotSkillType.EBotSkillType_ThrowGrenade,
    EAISkillType_Rocket = EBotSkillType.EBotSkillType_LauchRocket,
    EAISkillType_DoubleRocket = EBotSkillType.EBotSkillType_LauchDoubleRocket,
    EAISkillType_Poison = EBotSkillType.EBotSkillType_ThrowPoisonBall,
    EAISkillType_Combo = 8,
    EAISkillType_Blast = 9,
}
