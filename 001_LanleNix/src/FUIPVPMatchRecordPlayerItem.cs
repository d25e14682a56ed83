/*
 * Shows one player's row in the match-record popup: name, kill and death counts, weapon icon and
 * quality, head icon, and the add-friend controls. UpdateInfo stores the record in itemInfo, which
 * AddFriend reads later, so AddFriend relies on UpdateInfo having run first. AI entries get a
 * randomly numbered head icon and always offer the add-friend button. Real players get their head
 * image from a URL and show either the friended mark or the button.
 */
using System;
using UnityEngine;

public class FUIPVPMatchRecordPlayerItem : MonoBehaviour
{
    public UISprite datausualSprite;
    public UISprite leaveingInMiddeSprite;

    public UITexture headIconTex;
    public UILabel nameLabel;
    public UILabel killLabel;
    public UILabel deadLabel;
    public UITexture gunTex;
    public UISprite gunQuailtySprite;
    public UIButton addFriendBtn;
    public UISprite friendedSprite;
    public GameObject playerPartObject;
    public GameObject nullPlayerObject;

    /// <summary>
    /// Holds the record from the last UpdateInfo call; AddFriend reads its role id and AI flag.
    /// </summary>
    public protocol.PvpSingleBattleItem itemInfo;


    void Start()
    {
        
    }

    public void UpdateInfo(protocol.PvpSingleBattleItem ItemInfo)
    {
        itemInfo = ItemInfo;
        // Both friend controls start hidden, so exactly one is turned on by the branches below.
        addFriendBtn.gameObject.SetActive(false);
        friendedSprite.gameObject.SetActive(false);
        if (ItemInfo.chIsAI > 0)
        {
            System.Random random = new System.Random(System.DateTime.Now.Millisecond);
            // Next(1, 40) yields 1 to 39. Values under 10 get a leading zero so the suffix is
            // always two digits; for example, 7 becomes "07" and 23 stays "23".
            int randomSeed = random.Next(1, 40);
            string iconPath = FDefaultValues.Instance.GetString("PVPAIICON");
            if (randomSeed < 10)
            {
                iconPath = iconPath + "0" + randomSeed;
            }
            else
            {
                iconPath = iconPath + randomSeed;
            }
            if(headIconTex != null)
            {
                FLoadReq iconReq = FResourceMgr.CreateLoadReq(iconPath,ELoadResType.Default);
                FResourceMgr.Instance.Load(iconReq,false);
                // A missing asset clears the texture instead of leaving the previous image in
                // place.
                if(iconReq!=null && iconReq.asset != null)
                {
                    headIconTex.mainTexture = iconReq.asset as Texture;
                }
                else
                {
                    headIconTex.mainTexture = null;
                }
            }

            addFriendBtn.gameObject.SetActive(true);
        }
        else
        {
            if (headIconTex != null)
            {
                string headIconUrl = FTableMgr.BytesToString(ref ItemInfo.szHeadImgUrl);

                MSDKUserMgr.Instance.AddInForAndLoadIcon(ItemInfo.ullRoleId.ToString(), false, null, null, headIconUrl, headIconTex);
            }

            // A role id for which IsRecommendFriend returns true shows the friended mark instead
            // of the add button.
            if(FFriendSysManager.Instance.IsRecommendFriend(ItemInfo.ullRoleId))
            {
                friendedSprite.gameObject.SetActive(true);
            }
            else
            {
                addFriendBtn.gameObject.SetActive(true);
            }
        }

        

        if (nameLabel != null)
        {
            nameLabel.text = FTableMgr.BytesToString(ref ItemInfo.szPlatName);
        }
        if(datausualSprite != null)
        {
            datausualSprite.gameObject.SetActive(false);
        }
        if (leaveingInMiddeSprite != null)
        {
            leaveingInMiddeSprite.gameObject.SetActive(false);
        }
        if (killLabel != null)
        {
            killLabel.text = ItemInfo.iKillCnt.ToString();
        }
        if (deadLabel != null)
        {
            deadLabel.text = ItemInfo.iKilledCnt.ToString();
        }
        if (gunQuailtySprite != null)
        {
            string quality = string.Empty;
            int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(ItemInfo.bWeaponQuality, out quality);
            // The level returned by GetWeaponQualityLevelDesc is appended after "0". The
            // description written to quality is not used here.
            gunQuailtySprite.spriteName = "T_Icon_pvppinzhi_0" + qualityLevel;
        }

        tdrStruct.ResWeaponType itemWeaponRes = FTableMgr.Instance.weaponTypeTable.FindRecord(ItemInfo.iWeaponId);
        // The gun icon is only touched when the weapon id has a row in weaponTypeTable; otherwise
        // gunTex keeps whatever it showed before.
        if (itemWeaponRes != null)
        {
            if (gunTex != null)
            {
                string iconPath = FTableMgr.BytesToString(ref itemWeaponRes.stWeaponIconPath.szItemIconPath2);
                FLoadReq gunReq = FResourceMgr.CreateLoadReq(iconPath, ELoadResType.Default);
                FResourceMgr.Instance.Load(gunReq, false);
                if (gunReq != null && gunReq.asset != null)
                {
                    gunTex.mainTexture = gunReq.asset as Texture;
                }
                else
                {
                    gunTex.mainTexture = null;
                }
            }
        }
    }

    public void AddFriend()
    {
        // When ApplyAddFriend succeeds, the button is swapped for the friended mark; on failure
        // nothing changes.
        if(FFriendSysManager.Instance.ApplyAddFriend(itemInfo.ullRoleId, itemInfo.chIsAI > 0))
        {
            addFriendBtn.gameObject.SetActive(false);
            friendedSprite.gameObject.SetActive(true);
        }
    }
}
