/*
 * Wraps a mobile social and login SDK for a Unity game. Plain data classes turn JSON text, Java
 * objects or a line-based text record into login, location and app-store update results, and small
 * helpers map message enums to their string tags. MSDK is a lazily created, scene-persistent
 * singleton whose virtual platform methods do nothing or return null, false or 0 in this class.
 * Its protected notify handlers take a JSON string, parse it, update shared state such as
 * loginRetInfo, _wakeupInfo, _LocationInfo and yybUpdateInfo, and then invoke the matching
 * delegate field when one is set. On a successful login the record is stored before generateGamePf
 * runs, because the game pf string is built from it, and a pay-related request is then sent to the
 * server.
 */
#define _LOG //打印日志的选项

using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;

/// <summary>
/// Fields are assigned only in the constructors, except payToken, which has a setter so Guest and
/// Weixin records can have it replaced by the access token.
/// </summary>
public class LoginRetInfo
{
	private CallbackFlag _flag;
	private PlatformType _platform;
	private string _openid;
	private string _pf;
	private string _pfKey;
	private string _userid;
	private string _accessToken;
	private string _refreshToken;
	private string _payToken;

	public LoginRetInfo(int flag, int platform = 0, string openid = null, string pf = null,
	                    string pfKey = null, string userid = null,
	                    string atk = null, string rtk = null, string ptk = null)
	{
		this._flag = (CallbackFlag)flag;
		this._platform = (PlatformType)platform;
		this._openid = openid;
		this._pf = pf;
		this._pfKey = pfKey;
		this._userid = userid;
		this._accessToken = atk;
		this._refreshToken = rtk;
		this._payToken = ptk;
	}
	
	/// <summary>
	/// Reads each value from the Java object's fields by name; a null argument leaves every field
	/// at its default, so flag and platform are cast from 0 and the strings stay null.
	/// </summary>
	public LoginRetInfo(AndroidJavaObject jniLoginRetInfo)
	{
	    if (jniLoginRetInfo == null)
	    {
	        return;
	    }

		this._flag = (CallbackFlag)jniLoginRetInfo.Get<int> ("flag");
		this._platform = (PlatformType)jniLoginRetInfo.Get<int> ("platform");
		this._openid = jniLoginRetInfo.Get<string>("openid");
		this._pf = jniLoginRetInfo.Get<string>("pf");
		this._pfKey = jniLoginRetInfo.Get<string>("pfKey");
		this._userid = jniLoginRetInfo.Get<string>("userid");
		this._accessToken = jniLoginRetInfo.Get<string>("accessToken");
		this._refreshToken = jniLoginRetInfo.Get<string>("refreshToken");
		this._payToken = jniLoginRetInfo.Get<string>("payToken");
	}
	
	public CallbackFlag flag {get {return _flag;}}
	public PlatformType platform {get {return _platform;}}
	public string openid {get {return _openid;}}
	public string pf {
		get {
			return _pf;
		}
	}
    public string pfKey { get { return _pfKey; } }
    public string userid { get { return _userid; } }
    public string accessToken { get { return _accessToken; } }
    public string refreshToken { get { return _refreshToken; } }
    public string payToken { get { return _payToken; } set { _payToken = value; } }

	/// <summary>
	/// Writes nine "name:value" lines in a fixed order that FronString reads back by position; null
	/// strings concatenate as empty text, so a round trip turns null fields into empty strings.
	/// </summary>
	public override string ToString(  )
	{
		return "retCode:" + (int)flag + "\n" +
			   "platform:" + (int)this.platform + "\n" +
		       "openid:" + openid + "\n" + 
		       "accessToken:" + accessToken + "\n" +
		       "pf:" + pf + "\n" +
		       "pfkey:" + pfKey + "\n" +
		       "userid:" + userid + "\n" +
		       "refreshToken:" + refreshToken + "\n" +
		       "payToken:" + payToken;
	}

    public static LoginRetInfo FronString(string txtRecord)
    {
		string[] infos = txtRecord.Split('\n');
		
		int flag = int.Parse(infos[0].Substring("retCode:".Length));
		int platform = int.Parse(infos[1].Substring("platform:".Length));
		string openid = infos[2].Substring("openid:".Length);
		string accessToken = infos[3].Substring("accessToken:".Length);
		string pf = infos[4].Substring("pf:".Length);
		string pfkey = infos[5].Substring("pfkey:".Length);
		string userid = infos[6].Substring("userid:".Length);
		string refreshToken = infos[7].Substring("refreshToken:".Length);
		string payToken = infos[8].Substring("payToken:".Length);
		return new LoginRetInfo (flag, platform, openid, pf, pfkey, userid, accessToken, refreshToken, payToken);
	}
	
	/// <summary>
	/// Copies a Java string's characters into a .NET string; a null object gives null.
	/// </summary>
	private string androidStr2CSharpStr(AndroidJavaObject jString)
	{
		if (jString == null) {
			return null;
		}
		char[] chars = jString.Call<char[]>("toCharArray");
		return new string (chars);
	}

    /// <summary>
    /// The SDK's JSON keys (open_id, pf_key, user_id, atk, rtk, ptk) differ from the property
    /// names. Any exception from parsing or from a key lookup or cast inside the try is logged, and
    /// the method then returns a record with flag -1000 and every other field at its default, so
    /// callers always get a non-null result whose flag marks the failure.
    /// </summary>
    public static LoginRetInfo CreateFromJson(string str)
    {
        // Trailing characters after the closing brace are dropped first so they can't make the
        // JSON parser fail.
        str = trimJson(str);
        ConsoleLabel.PrintLine("LoginRet json received");

        int flag;
        int platform = 0;
        string openid = null;
        string pf = null;
        string pfkey = null;
        string userid = null;
        string accessToken = null;
        string refreshToken = null;
        string payToken = null;

        try
        {
            LitJson.JsonData jData = LitJson.JsonMapper.ToObject(str);

            flag = (int)jData["flag"];
            platform = (int)jData["platform"];
            openid = (string)jData["open_id"];
            pf = (string)jData["pf"];
            pfkey = (string)jData["pf_key"];
            userid = (string)jData["user_id"];
            accessToken = (string)jData["atk"];
            refreshToken = (string)jData["rtk"];
            payToken = (string)jData["ptk"];
            ConsoleLabel.PrintLine("LoginRetInfo json parse Success!");
            return new LoginRetInfo(flag, platform, openid, pf, pfkey, userid, accessToken, refreshToken, payToken);
        }
        catch (System.Exception e)
        {
            ConsoleLabel.PrintLine("LoginRetInfo json parse error! \n" + e.Message);
            Debug.LogError("LoginRetInfo json parse error! \n" + e.Message);
        }
        flag = -1000;
        return new LoginRetInfo(flag);
    }

    /// <summary>
    /// Cuts the string just after its last "}". Example: "{\"flag\":0}xy" has 12 characters with
    /// its last brace at index 9, so the first 10 are kept. A string already ending in "}" comes
    /// back unchanged, an empty string also comes back unchanged because -1 equals its length minus
    /// one, and text with no "}" gives an empty result.
    /// </summary>
    public static string trimJson(string str)
    {
        int pos = str.LastIndexOf("}");//json串末尾常出现奇怪的字符比如japan 17号ios上莫名出现json解析出错.. 故强制到}处
        if (pos != str.Length - 1)
        {
            return str.Substring(0, pos + 1);
        }
        else
        {
            return str;
        }
    }
}

/// <summary>
/// Filled by LitJson in onLocationNotify, which maps JSON keys onto these field names.
/// </summary>
public class LocationRetInfo
{
    public int flag;
    public string desc;
    public double longitude;
    public double latitude;
}
// 微信组队模式所需常量
public class WXShareMsgOperHelper
{
    /// <summary>
    /// Entry order must follow the WXShareMsgOper enum's numeric values, because ToString uses the
    /// enum value directly as the array index.
    /// </summary>
    public static string[] actionList = { "WECHAT_SNS_JUMP_URL", "WECHAT_SNS_JUMP_APP", "WECHAT_SNS_JUMP_SHOWRANK"};
    /// <summary>
    /// Values at or past the array length return null instead of throwing. Example: value 2 gives
    /// the third entry, and value 3 gives null.
    /// </summary>
    public static string ToString(WXShareMsgOper operation)
    {
        int ope = (int)operation;
        if (ope < actionList.Length)
            return actionList[ope];
        else
            return null;
    }

}
public class QQMsgTagHelper
{
    /// <summary>
    /// Same positional mapping as actionList, here for QQMsgTag; entry order must match the enum's
    /// values.
    /// </summary>
    public static string[] tagList = { "MSG_INVITE", "MSG_FRIEND_EXCEED", "MSG_HEART_SEND", "MSG_SHARE_FRIEND_PVP" };



    public static string ToString(QQMsgTag tag)
    {
        int ope = (int)tag;
        if (ope < tagList.Length)
            return tagList[ope];
        else
            return null;
    }
}
public class WXMsgTagHelper
{
    /// <summary>
    /// Nine entries, so WXMsgTag values 0 through 8 map to a tag and higher values yield null.
    /// </summary>
    public static string[] tagList = { "MSG_INVITE", "MSG_SHARE_MOMENT_HIGH_SCORE", "MSG_SHARE_MOMENT_BEST_SCORE", "MSG_SHARE_MOMENT_CROWN", "MSG_SHARE_FRIEND_HIGH_SCORE", "MSG_SHARE_FRIEND_BEST_SCORE", "MSG_SHARE_FRIEND_CROWN", "MSG_friend_exceed", "MSG_heart_send" };
    public static string ToString(WXMsgTag tag)
    {
        int tg = (int)tag;
        if (tg < tagList.Length)
            return tagList[tg];
        else
            return null;
    }
}

/// <summary>
/// Filled by LitJson in onCheckUpdateResult, which maps JSON keys onto these field names.
/// </summary>
public class YYBUpdateInfo
{
    public int Result;
    public int ApkSize;
    public string NewFeatureDes;
    public int PathSize;
    public string DownloadUrl;
    public int UpdateMethod;     //是否强制更新（0表示非强制，1表示强制）
}

/// <summary>
/// Filled by LitJson in both download-progress handlers; its two values are passed straight to
/// onGetYYBProgress.
/// </summary>
public class YYBProgressInfo
{
    public int RecivedDataLen;
    public int TotleDataLen;
}

public class YYBStatusInfo
{
    public static int STATUS_CHECKUPDATE_FAILURE = 1;
    public static int STATUS_CHECKUPDATE_RESPONSE_IS_NULL = 2;
    /// <summary>
    /// Has no initializer and so is 0; onCheckUpdateResult logs an error for any other Result.
    /// </summary>
    public static int STATUS_OK;                                
}

/// <summary>
/// LitJson fills the instance fields State, ErrorCode and ErrorMsg from the download-state JSON.
/// </summary>
public class YYBStateInfo
{
    public static int DownloadSDKTaskState_WAITING = 1;
    public static int DownloadSDKTaskState_DOWNLOADING = 2;
    public static int DownloadSDKTaskState_PAUSED = 3;
    public static int DownloadSDKTaskState_SUCCEED = 4;
    public static int DownloadSDKTaskState_FAILED = 5;
    public static int DownloadSDKTaskState_DELETE = 6;
    public static int UN_INSTALLED = 1;
    public static int LOWWER_VERSION_INSTALLED = 2;
    /// <summary>
    /// Has no initializer and so is 0.
    /// </summary>
    public static int ALREADY_INSTALLED;

    public int State;
    public int ErrorCode;
    public string ErrorMsg;
}

/// <summary>
/// Mobile develop SDK
/// </summary>
public class MSDK : MonoBehaviour
{
    
    /// <summary>
    /// Result of CheckWakeupState: onWakeupNotify does nothing for None, returns to the login level
    /// for NeedRelogin and shows the account-choice popup for SelectUser.
    /// </summary>
    public enum WakeupState
    {
        None,
        SelectUser,
        NeedRelogin,
    }

    public const string QQAppid = "YOUR_QQ_APP_ID"; //测试
    /// <summary>
    /// Built as "G_" plus QQAppid; generateGamePf uses it for guest logins.
    /// </summary>
    public const string GuestAppid = "G_" + QQAppid; //游客
    public const string WXAppid = "YOUR_WX_APP_ID"; //测试

    /// <summary>
    /// Delegates invoked by the notify handlers after parsing; each call is skipped while its
    /// delegate is null.
    /// </summary>
    public LoginCallbackDelegate onLoginCallback;
    public ShareCallbackDelegate onShareCallback;
    public WakeupCallbackDelegate onWakeupCallback;							//唤醒拉起
    public RelationCallbackDelegate onRelationCallback;
    public LocationCallbackDelegate onLocationCallback;
    public GetLocationCallbackDelegate onGetLocationCallback;

    public HandleYYBInfo onGetYYBInfo;
    public HandleYYBProgress onGetYYBProgress;
    public HandleYYBState onGetYYBState;

    /// <summary>
    /// When true, OnApplicationPause does not re-login Weixin accounts on resume.
    /// </summary>
    public bool disableAutoRefreshToken;
    /// <summary>
    /// When true, login failures in the SDK-handled group are not passed to onLoginCallback.
    /// </summary>
    public bool enableInGameTokenCheck;

    /// <summary>
    /// Assigning null clears the stored record. For Weixin the pay token is always replaced by the
    /// access token.
    /// </summary>
    public LoginRetInfo loginRetInfo
    {
        get { return this._loginRetInfo; }
        set
        {
            this._loginRetInfo = value;
            if (this._loginRetInfo != null && this._loginRetInfo.platform == PlatformType.Weixin)
            {
                this._loginRetInfo.payToken = this._loginRetInfo.accessToken;
            }
        }
    }
	/// <summary>
	/// Besides this setter, getBufferWakeupInfo and onWakeupNotify also write the stored wakeup
	/// record.
	/// </summary>
	public WakeupRetInfo wakeupRetInfo {
		get {return this._wakeupInfo;}
        set { this._wakeupInfo = value; }
	}
    public LocationRetInfo locationInfo
    {
        get
        {
            return _LocationInfo;
        }
    }

    private LoginRetInfo _loginRetInfo = null;
    /// <summary>
    /// Realtime seconds of the last automatic Weixin refresh; starting at 0 means the first resume
    /// after 1800 seconds of run time can trigger one.
    /// </summary>
    private float lastRefreshTime = 0f;
    /// <summary>
    /// Assigned only in Instance, so HasInstance and IsInstanceExist report whether Instance has
    /// been read yet.
    /// </summary>
    private static MSDK g_MSDK = null;
    /// <summary>
    /// Cached game pf; it stays empty until generateGamePf runs with a login record.
    /// </summary>
    string gamePf = string.Empty;
    protected WakeupRetInfo _wakeupInfo;
    //ANDROID YYB
    private LocationRetInfo _LocationInfo;
   protected YYBUpdateInfo yybUpdateInfo;

   /// <summary>
   /// Semicolon-terminated channel IDs searched by useYYBUpdate; every entry, the last included,
   /// must end with ";" for the match to find it.
   /// </summary>
   private static string yybChannels = "73213123;2017;10000145;10000144;2002;10002483;2037;200000102;200000101;200000027;200000026;10002369;888889;2038;2088;200000009;";
    /// <summary>
    /// On first access creates a GameObject named "MSDKWrap" with a base MSDK component, and
    /// returns that same component afterwards.
    /// </summary>
    public static MSDK Instance
    {
        get
        {
            if (g_MSDK == null)
            {
                GameObject MSDKWrap = new GameObject("MSDKWrap");
                g_MSDK = MSDKWrap.AddComponent<MSDK>();

            }
            return g_MSDK;
        }
    }

    public static bool HasInstance()
    {
        return g_MSDK != null;
    }

    /// <summary>
    /// DontDestroyOnLoad keeps the wrapper and its stored login state alive across scene loads.
    /// </summary>
    private void Awake()
    {
        FFileLogger.Log("MSDK Awake");
        DontDestroyOnLoad(this.gameObject);
    }
    public static bool IsInstanceExist()
    {
        return g_MSDK != null;
    }

    /// <summary>
    /// The parsed result replaces _wakeupInfo only when it is non-null and its flag isn't -1000,
    /// the value LoginRetInfo.CreateFromJson uses for a failed parse. The parsed object is returned
    /// either way, and null comes back when the string is null or empty, as it always is with this
    /// class's getWakeupInfo_Inner.
    /// </summary>
    public virtual WakeupRetInfo getBufferWakeupInfo()
    {
        string wakeUpInfoStr = getWakeupInfo_Inner();
        FFileLogger.Log("MSDKAuthorize wakeUpInfoStr: " + wakeUpInfoStr);
        WakeupRetInfo wakeUpInfo = null;
        if (!string.IsNullOrEmpty(wakeUpInfoStr))
        {
            wakeUpInfo = WakeupRetInfo.CreateFromJson(wakeUpInfoStr);
            if (wakeUpInfo != null && wakeUpInfo.flag != (CallbackFlag)(-1000))
            {
                this._wakeupInfo = wakeUpInfo;
            }
        }
        return wakeUpInfo;
    }

    protected virtual string getWakeupInfo_Inner()
    {
        return null;
    }

    public virtual void loginQQ()
    {
        Debug.Log("LoginQQ in editor! Nothing happend~");
    }
    public virtual void loginWX()
    {
    }
    public virtual void loginGuest(LoginGuestType type = LoginGuestType.ToLoginGuest)
    {
    }
    public virtual void loginWithLocalInfo()
    {
    }
    /// <summary>
    /// Copies the SDK's stored login record into loginRetInfo after the inner call so the Weixin
    /// payToken rule in its setter applies; the inner call's result is returned. With this class's
    /// inner methods it returns false and clears loginRetInfo.
    /// </summary>
    public bool loginByWakeup(bool useWakeupAccount)
    {
        bool authorized = this.loginByWakeup_Inner(useWakeupAccount);
        this.loginRetInfo = this.getLoginRecord();
        return authorized;
    }

    public virtual bool loginByWakeup_Inner(bool useWakeupAccount)
    {
        return false;
    }
    public virtual void logout()
    {
        
    }

    public virtual void refreshToken()
    {
    }
    public virtual LoginRetInfo getLoginRecord()
    {
        return null;
    }
    public virtual bool getAccountInfo_QQ()
    {
        return false;
    }
    public virtual bool getAccountInfo_WX()
    {
        return false;
    }

    public virtual bool getFriendList_QQ()
    {
        return false;
    }

    public virtual bool getFriendList_WX()
    {
        return false;
    }

    public virtual bool getIsPlatformInstalled(int platform)
    {
        return false;
    }
    public virtual bool getLocationInfo()
    {
        return false;
    }
    public virtual void shareStructMsg_QQ(ShareTargetType scene, string title, string desc, string url, string imgPath)
    {
    }
    public virtual void sharePhoto_QQ(ShareTargetType scene, string imgPath)
    {
    }
    public virtual void shareMusic_QQ(ShareTargetType scene, string title, string desc, string musicUrl, string musicDataUrl, string imgUrl)
    {
    }

    public virtual void shareStructMsg_WX(ShareTargetType scene, string title, string desc, WXMsgTag msgTag, string imgPath, string extraMsg)
    {
    }

    public virtual void sharePhoto_WX(ShareTargetType scene, WXMsgTag msgTag, string imgPath, string extraMsg, WXShareMsgOper action)
    {
    }

    public virtual void shareMusic_WX(ShareTargetType scene, string title, string desc,string musicUrl, string musicDataUrl,WXMsgTag mediaTag, string imgPath, string extraMsg, WXShareMsgOper action)
    {
    }

	public virtual void shareToGameFriend_QQ(QQShareMsgOper act, string fopenid, string title, string desc, string targetUrl, string imgUrl, string preview, QQMsgTag msgTag, string extInfo)
    {
	}

    public virtual void shareToGameFriend_WX(string fopenid, string title, string desc, string mediaId, WXMsgTag msgTag, string extInfo, string extraInfoTofriend)
    {
	}

    public virtual void shareToGameCenter_WX(string fopenid, string title, string desc, WXMessage msg, WXButton button, string extraInfoToFriend)
    {

	}

    public virtual void shareWithUrl_WX(ShareTargetType scene, string title, string desc, string url, string midiaTag, string imgPath, string messageExt)
    {
    }
	
	/// <summary>
	/// Forwards content to feedback with the fixed game name "FenbeVo".
	/// </summary>
	public void feedbackWrap(string game, string content)
    {
        feedback("FenbeVo", content);
	}

    public virtual void feedback(string game, string content)
    {
    }

    public virtual void getNearbyPersonList()
    {
    }

    public virtual void cleanLocationInfo()
    {
    }

    public virtual string getChannelID()
    {
        return null;
    }

    public virtual string getRegisterChannelID()
    {
        return null;
    }

    public virtual string getPf()
    {
        return null;
    }
    public virtual string getPfKey()
    {
        return null;
    }

    /// <summary>
    /// The pf string is generated only while the cache is empty; with no login record it stays
    /// empty and is returned empty, so a call before login caches nothing.
    /// </summary>
    public virtual string getGamePf()
    {
        if (string.IsNullOrEmpty(this.gamePf))
        {
            this.generateGamePf();
        }
        FFileLogger.Log("GetGamePf: " + this.gamePf);
        return this.gamePf;
    }


    /// <summary>
    /// Builds seven "*"-separated fields: "-" plus the app ID for the login platform ("Null" for
    /// other platforms), "1", openid, "1", channel ID, pay zone ID and "0". Example: a QQHall login
    /// with openid ABC and channel 2002 gives "-" + QQAppid + "*1*ABC*1*2002*" + PayZoneID + "*0".
    /// Returns early without touching the cache when there is no login record.
    /// </summary>
    public virtual void generateGamePf()
    {
        if (this.loginRetInfo == null)
        {
            return;
        }

        LoginRetInfo info = this.loginRetInfo;
        this.gamePf = "-";
        if (info.platform == PlatformType.QQ || info.platform == PlatformType.QQHall)
        {
            this.gamePf += QQAppid;
        }
        else if (info.platform == PlatformType.Guest)
        {
            this.gamePf += GuestAppid;
        }
        else if (info.platform == PlatformType.Weixin)
        {
            this.gamePf += WXAppid;
        }
        else
        {
            this.gamePf += "Null";
        }
        this.gamePf += "*";
        {
            this.gamePf += "1";
        }
        this.gamePf += "*";
        this.gamePf += info.openid;
        this.gamePf += "*";
        this.gamePf += "1";
        this.gamePf += "*";
        this.gamePf += MSDK.Instance.getChannelID();
        this.gamePf += "*";
        this.gamePf += MidasMessage.PayZoneID;
        this.gamePf += "*";
        this.gamePf += "0";
        Debug.Log("generateGamePf: " + this.gamePf);
    }

    public virtual List<NoticeInfo> getNoticeData(NoticeType noticeType, string scene)
    {
        return null;
    }

    public virtual void openUrl(string url)
    {
    }

    public virtual int isYYBInstanlled()
    {
        return 0;
    }
    public virtual void checkNeedUpdate()
    {
    }
    /// <summary>
    /// Searches yybChannels for the channel ID followed by ";". Example: channel "2037" matches
    /// through "2037;"; a null or empty channel ID returns false without searching.
    /// </summary>
    public bool useYYBUpdate()
    {
        string channelID = getChannelID();
        if (!string.IsNullOrEmpty(channelID) && yybChannels.Contains(channelID + ";"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The callbacks are stored before starting so progress and state notifications raised during
    /// the update reach them.
    /// </summary>
    public void startYYBUpdate(HandleYYBProgress yybProgress, HandleYYBState yybState)
    {
        this.onGetYYBProgress = yybProgress;
        this.onGetYYBState = yybState;
        this._startYYBUpdate();
    }

    public virtual void _startYYBUpdate()
    {
    }

    #region 资讯简介打开




    public virtual void showQMI()
    {
        
    }
    public virtual void hideQMI()
    {
    }
    #endregion

    /// <summary>
    /// Guest records get payToken set to accessToken before anything else. Success-type flags store
    /// the record, rebuild the game pf and send a pay-related request, but only when openid and
    /// accessToken are both non-empty. Listed failure flags are marked as handled by the SDK,
    /// Guest_RegisterFailed restarts guest login and returns, and other flags log an error. Every
    /// path except Guest_RegisterFailed reaches onLoginCallback, unless enableInGameTokenCheck
    /// suppresses the SDK-handled failures.
    /// </summary>
    protected void onLoginNotify(string jsonStr)
    {
        FFileLogger.Log("onLoginNotify");
        LoginRetInfo RetInfo = LoginRetInfo.CreateFromJson(jsonStr);
        if (RetInfo.platform == PlatformType.Guest)
        {
            FFileLogger.Log("onLoginNotify guest, assgin paytoken");
            RetInfo.payToken = RetInfo.accessToken;
        }

        bool handleByMsdk = false;
        switch (RetInfo.flag)
        {
            // --- 成功 ---
            case CallbackFlag.WX_RefreshTokenSucc:
            case CallbackFlag.UrlLogin:
            case CallbackFlag.AccountRefreshed:
            case CallbackFlag.Success:
                // A success flag with a missing openid or access token is not stored, but the
                // record still goes to onLoginCallback below.
                if (string.IsNullOrEmpty(RetInfo.openid) || string.IsNullOrEmpty(RetInfo.accessToken))
                {
                    break;
                }
                else
                {
                    // Assigned through the property so a Weixin record's payToken becomes its
                    // access token before generateGamePf and the request below read it.
                    loginRetInfo = RetInfo;
                    generateGamePf();

                    //服务器支付相关(成功后 发送verify协议)
                    if (FGameRoot.Instance.gcpConnection != null)
                    {
                        protocol.CSPayRelatedReq msg = new protocol.CSPayRelatedReq();
                        msg.bType = 5;
                        // Each token field is filled only when non-empty, so an empty token leaves
                        // the message's default in place.
                        if (!string.IsNullOrEmpty(loginRetInfo.payToken))
                        {
                            msg.szPayToken = FTableMgr.StringToBytes(loginRetInfo.payToken);
                        }
                        if (!string.IsNullOrEmpty(loginRetInfo.accessToken))
                        {
                            msg.stReqInfo.szNotifyAccesstoken = FTableMgr.StringToBytes(loginRetInfo.accessToken);
                        }
                        int res = FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.CIMO_PROTOCOL.CSID_PAY_RELATED_REQ, msg);
                        FFileLogger.Log("onLoginNotify send notify data to svr : " + res);
                    }
                }

                break;

            // --- 失败 ---
            // 微信分支
            case CallbackFlag.WX_NotInstall:
            case CallbackFlag.WX_NotSupportApi:
            case CallbackFlag.WX_UserCancel:
            case CallbackFlag.WX_UserDeny:
            case CallbackFlag.WX_LoginFail:
            case CallbackFlag.WX_RefreshTokenFail:
            case CallbackFlag.WX_AccessTokenExpired:
            case CallbackFlag.WX_RefreshTokenExpired:

            // QQ分支
            case CallbackFlag.QQ_LoginFail:
            case CallbackFlag.QQ_NetworkErr:
            case CallbackFlag.QQ_NotInstall:
            case CallbackFlag.QQ_NotSupportApi:

            // 手机管家
            case CallbackFlag.NeedLogin:
            case CallbackFlag.LocalInvalid:
            case CallbackFlag.Error:

                
                // With enableInGameTokenCheck on, these flags never reach onLoginCallback.
                handleByMsdk = true;
                break;

            // Resets the stored guest account and immediately starts a new guest login; the failed
            // record is not passed to onLoginCallback.
            case CallbackFlag.Guest_RegisterFailed:
                //clear then register again
                loginGuest(LoginGuestType.ResetLoginGuest);
                loginGuest(LoginGuestType.ToLoginGuest);
                return;
            // Unlisted flags are logged as a failure but still reach onLoginCallback.
            default:
                Debug.LogError("Login failed!");
                break;
        }

        if (enableInGameTokenCheck && handleByMsdk)
        {
            return;
        }
        
        FFileLogger.Log("onLoginCallback is null ? : " + (onLoginCallback == null));
        if (onLoginCallback != null)
        {
            onLoginCallback(RetInfo);
        }

    }

    /// <summary>
    /// The share result always goes to onShareCallback when it is set. The switch only adds a
    /// warning log for the not-installed and unsupported-API flags of QQ and Weixin, which all jump
    /// to the WX_NotInstall case.
    /// </summary>
    protected void onShareNotify(string jsonStr)
    {
        FFileLogger.Log("onShareNotify " + jsonStr);
        ShareRetInfo retInfo = ShareRetInfo.CreateFromJson(jsonStr);
        switch (retInfo.flag)
        {
            case CallbackFlag.Success: ;
                break;
            
            case CallbackFlag.QQ_AccessTokenExpired: ;
                break;
                
            case CallbackFlag.WX_AccessTokenExpired: ;
                break;  
            
            case CallbackFlag.QQ_NotInstall:
                goto case CallbackFlag.WX_NotInstall;

            case CallbackFlag.QQ_NotSupportApi:
                goto case CallbackFlag.WX_NotInstall;

            case CallbackFlag.WX_NotInstall: 
                UnityEngine.Debug.LogWarning("应用未安装或需要更新！");
                break;

            case CallbackFlag.WX_NotSupportApi:
                goto case CallbackFlag.WX_NotInstall;

            default : ;
                break;
        }
        if (onShareCallback != null)
        {
            onShareCallback(retInfo);
        }
    }

    /// <summary>
    /// Only NeedLogin and NeedSelectAccount lead to an action; every other flag, success or not,
    /// yields None.
    /// </summary>
    public WakeupState CheckWakeupState(WakeupRetInfo wakeUpInfo)
    {
        switch (wakeUpInfo.flag)
        {
            case CallbackFlag.UrlLogin:
            case CallbackFlag.AccountRefreshed:
            case CallbackFlag.Success:
                return WakeupState.None;
            case CallbackFlag.NeedLogin:
                return WakeupState.NeedRelogin;
            case CallbackFlag.NeedSelectAccount:
                return WakeupState.SelectUser;
            default:
                return WakeupState.None;
        }
    }
    /// <summary>
    /// Stores the parsed wakeup record, acts on its state, then passes the same record to
    /// onWakeupCallback when it is set.
    /// </summary>
    protected void onWakeupNotify(string strRet)
    {
        FFileLogger.Log("onWakeupNotify " + strRet);
        this._wakeupInfo = WakeupRetInfo.CreateFromJson(strRet);

        WakeupState state = CheckWakeupState(this._wakeupInfo);

        switch (state)
        {
            case WakeupState.None:
                break;
            case WakeupState.NeedRelogin:
                FGameRoot.Instance.ExitToLevelLogin();
                break;
            case WakeupState.SelectUser:
                // The popup text ID depends on the current login platform: QQ and Weixin each have
                // their own message, and any other platform (QQHall included) or a missing login
                // keeps the default.
                string popMsg = FTableMgr.Instance.GetPopMsgStr(825);
                if (loginRetInfo != null && loginRetInfo.platform == PlatformType.QQ)
                {
                    popMsg = FTableMgr.Instance.GetPopMsgStr(932);
                }
                else if(loginRetInfo != null && loginRetInfo.platform == PlatformType.Weixin)
                {
					popMsg = FTableMgr.Instance.GetPopMsgStr(931);
                }
                //使用暴力换账号
                FPopMsgMgr.Instance.Show(popMsg, POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(826), CALLBACK_DIFF_ACCOUNT, FTableMgr.Instance.GetPopMsgStr(827), FTableMgr.Instance.GetPopMsgStr(828));
                break;
            default:
                break;
        }
        
        if (onWakeupCallback != null)
        {
            onWakeupCallback(this._wakeupInfo);
        }
        else
        {
        }

    }
    /// <summary>
    /// Handler for the account-switch popup. Confirming logs in with the wakeup account and leaves
    /// to the login level for a user switch, while declining only calls loginByWakeup(false); both
    /// refresh loginRetInfo through loginByWakeup.
    /// </summary>
    public void CALLBACK_DIFF_ACCOUNT(bool confirm)
    {
        if(confirm)
        {
            Instance.loginByWakeup(true);
            LoginRetInfo loginInfo = Instance.getLoginRecord();

            FGameRoot.Instance.ExitToLevelLoginForSwtichUser();
        }
        else
        {
            Instance.loginByWakeup(false);
        }
    }
    /// <summary>
    /// Ignores its argument and returns to the login level for either choice.
    /// </summary>
    public void CALLBACK_RETURNTO_LOGIN(bool confirm)
    {
        FGameRoot.Instance.ExitToLevelLogin();
    }

    protected void onRelationNotify(string jsonStr)
    {
        RelationRetInfo relationInfo = RelationRetInfo.CreateFromJson(jsonStr);
        if (onRelationCallback != null)
        {
            onRelationCallback(relationInfo);
        }
    }
    /// <summary>
    /// The parsed location is stored in _LocationInfo, readable through locationInfo, before
    /// onGetLocationCallback is invoked.
    /// </summary>
    protected void onLocationNotify(string jsonStr)
    {
        FFileLogger.Log("onLocationNotify: " + jsonStr);
        this._LocationInfo = LitJson.JsonMapper.ToObject<LocationRetInfo>(jsonStr);
        if (this.onGetLocationCallback != null)
        {
            this.onGetLocationCallback(this._LocationInfo);
        }
    }
    protected void onFeedbackNotify(string jsonStr)
    {
        
    }
    protected void onCrashNotify(string jsonStr)
    {
    }
    /// <summary>
    /// On resume (pause false), a Weixin login re-runs loginWithLocalInfo at most once per 1800
    /// realtime seconds. Example: resumes at 2000 s and 3000 s refresh only at 2000 s, and the next
    /// refresh needs a resume after 3800 s.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!this.disableAutoRefreshToken && !pause)
        {
            float currentTime = Time.realtimeSinceStartup;
            if (this.loginRetInfo != null && this.loginRetInfo.platform == PlatformType.Weixin && currentTime - this.lastRefreshTime > 1800f)
            {
                lastRefreshTime = currentTime;
                FFileLogger.Log("MSDK OnApplicationPause refresh token!");
                this.loginWithLocalInfo();
            }
        }
    }

    /// <summary>
    /// Stores the update info and forwards it only when a handler is set and parsing gave an
    /// object; a non-zero Result is logged as an error but still forwarded.
    /// </summary>
    protected void onCheckUpdateResult(string jsonStr)
    {
        FFileLogger.Log("onCheckUpdateResult: "+ jsonStr);
        this.yybUpdateInfo = LitJson.JsonMapper.ToObject<YYBUpdateInfo>(jsonStr);
        if (this.onGetYYBInfo != null && this.yybUpdateInfo != null)
        {
            if (this.yybUpdateInfo.Result != YYBStatusInfo.STATUS_OK)
            {
                FFileLogger.LogError("yyb check update result error: " + jsonStr);
            }
            this.onGetYYBInfo(this.yybUpdateInfo);
        }
    }

    /// <summary>
    /// Both progress handlers pass false as the first argument, while both state handlers pass
    /// true; nothing is parsed when no handler is set.
    /// </summary>
    protected void onDownloadAppProgress(string jsonStr)
    {
        if (this.onGetYYBProgress != null)
        {
            YYBProgressInfo progressInfo = LitJson.JsonMapper.ToObject<YYBProgressInfo>(jsonStr);
            if (progressInfo != null)
            {
                this.onGetYYBProgress(false, progressInfo.RecivedDataLen, progressInfo.TotleDataLen);
            }
        }
    }

    /// <summary>
    /// Hands State and ErrorCode to onGetYYBState; ErrorMsg is not forwarded, and nothing is parsed
    /// when no handler is set.
    /// </summary>
    protected void onDownloadAppState(string jsonStr)
    {
        FFileLogger.Log("onDownloadAppState: " + jsonStr);
        if (this.onGetYYBState != null)
        {
            YYBStateInfo stateInfo = LitJson.JsonMapper.ToObject<YYBStateInfo>(jsonStr);
            if (stateInfo != null)
            {
                this.onGetYYBState(true, stateInfo.State, stateInfo.ErrorCode);
            }
        }
    }

    /// <summary>
    /// Same handling as onDownloadAppProgress, feeding the same onGetYYBProgress delegate.
    /// </summary>
    protected void onDownloadYYBProgress(string jsonStr)
    {
        if (this.onGetYYBProgress != null)
        {
            YYBProgressInfo progressInfo = LitJson.JsonMapper.ToObject<YYBProgressInfo>(jsonStr);
            if (progressInfo != null)
            {
                this.onGetYYBProgress(false, progressInfo.RecivedDataLen, progressInfo.TotleDataLen);
            }
        }
    }

    /// <summary>
    /// Same handling as onDownloadAppState, feeding the same onGetYYBState delegate.
    /// </summary>
    protected void onDownloadYYBState(string jsonStr)
    {
        FFileLogger.Log("onDownloadYYBState: "+ jsonStr);
        if (this.onGetYYBState != null)
        {
            YYBStateInfo stateInfo = LitJson.JsonMapper.ToObject<YYBStateInfo>(jsonStr);
            if (stateInfo != null)
            {
                this.onGetYYBState(true, stateInfo.State, stateInfo.ErrorCode);
            }
        }
    }
}

public class MSDKUserInfo
{
    public string openId;
    public bool gender;
    public string nickName;
    public string picLargeUrl;
    public Texture picLarge;
    public bool isDownLoadPic;
}
