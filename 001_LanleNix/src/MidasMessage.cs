/*
 * Bridges the game to a payment service. The enums and JSON-mapped classes describe pay types,
 * callback results and bonus-rate tiers, and MidasMessage is a lazily created singleton that
 * survives scene loads. Pay requests go through OpenPayViewWrapper, which here only logs;
 * PayDiamond also records PayingNum. Results come back as JSON to MidasCallBack, which hands every
 * result to payResultCallback. A successful payment first zeroes a limited tier's bonus locally,
 * then asks for fresh rates through GetMpInfo, and the rate reply replaces mpInfo. GetMpInfo calls
 * into the Android activity captured in Awake.
 */
using System;
using LitJson;
using UnityEngine;

//unity调用的定义
public enum MidasPayType
{
    FIXED_DIAMOND = 0,
    USERSET_DIAMOND = 1,
    QQ_VIP = 2,
    SPECIAL_MP = 3,
    REQUEST_MP = 5,
    SPECIAL_VC = 6,
}

//自动续费Vip类型
public enum QQVIPPayType{
    VIP = 0,
    CJVIP,
    VIP_TO_CJVIP,
}

//回调类型
public enum MidasPayResultType
{
    PAY_RET = 1,
    PAY_CANCEL = 0,
    PAY_ERROR = 2,
    PAY_INIT_ERROR = 3,
    PAY_GO_TO_CENTER = 4,
    REQUEST_MP_ERROR = 5,
    REQUEST_MP_RET = 6,
}
    
// 充值结果回调代理
public delegate void OnPayResult(MidasCallBackInfo info);

//MP费率 part
public class ExSend  
{  
    public string name;  
    public string url; 
}

public class BaseMpInfo
{
	public string num;       //档位值，单位为元的档（档位要求）
	public string send_rate; //返还比例
	public string send_num; //赠送钻石数目
	public string send_type; //赠送类型
	public string send_ext; //赠送附加信息（限量）
	public ExSend[] ex_send;
	/// <summary>
	/// CreateFromJson fills these from num and send_num, so tier lookups compare integers instead
	/// of text.
	/// </summary>
	public int iNum;
	public int iSendNum;
}

public class SubMpInfo
{
	public BaseMpInfo first_mpinfo;  //首冲赠送的钻石信息
	public BaseMpInfo[] utp_mpinfo; //直充赠送钻石信息
}

public class FMpInfo
{
	public int sendNum;
	public bool isLimited = false;
}

public class MidasMpInfo
{
	public int ret;            //mp费率获取结果状态值 0正常获取到 否则为异常
	public string begin_time;       //当前费率档位起始时间
	public string end_time; //当前费率档位终止时间
	public int rate; //一般情况下充值送的比例 暂时废弃
	public string present_level; //当前费率档位 表示最近一次MP会员
	public int firstsave_present_count; //首冲赠送的钻石数目，废弃掉，换成下面mp_info部分
	public SubMpInfo mp_info; //mp费率的具体内容
	public string msg; //错误信息说明

	/// <summary>
	/// Maps the JSON, then parses each utp_mpinfo tier's num and send_num into integers. Returns
	/// null if mapping throws. If a tier's text is not an integer (e.g. "6.5") or is null, the
	/// exception is logged and the mapped object is still returned, with that tier and the ones
	/// after it left at 0.
	/// </summary>
	public static MidasMpInfo CreateFromJson(string str)
	{
        FFileLogger.Log("MidasMpInfo MPInfo CreateFromJson " + str);

		MidasMpInfo mpInfo = null;
        try
        {
            mpInfo = JsonMapper.ToObject<MidasMpInfo>(str);

            if (mpInfo.mp_info != null && mpInfo.mp_info.utp_mpinfo != null)
            {
                for (int i = 0; i < mpInfo.mp_info.utp_mpinfo.Length; i++)
                {
                    mpInfo.mp_info.utp_mpinfo[i].iNum = Int32.Parse(mpInfo.mp_info.utp_mpinfo[i].num);
                    mpInfo.mp_info.utp_mpinfo[i].iSendNum = Int32.Parse(mpInfo.mp_info.utp_mpinfo[i].send_num);
                }
            }
        }
        catch (Exception e)
        {
            FFileLogger.LogError("MidasMpInfo CreateFromJson Exception : " + e);
        }
		return mpInfo;
	}
	/// <summary>
	/// Walks utp_mpinfo from last to first and takes the first tier whose iNum is at most
	/// payDiaNum. E.g. with tiers 6, 30 and 98 and a payDiaNum of 50, it skips 98 and picks 30.
	/// With no match or no tiers, the result has sendNum 0 and isLimited false.
	/// </summary>
	public FMpInfo GetMpInfoByPayNum(int payDiaNum)
	{
		FMpInfo mpInfo = new FMpInfo();
		if(null != mp_info && null != mp_info.utp_mpinfo)
		{
			for(int i = mp_info.utp_mpinfo.Length - 1; i >= 0 ; i--)
			{
				if(payDiaNum >= mp_info.utp_mpinfo[i].iNum)
				{
					mpInfo.sendNum = mp_info.utp_mpinfo[i].iSendNum;
					// A tier is treated as limited when send_ext contains the 限 character.
					if(mp_info.utp_mpinfo[i].send_ext !=null
					   && mp_info.utp_mpinfo[i].send_ext.Contains("限")
					   )
					{
						mpInfo.isLimited = true;
					}
					break;
				}
			}
		}
		return mpInfo;
	}
	/// <summary>
	/// Uses the same backward search as GetMpInfoByPayNum and sets the matched tier's iSendNum to
	/// 0. Later lookups for that amount then report no bonus until mpInfo is replaced.
	/// </summary>
	public void LocalModifySendNum(int payDiaNum)
	{
		if(null != mp_info && null != mp_info.utp_mpinfo)
		{
			for(int i = mp_info.utp_mpinfo.Length - 1 ; i >= 0 ; i --)
			{
				if(payDiaNum >= mp_info.utp_mpinfo[i].iNum)
				{
					mp_info.utp_mpinfo[i].iSendNum = 0;
					break;
				}
			}
		}
	}
}

public class MidasMessage : MonoBehaviour
{
    /// <summary>
    /// Singleton backing field, assigned only in CheckInstance.
    /// </summary>
    static MidasMessage g_MidasMessage = null;
    public MidasMpInfo mpInfo;
    public OnPayResult payResultCallback;
    /// <summary>
    /// Amount of the pay in progress. PayDiamond writes it, and a PAY_RET callback reads it to find
    /// the tier to adjust.
    /// </summary>
    public int PayingNum = 0;

    // 米大师支付环境
    public static int PayEnv = 1;

    // 米大师支付分区
    public static int PayZoneID = 1;

    public static bool HasInstance()
    {
        return g_MidasMessage != null;
    }

    /// <summary>
    /// Creates a GameObject carrying this component on first use. AddComponent runs Awake at once,
    /// so the object is already persistent and holds its Android proxy when this returns.
    /// </summary>
    public static MidasMessage CheckInstance()
    {
        if (null == g_MidasMessage)
        {
            GameObject MidasMesssgeObject = new GameObject("MidasMessage"); // 生成一个物体，将脚本附在上面
            g_MidasMessage = MidasMesssgeObject.AddComponent<MidasMessage>();
        }
        return g_MidasMessage;
    }

    public static MidasMessage Instance
    {
        get
        {
            return CheckInstance();
        }
    }
    void Awake()
    {
        name = "MidasMessage";     // 修改一下名字,方便findObject查找
        DontDestroyOnLoad(this.gameObject);    // 设置为在载入新场景的时候仍然保持
        // Captures the current Android activity once. GetMpInfo calls through it and skips the
        // request while it is null.
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _androidProxy = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
    
    // 支付回调
    public void MidasCallBack(string jsonStr)
    {
        FFileLogger.Log("MidasCallBack: " + jsonStr + "\n");

        MidasCallBackInfo info = JsonMapper.ToObject<MidasCallBackInfo>(jsonStr);

        if (info == null)
        {
            FFileLogger.LogError("MidasCallBack info is null!");
            return;
        }

        switch (info.type)
        {
            case (int)MidasPayResultType.PAY_RET:
                // The order matters: the limited bonus is zeroed before listeners run, so they see
                // the post-purchase tier. GetMpInfo then requests the current rates, and the
                // REQUEST_MP_RET reply replaces mpInfo. Every branch calls payResultCallback
                // without a null check, so it must be assigned before any callback arrives.
                LocalUpdateMpInfo(PayingNum);
                payResultCallback(info);
                GetMpInfo();
                break;
            case (int)MidasPayResultType.PAY_CANCEL:
            case (int)MidasPayResultType.PAY_INIT_ERROR:
            case (int)MidasPayResultType.PAY_ERROR:
            case (int)MidasPayResultType.PAY_GO_TO_CENTER: //android独有，需要外部app在米大师回调后跳转到支付中心页面（app提前在SO中使用）
                payResultCallback(info);
                break;
            case (int)MidasPayResultType.REQUEST_MP_RET:
                // If parsing fails, mpInfo becomes null and LocalUpdateMpInfo does nothing until a
                // later reply parses.
                mpInfo = MidasMpInfo.CreateFromJson(info.drmMpInfo);
                payResultCallback(info);
                break;
            case (int)MidasPayResultType.REQUEST_MP_ERROR:
                FFileLogger.LogError("MidasCallBack DRMMpInfoFailue " + info.extErrorCode + "   " + info.extErrorMsg);
                payResultCallback(info);
                break;
            default:
                payResultCallback(info);
                break;
        }
        return;
    }

    /// <summary>
    /// Zeroes the bonus only for a tier that both pays one (sendNum &gt; 0) and is marked limited.
    /// Unlimited tiers keep their bonus.
    /// </summary>
    void LocalUpdateMpInfo(int diaNum)
    {
        if(mpInfo != null)
        {
            FMpInfo diaInfo = mpInfo.GetMpInfoByPayNum(diaNum);
            if(null != diaInfo )
            {
               if(diaInfo.sendNum > 0 && diaInfo.isLimited)
               {
                    mpInfo.LocalModifySendNum(diaNum);
               }
            }
        }   
    }

    AndroidJavaObject _androidProxy = null;
    
    #region Public Method
    public void RegisterMidas()
    {
        Debug.Log("UNITY_EDITOR RegisterMidas");
    }

    /// <summary>
    /// confirm is not read; every call exits to the login level.
    /// </summary>
    public void CALLBACK_RETURNTO_LOGIN(bool confirm)
    {
        FGameRoot.Instance.ExitToLevelLogin();
    }

	/// <summary>
	/// Only logs here; every pay method below routes through it.
	/// </summary>
	public void OpenPayViewWrapper(MidasPayType type, string arg0 = "", string arg1 = "", string arg2 = "")
    {
        Debug.Log("UNITY_EDITOR openPayView");
    }
    // 充值钻石
    public void PayDiamond(int diaNnum, int iosPayNum = 0)
    {
        // Stored before the pay view opens so that the later PAY_RET can locate the tier. The
        // amount itself is passed on as decimal text.
        PayingNum = diaNnum;
        OpenPayViewWrapper(MidasPayType.FIXED_DIAMOND, diaNnum.ToString(), string.Empty, string.Empty);
    }

    // 包月
    public void PayMonthCard()
    {
        FFileLogger.Log("PayMonthCard");
        string gamePfKey = MSDK.Instance.getGamePf();
        // Sends a fixed amount string on the FIXED_DIAMOND path and leaves PayingNum unchanged. A
        // following PAY_RET therefore adjusts the tier of the last PayDiamond amount.
        OpenPayViewWrapper(MidasPayType.FIXED_DIAMOND, "300", string.Empty, string.Empty);
    }

    // 包周
    public void PayWeekCard()
    {
        FFileLogger.Log("PayWeekCard");
        string gamePfKey = MSDK.Instance.getGamePf();
        OpenPayViewWrapper(MidasPayType.FIXED_DIAMOND, "60", string.Empty, string.Empty);
    }

    // 拉取Mp费率
    public void GetMpInfo()
    {
        // PayZoneID is passed as a string and PayEnv as an int, in that order, to the activity's
        // GetMpInfo method.
        if (_androidProxy != null)
        {
            FFileLogger.Log("GetMpInfo _androidProxy");
            _androidProxy.Call("GetMpInfo", PayZoneID.ToString(), PayEnv);
        }
    }

    // 包年QQVip
    public void PayQQVip(QQVIPPayType type)
    {
        // Starts as "VIP", so a value outside the three members sends "VIP". Each named member is
        // sent as its own name.
        string payType = "VIP";
        switch (type)
        {
            case QQVIPPayType.VIP:
                payType = "VIP";
                break;
            case QQVIPPayType.CJVIP:
                payType = "CJVIP";
                break;
            case QQVIPPayType.VIP_TO_CJVIP:
                payType = "VIP_TO_CJVIP";
                break;
        }
        OpenPayViewWrapper(MidasPayType.QQ_VIP, payType, string.Empty, string.Empty);
    }

    // 特惠充值
    public void ShowSpecialMp(string channel, string discountType, string discountUrl)
    {
        FFileLogger.Log("Midas ShowSpecialMp: " + channel + "   " + discountType + "   " + discountUrl);
        OpenPayViewWrapper(MidasPayType.SPECIAL_MP, channel, discountType, discountUrl);
    }
#endregion
}
