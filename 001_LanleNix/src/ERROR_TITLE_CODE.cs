/// <summary>
/// The success code of the title answers.
/// </summary>
public enum ERROR_TITLE_CODE
{
    ERROR_TITLE_SUCCEED = 0,
}
