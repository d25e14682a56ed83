/*
 * Field-only data holders for configuration, with no behaviour of their own. They cover a
 * per-version game config, a top-level config, announcement paths per OS, server entries and
 * device-check rules. The top-level config holds a string-keyed map of the per-version configs,
 * plus channel flags and CDN text. The public field names act as the keys, so a field-name JSON
 * mapper can fill them; LitJson's JsonMapper does this for AnnouncementConfig elsewhere in the
 * program.
 */
using System.Collections.Generic;

public class GMSDKGameConfig
{
    public string serverType;
    public serverInfo serverInfo;
    public bool tutorialDisabled;
    public string min_version;
    public string max_version;
    public string versionConfigURL;
    /// <summary>
    /// Starts as true, so a new instance allows Android payment until something assigns false.
    /// </summary>
    public bool allowAndroidPayment = true;
}

public class AllVersionsConfig
{
    public int channelState;
    public bool gasOnlyLogin;

    public cdnStrings cdnStrings;
    public string cdnCrypt;
    /// <summary>
    /// Each string key selects its own GMSDKGameConfig. Reading an absent key with the indexer
    /// throws KeyNotFoundException, while TryGetValue returns false instead.
    /// </summary>
    public Dictionary<string, GMSDKGameConfig> versions;
    public bool changeGPToAPK;
}


public class AnnouncementConfig
{
    public string aosAnnouncementPath;
    public string iosAnnouncementPath;
}

public class cdnStrings
{
    public string cdnVersion;
    public string serverMaintainNotice;
    public string invitationCodeDesc;
    public string topRankingDefault;
    public string gasOnlyLoginAnnouce;
    public string shareImgURL;
    public string shareImgTapURL;
    public string advURL;
    public string topRankingJsonUrl;
    public string monthAwardImgURL;

    public string URL_SERVICE_PROTOCAL;
    public string URL_PRIVACY_POLICY;
    public string URL_TERMS_CONDITIONS;
    public string URL_OFFICIAL_WEBSITE;
    public string URL_FAN_PAGE;
    public string URL_CUSTOMER_SERVICE;
    public string URL_CDKEY;
    public string URL_CDKEY_SANDBOX;

    public string unknownGPUList;
}

public class cdnCrypt
{
    public Dictionary<string,serverInfo> servers;
    public List<CheckDevice> checkDevices;

}

public class serverInfo
{
    public bool isAppleReview;
    public string serverName;
    public string serverURL;
    public bool isSandbox;
}

public class CheckDevice
{
    public int type;
    public string checkItems;
    public string rules;
}
