/*
 * Fills a teammate info panel for either the main role or a mercenary slot (EUITST_MAIN or
 * EUITST_LANSQUENET). SetTeammateInfo reads the local player's own data, and SetFriendTeammateInfo
 * reads the friend detail that FFriendSysManager currently shows. Both setters store the GID in
 * teamPlayerGid and hide the action buttons before filling labels for the slot type, then switch
 * on only the buttons that apply. playerName and teamPlayerGid are kept for the later blacklist
 * and mercenary off-battle handlers, so a setter has to run before those buttons are used. The
 * click handlers show OK/NO popups whose callbacks send friend or blacklist requests and then
 * leave the current front-end state.
 */
using System;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using UnityEngine;

/// <summary>
/// 队友信息面板
/// 主角和佣兵共用
/// </summary>
public class FUITeammateInfo : MonoBehaviour
{
    /// <summary>
    /// Pop-message id whose text is the body of the delete-friend confirmation popup in
    /// DeleteFriendOnClick.
    /// </summary>
    public const int DEL_FRIEND_ENSURE_ID = 700053;

    /// <summary>
    /// Head texture for the main role or friend; it is passed by ref to the MSDKUserMgr icon calls,
    /// which fill it.
    /// </summary>
    public UITexture texMainRole;

    [Tooltip("角色的小头像")]
    public UITexture SpriteIcon;
    [Tooltip("角色的名称")]
    public UILabel LabelName;
    [Tooltip("角色当前的等级")]
    public UILabel LabelLevel;
    [Tooltip("角色当前的战斗力")]
    public UILabel BattlePower;
    [Tooltip("升级按钮")]
    public UIButton ButtonUpgrade;
    [Tooltip("角色升级的小圆点")]
    public UISprite UpgradeHotPoint;
    [Tooltip("佣兵品阶图")]
    public UISprite LansquenetQulityType;
    [Tooltip("角色的UID")]
    public UILabel LabelRoleUID;
    [Tooltip("佣兵类型的图标")]
    public UISprite LansqTypeIcon;
    [Tooltip("携带武器的火力值")]
    public UILabel LabelWeaponPower;
    [Tooltip("升级经验条")]
    public UIProgressBar ProgressLvLExp;
    [Tooltip("主角VIP等级")]
    public UILabel LabelRoleVipLevel;
    [Tooltip("佣兵下阵按钮")]
    public GameObject BtnLansqOffBattle;
    [Tooltip("主角更换皮肤按钮")]
    public GameObject BtnRoleChangeAvatar;
    [Tooltip("主角成就按钮小红点")]
    public GameObject achieveRedPoint;

    #region 好友信息面板新加

    [Tooltip("删除好友按钮")]
    public GameObject btnDelFriendGo;

    [Tooltip("添加好友按钮")]
    public GameObject btnAddFriendGo;

    [Tooltip("加入黑名单按钮")]
    public GameObject btnAddBlacklistGo;

    [Tooltip("移出黑名单按钮")]
    public GameObject btnRemoveBlacklistGo;

    [Tooltip("好友VIP会员按钮")]
    public UISprite spPlatVip;

    public UIButton btnPlatVip;

    [Tooltip("成就按钮")]
    public GameObject btnAchievementGo;


    #endregion

    [Tooltip("远征模式上阵好友")]
    public GameObject btnEnterBattle;
    [Tooltip("远征模式下阵好友")]
    public GameObject btnOutBattle;

    /// <summary>
    /// Writes the main-hand weapon's battle power into LabelWeaponPower, or "0" when no weapon can
    /// be resolved. For the main role the GID argument is not used, and the main role GID comes
    /// from StorageModule instead. Nothing is written when LabelWeaponPower is unassigned or Type
    /// matches neither case.
    /// </summary>
    public void RefreshWeaponPower(FUITeamBottomSlot.EUITeamSlotType Type,int GID)
    {
        switch (Type)
        {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                {
                    if (LabelWeaponPower)
                    {
                        //动态更新武器
                        protocol.PlayListDetail list = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
                        // No taken-weapon list for the main role shows 0; the return ends the
                        // method the same way the break would, since nothing follows the switch.
                        if (list == null)
                        {
                            LabelWeaponPower.text = "0";
                            return;
                        }
                        // A main-hand id with no matching weapon record also ends as "0".
                        FWeaponProp weapon = StorageModule.Instance.GetWeaponInfo(list.iMainHandID);
                        if (weapon != null)
                        {
                            //显示
                            LabelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(weapon.weaponDetail, 0, 0, 0).ToString();
                        }
                        else
                        {
                            LabelWeaponPower.text = "0";
                        }
                    }
                    break;
                }
            //默认佣兵显示信息
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                {
                    if (LabelWeaponPower)
                    {
                        // A mercenary's weapon can come from two sources: its taken-weapon list,
                        // or the substitute mercenary info that holds a weapon GID.
                        protocol.PlayListDetail list = StorageModule.Instance.GetPlayerWeaponTakenInfo(GID);

                        SubstituteLansquentInfo palyerWeapon = FLansquenetManager.Instance.GetSubLansInfo(GID);

                        // Only when both sources are missing does it show 0 at once; any other
                        // case goes on to resolve a weapon.
                        if (list == null && palyerWeapon == null)
                        {
                            LabelWeaponPower.text = "0";
                            break;
                        }

                        FWeaponProp weapon = null;

                        // The taken list wins whenever it exists, so the substitute weapon is used
                        // only when there is no list.
                        if( list != null )
                        {
                            //主武器
                            weapon = StorageModule.Instance.GetWeaponInfo(list.iMainHandID);
                        }
                        else if( palyerWeapon != null)
                        {
                            weapon = StorageModule.Instance.GetWeaponInfo(palyerWeapon.weaponGid);
                        }                     

                        if (weapon != null)
                        {
                            LabelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(weapon.weaponDetail, 0, 0, 0).ToString();
                        }
                        else
                        {
                            // Fallback when no weapon record was found: the label is set to 0
                            // first, then overwritten with the power of the mercenary's default
                            // weapon at level 1. If the mercenary data, its base table record or
                            // the weapon detail is missing, the 0 stays.
                            FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(GID, 0);

                            LabelWeaponPower.text = "0";

                            tdrStruct.ResLansquenetBase record = null;

                            if (data != null)
                            {
                                record = FTableMgr.Instance.lansquenetBaseTable.FindRecord(data.resId);
                            }

                            if (record != null)
                            {
                                //默认主武器
                                WeaponDetail_TssSdt main = FWeaponUtil.Instance.GetWeaponLevelDetail(record.iDefaultWeaponResId, 1, 0, false);
                                if (main != null)
                                {
                                    // The zeros passed here match every other GetWeaponBattlePower
                                    // call in this class.
                                    int battlepower = FWeaponUtil.Instance.GetWeaponBattlePower(main, 0, 0, 0);
                                    LabelWeaponPower.text = battlepower.ToString();
                                }
                            }
                        }                       
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Fills the panel from the local player's data. For EUITST_MAIN it reads the active role. For
    /// EUITST_LANSQUENET it reads the mercenary with this GID. Each button is first set inactive,
    /// so nothing stays visible from the previous call on the same panel, and each branch then
    /// enables only what applies to it.
    /// </summary>
    public void SetTeammateInfo(FUITeamBottomSlot.EUITeamSlotType Type,int GID)
    {
        // Kept for LansquenetOffBattle and for GetBlacklistRoleId when no friend detail is shown.
        teamPlayerGid = GID;

       if( btnDelFriendGo )
        {
            btnDelFriendGo.SetActive(false);
        }

        if( btnAddFriendGo )
        {
            btnAddFriendGo.SetActive(false);
        }

        if( btnAddBlacklistGo )
        {
            btnAddBlacklistGo.SetActive(false);
        }

        if( btnRemoveBlacklistGo )
        {
            btnRemoveBlacklistGo.SetActive(false);
        }		
    

        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        if (BtnLansqOffBattle)
        {
            BtnLansqOffBattle.SetActive(false);
        }

        if (BtnRoleChangeAvatar)
        {
            BtnRoleChangeAvatar.SetActive(false);
        }

        if (btnAchievementGo)
        {
            btnAchievementGo.SetActive(false);
        }

        if (btnEnterBattle)
        {
            btnEnterBattle.SetActive(false);
        }

        if (btnOutBattle)
        {
            btnOutBattle.SetActive(false);
        }

        switch (Type)
        {
            // The main role branch ignores GID for its lookup and uses the active role GID from
            // FRoleManager.
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                {
                    if (btnAchievementGo)
                    {
                        // The achievement button shows unless the achievement function is
                        // disabled.
                        btnAchievementGo.SetActive(!FAchievementMgr.Instance.IsFuncDisable());
                    }

                    if( null != achieveRedPoint )
                    {
                        // The red point shows when any achievement is completed or a new title tip
                        // exists.
                        achieveRedPoint.SetActive( FAchievementMgr.Instance.completeNum > 0 ||
                                                    FTitleManager.Instance.IsHaveNewTips );
                    }

                    // The platform VIP badge uses the local player's platform level and Game
                    // Center login value.
                    SetPlatVip(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin);
                    int gid = FRoleManager.Instance.GetActiveRoleGID();

                    FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);

                    // With no role data the labels keep their old text, but weapon power and VIP
                    // level below are still refreshed.
                    if (roleData != null)
                    {
                        if (LabelName)
                        {
                            // The name comes from the account info bytes, not from roleData. The
                            // head icon is fetched only when LabelName is assigned.
                            LabelName.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);

                            MSDKUserMgr.Instance.GetSelfIcon(ref texMainRole);
                            // Cached so the add-to-blacklist request can send the displayed name.
                            playerName = LabelName.text;
                        }

                        if (LabelLevel)
                        {
                            LabelLevel.text = roleData.level.ToString();
                        }

                        if (BattlePower)
                        {
                            BattlePower.text = roleData.attrCalculator.BattlePower.ToString();
                        }

                        if (LansquenetQulityType)
                        {
                            LansquenetQulityType.gameObject.SetActive(false);
                        }

                        if (LabelRoleUID)
                        {
                            LabelRoleUID.text = string.Format("{0}：{1}", FTableMgr.Instance.GetPopMsgStr(468), FGlobalPlayerData.Instance.PlayerGid);
                        }

                        if (UpgradeHotPoint)
                        {
                            // Checks equipment slots 0 to 4 and lights the point at the first slot
                            // whose check returns 0 or the privilege or honour type. The access
                            // check inside the loop ends it at once when the equipment upgrade
                            // system is disabled, so the point stays hidden.
                            for (int i = 0; i < 5; i++)
                            {
                                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PlayerEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
                                {
                                    break;
                                }

                                int ret = FUIActorUtil.Instance.IsEuqipCanUpLevel(gid, i, -1, -1);
                                if (ret == 0 || ret == (int)(FPlayerEquipType.FUIT_PRIVILEGE)|| ret == (int)(FPlayerEquipType.FUIT_HONOUR))
                                {
                                    UpgradeHotPoint.gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }

                        if (ProgressLvLExp)
                        {
                            if (roleData != null)
                            {
                                // Exp within the current level. For example, curExp 1500, a level
                                // total of 1000 and a need of 2000 give (1500 - 1000) / 2000 =
                                // 0.25.
                                float cur = roleData.curExp - roleData.GetLevelTotalExp(roleData.level - 1);
                                float leveNeed = roleData.GetLeveUpNeedExp(roleData.level - 1);

                                // A need below 0.1 counts as zero, which avoids a division by zero
                                // and shows an empty bar.
                                if (leveNeed - 0.1 <= 0)
                                {
                                    ProgressLvLExp.value = 0.0f;
                                }
                                else
                                {
                                    ProgressLvLExp.value = cur / leveNeed;
                                }
                            }
                            else
                            {
                                ProgressLvLExp.value = 0;
                            }
                        }

                        // The change-avatar button is shown only for the main role with role data
                        // found.
                        if (BtnRoleChangeAvatar)
                        {
                            BtnRoleChangeAvatar.SetActive(true);
                        }

                    }

                    // Runs even when roleData was null, so the weapon label is always refreshed
                    // for the main role.
                    RefreshWeaponPower(Type,GID);

                    if (LabelRoleVipLevel)
                    {
                        // The label's parent object is toggled, so everything under it hides with
                        // the label when VIP level is 0 or less or game VIP display is off.
                        if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)                        
                        {
                            LabelRoleVipLevel.gameObject.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            LabelRoleVipLevel.gameObject.transform.parent.gameObject.SetActive(true);
                            LabelRoleVipLevel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
                        }
                    }

                    break;
                }

            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                {
                    // Mercenaries pass level 0 and no Game Center login; the badge then depends on
                    // what GetPlatVipDesc returns for those values and on the login platform.
                    SetPlatVip(0,0);

                    // When no mercenary data is found, every label keeps its old text, but weapon
                    // power is still refreshed after the block.
                    FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(GID, 0);

                    if (data != null)
                    {
                        if (SpriteIcon)
                        {
                            FUICommon.SetItemIcon(data.resId, SpriteIcon, 0, null);                            
                        }

                        if (LabelName)
                        {
                            LabelName.text = data.roleName;
                            playerName = data.roleName;
                        }

                        if (LabelLevel)
                        {
                            LabelLevel.text = data.level.ToString();
                        }

                        if (BattlePower)
                        {
                            BattlePower.text = data.attrCalculator.BattlePower.ToString();
                        }

                        if (LansquenetQulityType)
                        {
                            LansquenetQulityType.gameObject.SetActive(true);
                            string qName;
                            int qualityLevelNum = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(data.quality, out qName);
                            // The sprite name is the prefix plus the quality number, so 3 gives
                            // "T_Icon_pvppinzhi_03".
                            LansquenetQulityType.spriteName = "T_Icon_pvppinzhi_0" + qualityLevelNum;
                        }

                        if (LabelRoleUID)
                        {
                            LabelRoleUID.text = string.Format("{0}ID：{1}", FTableMgr.Instance.GetPopMsgStr(468), FGlobalPlayerData.Instance.PlayerGid);
                        }

                        if (LansqTypeIcon)
                        {
                            tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(data.resId);

                            // iSubType indexes mItemSubTypeIcon, so it must lie between 1 and
                            // Length - 1; 0, out-of-range values or a missing item hide the icon.
                            if (itemInfo != null && itemInfo.iSubType > 0 && itemInfo.iSubType < StorageModule.mItemSubTypeIcon.Length)
                            {
                                LansqTypeIcon.gameObject.SetActive(true);
                                LansqTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[itemInfo.iSubType];
                            }
                            else
                            {
                                LansqTypeIcon.gameObject.SetActive(false);
                            }
                        }
                        if (UpgradeHotPoint)
                        {
                            // The same five-slot equipment check as the main role, gated by the
                            // mercenary equipment upgrade access.
                            for (int i = 0; i < 5; i++)
                            {
                                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
                                {
                                    break;
                                }

                                int ret = FUIActorUtil.Instance.IsEuqipCanUpLevel(GID, i, -1, -1);
                                if (ret == 0 || ret == (int)(FPlayerEquipType.FUIT_HONOUR) || ret == (int)(FPlayerEquipType.FUIT_PRIVILEGE))
                                {
                                    UpgradeHotPoint.gameObject.SetActive(true);
                                    break;
                                }
                            }

                            // Even when no equipment slot qualifies, the point also lights if the
                            // mercenary can level up or raise its quality. This is checked only
                            // when neither the upgrade system nor the quality system is disabled.
                            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade)
                                    != FSysAccessController.AccessState.FSAS_DISABLE
                                && FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpQulity)
                                    != FSysAccessController.AccessState.FSAS_DISABLE)
                            {

                                if( FUIActorUtil.Instance.IsLansquenetCanUp(GID) || FUIActorUtil.Instance.IsLansquenetCanQuality(GID))
                                {
                                    UpgradeHotPoint.gameObject.SetActive(true);
                                }
                            }

                        }

                        if (ProgressLvLExp)
                        {
                            // Above level 1 the upgrade table's cumulative exp for level - 1 is
                            // subtracted. For example, level 3, curExp 900 and iTotalExp 600 give
                            // 300, and a need of 500 gives a value of 0.6. At level 1 curExp is
                            // used as it is.
                            float expNext = data.level > 1 ? data.curExp - (float)FTableMgr.Instance.lansquenetUpgrade.FindRecord(data.level - 1).iTotalExp : data.curExp;
                            float leveNeed = data.GetLeveUpNeedExp(data.level - 1);

                            if (leveNeed - 0.1 <= 0)
                            {
                                ProgressLvLExp.value = 0.0f;
                            }
                            else
                            {
                                ProgressLvLExp.value = expNext / leveNeed;
                            }
                        }

                        // The off-battle button is shown only when the mercenary's data was found;
                        // its handler uses teamPlayerGid.
                        if (BtnLansqOffBattle)
                        {
                            BtnLansqOffBattle.SetActive(true);
                        }
                    }
                     

                    RefreshWeaponPower(Type, GID);
                    break;
                }
        }
    }

    /// <summary>
    /// Fills the panel from the friend detail that FFriendSysManager currently shows. GID picks the
    /// friend's mercenary and is compared with the expedition hire. If there is no friend detail it
    /// logs and returns after hiding only the first three widgets, so other buttons keep their
    /// previous state.
    /// </summary>
    public void SetFriendTeammateInfo(FUITeamBottomSlot.EUITeamSlotType Type, int GID)
    {
        teamPlayerGid = GID;

        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        if (BtnLansqOffBattle)
        {
            BtnLansqOffBattle.SetActive(false);
        }

        if (BtnRoleChangeAvatar)
        {
            BtnRoleChangeAvatar.SetActive(false);
        }

        // Read once here; the button logic and the main-role branch both use this detail.
        protocol.FriendDetailRes data = FFriendSysManager.Instance.GetNowShowFriendData();

        if (data == null)
        {
            FDebug.LogError("FUITeammateInfo SetFriendTeammateInfo GetFriendDetailRes Is NULL ");
            return;
        }

        // The friend's platform VIP flag drives the badge, with Game Center login passed as 0.
        SetPlatVip(data.stFriendPlayerInfo.bPlatVip, 0);

        if (btnEnterBattle)
        {
            btnEnterBattle.SetActive(false);
        }

        if (btnOutBattle)
        {
            btnOutBattle.SetActive(false);
        }

        // For the friend hired in expedition mode, exactly one of the enter and out buttons shows,
        // chosen by isBattle, and all friend and blacklist buttons are hidden.
        if (FGlobalMiscData.Instance.IsExpeditionMode() && GID == (int)FGameRoot.Instance.expeditionMgr.hireFriend.gid)
        {
            
            btnOutBattle.SetActive(FGameRoot.Instance.expeditionMgr.hireFriend.isBattle);
            // Reads the out button's state that was just set, so the enter button is always its
            // opposite.
            btnEnterBattle.SetActive(!btnOutBattle.activeSelf);
            btnAddBlacklistGo.SetActive(false);
            btnRemoveBlacklistGo.SetActive(false);
            btnDelFriendGo.SetActive(false);
            btnAddFriendGo.SetActive(false);
        }
        else if (FGlobalMiscData.Instance.CheckFuncLock(24))
        {
            if (btnAddBlacklistGo)
            {
                btnAddBlacklistGo.SetActive(false);
            }

            if (btnRemoveBlacklistGo)
            {
                btnRemoveBlacklistGo.SetActive(false);
            }

            if (btnDelFriendGo)
            {
                btnDelFriendGo.transform.localPosition = new Vector3(35, -22);
                btnDelFriendGo.SetActive(FFriendSysManager.Instance.IsGameFriend(data.ullRoleID));
            }

            if (btnAddFriendGo)
            {
                btnAddFriendGo.SetActive(!FFriendSysManager.Instance.IsFriend(data.ullRoleID));
            }
        }
        else
        {
            // Otherwise add-to-blacklist shows when the role is not blacklisted, and remove shows
            // as its complement, or whenever the add-blacklist button is unassigned.
            if (btnAddBlacklistGo)
            {
                btnAddBlacklistGo.SetActive(!FFriendSysManager.Instance.IsInBlacklist(data.ullRoleID));
            }
            if (btnRemoveBlacklistGo)
            {
                btnRemoveBlacklistGo.SetActive(null == btnAddBlacklistGo || !btnAddBlacklistGo.activeSelf);
            }

            if (btnDelFriendGo)
            {
                btnDelFriendGo.SetActive(FFriendSysManager.Instance.IsGameFriend(data.ullRoleID));
            }

            if (btnAddFriendGo)
            {
                // Add friend is hidden for friends and for blacklisted roles. It sits at (-58,
                // -22) beside a visible add-blacklist button, otherwise at (35, -22).
                btnAddFriendGo.SetActive(!FFriendSysManager.Instance.IsFriend(data.ullRoleID) && !FFriendSysManager.Instance.IsInBlacklist(data.ullRoleID));
                if (null != btnAddBlacklistGo && btnAddBlacklistGo.activeSelf)
                {
                    btnAddFriendGo.transform.localPosition = new Vector3(-58, -22);
                }
                else
                {
                    btnAddFriendGo.transform.localPosition = new Vector3(35, -22);
                }
            }
        }
        

        

        // Friends' panels never show the upgrade button.
        if (ButtonUpgrade)
        {
            ButtonUpgrade.gameObject.SetActive(false);
        }

        if (btnAchievementGo)
        {
            btnAchievementGo.SetActive(false);
        }

        switch (Type)
        {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                {                    
                    if (btnAchievementGo)
                    {
                        btnAchievementGo.SetActive(!FAchievementMgr.Instance.IsFuncDisable());
                    }
                    if (LabelName)
                    {
                        LabelName.text = FTableMgr.BytesToString(ref data.stFriendPlayerInfo.szName);
                        playerName = LabelName.text;
                    }

                    if (texMainRole)
                    {
                        // Role ids of 10000 or less get the default head icon instead of a fetched
                        // user icon.
                        if (data.ullRoleID <= 10000ul)
                        {
                            FUICommon.SetDefaultHeadIcon(texMainRole);
                        }
                        else
                        {
                            MSDKUserMgr.Instance.GetUserIcon(data.ullRoleID.ToString(), ref texMainRole);
                        }
                    }

                    if (LabelLevel)
                    {
                        // The friend level is shown with a "Lv." prefix, while SetTeammateInfo
                        // shows the bare number.
                        LabelLevel.text = ("Lv." + data.stFriendRoleInfo.iLevel);
                    }

                    if (LansquenetQulityType)
                    {
                        LansquenetQulityType.gameObject.SetActive(false);
                    }

                    if (LabelRoleUID)
                    {
                        LabelRoleUID.text = string.Format("{0}ID：{1}", FTableMgr.Instance.GetPopMsgStr(468), data.ullRoleID);
                    }

                    if (BattlePower)
                    {
                        BattlePower.text = data.stFriendRoleInfo.dwCombatPower.ToString();
                    }

                    if (LabelWeaponPower)
                    {
                        // The friend's main-hand detail is converted with DetailToTss before the
                        // power calculation, so no local storage lookup is needed.
                        LabelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(FWeaponUtil.DetailToTss(data.stFriendRoleInfo.stMainHand), 0, 0, 0).ToString();
                    }

                    if( LabelRoleVipLevel != null )
                    {
                        // As with the local VIP label, the parent object is hidden when the
                        // friend's game VIP value is 0.
                        if (data.stFriendPlayerInfo.bGameVip <= 0)
                        {
                            LabelRoleVipLevel.gameObject.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            LabelRoleVipLevel.gameObject.transform.parent.gameObject.SetActive(true);
                            LabelRoleVipLevel.text = data.stFriendPlayerInfo.bGameVip.ToString();
                        }
                    }
                    break;
                }

            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                {
                    // The friend's mercenary is looked up by GID; when it is null every label
                    // keeps its old text.
                    protocol.FriendLansquenetInfo info = FFriendSysManager.Instance.GetNowFriendLansquenentInfo(GID);

                    if (info != null)
                    {
                        // The base record can be null. Only the name and the default-weapon
                        // fallback need it; the other fields read info directly.
                        tdrStruct.ResLansquenetBase record = FTableMgr.Instance.lansquenetBaseTable.FindRecord(info.iResId); 
                       

                        if (SpriteIcon)
                        {                    
                            FUICommon.SetItemIcon(info.iResId, SpriteIcon, 0, null);
                        }

                        if ((LabelName != null) && (record != null))
                        {
                            LabelName.text = FTableMgr.BytesToString(ref record.szDisplayName); ;
                            playerName = LabelName.text;
                        }

                        if (LabelLevel)
                        {
                            LabelLevel.text = "Lv." + info.iLevel;
                        }

                        if(LansquenetQulityType)
                        {
                            LansquenetQulityType.gameObject.SetActive(true);                
                            string qName;
                            int qualityLevelNum = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(info.iQuality, out qName);
                            LansquenetQulityType.spriteName = "T_Icon_pvppinzhi_0" + qualityLevelNum;
                        }

                        if (LabelRoleUID)
                        {
                            // The friend detail is fetched again here; when it is null, a second
                            // pop-message string takes the place of the id.
                            protocol.FriendDetailRes friendData = FFriendSysManager.Instance.GetNowShowFriendData();
                            if (friendData != null)
                            {
                                LabelRoleUID.text = string.Format("{0}ID：{1}", FTableMgr.Instance.GetPopMsgStr(468), friendData.ullRoleID);
                            }
                            else
                            {
                                LabelRoleUID.text = string.Format("{0}ID：{1}", FTableMgr.Instance.GetPopMsgStr(468), FTableMgr.Instance.GetPopMsgStr(469));  
                            }
                        }

                        if (LansqTypeIcon)
                        {
                            tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(info.iResId);

                            if (itemInfo != null && itemInfo.iSubType > 0 && itemInfo.iSubType < StorageModule.mItemSubTypeIcon.Length)
                            {
                                LansqTypeIcon.gameObject.SetActive(true);
                                LansqTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[itemInfo.iSubType];
                            }
                            else
                            {
                                LansqTypeIcon.gameObject.SetActive(false);
                            }
                        }

                        if (BattlePower)
                        {
                            BattlePower.text = info.dwCombatPower.ToString();
                        }

                        if (LabelWeaponPower)
                        {
                            // An iId of 0 means no main-hand weapon, so the default weapon's
                            // level-1 power is used. If the record or detail is missing, the label
                            // keeps its previous text.
                            if (info.stMainHand.iId != 0)
                            {
                                LabelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(FWeaponUtil.DetailToTss(info.stMainHand), 0, 0, 0).ToString();
                            }
                            else
                            {
                                if (record != null)
                                {
                                    //默认主武器
                                    WeaponDetail_TssSdt main = FWeaponUtil.Instance.GetWeaponLevelDetail(record.iDefaultWeaponResId, 1, 0, false);
                                    if (main != null)
                                    {
                                        int battlepower = FWeaponUtil.Instance.GetWeaponBattlePower(main, 0, 0, 0);
                                        LabelWeaponPower.text = battlepower.ToString();
                                    }
                                }
                            }
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Shows or hides the platform VIP badge and its button together. GetPlatVipDesc supplies the
    /// sprite name and whether a description exists. When IsShowPlatVip is false both are hidden.
    /// Otherwise a Weixin login always shows the badge and other logins show it only when a
    /// description was found. Nothing changes, not even btnPlatVip, when spPlatVip is unassigned.
    /// </summary>
    public void SetPlatVip(int vipLevel, int gameCenterLogin)
    {
        if(spPlatVip)
        {
            string vipSprite = string.Empty;
            bool ret = FRoleManager.Instance.GetPlatVipDesc(vipLevel, gameCenterLogin, out vipSprite);
            bool show = false;
            if(FGlobalMiscData.Instance.IsShowPlatVip())
            {
                spPlatVip.spriteName = vipSprite;
                if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
                {
                    show = true;
                }
                else
                {
                    show = ret;
                }
            }

            spPlatVip.gameObject.SetActive(show);
            if (btnPlatVip)
            {
                btnPlatVip.gameObject.SetActive(show);
            }
		} 		
	}

	public void OnPlatVipBtnClicked()
	{
	}
    #region 好友信息删除按钮
    /// <summary>
    /// This is a GID when set from the panel. The blacklist calls widen it to ulong only when no
    /// friend detail is shown, so a negative value would not map to a valid role id.
    /// </summary>
    int teamPlayerGid;
    /// <summary>
    /// Set from the name label by the setters and sent, trimmed and converted to bytes, with the
    /// add-to-blacklist request. It starts empty so Trim always has a string.
    /// </summary>
    string playerName = string.Empty;
    /// <summary>
    /// Asks for confirmation before deleting; the pop-message strings fill the title and the two
    /// button labels, and DeletaFriendOnSure receives the answer.
    /// </summary>
    void DeleteFriendOnClick()
    {
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(DEL_FRIEND_ENSURE_ID), POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(102), DeletaFriendOnSure, FTableMgr.Instance.GetPopMsgStr(100), FTableMgr.Instance.GetPopMsgStr(101));
    }

    /// <summary>
    /// Acts only on confirmation. The friend detail is read at confirm time; after the delete
    /// request the current front-end state is exited. A missing detail logs and leaves the panel
    /// open.
    /// </summary>
    void DeletaFriendOnSure( bool isConfirmed )
    {
        if ( isConfirmed )
        {
            protocol.FriendDetailRes data = FFriendSysManager.Instance.GetNowShowFriendData();

            if (data == null)
            {
                FFileLogger.LogError("FUITeammateInfo DeletaFriendOnSure GetNowShowFriendData Is NULL ");
                return;
            }

            FFriendSysManager.Instance.ApplyDelFriend(data.ullRoleID);

            FFEStateManager.Instance.ExitState(null, null);
        }
    }

    /// <summary>
    /// AddToBlacklist gets the role id and OnCheckAddToBlacklist as its callback; the callback
    /// resolves the id again rather than reusing this one.
    /// </summary>
    public void AddBlacklistOnClick()
    {
        FGameRoot.Instance.friendSysManager.AddToBlacklist(GetBlacklistRoleId(), OnCheckAddToBlacklist);
    }

    /// <summary>
    /// Evaluated on each call, so the id follows whatever friend detail is shown at that moment.
    /// </summary>
    ulong GetBlacklistRoleId()
    {
        protocol.FriendDetailRes data = FFriendSysManager.Instance.GetNowShowFriendData();
        return data != null ? data.ullRoleID : (ulong)teamPlayerGid;
    }
    /// <summary>
    /// On a true answer, sends the blacklist request with the cached name and exits the current
    /// state; a false answer does nothing.
    /// </summary>
    void OnCheckAddToBlacklist(bool isTrue)
    {
        if (isTrue == true)
        {
            FGameRoot.Instance.friendSysManager.HandleAddToBlacklistReq(GetBlacklistRoleId(), FTableMgr.StringToBytes(playerName.Trim()));
            FFEStateManager.Instance.ExitState(null, null);
        }
    }

    /// <summary>
    /// Asks for confirmation with a pop-message id and an empty title; OnCheckRemoveFromBlacklist
    /// receives the answer.
    /// </summary>
    public void RemoveBlacklistOnClick()
    {
        FPopMsgMgr.Instance.Show(700279, POPMSG_TYPE.OK_NO, string.Empty, OnCheckRemoveFromBlacklist);
    }

    /// <summary>
    /// On confirmation, sends the removal for the resolved role id and exits the current state.
    /// </summary>
    void OnCheckRemoveFromBlacklist(bool isTure)
    {
        if (isTure == true)
        {
            FGameRoot.Instance.friendSysManager.HandleRemoveFromBlacklistReq(GetBlacklistRoleId());
            FFEStateManager.Instance.ExitState(null, null);
        }
    }
    /// <summary>
    /// Unlike deletion, adding a friend has no confirmation popup and does not exit the state. A
    /// missing friend detail only logs.
    /// </summary>
    void AddFriendOnClick()
    {
        protocol.FriendDetailRes data = FFriendSysManager.Instance.GetNowShowFriendData();

        if (data == null)
        {
            FFileLogger.LogError("FUITeammateInfo DeletaFriendOnSure GetNowShowFriendData Is NULL ");
            return;
        }

        FFriendSysManager.Instance.ApplyAddFriend(data.ullRoleID, false);
    }

    #endregion

    #region Action

    /// <summary>
    /// Takes the mercenary in teamPlayerGid off battle by its position in the active list, not by
    /// GID. For example, with actives [11, 42, 57] and teamPlayerGid 42, who is 1. A GID not in the
    /// list gives -1 and nothing happens. NET_TOGGLE chooses between a server request and a local
    /// storage change.
    /// </summary>
    public void LansquenetOffBattle()
    {
        List<int> actives = FLansquenetManager.Instance.GetActiveLansList();

        int who = actives.FindIndex((int i) => { return i == teamPlayerGid; });

        if (who >= 0)
        {
            if (LoginControl.NET_TOGGLE)
            {
                FLansquenetManager.Instance.HandlePlayChangeReq(0, who);
            }
            else
            {
                StorageModule.Instance.LansquenetLeaveBattle(who);
            }
            
        }
    }

    /// <summary>
    /// Returns quietly without a HUD. The select pane is set to avatar selection before
    /// ReplaceState, so the mode is already in place when the storage select state starts.
    /// </summary>
    public void OnMainRoleChangeAvatar()
    {
        FDebug.Log("[FUIActorPanel]::OnMainRoleChangeAvatar");

        if (null == FFrontEndHUD.Instance)
        {
            return;
        }

        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Avatar_Select, 0, SelectMode.SelectModeMajor);
		FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
    }

    /// <summary>
    /// Marks the achievement panel as showing the player's own data with show type 2, then switches
    /// to the achievement state; nothing happens if the panel is missing.
    /// </summary>
    public void OnRoleDetail()
    {
        if (null != FFrontEndHUD.Instance.achievementPanel)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 2;
            FFrontEndHUD.Instance.achievementPanel.isFriend = false;
			FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState));
        }
    }

    /// <summary>
    /// Passes true to put the hired expedition friend into battle; the out handler below passes
    /// false.
    /// </summary>
    public void OnBtnEnterBattleClick()
    {
        FGameRoot.Instance.expeditionMgr.HandleCursadeFriendBattle(true);
    }

    public void OnBtnOutBattleClick()
    {
        FGameRoot.Instance.expeditionMgr.HandleCursadeFriendBattle(false);
    }
    #endregion
}
