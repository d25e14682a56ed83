/*
 * Supplies the directory and version server URL lists and service IDs for the TCLS code. The
 * defaults come from a StaticTCLSConfig built from DIR_SVR_LIST and VER_SVR_LIST, and
 * ReadLocalConfig can replace that whole instance from a JSON file in the persistent data path.
 * The directory getters choose a URL list and an ID from the global review flag and the login
 * platform, falling back to the QQ_AND_* fields. The version getters return the AND_Ver_* fields
 * regardless of platform.
 */
using UnityEngine;
using System.IO;
using LitJson;

/// <summary>
/// TCLS配置
/// </summary>
public class TCLSConfig
{

	#region 静态属性
	/// <summary>
	/// 目录服务 服务列表
	/// </summary>
	private static readonly string DIR_SVR_LIST = "tcp://live.example:10002;tcp://203.0.113.1:10002;tcp://203.0.113.2:10002;tcp://203.0.113.3:10002;tcp://203.0.113.4:10002;tcp://203.0.113.5:10002;tcp://203.0.113.6:10002;tcp://203.0.113.7:10002;tcp://203.0.113.8:10002";
	/// <summary>
	/// 正式目录服务 服务列表
	/// </summary>
	private static readonly string MIDDLE_DIR_SVR_LIST = "tcp://prerelease.example:10002";
	/// <summary>
	/// 测试目录服务 服务列表
	/// </summary>
	private static readonly string TEST_DIR_SVR_LIST = "tcp://sandbox.example:10002";
	/// <summary>
	/// 体验目录服务 服务列表
	/// </summary>
	private static readonly string EXP_DIR_SVR_LIST = "tcp://preview.example:10002;tcp://203.0.113.9:10002;tcp://203.0.113.10:10002;tcp://203.0.113.11:10002;tcp://203.0.113.12:10002;tcp://203.0.113.13:10002;tcp://203.0.113.14:10002;tcp://203.0.113.15:10002;tcp://203.0.113.16:10002";
	/// <summary>
	/// 请求最新资料地址列表
	/// </summary>
	private static readonly string VER_SVR_LIST = "[\"tcp://live.example:10001\",\"tcp://203.0.113.1:10001\",\"tcp://203.0.113.2:10001\",\"tcp://203.0.113.3:10001\",\"tcp://203.0.113.4:10001\",\"tcp://203.0.113.5:10001\",\"tcp://203.0.113.6:10001\",\"tcp://203.0.113.7:10001\",\"tcp://203.0.113.8:10001\"]"; 
	/// <summary>
	/// 正式请求最新资料地址列表
	/// </summary>
	private static readonly string MIDDLE_VER_SVR_LIST = "[\"tcp://prerelease.example:10001\",\"tcp://203.0.113.17:10001\"]"; 
	/// <summary>
	/// 测试请求最新资料地址列表
	/// </summary>
	private static readonly string TEST_VER_SVR_LIST = "[\"tcp://sandbox.example:10001\",\"tcp://203.0.113.18:10001\"]";
	/// <summary>
	/// 体验请求最新资料地址列表
	/// </summary>
	private static readonly string EXP_VER_SVR_LIST = "[\"tcp://preview.example:10001\",\"tcp://203.0.113.9:10001\",\"tcp://203.0.113.10:10001\",\"tcp://203.0.113.11:10001\",\"tcp://203.0.113.12:10001\",\"tcp://203.0.113.13:10001\",\"tcp://203.0.113.14:10001\",\"tcp://203.0.113.15:10001\",\"tcp://203.0.113.16:10001\"]";

    /// <summary>
    /// TCLS配置类型
    /// </summary>
    public enum ETCLSType
    {
        /// <summary>
        /// These are fixed integers from 0 to 3; nothing in this file reads them.
        /// </summary>
        QQ_IOS = 0,
        QQ_AND = 1,
        WX_IOS = 2,
        WX_AND = 3,
    }
	

    /// <summary>
    /// LitJson matches the keys of the local JSON file to these public field names. The directory
    /// URL fields hold semicolon-separated lists, while the version URL fields hold JSON array
    /// text, so the two formats are not interchangeable.
    /// </summary>
    public class StaticTCLSConfig
    {
		public string QQ_IOS_Dir_Url = DIR_SVR_LIST;
        public int QQ_IOS_Dir_SID = 1000001286;
		public string QQ_AND_Dir_Url = DIR_SVR_LIST;
        public int QQ_AND_Dir_SID = 1000001287;
		public string WX_IOS_Dir_Url = DIR_SVR_LIST;
        public int WX_IOS_Dir_SID = 1000001288;
		public string WX_AND_Dir_Url = DIR_SVR_LIST;
        public int WX_AND_Dir_SID = 1000001289;

		/// <summary>
		/// This pair is read only when the review flag is set, and it takes precedence over the
		/// platform in both DirSvr and DirSvrID.
		/// </summary>
		public string REVIEW_IOS_Dir_Url = DIR_SVR_LIST;
        public int REVIEW_IOS_Dir_SID = 1000001290;


		/// <summary>
		/// Only the AND_Ver_* pair below is read by the getters in this class.
		/// </summary>
		public string IOS_Ver_Url = VER_SVR_LIST;
        public int IOS_Ver_SID = 1000001286;
		public string AND_Ver_Url = VER_SVR_LIST;
        public int AND_Ver_SID = 1000001287;
    }

    /// <summary>
    /// Every getter reads this single instance, so replacing it swaps all URLs and IDs at once.
    /// Reads made before ReadLocalConfig see the defaults.
    /// </summary>
    public static StaticTCLSConfig mConfig = new StaticTCLSConfig();
    public static void ReadLocalConfig()
    {
        // A missing file or a null parse result leaves the current instance in place. Nothing here
        // catches a parse exception, so a malformed file throws out of this method.
        if(File.Exists(Application.persistentDataPath + "/TestTclsConfig.json"))
        {
            string content = File.ReadAllText(Application.persistentDataPath + "/TestTclsConfig.json");
            StaticTCLSConfig tclsConfig = JsonMapper.ToObject<StaticTCLSConfig>(content);
            if (tclsConfig != null)
            {
                mConfig = tclsConfig;
            }
        }
        
    }

	public static string DirSvr
	{
		get
		{
			// The review flag is checked first. DirSvrID uses the same branch order, so the URL
			// list and the service ID always come from the same field group.
			if (FGlobalMiscData.Instance.isAppleReview)
			{
				return mConfig.REVIEW_IOS_Dir_Url;
			}
			else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ
				|| MSDK.Instance.loginRetInfo.platform == PlatformType.QQHall ||
				MSDK.Instance.loginRetInfo.platform == PlatformType.Guest)
			{
				return mConfig.QQ_AND_Dir_Url;	
			}
			else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
			{
				return mConfig.WX_AND_Dir_Url;	
			}
			else
            {
                // An unrecognised platform is logged and falls back to the QQ_AND_* list instead
                // of failing.
                FFileLogger.LogError("Try Get DirSvr with unknown platform: " + MSDK.Instance.loginRetInfo.platform);
				return mConfig.QQ_AND_Dir_Url;			
			}
		}
	}
	
	public static int DirSvrID
	{
		get
		{
			if (FGlobalMiscData.Instance.isAppleReview)
			{
				return mConfig.REVIEW_IOS_Dir_SID;
			}
            else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ 
                || MSDK.Instance.loginRetInfo.platform == PlatformType.QQHall 
                || MSDK.Instance.loginRetInfo.platform == PlatformType.Guest)
			{
				return mConfig.QQ_AND_Dir_SID;	
			}
			else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
			{
				return mConfig.WX_AND_Dir_SID;				
			}
			else
			{
                FFileLogger.LogError("Try Get Dir SID with unknown platform: " + MSDK.Instance.loginRetInfo.platform);
				return mConfig.QQ_AND_Dir_SID;					
			}
		}		
	}
	
	public static string VerSvr
	{
		get
		{		
			// The result does not depend on platform. It is JSON array text, not a
			// semicolon-separated list.
			return mConfig.AND_Ver_Url;
		}
	}
	
	public static int VerSvrID
	{
		get
		{
			return mConfig.AND_Ver_SID;
		}
	}

	#endregion
}
