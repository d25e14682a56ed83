using UnityEngine;
using System.Collections.Generic;

public class FUITeamBottomSlot : MonoBehaviour
{
    public UITexture    HeadIconTex;    //我方头像,使用摄像机得到

    public UITexture    HeadIcon;       //头像
    public UISprite     LockIcon;       //锁的图标
    public UISprite     AddIcon;        //新增图标
    public UILabel      NameLabel;      //玩家名称
    public UISprite     NameBg;         //名字的背景
    public UISprite     Background;       //背景

    [Tooltip ("可升级的提示原点")]
    public UISprite     UpgradeHotPoint;    //红点

    [Tooltip("远征模式下显示血条")]
    public UISlider     Health;

    [Tooltip ("远征模式下死亡标记")]
    public GameObject   deadFlag;
    private BoxCollider boxCollider;

    public enum EUITeamSlotType
    {
        EUITST_NONE     = 0,
        EUITST_MAIN     = 1,
        EUITST_LANSQUENET   = 2,
        EUITST_LOCKVEHICLE = 3,
        EUITST_VEHICLE  = 4,
    }
    //格子类型
    public EUITeamSlotType SlotType;
    public int TeamIndex = 0;               //队伍中的位置序号

    public GameObject   UnlockTips;         // watch ad to unlock member
    [HideInInspector]
    public int      TeammateGID = 0;            // 队友的 gid

    void Start()
    {
        boxCollider = this.gameObject.GetComponent<BoxCollider>();
        UIToggle toggle = this.gameObject.GetComponent<UIToggle>();
        if (toggle)
        {
            _toggleGroupID = toggle.group;
        }
    }
    public void UpdateInfo(int index)
    {
        if (boxCollider)
        {
            boxCollider.enabled = true;
        }
        else
        {
            boxCollider = this.gameObject.GetComponent<BoxCollider>();
            if (boxCollider)
            {
                boxCollider.enabled = true;
            }
        }

        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        NameLabel.gameObject.SetActive(true);
        LockIcon.gameObject.SetActive(true);
        HeadIcon.gameObject.SetActive(true);
        AddIcon.gameObject.SetActive(true);
        NameBg.gameObject.SetActive(true);
        Health.gameObject.SetActive(false);
        deadFlag.SetActive(false);
        if (UnlockTips)
        {
            UnlockTips.SetActive(false);
        }

        TeammateGID = 0;
        if (Background)
        {
            Background.spriteName = "T_BTN_Blue_03";
        }
        if (index <= 0)
        {
            //如果是自己
#if USE_MSDK
            MSDKUserMgr.Instance.GetSelfIcon(ref HeadIconTex);
#endif
            HeadIconTex.gameObject.SetActive(false);
            LockIcon.gameObject.SetActive(false);
            AddIcon.gameObject.SetActive(false);
            HeadIcon.mainTexture = null;	//先移除原有贴图
            TeammateGID = StorageModule.Instance.GetMainRoleGID();
            UpdateTeammateCanUpgrade();

            var localhero = StorageModule.Instance.GetEquipAvatarInfo();
            if (localhero == null)
            {
                return;
            }
            var avatarinfo = StorageModule.Instance.GetLocalAvatarInfo(localhero.iAvatarID);
            if (avatarinfo == null)
            {
                return;
            }

            var textureName = FTableMgr.BytesToString(ref avatarinfo.stAvatorDesc.szHeadIconPath);
            FUICommon.LoadUITexture(textureName, HeadIcon);
        }
        else if (index <= 3)
        {
            var lanindex = index - 1;
            List<int> Lanlist = FLansquenetManager.Instance.GetActiveLansList();
            if (lanindex >= Lanlist.Count)
            {
                NameLabel.gameObject.SetActive(false);
                HeadIcon.gameObject.SetActive(false);
                AddIcon.gameObject.SetActive(false);
                NameBg.gameObject.SetActive(false);
                if(Background != null)
                {
                     Background.spriteName = "T_BTN_Blue_03";
                }
                return;
            }
            var lanData = FLansquenetManager.Instance.FindLansquenetData(Lanlist[lanindex]);

            LockIcon.gameObject.SetActive(false);
            if (lanData == null)
            {
                NameLabel.gameObject.SetActive(false);
                HeadIcon.gameObject.SetActive(false);
                NameBg.gameObject.SetActive(false);
            }
            else
            {
                FUICommon.SetItemIcon(lanData.resId, HeadIcon);

                var item = StorageModule.Instance.GetLocalItemDescByResID(lanData.resId);

                LockIcon.gameObject.SetActive(false);
                AddIcon.gameObject.SetActive(false);
                TeammateGID = lanData.lansquenetGID;
                UpdateTeammateCanUpgrade();
            }
        }
        else if (index == 4)//坐骑
        {
            AddIcon.gameObject.SetActive(false);
            //一开始就没解锁，解锁了显示也是隐藏状态，这里需要注意一下~~~~~~~
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < FGlobalMiscData.Instance.vehicleUnlockLevel)
            {
                if(Background != null)
                {
                    Background.spriteName = "T_BTN_Blue_03";
                }
                NameLabel.gameObject.SetActive(false);
                HeadIcon.gameObject.SetActive(false);
                NameBg.gameObject.SetActive(false);

                return;
            }
            else
            {
                LockIcon.gameObject.SetActive(false);
            }

            FTempVehicleData vehicleData = FVehicleManager.Instance.GetVehicleData();
           
           if (vehicleData != null)
           {
               TeammateGID = vehicleData.Id;
               FUICommon.SetItemIcon(vehicleData.ResId, HeadIcon);
           }
           
            NameLabel.text = FTableMgr.Instance.GetPopMsgStr(180);    // 重载
            UpdateTeammateCanUpgrade();
        }
    }

    public void UpdateInfoInExpedition(int index)
    {
        if (boxCollider == null)
        {
            boxCollider = this.gameObject.GetComponent<BoxCollider>();
        }
        if (boxCollider)
        {
            boxCollider.enabled = true;
        }

        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        NameLabel.gameObject.SetActive(true);
        LockIcon.gameObject.SetActive(true);
        HeadIcon.gameObject.SetActive(true);
        AddIcon.gameObject.SetActive(true);
        NameBg.gameObject.SetActive(true);
        Health.gameObject.SetActive(false);
        deadFlag.SetActive(false);
        if (UnlockTips)
        {
            UnlockTips.SetActive(false);
        }

        switch (index)
        {
            case 0:
                HeadIconTex.gameObject.SetActive(false);//隐藏左上角的头像 以免出现两个主角头像
                LockIcon.gameObject.SetActive(false);
                AddIcon.gameObject.SetActive(false);
                
                
                TeammateGID = StorageModule.Instance.GetMainRoleGID();
                UpdateTeammateCanUpgrade();

                var localhero = StorageModule.Instance.GetEquipAvatarInfo();
                if (localhero == null)
                {
                    return;
                }
                var avatarinfo = StorageModule.Instance.GetLocalAvatarInfo(localhero.iAvatarID);
                if (avatarinfo == null)
                {
                    return;
                }

                var textureName = FTableMgr.BytesToString(ref avatarinfo.stAvatorDesc.szHeadIconPath);
                FUICommon.LoadUITexture(textureName, HeadIcon);
                break;
            case 1:
            case 2:
            case 3:
                var lanindex = index - 1;
                List<int> Lanlist = FLansquenetManager.Instance.GetActiveLansList();
                if (lanindex >= Lanlist.Count)
                {
                    NameLabel.gameObject.SetActive(false);
                    HeadIcon.gameObject.SetActive(false);
                    AddIcon.gameObject.SetActive(false);
                    NameBg.gameObject.SetActive(false);
                    if (Background != null)
                    {
                        Background.spriteName = "T_BTN_Blue_03";
                    }

                    tdrStruct.ResLansquenetLatticeUnlock unlockData = FTableMgr.Instance.lansUnLockCfg.FindRecord(index);
                    bool isExLocked = true;
                    if (index == 2)
                    {
                        if (FGlobalPlayerData.Instance.VipLevel < unlockData.iUnlockVipLevel &&
                            StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail.iLevel < unlockData.iUnlockLevel)
                        {
                            isExLocked = false;
                        }
                    }
                    else if (index == 3)
                    {
                        isExLocked = false;
                        if (FGlobalPlayerData.Instance.VipLevel >= unlockData.iUnlockVipLevel)
                        {
                            isExLocked = true;
                        }
                        else
                        {
                            if (StorageModule.Instance.GetItemCount(3185) > 0)
                            {
                                isExLocked = true;
                            }
                            
                        }

                        if (!StorageModule.Instance.IsUnlockLansquenetSlot(2))
                        {
                            isExLocked = false;
                        }
                    }

                    if (UnlockTips)
                    {
                        UnlockTips.SetActive(isExLocked);
                    }
                    
                    if (LockIcon != null && isExLocked)
                    {
                        LockIcon.gameObject.SetActive(false);
                    }

                    return;
                }
                FTempLansquenetData lanData = FLansquenetManager.Instance.FindLansquenetData(Lanlist[lanindex]);

                LockIcon.gameObject.SetActive(false);
                if (lanData == null)
                {
                    NameLabel.gameObject.SetActive(false);
                    HeadIcon.gameObject.SetActive(false);
                    NameBg.gameObject.SetActive(false);
                }
                else
                {
                    FUICommon.SetItemIcon(lanData.resId, HeadIcon);

                    LockIcon.gameObject.SetActive(false);
                    AddIcon.gameObject.SetActive(false);
                    TeammateGID = lanData.lansquenetGID;
                    UpdateTeammateCanUpgrade();

                    SetExpeditionRoleHealth(index);
                }
                break;
            case 4:
                SetExpeditionHireFriendSlot();
                break;
        }

        SetExpeditionRoleHealth(index);
        if (index == 4)
        {
            var hire = FGameRoot.Instance.expeditionMgr.hireFriend;
            if (hire.gid == 0 || !hire.isBattle)
            {
                Health.gameObject.SetActive(false);
            }
        }
    }

    private void SetExpeditionRoleHealth(int index)
    {
        if (TeammateGID > 0)
        {
            FEpdtRoleBattle role = null;
            role = FGameRoot.Instance.expeditionMgr.GetRoleBattle(TeammateGID);

            if (role == null)
            {
                Health.gameObject.SetActive(true);
                Health.value = 1;
                return;
            }

            if (role.health <= 0)
            {
                deadFlag.SetActive(true);
            }
            else
            {
                Health.gameObject.SetActive(true);
                Health.value = role.health / (float)role.maxHealth;
            }
        }
    }

    private void SetExpeditionHireFriendSlot()
    {
        NameLabel.text = FTableMgr.Instance.GetPopMsgStr(377);
        FEpdtHireFriend hire = FGameRoot.Instance.expeditionMgr.hireFriend;
        TeammateGID = (int)hire.gid;

        if (hire.gid != 0 && hire.isBattle)
        {
            int avatarId = 205001;// 初始状况下获取不到头像，此处写死为一个默认头像
            var friendInfo = FFriendSysManager.Instance.GetFriendById(hire.gid, false);
            if (friendInfo != null)
            {
                avatarId = (int)friendInfo.stRoleBaseInfo.dwAvatarID;
            }
            else if (hire.detail != null && hire.detail.stFriendRoleInfo.iResId != 0)
            {
                avatarId = hire.detail.stFriendRoleInfo.iResId;
            }

            var avatarinfo = StorageModule.Instance.GetLocalAvatarInfo(avatarId);
            if (avatarinfo != null)
            {
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref avatarinfo.stAvatorDesc.szHeadIconPath), HeadIcon);
            }
        }
        else
        {
            HeadIcon.gameObject.SetActive(false);
            NameBg.gameObject.SetActive(false);
        }

        UpgradeHotPoint.gameObject.SetActive(false);//隐藏红点
        AddIcon.gameObject.SetActive(false);
        LockIcon.gameObject.SetActive(false);
    }

    public void UpdateFriendInfo(int index)
    {
        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        NameLabel.gameObject.SetActive(true);
        LockIcon.gameObject.SetActive(true);
        HeadIcon.gameObject.SetActive(true);
        AddIcon.gameObject.SetActive(true);
        NameBg.gameObject.SetActive(true);
        if (UnlockTips)
        {
            UnlockTips.SetActive(false);
        }

        if(Background != null)
        {
            Background.spriteName = "T_BTN_Blue_03";
        }

        if (boxCollider)
        {
            boxCollider.enabled = true;
        }
        else
        {
            boxCollider = this.gameObject.GetComponent<BoxCollider>();
            if (boxCollider)
            {
                boxCollider.enabled = true;
            }
        }
        if (this.SlotType == EUITeamSlotType.EUITST_MAIN)
        {
            HeadIconTex.gameObject.SetActive(false);//不采用摄像机截图
            LockIcon.gameObject.SetActive(false);
            AddIcon.gameObject.SetActive(false);
            HeadIcon.mainTexture = null;	//先移除原有贴图
            if (FFriendSysManager.Instance.AreaPlayerDetailList.ContainsKey(FFriendSysManager.Instance.nowViewFriendId))
            {
                var localhero = FFriendSysManager.Instance.AreaPlayerDetailList[FFriendSysManager.Instance.nowViewFriendId];
                if (localhero == null)
                {
                    return;
                }

                if (localhero.stFriendRoleInfo == null)
                {
                    return;
                }

                var avatarinfo = StorageModule.Instance.GetLocalAvatarInfo(localhero.stFriendRoleInfo.iResId);
                if (avatarinfo == null)
                {
                    return;
                }

                var textureName = FTableMgr.BytesToString(ref avatarinfo.stAvatorDesc.szHeadIconPath);
                FUICommon.LoadUITexture(textureName, HeadIcon);
            }

        }
        else
        {
            var avatarList = FFriendSysManager.Instance.GetNowAllPlayListDetail();

            if (index <= 3 && avatarList != null)
            {
                if (index >= avatarList.Length)
                {
                    if (boxCollider)
                    {
                        boxCollider.enabled = false;
                    }

                    NameLabel.gameObject.SetActive(false);
                    HeadIcon.gameObject.SetActive(false);
                    AddIcon.gameObject.SetActive(false);
                    NameBg.gameObject.SetActive(false);
                    if (this.Background != null)
                    {
                        this.Background.spriteName = "T_BTN_Blue_03";
                    }
                    return;
                }

                if (avatarList[index] != null && avatarList[index].iRoleID == 0)
                {
                    if (boxCollider)
                    {
                        boxCollider.enabled = false;
                    }
                }
                protocol.LansquenetDetail LansquenetDetail = null;
                if (avatarList[index] != null)
                {
                    LansquenetDetail = FFriendSysManager.Instance.GetNowLansquenentDetail(avatarList[index].iRoleID);
                }
                if (LansquenetDetail == null)
                {
                    NameLabel.gameObject.SetActive(false);
                    HeadIcon.gameObject.SetActive(false);
                    NameBg.gameObject.SetActive(false);
                    AddIcon.gameObject.SetActive(false);
                }
                else
                {
                    FUICommon.SetItemIcon(LansquenetDetail.iResId, HeadIcon);

                    LockIcon.gameObject.SetActive(false);
                    AddIcon.gameObject.SetActive(false);

                    TeammateGID = avatarList[index].iRoleID;
                }
            }

            if (index == 4 && FFriendSysManager.Instance.IsVehicleLock())
            {
                if (boxCollider)
                {
                    boxCollider.enabled = false;
                }
                if (this.Background != null)
                {
                    this.Background.spriteName = "T_BTN_Blue_03";
                }
                NameLabel.gameObject.SetActive(false);
                HeadIcon.gameObject.SetActive(false);
                NameBg.gameObject.SetActive(false);
            }
        }


    }
    private int _toggleGroupID = 11;
    public void OnToggleChange()
    {
        UIToggle curToggle = UIToggle.GetActiveToggle(_toggleGroupID);
        if (curToggle && curToggle.value && curToggle == UIToggle.current)
        {
            if (UpgradeHotPoint)
            {
                UpgradeHotPoint.gameObject.SetActive(false);
            }
        }
        else
        {
            UpdateTeammateCanUpgrade();
        }
    }

    public void UpdateTeammateCanUpgrade()
    {
        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }

        if (UpgradeHotPoint)
        {
            if(FGlobalMiscData.Instance.IsExpeditionMode() && (TeammateGID == (int)FGameRoot.Instance.expeditionMgr.hireFriend.gid))
            {
                return;
            }

            int weaponID = 0;
            int subWeaponID = 0;
            if (TeammateGID > 0)
            {
                var member = StorageModule.Instance.GetPlayerWeaponTakenInfo(TeammateGID);
                if (member != null)
                {
                    weaponID = member.iMainHandID;
                    subWeaponID = member.iOffHandID;
                }
            }
            if (IsTeammateCanUpgrade(TeammateGID, weaponID, subWeaponID))
            {
                UpgradeHotPoint.gameObject.SetActive(true);
            }
        }
    }
    private bool IsTeammateCanUpgrade(int nGID, int nWeaponID, int nSubWeaponID)
    {
        if (SlotType == EUITeamSlotType.EUITST_VEHICLE)
        {
            return FVehicleManager.Instance.CanUpgrade();
        }
        if (nGID <= 0)
        {
            return false;
        }
        for (int i = 0; i < 5; ++i)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PlayerEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                break;
            }
            int canUp = FUIActorUtil.Instance.IsEuqipCanUpLevel(nGID, i);
            if (canUp == 0
                || canUp == 3
                || canUp == 4)
            {
                return true;
            }
        }

        if (StorageModule.Instance.IsMainRole(nGID))
        {
            return false;
        }
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponCompUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            return false;
        }
        if (nWeaponID > 0)
        {
            if (FWeaponUtil.Instance.OnTipUserToUpWeapon(nWeaponID) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(nWeaponID))
            {
                return true;
            }
        }
        if (nSubWeaponID > 0)
        {
            if (FWeaponUtil.Instance.OnTipUserToUpWeapon(nSubWeaponID) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(nSubWeaponID))
                return true;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade) != FSysAccessController.AccessState.FSAS_DISABLE &&
            FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpQulity) != FSysAccessController.AccessState.FSAS_DISABLE)
        {
            if (FUIActorUtil.Instance.IsLansquenetCanUp(nGID) || FUIActorUtil.Instance.IsLansquenetCanQuality(nGID))
            {
                return true;
            }
        }

        return false;
    }

}
