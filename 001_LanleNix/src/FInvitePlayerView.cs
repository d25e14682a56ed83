/*
 * Runs the invitation page. It copies the invitation record cached by the friend system manager
 * into invitationInfo and binds it to a scroll list of invitee slots. Button clicks switch between
 * the invite, enter-code, reward-box and send-to-friends sub-panels. When the cache is empty, Show
 * asks the server for the record, and the reply comes back as an InvitationPageRefresh event
 * handled while the component is enabled. Invitation codes are kept as ulong but shown and typed
 * as 0-9A-Z base-36 text, and share clicks are guarded by a 0.5 s click lock and a separate 1.5 s
 * share cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using protocol;
using tsf4g_tdr_csharp;

public class FInvitePlayerView : MonoBehaviour, IEventListener
{
	public GameObject btnRule;
	public GameObject btnInvite;
	public GameObject btnNumCode;

	public FMultiTierScrollView svFriendProgress;

	public GameObject mainview;

	public GameObject inviteView;

	public GameObject btnReturn;
	public GameObject btnShareQQFriend;
	public GameObject btnSendQQMsg;
	public GameObject btnShareWXFriend;
	public GameObject btnSendWXMsg;
	public GameObject btnCopyCode;
	public UILabel inviteTips;
	public UILabel codeNumber;
	/// <summary>
	/// Used only as a clipboard helper: the copy button puts text in its content, then calls
	/// SelectAll and Copy.
	/// </summary>
	TextEditor copyTextEditor = new TextEditor();
	public GameObject SendMsgFriendsView;
	public GameObject btnCloseSendMsg;
	public FMultiTierScrollView svSendMsgFriends;
	/// <summary>
	/// Rebuilt by ShowSendMsgFriendsView; its Count sizes svSendMsgFriends and bounds the index
	/// check in UpdateSendMsgFriendsItemByIndex.
	/// </summary>
	List<FriendNewBaseInfo> listSendMsgFriends = new List<FriendNewBaseInfo>();
	/// <summary>
	/// Share cooldown length in seconds, counted down in Update.
	/// </summary>
	private float cdTime = 1.5f;

	public GameObject inputCodeView;
	public GameObject btnInputViewClose;
	public GameObject btnInputViewReturn;
	public GameObject btnIntputViewOK;
	public UIInput intpuCode;

	public GameObject awardRoot;
	public GameObject awardBox;
	/// <summary>
	/// One set of award slots serves both the reward box and the enter-code view; awardRoot is
	/// reparented to whichever view is opening.
	/// </summary>
	public FUIItem[] awards;
	public UIButton btnAward;
	public GameObject btnAwardClose;

	/// <summary>
	/// Snapshot of friendSysManager.invitationInfo taken by ShowData and RefreshData and cleared by
	/// Hide; most handlers return early while it is null.
	/// </summary>
	CSGiftInvitationGetInvitationInfoRsp invitationInfo = null;
	GiftInvitationInfo[] inviteeInfos = null;

	/// <summary>
	/// The gift and invitee of the reward box last opened by ShowAwardBox, read by GetAward when
	/// the claim button is pressed.
	/// </summary>
	GiftReceiveInfo curAwardBoxGiftInfo = null;
	GiftInvitationInfo curAwardBoxInviteeInfo = null;

	void Awake()
	{
		// Action buttons go through OnBtnClick and its click lock, while close and return buttons,
		// btnAwardClose included, go through OnBtnClose without it.
		UIEventListener.Get(btnRule).onClick = OnBtnClick;
		UIEventListener.Get(btnInvite).onClick = OnBtnClick;
		UIEventListener.Get(btnNumCode).onClick = OnBtnClick;
		UIEventListener.Get(btnAward.gameObject).onClick = OnBtnClick;
		UIEventListener.Get(btnShareQQFriend).onClick = OnBtnClick;
		UIEventListener.Get(btnSendQQMsg).onClick = OnBtnClick;
		UIEventListener.Get(btnShareWXFriend).onClick = OnBtnClick;
		UIEventListener.Get(btnSendWXMsg).onClick = OnBtnClick;
		UIEventListener.Get(btnCopyCode).onClick = OnBtnClick;
		UIEventListener.Get(btnIntputViewOK).onClick = OnBtnClick;
		UIEventListener.Get(btnAwardClose).onClick = OnBtnClose;


		UIEventListener.Get(btnReturn).onClick = OnBtnClose;
		UIEventListener.Get(btnInputViewClose).onClick = OnBtnClose;
		UIEventListener.Get(btnInputViewReturn).onClick = OnBtnClose;
		UIEventListener.Get(btnCloseSendMsg).onClick = OnBtnClose;



		// Invite, enter-code and copy buttons start hidden; SetBaseInfo turns the first two on
		// once data exists.
		btnInvite.SetActive(false);
		btnNumCode.SetActive(false);
		btnCopyCode.SetActive(false);
		mainview.SetActive(true);
		inviteView.SetActive(false);
		awardBox.SetActive(false);
		inputCodeView.SetActive(false);
		// Caps typed codes at 10 characters.
		intpuCode.characterLimit = 10;
		inviteTips.text = FTableMgr.Instance.GetPopMsgStr(700191);
	}

	public void AttachEvent()
	{
		// Called from OnEnable and undone in OnDisable, so refresh events are not received while
		// this object is inactive.
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.JalvoLiaEvent_InvitationPageRefresh);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.JalvoLiaEvent_InvitationPageRefresh);
	}

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		if (key == FEventDefine.JalvoLiaEvent_InvitationPageRefresh && param1 != null)
		{
			// param1 is unboxed as int, so it must carry a boxed int, not another numeric type.
			int eventid = (int)param1;

			switch (eventid)
			{
				case (int)EVENT_UI.FREFRESH_FINVITE_VIEW:
					RefreshData();
					break;

				case 2:
					inputCodeView.SetActive(false);
					break;

				case 3:
					awardBox.SetActive(false);
					break;

				case (int)EVENT_UI.FREFRESH_FINVITE_SEND_MSG_FRIEND:
					// Redraws the friend list in place with the current list count, without
					// rebinding the callbacks.
					svSendMsgFriends.RefreshCurrent(listSendMsgFriends.Count);
					break;
			}
		}

		// Always returns false.
		return false;
	}


	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}

	void OnEnable()
	{
		AttachEvent();
	}

	void OnDisable()
	{
		DetachEvent();
	}

	public void Show()
	{
		gameObject.SetActive(true);

		// ShowData runs before the sub-panels are reset; if the cache is still empty it binds
		// nothing, and the server reply later reaches RefreshData.
		ShowData();

		mainview.SetActive(true);
		inviteView.SetActive(false);
		awardBox.SetActive(false);
		inputCodeView.SetActive(false);

		if( FGameRoot.Instance.friendSysManager.invitationInfo == null)
		{
			FGameRoot.Instance.friendSysManager.HandleInviteInfoReq();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		// Drops every cached reference so the next Show starts from whatever the manager holds
		// then.
		invitationInfo = null;
		inviteeInfos = null;
		curAwardBoxGiftInfo = null;
		curAwardBoxInviteeInfo = null;
	}

	/// <summary>
	/// 获取服务器发过来的数据并显示
	/// </summary>
	void ShowData()
	{
		invitationInfo = FGameRoot.Instance.friendSysManager.invitationInfo;
		if (invitationInfo == null)
			return;

		inviteeInfos = invitationInfo.astGiftInvitationInfo;
		// The list always has iMaxInviteeNum slots, not one per actual invitee; UpdateItemByIndex
		// fills the extra slots with null data.
		svFriendProgress.BindDataSource(invitationInfo.iMaxInviteeNum, 
										               UpdateItemByIndex, 
										               UpdateItemKeyByIndex);

		SetBaseInfo();
	}



	void RefreshData()
	{
		invitationInfo = FGameRoot.Instance.friendSysManager.invitationInfo;
		if (invitationInfo == null)
			return;

		inviteeInfos = invitationInfo.astGiftInvitationInfo;
		// Show may have returned before binding when the cache was empty, so the first refresh has
		// to bind instead of refresh.
		if (svFriendProgress.IsInit == true)
		{
			svFriendProgress.RefreshCurrent(invitationInfo.iMaxInviteeNum);
		}
		else
		{
			svFriendProgress.BindDataSource(invitationInfo.iMaxInviteeNum,
			                                UpdateItemByIndex,
			                                UpdateItemKeyByIndex);
		}

		SetBaseInfo();
	}

	/// <summary>
	/// Expects invitationInfo to be non-null, which both callers check first. Below
	/// iMinInvitationLevel, the invite button is shown greyed only if the player has already
	/// entered an inviter code, and hidden otherwise. At or above that level it is shown white. A
	/// greyed button stays clickable, and ShowInviteView then shows the level tip. For example,
	/// with a minimum of 10, level 5 and ullInviterCode 0, the invite button is hidden.
	/// </summary>
	void SetBaseInfo()
	{
		// 设置邀请按钮状态
		UIButton btn_invite = btnInvite.GetComponent<UIButton>();
		if (btn_invite != null)
		{
			// 等级限制
			if (FGameRoot.Instance.roleDataManager.curLvInfo.lv < invitationInfo.iMinInvitationLevel)
			{
				// 没有填写邀请码不显示邀请按钮
				if (invitationInfo.ullInviterCode != 0)
				{
					btnInvite.SetActive(true);
					btn_invite.defaultColor = Color.gray;
					btn_invite.UpdateColor(true, true);
				}
				else
				{
					btnInvite.SetActive(false);
				}
			}
			else
			{
				btnInvite.SetActive(true);
				btn_invite.defaultColor = Color.white;
				btn_invite.UpdateColor(true, true);
			}
		}


		// 设置邀请码按钮状态
		if (invitationInfo.ullInviterCode != 0 || FGameRoot.Instance.roleDataManager.curLvInfo.lv > invitationInfo.iMaxAcceptInvitationLevel)
		{
			btnNumCode.SetActive(false);
		}
		else
		{
			btnNumCode.SetActive(true);
		}
	}

	/// <summary>
	/// 每一个index对应一个Item
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="index"></param>
	void UpdateItemByIndex(Transform trans, int index)
	{
		FInvitePlayerItem itembase = trans.GetComponent<FInvitePlayerItem>();
		if (itembase != null)
		{
			// 判断是否是数据中有的邀请人 为了补足列表显示的需要
			if (invitationInfo != null && index < invitationInfo.iInviteeNum)
			{
				itembase.SetData(index, inviteeInfos[index]);
			}
			else
			{
				itembase.SetData(index, null);
			}
		}
	}

	int UpdateItemKeyByIndex(int index)
	{
		// Every slot reports the same key, so all items use one item layout.
		return 1;
	}


	/// <summary>
	/// 防连击
	/// </summary>
	bool isClicked = false;
	/// <summary>
	/// Invoked by name from OnBtnClick after 0.5 s, so renaming this method silently stops the
	/// click lock from ever clearing.
	/// </summary>
	void ClickCoolDown()
	{
		isClicked = false;
	}

	void OnBtnClick(GameObject go)
	{
		// While the lock is set, any further OnBtnClick within 0.5 s is dropped, whichever button
		// sent it.
		if (isClicked == true)
			return;
		isClicked = true;
		Invoke("ClickCoolDown", 0.5f);

		if (go == btnRule)
		{
			if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
			{
				FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.PULLNEW);
			}
		}
		else if (go == btnInvite)
		{
			ShowInviteView();
		}
		else if (go == btnNumCode)
		{
			ShowInputCodeView();
		}
		else if (go == btnAward.gameObject)
		{
			GetAward();
		}
		// QQ
		else if (go == btnShareQQFriend)
		{
			// Both share buttons run the same handler, which chooses what to send from the login
			// platform, not from the button pressed.
			InviteFriendCalsariaOnClick();
		}
		else if (go == btnSendQQMsg)
		{
			ShowSendMsgFriendsView();
		}
		// WX
		else if (go == btnShareWXFriend)
		{
			InviteFriendCalsariaOnClick();
		}
		else if (go == btnSendWXMsg)
		{
			ShowSendMsgFriendsView();
		}
		// 复制
		else if (go == btnCopyCode)
		{
			if (invitationInfo != null)
			{
				// Copies the base-36 form of the player's own code, the same text shown in
				// codeNumber.
				copyTextEditor.content.text = CodeTo36(invitationInfo.ullInvitationCode);
				copyTextEditor.SelectAll ();
				copyTextEditor.Copy ();
			}
		}
		// 填写邀请码
		else if (go == btnIntputViewOK)
		{
			SendCode();
		}
	}

	void OnBtnClose(GameObject go)
	{
		if (go == btnAwardClose)
		{
			awardBox.SetActive(false);
		}
		else if (go == btnReturn)
		{
			inviteView.SetActive(false);
		}
		else if (go == btnInputViewReturn || go == btnInputViewClose)
		{
			inputCodeView.SetActive(false);
		}
		else if(go == btnCloseSendMsg)
			SendMsgFriendsView.SetActive(false);
	}

	/// <summary>
	/// 设置邀请按钮下级显示
	/// </summary>
	public void ShowInviteView()
	{
		if (invitationInfo == null)
			return;
		
		if (FGameRoot.Instance.roleDataManager.curLvInfo.lv < invitationInfo.iMinInvitationLevel)
		{
			string desc = string.Format(FTableMgr.Instance.GetPopMsgStr(700211), invitationInfo.iMinInvitationLevel);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, desc, 2, 0, 0);
			return;
		}
		
		if (invitationInfo.iMaxInviteeNum <= invitationInfo.iInviteeNum)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700205), 2, 0, 0);
			return;
		}
		
		inviteView.SetActive(true);
		// 设置显示自己的邀请码 为了用户复制
		codeNumber.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700192), CodeTo36(invitationInfo.ullInvitationCode));

		// With no login info, the panel stays open but the button layout below is not applied.
		if (MSDK.Instance.loginRetInfo == null)
			return;
		switch (MSDK.Instance.loginRetInfo.platform)
		{
			case PlatformType.QQ:
			case PlatformType.QQHall:
				FGameRoot.Instance.loginMgr.HandleGloablCfgReq(50050);
				btnShareQQFriend.SetActive(true);
				btnShareWXFriend.SetActive(false);
				break;

			case PlatformType.Weixin:
				FGameRoot.Instance.loginMgr.HandleGloablCfgReq(50049);
				btnShareQQFriend.SetActive(false);
				btnShareWXFriend.SetActive(true);
				break;

			default:
				break;
		}

		// Invitation Friend
		btnSendWXMsg.SetActive(false);
		btnSendQQMsg.SetActive(false);
		btnShareQQFriend.transform.localPosition = new Vector3(0, btnShareQQFriend.transform.localPosition.y, btnShareQQFriend.transform.localPosition.z);
		btnShareWXFriend.transform.localPosition = new Vector3(0, btnShareWXFriend.transform.localPosition.y, btnShareWXFriend.transform.localPosition.z);


		FGameRoot.Instance.loginMgr.HandleGloablCfgReq(50067);
	}

	/// <summary>
	/// 显示宝箱领取界面 判断宝箱激活情况 发送领取奖励请求
	/// </summary>
	/// <param name="index"></param>
	public void ShowAwardBox(int index, GiftInvitationInfo inviteeInfo, GiftReceiveInfo giftInfo)
	{
		curAwardBoxGiftInfo = giftInfo;
		curAwardBoxInviteeInfo = inviteeInfo;

		awardBox.SetActive(true);
		awardRoot.transform.parent = awardBox.transform;

		for (int i = 0; i < awards.Length; i++)
		{
			awards[i].gameObject.SetActive(false);
		}

		tdrStruct.ResPullNewerCfg record = FTableMgr.Instance.pullNewerCfg.GetRecord(index);
		if (record == null)
			return;

		int shownAwards = Mathf.Min(awards.Length, record.iAwardCnt);
		for (int i = 0; i < shownAwards; ++i)
		{
			awards[i].SetData(record.astAwards[i].iID, record.astAwards[i].iRevID, record.astAwards[i].iNum, 0, -1);
		}

		float awardsItemStartPos = (awards.Length - shownAwards) * 0.5f * 110f;
		awardRoot.transform.localPosition = new Vector3(awardsItemStartPos, 0);


		// Claiming is enabled only when both infos are present and chIsPass is non-zero.
		if (giftInfo != null && inviteeInfo != null && giftInfo.chIsPass != 0)
		{
			btnAward.isEnabled = true;
		}
		else
		{
			btnAward.isEnabled = false;
		}
	}

	/// <summary>
	/// 显示宝箱点击领取奖励
	/// </summary>
	void GetAward()
	{
		/// 对奖励的领取进行处理
		if (curAwardBoxGiftInfo != null)
		{
			if (curAwardBoxGiftInfo.chIsReceive != 0)
				return;

			FGameRoot.Instance.friendSysManager.HandleInvitePlayerAwardReq(curAwardBoxGiftInfo.iLevel, curAwardBoxInviteeInfo.ullInviteeId);
		}
	}



	/// <summary>
	/// 输入邀请码的界面处理
	/// </summary>
	public void ShowInputCodeView()
	{
		if (invitationInfo == null)
			return;

		if (invitationInfo.ullInviterCode != 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700206), 2, 0, 0);
			return;
		}

		if (FGameRoot.Instance.roleDataManager.curLvInfo.lv > invitationInfo.iMaxAcceptInvitationLevel)
		{
			string desc = string.Format(FTableMgr.Instance.GetPopMsgStr(700212), invitationInfo.iMaxAcceptInvitationLevel);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, desc, 2, 0, 0);
			return;
		}

		inputCodeView.SetActive(true);
		awardRoot.transform.parent = inputCodeView.transform;

		for (int i = 0; i < awards.Length; i++)
		{
			awards[i].gameObject.SetActive(false);
		}

		tdrStruct.ResPullNewerAcceptAwardCfg record = FTableMgr.Instance.pullNewerAcceptAwardCfg.GetRecord(0);
		if (record == null)
			return;//当配置表获取不了的时候还会显示出空白

		int shownAwards = Mathf.Min(awards.Length, record.iAwardCount);
		for (int i = 0; i < shownAwards; ++i)
		{
			awards[i].SetData(record.astAwards[i].iID, record.astAwards[i].iRevID, record.astAwards[i].iNum, 0, -1);
		}

		float awardsItemStartPos = (awards.Length - shownAwards) * 0.5f * 110f;
		awardRoot.transform.localPosition = new Vector3(awardsItemStartPos, 50);
	}

	/// <summary>
	/// 输入邀请码界面 进行数据验证
	/// </summary>
	void SendCode()
	{
		// DecodeFrom36 returns 0 for an empty string or any character outside 0-9/A-Z, so the
		// check rejects exactly those cases; for example "1z" decodes to 1*36 + 35 = 71 and is
		// sent.
		ulong code = DecodeFrom36(intpuCode.value);
		if(code <= 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700254), 2, 0, 0);
			return;
		}

		FGameRoot.Instance.friendSysManager.HandleAcceptPlayerInviteReq(code, false);
	}



	/// <summary>
	/// 0-9A-Z 36进制字符串
	/// </summary>
	string CodeTo36(ulong code10)
	{
		if (code10 < 0) return string.Empty;
		
		// 转成36进制
		string _36code = string.Empty;
		for (int i = 0; i < 16; ++i)
		{
			_36code = Get36Code((int)(code10 % (int)ENUM_CODE._36) ) + _36code;
			code10 /= (int)ENUM_CODE._36;
			if (code10 <= 0)
				break;
		}
		
		return _36code;
	}
	
	ulong DecodeFrom36(string code36)
	{
		// Surrounding spaces are trimmed and input is uppercased, so lowercase letters decode the
		// same as capitals.
		char[] _36code = code36.Trim().ToUpper().ToCharArray();
		
		ulong _10code = 0;
		for(int i = 0; i < _36code.Length; ++i)
		{
			if (_36code[i] >= '0' && _36code[i] <= '9')
			{
				// A digit at position i gets weight 36^(Length-i-1) from Get10Code; in "1Z", '1'
				// counts 36 and 'Z' counts 35.
				_10code += Get10Code((ulong)(_36code[i] - '0'), _36code.Length - i);
				continue;
			}
			
			if (_36code[i] >= 'A' && _36code[i] <= 'Z')
			{
				// Letters map from A=10 to Z=35, the inverse of Get36Code.
				_10code += Get10Code((ulong)(_36code[i] - 'A' + (int)ENUM_CODE._10), _36code.Length - i);
				continue;
			}
			
			// 非[0-9][A-Z]的值返回0
			return 0;
		}
		
		return _10code;
	}

	/// <summary>
	/// 0-9A-Z
	/// </summary>
	string Get36Code(int num)
	{
		if (num >= 0 && num <= (int)ENUM_CODE._9)
		{
			return num.ToString();
		}
		
		if (num >= (int)ENUM_CODE._10 && num <= (int)ENUM_CODE._35)
		{
			return char.ConvertFromUtf32((int)ENUM_CODE._A_BIG + (num - (int)ENUM_CODE._10));
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Multiplies by 36 flag-1 times, so flag 1 returns c36 unchanged and flag 3 turns 2 into
	/// 2*36*36 = 2592.
	/// </summary>
	ulong Get10Code(ulong c36, int flag = 1)
	{
		for (int i = 1; i < flag; ++i)
		{
			c36 *= (int)ENUM_CODE._36;
		}
		return c36;
	}

	/// <summary>
	/// 替换URL中字母、数字和括号以外的字符
	/// </summary>
	public static string UrlEncode(string strCode)
	{
		StringBuilder sb = new StringBuilder();
		byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode);
		Regex regKey = new Regex("^[A-Za-z0-9()]+$");
		for (int i = 0; i < byStr.Length; i++)
		{
			if (byStr[i] == 0)
				break;
			
			string strBy =System.Convert.ToChar(byStr[i]).ToString();
			
			if (regKey.IsMatch(strBy))
			{
				sb.Append(strBy);
			}
			else
			{
				sb.Append("%" + System.Convert.ToString(byStr[i], 16));
			}
		}
		
		return (sb.ToString());
	}

	/// <summary>
	/// Each branch first needs the platform app installed, and then the global config entry that
	/// ShowInviteView requested for that platform; if the entry has not arrived, it returns
	/// silently. The link is that entry's string with query parameters added. The code goes in as
	/// decimal in invitecode, and the QQ link also carries its base-36 form in invitecodeshow.
	/// </summary>
	void ShareSelfCode(ShareTargetType scene)
	{
		if (invitationInfo == null)
			return;
		
		if (MSDK.Instance.loginRetInfo == null)
			return;
		switch (MSDK.Instance.loginRetInfo.platform)
		{
			case PlatformType.QQ:
			case PlatformType.QQHall:
				if (MSDK.Instance.getIsPlatformInstalled((int)PlatformType.QQ) == false)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50052), 2, 0, 0);
					FFileLogger.Log("getIsPlatformInstalled: QQ_NotInstall");
					return;
				}
				string title_qq = FTableMgr.Instance.GetPopMsgStr(700261);
				string content_qq = string.Format(FTableMgr.Instance.GetPopMsgStr(700262), CodeTo36(invitationInfo.ullInvitationCode));

				if (FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey(50050) == false)
					return;
				GlobalCfg globalCfg_50050 = FGlobalMiscData.Instance.dicGlobalCfg[50050];
				string app_url = FTableMgr.BytesToString(ref globalCfg_50050.szStrValue) +
				"&openid=" + MSDK.Instance.loginRetInfo.openid +
				"&plat=2" +
				"&device=1" +
				"&partition=" + FGlobalPlayerData.Instance.LoginChannelZoneID.ToString() +
				"&roleid=" + FGlobalPlayerData.Instance.PlayerGid.ToString() +
				"&invitecode=" + invitationInfo.ullInvitationCode.ToString() +
				"&invitecodeshow=" + CodeTo36(invitationInfo.ullInvitationCode) +
				"&rolename=" + UrlEncode(FGlobalPlayerData.Instance.PlayerName.Trim());
				
				MSDK.Instance.shareStructMsg_QQ(scene, title_qq, content_qq, app_url, FTableMgr.Instance.GetPopMsgStr(200023));
				break;
				
			case PlatformType.Weixin:
				if (MSDK.Instance.getIsPlatformInstalled((int)PlatformType.Weixin) == false)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50051), 2, 0, 0);
					FFileLogger.Log("getIsPlatformInstalled: WX_NotInstall");
					return;
				}
				
				string title = FTableMgr.Instance.GetPopMsgStr(700250);
				string content = string.Format(FTableMgr.Instance.GetPopMsgStr(700251), CodeTo36(invitationInfo.ullInvitationCode));
				
				if (FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey(50049) == false)
					return;
				GlobalCfg globalCfg_50049 = FGlobalMiscData.Instance.dicGlobalCfg[50049];
				string url = FTableMgr.BytesToString(ref globalCfg_50049.szStrValue) +
				"&openid=" + MSDK.Instance.loginRetInfo.openid +
				"&plat=1" +
				"&device=1" +
				"&partition=" + FGlobalPlayerData.Instance.LoginChannelZoneID.ToString() +
				"&roleid=" + FGlobalPlayerData.Instance.PlayerGid.ToString() +
				"&invitecode=" + invitationInfo.ullInvitationCode.ToString() +
				"&dname=" + UrlEncode(FGlobalPlayerData.Instance.LoginChannelName.Trim());
				
				MSDK.Instance.shareWithUrl_WX(scene, title, content, url, "MSG_INVITE", FShareManager.Instance.GetShareInvitePath(), string.Empty);
				break;
		}
	}

	#region 发送中心栏消息给好友
	/// <summary>
	/// Replaces the invite panel with the friend picker, rebuilt from QQFriendInfoList on every
	/// call. It keeps only friends whose level is at most iMinInvitationLevel, and it reads
	/// invitationInfo without a null check.
	/// </summary>
	void ShowSendMsgFriendsView()
	{
		SendMsgFriendsView.SetActive(true);
		inviteView.SetActive(false);

		listSendMsgFriends.Clear();
		List<FriendNewBaseInfo> list = FFriendSysManager.Instance.QQFriendInfoList;
		for(int i=0;i<list.Count;++i)
		{
			if(list[i].stRoleBaseInfo.iLevel <= invitationInfo.iMinInvitationLevel)
				listSendMsgFriends.Add(list[i]);
		}
		svSendMsgFriends.BindDataSource(listSendMsgFriends.Count, UpdateSendMsgFriendsItemByIndex, UpdateSendMsgFriendsKeyByIndex);
	}

	void UpdateSendMsgFriendsItemByIndex(Transform trans, int index)
	{
		FSendMsgFriendItem item = trans.GetComponent<FSendMsgFriendItem>();
		if(item != null && index < listSendMsgFriends.Count)
		{
			item.SetData(listSendMsgFriends[index]);
		}
	}

	int UpdateSendMsgFriendsKeyByIndex(int index)
	{
		return 1;
	}

	/// <summary>
	/// Sends the player's code in base-36 form to one friend by openId. The confirmation tip
	/// appears after the switch for every platform, but not when the app-installed check returns
	/// early.
	/// </summary>
	public void SendCenterMsgToFriend(string openId)
	{
		if(invitationInfo == null || MSDK.Instance.loginRetInfo == null)
			return;

		string title = FTableMgr.Instance.GetPopMsgStr(200020);
		string content = string.Format(FTableMgr.Instance.GetPopMsgStr(700262), CodeTo36(invitationInfo.ullInvitationCode));

		switch(MSDK.Instance.loginRetInfo.platform)
		{
			case PlatformType.QQ:
			case PlatformType.QQHall:
					if (MSDK.Instance.getIsPlatformInstalled((int)PlatformType.QQ) == false)
					{
						FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50052), 2, 0, 0);
						FFileLogger.Log("getIsPlatformInstalled: QQ_NotInstall");
						return;
					}
					MSDK.Instance.shareToGameFriend_QQ(QQShareMsgOper.WakeupGame, openId, title, content, FTableMgr.Instance.GetPopMsgStr(200022), FTableMgr.Instance.GetPopMsgStr(200023), "Fenbevo", QQMsgTag.SendHeart, "FenbevoSendHeart");
				break;
			case PlatformType.Weixin:
					if (MSDK.Instance.getIsPlatformInstalled((int)PlatformType.Weixin) == false)
					{
						FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50051), 2, 0, 0);
						FFileLogger.Log("getIsPlatformInstalled: WX_NotInstall");
						return;
					}
					WXImageMsg imageMsg = new WXImageMsg();
					imageMsg.msgType = WXMsgType.Image;
					imageMsg.imgUrl = FTableMgr.Instance.GetPopMsgStr(200023);
					imageMsg.imgWidth = 128;
					imageMsg.imgHeight = 128;
					WXAppButton button = new WXAppButton();
					button.btnType = WXButtonType.App;
					button.btnName = FTableMgr.Instance.GetPopMsgStr(385);
					button.btnMsg = title;
					MSDK.Instance.shareToGameCenter_WX(openId, title, content, imageMsg, button, "FenbevoSendHeart");
				break;
		}

		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700425), 2, 0, 0);
	}
	#endregion

	#region 内部分享微信链接
	/// <summary>
	/// isShareCD is set on each accepted share click and cleared by Update once interCDTime reaches
	/// cdTime.
	/// </summary>
	private bool isShareCD = false;
	private float interCDTime = 0;
	/// <summary>
	/// Each accepted click restarts the cooldown and installs HandleShareResult as the single GMSDK
	/// share callback, replacing any callback still pending. Only the Weixin and QQ platforms send
	/// anything, and both read invitationInfo and loginRetInfo without a null check.
	/// </summary>
	public void InviteFriendCalsariaOnClick()
	{
		if(isShareCD)
		{
			GMSDKUtility.logAqua("FInvitePlayerView", "InviteFriendCalsariaOnClick", "分享按钮CD中，忽略此次click事件");
			return;
		}
		GMSDKUtility.logLime("FInvitePlayerView", "InviteFriendCalsariaOnClick", "响应此次click事件");
		isShareCD = true;
		interCDTime = 0;
		
		if(GMSDK.Instance.onShareCallback != null)
			GMSDKUtility.logLime("FInvitePlayerView", "InviteFriendCalsariaOnClick", "上次分享并未返回handler，但又过了分享CD，可能有问题");
		GMSDK.Instance.onShareCallback = HandleShareResult;

		if(MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
		{
			GMSDKUtility.logLime("FInvitePlayerView", "InviteFriendCalsariaOnClick", "InviteFriend platform Gas");
			string imagePath = FShareManager.Instance.GetShareInvitePath();
			string title = GMSDKLocalization.AppName;
			string description = GMSDK.Instance.cdnStrings.invitationCodeDesc + CodeTo36(invitationInfo.ullInvitationCode);
			GMSDK.Instance.inviteGasFriendWithPath(imagePath, title, description, "MediaTagUnset");
		}
		else if(MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
		{
			GMSDKUtility.logLime("FInvitePlayerView", "InviteFriendCalsariaOnClick", "InviteFriend platform FB");
			string title = GMSDKLocalization.AppName;
			string description = GMSDK.Instance.cdnStrings.invitationCodeDesc + CodeTo36(invitationInfo.ullInvitationCode);

			// Without a configured tap URL it falls back to sendFBRequest with only text; with one
			// it sends link and picture through inviteFBFriend.
			if(string.IsNullOrEmpty(GMSDK.Instance.cdnStrings.shareImgTapURL))
			{
				GMSDK.Instance.sendFBRequest(description, title);
			}
			else
			{
				string label = GMSDKLocalization.AppName; // 代替链接显示
				string link = GMSDK.Instance.cdnStrings.shareImgTapURL; // 点击图片进入页面
				string picture = GMSDK.Instance.cdnStrings.shareImgURL;
				GMSDK.Instance.inviteFBFriend(title, label, description, link, picture);
			}
		}
	}
	
	/// <summary>
	/// Success sends an analytics event tagged with the player's openid. Not-installed flags show
	/// the tip for the login platform, and other failures are only logged. The callback is cleared
	/// last so the next click does not log the pending-callback warning.
	/// </summary>
	public void HandleShareResult(GShareRetInfo result)
	{
		if (result.flag == eFlag.eFlag_Succ)
		{
			GMSDKUtility.logLime("FInvitePlayerView", "HandleShareResult", "Share succeeded");
			string openId = MSDK.Instance.loginRetInfo.openid;
			GMSDK.Instance.sendAppsFlyerRichEvent("invite friend", "open id", openId);
		}
		// Weixin not install
		else if (result.flag == eFlag.eFlag_BT_NotSupportApi || result.flag == eFlag.eFlag_BT_NotInstall)
		{
			if(MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50051), 2, 0, 0);
				GMSDKUtility.logAqua("FInvitePlayerView", "HandleShareResult", "gas not installed");
			}
			// FB not install
			else
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50052), 2, 0, 0);
				GMSDKUtility.logAqua("FInvitePlayerView", "HandleShareResult", "facebook not installed");
			}
		}
		else
		{
			GMSDKUtility.logAqua("FInvitePlayerView", "HandleShareResult", "failed errorCode:" + (int)result.flag);
		}
		
		GMSDK.Instance.onShareCallback = null;
	}
	#endregion

	/// <summary>
	/// Adds RealTime.deltaTime each frame until cdTime is reached. At 60 frames per second, about
	/// 90 frames cover 1.5 s. The else branch also clears a timer that is already at or past
	/// cdTime.
	/// </summary>
	void Update()
	{
		if (isShareCD == true)
		{
			if (interCDTime < cdTime)
			{
				interCDTime += RealTime.deltaTime;
				if (interCDTime >= cdTime)
				{
					isShareCD = false;
					interCDTime = 0;
				}
			}
			else
			{
				interCDTime = 0;
				isShareCD = false;
			}
		}
	}
}
