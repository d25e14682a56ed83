/*
 * Numbers the three spectating packet kinds, request, response and notification, from 1.
 */
namespace protocol
{
    //观战逻辑协议
    public enum OnlookPkgType
    {
		ONLOOK_REQ = 1,
		ONLOOK_RSP = 2,
		ONLOOK_NOTIFY = 3
	}
}
