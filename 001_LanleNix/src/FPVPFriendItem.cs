/*
 * One row of an invite list. setItemInfo stores the data and player id, resets the text colours
 * and calls UpdateInfo. UpdateInfo picks a source by inviteFriendTag: guild member, nearby person,
 * or otherwise friend. That source fills the name, level, power, head icon and VIP. UpdateInfo
 * then shows at most one of the offline countdown, the invited label or the invite button.
 * inviteFriendTag must be set before setItemInfo, because UpdateInfo reads it. Sending an invite
 * goes through the PVP room network when in PVP room mode, and through the team PVE manager
 * otherwise.
 */
using UnityEngine;
using protocol;

public class FPVPFriendItem : MonoBehaviour
{
    #region property

    public UILabel txtLevel;
    public UILabel txtName;
    public UILabel txtBattlePower;
    public UILabel txtBattleTitle;
    public UILabel VipLabel;
    public GameObject InviteButton;
    public GameObject InviteOffline;
    public UILabel hasInvitedLabel;
    public UITexture headIcon;
    public FCountTime rspTime;
    public UISprite spPlatVip;
    public UITexture titleIcon;
    public UITexture titleRibbon;

    [HideInInspector]
    public MatchInviteSource inviteFriendTag = MatchInviteSource.INVITE_TYPE_DEFAUT;

    /// <summary>
    /// Written by the UpdateInfoBy* methods and read by UpdateInfo straight afterwards to show or
    /// hide the VIP badge.
    /// </summary>
    private int VipLevel;
    private ulong playerId;
    private FPVPFrienddata data;

    #endregion property

    #region func

    /// <summary>
    /// If the friend is missing, the text labels keep their previous values, but the head icon is
    /// still requested by playerId.
    /// </summary>
    public void UpdateInfoByFrined()
    {
        FriendNewBaseInfo friend = null;
        friend = FFriendSysManager.Instance.GetFriendById(playerId);
        if (friend != null)
        {
            txtName.text = FTableMgr.BytesToString(ref friend.stRoleBaseInfo.szName);
            if (txtLevel != null)
            {
                txtLevel.text = "LV." + friend.stRoleBaseInfo.iLevel;
            }
            txtBattlePower.text = friend.stPowerInfo.dwCombatPower.ToString();
            if (friend.stRoleBaseInfo != null)
            {
                VipLevel = friend.stRoleBaseInfo.bGameVip;
                SetPlatVIPShow(friend.stRoleBaseInfo.bPlatVip);
            }
            // Only the friend path sets the title. For guild and nearby rows, titleIcon stays
            // hidden as UpdateInfo left it.
            FTitleManager.Instance.SetUITitleInfo(friend.iTitleId, null, titleIcon, titleRibbon);
        }
        else
        {
            FPVPFileLogger.LogError("newPlayerId=" + playerId + " has no friend info in FFriendManager");
        }

        if (headIcon != null)
        {
            MSDKUserMgr.Instance.GetUserIcon(playerId.ToString(), ref headIcon);
        }
    }

    /// <summary>
    /// On a missing guild entry the early return leaves VipLevel at its previous value, which
    /// UpdateInfo then displays.
    /// </summary>
    public void UpdateInfoByGuildMember()
    {
        FGuildMemberInfo info = FGuildManager.Instance.GetGuildMemberInfo(playerId);
        if (info == null)
        {
            FDebug.LogError("FGuildMemberInfo is null in FPVPFriendItem");
            return;
        }

        txtName.text = info.strName;
        if (txtLevel != null)
        {
            txtLevel.text = "LV." + info.nLevel;
        }
        txtBattlePower.text = info.nbattlePower.ToString();
        if (headIcon != null)
        {
            MSDKUserMgr.Instance.GetUserIcon(playerId.ToString(), ref headIcon);
        }
        VipLevel = info.nVipLevel;
        SetPlatVIPShow(info.bPlatVip);
    }


    public void UpdateInfoByNearPerson()
    {
        CSLbsRole role = FLbsManager.Instance.GetNearFriendRoleInfo(playerId);
        if (role == null)
        {
            FDebug.LogError("CSLbsRole is null in FPVPFriendItem");
            return;
        }

        txtName.text = FTableMgr.BytesToString(ref role.szName);
        if (txtLevel != null)
        {
            txtLevel.text = "LV." + role.iLevel;
        }
        txtBattlePower.text = role.dwCombatPower.ToString();

        //粗粒度改法：暂时将Task_PicAnonymouse用默认行的吧
        //coarse-grained: add user info to MSDKUserMgr with UesrInfo in RoomRole, Update headIcon immediately
        if (headIcon != null)
        {
            // The default icon appears at once. The role's id, name and head image URL are then
            // handed to MSDKUserMgr together with the texture.
            headIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
            MSDKUserMgr.Instance.AddInForAndLoadIcon(role.ullRoleId.ToString(), false, FTableMgr.BytesToString(ref role.szName), null, FTableMgr.BytesToString(ref role.szHeadImgUrl), headIcon);
        }
        VipLevel = role.bGameVip;
        SetPlatVIPShow(role.bPlatVip);
    }

    /// <summary>
    /// On Weixin logins the platform VIP icon is always hidden. Elsewhere it shows only when
    /// IsShowPlatVip and GetPlatVipDesc are both true, using the sprite name GetPlatVipDesc
    /// returns.
    /// </summary>
    private void SetPlatVIPShow(int platVipLevel)
    {
        //微信端取消平台会员图标
        if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            if (spPlatVip)
            {
                spPlatVip.gameObject.SetActive(false);
            }

            return;
        }

        if (spPlatVip)
        {
            string spriteName = string.Empty;
            //平台会员
            bool isPlatVip = FRoleManager.Instance.GetPlatVipDesc(platVipLevel, 0, out spriteName);
            if (FGlobalMiscData.Instance.IsShowPlatVip() && isPlatVip)
            {
                spPlatVip.spriteName = spriteName;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateInfo()
    {
        if (titleIcon)
        {
            titleIcon.gameObject.SetActive(false);
        }

        if (spPlatVip)
        {
            spPlatVip.gameObject.SetActive(false);
        }

        if (inviteFriendTag == MatchInviteSource.INVITE_TYPE_GUILD_MEMBER)
        {
            UpdateInfoByGuildMember();
        }
        else if (inviteFriendTag == MatchInviteSource.INVITE_TYPE_NEAR_PERSON)
        {
            UpdateInfoByNearPerson();
        }
        else
        {
            UpdateInfoByFrined();
        }
        if (VipLabel != null)
        {
            // A VIP level of zero or below hides the label's parent container, not just the label.
            if (VipLevel <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false); ;
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = VipLevel.ToString();
            }
        }
        // Both are hidden first, so at most one state indicator ends up visible. An uninvited
        // player who is already in the team gets none.
        hasInvitedLabel.gameObject.SetActive(false);
        InviteButton.gameObject.SetActive(false);
        // SetOfflineState dereferences data, so UpdateInfo needs setItemInfo to have stored a
        // non-null value first.
        if (SetOfflineState(data))
        {
            return;
        }
        if (FPVPManger.Instance.InviteMgr.IsHasInvited(playerId))
        {
            hasInvitedLabel.gameObject.SetActive(true);
            return;
        }

        if (FPVPManger.Instance.InviteMgr.IsPlayerInTeam(playerId) == false)
        {
            InviteButton.gameObject.SetActive(true);
            return;
        }
    }

    public void setItemInfo(FPVPFrienddata data)
    {
        this.data = data;
        // The field is assigned before this check, so a null argument clears it and the early
        // return leaves the row's display unchanged.
        if (data == null)
        {
            FPVPFileLogger.LogError("PVPFriendItem FPVPFrienddata error");
            return;
        }
        txtName.color = Color.white;
        txtBattlePower.color = Color.white;
        txtBattleTitle.color = Color.white;
        playerId = data.serData.ullFriendId;

        UpdateInfo();
    }

    //发送 邀请
    public void SendInviteFriends()
    {
        if (FPVPManger.Instance.RoomMgr.IsPVPRoomMode())
        {
            // In PVP room mode only the room invite is sent. The other branch also records a PK
            // invitee.
            FPVPManger.Instance.RoomMgr.roomNetMgr.SendInviteFriend(playerId, (int)inviteFriendTag);
        }
        else
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEFriendInvite(playerId, (int)inviteFriendTag);
            AddOnePKInvitee();
        }
    }

    private void AddOnePKInvitee()
    {
        // A PK invitee is recorded only when the team room is ROOM_TYPE_PVP and txtName exists;
        // the name is taken from the label's current text.
        if (FTeamPVEMgr.Instance.teamInfo.iRoomType == (int)RoomType.ROOM_TYPE_PVP && txtName != null)
        {
            FTeamPVEMgr.Instance.AddOnePKInvitee(playerId, txtName.text, true);
        }
    }

    private bool SetOfflineState(FPVPFrienddata data)
    {
        InviteOffline.SetActive(false);
        rspTime.gameObject.SetActive(false);
        // Only rows with the default tag and a bStatus of 1 get the greyed offline treatment.
        // Guild and nearby rows skip it.
        if (inviteFriendTag == MatchInviteSource.INVITE_TYPE_DEFAUT && data.serData.bStatus == 1)
        {
            txtName.color = Color.gray;
            txtBattlePower.color = Color.gray;
            txtBattleTitle.color = Color.gray;
            int leftCDTime = 0;
            FriendNewBaseInfo friendInfo = FGameRoot.Instance.friendSysManager.GetFriendById(playerId);
            if (friendInfo != null && friendInfo.stRoleBaseInfo.dwLastOffInviteTime != 0)
            {
                uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
                // The subtraction runs only when the deadline is still ahead, so the uint
                // arithmetic cannot wrap. Example: last invite 1000, cooldown 300, now 1100 gives
                // 200 seconds left; at 1300 or later it stays 0.
                if (friendInfo.stRoleBaseInfo.dwLastOffInviteTime + FFriendSysManager.Instance.OfflineInviteCD > nowTime)
                {
                    leftCDTime = (int)(friendInfo.stRoleBaseInfo.dwLastOffInviteTime + FFriendSysManager.Instance.OfflineInviteCD - nowTime);
                }
            }
            // When the countdown completes, OnRspTimeFinish swaps the timer for the offline invite
            // button.
            rspTime.SetTime(null, leftCDTime, OnRspTimeFinish);
            return true;
        }
        else
        {
            return false;
        }
    }

    private void OnRspTimeFinish()
    {
        rspTime.gameObject.SetActive(false);
        InviteOffline.SetActive(true);
    }

    public void SendOfflinePlatFriend()
    {
        // Always goes through the PVP room network manager, whatever the current room mode.
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendInviteOfflineFriend(playerId);
    }
}
#endregion
