/// <summary>
/// The icon over a bot's head, one per bot skill type (EBotSkillType).
/// </summary>
public enum PawnOverHeadIconType
{
}
