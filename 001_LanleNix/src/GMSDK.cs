/*
 * Wraps the game's platform SDK behind one lazily created singleton that loads remote CDN settings
 * and routes login, share, user-info, payment and build-info results to delegate fields. Instance
 * builds a hidden, persistent GMSDK_ANDROID component, checks for a local cdn.json, picks the
 * environment saved in PlayerPrefs and starts loading publicv3 from the CDN.
 * LoadCDNInfoEndListener then fills cdnConfig, cdnStrings, cdnCrypt and the state flags, and calls
 * loadConfig to switch environment. The virtual action methods in this class produce fixed JSON
 * that passes through the same protected on...Notify handlers, which parse it and invoke the
 * matching callback. Because these base methods answer synchronously, assign the callback fields
 * before calling an action.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;


/*提供给开发者调用的对象*/
public class GMSDK : MonoBehaviour
{

	/// <summary>
	/// Static initializers copy these values once, when GMSDK is first initialized, so later
	/// assignments to the GMSDKLocalization fields do not show up here.
	/// </summary>
	public static string TSS_Appid_GC = GMSDKLocalization.TSS_Appid_GC;
	public static string TSS_Appid_BT = GMSDKLocalization.TSS_Appid_BT;
	public static string TSS_Appid_FB = GMSDKLocalization.TSS_Appid_FB;
	public static string TSS_Appid_Guest = GMSDKLocalization.TSS_Appid_Guest;

    /// <summary>
    /// Result delegates, each invoked only by its on...Notify handler; when one is null the handler
    /// just logs and the result is dropped.
    /// </summary>
    public GLoginCallbackDelegate onLoginCallback;
    public GShareCallbackDelegate onShareCallback;
    public GUserInfoCallbackDelegate onUserInfoCallback;
    public GPayCallbackDelegate onPaymengCallback;
    public GPaymentOptionsCallbackDelegate onPaymentOptionsCallback;

    /// <summary>
    /// Set by LoadCDNInfoEndListener.OnLoadFinished: cdnStrings comes straight from the downloaded
    /// config, and cdnCrypt is parsed from its decrypted cdnCrypt text and supplies
    /// cdnConfig.serverInfo.
    /// </summary>
    public cdnStrings cdnStrings;
    public cdnCrypt cdnCrypt;
    /// <summary>
    /// Set by checkLocalCDN when cdn.json exists; GMSDKUtility.logColor skips encrypting log text
    /// once this is true.
    /// </summary>
    public bool localCdnExists = false;
    public string localCdnPath = string.Empty;
    /// <summary>
    /// Held on the singleton so the listener given to CDNLoader stays referenced; each loadCDN call
    /// replaces it.
    /// </summary>
    private LoadCDNInfoEndListener _cdnListener;
    public int cdnConfigState = 0; // 0 - 未加载, 1 - 加载成功, -1 - 失败!
    /// <summary>
    /// Entry of the downloaded versions map for the local version; null until a load matches, and
    /// while it or its serverInfo is null loadConfig only cancels notifications.
    /// </summary>
    public GMSDKGameConfig cdnConfig;

    /// <summary>
    /// gasOnlyLogin is copied from the CDN only when GMSDKLocalization.GAS_ONLY_LOGIN is true;
    /// changeGPToAPK is copied whenever OnLoadFinished reaches its flag section.
    /// </summary>
    public bool gasOnlyLogin = false;
    public bool changeGPToAPK = false;
    /// <summary>
    /// Remains null until onGetBuildInfoNotify parses a non-empty result.
    /// </summary>
    public Dictionary<string, string> buildInfo = null;

	/// <summary>
	/// Starts at 1 and is replaced by the CDN value when OnLoadFinished reaches its flag section.
	/// </summary>
	public int channelState = 1;
    public string EmulatorNotice = "不支持模拟器用户!"; 
    private static GMSDK s_GMSDK = null;
    /// <summary>
    /// Creates the singleton on first access. s_GMSDK is assigned before the setup calls, so
    /// checkLocalCDN and the environment calls, which go back through Instance, receive the new
    /// object instead of recursing.
    /// </summary>
    public static GMSDK Instance
    {
        get
        {
            if (s_GMSDK == null)
            {
                // HideAndDontSave keeps the object out of the hierarchy and out of saved scenes;
                // the component is a GMSDK_ANDROID, so virtual calls dispatch to that type.
                s_GMSDK = new GameObject("GMSDKWrap") { hideFlags = HideFlags.HideAndDontSave }.AddComponent<GMSDK_ANDROID>();
                GMSDKUtility.logLime("GMSDK", "Instance", "initialize GMSDK_ANDROID");

                s_GMSDK.checkLocalCDN();
                // loadConfig writes GMSDK_PRODUCTION as 1 for sandbox and 0 for production, and
                // GetInt returns 0 for a missing key. A first launch therefore starts in
                // production, and later launches start in whichever environment the CDN last
                // chose.
                if (PlayerPrefs.GetInt("GMSDK_PRODUCTION") == 0)
                {
                    Instance.setProduction();
                }
                else
                {
                    Instance.setSandbox();
                }
                // 加载 publicv3.json
                s_GMSDK.loadCDN("publicv3");
            }
			return s_GMSDK;
        }
    }

    string userInfo = string.Empty;

    void Awake()
    {
        // Together with HideAndDontSave, keeps the singleton alive across scene loads so callbacks
        // still have a receiver.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Looks for cdn.json in persistentDataPath, or, when getNewDownloadPathIfNecessary returns a
    /// path, in that path's parent; for example "/a/dl" gives "/a/dl/../cdn.json". Only the file's
    /// existence is checked; the file is not read here.
    /// </summary>
    public void checkLocalCDN()
    {
        string localCdnConfig = UnityEngine.Application.persistentDataPath + "/";
        if (Instance.getNewDownloadPathIfNecessary () != string.Empty) {
            localCdnConfig = Instance.getNewDownloadPathIfNecessary () + "/../";
        }
        localCdnConfig = localCdnConfig + "cdn.json";
        // Logged with willEncrypt true, so the path is encrypted in the log unless localCdnExists
        // is already set.
        GMSDKUtility.logLime("GMSDK", "checkLocalCDN", "localConfig = " + localCdnConfig, true);

        if (File.Exists(localCdnConfig))
        {
            localCdnExists = true;
            localCdnPath = localCdnConfig;
        }
    }

    /// <summary>
    /// Requests GMSDK_FenbeVo.Instance.CDNUrl + serverIdentifier + ".json" through CDNLoader;
    /// "publicv3" yields "&lt;CDNUrl&gt;publicv3.json". The result arrives in OnLoadFinished or
    /// OnLoadFailed.
    /// </summary>
    public void loadCDN(string serverIdentifier)
    {
        s_GMSDK._cdnListener = new LoadCDNInfoEndListener();
        string fname = GMSDK_FenbeVo.Instance.CDNUrl + serverIdentifier + ".json";
        CDNLoader.Instance.Load(fname, s_GMSDK._cdnListener);
    }

    /// <summary>
    /// Receives the CDNLoader result and writes it into the singleton; in this class it is the only
    /// code that sets cdnConfigState, cdnConfig, cdnStrings and cdnCrypt.
    /// </summary>
    private class LoadCDNInfoEndListener : CDNLoader.ILoadListener
    {
        public LoadCDNInfoEndListener()
        {

        }

        public void OnLoadFinished(string wwwTxt)
        {
            GMSDKUtility.logLime("LoadCDNInfoEndListener", "OnLoadFinished", "wwwTxt = " + wwwTxt);
			JsonData data = JsonMapper.ToObject(wwwTxt);

			// The text must map to AllVersionsConfig with a versions map keyed by version string;
			// a failed parse sets state -1 but still reaches loadConfig at the end.
			AllVersionsConfig cdnConfig = JsonMapper.ToObject<AllVersionsConfig>(wwwTxt);
			if(cdnConfig == null || cdnConfig.versions == null)
			{
				GMSDKUtility.logAqua("LoadCDNInfoEndListener", "OnLoadFinished", "Failed to load cdn setting JsonMapper.ToObject Error!!!" + string.Format("modelTxt:{0}",wwwTxt));
				GMSDK.Instance.cdnConfigState = -1;
			}
			else
			{
				// Only the entry for the exact local version string is used, so a local version
				// "1.2.0" needs a key "1.2.0". A missing key sets state -1, but processing
				// continues and cdnStrings, cdnCrypt and the flags are still applied.
				string localVersion = FVersionManager.Instance.LocalVersion.ToString();
				GMSDKGameConfig gConfig = null;
				if(cdnConfig.versions.ContainsKey(localVersion))
				{
					gConfig = cdnConfig.versions[localVersion];
					GMSDKUtility.logLime("LoadCDNInfoEndListener", "OnLoadFinished", "加载配置成功");
					GMSDK.Instance.cdnConfigState = 1;
					GMSDK.Instance.cdnConfig = gConfig;
				}
				else
				{
					GMSDKUtility.logAqua("LoadCDNInfoEndListener", "OnLoadFinished", "Failed to load current version cfg " + string.Format("ver: {0}",localVersion));
					GMSDK.Instance.cdnConfigState = -1;
				}

				// 赋值前端固定值
				GMSDK.Instance.cdnStrings = cdnConfig.cdnStrings;

				string cryptStr = cdnConfig.cdnCrypt;
				// cryptStr 含有 BASE64 可打印字符, 所以跟前端的解码有差异. 请配合前端使用 C# Android 的加解密方式. 
				// 请勿修改此行!
				cryptStr = GAES.Decrypt(cryptStr, "YOUR_CDN_AES_KEY");
				GMSDK.Instance.cdnCrypt = JsonMapper.ToObject<cdnCrypt>(cryptStr);
				// Both early returns in this block skip the channel flags, the GPU check and
				// loadConfig. The environment is left as Instance set it, and notifications are
				// not cancelled.
				if (GMSDK.Instance.cdnCrypt == null) {
					GMSDKUtility.logAqua ("LoadCDNInfoEndListener", "OnLoadFinished", "序列化cdnCrypt失败!!!");
					GMSDK.Instance.cdnConfigState = -1;
					return;
				} else if (GMSDK.Instance.cdnConfig != null) {
					// serverInfo is looked up by the version entry's serverType; on a first load
					// with no version match, cdnConfig is still null and this lookup is skipped.
					if (GMSDK.Instance.cdnCrypt.servers.ContainsKey(GMSDK.Instance.cdnConfig.serverType)) {
						GMSDK.Instance.cdnConfig.serverInfo = GMSDK.Instance.cdnCrypt.servers [GMSDK.Instance.cdnConfig.serverType];
					} else {
						GMSDKUtility.logAqua ("LoadCDNInfoEndListener", "OnLoadFinished", "未能找到服务器信息!!!" + string.Format ("serverType:{0}", GMSDK.Instance.cdnConfig.serverType));
						GMSDK.Instance.cdnConfigState = -1;
						return;
					}
				}
                // 赋值前端美术控制
				GMSDK.Instance.channelState = cdnConfig.channelState;
				GMSDK.Instance.changeGPToAPK = cdnConfig.changeGPToAPK;
				// Without the GMSDKLocalization switch, gasOnlyLogin keeps its false default
				// whatever the CDN says.
				if (GMSDKLocalization.GAS_ONLY_LOGIN) {
                    GMSDK.Instance.gasOnlyLogin = cdnConfig.gasOnlyLogin;
                }

                // 执行前端某些业务逻辑
                // 更新关闭特效的GPU列表
                // 遍历 GPU 列表
                if (!string.IsNullOrEmpty(GMSDK.Instance.cdnStrings.unknownGPUList))
                {
                    // Splits on GBuildInfo.gSeperators and compares each entry with the lowercased
                    // graphics device name, so entries must be written in lowercase. Any exact
                    // match lowers the graphics level to MIDDLE.
                    string[] items = GMSDK.Instance.cdnStrings.unknownGPUList.Split(GBuildInfo.gSeperators, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < items.Length; ++i)
                    {
                        if (items[i].Equals(SystemInfo.graphicsDeviceName.ToLower()))
                        {
                            FSystemSetting.SetGraphicLevel(EGraphicLevel.MIDDLE);
                        }
                    }                    
                }
            }

            
            // Reached after every outcome that does not return early, including the parse-failure
            // and version-miss cases.
            loadConfig();
        }

        /// <summary>
        /// Marks the load as failed and still calls loadConfig, which only cancels notifications
        /// unless an earlier load left cdnConfig and serverInfo set.
        /// </summary>
        public void OnLoadFailed()
        {
            GMSDKUtility.logAqua("LoadCDNInfoEndListener", "OnLoadFailed", "called");
            GMSDK.Instance.cdnConfigState = -1;
            loadConfig();
        }

        /// <summary>
        /// Applies the chosen server entry: sets the review flag, switches environment and saves it
        /// for the next launch. Notifications are cancelled on both paths.
        /// </summary>
        void loadConfig()
        {
            if (GMSDK.Instance.cdnConfig == null || GMSDK.Instance.cdnConfig.serverInfo == null)
            {
                GMSDK.s_GMSDK.cancelAllLocalNotifications();
                return;
            }
            // 控制苹果审核
            FGlobalMiscData.Instance.isAppleReview = GMSDK.Instance.cdnConfig.serverInfo.isAppleReview;
            if (GMSDK.Instance.cdnConfig.serverInfo.isSandbox)
            {
                GMSDK.Instance.setSandbox();
            }
            else
            {
                GMSDK.Instance.setProduction();
            }
            // Convert.ToInt32 turns true into 1 and false into 0, the values Instance reads back
            // at startup.
            PlayerPrefs.SetInt("GMSDK_PRODUCTION", Convert.ToInt32(GMSDK.Instance.cdnConfig.serverInfo.isSandbox));

            GMSDK.s_GMSDK.cancelAllLocalNotifications();
        }
    }

    #region 外部函数调用

    /// <summary>
    /// No-ops in this class; Instance and loadConfig call them on the object's runtime type.
    /// </summary>
    virtual public void setSandbox()
    {

    }

    virtual public void setProduction()
    {

    }

    /// <summary>
    /// Returns an empty record in this class.
    /// </summary>
    virtual public GLoginRetInfo getLoginRecord()
    {
        GLoginRetInfo result = new GLoginRetInfo();
        return result;
    }


    /// <summary>
    /// Each login wrapper just passes its ePlatform number to loginPlatform.
    /// </summary>
    virtual public void loginGuest()
    {
        loginPlatform((int)ePlatform.ePlatform_Guest);
    }

    virtual public void loginFB()
    {
        loginPlatform((int)ePlatform.ePlatform_FB);
    }

    virtual public void loginGas()
    {
        loginPlatform((int)ePlatform.ePlatform_GC);
    }

    virtual public void loginBT()
    {
        loginPlatform((int)ePlatform.ePlatform_BT);
    }

    /// <summary>
    /// When PlayerPrefs KGMSDKHelper is 1, login goes through GMSDKHelper with onLoginNotify as its
    /// callback. GMSDK_PRODUCTION 0 selects the production key and false; any other value selects
    /// the sandbox key and true. Otherwise fixed JSON for the requested platform goes to
    /// onLoginNotify at once, and unknown platform numbers get the platform 0 record.
    /// </summary>
    virtual public void loginPlatform(int platform)
    {
        string jsonStr = string.Empty;
        if (PlayerPrefs.GetInt("KGMSDKHelper") == 1)
        {
            if (PlayerPrefs.GetInt("GMSDK_PRODUCTION") == 0)
            {
                GMSDKHelper.Instance.setEnvironment(GMSDKLocalization.app_sdk_key_production, GMSDKLocalization.app_id, false);
            }
            else
            {
                GMSDKHelper.Instance.setEnvironment(GMSDKLocalization.app_sdk_key_sandbox, GMSDKLocalization.app_id, true);
            }
            GMSDKHelper.Instance.login(new GMSDKHelper.ResponseCallBack(onLoginNotify));
        }
        else
        {
            // developer code: 开发测试数据
            switch (platform)
            {
                case (int)ePlatform.ePlatform_Guest:
                    jsonStr = "{\"expiration\":1434687854,\"openID\":\"d5224b094c36c35c8e7be1cd7cee4513\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Guest\",\"platform\":4}";
                    break;
                case (int)ePlatform.ePlatform_GC:
                    jsonStr = "{\"expiration\":1434084902,\"openID\":\"4696862c135b5fb6a7b3f201e36f9354\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Calsaria\",\"platform\":1}";
                    // GC and FB also store userInfo JSON that a later getUserInfo returns; Guest
                    // and BT leave the previous value, which is empty until set.
                    userInfo = "{\"nickName\":\"test_user_1\",\"openID\":\"4696862c135b5fb6a7b3f201e36f9354\",\"gender\":2,\"iconURL\":\"http://cdn.game.example/static/images/avatars/default.jpg\"}";
                    break;
                case (int)ePlatform.ePlatform_FB:
                    jsonStr = "{\"expiration\":1434179248,\"openID\":\"8d44eb3c84df62e1c3830fc0396065d4\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Facebook\",\"platform\":3}";
                    userInfo = "{\"nickName\":\"FB_User\",\"openID\":\"8d44eb3c84df62e1c3830fc0396065d4\",\"gender\":2,\"iconURL\":\"http://cdn.game.example/static/images/avatars/fb_user.jpg\"}";
                    break;
                case (int)ePlatform.ePlatform_BT:
                    jsonStr = "{\"expiration\":1433221741,\"openID\":\"17ec0b56a72ed415a816d5ced0a20511\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Guest\",\"platform\":2}";
                    break;
                default:
                    jsonStr = "{\"expiration\":1433221741,\"openID\":\"17ec0b56a72ed415a816d5ced0a20512\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Guest\",\"platform\":0}";
                    break;
            }
            onLoginNotify(jsonStr);
        }
    }

    virtual public void logout()
    {
    }

    virtual public void bindGuestToGas()
    {
        bindGusetPlatform((int)ePlatform.ePlatform_GC);
    }

    virtual public void bindGuestToFB()
    {
        bindGusetPlatform((int)ePlatform.ePlatform_FB);
    }

    virtual public void bindGuestToBT()
    {
        bindGusetPlatform((int)ePlatform.ePlatform_BT);
    }

    /// <summary>
    /// Feeds fixed login JSON into onLoginNotify rather than onGuestBindNotify, so a bind reaches
    /// callers as a login result. In the GC case the second jsonStr and userInfo pair replaces the
    /// first.
    /// </summary>
    virtual public void bindGusetPlatform(int platform)
    {
        //developer code: 开发测试数据
        string jsonStr = string.Empty;

        switch (platform)
        {
            case (int)ePlatform.ePlatform_GC:
                jsonStr = "{\"expiration\":1434697436,\"openID\":\"e549c99941dc0ce1ab7e0c4579d7a81d\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Calsaria\",\"platform\":1}";
                userInfo = "{\"nickName\":\"test_user_2\",\"openID\":\"e549c99941dc0ce1ab7e0c4579d7a81d\",\"gender\":2,\"iconURL\":\"http://cdn.game.example/static/images/avatars/default.jpg\"}";
                jsonStr = "{\"expiration\":1434697436,\"openID\":\"2ee15358d81f70857484f3387d74742c\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Calsaria\",\"platform\":1}";
                userInfo = "{\"nickName\":\"test_user_3\",\"openID\":\"2ee15358d81f70857484f3387d74742c\",\"gender\":2,\"iconURL\":\"http://cdn.game.example/static/images/avatars/default.jpg\"}";
                break;
            case (int)ePlatform.ePlatform_FB:
                jsonStr = "{\"expiration\":1434179248,\"openID\":\"8d44eb3c84df62e1c3830fc0396065d4\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Facebook\",\"platform\":3}";
                userInfo = "{\"nickName\":\"FB_User\",\"openID\":\"8d44eb3c84df62e1c3830fc0396065d4\",\"gender\":2,\"iconURL\":\"http://cdn.game.example/static/images/avatars/fb_user.jpg\"}";
                break;
            case (int)ePlatform.ePlatform_BT:
                jsonStr = "{\"expiration\":1433221741,\"openID\":\"17ec0b56a72ed415a816d5ced0a20511\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Guest\",\"platform\":2}";
                break;
            default:
                jsonStr = "{\"expiration\":1433221741,\"openID\":\"17ec0b56a72ed415a816d5ced0a20512\",\"flag_msg\":\"eFlag_Succ\",\"token\":\"YOUR_TEST_TOKEN\",\"flag\":0,\"provider\":\"Guest\",\"platform\":0}";
                break;
        }

        onLoginNotify(jsonStr);
    }

    // 游客账号重置
    virtual public void resetGuest()
    {
    }

    /// <summary>
    /// Share and invite wrappers choose a ShareTargetScene and forward; the base targets ignore
    /// their arguments and report a fixed result through onShareNotify.
    /// </summary>
    virtual public void sharePhotoToGasChatWithPath(string imgPath, string mediaTagName = "MediaTagUnset")
    {
        sharePhotoWithPath(ShareTargetScene.BTChat, imgPath, mediaTagName);
    }

    virtual public void sharePhotoWithPath(ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
    {
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        onShareNotify(jsonStr);
  	}

    virtual public void sharePhotoToFBWallWithPath(string imgPath, string mediaTagName = "MediaTagUnset")
    {
        sharePhotoFBWithPath(ShareTargetScene.BTBuzz, imgPath, mediaTagName);
    }

    /// <summary>
    /// The second assignment replaces the first, so this base version reports a failed share with
    /// flag 2000.
    /// </summary>
    virtual public void sharePhotoFBWithPath(ShareTargetScene scene, string imgPath, string mediaTagName = "MediaTagUnset")
    {
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        jsonStr = "{\"flag_msg\":\"eFlag_Failed\",\"desc\":\"desc\",\"flag\":2000,\"platform\":4}";
        onShareNotify(jsonStr);
    }

    virtual public void inviteGasFriendWithPath(string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
    {
        inviteFriendWithPath(ShareTargetScene.BTChat, imgPath, title, desc, mediaTagName);
    }

    virtual public void inviteFriendWithPath(ShareTargetScene scene, string imgPath, string title, string desc, string mediaTagName = "MediaTagUnset")
    {
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        onShareNotify(jsonStr);
    }

    virtual public void inviteFBFriend(string title, string msg, string byWhom, string tapUrl, string imgUrl)
    {
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        onShareNotify(jsonStr);
    }

    virtual public void sendFBRequest(string msg, string title){
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        onShareNotify(jsonStr);
    }

    virtual public void sendToFriendDirectly(string openID, string title, string msg, string imgUrl, string facebookObjectID){
        //developer code: 开发测试数据
        string jsonStr = string.Empty;
        jsonStr = "{\"flag_msg\":\"eFlag_Succ\",\"desc\":\"desc\",\"flag\":0,\"platform\":4}";
        onShareNotify(jsonStr);
    }

    /// <summary>
    /// Ignores the token and passes on the userInfo text left by the last login or bind; an empty
    /// value makes onUserInfoNotify fall back to the cached profile.
    /// </summary>
    virtual public void getUserInfo(string accessToken)
    {
        //developer code: 开发测试数据
        onUserInfoNotify(userInfo);
    }

    /// <summary>
    /// Reports the same purchase record whatever productID is given.
    /// </summary>
    virtual public void buyItem(string productID)
    {
        //developer code: 开发测试数据
        string jsonStr = "{\"productID\":\"ak47tw.diamond.1\",\"transactionID\":\"17ec0b56a72ed415a816d5ced0a20512\",\"pointAmount\":100,\"roleID\":1,\"flag\":0,\"serverID\":1,\"quantity\":1,\"varItem\":\"varItem\"}";
        onPaymentNotify(jsonStr);
    }

    virtual public void sendAppsFlyerEvent(string eventName, string value){
    }

    virtual public void sendAppsFlyerRichEvent(string eventName, string keyArr, string valueArr){
    }

    /// <summary>
    /// Base answer is true for every platform.
    /// </summary>
    virtual public bool isPlatformInstalled(int platform)
    {
        return true;
    }

    /// <summary>
    /// Copies through Unity's TextEditor: after its content is set and selected, Copy puts the text
    /// on the system clipboard.
    /// </summary>
    virtual public void copyToClipboard(string strToCopy)
    {
        TextEditor textEditor = new TextEditor();
        textEditor.content = new GUIContent(strToCopy);
        textEditor.SelectAll();
        textEditor.Copy();
    }

    virtual public void addLocalNotification(string timestamp, string title, string msg)
    {
    }

    virtual public void cancelAllLocalNotifications()
    {
    }

    /// <summary>
    /// The base version has no options and sends eFlag_Error straight to the callback, bypassing
    /// onLoadPaymentOptionsNotify.
    /// </summary>
    virtual public void loadPaymentOptions(int roleID, int serverID, string locale)
    {
        GPaymentOptionRetInfo gp = new GPaymentOptionRetInfo();
        gp.flag = eFlag.eFlag_Error;
        if (onPaymentOptionsCallback != null)
        {
            onPaymentOptionsCallback(gp);
        }
        else
        {
            GMSDKUtility.logAqua("GMSDK", "loadPaymentOptions", "onPaymentOptionsCallback没有设置");
        }
    }

	virtual public bool isGooglePlayVersion()
	{
		return true;
	}

    virtual public bool isRootedOrJailbroken()
    {
        return true;
    }

	/// <summary>
	/// Empty means no separate download path, so checkLocalCDN uses persistentDataPath.
	/// </summary>
	virtual public string getNewDownloadPathIfNecessary()
	{
		return string.Empty;
	}

    /// <summary>
    /// Delivers fixed device JSON through onGetBuildInfoNotify, which fills buildInfo.
    /// </summary>
    virtual public void getBuildInfo()
    {
        string str = string.Empty;
        str = "{\"product\":\"shamu\",\"module\":\"Nexus 6\",\"manufacturer\":\"motorola\",\"brand\":\"google\",\"device\":\"shamu\",\"hardWare\":\"shamu\",\"serial\":\"test_serial\",\"wifiMac\":\"00:00:00:00:00:00\",\"imei\":\"000000000000000\"}";
        onGetBuildInfoNotify(str);
    }


    #endregion

    #region 执行返回结果

    /// <summary>
    /// Parses the login JSON and, only on success, sends a "login" rich event whose key list and
    /// value list are comma-joined in matching order, e.g. keys "open id,event_value_1" with values
    /// "&lt;openID&gt;,guest login". An unlisted platform sends an empty label. The callback
    /// receives the result whatever its flag, so callers check it themselves.
    /// </summary>
    protected void onLoginNotify(string jsonStr)
    {
        GMSDKUtility.logLime("GMSDK", "onLoginNotify", jsonStr);
        GLoginRetInfo gl = GLoginRetInfo.CreateFromJson(jsonStr);
        if (gl.flag == eFlag.eFlag_Succ)
        {
            string typeStr = string.Empty;
            switch (gl.platform)
            {
                case ePlatform.ePlatform_FB:
                    typeStr = "facebook login";
                    break;
                case ePlatform.ePlatform_BT:
                    typeStr = "beetalk login";
                    break;
                case ePlatform.ePlatform_GC:
                    typeStr = "calsaria login";
                    break;
                case ePlatform.ePlatform_Guest:
                    typeStr = "guest login";
                    break;
            }
            sendAppsFlyerRichEvent("login", "open id,event_value_1", gl.openID + "," + typeStr);
        }

        if (onLoginCallback != null)
        {
            onLoginCallback(gl);
        }
        else
        {
            GMSDKUtility.logLime("GMSDK", "onLoginNotify", "onLoginCallback is null");
        }
    }

    protected void onGuestBindNotify(string jsonNewLogin)
    {
        GMSDKUtility.logLime("GMSDK", "onGuestBindNotify", "newLogin: " + jsonNewLogin);
        GLoginRetInfo newLogin = GLoginRetInfo.CreateFromJson(jsonNewLogin);
        GLoginRetInfo oldLogin = getLoginRecord();
    }

    protected void onShareNotify(string jsonStr)
    {
        GMSDKUtility.logLime("GMSDK", "onShareNotify", jsonStr);
        GShareRetInfo shareInfo = GShareRetInfo.CreateFromJson(jsonStr);

        if (onShareCallback != null)
        {
            onShareCallback(shareInfo);
        }
        else
        {
            GMSDKUtility.logLime("GMSDK", "onShareNotify", "onShareCallback is null");
        }
    }

    /// <summary>
    /// Only an exactly empty argument means "use local data". The profile cached under G_USER_INFO
    /// is reused if its openId matches the current MSDK login; otherwise it is reset to that openid
    /// with gender 0, a default nickname and no picture. With no cache, the same default is built.
    /// Any other argument, null included, is parsed and cached.
    /// </summary>
    protected void onUserInfoNotify(string jsonStr)
    {
        GMSDKUserInfo userInfo = null;
        // 如果不传内容, 以本地为主!
        if (string.Empty == jsonStr)
        {
            jsonStr = PlayerPrefs.GetString("G_USER_INFO");
            if(string.Empty != jsonStr)
            {
                userInfo = GMSDKUserInfo.CreateFromJson(jsonStr);
                if(userInfo.openId != MSDK.Instance.loginRetInfo.openid)
                {
                    userInfo.picURL = string.Empty;
                    userInfo.openId = MSDK.Instance.loginRetInfo.openid;
                    userInfo.gender = 0;
                    userInfo.nickName = "雷霆隊長";
                }
            }
            else
            {
                userInfo = new GMSDKUserInfo();
                userInfo.openId = MSDK.Instance.loginRetInfo.openid;
                userInfo.gender = 0;
                userInfo.nickName = "雷霆隊長";
                userInfo.picURL = string.Empty;
            }
        }
        else // 平台的值!
        {
            userInfo = GMSDKUserInfo.CreateFromJson(jsonStr);
            // Cached so a later empty call can reuse this profile.
            PlayerPrefs.SetString("G_USER_INFO", jsonStr);
        }

        if (onUserInfoCallback != null)
        {
            onUserInfoCallback(userInfo);
        }
        else
        {
            GMSDKUtility.logAqua("GMSDK", "onUserInfoNotify", "onUserInfoCallback is null");
        }
    }

    protected void onPaymentNotify(string jsonStr)
    {
        GMSDKUtility.logLime("GMSDK", "onPaymentNotify", "jsonStr =  " + jsonStr);
        GPayRetInfo payInfo = GPayRetInfo.CreateFromJson(jsonStr);

        if (onPaymengCallback != null)
        {
            onPaymengCallback(payInfo);
        }
        else
        {
            GMSDKUtility.logAqua("GMSDK", "onPaymentNotify", "onPaymengCallback is null");
        }
    }

    /// <summary>
    /// Handler for a platform payment-options result; loadPaymentOptions in this class does not go
    /// through it.
    /// </summary>
    protected void onLoadPaymentOptionsNotify(string jsonStr)
    {
        GMSDKUtility.logLime("GMSDK", "onLoadPaymentOptionsNotify", "jsonStr =  " + jsonStr);
        GPaymentOptionRetInfo info = GPaymentOptionRetInfo.CreateFromJson(jsonStr);

        if (onPaymentOptionsCallback != null)
        {
            onPaymentOptionsCallback(info);
        }
        else
        {
            GMSDKUtility.logAqua("GMSDK", "onLoadPaymentOptionsNotify", "onPaymentOptionsCallback is null");
        }
    }

    /// <summary>
    /// A null or empty result keeps the previous buildInfo. After a parse, null values are replaced
    /// with empty strings so readers can use every entry without null checks.
    /// </summary>
    protected void onGetBuildInfoNotify(string jsonStr)
    {
        FFileLogger.Log("Android BuildInfo callback:" + jsonStr);
        if(jsonStr != null && !string.Empty.Equals(jsonStr))
        {
            buildInfo = GBuildInfo.CreateFromJson(jsonStr);
        }
        else
        {
            FFileLogger.Log("Error: No buildinfo back!\n");
        }

		if (buildInfo == null) {
			return;
		}

		// The keys are copied to a list first so the dictionary is not modified while its own key
		// collection is being enumerated.
		List<string> keys = new List<string>(buildInfo.Keys);
		foreach(var v in keys){
			if (buildInfo[v] == null) {
				buildInfo[v] = string.Empty;
			}
		}
    }
    #endregion
}
