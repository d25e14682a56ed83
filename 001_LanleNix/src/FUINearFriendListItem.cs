/*
 * Fills one row of the nearby-players list from the CSLbsRole that FLbsManager holds for a role
 * id: head icon, name, level, combat power, weapon power, gender marker, distance, and chat or
 * add-friend buttons. Clicking the row opens the team screen for the local player, or sends a
 * friend operation request to view any other player. The buttons open a private chat or send a
 * friend request. roleData is replaced on each SetData and becomes null when the lookup fails,
 * which is why every handler checks it.
 */
using System;
using protocol;
using UnityEngine;

//附近玩家玩家 排行榜 列表组件
public class FUINearFriendListItem : MonoBehaviour
{
    public UITexture friendHeadIcon;
    public UILabel friendNamelabel;
    public UILabel lvlLabel;
    public UILabel friendFightNumlabel;
    public UILabel weaponPowerLabel;
    public UILabel distanceLabel;
    public GameObject btnChatFriendGo;
    public GameObject btnNotChatFriendGo;
    public GameObject maleObj;
    public GameObject femaleObj;
    
    public GameObject addBtn;
    public GameObject friendObj;

    protocol.CSLbsRole roleData = new CSLbsRole();

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = ClickItem;
        if (btnChatFriendGo)
        {
            UIEventListener.Get(btnChatFriendGo).onClick = ChatOnClick;
        }
        if (addBtn)
        {
            UIEventListener.Get(addBtn).onClick = AddOnClick;
        }
    }

    void Start()
    {
    }

    private void ClickItem(GameObject btn)
    {
        if (roleData == null)
        {
            return;
        }
        // The clicked id is recorded before either branch, including when the row is the local
        // player.
        FFriendSysManager.Instance.ClickNearFriendUID = this.roleData.ullRoleId;
        if (roleData.ullRoleId == FGlobalPlayerData.Instance.PlayerGid)
        {
			FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
			// The local player's own row switches to the team state with index 0 and fades out the
			// left-bottom panel, instead of sending a request.
			FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState));

            if (FFrontEndHUD.Instance.leftBottomPanel != null)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
        }
        else
        {
            FFriendSysManager.Instance.nowViewFriendId = this.roleData.ullRoleId;
            // Operation code 7 is passed through unchanged together with an empty string.
            FFriendSysManager.Instance.ReqFriendOperation(string.Empty, this.roleData.ullRoleId, 7, 0);
        }
    }

    public void SetData(UInt64 ullRoleId)
    {
        CSLbsRole roleRankInfo = FLbsManager.Instance.GetNearFriendRoleInfo(ullRoleId);
        roleData = roleRankInfo;
        if (roleRankInfo == null)
        {
            FFileLogger.LogError("[FUINearFriendListItem]:SetData Guild=" + ullRoleId + " is not exist");
            // A missing role hides the row and leaves roleData null, so later clicks on it do
            // nothing.
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

		if ( friendHeadIcon ) {
			// The default icon is set first so a reused row never shows the previous role's image
			// while the new one loads.
			friendHeadIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
			if (MSDKUserMgr.Instance != null && roleData != null)
			{
				MSDKUserMgr.Instance.AddInForAndLoadIcon(roleData.ullRoleId.ToString(), false,
				                                         FTableMgr.BytesToString(ref roleData.szName),
				                                         null, FTableMgr.BytesToString(ref roleData.szHeadImgUrl),friendHeadIcon);
			}
		}
		
		if (null != friendNamelabel) {
			friendNamelabel.text = FTableMgr.BytesToString(ref roleRankInfo.szName);
		}
		
		if (null != friendFightNumlabel) {
			friendFightNumlabel.text = roleRankInfo.dwCombatPower.ToString();
		}
		
		if (null != weaponPowerLabel) {
            weaponPowerLabel.text = roleRankInfo.stMainHand.iPower.ToString();
		}
		
		if (null != lvlLabel) {
			lvlLabel.text = "LV" + roleRankInfo.iLevel;
		}

        if (maleObj)
        {
            // Gender 1 shows the male marker and 2 the female one; any other value hides both.
            maleObj.SetActive(roleRankInfo.chGender==1);
        }
        if (femaleObj)
        {
			femaleObj.SetActive(roleRankInfo.chGender==2);
        }
        RefreshChatAddBtn();
        SetDistance(roleRankInfo.iDistance);
    }

    /// <summary>
    /// Resets all four button objects to hidden, then shows chat plus the friend marker for a
    /// friend, or chat plus add for anyone else. btnNotChatFriendGo stays hidden in both cases.
    /// </summary>
    private void RefreshChatAddBtn()
    {
        if (roleData == null)
        {
            return;
        }
        if (btnChatFriendGo)
        {
            btnChatFriendGo.SetActive(false);
        }
        if (btnNotChatFriendGo)
        {
            btnNotChatFriendGo.SetActive(false);
        }
        if (addBtn)
        {
            addBtn.SetActive(false);
        }
        if (friendObj)
        {
            friendObj.SetActive(false);
        }
        if (FFriendSysManager.Instance.IsFriend(roleData.ullRoleId))
        {
            if (btnChatFriendGo)
            {
                btnChatFriendGo.SetActive(true);
            }
            if (friendObj)
            {
                friendObj.SetActive(true);
            }
        }
        else
        {
            if (addBtn)
            {
                addBtn.SetActive(true);
            }
            if (btnChatFriendGo)
            {
                btnChatFriendGo.SetActive(true);
            }
        }
    }

    private void ChatOnClick(GameObject btn)
    {
        if (roleData == null)
        {
            return;
        }
        // When the chat system is locked, a tip from message 400048 is shown and the chat panel
        // does not open.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Chat_Lock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400048));
            return;
        }
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.Private,roleData.ullRoleId, FTableMgr.BytesToString(ref roleData.szName));
    }

    private void AddOnClick(GameObject btn)
    {
        if (roleData == null)
        {
            return;
        }
        FFriendSysManager.Instance.ApplyAddFriend(roleData.ullRoleId, false);
    }
    /// <summary>
    /// 设置距离
    /// </summary>
    /// <param name="distance"></param>
    private void SetDistance(int distance)
    {
        if (distanceLabel == null)
        {
            return;
        }
        // Zero or negative distances are treated as 1, so they display as 100 with message 726.
        if (distance <= 0)
        {
            distance = 1;
        }
        // Below 900 the value is rounded up to the next multiple of 100: 250 gives temp 2, and
        // since 250 is not 200 it becomes 3, displayed as 300. An exact 200 stays 200.
        if (distance < 900)
        {
            int temp = distance / 100;
            int allDistance = 0;
            if (distance == temp * 100)
            {
                allDistance = temp;
            }
            else
            {
                allDistance = temp + 1;
            }
            distanceLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(726),allDistance * 100);

        }
        else
        {
            // From 900 up, the value is rounded up to whole thousands and shown with message 727:
            // 900 gives 1, 2000 gives 2, and 2001 gives 3.
            int temp = distance / 1000;
            int allDistance = 0;
            if (distance == temp * 1000)
            {
                allDistance = temp;
            }
            else
            {
                allDistance = temp + 1;
            }

            distanceLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(727), allDistance);
        }
    }
}
