/*
 * Android implementation of the GMSDK interface. It forwards each call to a static method of one
 * Java wrapper class through Unity's JNI bridge. The bridge class object is created on first use
 * and reused by every later call. Shortcut methods such as loginGuest or bindGuestToFB only choose
 * an ePlatform or ShareTargetScene value, cast it to int and delegate to a general method. A few
 * calls return a bool or string directly, and getLoginRecord turns a returned Java object into a
 * GLoginRetInfo.
 */
using UnityEngine;

public class GMSDK_ANDROID : GMSDK
{
	AndroidJavaClass _gmsdkAndroidProxy;
	/// <summary>
	/// Resolved by class name on first access and cached in _gmsdkAndroidProxy. The name must match
	/// the Java wrapper packaged with the app, or resolution fails at runtime.
	/// </summary>
	AndroidJavaClass gmsdkAndroidProxy
	{
		get
		{
			if (_gmsdkAndroidProxy == null)
				_gmsdkAndroidProxy = new AndroidJavaClass("com.calsaria.gmsdkwrap.GMSDKWrapper");
			return _gmsdkAndroidProxy;
		}
	}

    /// <summary>
    /// Selects the sandbox key pair and passes true, while setProduction passes the production pair
    /// and false. Both go through setKeys, so the Java side always gets the same three-argument
    /// call.
    /// </summary>
    public override void setSandbox()
    {
        setKeys(GMSDKLocalization.app_sdk_key_sandbox, GMSDKLocalization.push_app_key_sandbox, true);
    }
    public override void setProduction()
    {
        setKeys(GMSDKLocalization.app_sdk_key_production, GMSDKLocalization.push_app_key_production, false);
    }

    void setKeys(string SDKAppKey, string pushAppKey, bool isSandbox)
	{
        // The Java static method is looked up by name and argument types at call time, so GSetKeys
        // must accept two strings and a boolean in this order.
        gmsdkAndroidProxy.CallStatic ("GSetKeys", SDKAppKey, pushAppKey, isSandbox);
	}

	public override GLoginRetInfo getLoginRecord()
	{
		// The Java side returns an object rather than a string. It is converted with
		// Util.AStringToCString before GLoginRetInfo.CreateFromJson parses it.
		AndroidJavaObject jsonObj = gmsdkAndroidProxy.CallStatic<AndroidJavaObject> ("GGetLoginRecord");
        return GLoginRetInfo.CreateFromJson (Util.AStringToCString(jsonObj));
	}

	public override void loginGuest()
	{
        // Each login shortcut casts an ePlatform member to int and reuses loginPlatform, so the
        // Java side only sees the integer code.
        loginPlatform((int)ePlatform.ePlatform_Guest);
	}

	public override void loginFB()
	{
        loginPlatform((int)ePlatform.ePlatform_FB);
	}

	public override void loginGas()
	{
        loginPlatform((int)ePlatform.ePlatform_GC);
	}

	public override void loginBT()
	{
        loginPlatform((int)ePlatform.ePlatform_BT);
	}

	public override void loginPlatform(int platform)
	{
        gmsdkAndroidProxy.CallStatic("GLoginPlatform", platform);
	}

	public override void logout()
	{
        gmsdkAndroidProxy.CallStatic("GLogout");
	}

	public override void bindGuestToGas()
	{
		// Binding follows the same pattern: the chosen platform is cast to int and passed to
		// bindGusetPlatform.
		bindGusetPlatform ((int)ePlatform.ePlatform_GC);
	}

	public override void bindGuestToFB()
	{
		bindGusetPlatform ((int)ePlatform.ePlatform_FB);
	}

	public override void bindGuestToBT()
	{
		bindGusetPlatform ((int)ePlatform.ePlatform_BT);
	}

	public override void bindGusetPlatform(int platform)
	{
		gmsdkAndroidProxy.CallStatic("GBindGuestPlatform", platform); 
	}

	public override void resetGuest()
	{
        gmsdkAndroidProxy.CallStatic ("GResetGuest");
	}

	/// <summary>
	/// Chat sharing fixes the scene to ShareTargetScene.BTChat, which reaches Java as an int.
	/// </summary>
	public override void sharePhotoToGasChatWithPath(string imgPath, string mediaTagName = "MediaTagUnset")
	{
        sharePhotoWithPath (ShareTargetScene.BTChat, imgPath, mediaTagName);
	}

	public override void sharePhotoWithPath(ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
	{
		gmsdkAndroidProxy.CallStatic ("GSharePhotoWithPath",(int)scene,imgPath,mediaTagName);
	}

	public override void sharePhotoToFBWallWithPath(string imgPath, string mediaTagName = "MediaTagUnset")
	{
        // Wall sharing uses ShareTargetScene.BTBuzz together with the FB-specific Java method.
        sharePhotoFBWithPath(ShareTargetScene.BTBuzz, imgPath, mediaTagName);
	}

	public override void sharePhotoFBWithPath (ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
	{
		gmsdkAndroidProxy.CallStatic ("GSharePhotoFBWithPath",(int)scene, imgPath, mediaTagName);
	}

    public override void inviteGasFriendWithPath(string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
	{
        inviteFriendWithPath(ShareTargetScene.BTChat, imgPath, title, desc, mediaTagName);
	}

	public override void inviteFriendWithPath (ShareTargetScene scene, string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
	{
		// The Java method receives mediaTagName before title and desc, which differs from the
		// order of this method's parameters.
		gmsdkAndroidProxy.CallStatic ("GShareIconLinkWithPath",(int)scene,imgPath,mediaTagName,title,desc);
	}

	public override void inviteFBFriend(string title, string msg, string byWhom, string tapUrl, string imgUrl)
	{
		gmsdkAndroidProxy.CallStatic ("GShareIconLinkToFB", title,msg,byWhom,tapUrl,imgUrl);
	}

	public override void sendFBRequest(string msg, string title)
	{
        gmsdkAndroidProxy.CallStatic("GInviteFBFriend", msg, title);
	}

	public override void sendToFriendDirectly(string openID, string title, string msg, string imgUrl,string facebookObjectID)
	{
		gmsdkAndroidProxy.CallStatic ("GSendToFriendDirectly", openID, title, msg, imgUrl, facebookObjectID);
	}

	public override void getUserInfo (string accessToken)
	{
		gmsdkAndroidProxy.CallStatic ("GGetUserInfo",accessToken);
	}

	public override void buyItem (string productID)
	{
		gmsdkAndroidProxy.CallStatic ("GBuyItem",productID);
	}

    public override void sendAppsFlyerEvent(string eventName, string value)
    {
        gmsdkAndroidProxy.CallStatic("GSendAppsFlyerEvent",eventName, value);
    }

    public override void sendAppsFlyerRichEvent(string eventName, string keyArr, string valueArr)
    {
        // keyArr and valueArr are single strings and are passed through unchanged.
        gmsdkAndroidProxy.CallStatic("GSendAppsFlyerRichEvent", eventName, keyArr, valueArr);
    }

    public override bool isPlatformInstalled(int platform)
    {
        // The Java result comes back synchronously on the calling thread, unlike the login and
        // share calls, which return nothing here.
        return gmsdkAndroidProxy.CallStatic<bool>("GIsPlatformInstalled",platform);
    }

    public override void copyToClipboard(string strToCopy)
    {
        gmsdkAndroidProxy.CallStatic("GCopyToClipboard", strToCopy);
    }

    public override void addLocalNotification(string timestamp, string title, string msg)
    {
        gmsdkAndroidProxy.CallStatic("GAddLocalNotification", timestamp, title, msg);
    }

    public override void cancelAllLocalNotifications()
    {
        gmsdkAndroidProxy.CallStatic("GCancelAllLocalNotifications");
    }

    public override void getBuildInfo()
    {
        // This Java method name has no leading G, unlike the other calls, and it must match
        // exactly. Nothing is returned to the caller.
        gmsdkAndroidProxy.CallStatic("GetBuildInfo");
    }

    public override bool isGooglePlayVersion()
    {
        return gmsdkAndroidProxy.CallStatic<bool>("GISGooglePlay");
    }

    public override bool isRootedOrJailbroken()
    {
        return gmsdkAndroidProxy.CallStatic<bool>("GIsRooted");
    }

    public override string getNewDownloadPathIfNecessary()
    {
        // Returns the Java string result with no further processing.
        return gmsdkAndroidProxy.CallStatic<string>("GGetNewDownloadPathIfNecessary");
    }

}
