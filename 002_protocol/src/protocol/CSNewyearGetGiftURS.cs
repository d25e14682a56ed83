namespace protocol
{
	/// <summary>
	/// Selector of CSNewyearRspData: the chOp of the reward response, numbered as NewyearOp.
	/// </summary>
	public enum CSNewyearGetGiftURS
	{
		NEWYEAR_GET_GIFT = (int)NewyearOp.NewyearOp_GetGift,
		NEWYEAR_GET_GIFTPACKS_REWARD = (int)NewyearOp.NewyearOp_GetGiftpack,
	}
}
