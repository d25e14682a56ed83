/*
 * One player's loading card. SetData fills the name, VIP badge, avatar card art, head icon and
 * guild badge and name, and turns the card on only at the end. SetPercent updates the percent
 * label and lights a progress sprite; HidePercent hides both.
 */
using UnityEngine;
using tdrStruct;
using protocol;
/// <summary>
/// 挑战模式玩家载入卡片的子组件.
/// </summary>
public class FChlgVSLoadingCardItem : MonoBehaviour {
    public UITexture roleTex;

    public UITexture roleHeadTex;

    public UILabel VipLabel;

    public UILabel roleNameLabel;

    public UILabel loadingPercentLabel;

    public GameObject[] percentSpriteList;

    public UITexture guildTexture;

    public UILabel guildName;

    [HideInInspector]
    public int percentlength;

    private MttStartInfo playerData;

    public void SetData(MttStartInfo data)
    {
        playerData = data;
        // playerData is stored even when data is null. The method then returns and leaves the card
        // in whatever active state it had.
        if (data == null)
        {
            FFileLogger.LogError("FChlgVSLoadingCardItem::SetData() data is null");
            return;
        }
        roleNameLabel.text = FTableMgr.BytesToString(ref data.szPlayerName);
        // The VIP label's parent object is shown only for levels above 0.
        if (data.iVipLevel > 0)
        {
            VipLabel.text = data.iVipLevel.ToString();
            VipLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            VipLabel.transform.parent.gameObject.SetActive(false);
        }

        ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(data.iAvatarResId);
        // If the avatar table has no entry, the method returns before the head icon, guild and
        // activation steps, so a card hidden by FChlgVSLoading stays hidden.
        if (localAvatarInfo == null)
        {
            FDebug.LogError("localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }

        if (roleTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szCardIconPath2), roleTex);
        }

        string playerHead = FTableMgr.BytesToString(ref data.szPicture);
        if (roleHeadTex != null)
        {
            MSDKUserMgr.Instance.AddInForAndLoadIcon(data.ullRoleID.ToString(), false, null, null, playerHead, roleHeadTex);
        }
        if (playerData.stGuildShowInfo != null)
        {
            string showGuildName = FTableMgr.BytesToString(ref playerData.stGuildShowInfo.szGuildName);

            if (guildTexture)
            {
                FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(playerData.stGuildShowInfo.chBadge));
                // Both the guild badge and the guild name are hidden when the guild name is an
                // empty string.
                guildTexture.gameObject.SetActive(!showGuildName.Equals(string.Empty));
            }
            if (guildName)
            {
                guildName.text = showGuildName;
                guildName.gameObject.SetActive(!showGuildName.Equals(string.Empty));
            }
        }
        else
        {
            FFileLogger.LogError("FChlgVSLoadingCardItem::SetData() stGuildShowInfo is null");
        }
    


        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Values above 100 are capped at 100. Each step of 17 selects the next sprite: 50 gives index
    /// 2 and 100 gives index 5. The sprite is only turned on, never off, so sprites lit at earlier
    /// values stay lit.
    /// </summary>
    public void SetPercent(int percent)
    {
        if (percent > 100)
        {
            percent = 100;
        }
        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = percent.ToString() + "%";
        }
        int count = percent / 17;
        if (count < percentSpriteList.Length)
        {
            percentSpriteList[count].SetActive(true);
        }
    }

    public void HidePercent()
    {
        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.gameObject.SetActive(false);
        }

        // Hides the parent object of the first progress sprite rather than each sprite one by one.
        if (percentSpriteList.Length > 0)
        {
            percentSpriteList[0].transform.parent.gameObject.SetActive(false);
        }
    }
}
