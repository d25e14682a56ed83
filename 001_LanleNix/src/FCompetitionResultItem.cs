/*
 * Fills one player's entry on a match result screen and passes its button actions to the result UI
 * of the active mode. SetPersonInfo reads PlayerScoreData first, then looks up the player's match
 * data in FPVPManger. Without match data it stops after setting the name, gid and kill count.
 * Otherwise it loads the weapon icon and quality sprite, toggles the marker objects and the tips
 * button, works out IsAI, and loads the head icon, card texture and title. The stored gid, weapon
 * ids, name label and isLeftPos are used later by ShowPopTips and ShowWeapondetail, which go to
 * the LM or bounty result UI depending on which mode flag is set.
 */
using UnityEngine;
using protocol;
using tsf4g_tdr_csharp;
using tdrStruct;

public class FCompetitionResultItem : MonoBehaviour
{
    public UISprite qualityBg;
    public UITexture headIcon;
    public UILabel labelName;
    public GameObject btnShowPopTipsObject;
    public UITexture WeaponTexture;
    public GameObject waiguaobject;
    public GameObject zhongtuituichuobject;
    public UITexture roleTex;

    public int killNum;
    public string weaponName;
    public int qualityIndex;
    public int weaponLv;
    public UITexture titleIcon;
    public UITexture titleRibbon;

    /// <summary>
    /// Set by SetPersonInfo. ShowPopTips uses it to place the pop tip on the opposite side.
    /// </summary>
    bool isLeftPos;

    /// <summary>
    /// Saved here so ShowWeapondetail can pass the weapon and its skin id on without looking the
    /// player up again.
    /// </summary>
    int weaponId;
    int weaponAvatarResID;
   
    
    public ulong playerGid;


    /// <summary>
    /// True when the score data says so, or when the player's pawn is run by
    /// FOfflinePlayerAIController.
    /// </summary>
    public bool IsAI;

    public void SetPersonInfo(PlayerScoreData data,bool iswin,bool isLeft = true)
    {
        isLeftPos = isLeft;
        if (null != labelName)
        {
            labelName.text = data.PlayerName;
        }
        playerGid = data.roleId;

        killNum = data.KillCount;

        CSMatchPlayerData matchData = FPVPManger.Instance.GetMatchPlayerDataByRoleID(playerGid);
        // If match data is missing, the method returns early. Weapon, marker, tips button, IsAI,
        // icon and title updates are all skipped.
        if (null == matchData)
        {
            FFileLogger.LogError("FCompetitionResultItem::SetPersonInfo() matchData is null");
            return;
        }

        this.weaponId = matchData.stMainWeapon.iResId;
        WeaponDetail weaponDetailInfo = matchData.stMainWeapon;

        ResWeaponType weaponsResInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponId);
        if ((weaponsResInfo != null) && (WeaponTexture != null))
        {

            this.weaponName = FTableMgr.BytesToString(ref weaponsResInfo.szWeaponName);
            string weaponIconPath2 = string.Empty;
            // weaponDetailInfo is the same stMainWeapon that weaponId came from. When it is
            // present, the skin-aware icon path is used; otherwise the table's default path is
            // used with avatar id 0.
            if (weaponDetailInfo != null)
            {
                weaponIconPath2 = FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponDetailInfo.iResId, weaponDetailInfo.iSkinAvatarId);
                this.weaponAvatarResID = weaponDetailInfo.iSkinAvatarId;
            }
            else
            {
                weaponIconPath2 = FTableMgr.BytesToString(ref weaponsResInfo.stWeaponIconPath.szItemIconPath2);
                this.weaponAvatarResID = 0;
            }

            FLoadReq weaponIconRes = FResourceMgr.CreateLoadReq(weaponIconPath2);
            FResourceMgr.Instance.Load(weaponIconRes);
            // The asset is read right after Load. If it is missing, the texture is cleared so an
            // earlier icon does not stay on screen.
            if (weaponIconRes != null && weaponIconRes.asset != null)
            {
                WeaponTexture.mainTexture = weaponIconRes.asset as Texture;
            }
            else
            {
                WeaponTexture.mainTexture = null;
            }
        }


        if (null != weaponDetailInfo && null != this.qualityBg)
        {
            string qualityColorDesc = string.Empty;
            // The sprite name is the prefix plus the quality level as text, so level 3 gives
            // "T_icon_pvpnew_03".
            int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weaponDetailInfo.bQuality, out qualityColorDesc);

            qualityIndex = qualityLevel;
            weaponLv = weaponDetailInfo.nLevel;

            if (null != qualityBg)
            {
                string whiteIconQualityPath = "T_icon_pvpnew_0" + qualityLevel.ToString();
                qualityBg.spriteName = whiteIconQualityPath;
            }
        }
        if (waiguaobject != null)
        {
            // Shown only for other players whose Ischet is non-zero. The local player's entry
            // always hides it.
            if (data.Ischet != 0 && data.roleId != FGlobalPlayerData.Instance.PlayerGid)
            {
                waiguaobject.SetActive(true);
            }
            else
            {
                waiguaobject.SetActive(false);
            }
        }

        // This check uses CharactorId, while the cheat and robot checks use roleId.
        if (FPVPManger.Instance.IsPlayerLeaveinMiddle(data.CharactorId))
        {
            if (zhongtuituichuobject != null)
            {
                zhongtuituichuobject.SetActive(true);
            }
        }
        else
        {
            if (zhongtuituichuobject != null)
            {
                zhongtuituichuobject.SetActive(false);
            }
        }
        if (null != this.btnShowPopTipsObject)
        {
            // The tips button is hidden for the local player and for robot roles, and shown for
            // everyone else.
            if (FGlobalPlayerData.Instance.IsPlayerSelf(playerGid) || FPVPManger.Instance.RoomMgr.IsRoleIsRobot(data.roleId))
            {
                this.btnShowPopTipsObject.SetActive(false);
            }
            else
            {
                this.btnShowPopTipsObject.SetActive(true);
            }
        }

        this.IsAI = data.isAI;

        // The pawn lookup can only raise IsAI to true. It never clears a true value taken from the
        // data.
        FPawn targetPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(data.CharactorId);
        if (null != targetPawn)
        { 
            FController controller = targetPawn.GetController();
            if (controller is FOfflinePlayerAIController)
            {
                this.IsAI = true;
            }
        }

        
        string url = string.Empty;
        // The picture URL from match data is passed with the gid as its key, so MSDKUserMgr can
        // load the head icon.
        url = FTableMgr.BytesToString(ref matchData.szPicture);
        if (null != this.headIcon)
        {
            MSDKUserMgr.Instance.AddInForAndLoadIcon(playerGid.ToString(), false, null, null, url, this.headIcon);
        }

        ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(matchData.stRoleInfo.iAvatarResId);
        // If avatar info is missing, the method logs and returns, so the role card and title are
        // not set for this entry.
        if (localAvatarInfo == null || localAvatarInfo.stAvatorDesc == null)
        {
            FFileLogger.LogError("FCompetitionResultItem::SetPersonInfo() localAvatarInfo or stAvatorDescis null");
            return;
        }

        if (null != this.roleTex)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szCardIconPath), roleTex);
        }

        FTitleManager.Instance.SetUITitleInfo(matchData.iTitleId, null, titleIcon, titleRibbon);
    }

    /// <summary>
    /// Returns the main weapon res id of the pawn with this charactor id, falling back to the local
    /// player's pawn.
    /// </summary>
    int GetWaeponResid(ushort charactorid)
    {
        FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorid);
        if (null != pawn)
        {
            return pawn.GetMainWeaponResId();
        }
        pawn = FPlayerController.Instance.MyPawn;
        return pawn.GetMainWeaponResId();
    }
    /// <summary>
    /// Uses the same pawn fallback. It prefers the detail of the first gun slot, then the current
    /// weapon, and otherwise returns null.
    /// </summary>
    WeaponDetail_TssSdt GetWeapon(ushort charactorid)
    {
        FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorid);
        if (null == pawn)
        {
            pawn = FPlayerController.Instance.MyPawn;
        }

        if (pawn.weaponManager.guns.Length > 0 && pawn.weaponManager.guns[0] != null)
        {
            return pawn.weaponManager.guns[0].gun.Detail;
        }
        
        else if (null != pawn.weaponManager && null != pawn.weaponManager.currentWeapon)
        {
            return pawn.weaponManager.currentWeapon.Detail;
        }
        return null;
    }

    public void ShowPopTips()
    {
        Vector3 popTipsPos = Vector3.zero;
        if (null != this.transform.parent)
        {
            // y is the item's local y plus the parent's local y, minus 30, and is never below
            // -162.04. For example, -100 plus -50 gives -180, which is raised to -162.04. x is
            // -298 for left entries and 298 for right ones.
            float offsetValue = (this.transform.localPosition.y + this.transform.parent.localPosition.y) - 30;
            offsetValue = Mathf.Max(-162.04f, offsetValue);
            float posX = -1 * (isLeftPos ? 1 : -1) * 298;
            popTipsPos = new Vector3(posX, offsetValue, 0);
        }
        else
        {
            // Without a parent, the tip position stays at Vector3.zero.
            FFileLogger.LogError("FPVPPersonInfo::ShowPopTips() get popTips pos fail");
        }

        // The LM flag is checked first, so it wins if both are set. If neither is set, nothing is
        // shown.
        if (FCompetitionMgr.Instance.isLMMode)
        {
            FPlayerController.Instance.MyHUD.PVPLMResuktNewUI.ShowPopTips(playerGid, this.labelName.text, this.IsAI, popTipsPos);
        }
        else if (FBountyMgr.Instance.isBountyMode)
        {
            FPlayerController.Instance.MyHUD.PVPBountyResuktNewUI.ShowPopTips(playerGid, labelName.text, IsAI, popTipsPos);
        }
    }

    public void ShowWeapondetail()
    {
        // Uses the same mode routing as ShowPopTips, passing the weapon and skin ids stored by
        // SetPersonInfo.
        if (FCompetitionMgr.Instance.isLMMode)
        {
            FPlayerController.Instance.MyHUD.PVPLMResuktNewUI.ShowWeaponDetail(weaponId, weaponAvatarResID);
        }
        else if (FBountyMgr.Instance.isBountyMode)
        {
            FPlayerController.Instance.MyHUD.PVPBountyResuktNewUI.ShowWeaponDetail(weaponId, weaponAvatarResID);
        }
    }
}
