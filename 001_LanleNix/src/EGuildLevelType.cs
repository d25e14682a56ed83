/// <summary>
/// The guild level filter of the guild list: levels 1 to 6, and All (7).
/// </summary>
public enum EGuildLevelType
{
    QianTang = 1,
    BaoYun = 2,
    HuaJin = 3,
    BaoJin = 4,
    ZuanShi = 5,
    JunZhu = 6,
    All = 7,
}
