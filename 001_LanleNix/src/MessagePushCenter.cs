/// <summary>
/// Receives the messages the push services deliver and logs each; nothing in the game reads them back.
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

    public void pushMessage(MessagePushStr msg)
    {
        if (msg == null)
        {
            return;
        }
        FFileLogger.Log("[MessagePushCenter] push from " + msg.type + ", " + (msg.data == null ? 0 : msg.data.Count) + " fields");
    }
}
