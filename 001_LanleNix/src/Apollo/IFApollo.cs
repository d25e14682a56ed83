/*
 * Enums and one struct of numeric codes: auth type, platform ID, account type and format,
 * encryption, compression, key making, log priority, event bits and a queue notice. There are no
 * methods. Values are explicit, so casting to and from int gives fixed numbers.
 */
using IIPSMobile;


namespace Apollo
{
	public enum eAuthType
	{
	    TGCP_AUTH_NONE = 0,
	    TGCP_AUTH_WX_O2_CODE = 1,
        TGCP_AUTH_WX_O2_RTK = 2,
        TGCP_AUTH_QQ_O2_ATK = 3,
        TGCP_AUTH_VER_2 = 32767
	};
	
	public enum ePlatformID
	{
	    TGCP_PC         = 0,    ///< PC
	    TGCP_ANDROID    = 101, ///< 大平台定义，android
	    TGCP_IOS        = 102, ///< 大平台定义，ios
	};

	public enum eAccountType
	{
	   TGCP_ACCOUNT_TYPE_NONE = 0,          ///< 无设置账号
       TGCP_ACCOUNT_TYPE_QQ_UIN = 1,        ///< QQ号
       TGCP_ACCOUNT_TYPE_QQ_OPENID = 2,     ///< QQ Openid，API使用AOpenid作为公共OpenID
       TGCP_ACCOUNT_TYPE_WX_OPENID = 3,     ///< WX Openid，API使用AOpenid作为公共OpenID
       TGCP_ACCOUNT_TYPE_GUEST_OPENID = 8193, ///平台内部定义的guestopenid 0x2001
	};


	public enum eAccountFormat
	{
	    TGCP_ACCOUNT_FORMAT_QQ_32   =    0,
        TGCP_ACCOUNT_FORMAT_QQ_64     =   1,
        TGCP_ACCOUNT_FORMAT_STRING    =   2
	}

	public enum eEncryptMethod
	{
	    TGCP_ENCRYPT_METHOD_NONE = 0,///<不加密，置空
        TGCP_ENCRYPT_METHOD_TEA = 1, ///< TEA加密 
        TGCP_ENCRYPT_METHOD_QQ = 2,  ///< 原AMS加密方式 
        TGCP_ENCRYPT_METHOD_AES = 3, ///< AES 128
        TGCP_ENCRYPT_METHOD_AES2 = 4 ///< AES with CRC
	}
	
	public enum eCompressMethod
	{
		TGCP_COMPR_NONE  = 0,            ///< no compression.
		TGCP_COMPR_LZ4   = 1           ///< lz4 compress
	}
	

	
	
	public enum eKeyMaking
	{
	    TGCP_KEY_MAKING_NONE    = 0,    ///< 
        TGCP_KEY_MAKING_INAUTH  = 1,    ///< 源ip加密
        TGCP_KEY_MAKING_INSVR   = 2,    ///< 内网加密
        TGCP_KEY_MAKING_RAW_DH  = 3,    ///< AES
        TGCP_KEY_MAKING_ENC_DH = 4,    ///< AES with addspace
	};


	/// <summary>
	/// Priorities rise from Debug at 0 to Error at 4, with None at 5 above them all, so a plain
	/// numeric comparison orders them.
	/// </summary>
	public enum T_LOG_PRIORITY
	{
	    TLOG_Pri_Debug=0,
	    TLOG_Pri_Info=1,
	    TLOG_Pri_Warning=2,
	    TLOG_Pri_Event=3,
	    TLOG_Pri_Error=4,
	    TLOG_Pri_None=5
	};

	/// <summary>
	/// Each member is a distinct power of two, so several can be ORed into one int. For example,
	/// DATA_IN | DATA_OUT gives 12, which matches no single member. No [Flags] attribute is
	/// applied.
	/// </summary>
	public enum eTGCPEvent
	{
	    TGCP_EVENT_SSTOPED      = 1,
        TGCP_EVENT_WAITING      = 2,
        TGCP_EVENT_DATA_IN      = 4,
        TGCP_EVENT_DATA_OUT     = 8,
        TGCP_EVENT_ATK          = 16,     ///< O2 AccessToken更新
        TGCP_EVENT_SVR_IS_FULL  = 32,     ///< 服务器拥挤
	};
	
	public struct QueueNotify
    {
        public uint pos;
        public uint queue_len;
        public uint estimate_time; ///< second
    };


}
