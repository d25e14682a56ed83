/*
 * Fills one inventory slot for a fragment item from storage data and the local item tables.
 * SetPropsInfo stores the resource ID, then picks one of two display paths by the fragment type.
 * The common path shows owned/needed counts, a progress bar and a ready marker, then draws the
 * weapon the fragments compose into: its icon, type, quality frame and a row of star, moon or sun
 * icons. The other path shows the item's own icon, type and quality with an "X" count, and hides
 * the progress bar and the tier icons. OnClickSlot hands the stored ID to onClickSlot, and
 * OnDestroy clears that delegate and releases the icon texture.
 */
using UnityEngine;

/// <summary>
/// 道具栏零件的控制类
/// </summary>
public class FUIStoragePartsSlot : MonoBehaviour 
{
	[Tooltip("合成的武器图标")]
	public UITexture partsIcon;
	
    [Tooltip("零件的名称")]
    public UILabel partsName;
	
	[Tooltip("零件的数量")]
	public UILabel partsCount;

    [Tooltip("零件的进度")]
    public UIProgressBar  partsProgress;

    [Tooltip("武器的状态")]
    public UISprite partsState;

    [Tooltip("万能碎片的状态")]
    public UISprite partsExState;

    [Tooltip("武器底部的彩色边框")]
    public UISprite partsQuality;

    public UISprite partsQualityCorner;

    public UILabel labelAdvancePartsNum;
    
    [Tooltip("武器的类型图标")]
    public UISprite partsTypeIcon;

    [Tooltip("武器的星级图标")]
    public UISprite[] partsLvlIcons;

    [Tooltip("武器星级图标亮起名称")]
    public string LvlIconStartName;

    [Tooltip("武器星级图标灰掉名称")]
    public string LvlIconStartDarkName;

    [Tooltip("武器月亮图标亮起名称")]
    public string LvlIconMoonName;

    [Tooltip("武器月亮图标灰掉名称")]
    public string LvlIconMoonDarkName;

    [Tooltip("武器太阳图标亮起名称")]
    public string LvlIconSunName;

    [Tooltip("武器太阳图标灰掉名称")]
    public string LvlIconSunDarkName;

    /// <summary>
    /// Listeners receive mPartsResID; before any SetPropsInfo call that is 0.
    /// </summary>
    public delegate void ParamDelegate(int nID);

    [HideInInspector]
    public ParamDelegate onClickSlot;

    /// <summary>
    /// Written before any lookup, so a slot whose SetPropsInfo returned false still reports the new
    /// ID when clicked.
    /// </summary>
    int mPartsResID;

    void OnDestroy()
    {
        onClickSlot = null;

        // Unloads the icon's texture asset through Resources and then drops the widget's reference
        // to it.
        if (partsIcon.mainTexture != null)
        {
            Resources.UnloadAsset(partsIcon.mainTexture);
            partsIcon.mainTexture = null;
        }
    }

    public int GetPartsResID()
    {
        return mPartsResID;
    }
    
    public void OnClickSlot()
    {
        if (onClickSlot != null)
            onClickSlot(mPartsResID);
    }

    /// <summary>
    /// The default fragile type selects the common path, and any other value selects the other
    /// path. Returns false when a table lookup fails; widgets already written on that call keep
    /// their new values.
    /// </summary>
    public bool SetPropsInfo(int nItemResID, int fragileType = (int)define.Propstype.fragile)
    {
        bool result = false;
        mPartsResID = nItemResID;
        
        if (fragileType == (int)define.Propstype.fragile)
        {
            result = OnCommonFragileInfo(nItemResID);
        }
        else
	    {
            result = OnAdvanceFragileInfo(nItemResID);
	    }

        return result;
    }

    protected bool OnCommonFragileInfo(int nItemResID)
    {
        // The common path needs a storage entry for the owned count and returns false without one,
        // while the other path treats a missing entry as zero owned.
        FBaseProp baseProp = StorageModule.Instance.GetBasePropInfoByResID(nItemResID);
        if (baseProp == null)
            return false;

        tdrStruct.ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(baseProp.resID);
        if (resItemInfo == null)
            return false;

        if (labelAdvancePartsNum)
            labelAdvancePartsNum.gameObject.SetActive(false);

        if (partsName != null)
        {
            partsName.text = FTableMgr.BytesToString(ref resItemInfo.szItemName);
        }

        if (partsCount != null)
        {
            // With count 1500 and need 30 the text is "999+/30"; with count 12 it is "12/30".
            if (baseProp.count > 999)
            {
                partsCount.text = "999+/" + resItemInfo.iNeedCount.ToString();
            }
            else
            {
                partsCount.text = baseProp.count.ToString() + "/" + resItemInfo.iNeedCount.ToString();
            }
        }

        if (partsProgress != null)
        {
            partsProgress.gameObject.SetActive(true);
            // The float cast avoids integer division: 12 owned of 30 needed gives 0.4 rather than
            // 0.
            partsProgress.value = baseProp.count / (float)resItemInfo.iNeedCount;
        }

        if (partsState != null)
        {
            // The ready marker shows once the owned count reaches the need, for example 30/30 or
            // 31/30.
            if (baseProp.count >= resItemInfo.iNeedCount)
            {
                partsState.gameObject.SetActive(true);
            }
            else
            {
                partsState.gameObject.SetActive(false);
            }
        }

        if (partsExState)
            partsExState.gameObject.SetActive(false);

        // Its result is ignored, so this path returns true even when the composed weapon has no
        // type record.
        SetComposeWeaponInfo(resItemInfo.iComposeID, resItemInfo.iComposeRevID);

        return true;
    }

    protected bool OnAdvanceFragileInfo(int resID)
    {
        tdrStruct.ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(resID);
        if (resItemInfo == null)
            return false;

        if (partsName != null)
        {
            partsName.text = FTableMgr.BytesToString(ref resItemInfo.szItemName);
        }

        if (partsIcon)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref resItemInfo.szLargeIconPath), partsIcon);
        }

        if (partsTypeIcon)
        {
            // Sub-types are offset by 5 into the flag table: sub-type 5 maps to entry 0.
            // Out-of-range values leave the previous sprite in place.
            int idx = resItemInfo.iSubType - 5;
            if (idx >= 0 && idx < FWeaponUtil.mWeaponTypeFlag.Length)
                partsTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[idx];
        }

        if (partsQuality != null)
        {
            int nLvl;
            string szLvlName = string.Empty;
            nLvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(resItemInfo.iColor, out szLvlName);
            // Level 3 yields "T_Icon_Quality_03" for the frame and "T_Icon_Quality_03_1" for the
            // corner.
            partsQuality.spriteName = "T_Icon_Quality_0" + nLvl;

            if (partsQualityCorner != null)
                partsQualityCorner.spriteName = "T_Icon_Quality_0" + nLvl + "_1";
        }

        int nOwnNum = 0;
        FBaseProp baseProp = StorageModule.Instance.GetBasePropInfoByResID(resID);
        if (baseProp != null)
            nOwnNum = baseProp.count;

        if (labelAdvancePartsNum != null)
        {
            labelAdvancePartsNum.gameObject.SetActive(true);
		    labelAdvancePartsNum.text = "X" + nOwnNum.ToString();
        }

        // The tier icons are hidden here; the common path turns them back on in
        // SetComposeWeaponInfo.
        for (int i = 0; i < partsLvlIcons.Length; i ++)
        {
            if (partsLvlIcons[i] != null)
                partsLvlIcons[i].gameObject.SetActive(false);
        }

        if (partsProgress)
        {
            partsProgress.gameObject.SetActive(false);
        }
    
        if (partsState != null)
        {
            partsState.gameObject.SetActive(false);
        }

        if (partsExState)
            partsExState.gameObject.SetActive(StorageModule.Instance.CheckIsExChangeWeapon(resID));

        return true;
    }

    /// <summary>
    /// Takes quality from the revision record when one exists and otherwise from the weapon type's
    /// own quality. Returns false without touching the tier icons when the type record is missing
    /// or the tier is not star, moon or sun.
    /// </summary>
    bool SetComposeWeaponInfo(int nResID, int nRevID)
    {
        tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(nResID);
        if (resWeaponType == null)
            return false;

        if (partsIcon != null)
        {
            FResourceMgr.Instance.LoadTexture(partsIcon, resWeaponType.stWeaponIconPath.szItemIconPath2);
        }
            
        if (partsTypeIcon)
        {
            // Weapon types are 1-based, so type 1 reads entry 0 of the flag table.
            partsTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[resWeaponType.iWeaponType - 1];
        }

        int weapQualityLvl = 0; // 品质
        int weapStarLvl = 0;    // 星数
        tdrStruct.ResItemRevInfo resItemRev = FTableMgr.Instance.itemIDRevTable.FindRecord(nRevID);
        if (resItemRev != null)
        {
            // When a revision record exists but the quality frame is unassigned, the tier and star
            // count stay 0: the star tier with every icon dark.
            if (partsQuality)
            {
                string szLvlName = string.Empty;
                int nLvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(resItemRev.iQuality, out szLvlName);
                FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(resItemRev.iQuality, out weapQualityLvl, out  weapStarLvl);
                partsQuality.spriteName = "T_Icon_Quality_0" + nLvl;

                if (partsQualityCorner != null)
                    partsQualityCorner.spriteName = "T_Icon_Quality_0" + nLvl + "_1";
            }
        }
        else if (partsQuality != null)
        {
            string szLvlName = string.Empty;
            int nLvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(resWeaponType.iWeaponQuality, out szLvlName);
            FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(resWeaponType.iWeaponQuality, out weapQualityLvl, out  weapStarLvl);
            partsQuality.spriteName = "T_Icon_Quality_0" + nLvl;

            if (partsQualityCorner != null)
			    partsQualityCorner.spriteName = "T_Icon_Quality_0" + nLvl + "_1";
        }

        string lvlIconStartName;
        string lvlIconStartDarkName;

        // The tier picks which lit/dark sprite pair the icon row uses.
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

        // The first weapStarLvl icons are lit and the rest dark: 3 stars across 5 icons lights 0–2
        // and darkens 3–4. Each icon is also reactivated, undoing the hide done by the other
        // display path.
        for (int i = 0; i < partsLvlIcons.Length; i++)
        {
            if (i < weapStarLvl)
            {
                partsLvlIcons[i].spriteName = lvlIconStartName;
            }
            else
            {
                partsLvlIcons[i].spriteName = lvlIconStartDarkName;
            }
            partsLvlIcons[i].gameObject.SetActive(true);
        }

        return true;
    }
    
}
