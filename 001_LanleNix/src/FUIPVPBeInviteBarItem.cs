/*
 * Drives one row in the list of received battle invitations. SetItemInfo copies the sender id,
 * room flag, source and the whole FReceiveInviteData into fields. UpdateInfo then fills the name,
 * power, title, head icon, VIP badge and source tag from that data, and UpdateState shows both
 * answer buttons. The accept and refuse handlers send their answer through either the PVP room
 * network manager or the team PVE network manager, chosen by isRoomType. UpdateInfoOld fills the
 * same widgets from the friend list or the guild roster instead of from the invite data.
 */
using protocol;

using UnityEngine;
using tsf4g_tdr_csharp;


public class FUIPVPBeInviteBarItem : MonoBehaviour {
    public UITexture HeadIcon;
    public UILabel Namelabel;
    public UILabel BattlePower;
    public UILabel FirePower;
    public UIButton accpetbtn;
    public UIButton refuseBtn;
    public UILabel refuseLabel;
    /// <summary>
    /// Sender id. It is the key for the head icon and is sent back in the accept and refuse
    /// requests.
    /// </summary>
    public ulong friendid;
    public UILabel VipLabel;
    public UILabel isFriendLabel;
    public UILabel isGuildlabel;
    public UILabel isNearLabel;

    public UITexture titleIcon;
    public UITexture titleRibbon;

    //房间类型?
    public bool isRoomType;  
    
    //记录的邀请信息 有可能是有队伍的
    public FReceiveInviteData reciveData;

    int sourceType = 0; //1 friend 2 guild 3 nearPerson

    public void UpdateInfo() {

        UpdateInfoNew();
    }

    //2015 7 修改信息的获取
    public void UpdateInfoNew()
    {
        int vipLevel = 0;

     


        // If sourceType matches none of the three sources, the tag labels keep whatever state the
        // row had before.
        if (sourceType == (int)MatchInviteSource.MIS_FRIEND)
        {
            isFriendLabel.gameObject.SetActive(true);
            isGuildlabel.gameObject.SetActive(false);
            isNearLabel.gameObject.SetActive(false);
        }
        else if (sourceType == (int)MatchInviteSource.MIS_GUILD)
        {
            isFriendLabel.gameObject.SetActive(false);
            isGuildlabel.gameObject.SetActive(true);
            isNearLabel.gameObject.SetActive(false);
        }
        else if (sourceType == (int)MatchInviteSource.MIS_NEARBY)
        {
            isFriendLabel.gameObject.SetActive(false);
            isGuildlabel.gameObject.SetActive(false);
            isNearLabel.gameObject.SetActive(true);
        }
        // With no invite data, the text fields keep their previous values and vipLevel stays 0, so
        // the VIP badge is hidden.
        if (reciveData != null)
        {
            Namelabel.text = FTableMgr.BytesToString(ref reciveData.szName);
          BattlePower.text = reciveData.dwCombatPower.ToString();
          FirePower.text = reciveData.dwFirePower.ToString();

          FTitleManager.Instance.SetUITitleInfo(reciveData.titleID, null, titleIcon, titleRibbon);

          vipLevel = reciveData.bGameVip;

          // friendid, not a field of reciveData, is the key used when loading the head icon from
          // the invite's image URL.
          MSDKUserMgr.Instance.AddInForAndLoadIcon(friendid.ToString(), false, FTableMgr.BytesToString(ref reciveData.szName), null, FTableMgr.BytesToString(ref reciveData.szHeadImgUrl), HeadIcon);
        }

        if (VipLabel != null)
        {
            if (vipLevel <= 0)
            {
                // Hides the label's parent, so the whole VIP badge disappears for a level of 0 or
                // below.
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = vipLevel.ToString();
            }
        }
    }

    public void UpdateInfoOld()
    {
        int vipLevel =0;
        FriendNewBaseInfo playerInfo = null;

        // Looks in the friend list first; the guild roster is tried only when this returns null.
        playerInfo = FFriendSysManager.Instance.GetFriendById(friendid, false);

        if(playerInfo != null){
            
            Namelabel.text = FTableMgr.BytesToString(ref playerInfo.stRoleBaseInfo.szName);
            BattlePower.text = playerInfo.stPowerInfo.dwCombatPower.ToString();
            FirePower.text = playerInfo.stRoleBaseInfo.stMainHand.iPower.ToString();
			MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
            vipLevel = playerInfo.stRoleBaseInfo.bGameVip;
            isFriendLabel.gameObject.SetActive(true);
            isGuildlabel.gameObject.SetActive(false);
            isNearLabel.gameObject.SetActive(false);
        }
        else     //不是好友 可能是战队成员
        {

            FGuildMemberInfo guildMember =  FGuildManager.Instance.GetGuildMemberInfo(friendid);

            if (guildMember == null)
            {
                FDebug.LogError("FGuildMemberInfo is null in FUIPVPBeInviteBaritem");
                // Returning here also skips the VIP update, so a row found in neither list keeps
                // its old badge.
                return;
            }

            Namelabel.text = guildMember.strName;
            BattlePower.text = guildMember.nbattlePower.ToString();
            FirePower.text = guildMember.nFirePower.ToString();
			MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
            isFriendLabel.gameObject.SetActive(false);
            isGuildlabel.gameObject.SetActive(true);
            isNearLabel.gameObject.SetActive(false);
            vipLevel = guildMember.nVipLevel;
        }



        if (VipLabel != null)
        {
            if (vipLevel <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = vipLevel.ToString();
            }
        }

    }

    private void UpdateState()
    {
        // Each row set up through SetItemInfo starts with both answer buttons visible and the
        // refuse label hidden.
        accpetbtn.gameObject.SetActive(true);
        refuseBtn.gameObject.SetActive(true);
        refuseLabel.gameObject.SetActive(false);

    }

     //2015 7 修改解析的方式
    public void SetItemInfo(FReceiveInviteData data)
    {
        // These fields are set before UpdateInfo because it reads sourceType, reciveData and
        // friendid.
        friendid = data.friendId;
        isRoomType = data.isRoomType;
        reciveData = data;
        sourceType = data.sourceType;
        UpdateInfo();
        UpdateState();
    }


    public void OnClickAccpet()
    {
        //主武器非法,不能进入pvp
        if(FUIActorUtil.Instance.CheckPlayerMainWeaponValid() == false)
        {
            return; 
        }

        if (isRoomType){
            // Room invites answer with the friend id only; the team path also passes teamInfo from
            // the stored invite.
            FPVPManger.Instance.RoomMgr.roomNetMgr.SendBeInvitedReq((int)ReqFriendCode.EREQFRIEND_ACCEPT, friendid);
        }
        else
        {
            // Needs reciveData from SetItemInfo, since it reads teamInfo from it.
            FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEBeInviteReq((int)ReqFriendCode.EREQFRIEND_ACCEPT, reciveData.teamInfo, friendid);
        }
    }
    
    public void OnClickRefuse()
    {
        if (isRoomType)
        {
            // Both paths refuse with the same EREQFRIEND_REJECT_PVP code.
            FPVPManger.Instance.RoomMgr.roomNetMgr.SendBeInvitedReq((int)ReqFriendCode.EREQFRIEND_REJECT_PVP, friendid);
        }
        else
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEBeInviteReq((int)ReqFriendCode.EREQFRIEND_REJECT_PVP, reciveData.teamInfo, friendid);
        }

    }


}
