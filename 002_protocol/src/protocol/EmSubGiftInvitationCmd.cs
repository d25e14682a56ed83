/*
 * Reuses the GiftInvitationOpType numbers under separate names. An integer cast between the two
 * enums keeps the same operation for each of these five members.
 */
namespace protocol
{
	/// <summary>
	/// Selector of the gift invitation unions, numbered as GiftInvitationOpType.
	/// </summary>
	public enum EmSubGiftInvitationCmd
	{
		GIFT_INVITATION_GET_INFO = (int)GiftInvitationOpType.GiftInvitationOpType_GetInvitationInfo,
		GIFT_INVITATION_ACCEPT = (int)GiftInvitationOpType.GiftInvitationOpType_AcceptInvitation,
		GIFT_INVITATION_RECEIVE_GIFT = (int)GiftInvitationOpType.GiftInvitationOpType_ReceiveGift,
		GIFT_INVITATION_GET_INFO_NOTIFY = (int)GiftInvitationOpType.GiftInvitationOpType_InviteNotify,
		GIFT_INVITATION_SET_TIME = (int)GiftInvitationOpType.GiftInvitationOpType_SetInvitationTime,
	}
}
