/*
 * Fills a friend row's name, score, avatar and VIP badge. The player's own row loads its own icon
 * and takes the VIP level from global player data when game VIP display is on. Other rows load the
 * icon by gid string and take VIP from the friend list. A VIP level of 0 hides the badge's parent
 * object.
 */
using System;
using UnityEngine;

public class FLevelFriendItem : MonoBehaviour
{
    public UITexture icon;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UILabel VipLabel;

    /// <summary>
    /// Unloads the icon's texture and clears the reference when the row is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (icon != null)
        {
            Resources.UnloadAsset(icon.mainTexture);
            icon.mainTexture = null;
        }
    }

    public void SetData(string gid, string name, int totalScore, UInt64 igid, bool isShowScore = true)
    {
        // A null gid or name leaves the row untouched.
        if (gid == null || name == null)
        {
            return;
        }

        nameLabel.text = name;
        // The score text is set even when the label is about to be hidden.
        scoreLabel.text = totalScore.ToString();

        if (isShowScore)
        {
            scoreLabel.gameObject.SetActive(true);
        }
        else
        {
            scoreLabel.gameObject.SetActive(false);
        }

        int iVipLev = 0;
        // Comparing the numeric gid with the player's own decides between the self and friend
        // branches.
        if (igid == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (FGlobalPlayerData.Instance.IsShowGameVip)
            {
                iVipLev = FGlobalPlayerData.Instance.VipLevel;
            }

            MSDKUserMgr.Instance.GetSelfIcon(ref icon);
        }
        else
        {
            MSDKUserMgr.Instance.GetUserIcon(gid, ref icon);

            protocol.FriendNewBaseInfo SinBaseInfo = FFriendSysManager.Instance.GetFriendById(igid);
            if (SinBaseInfo != null)
            {
                iVipLev = SinBaseInfo.stRoleBaseInfo.bGameVip;
            }
        }

        if (VipLabel != null)
        {
            // With no VIP level found, iVipLev stays 0 and the badge is hidden.
            if (iVipLev <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = iVipLev.ToString();
            }
        }
    }
}
