/*
 * Fills one row of the shake results list from the CSLbsRole that FLbsManager returns for a role
 * id: head icon, name, level and reward items. Rows for roles already shaken show only a marker;
 * the others show the award marker and up to iCount items from astItemList, limited by the number
 * of item slots.
 */
using System;
using protocol;
using UnityEngine;

/// <summary>
/// 摇一摇时列表
/// </summary>
public class FUIShakeFriendListItem : MonoBehaviour
{
    public UITexture friendHeadIcon;
    public UILabel friendNamelabel;
    public UILabel lvlLabel;
    public FUIItem[] items;
    public GameObject alreadyShakeObj;
    public GameObject awardObj;

    protocol.CSLbsRole roleData = new CSLbsRole();

    void Start()
    {
    }

    public void SetData(UInt64 ullRoleId)
    {
        CSLbsRole roleRankInfo = FLbsManager.Instance.GetShakeFriendRoleInfo(ullRoleId);
        roleData = roleRankInfo;
        if (roleRankInfo == null)
        {
            // The row is hidden on a missing role, but a successful call does not reactivate it.
            FFileLogger.LogError("[FUIShakeFriendListItem]:SetData Guild=" + ullRoleId + " is not exist");
            gameObject.SetActive(false);
            return;
        }

		if ( friendHeadIcon ) {
			// The default icon is set first so a reused row does not keep the previous role's
			// image while the new one loads.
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
		if (null != lvlLabel)
		{
			lvlLabel.text = "LV" + roleRankInfo.iLevel;
		}

        ShowItemInfo();
    }

    void ShowItemInfo()
    {
        // With no item slots the method returns before the award and already-shaken markers are
        // touched, so they keep their earlier state.
        if (items == null)
        {
            return;
        }
        if (items.Length == 0)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        if (awardObj != null)
        {
            awardObj.SetActive(false);
        }
        if (alreadyShakeObj != null)
        {
            alreadyShakeObj.SetActive(false);
        }
        if (roleData == null)
        {
            return;
        }
        // A flag of 1 or more means the role was already shaken: only that marker is shown and no
        // items.
        if (roleData.bShakeFlag >= 1)
        {
            if (alreadyShakeObj != null)
            {
                alreadyShakeObj.SetActive(true);
            }
            return;
        }
        else
        {
            if (awardObj != null)
            {
                awardObj.SetActive(true);
            }
        }
        if (roleData.astItemList == null)
        {
            return;
        }
        // Items are listed only when iCount is positive and the array is non-empty; the award
        // marker stays visible either way.
        if (roleData.astItemList.Length == 0 || roleData.iCount <= 0)
        {
            return;
        }
        // If iCount is larger than the array, the mismatch is logged and no items are shown. For
        // example, iCount 3 with 2 entries shows none.
        if (roleData.astItemList.Length < roleData.iCount)
        {
            FFileLogger.Log("[FUIShakeFriendListItem]: ShowItemInfo iCount ismore then astItemList.Length!");
            return;
        }
        int len = items.Length;
        // Example: iCount 4 with 3 slots fills 3 slots; iCount 2 with 3 slots fills 2, and the
        // third slot stays hidden.
        if (roleData.iCount<items.Length)
        {
            len = roleData.iCount;
        }
       
        for (int i = 0; i < len; i++)
        {
             items[i].SetData((int)roleData.astItemList[i].dwResID, (int)roleData.astItemList[i].dwRevID, roleData.astItemList[i].wNum, 0,-1);
        } 
    }
}
