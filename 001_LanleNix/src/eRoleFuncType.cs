/// <summary>Role function lock ids.</summary>
public enum eRoleFuncType
{
    ROLE_FUNC_OPEN_CHALLENGE_GAME = 48,
}
