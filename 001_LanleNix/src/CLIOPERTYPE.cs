/// <summary>
/// Share types of the client's own shares; CLI_SHAREFB_ONE is the reward of every share (0).
/// </summary>
public enum CLIOPERTYPE
{
    CLI_SHAREFB_ONE = 0,
}
