namespace protocol
{
	/// <summary>
	/// Private chat reply: the guild chat reply's error code and echoed message id.
	/// </summary>
	public class CSChatPrivateRes : CSChatGuildRes
	{
	}
}
