/*
 * Fills one teammate card on the reconnect loading screen from a TeamCoverInfo: guild badge and
 * name, a head image loaded by role id and URL, avatar card art, name and VIP level. The caller
 * decides whether the card object is active; this method only sets its contents.
 */
using UnityEngine;
using System;
using protocol;

public class FPVETeamReconnectLoadingMemberItem : MonoBehaviour
{
    public UITexture roleTex;
    public UITexture roleHeadTex;
    public UILabel VipLabel;
    public UILabel roleNameLabel;
    public UITexture guildTexture;

    public UILabel guildName;

    // Use this for initialization
    void Start()
    {

    }

    public void SetPlayerInfo(TeamCoverInfo data)
    {
        if (data == null)
        {
            FDebug.LogError("FPVETeamReconnectLoadingMemberItem::SetPlayerInfo() data is null");
            return;
        }

        // Missing guild info is only logged; the guild widgets keep their previous state and the
        // rest of the card still fills.
        if (data.stGuildShowInfo != null)
        {
            string guildNameStr = FTableMgr.BytesToString(ref data.stGuildShowInfo.szGuildName);

            if (guildTexture)
            {
                FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(data.stGuildShowInfo.chBadge));
                guildTexture.gameObject.SetActive(!guildNameStr.Equals(string.Empty));
            }

            if (this.guildName)
            {
                this.guildName.text = guildNameStr;
                this.guildName.gameObject.SetActive(!guildNameStr.Equals(string.Empty));
            }
        }
        else
        {
            FFileLogger.LogError("FPVETeamReconnectLoadingMemberItem::SetPlayerInfo() stGuildShowInfo is null");
        }


        string heandImgPath = FTableMgr.BytesToString(ref data.szHeadImgUrl);

        if (roleHeadTex != null)
        {
            MSDKUserMgr.Instance.AddInForAndLoadIcon(data.ullRoleID.ToString(), false, null, null, heandImgPath, roleHeadTex);
        }

        tdrStruct.ResAvatarType avatarInfo = StorageModule.Instance.GetLocalAvatarInfo(data.iAvatarId);
        // A missing avatar record returns early, so the name and VIP widgets are left unset as
        // well.
        if (avatarInfo == null)
        {
            FDebug.LogError("FPVETeamReconnectLoadingMemberItem::SetPlayerInfo() localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }

        if (roleTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref avatarInfo.stAvatorDesc.szCardIconPath2), roleTex);
        }
        

        if (roleNameLabel != null)
        {
            roleNameLabel.text = FTableMgr.BytesToString(ref data.szName);
        }

        int lVipLevel = 0;
        // For the local player, VIP comes from global data and only when VIP display is enabled;
        // others use the server-sent iVipLvl. A level of 0 or less hides the label's parent
        // object, not just the label.
        if (data.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (FGlobalPlayerData.Instance.IsShowGameVip)
            {
                lVipLevel = FGlobalPlayerData.Instance.VipLevel;
            }
        }
        else
        {
            lVipLevel = data.iVipLvl;
        }

        if (VipLabel != null)
        {
            if (lVipLevel <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = lVipLevel.ToString();
            }
        }
    }
}
