/*
 * iOS implementation of the GMSDK interface that calls C functions linked into the app binary.
 * Each override reaches one of the DllImport externs, either directly or through another method.
 * Shortcut methods first fix an ePlatform or ShareTargetScene value and cast it to int.
 * getLoginRecord receives JSON text and parses it into a GLoginRetInfo, and isPlatformInstalled
 * returns a native bool. This class also forwards loadPaymentOptions to native code.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GMSDK_IPHONE : GMSDK
{
	#region C Interface
	/// <summary>
	/// The "__Internal" name binds the extern to a symbol in the app's own statically linked code.
	/// Each name and parameter list here must therefore match a C function compiled into the iOS
	/// build.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void GSetKeys(string SDKAppKey, string pushAppKey, bool isSandbox);

	[DllImport ("__Internal")]
	public static extern string GGetLoginRecord();

	[DllImport ("__Internal")]
	public static extern void GLoginPlatform(int platform);

	[DllImport ("__Internal")]
	public static extern void GLogout();

	[DllImport ("__Internal")]
	public static extern void GBindGuestPlatform(int platform);

	[DllImport ("__Internal")]
	public static extern void GResetGuest();

	[DllImport ("__Internal")]
	public static extern void GSharePhotoWithPath(int scene, string imgPath, string mediaTag);

	[DllImport ("__Internal")]
	public static extern void GSharePhotoFBWithPath(int scene, string imgPath, string mediaTag);

    [DllImport("__Internal")]
    public static extern void GShareIconLinkWithPath(int scene, string imgPath, string mediaTag, string title, string desc);

    [DllImport("__Internal")]
    public static extern void GShareIconLinkToFB(string title, string msg, string byWhom, string tapUrl, string imgUrl);

    [DllImport("__Internal")]
    public static extern void GInviteFBFriend(string msg, string title);

    [DllImport("__Internal")]
    public static extern void GSendToFriendDirectly(string openID, string title, string msg, string imgUrl, string facebookObjectID);

    [DllImport("__Internal")]
    public static extern void GGetUserInfo(string accessToken);

    [DllImport("__Internal")]
    public static extern void GBuyItem(string productID);

    [DllImport("__Internal")]
    public static extern void GSendAppsFlyerEvent(string eventName, string value);

    [DllImport("__Internal")]
    public static extern void GSendAppsFlyerRichEvent(string eventName, string keyArr, string valueArr);

    /// <summary>
    /// The same 4-byte default bool marshalling applies to this return value: a nonzero native
    /// result reads as true.
    /// </summary>
    [DllImport("__Internal")]
    public static extern bool GIsPlatformInstalled(int platform);

    [DllImport("__Internal")]
    public static extern void GCopyToClipboard(string strToCopy);

    [DllImport("__Internal")]
    public static extern void GAddLocalNotification(string timestamp, string title, string msg);

    [DllImport("__Internal")]
    public static extern void GCancelAllLocalNotifications();

    /// <summary>
    /// This attribute applies to the declaration after the blank line, GLoadPaymentOptions.
    /// </summary>
    [DllImport("__Internal")]

    public static extern void GLoadPaymentOptions(int roleID, int serverID, string locale);
    #endregion
    public override void setSandbox()
    {
        setKeys(GMSDKLocalization.app_sdk_key_sandbox, GMSDKLocalization.push_app_key_sandbox, true);
    }
    public override void setProduction()
    {
        setKeys(GMSDKLocalization.app_sdk_key_production, GMSDKLocalization.push_app_key_production, false);
    }

    /// <summary>
    /// Shared by setSandbox and setProduction, which differ only in the key pair and the sandbox
    /// flag.
    /// </summary>
    void setKeys(string SDKAppKey, string pushAppKey, bool isSandbox)
    {
        GSetKeys(SDKAppKey, pushAppKey, isSandbox);
    }


    public override GLoginRetInfo getLoginRecord()
	{
		// GGetLoginRecord returns JSON text, which GLoginRetInfo.CreateFromJson turns into the
		// result object.
		GLoginRetInfo info = GLoginRetInfo.CreateFromJson(GGetLoginRecord ());
		return info;
	}

	public override void loginGuest()
	{
        // The login shortcuts cast the enum to int and call the native function directly, without
        // going through loginPlatform. Both paths send the same integer.
        GLoginPlatform((int)ePlatform.ePlatform_Guest);
	}

	public override void loginFB()
	{
		GLoginPlatform ((int)ePlatform.ePlatform_FB);
	}

	public override void loginGas()
	{
		GLoginPlatform ((int)ePlatform.ePlatform_GC);
	}

	public override void loginBT()
	{
		GLoginPlatform ((int)ePlatform.ePlatform_BT);
	}

	public override void loginPlatform(int platform)
	{
		GLoginPlatform (platform);
	}

	public override void logout()
	{
		GLogout ();
	}

	public override void bindGuestToGas()
	{
        // The binding shortcuts also cast an ePlatform member and call GBindGuestPlatform
        // directly.
        GBindGuestPlatform((int)ePlatform.ePlatform_GC);
	}

	public override void bindGuestToFB()
	{
		GBindGuestPlatform ((int)ePlatform.ePlatform_FB);
	}

	public override void bindGuestToBT()
	{
		GBindGuestPlatform ((int)ePlatform.ePlatform_BT);
	}

	public override void bindGusetPlatform(int platform)
	{
		GBindGuestPlatform (platform); 
	}

	public override void resetGuest()
	{
		GResetGuest ();
	}

	public override void sharePhotoToGasChatWithPath(string imgPath, string mediaTagName = "MediaTagUnset")
	{
        // Chat sharing fixes the scene to ShareTargetScene.BTChat and sends it as an int.
        sharePhotoWithPath(ShareTargetScene.BTChat, imgPath, mediaTagName);
	}

	public override void sharePhotoWithPath(ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
	{
		GSharePhotoWithPath ((int)scene, imgPath, mediaTagName);
	}

	public override void sharePhotoToFBWallWithPath (string imgPath, string mediaTagName = "MediaTagUnset")
	{
		// Wall sharing uses ShareTargetScene.BTBuzz with the FB-specific native function.
		sharePhotoFBWithPath (ShareTargetScene.BTBuzz, imgPath, mediaTagName);
	}

	public override void sharePhotoFBWithPath (ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
	{
		GSharePhotoFBWithPath ((int)scene,imgPath,mediaTagName);
	}

    public override void inviteGasFriendWithPath(string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
	{
        inviteFriendWithPath(ShareTargetScene.BTChat, imgPath, title, desc, mediaTagName);
	}

	public override void inviteFriendWithPath (ShareTargetScene scene, string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
	{
        // mediaTagName moves ahead of title and desc to match the native parameter order.
        GShareIconLinkWithPath((int)scene, imgPath, mediaTagName, title, desc);
	}

	public override void inviteFBFriend(string title, string msg, string byWhom, string tapUrl, string imgUrl)
	{
		GShareIconLinkToFB (title,msg,byWhom,tapUrl,imgUrl);
	}

	public override void sendFBRequest(string msg, string title)
    {
        GInviteFBFriend(msg, title);
	}

	public override void sendToFriendDirectly(string openID, string title, string msg, string imgUrl,string facebookObjectID)
	{
		GSendToFriendDirectly (openID, title, msg, imgUrl, facebookObjectID);
	}

	public override void getUserInfo (string accessToken)
	{
		GGetUserInfo (accessToken);
	}

	public override void buyItem (string productID)
	{
		GBuyItem (productID);
	}

    public override void sendAppsFlyerEvent(string eventName, string value)
    {
        GSendAppsFlyerEvent(eventName, value);
    }

    public override void sendAppsFlyerRichEvent(string eventName, string keyArr, string valueArr)
    {
        GSendAppsFlyerRichEvent(eventName, keyArr, valueArr);
    }

    public override bool isPlatformInstalled(int platform)
    {
        return GIsPlatformInstalled(platform);
    }

    public override void copyToClipboard(string strToCopy)
    {
        GCopyToClipboard(strToCopy);
    }

    public override void addLocalNotification(string timestamp, string title, string msg)
    {
        GAddLocalNotification(timestamp, title, msg);
    }

    public override void cancelAllLocalNotifications()
    {
        GCancelAllLocalNotifications();
    }

    public override void loadPaymentOptions(int roleID, int serverID, string locale)
    {
       // roleID, serverID and locale go straight to native code, and nothing is returned here.
       GLoadPaymentOptions(roleID, serverID, locale);
    }
}
