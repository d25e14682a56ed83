/// <summary>The client device kind sent at login.</summary>
public enum ClientPlatform
{
    ANDROID = 1,
    IPHONE = 2,
}
