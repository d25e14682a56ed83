/*
 * One entry in the list of received team PvE invitations. SetItemInfo copies the inviter's role
 * id, team info and source type, then UpdateInfo picks a renderer. Friend, nearby and guild-member
 * sources go to UpdateInfoNew, which reads each source's own data; any other source goes to
 * UpdateInfoOld, which tries the friend list, then the guild roster. Accept and refuse send the
 * stored team info and inviter id to the team manager, and OnFireEvent redraws the entry when the
 * friend-info event carries this inviter's id.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FUIPVEBeInviteBarItem : MonoBehaviour, IEventListener
{
    public UITexture HeadIcon;
    public UILabel Namelabel;
    public UILabel BattlePower;
    public UILabel firePower;
    /// <summary>
    /// Inviter's role id, used as the key for friend and guild lookups and compared with event
    /// payloads.
    /// </summary>
    public ulong friendid;
    public UILabel VipLabel;

    /// <summary>
    /// Team the invitation refers to, sent back unchanged with the accept or refuse reply.
    /// </summary>
    public TmpTeamInfo teamInfo;

    public UILabel isFriendLabel;
    public UILabel isGuildMemberlabel;
    public UILabel isNearMemberLabel;

    //称号
    public UITexture titleIcon;
    public UITexture titleRibbon;

    /// <summary>
    /// 组队邀请来源类型
    /// </summary>
    private int sourceType;

    /// <summary>
    /// 邀请者信息
    /// </summary>
    FTeamPVEInviter inviter;

    // Use this for initialization
    void Start()
    {
    }

    private void UpdateInfo()
    {
        if(sourceType == (int)InviterSourceType.InviterSourceType_Friend || 
            sourceType == (int)InviterSourceType.InviterSourceType_Nearby || 
            sourceType == (int)InviterSourceType.InviterSourceType_GuildMember)
        {
            UpdateInfoNew();
        }
        else
        {
            UpdateInfoOld();
        }
    }

    private void UpdateInfoNew()
    {
        // Friend source: if the friend manager has no record, the name, power, icon and title are
        // not set, but the tag labels still switch to friend.
        if (sourceType == (int)InviterSourceType.InviterSourceType_Friend)
        {
            FriendNewBaseInfo playerinfo = null;
            playerinfo = FFriendSysManager.Instance.GetFriendById(friendid, false);
            if (playerinfo != null)
            {
                Namelabel.text = FTableMgr.BytesToString(ref playerinfo.stRoleBaseInfo.szName);
                BattlePower.text = playerinfo.stPowerInfo.dwCombatPower.ToString();
                firePower.text = playerinfo.stRoleBaseInfo.stMainHand.iPower.ToString();
                MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
                if (VipLabel != null)
                {
                    if (playerinfo.stRoleBaseInfo.bGameVip <= 0)
                    {
                        VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                        VipLabel.text = playerinfo.stRoleBaseInfo.bGameVip.ToString();
                    }
                }

                //称号
                if (inviter != null)
                {
                    FTitleManager.Instance.SetUITitleInfo(inviter.titleID, null, titleIcon, titleRibbon);
                }
                else
                {
                    FTitleManager.Instance.SetUITitleInfo(playerinfo.iTitleId, null, titleIcon, titleRibbon);
                }
            }
            isFriendLabel.gameObject.SetActive(true);
            isGuildMemberlabel.gameObject.SetActive(false);
            isNearMemberLabel.gameObject.SetActive(false);
        }
        else if (sourceType == (int)InviterSourceType.InviterSourceType_GuildMember)
        {
            // Guild source: unlike the friend branch, a missing member returns before the tag
            // labels are switched.
            FGuildMemberInfo guildPlayerInfo = FGuildManager.Instance.GetGuildMemberInfo(friendid);
            if (guildPlayerInfo == null)
            {
                FDebug.LogError("FGuildMemberInfo is null in FUIPVEBeInvitebarItem");
                return;
            }

            Namelabel.text = guildPlayerInfo.strName;
            BattlePower.text = guildPlayerInfo.nbattlePower.ToString();
            firePower.text = guildPlayerInfo.nFirePower.ToString();
            MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
            if (VipLabel != null)
            {
                if (guildPlayerInfo.nVipLevel <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = guildPlayerInfo.nVipLevel.ToString();
                }
            }

            //称号
            if (inviter != null)
            {
                FTitleManager.Instance.SetUITitleInfo(inviter.titleID, null, titleIcon, titleRibbon);
            }
            else
            {
                FTitleManager.Instance.SetUITitleInfo(guildPlayerInfo.sysTitleID, null, titleIcon, titleRibbon);
            }

            isFriendLabel.gameObject.SetActive(false);
            isGuildMemberlabel.gameObject.SetActive(true);
            isNearMemberLabel.gameObject.SetActive(false);
        }
        else if (sourceType == (int)InviterSourceType.InviterSourceType_Nearby)
        {
            // Nearby source: everything comes from the invitation record itself, and the head
            // image is loaded by role id plus URL; nothing is shown without that record.
            if (inviter == null)
                return;

            Namelabel.text = FTableMgr.BytesToString(ref inviter.szName);
            BattlePower.text = inviter.dwCombatPower.ToString();
            firePower.text = inviter.dwFirePower.ToString();
            if (VipLabel != null)
            {
                if (inviter.bGameVip <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = inviter.bGameVip.ToString();
                }
            }

            //称号
            FTitleManager.Instance.SetUITitleInfo(inviter.titleID, null, titleIcon, titleRibbon);

            MSDKUserMgr.Instance.AddInForAndLoadIcon(inviter.roleID.ToString(), false, FTableMgr.BytesToString(ref inviter.szName),
                null, FTableMgr.BytesToString(ref inviter.szHeadImgUrl), HeadIcon);

            isFriendLabel.gameObject.SetActive(false);
            isGuildMemberlabel.gameObject.SetActive(false);
            isNearMemberLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fallback for other source types: the friend list is tried first, then the guild roster, and
    /// no title is set on this path.
    /// </summary>
    public void UpdateInfoOld()
    {
        FriendNewBaseInfo playerinfo = null;
        playerinfo = FFriendSysManager.Instance.GetFriendById(friendid, false);
        if (playerinfo != null)
        {
            Namelabel.text = FTableMgr.BytesToString(ref playerinfo.stRoleBaseInfo.szName);
            BattlePower.text = playerinfo.stPowerInfo.dwCombatPower.ToString();
            firePower.text = playerinfo.stRoleBaseInfo.stMainHand.iPower.ToString();
            MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
            if (VipLabel != null)
            {
                if (playerinfo.stRoleBaseInfo.bGameVip <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = playerinfo.stRoleBaseInfo.bGameVip.ToString();
                }
            }

            isFriendLabel.gameObject.SetActive(true);
            isGuildMemberlabel.gameObject.SetActive(false);
            isNearMemberLabel.gameObject.SetActive(false);
        }
        else
        {
            FGuildMemberInfo guildPlayerInfo = FGuildManager.Instance.GetGuildMemberInfo(friendid);
            if (guildPlayerInfo == null)
            {
                FDebug.LogError("FGuildMemberInfo is null in FUIPVEBeInvitebarItem");
                return;
            }

            Namelabel.text = guildPlayerInfo.strName;
            BattlePower.text = guildPlayerInfo.nbattlePower.ToString();
            firePower.text = guildPlayerInfo.nFirePower.ToString();
            MSDKUserMgr.Instance.GetUserIcon(friendid.ToString(), ref HeadIcon);
            if (VipLabel != null)
            {
                if (guildPlayerInfo.nVipLevel <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = guildPlayerInfo.nVipLevel.ToString();
                }
            }

            isFriendLabel.gameObject.SetActive(false);
            isGuildMemberlabel.gameObject.SetActive(true);
            isNearMemberLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化某个好友邀请他进入自己队伍的信息
    /// </summary>
    /// <param name="inviter"></param>
    public void SetItemInfo(FTeamPVEInviter inviter)
    {
        // inviter is dereferenced at once, so it must not be null.
        this.friendid = inviter.roleID;
        teamInfo       = inviter.teamInfo;
        sourceType     = inviter.sourceType;
        this.inviter   = inviter;

        UpdateInfo();
    }

    public void OnClickAccpet()
    {
        // 没有主手武器，无法组队
        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEBeInviteReq((int)tagTeamPVEType.TEAM_PVE_CODE_INVITE_ACCEPT, teamInfo,friendid);
    }

    public void OnClickRefuse()
    {
        FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEBeInviteReq((int)tagTeamPVEType.TEAM_PVE_CODE_INVITE_DECLINE, teamInfo, friendid);
    }

    public void AttachEvent()
    {
    }

    public void DetachEvent()
    {
    }

    /// <summary>
    /// Returns true only for the friend-info event when param1 equals friendid, after redrawing the
    /// entry; param1 is unboxed as ulong, so the event has to carry a boxed ulong. Other keys or
    /// ids return false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.INTERNAL_EVENT_PVE_FRIEND_INFO)
        {
            ulong realId = (ulong)param1;
            if (realId == friendid)
            {
                UpdateInfo();

                return true;
            }
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }
}
