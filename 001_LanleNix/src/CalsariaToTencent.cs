/// <summary>
/// Turns an SDK login result that uses the eFlag and ePlatform enums into a LoginRetInfo built from
/// plain integer codes. convertLoginRet maps the flag and platform through the two helpers. It
/// copies openID and the access token, passes the access token a second time as pay_token, and
/// leaves pf, pf_key, sessionToken and sessionID empty.
/// </summary>
public class CalsariaToTencent
{
	public static LoginRetInfo convertLoginRet(GLoginRetInfo gRet)
	{
		int flag = convertCallbackFlag (gRet.flag);
		int platform = convertPlatform (gRet.platform);
		string openID = gRet.openID;
		string accessToken = gRet.accessToken;

		string pf = string.Empty;
		string pf_key = string.Empty;
		string sessionToken = string.Empty;
		string sessionID = string.Empty;
		string pay_token = gRet.accessToken;

		return new LoginRetInfo(flag, platform, openID, pf, pf_key, sessionToken, accessToken, sessionID, pay_token);
	}

	public static int convertCallbackFlag(eFlag gFlag)
	{
		int flag = 0;
		// Only eFlag_Succ gives 0. eFlag_Error and any other value give -1, and the other values
		// are also logged.
		switch (gFlag) {
		case eFlag.eFlag_Error:
			flag = -1;
			break;
		case eFlag.eFlag_Succ:
			flag = 0;
			break;
		default:
			GMSDKUtility.logAqua ("CalsariaToTencent", "convertCallbackFlag", "预料之外的flag",false);
			flag = -1;
			break;
		}
		return flag;
	}

	public static int convertPlatform(ePlatform gPlatform)
	{
		int platform = 0;
		// For example, Guest becomes 5 and GC becomes 1. ePlatform_BT and any other unlisted value
		// are logged and fall back to 0, the same code that ePlatform_None gets.
		switch (gPlatform) {
		case ePlatform.ePlatform_FB:
			platform = 2;
			break;
		case ePlatform.ePlatform_GC:
			platform = 1;
			break;
		case ePlatform.ePlatform_Guest:
			platform = 5;
			break;
		case ePlatform.ePlatform_None:
			platform = 0;
			break;
		default:
			GMSDKUtility.logAqua ("CalsariaToTencent", "convertPlatform", "预料之外的platform",false);
			platform = 0;
			break;
		}
		return platform;

	}
}
