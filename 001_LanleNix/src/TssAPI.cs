/*
 * Connects the game to an anti-cheat SDK: it starts the SDK, tells it the logged-in user and
 * whether the game is in the foreground or background, and passes data between the SDK and the
 * game server. A single hidden component is kept alive across scene loads. Every few seconds,
 * Update takes a pending report from the SDK and sends it to the server. Messages from the server
 * with the same ID are handed back to the SDK.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using protocol;

// This file is used register with TSS ant-cheat
public class TssAPI : MonoBehaviour
{
    /// <summary>
    /// One message ID serves both directions: outgoing reports in SendDataToSvr and the incoming
    /// handler registered in Awake.
    /// </summary>
    const ushort TransAntiMsgId = (ushort)MsgID.MSGID_TRANS_ANTI_DATA;

    float m_fLastTime;

    bool m_bEnableData = false;
    /// <summary>
    /// Polling interval in seconds; a report is fetched only once more than this much time has
    /// passed since m_fLastTime.
    /// </summary>
    float m_fTssSendDataTime = 4.0f;
    uint m_iTssId = GMSDKLocalization.TSS_GAME_ID;
    /// <summary>
    /// A single message object is reused for every send, and each send overwrites its length and
    /// bytes.
    /// </summary>
    CSTransAntiData m_tssData = new CSTransAntiData();

    public TssAPI()
    {
        
    }

    #region HelpFunction

    static TssAPI gInstance = null;
    public static TssAPI Instance
    {
        get
        {
            // Creating the object runs Awake during AddComponent, and Awake also assigns
            // gInstance.
            if (TssAPI.gInstance == null)
            {
                GameObject go = new GameObject("TssAPI");
                go.hideFlags = HideFlags.HideAndDontSave;
                TssAPI.gInstance = go.AddComponent<TssAPI>();
                GMSDKUtility.logLime("TssAPI", "Instance", "initialize TssAPI", false);
            }
            return TssAPI.gInstance;
        }
    }

    //是否允许Tss上报
    public bool EnableData
    {
        set { m_bEnableData = value; }
        get { return m_bEnableData; }
    }

    #endregion

    //登录成功后调用
    public void OnMSDKLoginSuccess(LoginRetInfo info)
    {
        // Returns without setting user info on null or invalid input; platforms other than the two
        // below are ignored the same way.
        if (info == null || info.platform == PlatformType.INVALID)
        {
            return;
        }

        if(info.platform == PlatformType.QQ)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_QZONE,info.openid,"YOUR_QQ_APP_ID");
        }
        else if (info.platform == PlatformType.Weixin)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_MM, info.openid, "YOUR_WECHAT_APP_ID");
        }
    }
        
    void Awake()
    {
        // Setting the instance here means a TssAPI created without the Instance getter also
        // becomes the shared instance.
        TssAPI.gInstance = this;
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        //Tss插件初始化
        InitialTss();

        // Starting the timer here means the first report is fetched at least one interval after
        // Awake.
        m_fLastTime = Time.time;

        FNetMsgManager.Instance.RegisterMsgHandler(TransAntiMsgId, HandleAntiData);
    }

    void Update()
    {
        // While reporting is off or the connection is down, the timer is not reset, so a report is
        // fetched on the first frame the guards pass once an interval has elapsed.
        if (m_bEnableData == false)
        {
            return;
        }

        if (FGameRoot.Instance.gcpConnection.GetNetState() != NetState.Connected)
        {
            return;
        }

        //每4s触发一次逻辑
        if (Time.time - m_fLastTime > m_fTssSendDataTime)
        {
            IntPtr report = TssSdk.tss_get_report_data();
            if (report != IntPtr.Zero)
            {
                TssSdk.AntiDataInfo data = new TssSdk.AntiDataInfo();

                // The native report holds a 2-byte length at offset 0, then a data pointer at
                // offset 2. It is read as 8 bytes on 64-bit and 4 bytes on 32-bit; if neither
                // check matches, data keeps its default values.
                if (TssSdk.Is64bit())
                {
                    short dataLen = Marshal.ReadInt16(report, 0);
                    long val = Marshal.ReadInt64(report, 2);
                    data.anti_data_len = (ushort)dataLen;
                    data.anti_data = new IntPtr(val);
                }
                else if (TssSdk.Is32bit())
                {
                    short dataLen = Marshal.ReadInt16(report, 0);
                    int ival = Marshal.ReadInt32(report, 2);
                    long val = ival;
                    data.anti_data_len = (ushort)dataLen;
                    data.anti_data = new IntPtr(val);
                }

                // The report is deleted only when the send succeeds; on failure it is left
                // undeleted.
                if (SendDataToSvr(data))
                {
                    TssSdk.tss_del_report_data(report);
                }
            }

            // The timer resets whether or not a report was found.
            m_fLastTime = Time.time;
        }
    }

    //插件初始化
    public void InitialTss()
    {
        TssSdk.TssSdkInit(m_iTssId);
    }

    private void OnApplicationPause(bool pause)
    {
        //当游戏处于切换后台前台时可调用下述接口，通知TSS游戏处于前后台状态，此接口的调用为可选。

        if (pause)
        {
            TssSdk.TssSdkSetGameStatus(TssSdk.EGAMESTATUS.GAME_STATUS_BACKEND);
        }
        else
        {
            TssSdk.TssSdkSetGameStatus(TssSdk.EGAMESTATUS.GAME_STATUS_FRONTEND);
        }
    }

    public bool SendDataToSvr(TssSdk.AntiDataInfo info)
    {
        try
        {
            m_tssData.dwAntiDataLen = info.anti_data_len;
            // Copies anti_data_len bytes from the native pointer into the reused array; an
            // exception here or in the send is logged and returns false.
            Marshal.Copy(info.anti_data, m_tssData.szAntidata, 0, info.anti_data_len); 

            FNetMsgManager.Instance.SendMsgToServer(TransAntiMsgId, m_tssData);
        }
        catch (Exception ex) { Debug.Log("SendDataToSvr error " + ex.ToString());  return false; }

        return true;
    }

    public bool HandleAntiData(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == TransAntiMsgId)
        {
            CSTransAntiData data = pkg.stTransAntiData;
            if (data != null)
            {
                ReceiveDataSendToTss(data.szAntidata, (int)data.dwAntiDataLen);
            }
        }
        // Returns false on every path, including after the data has been passed to the SDK.
        return false;
    }
    public static void ReceiveDataSendToTss(byte[] data, int length)
    {
        // The length is narrowed to ushort before the SDK call.
        TssSdk.TssSdkRcvAntiData(data, (ushort)length);
    }

    /// <summary>
    /// Each of the four platforms uses the generic entry ID with its own app ID; None and any other
    /// platform set nothing.
    /// </summary>
    public void OnGMSDKLoginSuccess(GLoginRetInfo info)
    {
        if (info == null || info.platform == ePlatform.ePlatform_None)
        {
            return;
        }

        if (info.platform == ePlatform.ePlatform_GC)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_OTHERS, info.openID, GMSDK.TSS_Appid_GC);
        }
        else if(info.platform == ePlatform.ePlatform_BT)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_OTHERS, info.openID, GMSDK.TSS_Appid_BT);
        }
        else if(info.platform == ePlatform.ePlatform_FB)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_OTHERS, info.openID, GMSDK.TSS_Appid_FB);
        }
        else if(info.platform == ePlatform.ePlatform_Guest)
        {
            TssSdk.TssSdkSetUserInfoEx(TssSdk.EENTRYID.ENTRY_ID_OTHERS, info.openID, GMSDK.TSS_Appid_Guest);
        }
    }
}
