namespace protocol
{
	/// <summary>
	/// A friend team-PVE ranking reward: the same record as CSFriendChlgTopAwardResData (the place,
	/// then the reward items), under the name its callers use.
	/// </summary>
	public class CSFriendMultPveTopAwardResData : CSFriendChlgTopAwardResData
	{
	}
}
