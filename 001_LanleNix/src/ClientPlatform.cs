/// <summary>The client device kind sent at login.</summary>
public enum ClientPlatform
{
    IPHONE = 2,
}
