/// <summary>
/// The guild levels 1 to 6 as the guild test names them.
/// </summary>
public enum GuildLevelType
{
    LevelType_QT = 1,
    LevelType_BY = 2,
    LevelType_HJ = 3,
    LevelType_BJ = 4,
    LevelType_ZS = 5,
    LevelType_JZ = 6,
}
