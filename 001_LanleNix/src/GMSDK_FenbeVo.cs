using System.IO;
using LitJson;
using UnityEngine;

public class GMSDK_FenbeVo
{

    public FActiveIndex AndroidPurchase = null;

	public string CDNUrl = string.Empty;
	public string ActiveIdxUrl = string.Empty;
	


    #region Singleton Pattern
    private static GMSDK_FenbeVo m_pInstance = null;
    public static GMSDK_FenbeVo Instance
    {
        get
        {
            if (m_pInstance == null)
            {
                m_pInstance = new GMSDK_FenbeVo();
                m_pInstance.initCalsaria();
            }
            return m_pInstance;
        }
    }
    #endregion

    void initCalsaria()
    {
		setCDNUrl ();
		setActiveIdxUrl ();
    }

	void setActiveIdxUrl ()
	{
		ActiveIdxUrl = CDNUrl; 


        //テスト用の設定ファイルがあればAnnouncementの接続先を変更する
        string fp = Application.persistentDataPath + "/announcement_test.json";
        if (File.Exists(fp))
        {
            string json = File.ReadAllText(fp);
            GMSDKUtility.logLime("GMSDK_FenbeVo", "setActiveIdxUrl", "local announcement_test: " + json, false);

            AnnouncementConfig ac = JsonMapper.ToObject<AnnouncementConfig>(json);
            if (ac == null)
            {
                GMSDKUtility.logLime("GMSDK_FenbeVo", "setActiveIdxUrl", "Failed to load announcement setting JsonMapper.ToObject Error", false);
            }
            else
            {
                ActiveIdxUrl = ac.aosAnnouncementPath;
            }
        }


        FGlobalMiscData.Instance.ActiveIdxUrl = ActiveIdxUrl + "{0}.json";
	}

	void setCDNUrl ()
	{
#if UNITY_IOS
		CDNUrl = GMSDKLocalization.CDN_Url_IOS;
#endif

#if UNITY_ANDROID
		CDNUrl = GMSDKLocalization.CDN_Url_AOS;
#endif
	}

	public int clientTypeToServerType(PlatformType t)
	{
		switch (t) {
		case PlatformType.Guest:
			return (int)ePlatform.ePlatform_Guest;
		case PlatformType.QQ:
			return (int)ePlatform.ePlatform_FB;
		case PlatformType.Weixin:
			return (int)ePlatform.ePlatform_GC;
		default:
			Debug.LogError ("unexpected type = " + t);
			return 0;
		}
	}


}
