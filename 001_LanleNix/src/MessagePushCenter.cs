using System.Collections.Generic;

/// <summary>
/// Collects the messages the push services deliver, oldest first, until someone takes them.
/// </summary>
public class MessagePushCenter
{
    private static MessagePushCenter instance;
    public static MessagePushCenter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessagePushCenter();
            }
            return instance;
        }
    }

    private readonly Queue<MessagePushStr> messages = new Queue<MessagePushStr>();

    public int Count { get { return messages.Count; } }

    public void pushMessage(MessagePushStr msg)
    {
        if (msg == null)
        {
            return;
        }
        FFileLogger.Log("[MessagePushCenter] push from " + msg.type + ", " + (msg.data == null ? 0 : msg.data.Count) + " fields");
        messages.Enqueue(msg);
    }

    /// <summary>The oldest message not yet taken, or null.</summary>
    public MessagePushStr PopMessage()
    {
        return messages.Count > 0 ? messages.Dequeue() : null;
    }
}
