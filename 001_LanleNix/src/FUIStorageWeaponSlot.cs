/*
 * Fills one inventory or loadout list cell with a weapon's data, looked up by its weapon GID.
 * SetWeaponInfo is the single entry point: it resets every optional indicator, then runs the
 * detail, base, equip-state, toggle and tip setters in turn, and stores the GID and resource id
 * for later clicks. OnClickSlot clears the "new" mark, blocks forbidden weapons with a popup, and
 * otherwise hands the slot to the onClickSlot callback. Update advances a shared shader timer once
 * per frame across all slots, and re-renders the lease countdown every 60 seconds while a leased
 * weapon is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using tdrStruct;
using protocol;

/// <summary>
/// 当前脚本是用于仓库、配置武器用的武器列表Slot
/// 当前Slot以Storage为准，未来通用时再另行扩充即可
/// </summary>
public class FUIStorageWeaponSlot : MonoBehaviour
{
    //***********************武器信息相关****************************

    // 武器的图标
    [Tooltip("武器的图标")]
    public UITexture weaponIcon;
    // 武器的名称
    [Tooltip("武器的名称")]
    public UILabel weaponName;
    // 武器的火力值
    [Tooltip("武器的火力值")]
    public UILabel weaponPower;
    // 武器的等级
    [Tooltip("武器的等级")]
    public UILabel weaponLevel;
    // 武器的类型图标
    [Tooltip("武器的类型图标")]
    public UISprite weaponTypeIcon;
    // 武器的星级图标
    [Tooltip("武器的星级图标")]
    public UISprite[] weaponLvlIcons;
    // 武器星级图标亮起名称
    [Tooltip("武器星级图标亮起名称")]
    public string LvlIconStartName;
    // 武器星级图标灰掉名称
    [Tooltip("武器星级图标灰掉名称")]
    public string LvlIconStartDarkName;
    // 武器月亮图标亮起名称
    [Tooltip("武器月亮图标亮起名称")]
    public string LvlIconMoonName;
    // 武器月亮图标灰掉名称
    [Tooltip("武器月亮图标灰掉名称")]
    public string LvlIconMoonDarkName;
    // 武器太阳图标亮起名称
    [Tooltip("武器太阳图标亮起名称")]
    public string LvlIconSunName;
    // 武器太阳图标灰掉名称
    [Tooltip("武器太阳图标灰掉名称")]
    public string LvlIconSunDarkName;
    // 武器底部的彩色边框
    [Tooltip("武器底部的彩色边框")]
    public UISprite weaponQuality;
    //武器栏角标
    public UISprite weaponQualityCorner;

    //***********************武器状态相关****************************

    // 武器装备状态
    [Tooltip("武器装备状态")]
    public GameObject weaponEquipMain;
    /// <summary>
    /// Off-hand equip marker; SetWeaponState shows it when the main role's off-hand GID matches
    /// this weapon.
    /// </summary>
    public UISprite weaponEquipState;
    // 附加武器,拿雇佣兵的就是雇佣兵武器
    public UISprite weaponEquipLansquenet;
    /// <summary>
    /// Text beside the mercenary marker, built by GetLansquenetFlagDesc from the mercenary's
    /// position in the taken list.
    /// </summary>
    public UILabel weaponEquipLansFlagDesc;

    //***********************武器选择相关****************************

    // 武器的选择状态
    [Tooltip("武器的选择状态")]
    public UIToggle toggleCheck;
    /// <summary>
    /// Check and uncheck sprites are both turned off when the slot is not in toggle mode; in toggle
    /// mode only the check sprite is shown.
    /// </summary>
    public GameObject toggleCheckSprite;
    public GameObject toggleUnCheckSprite;

    //***********************武器提示信息相关****************************

    // 武器的新提示
    [Tooltip("武器的新提示")]
    public GameObject TipsNewPoint;
    // 武器的推荐提示
    [Tooltip("武器的推荐提示")]
    public GameObject TipsRecommPoint;
    // 武器禁用的遮罩
    [Tooltip("武器禁用的遮罩")]
    public GameObject DisableStateMask;

    // 租用武器的剩余时间
    [Tooltip("租用武器的剩余时间")]
    public UILabel TipsLeaseWeaponTime;

    // 武器的评级
    [Tooltip("武器的评级")]
    public UISprite TipsWeaponRatings;

    // 武器加锁
    [Tooltip("武器加锁")]
    public GameObject weaponLock;

    // 武器锁定状态
    public bool isLocked = false;

    /// <summary>
    /// 武器Slot选择回调
    /// </summary>
    public delegate void ParamDelegate(FUIStorageWeaponSlot slot);
    /// <summary>
    /// Set by the owning list; OnClickSlot invokes it only when the weapon is not forbidden.
    /// </summary>
    [HideInInspector]
    public ParamDelegate onClickSlot;

    /// <summary>
    /// Filled at the end of SetWeaponInfo from StorageModule, after all visuals are set, so the
    /// setters cannot rely on it.
    /// </summary>
    [HideInInspector]
    public FBaseProp mWeaponBaseProp;
    [HideInInspector]
    public int mWeaponGID;
    /// <summary>
    /// Written twice per refresh (detail, then base resource info). SetSlotCheckToggle and
    /// OnClickSlot read it for the forbid check.
    /// </summary>
    public int mWeaponResID;

    /// <summary>
    /// True only while a lease countdown label is on screen and the weapon is not yet expired;
    /// gates the refresh in Update.
    /// </summary>
    bool _IsShowLeaseWeapon = false;

    /// <summary>
    /// Time.time at which Update next re-renders the lease text; set 60 seconds ahead on each
    /// render.
    /// </summary>
    float _LeaseWeaponLastTime = 0;
    /// <summary>
    /// Period in seconds of the global flash timer pushed to shaders; the value cycles between 0
    /// and 1.
    /// </summary>
    float mTimeInterval = 1;
    float _LeaseWeaponInterval = 60;

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        // Drops the callback and prop reference so the destroyed slot keeps no owner alive.
        onClickSlot = null;
        mWeaponBaseProp = null;
        // Unloads the icon texture so a scrolled-away or closed list releases it.
        if (weaponIcon.mainTexture != null)
        {
            Resources.UnloadAsset(weaponIcon.mainTexture);
            weaponIcon.mainTexture = null;
        }
    }

    /// <summary>
    /// 设置武器信息(没有的信息填NULL，如果是普通武器信息填NULL)
    /// </summary>
    /// <param name="nWeaponGID">武器GID</param>
    /// <param name="isToggle">是否激活选择，用于配置界面</param>
    /// <param name="nGroup">选择激活的组</param>
    /// <param name="isCheck">是否选中</param>
    /// <param name="isTip">是否显示提示ICON</param>
    public bool SetWeaponInfo(int nWeaponGID, bool isToggle = false, int nGroup = 0, bool isCheck = false, bool isTip = true)
    {
        // Resets indicators that later steps only ever switch on, so a reused slot does not keep
        // the previous weapon's mask, lease text or rating.
        if (DisableStateMask)
        {
            DisableStateMask.SetActive(false);
        }
        if (TipsLeaseWeaponTime)
        {
            TipsLeaseWeaponTime.gameObject.SetActive(false);
        }
        if (TipsWeaponRatings)
        {
            TipsWeaponRatings.gameObject.SetActive(false);
        }

        // Cleared here so a slot reused for a non-lease weapon stops the countdown refresh;
        // SetLeaseWeaponTime sets it again for leased weapons.
        _IsShowLeaseWeapon = false;

        // Re-enabled before SetSlotCheckToggle, which may disable it again for forbidden weapons
        // or non-toggle mode.
        if (toggleCheck)
        {
            toggleCheck.enabled = true;
        }
        // Order matters: SetWeaponDetailInfo and SetWeaponBase set mWeaponResID, which
        // SetSlotCheckToggle then uses for its forbid check.
        SetWeaponDetailInfo(nWeaponGID);
        SetWeaponBase(nWeaponGID);
        SetWeaponState(nWeaponGID);
        SetSlotCheckToggle(isToggle, nGroup, isCheck);
        SetWeaponTip(nWeaponGID, isTip);

        // Always returns true, even when the detail or base lookup failed and left the visuals
        // partly set.
        mWeaponBaseProp = StorageModule.Instance.GetWeaponInfo(nWeaponGID);

        mWeaponGID = nWeaponGID;

        return true;
    }

    public int GetWeaponGID()
    {
        return mWeaponGID;
    }

    /// <summary>
    /// 当前武器slot被选中
    /// </summary>
    public void OnClickSlot()
    {
        // The new mark is removed before the forbid check, so even a blocked click clears it.
        StorageModule.Instance.RemoveNewWeapon(mWeaponGID);

        // Forbidden weapons show a 2-second tips popup and never reach onClickSlot.
        if (FForbidManager.Instance.CheckWeaponForbid(mWeaponResID))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(646), 2f, 0f, 0f);
            return;
        }

        if (onClickSlot != null)
        {
            onClickSlot(this);
        }
    }

    /// <summary>
    /// Sets the name, type icon, rating sprite and 2D icon from the weapon's resource record. It
    /// returns false without touching any visuals if either lookup fails.
    /// </summary>
    bool SetWeaponBase(int nWeaponGID)
    {
        ResWeaponType resWeaponType = FWeaponUtil.Instance.GetWeaponResInfo(nWeaponGID);
        if (resWeaponType == null)
        {
            return false;
        }

        WeaponDetail_TssSdt wd = FWeaponUtil.Instance.GetWeaponDetail(nWeaponGID);
        if (wd == null)
        {
            return false;
        }

        // Shows the disabled mask for forbidden weapons; SetWeaponInfo hid it first, so a
        // non-forbidden weapon ends with it hidden.
        if (FForbidManager.Instance.CheckWeaponForbid(resWeaponType.iWeaponResId) && DisableStateMask)
        {
            DisableStateMask.SetActive(true);
        }

        mWeaponResID = resWeaponType.iWeaponResId;
        if (weaponName != null)
        {
            // A skin avatar record takes priority for the name; without one, the base weapon name
            // is used.
            ResWeaponAvatarInfo info = FTableMgr.Instance.weaponAvatarCfg.FindRecord(wd.iSkinAvatarId);
            if (info != null)
            {
                weaponName.text = FTableMgr.BytesToString(ref info.szAvatarName);
            }
            else
            {
                weaponName.text = FTableMgr.BytesToString(ref resWeaponType.szWeaponName);
            }
        }
        if (weaponTypeIcon != null)
        {
            // Weapon types start at 1, so type 1 maps to element 0 of the flag table.
            weaponTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[resWeaponType.iWeaponType - 1];
        }
        if (TipsWeaponRatings != null)
        {
            // An empty rating string leaves the rating sprite hidden, as SetWeaponInfo set it.
            string f = FTableMgr.BytesToString(ref resWeaponType.szWeaponRatings);
            if (!string.IsNullOrEmpty(f))
            {
                TipsWeaponRatings.spriteName = f;
                TipsWeaponRatings.gameObject.SetActive(true);
            }
        }

        if (weaponIcon != null)
        {
            // The icon path depends on both resource id and skin, so skinned weapons get their own
            // icon.
            FResourceMgr.Instance.LoadTexture(weaponIcon, FWeaponUtil.Instance.GetWeapon2DIconPath2(wd.iResId, wd.iSkinAvatarId));
        }

        return true;
    }

    /// <summary>
    /// Sets the lock state, level, power, lease text, quality frame and quality icons from the
    /// weapon detail. It returns false if there is no detail or the quality tier falls outside 0 to
    /// 2.
    /// </summary>
    bool SetWeaponDetailInfo(int nWeaponGID)
    {
        WeaponDetail_TssSdt wd = FWeaponUtil.Instance.GetWeaponDetail(nWeaponGID);
        if (wd == null)
        {
            return false;
        }

        // isLocked stays false when there is no weaponLock object, even for a locked weapon.
        isLocked = false;
        if (weaponLock != null)
        {
            weaponLock.SetActive(false);
            if (wd.isLocked != 0)
            {
                weaponLock.SetActive(true);
                isLocked = true;
            }
        }

        mWeaponResID = wd.iResId;
        if (weaponLevel != null)
        {
            weaponLevel.text = "Lv." + wd.nLevel;
        }
        if (weaponPower != null)
        {
            int nPower = FWeaponUtil.Instance.GetWeaponBattlePower(wd, 0, 0, 0);
            weaponPower.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1114), nPower);
        }

        if (FWeaponUtil.Instance.isLeaseWeapon(wd))
        {
            SetLeaseWeaponTime(wd);
        }

        // When weaponQuality is missing, these stay 0, so every level icon is drawn with the dark
        // star sprite.
        int nFlag = 0, nCount = 0;
        if (weaponQuality != null)
        {
            string strDesc = string.Empty;
            // For example, nLevel 3 gives the sprite "T_Icon_Quality_03" and the corner sprite
            // "T_Icon_Quality_03_1".
            int nLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(wd.bQuality, out strDesc);
            GetWeaponQualtiyFlagInfo(wd.bQuality, out nFlag, out nCount);

            weaponQuality.spriteName = "T_Icon_Quality_0" + nLevel;
            if (weaponQualityCorner != null)
            {
                weaponQualityCorner.spriteName = "T_Icon_Quality_0" + nLevel + "_1";
            }
        }

        string flagnow;
        string flagdark;

        // Tier 0 uses star sprites, 1 moon and 2 sun. A quality of 0 gives tier -1 and returns
        // false here, leaving the level icons unchanged.
        if (nFlag == 0)
        {
            flagnow = LvlIconStartName;
            flagdark = LvlIconStartDarkName;
        }
        else if (nFlag == 1)
        {
            flagnow = LvlIconMoonName;
            flagdark = LvlIconMoonDarkName;
        }
        else if (nFlag == 2)
        {
            flagnow = LvlIconSunName;
            flagdark = LvlIconSunDarkName;
        }
        else
        {
            return false;
        }

        // The first nCount icons are lit and the rest dark. For quality 7 (moon tier, count 2),
        // icons 0 and 1 are bright moons and the others dark moons.
        for (int i = 0; i < weaponLvlIcons.Length; i++)
        {
            if (i < nCount)
            {
                weaponLvlIcons[i].spriteName = flagnow;
            }
            else
            {
                weaponLvlIcons[i].spriteName = flagdark;
            }
        }

        return true;
    }

    /// <summary>
    /// Shows at most one equip marker. The main role's main hand is checked first, then its off
    /// hand, then each taken mercenary's main hand.
    /// </summary>
    void SetWeaponState(int nWeaponGID)
    {
        // All markers are hidden first, so a reused slot for an unequipped weapon shows none.
        if (weaponEquipMain != null)
        {
            weaponEquipMain.SetActive(false);
        }
        if (weaponEquipState != null)
        {
            weaponEquipState.gameObject.SetActive(false);
        }
        if (weaponEquipLansquenet != null)
        {
            weaponEquipLansquenet.gameObject.SetActive(false);
        }
        int nRoleGID = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail info = StorageModule.Instance.GetPlayerWeaponTakenInfo(nRoleGID);

        if (info != null)
        {
            if (info.iMainHandID == nWeaponGID)
            {
                if (weaponEquipMain != null)
                {
                    weaponEquipMain.SetActive(true);
                }
                return;
            }
            if (info.iOffHandID == nWeaponGID)
            {
                if (weaponEquipState != null)
                {
                    weaponEquipState.gameObject.SetActive(true);
                }
                return;
            }
        }

        // A mercenary's off hand is not checked; only a main-hand match shows the mercenary
        // marker.
        List<int> pList = StorageModule.Instance.GetLansquenetTaken();
        //雇佣兵
        for (int i = 0; i < pList.Count; i++)
        {
            info = StorageModule.Instance.GetPlayerWeaponTakenInfo(pList[i]);
            if (info != null && info.iMainHandID == nWeaponGID)
            {
                if (weaponEquipLansquenet != null)
                {
                    weaponEquipLansquenet.gameObject.SetActive(true);
                    // The index i is the mercenary's position in the taken list, so the first
                    // match at i = 1 gets the second circled numeral.
                    weaponEquipLansFlagDesc.text = GetLansquenetFlagDesc(i);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 获取雇佣兵的名称
    /// </summary>
    string GetLansquenetFlagDesc(int index)
    {
        string name = FTableMgr.Instance.GetPopMsgStr(246);
        // Indices above 2 get the base text with no numeral.
        switch (index)
        {
            case 0:
                name += "[b]①[/b]";
                break;
            case 1:
                name += "[b]②[/b]";
                break;
            case 2:
                name += "[b]③[/b]";
                break;
        }
        return name;
    }

    /// <summary>
    /// 设置当前slot是否是toggle选择结构(配置界面用)
    /// </summary>
    void SetSlotCheckToggle(bool isActive, int nGroup, bool isCheck)
    {
        if (isActive)
        {
            if (toggleCheckSprite)
            {
                toggleCheckSprite.SetActive(true);
            }
            if (toggleUnCheckSprite)
            {
                toggleUnCheckSprite.SetActive(false);
            }
            if (toggleCheck != null)
            {
                // Allowing "none" lets a checked slot be unchecked within its group.
                toggleCheck.optionCanBeNone = true;
                toggleCheck.enabled = true;
                toggleCheck.group = nGroup;
                toggleCheck.value = isCheck;
            }
            // Runs after mWeaponResID is set, so forbidden weapons keep the toggle visible but not
            // clickable.
            if (FForbidManager.Instance.CheckWeaponForbid(mWeaponResID) && toggleCheck)
            {
                toggleCheck.enabled = false;
            }
        }
        else
        {
            if (toggleCheckSprite)
            {
                toggleCheckSprite.SetActive(false);
            }
            if (toggleUnCheckSprite)
            {
                toggleUnCheckSprite.SetActive(false);
            }
            if (toggleCheck != null)
            {
                toggleCheck.enabled = false;
            }
        }
    }

    /// <summary>
    /// Splits a quality value into a tier and a lit count from 1 to 5. Quality 7 gives tier 1 and
    /// count 2; quality 10 gives tier 1 and count 5, not tier 2 and count 0; quality 5 gives tier 0
    /// and count 5.
    /// </summary>
    void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = (qualtiy / 5) - 1;
            num = 5;
        }
        else
        {
            flag = qualtiy / 5;
            num = qualtiy % 5;
        }

    }

    void SetWeaponTip(int nWeaponGID, bool isTip)
    {
        // Both tips are hidden first; with isTip false they stay hidden.
        if (TipsRecommPoint)
        {
            TipsRecommPoint.gameObject.SetActive(false);
        }
        if (TipsNewPoint)
        {
            TipsNewPoint.gameObject.SetActive(false);
        }

        if (!isTip)
        {
            return;
        }

        // The recommend tip wins over the new tip; at most one of them is shown.
        if (StorageModule.Instance.IsRecommendWeapon(nWeaponGID))
        {
            if (TipsRecommPoint)
            {
                TipsRecommPoint.gameObject.SetActive(true);
            }
            return;
        }
        if (StorageModule.Instance.IsNewWeapon(nWeaponGID))
        {
            if (TipsNewPoint)
            {
                TipsNewPoint.gameObject.SetActive(true);
            }
            return;
        }

    }

    /// <summary>
    /// 显示租用武器时间
    /// </summary>
    /// <param name="detail">wd</param>
    void SetLeaseWeaponTime(WeaponDetail_TssSdt detail)
    {
        // Reached from Update when the detail lookup returns null, which hides the label and stops
        // further refreshes.
        if (detail == null)
        {
            _IsShowLeaseWeapon = false;
            if (TipsLeaseWeaponTime)
            {
                TipsLeaseWeaponTime.gameObject.SetActive(false);
            }
            return;
        }

        // Without a label, _IsShowLeaseWeapon stays false and Update never refreshes.
        if (TipsLeaseWeaponTime)
        {
            _IsShowLeaseWeapon = true;
            if (!FWeaponUtil.Instance.IsWeaponExpired(detail.iId))
            {
                // The next refresh is scheduled 60 seconds from now, matching the minute
                // granularity of the text.
                _LeaseWeaponLastTime = Time.time + _LeaseWeaponInterval;
                int iDay = 0;
                int iHour = 0;
                int iMintue = 0;
                int iSec = 0;
                uint leaseServerTime = 0;
                FWeaponUtil.Instance.GetLeaseLeftTimeShow(detail.dwExpireTime, leaseServerTime,
                    out iDay, out iHour, out iMintue, out iSec);

                // Shows the largest nonzero unit plus one. For example, 2 days and some hours
                // shows 3 days, and 0 days 5 hours shows 6 hours; below a minute it shows 1
                // minute.
                if (iDay > 0)
                {
                    TipsLeaseWeaponTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), iDay + 1);
                }
                else if (iHour > 0)
                {
                    TipsLeaseWeaponTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), iHour + 1);
                }
                else if (iMintue > 0)
                {
                    TipsLeaseWeaponTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), iMintue + 1);
                }
                else
                {
                    TipsLeaseWeaponTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), "1");
                }
                              
            }
            else
            {
                // An expired weapon shows the fixed expired text once and stops the periodic
                // refresh.
                _IsShowLeaseWeapon = false;
                TipsLeaseWeaponTime.text = FTableMgr.Instance.GetPopMsgStr(647);
            }
            TipsLeaseWeaponTime.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Static, so it is shared by every slot instance; only the first slot updating in a frame sets
    /// the global shader value.
    /// </summary>
    static int mFrameCount = 0;

    void Update()
    {
        if (mFrameCount != Time.frameCount)
        {
            mFrameCount = Time.frameCount;
            // Pushes the real-time position within the current 1-second cycle, keeping every
            // slot's flash shader in phase.
            Shader.SetGlobalFloat("_WepFlashTimePassed", Time.realtimeSinceStartup % mTimeInterval);
        }

        // Re-fetches the detail by the stored GID, so a changed expire time is picked up on the
        // next refresh.
        if (_IsShowLeaseWeapon && _LeaseWeaponLastTime <= Time.time)
        {
            WeaponDetail_TssSdt wd = FWeaponUtil.Instance.GetWeaponDetail(mWeaponGID);
            SetLeaseWeaponTime(wd);
            FDebug.Log("[UIStorage]:Update LeaseWeaponTime.");
        }
    }
}
