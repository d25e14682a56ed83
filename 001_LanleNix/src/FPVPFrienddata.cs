/// <summary>
/// Holds a server friend-invite record together with a room type.
/// </summary>
public class  FPVPFrienddata
{
	public protocol.CSInviteFriendData serData;
	public protocol.RoomType roomtype;

	public FPVPFrienddata()
	{
	}
}
