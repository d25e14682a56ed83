/// <summary>
/// The success code of the team answers.
/// </summary>
public enum ProtocolErrorNumber
{
    PROTOCOL_ERROR_SUCCESS = 0,
}
