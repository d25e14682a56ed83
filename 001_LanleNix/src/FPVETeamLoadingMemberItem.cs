/*
 * Shows one teammate on the loading screen: guild badge and name, head icon, avatar card, name,
 * VIP level and a progress readout. SetPlayerInfo stores the match data and redraws everything.
 * SetPercent is then called repeatedly to update the label and light progress sprites, which stay
 * on until the next redraw turns them off.
 */
using System;
using UnityEngine;
using protocol;

public class FPVETeamLoadingMemberItem :MonoBehaviour
{
 	public UITexture roleTex;
    public UITexture roleHeadTex;
	public UILabel VipLabel;
	public UILabel roleNameLabel;
	public UITexture guildTexture;
	public UILabel guildName;
	
	public TmpTeamMember playerData;
	
	//动画特效
	public UILabel loadingPercentLabel;
	public GameObject[] percentSpriteList;
	public int percentlength;
	
	public CSMatchPlayerData datainfo;
	
	void Start()
	{
		for(int i=0;i< percentSpriteList.Length;i++)
		{
			percentSpriteList[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// 设置进度条
	/// </summary>
	/// <param name="percent"></param>
	public void SetPercent(int percent)
	{
        // Values above 100 are clamped, so the label never goes past 100%.
        if(percent > 100)
        {
            percent = 100;
        }
        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = percent.ToString() + "%";
        }

		// Integer division picks one sprite per 17 percent: 50 gives index 2 and 100 gives 5. Only
		// that sprite is turned on, earlier ones stay as they were, and an index past the end of
		// the array lights nothing.
		int index = percent/17;
		if(index < percentSpriteList.Length)
		{
			percentSpriteList[index].SetActive(true);
		}
	}
	
	/// <summary>
	/// 设置玩家信息
	/// </summary>
	/// <param name="data"></param>
	
	public void SetPlayerInfo(CSMatchPlayerData data)
	{
        datainfo = data;
        UpdateRoomPlayerInfo();
    }
    public void UpdateRoomPlayerInfo()
    {
        // A redraw turns every progress sprite off, undoing earlier SetPercent calls.
        for (int i = 0; i < percentSpriteList.Length; i++)
        {
            percentSpriteList[i].SetActive(false);
        }
        percentlength = percentSpriteList.Length;

        // With no data the card keeps its old texts and images; only the sprite reset above has
        // happened.
        if (datainfo==null)
        {
            FDebug.LogError("roomPlayerData is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }
#region 帮会信息
        if (datainfo.stGuildShowInfo!= null)
        {
            // The decoded guild name decides visibility: badge and guild name show only when it is
            // non-empty.
            string showName = FTableMgr.BytesToString(ref datainfo.stGuildShowInfo.szGuildName);
            if (guildTexture)
            {
                FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(datainfo.stGuildShowInfo.chBadge));
                guildTexture.gameObject.SetActive(!showName.Equals(string.Empty));
            }
            if (guildName)
            {
                guildName.text = showName;
                guildName.gameObject.SetActive(!showName.Equals(string.Empty));
            }
        }
        else
        {
            FFileLogger.LogError("FPVETeamLoadingMemberItem::UpdateRoomPlayerInfo() stGuildShowInfo is null");
        }
#endregion
        string str = FTableMgr.BytesToString(ref datainfo.szPicture);
        if (roleHeadTex != null)
        {
            MSDKUserMgr.Instance.AddInForAndLoadIcon(datainfo.ullRoleID.ToString(), false, null, null, str, roleHeadTex);
        }

        // For the local player, the skin currently equipped in storage replaces the avatar id from
        // the match data, when one is equipped.
        int avatarId = datainfo.stRoleInfo.iAvatarResId;
        if (datainfo.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            SkinOne avataritem = StorageModule.Instance.GetEquipAvatarInfo();
            if (avataritem != null)
            {
                avatarId = avataritem.iAvatarID;
            }
        }

        tdrStruct.ResAvatarType resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarId);
        // A missing avatar record returns here, so the card image, name, percent label and VIP
        // display are left unchanged.
        if (resAvatarInfo == null)
        {
            FDebug.LogError("localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }

        if (roleTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref resAvatarInfo.stAvatorDesc.szCardIconPath2), roleTex);
        }

        if (roleNameLabel != null)
        {
            roleNameLabel.text = FTableMgr.BytesToString(ref datainfo.szPlayerName);
        }

        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = "0%";
        }

        // The local player's VIP level comes from global player data and is used only when
        // IsShowGameVip is set; other players use the level in their match data.
        int vipLevel = 0;
        if (datainfo.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (FGlobalPlayerData.Instance.IsShowGameVip)
            {
                vipLevel = FGlobalPlayerData.Instance.VipLevel;
            }
            else
            {
                vipLevel = 0;
            }
        }
        else
        {
            vipLevel = datainfo.iVipLevel;
        }

        if (VipLabel != null)
        {
            // A level of zero or below hides the label's parent object, not just the label.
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

}
