/// <summary>A guest login with the kept guest account, or with a new one.</summary>
public enum LoginGuestType
{
    ToLoginGuest = 0,
    ResetLoginGuest = 1,
}
