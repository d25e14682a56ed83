/*
 * Shows one member of a team PvE room. SetTeamPlayerData stores a TmpTeamMember, and UpdateInfo
 * redraws the item's labels, icons and state objects from it, ending with Updatedelay for the
 * network indicator. UpdateInfo also reads shared singletons (team manager, global player data,
 * storage) to choose the ready marker, host label, kick button and self/other background, so it
 * has to be called again when those change. OnClickKickOff opens a confirmation popup, and the
 * answer comes back through ClickComfirm, which sends the kick request for the stored player.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FPVETeamMemberPanelItem : MonoBehaviour
{
    public UITexture HeadTex;
    public UILabel PlayerNameLabel;

    public UILabel BattlePowerLabel;
    public UILabel weaponPowerLabel; //最强武器的火力值

    public UITexture GunTexture;
    public UISprite gunQualitySprite;

    public UILabel VipLabel;
    /// <summary>
    /// Member last passed to SetTeamPlayerData; UpdateInfo, OnClickKickOff, ClickComfirm and
    /// Updatedelay all read it, and UpdateInfo only logs and returns while it is null.
    /// </summary>
    TmpTeamMember playerData;

    public GameObject RoomCreateLabel;
    public GameObject KickOffBtn;

    public GameObject playerPart;
    public GameObject emptyPart;

    public GameObject inReadyObject;
    public GameObject hasReadObject;

    public GameObject bkMySelfObject;
    public GameObject otherObject;

    //称号
    public UITexture titleIcon;
    public UITexture titleRibbon;

    public FUIPVPNetInfo netInfo;

    // Use this for initialization
    void Start()
    {
    }

    public void SetTeamPlayerData(TmpTeamMember data)
    {
        playerData = data;
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        if (playerData == null)
        {
            FDebug.LogError("playerData is null in FPVETeamMemberPanelItem Updateinfo");
            return;
        }

        if (BattlePowerLabel != null)
        {
            BattlePowerLabel.text = playerData.iCombatPower.ToString();
        }

        if (weaponPowerLabel != null)
        {
            weaponPowerLabel.text = playerData.iFirePower.ToString();
        }
        

        // Unlike the power labels, PlayerNameLabel is used without a null check, so it must be
        // assigned in the inspector.
        PlayerNameLabel.text = FTableMgr.BytesToString(ref playerData.szPlayerName);

        int mainhandWeaponId = playerData.iWeaponResID;
        // The weapon table lookup only gates the icon: if the weapon id has no record, the gun
        // texture and quality sprite keep whatever they showed before.
        ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(mainhandWeaponId);

        if (resWeaponType != null && GunTexture != null)
        {
            string path = FWeaponUtil.Instance.GetWeapon2DIconPath2(mainhandWeaponId, playerData.iWeaponSkinAvatarId);
            FResourceMgr.Instance.LoadTexture(GunTexture, path);

            if (gunQualitySprite != null)
            {
                string qualityName = string.Empty;
                // The quality name from the out parameter is not used; the returned integer is
                // appended to the sprite prefix, so quality 3 gives "T_icon_pvpnew_03".
                int qualityInt = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(playerData.bWeaponQuality, out qualityName);

                gunQualitySprite.spriteName = "T_icon_pvpnew_0" + qualityInt;
            }
        }

        int resId = playerData.iAvatarResId;
        // For the local player, the avatar currently equipped in storage replaces the avatar id
        // carried in the team data; if storage returns none, the team data's id is kept.
        if(FGlobalPlayerData.Instance.PlayerGid == playerData.ullRoleID)
        {
            SkinOne avatarInfo = StorageModule.Instance.GetEquipAvatarInfo();
            if (avatarInfo != null)
            {
                resId = avatarInfo.iAvatarID;
            }
        }
        
        ResAvatarType avatorRes = StorageModule.Instance.GetLocalAvatarInfo(resId);

        if (avatorRes != null && HeadTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref avatorRes.stAvatorDesc.szHeadIconPath), HeadTex);
        }

        //准备
        inReadyObject.SetActive(false);
        // Both ready markers are cleared first so exactly one ends up active; the team creator
        // always shows as ready whatever bIsReady holds.
        hasReadObject.SetActive(false);
        if (playerData.bIsReady == 1 || FTeamPVEMgr.Instance.IsTeamCreaterByRoleID(playerData.ullRoleID))
        {
            hasReadObject.SetActive(true);
        }
        else
        {
            inReadyObject.SetActive(true);
        }

        // The host label goes on the creator's row, and the kick button only on other members'
        // rows when the local player created the team, so at most one of the two is active.
        RoomCreateLabel.SetActive(false);
        KickOffBtn.SetActive(false);
        if (FTeamPVEMgr.Instance.IsTeamCreaterByRoleID(playerData.ullRoleID))
        {
            RoomCreateLabel.SetActive(true);
        }
        else if (FTeamPVEMgr.Instance.IsMySelfTeamCreate())
        {
            KickOffBtn.SetActive(true);
        }

        bkMySelfObject.SetActive(false);
        otherObject.SetActive(false);
        if (FGlobalPlayerData.Instance.IsPlayerSelf(playerData.ullRoleID))
        {
            bkMySelfObject.SetActive(true);
        }
        else
        {
            otherObject.SetActive(true);
        }

        //称号
        if (titleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(playerData.iTitleId, null, titleIcon, titleRibbon);
        }

        //更新网络状态
        Updatedelay();

    }

    /// <summary>
    /// Popup callback for OnClickKickOff: true means the player confirmed and the kick is sent for
    /// the stored member; false does nothing.
    /// </summary>
    public void ClickComfirm(bool iskick)
    {
        if (iskick)
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendKickPlayer(playerData.ullRoleID);
        }

    }


    public void OnClickKickOff()
    {
        // Popup message 700101 is a format string that takes the member's name as argument {0}.
        string str = string.Format(FTableMgr.Instance.GetPopMsgStr(700101), FTableMgr.BytesToString(ref playerData.szPlayerName));
        FPopMsgMgr.Instance.Show(str, POPMSG_TYPE.OK_NO, null, ClickComfirm);
    }

    public void OnCLickInviteFriend()
    {

        // While the multi-player PvE close state is set, tip 282 is shown for 2 seconds and the
        // invite panel is not opened.
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2.0f);
            return;
        }
        
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVETeamInvitePanel != null)
        {
            FFrontEndHUD.Instance.PVETeamInvitePanel.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The local player's delay is read live from the PvP manager; other members show the
    /// iNetworkDelay held in their team data.
    /// </summary>
    public void Updatedelay()
    {
        if (netInfo != null && playerData != null)
        {
            if (playerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                netInfo.RefreshState(FPVPManger.Instance.GetNetDelay());
            }
            else
            {
                netInfo.RefreshState(playerData.iNetworkDelay);
            }
        }
    }

    /// <summary>
    /// On confirmation, sends the start-match request with false.
    /// </summary>
    void CALLBACK_StartMatch(bool isTrue)
    {
        if (isTrue)
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendStartMatch(false);
        }
    }

}
