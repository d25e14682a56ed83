/*
 * Shows a follow-or-join style activity. SetWelfareInfo stores the activity config, picks the
 * button caption from its chType, and fills the image and the date-range description. For
 * PlatformType.QQ logins, the follow button opens the configured URL with the open id appended.
 * For other platforms it posts the URL to a remote endpoint in a coroutine and opens the returned
 * link only when errcode is 0. The description button opens the HUD rule panel with the activity
 * name and description.
 */
using System;
using UnityEngine;
using protocol;
using LitJson;
using System.Collections;
using System.Net;

public class FWelfareWXGZHMode : MonoBehaviour
{
	public GameObject btnGuanZhu;
	public GameObject btnDesc;
	public FNetImageView activityImg;
    public UILabel descUILabel;
    public UILabel guanZhuUILabel;

	private FIdipAct idipAct;
	private protocol.ActivityCfg activityCfg;

	HttpWebRequest httpRequest;
	

	void Awake()
	{
		UIEventListener.Get(btnGuanZhu).onClick = this.OnGuanZhuClick;
		UIEventListener.Get(btnDesc).onClick = this.OnDescClick;
	}

	void OnEnable()
	{
	}


	void OnGuanZhuClick(GameObject btn)
	{
		if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
		{
			string url = FTableMgr.BytesToString(ref activityCfg.szUrl);
			// The open id is added with "&", as an extra query parameter after whatever the
			// configured URL already holds.
			url = url + "&open_id=" + MSDK.Instance.loginRetInfo.openid;
			FFileLogger.Log("OnGuanZhuClick: " + url);
			Application.OpenURL(url);
		}
		else
		{
			string url = FTableMgr.BytesToString(ref activityCfg.szUrl);
			// The request runs as a coroutine, so the page opens only after the response arrives.
			StartCoroutine(WexinWebRequest(url));
		}

	}


	void OnDescClick(GameObject btn)
	{
		string desc = FTableMgr.BytesToString(ref activityCfg.szDesc);
		if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel && activityCfg != null)
		{
			FFrontEndHUD.Instance.rulePanel.Show(FTableMgr.BytesToString(ref activityCfg.szName), FTableMgr.BytesToString(ref activityCfg.szDesc));
		}
	}

	IEnumerator WexinWebRequest(string url)
	{
		// The JSON body is built by plain string concatenation around the configured URL.
		string json = "{\"url\":\"" + url + "\"}";
		
		WWW www = new WWW ("https://game.weixin.qq.com/cgi-bin/api/createopenlink?access_token=" + MSDK.Instance.loginRetInfo.accessToken, FTableMgr.StringToBytes (json)); 
		yield return www;
		
		FFileLogger.Log("httpResponse result: " + www.text);
		// Only errcode 0 opens the returned openlink; any other result ends after the raw response
		// is logged.
		WXDeepLinkRet ret = JsonMapper.ToObject<WXDeepLinkRet>(www.text);
		if (ret.errcode == 0)
		{
			Application.OpenURL(ret.openlink);
		}
		
	}

	public void SetWelfareInfo(FIdipAct act)
	{
		idipAct = act;
		activityCfg = idipAct.cfg;
		
		// Only TYPE_16 and TYPE_17 change the caption; other types leave the label's previous
		// text.
		switch((WFActivityType)activityCfg.chType)
		{
		case WFActivityType.TYPE_16:
			guanZhuUILabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.DeepLink_Welfare_GuanZhu_Tips);
			break;
		case WFActivityType.TYPE_17:
			guanZhuUILabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.DeepLink_Welfare_Join_Tips);
			break;
		default:
			break;
		}

		UpdateGZHGZWelfareInfo();
	}



	private void UpdateGZHGZWelfareInfo()
	{
		SetWelfareTexture();

		SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(405), activityCfg);
	}

	//设置活动图片
	void SetWelfareTexture()
	{

		if (null == activityImg)
		{
			FFileLogger.LogError("FWelfareCDKeyMode::SetWelfareTexture() activityImg is null");
			return;
		}
		if (activityCfg == null)
		{
			FFileLogger.LogError("FWelfareCDKeyMode::SetWelfareTexture() activityCfg is null");
			return;
		}
		// The image address is the config's szImageUrl appended to a fixed base address.
		activityImg.SetData("http://files.game.example/act/" + FTableMgr.BytesToString(ref activityCfg.szImageUrl), null, false);
	}

	//设置描述
	void SetWelfareDesc(string desc, protocol.ActivityCfg activityCfg = null)
	{
		if (null == descUILabel)
		{
			FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareDesc() descUILabel is null");
			return;
		}

		if (desc == null)
		{
			FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareDesc() welfareDesc is null");
			return;
		}
		
		if (activityCfg != null)
		{
			// Appends the begin and end times, each parsed by Convert.ToDateTime and reformatted
			// as yyyy/MM/dd HH:mm and joined by " - ".
			desc = desc + System.Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szBeginTime)).ToString("yyyy/MM/dd HH:mm") + " - " +
				System.Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szEndTime)).ToString("yyyy/MM/dd HH:mm");
		}
		
		
		descUILabel.text = desc;
		descUILabel.gameObject.SetActive(true);
	}


}
