/// <summary>
/// The success code of the anniversary answers.
/// </summary>
public enum ERROR_TYPE
{
    ERR_SUCCEED = 0,
}
