using System.Collections.Generic;

/// <summary>
/// A pushed message: where it came from and its key/value pairs.
/// </summary>
public class MessagePushStr
{
    public MessagePushType type;
    public Dictionary<string, string> data;

    public MessagePushStr(MessagePushType type, Dictionary<string, string> data)
    {
        this.type = type;
        this.data = data;
    }
}
