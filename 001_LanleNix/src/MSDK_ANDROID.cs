/*
 * Implements the MSDK interface for Android by forwarding each call to a static method of a Java
 * wrapper class through Unity's JNI bridge. The class handle is created on first use and reused
 * afterwards. Calls that return text receive a Java object and convert it with
 * Util.AStringToCString; login records and notice lists are then parsed from JSON by LoginRetInfo
 * and NoticeInfo. Enums cross as ints, and message tags and share actions cross as strings made by
 * their helper classes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSDK_ANDROID:MSDK {

	private AndroidJavaClass _msdkAndroidProxy = null;
	private AndroidJavaClass msdkAndroidProxy {
		get {
			// Caching the AndroidJavaClass avoids looking up the Java class again on every call.
			if (_msdkAndroidProxy == null) {
				_msdkAndroidProxy = new AndroidJavaClass("com.tencent.msdkwrap.MSDKWrapper");
			}
			return _msdkAndroidProxy;
		}
	}
	
	protected override string getWakeupInfo_Inner() {
		 // The text comes back directly through CallStatic<string>, unlike the later getters,
		 // which fetch a Java object and convert it.
		 return msdkAndroidProxy.CallStatic<string>("GetWakeupJson");
	}

	public override void loginQQ() {
		msdkAndroidProxy.CallStatic("LoginQQ");
	}

	public override void loginWX() {
		msdkAndroidProxy.CallStatic("LoginWX");
	}

	public override void loginWithLocalInfo() {
		msdkAndroidProxy.CallStatic("Login");
	}

	public override bool loginByWakeup_Inner(bool useWakeupAccount) {
		return msdkAndroidProxy.CallStatic<bool>("LoginByWakeup", useWakeupAccount);
	}

	public override void logout() {
		msdkAndroidProxy.CallStatic("Logout");
	}

	public override void refreshToken() {
		msdkAndroidProxy.CallStatic("RefreshToken");
	}

	public override LoginRetInfo getLoginRecord() {
		// The record arrives as a Java object, is converted to text, and is then parsed into a
		// LoginRetInfo.
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetLoginRecord");
		return LoginRetInfo.CreateFromJson(Util.AStringToCString(jsonObj));
	}

	public override bool getAccountInfo_QQ() {
		// Passes on the Java method's boolean; MSDKUserMgr.SyncUserInfo ends the login step at
		// once when it is false.
		return msdkAndroidProxy.CallStatic<bool>("GetAccountInfo_QQ");
	}

	public override bool getAccountInfo_WX() {
		return msdkAndroidProxy.CallStatic<bool>("GetAccountInfo_WX");
	}

	public override bool getFriendList_QQ() {
		return msdkAndroidProxy.CallStatic<bool>("GetFriendList_QQ");
	}

	public override bool getFriendList_WX() {
		return msdkAndroidProxy.CallStatic<bool>("GetFriendList_WX");
	}

	//Plat: [0:ALL, 1:QQ, 2:WX].
	public override bool getIsPlatformInstalled(int platform) {
		return msdkAndroidProxy.CallStatic<bool>("GetIsPlatformInstalled", platform);
	}

	public override bool getLocationInfo() {
		return msdkAndroidProxy.CallStatic<bool>("GetLocationInfo");
	}

	public override void shareStructMsg_QQ(ShareTargetType scene, string title, string desc, string url, string imgUrl) {
		// The image URL's length is sent as an extra argument after the URL, so imgUrl must not be
		// null.
		msdkAndroidProxy.CallStatic("ShareStructMsg_QQ", (int)scene, title, desc, url, imgUrl, imgUrl.Length);
	}

	public override void sharePhoto_QQ(ShareTargetType scene, string imgPath) {
		msdkAndroidProxy.CallStatic("SharePhoto_QQ", (int)scene, imgPath);
	}

	public override void shareMusic_QQ (ShareTargetType scene, string title, string desc, string musicUrl, string musicDataUrl, string imgUrl) {
		msdkAndroidProxy.CallStatic("ShareMusic_QQ", (int)scene, title, desc, musicUrl, musicDataUrl, imgUrl);
	}

	public override void shareStructMsg_WX(ShareTargetType scene, string title, string desc, WXMsgTag msgTag, string imgPath, string extraMsg) {
		// The message tag goes as a string right after the scene and before the title, which
		// differs from this method's parameter order.
		msdkAndroidProxy.CallStatic("ShareStructMsg_WX", (int)scene, WXMsgTagHelper.ToString(msgTag), title, desc, imgPath, extraMsg);
	}

	public override void sharePhoto_WX(ShareTargetType scene, WXMsgTag msgTag, string imgPath, string extraMsg, WXShareMsgOper action) {
		msdkAndroidProxy.CallStatic("SharePhoto_WX", (int)scene, WXMsgTagHelper.ToString(msgTag), imgPath, extraMsg, WXShareMsgOperHelper.ToString(action));
	}

	public override void shareMusic_WX(ShareTargetType scene, string title, string desc, string musicUrl, string musicDataUrl, WXMsgTag msgTag, string imgPath, string extraMsg, WXShareMsgOper action) {
		msdkAndroidProxy.CallStatic("ShareMusic_WX", (int)scene, WXMsgTagHelper.ToString(msgTag), title, desc, musicUrl, musicDataUrl, imgPath, extraMsg, WXShareMsgOperHelper.ToString(action));
	}

	public override void shareToGameFriend_QQ(QQShareMsgOper act, string fopenid, string title, string desc, string targetUrl, string imgUrl, string preview, QQMsgTag msgTag, string extInfo) {
		 // The Java result is read as a bool and dropped, because this override returns nothing.
		 msdkAndroidProxy.CallStatic<bool>("ShareToGameFriend_QQ", (int)act, fopenid, title, desc, targetUrl, imgUrl, preview, QQMsgTagHelper.ToString(msgTag), extInfo);
	}

	public override void shareToGameFriend_WX(string fopenid, string title, string desc, string mediaId, WXMsgTag msgTag, string extInfo, string extraInfoTofriend) {
		 // Arguments follow the Java method's order, not this signature: the tag string first,
		 // then fopenid, with extInfo before extraInfoTofriend.
		 msdkAndroidProxy.CallStatic<bool>("ShareToGameFriend_WX", WXMsgTagHelper.ToString(msgTag), fopenid, title, desc, mediaId, extInfo, extraInfoTofriend);
	}

	public override void shareToGameCenter_WX(string fopenid, string title, string desc, WXMessage msg, WXButton button, string extraInfoToFriend) {
		// A missing message or button is sent as a null string instead of being serialized.
		string messageJsonStr = msg == null ? null : msg.ToJsonString();
		string buttonJsonStr = button == null ? null : button.ToJsonString();
		msdkAndroidProxy.CallStatic<bool>("ShareToGameCenter_WX", fopenid, title, desc, messageJsonStr, buttonJsonStr, extraInfoToFriend);
	}

	// WX Moments.
	public override void shareWithUrl_WX(ShareTargetType scene, string title, string desc, string url, string midiaTag, string imgPath, string messageExt) {
		msdkAndroidProxy.CallStatic("ShareWithUrl_WX", (int)scene, title, desc, url, midiaTag, imgPath, messageExt);
	}

	public override void feedback(string game, string content) {
		msdkAndroidProxy.CallStatic("Feedback", game, content);
	}

	public override void getNearbyPersonList() {
		msdkAndroidProxy.CallStatic("GetNearbyPersonList");
	}

	public override void cleanLocationInfo() {
		msdkAndroidProxy.CallStatic("CleanLocationInfo");
	}

	public override string getChannelID() {
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetChannelID");
		return Util.AStringToCString(jsonObj);
	}

	public override string getRegisterChannelID() {
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetRegisterChannelID");
		return Util.AStringToCString(jsonObj);
	}

	public override string getPf() {
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetPf");
		return Util.AStringToCString(jsonObj);
	}

	public override string getPfKey() {
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetPfKey");
		return Util.AStringToCString(jsonObj);
	}

	public override List<NoticeInfo> getNoticeData(NoticeType noticeType, string scene) {
		// If the text is not a JSON array, CreateListFromJson returns null; an array with bad
		// entries yields only the entries that parsed.
		AndroidJavaObject jsonObj = msdkAndroidProxy.CallStatic<AndroidJavaObject>("GetNoticeData", (int)noticeType, scene);
		return NoticeInfo.CreateListFromJson(Util.AStringToCString(jsonObj));
	}

	public override void openUrl(string url) {
		msdkAndroidProxy.CallStatic("OpenUrl", url);
	}

	public override int isYYBInstanlled() {
		// The raw int from the Java side is returned unchanged and is not interpreted here.
		return msdkAndroidProxy.CallStatic<int>("YYBIsInstalled");
	}
	
	public override void checkNeedUpdate() {
		//yyb
		try {
			// A native check runs only when nothing is cached or the cached result is not
			// STATUS_OK; otherwise the cached info goes straight to onGetYYBInfo without a JNI
			// call.
			if (yybUpdateInfo == null|| yybUpdateInfo.Result != YYBStatusInfo.STATUS_OK) {
				msdkAndroidProxy.CallStatic("YYBCheckNeedUpdate");
			}else {
				if (onGetYYBInfo != null) {
					onGetYYBInfo(yybUpdateInfo);
				}
			}
		}catch(System.Exception e) {
			// Exceptions from the JNI call are logged and swallowed, so the caller carries on.
			FFileLogger.LogError("checkNeedUpdate exception: " + e.Message);
		}
	}
	
	public override void _startYYBUpdate() {
		// Passes true as the single argument to the Java update method.
		msdkAndroidProxy.CallStatic("YYBStartUpdate", true);
	}
	
	public override void showQMI(){
		msdkAndroidProxy.CallStatic("ShowQMI");
	}
	
	public override void hideQMI(){
		msdkAndroidProxy.CallStatic("HideQMI");
	}
}
