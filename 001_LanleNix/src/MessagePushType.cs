/// <summary>Where a pushed message came from.</summary>
public enum MessagePushType
{
    XGPush = 0,
}
