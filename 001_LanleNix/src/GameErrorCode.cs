/// <summary>
/// Results of the in-game requests the client makes on its own (such as reporting a buff):
/// none, or a general game error.
/// </summary>
public enum GameErrorCode
{
    EC_NONE = 0,
    EC_GAME_ERROR = -1,
}
