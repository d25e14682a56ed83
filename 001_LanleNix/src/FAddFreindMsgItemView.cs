/*
 * Shows one offline friend event as a list row: a friend request (event type 0) with agree and
 * ignore buttons, or a reply to the player's own request (type 1) with accepted or rejected text
 * and no buttons. SetFriendApplyItem stores the event, and both click handlers read its id and
 * type from there, so it must run before either button is used. Each click sends the decision to
 * the friend system manager and then removes the event from its pending list.
 */
using UnityEngine;

public class FAddFreindMsgItemView : MonoBehaviour {

	/// <summary>
	/// Stays null until SetFriendApplyItem gets a non-null event.
	/// </summary>
	private protocol.CSOfflineEvent friendApply = null;
	public UITexture headIcon;
	public UILabel nameLabel;
	public UILabel contextLabel;
	public GameObject AgreeBtn;
	public GameObject IgnoreBtn;
	// Use this for initialization
	void Start () {
	
	}

	public void SetFriendApplyItem(protocol.CSOfflineEvent friendNotice)
	{
		// A null event leaves the labels and the stored event as they were.
		if(friendNotice == null)
			return;

		friendApply = friendNotice;
		// An event type other than 0 or 1 is stored but changes no widgets.
		if(friendNotice.bEventType == 0)
		{
			nameLabel.text = FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriReq.szName);
			contextLabel.text  = "[ffffff]"+FTableMgr.Instance.GetPopMsgStr(370)+"[-]";
			AgreeBtn.SetActive(true);
			IgnoreBtn.SetActive(true);
			// Role id, name and head image come from the request payload, and the icon is loaded
			// into headIcon.
			MSDKUserMgr.Instance.AddInForAndLoadIcon(friendApply.stData.stOflnEvtAddFriReq.ullRoleID.ToString(),
			                                         false,FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriReq.szName),null,
			                                         FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriReq.szHeadImg),headIcon);
		}
		else if(friendNotice.bEventType == 1)
		{
			nameLabel.text = FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriRes.szName);
			// A bIsAgree of 1 shows string 371 in green; any other value shows string 372 in red.
			if(friendNotice.stData.stOflnEvtAddFriRes.bIsAgree == 1)
			{
				contextLabel.text  ="[00ff00]"+FTableMgr.Instance.GetPopMsgStr(371)+"[-]";
			}
			else
			{
				contextLabel.text ="[ff0000]"+FTableMgr.Instance.GetPopMsgStr(372)+"[-]";
			}

			AgreeBtn.SetActive(false);
			IgnoreBtn.SetActive(false);
			MSDKUserMgr.Instance.AddInForAndLoadIcon(friendApply.stData.stOflnEvtAddFriRes.ullRoleID.ToString(),
			                                         false,FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriRes.szName),null,
			                                         FTableMgr.BytesToString(ref friendApply.stData.stOflnEvtAddFriRes.szHeadImg),headIcon);
		}
	}

	public void AgreeAddFriendOnClick()
	{
		// With 100 or more game friends already listed, a tip is shown and no request is sent or
		// deleted.
		if(FFriendSysManager.Instance.GameFriendInfoList.Count >= 100)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(373), 2, 0f, 0);
			return;
		}
		FFriendSysManager.Instance.FriendApplyOperation(friendApply.iEventId,friendApply.bEventType,true);
		FFriendSysManager.Instance.DelFriendApply(friendApply.iEventId);
	}

	public void IgnoreAddFriendOnClick()
	{
		FFriendSysManager.Instance.FriendApplyOperation(friendApply.iEventId,friendApply.bEventType,false);
		FFriendSysManager.Instance.DelFriendApply(friendApply.iEventId);
	}

	


}
