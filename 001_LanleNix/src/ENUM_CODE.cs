/// <summary>
/// The digits of the base-36 invite code: 0 to 9, then 'A' (65) onwards for 10 to 35, base 36.
/// </summary>
public enum ENUM_CODE
{
    _9 = 9,
    _10 = 10,
    _35 = 35,
    _36 = 36,
    _A_BIG = 'A',
}
