/// <summary>
/// The result code of a response: 0 is success, any other value an error whose pop-up text has
/// that id.
/// </summary>
public enum ErrorCodeEnum
{
    Success = 0,
}
