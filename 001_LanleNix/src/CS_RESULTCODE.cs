/// <summary>
/// The success code of the challenge answers.
/// </summary>
public enum CS_RESULTCODE
{
    CODE_RET_OK = 0,
}
