namespace protocol
{
	/// <summary>
	/// Zone (world) chat reply: the guild chat reply's error code and echoed message id.
	/// </summary>
	public class CSChatZoneRes : CSChatGuildRes
	{
	}
}
