/// <summary>Message numbers of the end-of-game draw.</summary>
public enum CS_PROTOCOLID
{
    CS_PROTOCOLID_GAME_END_RAND_REQ = 44,
    CS_PROTOCOLID_GAME_END_RAND = 45,
}
