/*
 * Fills the team screen's weapon area for the selected bottom slot: the main character, a
 * lansquenet, a vehicle, or nothing. ShowWeaponGroupInfo reads the player's own data from
 * StorageModule, FLansquenetManager and the resource tables. ShowFriendWeaponGroupInfo reads the
 * friend currently shown by FFriendSysManager. Both store the id in mCurShowID, hide every
 * sub-panel, and then let the branch for the slot type re-enable and fill only what it needs. The
 * lansquenet branches also look up a parallel skill record by resource id and pick one entry by
 * quality for the skill tip. The plan button switches the front-end state to the weapon plan
 * screen.
 */
using UnityEngine;

public class FUITeamWeaponGroup : MonoBehaviour {
    public FUITeamWeaponSlot MainWeaponInfo;
    public FUITeamWeaponSlot SubWeaponInfo;
    /// <summary>
    /// Parent of skillIcon, skillName, skillDesc and SkillQuality. The lansquenet branches fill
    /// those fields only while this object is assigned.
    /// </summary>
    public GameObject SkillInfoTips;
    public FUIVehicleWeaponSlot vehicleWeaponInfo;

    [Tooltip("武器快速互换按钮")]
    public UISprite exchanebtn;
    [Tooltip("技能图标")]
    public UISprite skillIcon;
    [Tooltip("技能名称")]
    public UILabel skillName;
    [Tooltip("技能描述")]
    public UILabel skillDesc;

    public UISprite SkillQuality;

    public FUIWeaponPlanGroup weaponPlanGroup;
    public GameObject btnPlanSet;
    /// <summary>
    /// Shown for the main slot only when the relive-coin system access state is FSAS_NONE and
    /// weapon plans are not disabled. Every other slot type hides it.
    /// </summary>
    public GameObject pkgTypeGo;

    /// <summary>
    /// Id of the slot being shown, set at the start of both Show methods. A value of 0 marks an
    /// empty lansquenet slot, and UpdateWeaponInfo reads this id to look up the taken weapons.
    /// </summary>
    int mCurShowID = 0;

    /// <summary>
    /// Assigns the plan button's click through NGUI's UIEventListener, replacing any onClick
    /// handler already set on it.
    /// </summary>
    void Awake()
    {
        if (btnPlanSet)
        {
            UIEventListener.Get(btnPlanSet).onClick = OnBtnPlanSet;
        }        
    }

    void OnBtnPlanSet(GameObject go)
    {
        ShowWeaponPlanPanel();
    }

    void ShowWeaponPlanPanel()
    {
        // Logs an error and stops when the HUD has no weapon plan panel, so the state change
        // happens only while that panel exists.
        if (null == FFrontEndHUD.Instance.weaponPlanPanel)
        {
            FFileLogger.LogError("FUITeamWeaponGroup::OnBtnPlanSet() weaponPlanPanel is null");
            return;
        }

        // Replaces the current front-end state with FFEWeaponPlanState, passing null for both
        // extra arguments.
        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponPlanState), null, null); 
    }

    /// <summary>
    /// type selects the branch. id is the shown entity's id: it keys the taken-weapon lookup for
    /// the main slot and is the lansquenet id for that slot, where 0 means empty.
    /// </summary>
    public void ShowWeaponGroupInfo(FUITeamBottomSlot.EUITeamSlotType type, int id) {
        mCurShowID = id;
        // Every sub-panel is hidden first, so nothing from the previously shown slot stays
        // visible.
        if (MainWeaponInfo) {
            MainWeaponInfo.gameObject.SetActive(false);
        }
        if (SubWeaponInfo) {
            SubWeaponInfo.gameObject.SetActive(false);
        }
        if (SkillInfoTips) {
            SkillInfoTips.SetActive(false);
        }
        if(vehicleWeaponInfo)
        {
            vehicleWeaponInfo.gameObject.SetActive(false);
        }

        if(exchanebtn)
        {
            exchanebtn.gameObject.SetActive(false);
        }
        switch (type) {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:

                if (pkgTypeGo)
                {   
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_ReLiveCoin) == FSysAccessController.AccessState.FSAS_NONE
                        && !FWeaponPlanMgr.Instance.IsFuncDisable())
                    {
                        // Reads activeSelf first, so SetActive is only called when the object is
                        // currently off.
                        if (!pkgTypeGo.activeSelf)
                        {
                            pkgTypeGo.SetActive(true);
                        }
                    }
                    else
                    {   
                        pkgTypeGo.SetActive(false);
                    }
                }
                
                if (weaponPlanGroup)
                {
                    weaponPlanGroup.ShowWeaponPlanGroup();
                }

                // Fills the main and off-hand slots from the player's taken-weapon record keyed by
                // mCurShowID.
                UpdateWeaponInfo();
                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:

                if (pkgTypeGo) {
                    pkgTypeGo.SetActive(false);
                }

                if (mCurShowID != 0) {
                    //雇佣兵Tips
                    protocol.PlayListDetail detailInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mCurShowID);

                    // The weapon gid comes from the player's taken-weapon record for this id. When
                    // there is none it comes from the sub-lansquenet record, and when neither
                    // exists it stays 0.
                    int mainWeaponGid = 0;
                    if (detailInfo != null) {
                        mainWeaponGid = detailInfo.iMainHandID;
                    } else {
                        var subLans = FLansquenetManager.Instance.GetSubLansInfo(mCurShowID);
                        if (subLans != null)
                        {
                            mainWeaponGid = subLans.weaponGid;
                        }
                    }

                    // Both missing-data paths still show the slot. With no lansquenet data the
                    // call is SetWeaponInfo(0, 0); with a missing base record the gid is passed
                    // with 0 as the default-weapon id.
                    if (MainWeaponInfo) {
                        FTempLansquenetData ltd = FLansquenetManager.Instance.FindLansquenetData(mCurShowID,0);
                        if (ltd == null) {
                            FFileLogger.LogError("[FUITeamWeaponGroup]:ShowWeaponGroupInfo type=EUITST_LANSQUENET id=" + mCurShowID + " FTempLansquenetData is null");
                            MainWeaponInfo.gameObject.SetActive(true);
                            MainWeaponInfo.SetWeaponInfo(0, 0);
                        }
                        else {
                            tdrStruct.ResLansquenetBase temp = FTableMgr.Instance.lansquenetBaseTable.FindRecord(ltd.resId);
                            if (temp == null) {
                                FFileLogger.LogError(string.Format("[FUITeamWeaponGroup]:ShowWeaponGroupInfo type=EUITST_LANSQUENET id={0} ResID={1} ResLansquenetBase is null",mCurShowID,ltd.resId));
                                MainWeaponInfo.SetWeaponInfo(mainWeaponGid,0);
                            }
                            else {
                                // The second argument is the default weapon resource id of this
                                // lansquenet type, taken from lansquenetBaseTable.
                                MainWeaponInfo.SetWeaponInfo(mainWeaponGid, temp.iDefaultWeaponResId);
                            }
                        }

                        // Turns on the select, upgrade and combined controls, which the empty-slot
                        // and no-slot branches turn off.
                        MainWeaponInfo.gameObject.SetActive(true);
                        if (MainWeaponInfo.ButtonSelect != null) {
                            MainWeaponInfo.ButtonSelect.gameObject.SetActive(true);
                        }

                        if (MainWeaponInfo.ButtonUpgrade != null) {
                            MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(true);
                        }

                        if (MainWeaponInfo.ButtonSelectAndUpgrade != null) {
                            MainWeaponInfo.ButtonSelectAndUpgrade.enabled = true;
                        }

                    }

                    if (SkillInfoTips) {
                        SkillInfoTips.SetActive(true);

                        // Looked up again with the same id and 0. The early returns below leave
                        // the tip panel active, still holding whatever text it had before.
                        FTempLansquenetData ltd = FLansquenetManager.Instance.FindLansquenetData(mCurShowID,0);
                        // Returning here ends ShowWeaponGroupInfo entirely, not just this tip
                        // block; the main weapon has already been filled above.
                        if (ltd == null) {
                            FFileLogger.LogError("[FUITeamWeaponGroup]:ShowWeaponGroupInfo type=EUITST_LANSQUENET  FTempLansquenetData is null");
                            return;
                        }

                        tdrStruct.ResParallel pdp = FTableMgr.Instance.parallelTable.FindRecord(ltd.resId);
                        if (pdp == null) {
                            FFileLogger.LogError("[FUITeamWeaponGroup]:ShowWeaponGroupInfo type=EUITST_LANSQUENET  ResParallel is null");
                            return;
                        }

                        // When quality exceeds the record's iTotal (for example quality 4 with
                        // iTotal 3), the icon comes from the first entry's first parallel id, or
                        // is cleared if there are no entries. The name is blanked and the
                        // description becomes a fixed pop message.
                        if (ltd.quality > pdp.iTotal) {
                            if (pdp.astParallels.Length > 0) {
                                tdrStruct.Parallels temps = pdp.astParallels[0];
                                tdrStruct.ResParallelAttr attr = FTableMgr.Instance.parallelAttrTable.FindRecord(temps.ParallelIDs[0]);
                                skillIcon.spriteName = FTableMgr.BytesToString(ref attr.szIconPath);
                            } else {
                                skillIcon.spriteName = string.Empty;
                            }

                            skillName.text = string.Empty;
                            skillDesc.text = FTableMgr.Instance.GetPopMsgStr(671);
                            
                        } else {
                            // Quality maps to a 1-based entry: quality 0 or 1 uses index 0, and
                            // quality 3 uses index 2. Only the first parallel id of that entry is
                            // shown.
                            tdrStruct.Parallels temps = pdp.astParallels[Mathf.Max(1,ltd.quality) - 1];

                            tdrStruct.ResParallelAttr attr = null;
                            attr = FTableMgr.Instance.parallelAttrTable.FindRecord(temps.ParallelIDs[0]);

                            skillIcon.spriteName = FTableMgr.BytesToString(ref attr.szIconPath);
                            skillName.text = FTableMgr.BytesToString(ref attr.szName);
                            skillDesc.text = FTableMgr.BytesToString(ref attr.szDesc);
                        }

                        string qualityStr;
                        // The quality level builds the frame sprite name; for example, level 3
                        // gives T_icon_skill_03.
                        int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(ltd.quality, out qualityStr);
                        if (SkillQuality != null)
                        {
                            SkillQuality.spriteName = "T_icon_skill_0" + qualityLevel;
                        }
                    }

                }
                else {
                    // Empty lansquenet slot (id 0): the main weapon is shown blank with its select
                    // and upgrade controls off, and the skill tip is hidden with its texts
                    // cleared.
                    if (MainWeaponInfo)
                    {
                        MainWeaponInfo.gameObject.SetActive(true);
                        MainWeaponInfo.SetWeaponInfo(0, 0);

                        if (MainWeaponInfo.ButtonSelect)
                        {
                            MainWeaponInfo.ButtonSelect.gameObject.SetActive(false);
                        }
                        if (MainWeaponInfo.ButtonUpgrade)
                        {
                            MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(false);
                        }

                        if (MainWeaponInfo.ButtonSelectAndUpgrade != null)
                        {
                            MainWeaponInfo.ButtonSelectAndUpgrade.enabled = false;
                        }
                    }
                    if (SkillInfoTips)
                    {
                        SkillInfoTips.SetActive(false);
                        skillIcon.spriteName = string.Empty;
                        skillName.text = string.Empty;
                        skillDesc.text = string.Empty;
                    }
                }
                
                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE:

                if (pkgTypeGo) {
                    pkgTypeGo.SetActive(false);
                }

                if (vehicleWeaponInfo)
                {
                    vehicleWeaponInfo.gameObject.SetActive(true);
                }

                // Until the player has passed the vehicle unlock level, the vehicle panel stays
                // visible but its name, power, upgrade button and icon are hidden.
                if(FGlobalMiscData.ProgressInfo.MaxPassedLevelID < FGlobalMiscData.Instance.vehicleUnlockLevel)
		        {
			        if(vehicleWeaponInfo)
			        {
                        if(vehicleWeaponInfo.LabelWeaponName) vehicleWeaponInfo.LabelWeaponName.gameObject.SetActive(false);
                        if(vehicleWeaponInfo.LabelWeaponPower) vehicleWeaponInfo.LabelWeaponPower.gameObject.SetActive(false);

                        if(vehicleWeaponInfo.ButtonUpgrade) vehicleWeaponInfo.ButtonUpgrade.gameObject.SetActive(false);
                        if(vehicleWeaponInfo.SpriteWeaponIcon) vehicleWeaponInfo.SpriteWeaponIcon.gameObject.SetActive(false);
			        }
		        }

                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE:

                if (pkgTypeGo) {
                    pkgTypeGo.SetActive(false);
                }

                // No slot selected: the same blank main-weapon display as an empty lansquenet
                // slot.
                if (MainWeaponInfo) {
                    MainWeaponInfo.gameObject.SetActive(true);
                    MainWeaponInfo.SetWeaponInfo(0, 0);
                    if (MainWeaponInfo.ButtonSelect) {
                        MainWeaponInfo.ButtonSelect.gameObject.SetActive(false);
                    }
                    if (MainWeaponInfo.ButtonUpgrade) {
                        MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(false);
                    }

                    if (MainWeaponInfo.ButtonSelectAndUpgrade != null) {
                        MainWeaponInfo.ButtonSelectAndUpgrade.enabled = false;
                    }
                }
               
                if (SkillInfoTips) {
                    SkillInfoTips.SetActive(false);
                }

                break;
        }
    }

    /// <summary>
    /// Turns on the main weapon's controls. Only if a taken-weapon record exists for mCurShowID
    /// does it show the main and off-hand weapons and the swap button; otherwise those panels stay
    /// as hidden by the caller's reset.
    /// </summary>
    private void UpdateWeaponInfo()
    {
        if (MainWeaponInfo != null)
        {
            if (MainWeaponInfo.ButtonSelect != null)
            {
                MainWeaponInfo.ButtonSelect.gameObject.SetActive(true);
            }
            if (MainWeaponInfo.ButtonUpgrade != null)
            {
                MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(true);
            }
            if (MainWeaponInfo.ButtonSelectAndUpgrade != null)
            {
                MainWeaponInfo.ButtonSelectAndUpgrade.enabled = true;
            }
        }

        protocol.PlayListDetail detailInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mCurShowID);

        if (detailInfo != null)
        {
            if (MainWeaponInfo)
            {
                MainWeaponInfo.gameObject.SetActive(true);
                MainWeaponInfo.SetWeaponInfo(detailInfo.iMainHandID, 0);
            }
            if (SubWeaponInfo)
            {
                SubWeaponInfo.gameObject.SetActive(true);
                SubWeaponInfo.SetWeaponInfo(detailInfo.iOffHandID, 0);
            }
            if (exchanebtn)
            {
                exchanebtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Friend counterpart of ShowWeaponGroupInfo. Data comes from the friend currently shown in
    /// FFriendSysManager, and weapons are set through SetFriendWeaponInfo. The plan toggle and the
    /// select and upgrade controls are never switched on here.
    /// </summary>
    public void ShowFriendWeaponGroupInfo(FUITeamBottomSlot.EUITeamSlotType type,int id){
        mCurShowID = id;
        if (MainWeaponInfo) {
            MainWeaponInfo.gameObject.SetActive(false);
        }
        if (SubWeaponInfo) {
            SubWeaponInfo.gameObject.SetActive(false);
        }
        if (SkillInfoTips) {
            SkillInfoTips.SetActive(false);
        }
        if (vehicleWeaponInfo)
        {
            vehicleWeaponInfo.gameObject.SetActive(false);
        }

        if (exchanebtn)
        {
            exchanebtn.gameObject.SetActive(false);
        }

        var detailRes = FFriendSysManager.Instance.GetNowShowFriendData();

        // Without friend data nothing is shown, since every panel was already hidden above.
        if(detailRes == null)
        {
            FDebug.LogError("FUITeamWeaponGroup ShowFriendWeaponGroupInfo GetFriendDetailRes Is NULL ");
            return;
        }

        switch (type) {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                
                // The friend's role id is cast to int to key the play-list lookup. If no list is
                // found, both weapon slots stay hidden.
                var playList = FFriendSysManager.Instance.GetNowPlayListDetail((int)detailRes.ullRoleID);
                if (playList != null)
                {
                    if (MainWeaponInfo)
                    {
                        MainWeaponInfo.gameObject.SetActive(true);
                        MainWeaponInfo.SetFriendWeaponInfo(playList.iMainHandID, 0);
                    }
                    if (SubWeaponInfo)
                    {
                        SubWeaponInfo.gameObject.SetActive(true);
                        SubWeaponInfo.SetFriendWeaponInfo(playList.iOffHandID, 0);
                    }
                }

                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                if (mCurShowID != 0) {
                    //雇佣兵Tips

                    var playerDetail = FFriendSysManager.Instance.GetNowPlayListDetail(mCurShowID);

                    // The lansquenet's play list gives the main-hand id. Its lansquenet detail,
                    // keyed by the play list's iRoleID, gives the resource id used to find the
                    // default weapon.
                    if (playerDetail != null)
                    {
                        if (MainWeaponInfo)
                        {
                            MainWeaponInfo.gameObject.SetActive(true);

                            var detail = FFriendSysManager.Instance.GetNowLansquenentDetail(playerDetail.iRoleID);

                            // When the detail or the base record is missing, only an error is
                            // logged, and the main slot stays visible without SetFriendWeaponInfo
                            // being called.
                            if (detail != null)
                            {
                                var baseInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(detail.iResId);
                                if (baseInfo != null)
                                {
                                    MainWeaponInfo.SetFriendWeaponInfo(playerDetail.iMainHandID, baseInfo.iDefaultWeaponResId);
                                }
                                else
                                {
                                    FDebug.LogError("baseInfo is null, iResId:" + detail.iResId);
                                }
                            }else{
                                FDebug.LogError("LansquenetDetail is null, roleId:" + playerDetail.iRoleID);
                            }
                        }

                        if (SkillInfoTips) {
                            SkillInfoTips.SetActive(true);

                            var detail = FFriendSysManager.Instance.GetNowLansquenentDetail(playerDetail.iRoleID);
                            if (detail == null)
                            {
                                FFileLogger.LogError("[FUITeamWeaponGroup]:ShowFriendWeaponGroupInfo type=EUITST_LANSQUENET id=" + playerDetail.iRoleID + " FTempLansquenetData is null");
                                return;
                            }

                            tdrStruct.ResParallel pdp = FTableMgr.Instance.parallelTable.FindRecord(detail.iResId);
                            if (pdp == null) {
                                FFileLogger.LogError(string.Format("[FUITeamWeaponGroup]:ShowFriendWeaponGroupInfo type=EUITST_LANSQUENET id={0} ResID={1} ResParallel is null", playerDetail.iRoleID,detail.iResId));
                                return;
                            }

                            // A quality above iTotal returns without touching the tip texts or the
                            // quality frame; the player's own view shows a fallback message
                            // instead.
                            if (detail.bQuality > pdp.iTotal) {
                                return;
                            }
                            else {
                                // Same 1-based mapping as the player's view: quality 0 or 1 picks
                                // entry 0.
                                tdrStruct.Parallels temps = pdp.astParallels[Mathf.Max(1, detail.bQuality) - 1];

                                tdrStruct.ResParallelAttr attr = null;
                                attr = FTableMgr.Instance.parallelAttrTable.FindRecord(temps.ParallelIDs[0]);

                                skillIcon.spriteName = FTableMgr.BytesToString(ref attr.szIconPath);
                                skillName.text = FTableMgr.BytesToString(ref attr.szName);
                                skillDesc.text = FTableMgr.BytesToString(ref attr.szDesc);
                            }

                            string qualityStr;
                            int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(detail.bQuality, out qualityStr);
                            if (SkillQuality != null)
                            {
                                SkillQuality.spriteName = "T_icon_skill_0" + qualityLevel;
                            }
                        }
                    }

                }
                else {
                    // Empty friend lansquenet slot: the main weapon is blank with its controls
                    // off, but here the tip panel is made active with empty texts.
                    if (MainWeaponInfo) {
                        MainWeaponInfo.gameObject.SetActive(true);
                        // Uses SetWeaponInfo with zeros, not the friend variant, to show a blank
                        // slot.
                        MainWeaponInfo.SetWeaponInfo(0, 0);

                        if (MainWeaponInfo.ButtonSelect) {
                            MainWeaponInfo.ButtonSelect.gameObject.SetActive(false);
                        }
                        if(MainWeaponInfo.ButtonUpgrade) {
                            MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(false);
                        }

                        if (MainWeaponInfo.ButtonSelectAndUpgrade != null) {
                            MainWeaponInfo.ButtonSelectAndUpgrade.enabled = false;
                        }
                    }
                    if (SkillInfoTips) {
                        SkillInfoTips.SetActive(true);
                        skillIcon.spriteName = string.Empty;
                        skillName.text = string.Empty;
                        skillDesc.text = string.Empty;
                    }
                }
                
                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE:
                
                if (vehicleWeaponInfo)
                {
                    vehicleWeaponInfo.gameObject.SetActive(true);
                    // The vehicle panel fills itself from friend data through
                    // RefreshAttributeFriend; this branch has no unlock-level check.
                    vehicleWeaponInfo.RefreshAttributeFriend();
                }
                break;
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE:
                // No slot selected: a blank main weapon with its controls off, and the tip hidden.
                if (MainWeaponInfo)
                {
                    MainWeaponInfo.gameObject.SetActive(true);
                    MainWeaponInfo.SetWeaponInfo(0, 0);
                    if (MainWeaponInfo.ButtonSelect)
                    {
                        MainWeaponInfo.ButtonSelect.gameObject.SetActive(false);
                    }
                    if (MainWeaponInfo.ButtonUpgrade)
                    {
                        MainWeaponInfo.ButtonUpgrade.gameObject.SetActive(false);
                    }

                    if (MainWeaponInfo.ButtonSelectAndUpgrade != null)
                    {
                        MainWeaponInfo.ButtonSelectAndUpgrade.enabled = false;
                    }
                }
                if (SkillInfoTips)
                {
                    SkillInfoTips.SetActive(false);
                }
                break;
        }
    }
}
