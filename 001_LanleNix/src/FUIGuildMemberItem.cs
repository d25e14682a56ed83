/*
 * Draws one row of the guild member list and handles clicks on it. SetData looks up a role id in
 * FGuildManager and fills the avatar, name, level, weekly activity, title markers, admin button
 * and weapon icon, highlighting the local player's own row. mCurMemberGID keeps the id from the
 * last SetData call, and both the row click and the admin button act on it. Clicking your own row
 * opens the team state, while clicking another member's row sends a friend operation request.
 */
using UnityEngine;

public class FUIGuildMemberItem : MonoBehaviour
{
    public GameObject ObjectLeader;
    public GameObject ObjectAdmin;
    public UITexture TextureIcon;

    public UITexture WeaponTex;
    public UISprite SpriteWeaponQuality;

    public UILabel LabelVip;
    public GameObject ObjectVIP;

    public UILabel LabelGameName;
    public UILabel LabelLevel;
    public UILabel LabelActivity;

    public GameObject ButtonAdmin;

    public GameObject ObjectNormal;
    public Color NormalTextColor;

    public GameObject ObjectLight;
    public Color LightTextColor;

    //当前gid
    public ulong mCurMemberGID;

    private void Awake()
    {
        // The whole row is the click target; assigning onClick replaces any earlier handler.
        UIEventListener btnListener = UIEventListener.Get(gameObject);
        btnListener.onClick = ClickItem;
    }

    void ClickItem(GameObject btn)
    {
        // Stored before branching; the main panel's GetAdjustIndex reads this id.
        FGuildManager.Instance.clickMemberRoleId = mCurMemberGID;
        if (mCurMemberGID == FGlobalPlayerData.Instance.PlayerGid)
        {
            FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null);
            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
        }
        else
        {
            FFriendSysManager.Instance.nowViewFriendId = mCurMemberGID;
            // For another member, records the id as the viewed friend and sends friend operation 7
            // for that role.
            FFriendSysManager.Instance.ReqFriendOperation(string.Empty, mCurMemberGID, 7, 0);
        }

    }

    public void SetData(ulong ullRoleID)
    {
        // Cleared first so a failed lookup does not leave the previous member's id on the hidden
        // row.
        mCurMemberGID = 0;
        FGuildMemberInfo memberInfo = FGuildManager.Instance.GetGuildMemberInfo(ullRoleID);
        if (memberInfo == null)
        {
            FFileLogger.LogError("[FUIGuildMemberItem]:SetData ROLE=" + ullRoleID + " is not exist");
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        mCurMemberGID = ullRoleID;
        if (TextureIcon)
        {
            if (mCurMemberGID == FGlobalPlayerData.Instance.PlayerGid)
            {
                // The local player's avatar comes from GetSelfIcon; other members load by role id
                // and headImageUrl.
                MSDKUserMgr.Instance.GetSelfIcon(ref TextureIcon);
            }
            else
            {
                MSDKUserMgr.Instance.AddInForAndLoadIcon(ullRoleID.ToString(), false, null, null, memberInfo.headImageUrl, TextureIcon);
            }
        }

        // Highlight colour for your own row, normal colour otherwise. Your own name is taken from
        // FGlobalPlayerData rather than from the member info.
        Color color = NormalTextColor;
        if (mCurMemberGID == FGlobalPlayerData.Instance.PlayerGid)
        {
            color = LightTextColor;
            if (ObjectNormal)
            {
                ObjectNormal.SetActive(false);
            }
            if (ObjectLight)
            {
                ObjectLight.SetActive(true);
            }

            if (LabelGameName)
            {
                LabelGameName.text = FGlobalPlayerData.Instance.PlayerName;
                LabelGameName.color = color;
            }
        }
        else
        {
            if (ObjectNormal)
            {
                ObjectNormal.SetActive(true);
            }
            if (ObjectLight)
            {
                ObjectLight.SetActive(false);
            }

            if (LabelGameName)
            {
                LabelGameName.text = memberInfo.strName;
                LabelGameName.color = color;
            }
        }

        if (LabelLevel)
        {
            LabelLevel.text = "Lv." + memberInfo.nLevel.ToString();
            LabelLevel.color = color;
        }

        if (LabelActivity)
        {
            LabelActivity.text = memberInfo.iWeekActivity.ToString();
            LabelActivity.color = color;
        }

        // The admin button shows when the local player holds a nonzero job and the row is someone
        // else's. It also moves the weapon texture to x 158.7 instead of 186.42.
        bool bAdmin = (FGuildManager.Instance.SelfGuildJob != 0 && FGlobalPlayerData.Instance.PlayerGid != mCurMemberGID);
        if (ButtonAdmin)
        {
            if (bAdmin)
            {
                ButtonAdmin.SetActive(true);
            }
            else
            {
                ButtonAdmin.SetActive(false);
            }
        }

        if (WeaponTex)
        {
            WeaponTex.transform.localPosition = (bAdmin ? new Vector3(158.7f, 3f, 0) : new Vector3(186.42f, 3f, 0));
        }

        // Both markers are cleared before the switch so a reused row never keeps an old marker;
        // title 2 shows the leader marker, 1 the admin marker, and any other value shows neither.
        if (ObjectLeader)
            ObjectLeader.SetActive(false);
        if (ObjectAdmin)
            ObjectAdmin.SetActive(false);

        switch (memberInfo.nTitle)
        {
            case 2:
                if (ObjectLeader)
                    ObjectLeader.SetActive(true);
                break;
            case 1:
                if (ObjectAdmin)
                    ObjectAdmin.SetActive(true);
                break;
            default:
                break;
        }
        SetWeaponIcon(memberInfo.weaponResId, memberInfo.weaponQuality);
    }

    /// <summary>
    /// Loads the weapon's small icon from the item table. Quality levels above zero pick a sprite
    /// by suffix, so level 3 gives "T_Icon_pvppinzhi_03"; zero or below hides the quality sprite.
    /// When no item record is found, both the quality sprite and the weapon texture are hidden.
    /// </summary>
    void SetWeaponIcon(int nResID, int nQuality)
    {
        if (WeaponTex == null)
        {
            return;
        }
        tdrStruct.ResItemInfo tdrResInfo = FTableMgr.Instance.itemDescTable.FindRecord(nResID);
        if (tdrResInfo != null)
        {
            string strIcon = FTableMgr.BytesToString(ref tdrResInfo.szSmallIconPath);
            FUICommon.LoadUITexture(strIcon, WeaponTex);

            if (SpriteWeaponQuality)
            {
                string strWeaponQualityDesc = string.Empty;
                int nWeaponQuality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(nQuality, out strWeaponQualityDesc);
                if (nWeaponQuality > 0)
                {
                    SpriteWeaponQuality.gameObject.SetActive(true);
                    SpriteWeaponQuality.spriteName = "T_Icon_pvppinzhi_0" + nWeaponQuality;
                }
                else
                {
                    SpriteWeaponQuality.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (SpriteWeaponQuality)
            {
                SpriteWeaponQuality.gameObject.SetActive(false);
            }
            if (WeaponTex)
            {
                WeaponTex.gameObject.SetActive(false);
            }
        }
    }

    public void OnAdminBtnClick()
    {
        // Records this row's member as the current selection before the admin dialog opens, so the
        // dialog acts on the last id set by SetData.
        FGuildManager.Instance.mCurSelectMember = mCurMemberGID;
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Admin, true);
    }
}
