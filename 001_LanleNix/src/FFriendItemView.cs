/*
 * Friend list row built from a FriendNewBaseInfo record. SetFriendInfoItem fills name, power,
 * level and platform labels, picks a default or loaded head icon, shows a PVP status and watch
 * button from the friend state flags, and applies the title. The stored record then drives the
 * click handlers: the item click selects the friend or switches to the team stage for the player's
 * own row, the chat handler opens private chat unless chat is locked, and the watch handler starts
 * spectating through the room or the match path.
 */
using UnityEngine;

public class FFriendItemView : MonoBehaviour {
	public UITexture friendHeadIcon;
	public UILabel friendNamelabel;
	public UILabel platformNamelabel;
	public UILabel lvlLabel;
	public UILabel friendFightNumlabel;
	public UILabel weaponPowerLabel;
	public GameObject btnChatFriendGo;
	public GameObject btnLookGo;
	public UILabel friendState;
	public UITexture titleIcon;
	public UITexture titleRibbon;
	protocol.FriendNewBaseInfo friendInfo = null;
	bool isGameFriend = false;

	private readonly UnityEngine.Color OnLine_Color = new UnityEngine.Color(0.000f,1.000f,0.24313726f, 1.000f);
	private readonly UnityEngine.Color InGame_Color = new UnityEngine.Color(1.000f,0.9411765f,0.000f, 1.000f);
	private readonly UnityEngine.Color OffLine_Color = new UnityEngine.Color(0.69803923f,0.69803923f,0.69803923f, 1.000f);

	// Use this for initialization
	void Start () {
		// Only the watch button is wired here.
		UIEventListener.Get(btnLookGo).onClick = OnLookClick;

	}

	public void SetFriendInfoItem(protocol.FriendNewBaseInfo info,bool gameFriend = true)
	{
		// The title icon is hidden before the null check, so even a null call hides it;
		// SetUITitleInfo at the end may show it again.
		if(titleIcon != null)
		{
			titleIcon.gameObject.SetActive(false);
		}
		if(info == null)
			return;

		friendInfo = info;
		// Decides which FriendSysPanel field FriendItemOnClick writes.
		isGameFriend = gameFriend;

		if(null != friendNamelabel)
		{
			friendNamelabel.text = FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName);
		}

		if(null != friendFightNumlabel)
		{
			friendFightNumlabel.text = friendInfo.stPowerInfo.dwCombatPower.ToString();
		}

		if(null != weaponPowerLabel)
		{
			weaponPowerLabel.text = (friendInfo.stRoleBaseInfo.stMainHand.iPower).ToString();
		}

		if(null != lvlLabel)
		{
			lvlLabel.text = "LV" + friendInfo.stRoleBaseInfo.iLevel;
		}
		if(null != platformNamelabel)
		{
			platformNamelabel.text = FTableMgr.BytesToString(ref friendInfo.stMsdkFriendInfo.szNickName);
		}
		// A GID of 10000 or less gets the default icon and no chat button; larger GIDs load their
		// icon by reference.
		if(friendInfo.ullGID <= 10000)
		{
		    FUICommon.SetDefaultHeadIcon(friendHeadIcon);
			if(null != btnChatFriendGo)
			{
				btnChatFriendGo.SetActive(false);
			}
		}
		else
		{
			MSDKUserMgr.Instance.GetUserIcon(friendInfo.ullGID.ToString(),ref friendHeadIcon);
			if(null != btnChatFriendGo)
			{
				btnChatFriendGo.SetActive(true);
			}
		}

		ushort state = FFriendSysManager.Instance.GetFriendState(friendInfo.ullGID, false);
		// Example: state 96 has both bits set, state 32 or 64 alone also counts, state 16 does
		// not.
		bool haveObseve = (state & 32) > 0 || (state & 64) > 0;
		if(btnLookGo)
		{
			// The watch button also needs observe mode to be open in the PVP manager.
			btnLookGo.SetActive( haveObseve && FPVPManger.Instance.IsOpenObMode());
		}
		if( ((state & 32) > 0) || ( (state & 64) > 0 ))
		{
			friendState.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.In_PVP_Tips_ID);
			friendState.color = InGame_Color;
			friendState.gameObject.SetActive(true);
		}
		else
		{
			// Without either bit the status label is hidden, so the online and offline colors are
			// not applied here.
			friendState.gameObject.SetActive(false);
		}

		FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, titleIcon, titleRibbon);
	}

	void DeleteFriendOnClick()
	{
		// A disabled chat lock shows tip 400048 and leaves the chat panel closed.
		FSysAccessController.AccessState state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Chat_Lock);
		if( state == FSysAccessController.AccessState.FSAS_DISABLE )
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400048),2, 0f ,0);
			return;
		}

		//进入私聊界面
		FFrontEndHUD.Instance.ChatPanel.Show( EChatChn.Private, friendInfo.ullGID, FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName));
	}



	void FriendItemOnClick()
	{
		// Game friends and platform friends are recorded in separate panel fields.
		if(isGameFriend)
		{
			FFrontEndHUD.Instance.FriendSysPanel.clickGameFriendId = friendInfo.ullGID;
		}
		else
		{
			FFrontEndHUD.Instance.FriendSysPanel.clickPlatformFriend = friendInfo.ullGID;
		}

        //切换到自己
		if(friendInfo.ullGID == FGlobalPlayerData.Instance.PlayerGid)
		{
			FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
			FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFETeamState), null, null);
            if( FFrontEndHUD.Instance.leftBottomPanel )
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
            if( FFrontEndHUD.Instance.mainPagePanel )
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }
		}
        //请求查看好友信息
		else
		{
			// Stored before the view request is sent with the friend's open id.
			FFriendSysManager.Instance.nowViewFriendId = friendInfo.ullGID;
            string openid = FTableMgr.BytesToString(ref friendInfo.stMsdkFriendInfo.szOpenId);
			FFriendSysManager.Instance.ReqFriendOperation(openid, friendInfo.ullGID, (int)FriendOperation.EView);
		}

    }
	void OnLookClick(GameObject go)
	{
		//非WiFi网络处理
		if( Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			FPopMsgMgr.Instance.Show(700350,POPMSG_TYPE.TIPS);
			return;
		}
		if(friendInfo!=null)
		{
			// The state is read with true here, unlike the row setup; lookRoleId is set before
			// either request.
			ushort state = FFriendSysManager.Instance.GetFriendState(friendInfo.ullGID, true);
			FPVPManger.Instance.lookRoleId = friendInfo.ullGID;
			bool roomState = (state & 64) > 0;
			// Bit 64 sends the request through the room network, otherwise through the match
			// manager.
			if (roomState)
			{
				FPVPManger.Instance.RoomMgr.roomNetMgr.SendLookFreind(friendInfo.ullGID);
			}
			else
			{
				FPVPManger.Instance.MathchManager.LookFriendMatch(friendInfo.ullGID);
			}
		}

	}
}
