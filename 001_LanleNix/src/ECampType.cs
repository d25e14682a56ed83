/// <summary>
/// The two camps of a room (protocol TEAM_BLUE, TEAM_RED).
/// </summary>
public enum ECampType
{
    Blue = protocol.protocolMacros.TEAM_BLUE,
    Red = protocol.protocolMacros.TEAM_RED,
}
