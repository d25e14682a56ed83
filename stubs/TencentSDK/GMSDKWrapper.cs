// Stands in for the Java sign-in and billing SDK wrapper com.calsaria.gmsdkwrap.GMSDKWrapper that GMSDK_ANDROID calls: sign-in answers a local guest account with no network, billing answers unpaid, push and report calls are logged.
using System;
using UnityEngine;

namespace com.calsaria.gmsdkwrap
{
    /// <summary>
    /// Answers go back as the Java side sends them: a message (method name and JSON) to the game
    /// object "GMSDKWrap" that holds the game's GMSDK.
    /// </summary>
    public static class GMSDKWrapper
    {
        private const string RECEIVER = "GMSDKWrap";
        private const string RECORD_KEY = "GMSDKWrapper.loginRecord";
        private const string GUEST_KEY = "GMSDKWrapper.guestOpenID";

        // Result flags and platforms as the game's login, share and pay results read them.
        private const int FLAG_SUCC = 0;
        private const int FLAG_ERROR = -1;
        private const int FLAG_USER_CANCEL = 2002;
        private const int FLAG_NETWORK_ERROR = 2008;
        private const int PLATFORM_BT = 2;
        private const int PLATFORM_FB = 3;
        private const int PLATFORM_GUEST = 4;

        /// <summary>
        /// How long a guest token stays valid, in seconds.
        /// </summary>
        private const long TOKEN_LIFETIME = 30L * 24 * 3600;

        public static void GSetKeys(string sdkAppKey, string pushAppKey, bool isSandbox)
        {
            Debug.Log("[GMSDKWrapper] keys set, sandbox " + isSandbox);
        }

        /// <summary>
        /// The last successful login, or a failed result when there is none.
        /// </summary>
        public static string GGetLoginRecord()
        {
            string record = PlayerPrefs.GetString(RECORD_KEY, string.Empty);
            return record != string.Empty ? record : Result(FLAG_ERROR);
        }

        /// <summary>
        /// A guest signs in on this device: its open id is made once and kept, and each login gets
        /// a fresh token. Other platforms need their servers, so they answer a network error.
        /// </summary>
        public static void GLoginPlatform(int platform)
        {
            if (platform != PLATFORM_GUEST)
            {
                Send("onLoginNotify", Result(FLAG_NETWORK_ERROR));
                return;
            }
            string openID = PlayerPrefs.GetString(GUEST_KEY, string.Empty);
            if (openID == string.Empty)
            {
                openID = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(GUEST_KEY, openID);
            }
            long expiration = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TOKEN_LIFETIME;
            string record = "{\"flag\":" + FLAG_SUCC + ",\"flag_msg\":\"eFlag_Succ\",\"openID\":\"" + openID
                + "\",\"token\":\"" + Guid.NewGuid().ToString("N") + "\",\"expiration\":" + expiration
                + ",\"provider\":\"Guest\",\"platform\":" + PLATFORM_GUEST + "}";
            PlayerPrefs.SetString(RECORD_KEY, record);
            PlayerPrefs.Save();
            Send("onLoginNotify", record);
        }

        public static void GLogout()
        {
            PlayerPrefs.DeleteKey(RECORD_KEY);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Binding a guest to a platform account needs that platform's server.
        /// </summary>
        public static void GBindGuestPlatform(int platform)
        {
            Send("onLoginNotify", Result(FLAG_NETWORK_ERROR));
        }

        /// <summary>
        /// Forgets the guest, so the next guest login makes a new one.
        /// </summary>
        public static void GResetGuest()
        {
            PlayerPrefs.DeleteKey(GUEST_KEY);
            PlayerPrefs.DeleteKey(RECORD_KEY);
            PlayerPrefs.Save();
        }

        public static void GSharePhotoWithPath(int scene, string imgPath, string mediaTag)
        {
            ShareFailed("photo to scene " + scene, PLATFORM_BT);
        }

        public static void GSharePhotoFBWithPath(int scene, string imgPath, string mediaTag)
        {
            ShareFailed("photo to scene " + scene, PLATFORM_FB);
        }

        public static void GShareIconLinkWithPath(int scene, string imgPath, string mediaTag, string title, string desc)
        {
            ShareFailed("link to scene " + scene, PLATFORM_BT);
        }

        public static void GShareIconLinkToFB(string title, string msg, string byWhom, string tapUrl, string imgUrl)
        {
            ShareFailed("link " + tapUrl, PLATFORM_FB);
        }

        public static void GInviteFBFriend(string msg, string title)
        {
            ShareFailed("invite", PLATFORM_FB);
        }

        public static void GSendToFriendDirectly(string openID, string title, string msg, string imgUrl, string objectID)
        {
            ShareFailed("message to " + openID, PLATFORM_FB);
        }

        /// <summary>
        /// No platform profile is reachable; an empty answer makes the game use what it kept.
        /// </summary>
        public static void GGetUserInfo(string accessToken)
        {
            Send("onUserInfoNotify", string.Empty);
        }

        /// <summary>
        /// Nothing is charged: every purchase answers cancelled.
        /// </summary>
        public static void GBuyItem(string productID)
        {
            Debug.Log("[GMSDKWrapper] purchase of " + productID + " not paid");
            Send("onPaymentNotify", "{\"flag\":" + FLAG_USER_CANCEL + ",\"productID\":\"" + productID + "\"}");
        }

        public static void GSendAppsFlyerEvent(string eventName, string value)
        {
            Debug.Log("[GMSDKWrapper] report " + eventName + ": " + value);
        }

        public static void GSendAppsFlyerRichEvent(string eventName, string keys, string values)
        {
            Debug.Log("[GMSDKWrapper] report " + eventName + ": " + keys + " = " + values);
        }

        public static bool GIsPlatformInstalled(int platform)
        {
            return false;
        }

        public static void GCopyToClipboard(string text)
        {
            Debug.Log("[GMSDKWrapper] copy to clipboard: " + text);
        }

        public static void GAddLocalNotification(string timestamp, string title, string msg)
        {
            Debug.Log("[GMSDKWrapper] local notification at " + timestamp + ": " + title + " - " + msg);
        }

        public static void GCancelAllLocalNotifications()
        {
            Debug.Log("[GMSDKWrapper] local notifications cancelled");
        }

        /// <summary>
        /// Describes the machine the game runs on.
        /// </summary>
        public static void GetBuildInfo()
        {
            Send("onGetBuildInfoNotify", "{\"product\":\"" + Escape(SystemInfo.deviceModel) + "\",\"module\":\"" + Escape(SystemInfo.deviceModel)
                + "\",\"device\":\"" + Escape(SystemInfo.operatingSystem) + "\",\"hardWare\":\"" + Escape(SystemInfo.processorType) + "\"}");
        }

        public static bool GISGooglePlay()
        {
            return false;
        }

        public static bool GIsRooted()
        {
            return false;
        }

        /// <summary>
        /// Downloads stay in the game's own folder.
        /// </summary>
        public static string GGetNewDownloadPathIfNecessary()
        {
            return string.Empty;
        }

        /// <summary>
        /// A share answers with every field the game's share result reads: flag, platform, desc,
        /// source and status.
        /// </summary>
        private static void ShareFailed(string what, int platform)
        {
            string desc = "share " + what + " not sent: no network";
            Debug.Log("[GMSDKWrapper] " + desc);
            Send("onShareNotify", "{\"flag\":" + FLAG_NETWORK_ERROR + ",\"platform\":" + platform + ",\"desc\":\"" + Escape(desc)
                + "\",\"source\":\"\",\"status\":" + FLAG_ERROR + "}");
        }

        private static string Result(int flag)
        {
            return "{\"flag\":" + flag + "}";
        }

        private static string Escape(string text)
        {
            return text == null ? string.Empty : text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        private static void Send(string method, string json)
        {
            GameObject receiver = GameObject.Find(RECEIVER);
            if (receiver == null)
            {
                Debug.LogWarning("[GMSDKWrapper] no " + RECEIVER + " for " + method);
                return;
            }
            receiver.SendMessage(method, json, SendMessageOptions.DontRequireReceiver);
        }
    }
}
