/// <summary>
/// Pop message ids of the welfare awards.
/// </summary>
public enum FUMSG_ID
{
    FUMSG_BONUS_GOTO_NO_OPEN = 800901,
}
