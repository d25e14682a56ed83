/*
 * Formats SDK log lines and writes them through FFileLogger. logLime and logAqua prefix the class
 * and method name and pass the text to logColor, which may encrypt it, tags the first line and
 * adds a notice tag for aqua.
 */
using UnityEngine;
using System.IO;

public class GMSDKUtility : MonoBehaviour {
    private static void log(string msg)
    {
       FFileLogger.Log(msg);
    }

	/// <summary>
	/// Encrypts only when asked and no local cdn.json exists; this reads GMSDK.Instance, which
	/// creates the singleton if needed. Lines are rejoined with newlines after the tag, and an
	/// empty message logs an empty string because ReadLine returns null at once.
	/// </summary>
	public static void logColor(string msg, string color, bool willEncrypt)
	{
		string realMsg = string.Empty;
		if (willEncrypt && !GMSDK.Instance.localCdnExists) {
			// 加密必须在处理color前
			msg = GAES.Encrypt(msg, "YOUR_CDN_AES_KEY", null, null);
		}
		using(StringReader reader = new StringReader(msg))
		{
			string line;
			bool isFirst = true;
			while (null != (line = reader.ReadLine())) {
				if (isFirst) {
					realMsg = line;
					isFirst = false;
					realMsg = "[===CALSARIA===]" + realMsg;
					if (color == "aqua") {
						realMsg = "[===NOTICE_ME===]" + realMsg;
					}
				} else {
					realMsg = realMsg + "\n" + line;
				}

			}
		}
		log (realMsg);
	}

    public static void logLime(string className, string methodName, string msg, bool willEncrypt = false)
    {
        msg = "[" + className + "]" + methodName + ": " + msg;
        logColor(msg, "lime", willEncrypt);
    }

    public static void logAqua(string className, string methodName, string msg, bool willEncrypt = false)
    {
        msg = "[" + className + "]" + methodName + ": " + msg;
        logColor(msg, "aqua", willEncrypt);
    }

	/// <summary>
	/// Maps three PlatformType values to labels of the kind onLoginNotify sends; any other value
	/// gives an empty string.
	/// </summary>
	public static string getLoginTypeString(LoginRetInfo info)
	{
		string typeStr = string.Empty;
		switch (info.platform)
		{
			case PlatformType.QQ:
				typeStr = "facebook login";
				break;
			case PlatformType.Weixin:
				typeStr = "calsaria login";
				break;
			case PlatformType.Guest:
				typeStr = "guest login";
				break;
		}
		return typeStr;
	}
}
