/*
 * Fills one character slot, either a mercenary or the main role, and can reuse the same widgets to
 * show a skin. SetPlayerInfo first resets the lock, disable mask and lease label. For a mercenary
 * it then writes level, battle power, quality stars, lock state, name, icon and new/recommended
 * tips; for the main role it writes level, power, name and a default icon and hides the tips.
 * After that it marks the slot's assignment state, configures the selection toggle, stores the GID
 * and shows expedition health. SetAvatarData instead shows a skin's name, ownership flags, card
 * icon, skill and lease time, and sets isShowAvatar. While isShowAvatar is set, OnClickSlot skips
 * the death and forbid checks and passes the slot itself to onClickSlot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;
using protocol;

/// <summary>
/// 武器栏佣兵的控制类
/// </summary>
public class FUIStoragePlayerSlot : MonoBehaviour 
{
	

	[Tooltip("角色的图标")]
	public UITexture playerIcon;
	
	[Tooltip("角色的名称")]
	public UILabel playerName;
	
	[Tooltip("角色的战斗力")]
	public UILabel playerPower;

	[Tooltip("角色的等级")]
	public UILabel playerLevel;
	
	[Tooltip("角色的状态")]
	public UISprite playerState;

    [Tooltip("佣兵标识描述")]
    public UILabel lansFlagDesc;

    [Tooltip("角色的类型图标")]
    public UISprite playerTypeIcon;

    [Tooltip("角色的星级图标")]
    public UISprite[] playerLvlIcons;

    [Tooltip("角色星级图标亮起名称")]
    public string LvlIconStartName;

    [Tooltip("角色星级图标灰掉名称")]
    public string LvlIconStartDarkName;

    [Tooltip("角色月亮图标亮起名称")]
    public string LvlIconMoonName;

    [Tooltip("角色月亮图标灰掉名称")]
    public string LvlIconMoonDarkName;

    [Tooltip("角色太阳图标亮起名称")]
    public string LvlIconSunName;

    [Tooltip("角色太阳图标灰掉名称")]
    public string LvlIconSunDarkName;

    [Tooltip("角色底部的彩色边框")]
    public UISprite playerQuality;

    public UISprite playerQualityCorner;
    
    [Tooltip("角色的选择状态")]
    public UIToggle toggleCheck;

    public GameObject toggleCheckSprite;
    
    public GameObject toggleUnCheckSprite;
    
    [Tooltip("佣兵的新提示")]
    public GameObject PlayerNewerTips;

    [Tooltip("佣兵的推荐提示")]
    public GameObject PlayerRecommTips;

    [Tooltip("佣兵禁用的遮罩")]
    public GameObject DisableStateMask;

    [Tooltip("皮肤已装备标识")]
    public GameObject equipFlag;

    [Tooltip("皮肢拥有标识")]
    public GameObject ownedFlag;

    [Tooltip("皮肢未拥有标识")]
    public GameObject unOwnedFlag;

    [Tooltip("远征模式用的血量")]
    public UISlider Health;

    [Tooltip("佣兵加锁")]
    public GameObject lansquenetLock;

    /// <summary>
    /// Mirrors the mercenary's non-zero lock flag; it is reset on every SetPlayerInfo call and
    /// stays false for the main role.
    /// </summary>
    public bool isLocked = false;

    public FUILabelIcon leaseLabelIcon;

    public delegate void ParamDelegate(FUIStoragePlayerSlot slot);

    [HideInInspector]
    public ParamDelegate onClickSlot;

    /// <summary>
    /// Assigned only near the end of a successful SetPlayerInfo, so an early false return keeps the
    /// previous GID.
    /// </summary>
    [HideInInspector]
    public int mPlayerGID = 0;

    /// <summary>
    /// Filled by the detail-info methods and read by the forbid checks in SetSlotCheckToggle and
    /// OnClickSlot, so it must be set before those run.
    /// </summary>
    int mPlayerResID = 0;

	/// <summary>
	/// Written only by SetAvatarData.
	/// </summary>
	public int targetAvatarID = 0;

    /// <summary>
    /// True after SetAvatarData succeeds and false again at the start of SetPlayerInfo. It switches
    /// OnClickSlot between skin and character behaviour.
    /// </summary>
    protected bool isShowAvatar;


	/// <summary>
	/// Only drops the texture reference; the asset itself is not unloaded here.
	/// </summary>
	void OnDestroy()
    {
        onClickSlot = null;

        if (playerIcon.mainTexture != null)
        {
            playerIcon.mainTexture = null;
        }
    }
    
	/// <summary>
	/// Returns false as soon as any lookup fails. Widgets written before that point keep their new
	/// values, and the state marker, toggle, GID and health are not updated.
	/// </summary>
	public bool SetPlayerInfo(int nPlayerGID, bool isToggle = false, int nGroup = 0, bool isCheck = false, bool isMainRole = false, bool isTip = true)//有佣兵列表 和主角列表
	{
        // These resets come first so state from a previously shown character or skin does not
        // carry over.
        isShowAvatar = false;
        if (leaseLabelIcon)
            leaseLabelIcon.gameObject.SetActive(false);

        if (DisableStateMask)
        {
            DisableStateMask.SetActive(false);
        }

        if (lansquenetLock)
        {
            lansquenetLock.SetActive(false);
        }

        isLocked = false;

        if (!isMainRole) //如果不是主角的话请求详细信息
        {
            if (!SetPlayerDetailInfo(nPlayerGID))
                return false;

            var lansInfo = StorageModule.Instance.GetLansqueneInfo(nPlayerGID);
            
            if (lansInfo == null)
                return false;

            if (lansInfo.lansquenetDetail == null)
                return false;

            if (lansInfo.lansquenetDetail.chIsLock != 0)
            {
                if (lansquenetLock)
                {
                    lansquenetLock.SetActive(true);
                }
                isLocked = true;
            }

            if (!SetPlayerBase(lansInfo.lansquenetDetail.iResId, isMainRole))
                return false;

            // New and recommended tips are evaluated only for mercenaries; the main-role branch
            // just hides them.
            SetPlayerTip(nPlayerGID, isTip);
        }
        else if (isMainRole)
        {
            if (!SetMainRoleDetailInfo(nPlayerGID))
                return false;

            var mainRoleInfo = StorageModule.Instance.GetMainRoleInfo(nPlayerGID);
            
            if (mainRoleInfo == null)
                return false;

            if (mainRoleInfo.teamMemberDetail == null)
                return false;

            if (!SetPlayerBase(mainRoleInfo.teamMemberDetail.iResId, isMainRole))
                return false;

            if (PlayerNewerTips)
                PlayerNewerTips.SetActive(false);

            if (PlayerRecommTips)
                PlayerRecommTips.SetActive(false);
        }

        // Order matters here. The toggle's forbid check needs mPlayerResID, which the detail
        // methods have already set, and SetExpeditionRoleHealth reads mPlayerGID, so the GID is
        // stored before it runs.
        SetPlayerState(nPlayerGID);

        SetSlotCheckToggle(isToggle, nGroup, isCheck);

        mPlayerGID = nPlayerGID;
        
        SetExpeditionRoleHealth();

        return true;
	}
    
    /// <summary>
    /// Shows a full bar when there is no battle record or the maximum is not positive, which also
    /// avoids dividing by zero. A dead role shows an empty bar with its fill hidden. Otherwise the
    /// bar shows the health ratio, for example 300 of 1200 gives 0.25.
    /// </summary>
    void SetExpeditionRoleHealth()
    {
        if (Health == null)
            return;

        // A GID of 0 or any mode other than expedition hides the bar entirely.
        if (mPlayerGID > 0 && FGlobalMiscData.Instance.IsExpeditionMode())
        {
            Health.gameObject.SetActive(true);
            FEpdtRoleBattle roleBattle = null;
            roleBattle = FGameRoot.Instance.expeditionMgr.GetRoleBattle(mPlayerGID);

            if (roleBattle == null || roleBattle.maxHealth <= 0)
            {
                Health.value = 1.0f;
            }
            else if (roleBattle.health <= 0)
            {
                Health.value = 0.0f;
                Health.foregroundWidget.gameObject.SetActive(false);
                // Runs after SetPlayerInfo has configured the toggle, so a dead role ends up
                // unselectable whatever isToggle requested.
                SetSlotCheckToggle(false, 0, false);
            }
            else 
            {
                Health.foregroundWidget.gameObject.SetActive(true);
                Health.value = roleBattle.health / (float)roleBattle.maxHealth;
            }
        }
        else
        {
            Health.gameObject.SetActive(false);           
        }
    }

	public int GetPlayerGID()
    {
        return mPlayerGID;
    }

	public int GetAvatarID()
	{
		return targetAvatarID;
	}
	
    /// <summary>
    /// Character slots refuse a dead expedition role or a forbidden mercenary and show a tip
    /// instead; skin slots go straight to the delegate.
    /// </summary>
    public void OnClickSlot()
    {
        if (!isShowAvatar)
        {
	        if (FGlobalMiscData.Instance.IsExpeditionMode())
	        {
	            FEpdtRoleBattle roleBattle = FGameRoot.Instance.expeditionMgr.GetRoleBattle(mPlayerGID);

	            // A role with no battle record is not treated as dead and passes through.
	            if (roleBattle != null && roleBattle.health <= 0)
	            {
	                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700637), 2, 0, 0); //佣兵已死亡
	                return;
	            }
	        }
        }

        if (!isShowAvatar)
        {
            FDebug.Log("UIStoragePlayerSlot  Click. GID=" + mPlayerGID);
            
            // The new-mercenary flag is cleared before the forbid check, so even a refused click
            // clears it.
            StorageModule.Instance.RemoveNewLansquenet(mPlayerGID);

            if (FForbidManager.Instance.CheckLansqForbid(mPlayerResID))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(601), 2, 0, 0); //禁用
                return;
            }

        }

        if (onClickSlot != null)
            onClickSlot(this);
    }

    /// <summary>
    /// Type flags here are 1-based (sub-type 1 reads entry 0), unlike the offset of 5 used by the
    /// parts slot. The main role gets no type icon.
    /// </summary>
    bool SetPlayerBase(int nPlayerResID, bool isMainRole = false)
    {
        ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(nPlayerResID);
        if (resItemInfo == null)
            return false;

        if (playerName != null)
        {
            playerName.text = FTableMgr.BytesToString(ref resItemInfo.szItemName);
        }

        if (playerTypeIcon != null && !isMainRole)
        {
            playerTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[resItemInfo.iSubType - 1];
        }

        if (playerIcon != null)
        {
            if (isMainRole)
            {
                const string field = "MainRoleIcon";
                var req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString(field), ELoadResType.Default);
                FResourceMgr.Instance.Load(req);
                // req.asset is read right after Load, so the icon changes only if the asset is
                // available at that point; otherwise the previous texture stays.
                if (req != null && req.asset != null)
                    playerIcon.mainTexture = req.asset as Texture;
            }
            else
                FUICommon.SetMainRoleIcon(nPlayerResID, playerIcon);
        }

        return true;
    }
    
	bool SetPlayerDetailInfo(int nPlayerGID)
	{
		FLansquenetProp lansquenetInfo = StorageModule.Instance.GetLansqueneInfo(nPlayerGID);
        if (lansquenetInfo == null)
            return false;

        if (lansquenetInfo.lansquenetDetail == null)
            return false;

		LansquenetDetail lansquenetDetail = lansquenetInfo.lansquenetDetail;
        mPlayerResID = lansquenetDetail.iResId;

        // The mask is only switched on here; switching it off relies on the reset at the start of
        // SetPlayerInfo.
        if (FForbidManager.Instance.CheckLansqForbid(lansquenetDetail.iResId))
        {
            if (DisableStateMask)
                DisableStateMask.SetActive(true);
        }

		if(playerLevel != null)
		{
			playerLevel.text = "Lv." + lansquenetDetail.wLevel.ToString();
		}

        var tmpLans = FLansquenetManager.Instance.FindLansquenetData(nPlayerGID);
        // Fails after the level text has already been written when the mercenary manager holds no
        // data for this GID.
        if (tmpLans == null)
            return false;
        
		if(playerPower != null)
		{
			playerPower.text = tmpLans.attrCalculator.BattlePower.ToString();
		}

        // A quality tier outside star, moon and sun fails the whole slot.
        if (!SetPlayerQuality(lansquenetDetail.bQuality))
            return false;

		return true;
	}

	/// <summary>
	/// Unlike the mercenary path, this sets no quality frame or tier icons.
	/// </summary>
	bool SetMainRoleDetailInfo(int nPlayerGID)
	{
		FMainRoleProp mainRoleInfo = StorageModule.Instance.GetMainRoleInfo(nPlayerGID);
        if (mainRoleInfo == null)
            return false;

        if (mainRoleInfo.teamMemberDetail == null)
            return false;
        
		TeamMemberDetail roleDetail = mainRoleInfo.teamMemberDetail;
        mPlayerResID = roleDetail.iResId;

		if(playerLevel != null)
		{
			playerLevel.text = "Lv." + roleDetail.iLevel.ToString();
		}

        var tmpRoleData = FRoleManager.Instance.FindSingleRoleData(nPlayerGID);

        if (tmpRoleData == null)
            return false;

		playerPower.text = tmpRoleData.attrCalculator.BattlePower.ToString();
		
		return true;
	}

    /// <summary>
    /// Hides the marker, then scans the taken list, where each position is a slot number and 0
    /// means empty. A match shows the marker with that position's label; if the GID appears more
    /// than once, the last match wins. A substitute mercenary afterwards gets the marker with the
    /// substitute label, replacing any taken label.
    /// </summary>
    private void SetPlayerState(int nPlayerGID)
    {
        if (playerState == null)
            return;

        playerState.gameObject.SetActive(false);

        List<int> takens = StorageModule.Instance.GetLansquenetTaken();
        for (int ix = 0; ix < takens.Count; ++ix)
        {
            if (takens[ix] != 0 && takens[ix] == nPlayerGID)
            {
                playerState.gameObject.SetActive(true);
                lansFlagDesc.text = GetLansquenetFlagDesc(ix);
            }
        }
        
        int index = 0;

        bool bSubLans = FLansquenetManager.Instance.IsSubstitutionLanquenet(nPlayerGID);

        if (bSubLans)
        {
            int subIndex = FLansquenetManager.Instance.GetActiveLansIndex(index);

            playerState.gameObject.SetActive(true);

            if (lansFlagDesc)
                lansFlagDesc.text = GetSubLansquenetFlagDesc(subIndex);
        }
    }

    /// <summary>
    /// Positions 0–2 append a circled digit in bold markup after the table prefix, so position 1
    /// gives prefix + "[b]②[/b]". Any other position returns the bare prefix.
    /// </summary>
    private string GetLansquenetFlagDesc(int index)
    {
        //佣兵①
        string lansquenetFlagDesc = FTableMgr.Instance.GetPopMsgStr(246);

        switch (index)
        {
            case 0:
                {
                    lansquenetFlagDesc += "[b]①[/b]";
                }
                break;
            case 1:
                {
                    lansquenetFlagDesc += "[b]②[/b]";
                }
                break;
            case 2:
                {
                    lansquenetFlagDesc += "[b]③[/b]";
                }
                break;
            default:
                break;
        }
        return lansquenetFlagDesc;
    }

    /// <summary>
    /// Same numbering as GetLansquenetFlagDesc, but built on the substitute prefix.
    /// </summary>
    private string GetSubLansquenetFlagDesc(int index)
    {
        string lansquenetFlagDesc = FTableMgr.Instance.GetPopMsgStr(700533);

        switch (index)
        {
            case 0:
                {
                    lansquenetFlagDesc += "[b]①[/b]";
                }
                break;
            case 1:
                {
                    lansquenetFlagDesc += "[b]②[/b]";
                }
                break;
            case 2:
                {
                    lansquenetFlagDesc += "[b]③[/b]";
                }
                break;
            default:
                break;
        }
        return lansquenetFlagDesc;
    }

    /// <summary>
    /// When active, the check sprite is shown and the uncheck sprite hidden. The toggle joins group
    /// nGroup with the given value, and optionCanBeNone lets the whole group be unselected. A
    /// forbidden mercenary keeps its visuals but gets a disabled toggle. When inactive, both
    /// sprites are hidden and the toggle is disabled.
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
                toggleCheck.optionCanBeNone = true;
                toggleCheck.enabled = true;
                toggleCheck.group = nGroup;
                toggleCheck.value = isCheck;  
            }
            
            if (FForbidManager.Instance.CheckLansqForbid(mPlayerResID) && toggleCheck)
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
    /// With no quality frame assigned, the tier stays 0 (star) and the count 0, so every icon is
    /// dark; a tier past sun returns false and the caller then fails the whole slot.
    /// </summary>
    bool SetPlayerQuality(int iQuality)
    {
        int weapQualityLvl = 0; // 品质
        int weapStarLvl = 0;    // 星数

        if (playerQuality != null)
        {
            string szLvlName = string.Empty;
            int nLvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(iQuality, out szLvlName);
            FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(iQuality, out weapQualityLvl, out  weapStarLvl);
            playerQuality.spriteName = "T_Icon_Quality_0" + nLvl;

            if (playerQualityCorner)
                playerQualityCorner.spriteName = "T_Icon_Quality_0" + nLvl + "_1";
        }
        
        string lvlIconStartName;
        string lvlIconStartDarkName;

        if (weapQualityLvl == (int)WeaponQualityType.WEAPON_STAR)
        {
            lvlIconStartName = LvlIconStartName;
            lvlIconStartDarkName = LvlIconStartDarkName;
        }
        else if (weapQualityLvl == (int)WeaponQualityType.WEAPON_MOON)
        {
            lvlIconStartName = LvlIconMoonName;
            lvlIconStartDarkName = LvlIconMoonDarkName;
        }
        else if (weapQualityLvl == (int)WeaponQualityType.WEAPON_SUN)
        {
            lvlIconStartName = LvlIconSunName;
            lvlIconStartDarkName = LvlIconSunDarkName;
        }
        else
            return false;

        // With 2 stars across 5 icons, 0–1 are lit and 2–4 dark. Unlike the parts slot, this loop
        // never changes the icons' active state.
        for (int i = 0; i < playerLvlIcons.Length; i++)
        {
            if (i < weapStarLvl)
            {
                playerLvlIcons[i].spriteName = lvlIconStartName;
            }
            else
            {
                playerLvlIcons[i].spriteName = lvlIconStartDarkName;
            }
        }

        return true;
    }

    private void SetPlayerTip(int nPlayerGID, bool isTip)
    {
        if (!isTip)
            return;

        if (PlayerNewerTips)
            PlayerNewerTips.SetActive(false);

        if (PlayerRecommTips)
            PlayerRecommTips.SetActive(false);

        if (StorageModule.Instance.IsRecommendLansquenet(nPlayerGID))
        {
            if (PlayerRecommTips)
                PlayerRecommTips.SetActive(true);
        }
        else if (StorageModule.Instance.IsNewLansquenet(nPlayerGID))
        {
            if (PlayerNewerTips)
                PlayerNewerTips.SetActive(true);
        }
    }

	/// <summary>
	/// Returns without changing anything if either the owned-skin record or the local skin table
	/// entry is missing; isShowAvatar is set only after both are found.
	/// </summary>
	public void SetAvatarData(int avatarID)
	{
		var skinInfo = StorageModule.Instance.GetAvatarInfoByID(avatarID);
		
		if (skinInfo == null)
			return;

		var resInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);

		if (resInfo == null)
			return;

        isShowAvatar = true;

		targetAvatarID = avatarID;

		if (playerName)
		{
			playerName.text = FTableMgr.BytesToString(ref resInfo.stAvatorDesc.szName);
		}

        bool isHaveSkin = false;
        bool isEquipSkin = false;
        // An equipped skin counts as equipped but not as owned; unused means owned; unchsoft, or
        // any other state, means neither.
        if (skinInfo.chState == (int)define.SKIN_STATE.equip)
        {
            isEquipSkin = true;
        }
        else if (skinInfo.chState == (int)define.SKIN_STATE.ununsed)
        {
            isHaveSkin = true;
        }
        else if (skinInfo.chState == (int)define.SKIN_STATE.unchsoft)
        {
            isHaveSkin = false;
        }

        // The check sprite follows ownership only, so an equipped skin shows the uncheck sprite.
        if (toggleCheckSprite)
        {
            toggleCheckSprite.SetActive(isHaveSkin);
        }

        if (toggleUnCheckSprite)
        {
            toggleUnCheckSprite.SetActive(!isHaveSkin);
        }

        // This value is overwritten by both branches below.
        if (equipFlag)
        {
            equipFlag.SetActive(!isHaveSkin);
        }

        if (isEquipSkin)
        {
            if (ownedFlag)
            {
                ownedFlag.SetActive(false);
            }

            if (unOwnedFlag)
            {
                unOwnedFlag.SetActive(false);
            }

            if (equipFlag)
            {
                equipFlag.SetActive(true);
            }
        }
        else
        {
            //没有装备,显示拥有,或者未拥有标识
            if (equipFlag)
            {
                equipFlag.SetActive(false);
            }
            if (ownedFlag)
            {
                ownedFlag.SetActive(isHaveSkin);
            }

            if (unOwnedFlag)
            {
                unOwnedFlag.SetActive(!isHaveSkin);
            }
        }

		if(playerIcon != null)
		{
            string iconPath = FTableMgr.BytesToString(ref resInfo.stAvatorDesc.szCardIconPath);
            // An empty card icon path falls back to the default main-role icon key.
            if (iconPath == string.Empty)
            {
                iconPath = FDefaultValues.Instance.GetString("MainRoleIcon");
            }
			FResourceMgr.Instance.LoadTexture(playerIcon, iconPath);
		}

        // For skins, the power label shows the skill name and the state sprite shows the skill
        // icon. Without a skill record the state sprite is hidden; with one, its active state is
        // left as it was.
        var avatarInfo = FTableMgr.Instance.skillBaseTable.FindRecord(resInfo.iAvatarSkillID);
        
        if (avatarInfo != null)
        {
            if (playerPower)
            {
                playerPower.text = FTableMgr.BytesToString(ref avatarInfo.szSkillName);
            }

            if (playerState)
            {
                playerState.spriteName = FTableMgr.BytesToString(ref avatarInfo.szIconName);
            }
        }
        else if (playerState)
        {
            playerState.gameObject.SetActive(false);
        }

        // The lease label appears only for skins with a positive expiry time and a non-zero state;
        // every other case hides it.
        if (leaseLabelIcon && skinInfo.dwExpireTime > 0 && skinInfo.chState != 0)
        {
            //过期
            if (StorageModule.Instance.IsAvatarExpired(skinInfo.iAvatarID))
            {
                leaseLabelIcon.TextShow = FTableMgr.Instance.GetPopMsgStr(647);
                leaseLabelIcon.gameObject.SetActive(true);
                // Returning here skips the final activation of the slot's GameObject.
                return;
            }

            int nDay = 0;
            int nHour = 0;
            int nMin = 0;
            int nSec = 0;
            string tip = string.Empty;
            UInt32 time = 0;
            FWeaponUtil.Instance.GetLeaseLeftTimeShow(skinInfo.dwExpireTime, time, out nDay, out nHour, out nMin, out nSec);

            // At least one day shows days plus zero-padded hours, e.g. 2 and "05". Less than a day
            // shows hours and minutes, e.g. "03" and "07". Seconds are never shown.
            if (nDay > 0)
            {
                //"剩余:[{0}天]"
                tip = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), nDay);

                //"[{0:d2}]小时"
                tip += string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), nHour.ToString("D2"));
            }
            else
            {
                //[{0:d2}]小时
                tip = string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), nHour.ToString("D2"));

                //[{0:d2}]分钟
                tip += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), nMin.ToString("D2"));
            }

            leaseLabelIcon.TextShow = tip;
            leaseLabelIcon.gameObject.SetActive(true);
        }
        else if (leaseLabelIcon)
        {
            leaseLabelIcon.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
	}

}
