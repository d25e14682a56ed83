/// <summary>
/// The choices of a front-end option dialog.
/// </summary>
public enum EFEOptionType
{
    EFOPT_OK = 0,
    EFOPT_CANCEL = 1,
}
