/// <summary>
/// Where an invitation to a team came from.
/// </summary>
public enum InviterSourceType
{
    InviterSourceType_Friend = 1,
    InviterSourceType_GuildMember,
    InviterSourceType_Nearby,
}
