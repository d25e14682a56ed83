/*
 * One cell of the weapon book: SetWeaponInfo looks the weapon up by resource ID, toggles the owned
 * and unowned overlays, then draws the quality sprites, tier icons, name, type icon, rating and
 * icon. Clicking the cell passes the stored record to the book view's detail popup.
 */
using UnityEngine;
using UnityEngine.UI;
using tdrStruct;
using protocol;

public class FWeaponBookItem : MonoBehaviour
{
    /// <summary>
    /// Lit and dark sprite pairs for the three tiers, flag 0, 1 and 2, of the level icons.
    /// </summary>
    private const string LvlIconStartName = "T_Icon_Label_04";
    private const string LvlIconStartDarkName = "T_Icon_Label_05";
    private const string LvlIconMoonName = "T_Icon_Label_06";
    private const string LvlIconMoonDarkName = "T_Icon_Label_07";
    private const string LvlIconSunName = "T_Icon_Label_08";
    private const string LvlIconSunDarkName = "T_Icon_Label_09";

    [UnityEngine.TooltipAttribute("武器的图标")]
    public UITexture weaponIcon;
    [UnityEngine.TooltipAttribute("武器的名称")]
    public UILabel weaponName;
    [UnityEngine.TooltipAttribute("武器的类型图标")]
    public UISprite weaponTypeIcon;
    [UnityEngine.TooltipAttribute("武器的星级图标")]
    public UISprite[] weaponLvlIcons;
    [UnityEngine.TooltipAttribute("武器底部的彩色边框")]
    public UISprite weaponQuality;

    public UISprite weaponQualityCorner;

    [UnityEngine.TooltipAttribute("武器未拥有的遮罩")]
    public GameObject DisableStateMask;
    [UnityEngine.TooltipAttribute("武器未拥有")]
    public GameObject weaponOwened;
    [UnityEngine.TooltipAttribute("武器已拥有")]
    public GameObject weaponNotOwend;
    [UnityEngine.TooltipAttribute("武器的评级")]
    public UISprite TipsWeaponRatings;

    ResWeaponType weaponInfo = null;

    void Awake()
    {
        //点击武器按钮时，打开详情弹窗
        UIEventListener.Get(this.gameObject).onClick = OnWeaponBookItemClick;
    }

    /// <summary>
    /// Releases the icon texture if one was assigned.
    /// </summary>
    void OnDestroy()
    {
        if (weaponIcon.mainTexture != null)
        {
            Resources.UnloadAsset(weaponIcon.mainTexture);
            weaponIcon.mainTexture = null;
        }
    }

    private void OnWeaponBookItemClick(GameObject go)
    {
        // Skipped quietly if the HUD, the panel or the book view is absent; the record passed is
        // null if the last SetWeaponInfo call failed.
        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.achievementPanel && null != FFrontEndHUD.Instance.achievementPanel.bookView)
        {
            FFrontEndHUD.Instance.achievementPanel.bookView.ShowWeaponDetail(weaponInfo);
        }
    }

    /// <summary>
    /// Returns false and leaves the widgets unchanged when the table has no record for the ID; the
    /// stored record then becomes null.
    /// </summary>
    public bool SetWeaponInfo(int weaponResId,bool isOwened = false)
    {
        weaponInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResId);
        if (weaponInfo == null)
        {
            FFileLogger.LogError("FWeaponBookItem::SetWeaponInfo() weaponInfo is null, resId:" + weaponResId);
            return false;
        }

        // The owned and unowned objects are only toggled when the mask is assigned, and are then
        // assumed present; weaponOwened is shown when isOwened is true.
        if (DisableStateMask)
        {
            DisableStateMask.SetActive(!isOwened);

            weaponOwened.SetActive(isOwened);
            weaponNotOwend.SetActive(!isOwened);
        }

        SetWeaponQualityInfo(weaponInfo);
        SetWeaponBase(weaponInfo);
        return true;
    }

    private bool SetWeaponBase(ResWeaponType weaponInfo)
    {
        if (weaponInfo == null)
        {
            FFileLogger.LogError("FWeaponBookItem::SetWeaponBase() weaponInfo is null");
            return false;
        }

        //名字
        if (weaponName != null)
        {
            weaponName.text = FTableMgr.BytesToString(ref weaponInfo.szWeaponName);
        }
        //武器类型图标
        if (weaponTypeIcon != null)
        {
            // Type IDs are 1-based, so type 1 uses entry 0 of mWeaponTypeFlag.
            weaponTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[weaponInfo.iWeaponType - 1];
        }
        if (TipsWeaponRatings != null)
        {
            string tempName = FTableMgr.BytesToString(ref weaponInfo.szWeaponRatings);
            // The rating sprite is only switched on here for a non-empty name; it is never
            // switched off.
            if (!string.IsNullOrEmpty(tempName))
            {
                TipsWeaponRatings.spriteName = tempName;
                TipsWeaponRatings.gameObject.SetActive(true);
            }
        }

        //图片
        if(weaponIcon != null)
        {

            FLoadReq weaponIconLoadReq = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref weaponInfo.stWeaponIconPath.szItemIconPath2), ELoadResType.Default, null, null);
            // The asset is read right after Load returns, and the icon is only replaced when an
            // asset is present.
            FResourceMgr.Instance.Load(weaponIconLoadReq,false);
            if (null != weaponIconLoadReq && null != weaponIconLoadReq.asset)
            {
                this.weaponIcon.mainTexture = weaponIconLoadReq.asset as Texture;	
            }
        }

        return true;
    }

    private bool SetWeaponQualityInfo(ResWeaponType weaponInfo)
    {
        if (weaponInfo == null)
        {
            FFileLogger.LogError("FWeaponBookItem::SetWeaponQualityInfo() weaponInfo is null");
            return false;
        }

        // Both stay 0 when weaponQuality is unassigned, so the level icons then use the first tier
        // with none lit.
        int tempika = 0;
        int tempNumber = 0;
        if (weaponQuality != null)
        {
            string color = string.Empty;
            int index = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weaponInfo.iWeaponQualityLimit, out color);

            GetWeaponQualtiyFlagInfo(weaponInfo.iWeaponQualityLimit, out tempika, out tempNumber);

            // The quality index becomes the sprite suffix, e.g. 3 gives T_Icon_Quality_03 and a
            // corner sprite T_Icon_Quality_03_1.
            weaponQuality.spriteName = "T_Icon_Quality_0" + index;
            if(weaponQualityCorner)
            {
                weaponQualityCorner.spriteName = "T_Icon_Quality_0" + index+"_1";
            }
        }

        string LvlLightImageName, LvlDarkImageName;

        // 启示、月光、日光
        if (tempika == 0)
        {
            LvlLightImageName = LvlIconStartName;
            LvlDarkImageName = LvlIconStartDarkName;
        }
        else if (tempika == 1)
        {
            LvlLightImageName = LvlIconMoonName;
            LvlDarkImageName = LvlIconMoonDarkName;
        }
        else if (tempika == 2)
        {
            LvlLightImageName = LvlIconSunName;
            LvlDarkImageName = LvlIconSunDarkName;
        }
        else
        {
            // Tiers outside 0 to 2, e.g. quality 0 (flag -1) or 16 (flag 3), return false and
            // leave the level icons as they were.
            return false;
        }

        // For quality 12, flag 2 and count 2: the first two icons get the lit sun sprite and the
        // rest the dark one.
        for (int i = 0; i < weaponLvlIcons.Length; i++)
        {
            if (i < tempNumber)
            {
                weaponLvlIcons[i].spriteName = LvlLightImageName;
            }
            else
            {
                weaponLvlIcons[i].spriteName = LvlDarkImageName;
            }
        }

        return true;
    }

    /// <summary>
    /// Same split as in FWeaponBookDetail: a multiple of 5 fills all five steps in the lower tier,
    /// e.g. 15 gives flag 2 and 5.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = (qualtiy / 5 - 1);
            num = 5;
        }
        else
        {
            flag = (qualtiy / 5);
            num = (qualtiy % 5);
        }
    }
}
