namespace protocol
{
	/// <summary>
	/// Zone (world) chat request: the guild chat request's message id and chat body, sent to the zone.
	/// </summary>
	public class CSChatZoneReq : CSChatGuildReq
	{
	}
}
