/*
 * Runs the redeem-code panel. A captcha image is fetched from a web service when the panel
 * receives its activity and again after every redeem attempt, and the session cookie from that
 * response is kept in verifysession. The redeem button checks the two inputs, then the
 * GetCDKeyAward coroutine posts a form with the code, captcha answer, account and server fields,
 * plus a cookie built from login data and verifysession. ReadResultJson checks the two result
 * codes in the JSON reply, and GetCDKeyAwardEnd clears the inputs and fetches a new captcha.
 * Coroutines are started by name, so the panel's GameObject must be active when they start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

using protocol;

public class FWelfareCDKeyMode : MonoBehaviour
{
    /// <summary>
    /// Longest accepted code; longer input is rejected before any request is made.
    /// </summary>
    private const int CDKey_Length = 16;

    public GameObject btnDuiHuan;

    public GameObject btnRefresh;

    public UITexture codeTexture;

    public UIInput inputCDKey;

    public UIInput inputCode;

    private FIdipAct idipAct;

    private ActivityCfg activityCfg;

    /// <summary>
    /// Session value cut from the captcha response's cookie. It is null until a captcha response
    /// carries one, and it goes into both the form and the Cookie header.
    /// </summary>
    private string verifysession = null;
    
    void Awake()
    {
        UIEventListener.Get(btnDuiHuan).onClick = OnDuiHuanClick;
        UIEventListener.Get(btnRefresh).onClick = OnRefreshClick;
    }

    void OnEnable()
    {
    }

    void OnDuiHuanClick(GameObject btn)
    {
        // Checks run in this order, each with its own tip: code too long, code empty, captcha
        // answer empty. Input is not trimmed, so a single space passes the emptiness checks.
        if (inputCDKey.value.Length > CDKey_Length) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CDKey_Is_Error_Tips), 2f, 0, 0);
            return;
        }
        if (inputCDKey.value.Equals(string.Empty)) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_CDKey_Tips), 2f, 0, 0);
            return;
        }
        if (inputCode.value.Equals(string.Empty)) {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_Code_Tips), 2f, 0, 0);
            return;
        }
        StartCoroutine("GetCDKeyAward");
    }

    void OnRefreshClick(GameObject btn)
    {
        // Only loads a new captcha image; any text already entered is kept.
        StartCoroutine("RequestCDKeyAward");
    }
  
    public void SetWelfareInfo(FIdipAct act)
    {
        idipAct = act;
        activityCfg = idipAct.cfg;
        UpdateCDKeyWelfareInfo();
    }

    void UpdateCDKeyWelfareInfo()
    {
        StartCoroutine("RequestCDKeyAward");
    }

    IEnumerator GetCDKeyAward()
    {
        string cdkey = inputCDKey.value;
        string verifyCode = inputCode.value;
        string url = string.Empty;
        string g_tk = GetameCSRFToken().ToString();
        url += "https://ams.game.example/ams/ame/ame.php?ameVersion=0.3&sServiceType=FENBEVO&iActivityId=" + 14220 + "&sServiceDepartment=newterminals";
        WWWForm form = new WWWForm();

        form.AddField("iActivityId", "14220");
        form.AddField("iFlowId", "114344");
        form.AddField("g_tk", g_tk);
        form.AddField("sCdKey", cdkey);
        // OnDuiHuanClick has already required a non-empty answer. The session field is added only
        // once a captcha response has supplied it.
        if (verifyCode != null) {
            form.AddField("sVerifyCode", verifyCode);
        }
        form.AddField("isVerifyCode", "1");
        if (verifysession != null) {
            form.AddField("verifysession", verifysession);
        }
        form.AddField("iVerifyId", "YOUR_CAPTCHA_AID");

        string sArea = string.Empty;
        string sPartition = string.Empty;
        string sOpenId = string.Empty;
        string sAcctype = string.Empty;
        string sAccessToken = string.Empty;
        string sAppId = string.Empty;

        // Fields that GetServiceInfo cannot fill stay empty strings and are still posted.
        GetServiceInfo(ref sArea, ref sPartition, ref sOpenId, ref sAcctype, ref sAccessToken, ref sAppId);
        form.AddField("sArea", sArea);
        form.AddField("sPartition", sPartition);
        form.AddField("sPlatId", "1");
        form.AddField("sServiceType", "fenbevo");
        form.AddField("sRoleId", StorageModule.Instance.GetMainRoleGID().ToString());

        string authInfo = string.Empty;
        string appid = "appid=" + sAppId + ";";
        string openid = "openid=" + sOpenId + ";";
        string acctype = "acctype=" + sAcctype + ";";
        string access_token = "access_token=" + sAccessToken + ";";
        string iareaId = "areaid=" + sArea + ";";
        string verSession = "verifysession=" + verifysession + ";";

        // The cookie lists app id, open id, access token, account type, area id and session, each
        // as name=value followed by a semicolon. A null session leaves an empty verifysession
        // entry.
        authInfo = appid + openid + access_token + acctype + iareaId + verSession;
        Hashtable headers = form.headers;
        // With no header table the coroutine ends without a request and without GetCDKeyAwardEnd,
        // so the inputs and captcha stay as they were.
        if (headers == null) {
            yield break;
        }
        headers.Add("Cookie", authInfo);
        WWW www = new WWW(url, form.data, headers);
        yield return www;
        // Transport errors show the raw error text and count as a failed redeem.
        if (www.error != null) {
            FFileLogger.LogError("FWelfareCDKeyMode::GetCDKeyAward() error package" + www.error.ToString());
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, www.error.ToString(), 2f, 0, 0);
            GetCDKeyAwardEnd(false);
        }
        else {
            string returnInfo = System.Text.Encoding.UTF8.GetString(www.bytes);
            ReadResultJson(returnInfo);
        }
    }

    void ReadResultJson(string returnJson)
    {
        if (returnJson != null) {
            FFileLogger.Log(returnJson);
            LitJson.JsonReader reader = new LitJson.JsonReader(returnJson);
            LitJson.JsonData adjustJD = LitJson.JsonMapper.ToObject(reader);
            // Success needs flowRet.iRet and then modRet.iRet to both read "0". The first non-zero
            // one shows its own sMsg text and ends the attempt as a failure.
            string modRetValue = adjustJD["flowRet"]["iRet"].ToString();
            if (modRetValue != "0") {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, adjustJD["flowRet"]["sMsg"].ToString(), 2f, 0, 0);
                GetCDKeyAwardEnd(false);
                return;
            }
            string adjustValue = adjustJD["modRet"]["iRet"].ToString();
            if (adjustValue != "0") {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, adjustJD["modRet"]["sMsg"].ToString(), 2f, 0, 0);
                GetCDKeyAwardEnd(false);
                return;
            }
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CDKey_Get_Award_Success_Tips), 2f, 0, 0);
            GetCDKeyAwardEnd(true);
        }
    }

    void GetCDKeyAwardEnd(bool isScuess)
    {
        // Every attempt ends with the captcha answer cleared and a new image requested. The code
        // itself is cleared only on success, so it stays in the field after a failure.
        if (inputCode) {
            inputCode.value = string.Empty;
            StartCoroutine("RequestCDKeyAward");
        }
        if (inputCDKey && isScuess) {
            inputCDKey.value = string.Empty;
        }
    }

    /// <summary>
    /// Fills the ref fields from the stored login result and the selected channel. If the login is
    /// missing it returns with all six untouched; a missing channel leaves only the partition
    /// untouched.
    /// </summary>
    void GetServiceInfo(ref string areaid, ref string partition, ref string openid, ref string acctype, ref string accessToken, ref string appid)
    {
        LoginRetInfo login = MSDKUserMgr.Instance.msdkLoginRet;
        if (login == null) {
            FFileLogger.LogError("FWelfareCDKeyMode::GetServiceInfo() m_loginfo is null");
            return;
        }
        openid = login.openid;
        accessToken = login.accessToken;
        cChnItem chnItem = FChannelManager.Instance.GetChnById(FChannelManager.Instance.CurSelectChannelId);
        if (chnItem == null) {
            FFileLogger.LogError("FWelfareCDKeyMode::GetServiceInfo() chnItem is null, chnId:" + FChannelManager.Instance.CurSelectChannelId);
        }
        else {
            partition = chnItem.zoneId.ToString();
        }
        // Each platform sets its own account type, area id and app id. The guest branch reuses the
        // first branch's account type and area with a different app id, and any other platform
        // leaves these three as the caller passed them.
        if (login.platform == PlatformType.QQ) {
            acctype = "qq";
            areaid = "1";
            appid = "YOUR_QQ_APP_ID";

        }
        else if (login.platform == PlatformType.Weixin) {
           acctype = "wx";
           areaid = "2";
           appid = "YOUR_WX_APP_ID";
        }
        else if (login.platform == PlatformType.Guest) {
            acctype = "qq";
            areaid = "1";
            appid = "G_YOUR_QQ_APP_ID";
        }
    }

    long GetameCSRFToken()
    {
        string zhanghheTk =  "a1b2c3";
        
		// hash += (hash << 5) + c equals hash * 33 + c, starting from 5381. A first character of
		// code 97 gives 5381 * 33 + 97 = 177670. The long cannot overflow for a string this short,
		// and the mask keeps the low 31 bits as a non-negative value.
		long hash = 5381;
		for(int i = 0; i < zhanghheTk.Length; i++)
		{
            hash += (hash << 5) + Char.ConvertToUtf32(zhanghheTk,i);
		}
		
        return hash&0x7fffffff;
    }

    IEnumerator RequestCDKeyAward()
    {
        string requestUrl = "http://captcha.example/getimage?aid=YOUR_CAPTCHA_AID" + "&" + 0.2;
        WWW www = new WWW(requestUrl);
        yield return www;

        if (www.error != null) {
            FFileLogger.LogError("FWelfareCDKeyMode::GetServiceInfo() load code error" + www.error.ToString());
        }
        else {
            codeTexture.enabled = false;
            codeTexture.mainTexture = www.texture;
            codeTexture.enabled = true;
            string returnInfo = www.text;
            // When the header is absent, TryGetValue sets verifysession to null, so a captcha
            // without the cookie clears the earlier session. Otherwise only the part before the
            // first ';' is kept, cut from index 14.
            if (www.responseHeaders.TryGetValue("SET-COOKIE", out verifysession)) {
                string[] aryTemp = verifysession.Split(';');
                string temVerisession = aryTemp[0];
                if(temVerisession != null){
                    verifysession = temVerisession.Substring(14, temVerisession.Length -14 );
                }
            }
        }
    }
}
