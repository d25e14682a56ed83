/// <summary>Role flags of the enter data's second flag word.</summary>
[System.Flags]
public enum ServerEmRoleFlag : ulong
{
    SERVER_EM_ROLE_FLAG_GAME_CENTER_LOGIN = 1,
}
