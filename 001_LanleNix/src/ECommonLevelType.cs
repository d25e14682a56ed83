/// <summary>The difficulty of the common levels the level select shows.</summary>
public enum ECommonLevelType
{
    Normal = 0,
    Hard = 1,
    Nightmare = 2,
}
