/// <summary>
/// The choices of a front-end option dialog.
/// </summary>
public enum EFEOptionType
{
    EFOPT_CANCEL = 1,
}
