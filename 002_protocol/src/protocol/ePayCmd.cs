namespace protocol
{
	/// <summary>
	/// Selector of the pay request and response unions: the bType of the pay message, numbered as
	/// Pay_Related_Type. The quality-service query uses one value for its request and response arms.
	/// </summary>
	public enum ePayCmd
	{
		PAY_EXCHG = (int)Pay_Related_Type.PAY_RELATED_TYPE_EXCHG_RES,
		PAY_PRESENT = (int)Pay_Related_Type.PAY_RELATED_TYPE_PRESENT,
		PAY_NOTIFY_GEM = (int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE,
		PAY_NOTIFY_PAYTOKEN = (int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_PAYTOKEN,
		PAY_NOTIFY_ACCESSTOKEN = (int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_ACCESSTOKEN,
		PAY_NOTIFY_PF = (int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_PF,
		PAY_CHARGE = (int)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO,
		PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_REQ = (int)Pay_Related_Type.PAY_RELATED_TYPE_QUERY_QUALITY,
		PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_RESP = (int)Pay_Related_Type.PAY_RELATED_TYPE_QUERY_QUALITY,
	}
}
