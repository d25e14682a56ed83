namespace protocol
{
	/// <summary>
	/// The announcement that the first-placed god was killed: the same record as CSLmBroadcastKillGod
	/// (killer's name, then the victim's), under the name its callers use.
	/// </summary>
	public class CSLmBroadcastKillFirstGod : CSLmBroadcastKillGod
	{
	}
}
