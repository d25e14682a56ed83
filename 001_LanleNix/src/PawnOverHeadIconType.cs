/// <summary>
/// The icon over a bot's head, one per bot skill type (EBotSkillType); none shows no icon.
/// </summary>
public enum PawnOverHeadIconType
{
    None = (int)EBotSkillType.EBotSkillType_None,
}
