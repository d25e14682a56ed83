namespace protocol
{
	/// <summary>
	/// An expedition level's drop group: the same record as the challenge's ChlgDropUnit (wCnt items,
	/// then szQuality[i] for each astItem[i]), under the name the expedition's callers use.
	/// </summary>
	public class CrusadeDropUnit : ChlgDropUnit
	{
	}
}
