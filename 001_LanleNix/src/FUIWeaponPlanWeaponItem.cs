/*
 * Fills one weapon card in the plan view from a weapon's global id: a placeholder for id 0,
 * otherwise the name, icon, level, power, quality frame and a row of rank icons. The rank row
 * comes from GetWeaponQualtiyFlagInfo, which splits the quality value into a tier that picks a
 * star, moon or sun icon pair and a count of lit icons. The info object replaces the placeholder
 * only at the end; every early return on missing data or an unknown tier leaves both objects as
 * they were.
 */
using UnityEngine;

public class FUIWeaponPlanWeaponItem : MonoBehaviour
{
    /// <summary>
    /// Lit and dark sprite pairs, one pair per tier chosen by nFlag below.
    /// </summary>
    private const string LvlIconStartName = "T_Icon_Label_04";
    private const string LvlIconStartDarkName = "T_Icon_Label_05";
    private const string LvlIconMoonName = "T_Icon_Label_06";
    private const string LvlIconMoonDarkName = "T_Icon_Label_07";
    private const string LvlIconSunName = "T_Icon_Label_08";
    private const string LvlIconSunDarkName = "T_Icon_Label_09";

    public GameObject emptyWeaponGo;
    public GameObject weaponInfoGo;

    [Tooltip("武器的图标")]
    public UITexture weaponIcon;
    [Tooltip("武器的名称")]
    public UILabel weaponName;
    [Tooltip("武器的火力值")]
    public UILabel weaponPower;
    [Tooltip("武器的等级")]
    public UILabel weaponLevel;
    [Tooltip("武器的星级图标")]
    public UISprite[] weaponLvlIcons;
    [Tooltip("武器底部的彩色边框")]
    public UISprite weaponQuality;
    public UISprite weaponQualityCorner;
    private void Start()
    {
    }

    public void SetWeaponInfo(int weaponGId)
    {
        if (weaponGId == 0)
        {
            emptyWeaponGo.SetActive(true);
            weaponInfoGo.SetActive(false);
            return;
        }
        var weaponInfo = FWeaponUtil.Instance.GetWeaponResInfo(weaponGId);
        // Missing resource info ends the method before any object is toggled, so the card keeps
        // whatever it showed before.
        if(weaponInfo == null)
        {
            FFileLogger.LogError("FUIWeaponPlanWeaponItem::SetWeaponInfo weaponInfo is null ,weaponGid:" + weaponGId);
            return;
        }
        var weaponDetailInfo = FWeaponUtil.Instance.GetWeaponDetail(weaponGId);
        if (weaponName != null && weaponDetailInfo != null)
        {
            var weaponAvator = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weaponDetailInfo.iSkinAvatarId);
            if (weaponAvator != null)
            {
                weaponName.text = FTableMgr.BytesToString(ref weaponAvator.szAvatarName);
            }
            else
            {
                weaponName.text = FTableMgr.BytesToString(ref weaponInfo.szWeaponName);
            }
        }
        // The detail is fetched again here; when it is null, the name above was skipped too and
        // the method stops.
        var detailInfo = FWeaponUtil.Instance.GetWeaponDetail(weaponGId);
        if (detailInfo == null)
        {
            FFileLogger.LogError("FUIWeaponPlanWeaponItem::SetWeaponInfo detailInfo is null ,weaponGid:" + weaponGId);
            return;
        }
        if (weaponIcon != null)
        {
            string icon2DPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(detailInfo.iResId, detailInfo.iSkinAvatarId);
            // The load is issued and its asset read straight away; when no asset is present, the
            // icon keeps its previous texture.
            FLoadReq loadReq = FResourceMgr.CreateLoadReq(icon2DPath);
            FResourceMgr.Instance.Load(loadReq);
            if (loadReq != null && loadReq.asset != null)
            {
                weaponIcon.mainTexture = loadReq.asset as Texture;
            }
        }

        if (weaponLevel != null)
        {
            weaponLevel.text = "Lv." + (detailInfo.nLevel);
        }

        if (weaponPower != null)
        {
            int battlePower = FWeaponUtil.Instance.GetWeaponBattlePower(detailInfo);
            weaponPower.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), battlePower);
        }

        // Both default to 0, so without a weaponQuality sprite the star pair is used and every
        // rank icon is dark.
        int nFlag = 0;
        int num = 0;
        if (weaponQuality != null)
        {
            string qualityDesc = string.Empty;
            int qualityLvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(detailInfo.bQuality, out qualityDesc);

            GetWeaponQualtiyFlagInfo(detailInfo.bQuality, out nFlag, out num);
            // Sprite names are built by appending the level, so level 3 gives T_Icon_Quality_03
            // and its corner T_Icon_Quality_03_1.
            weaponQuality.spriteName = "T_Icon_Quality_0" + qualityLvl;
            if(weaponQualityCorner != null)
            {
                weaponQualityCorner.spriteName = "T_Icon_Quality_0" + qualityLvl + "_1";
            }
        }

        string lvlIconLight;
        string lvlIconDark;
        
        if (nFlag == 0)
        {
            lvlIconLight = LvlIconStartName;
            lvlIconDark = LvlIconStartDarkName;
        }
        else if (nFlag == 1)
        {
            lvlIconLight = LvlIconMoonName;
            lvlIconDark = LvlIconMoonDarkName;
        }
        else if (nFlag == 2)
        {
            lvlIconLight = LvlIconSunName;
            lvlIconDark = LvlIconSunDarkName;
        }
        else
        {
            FFileLogger.LogError("FUIWeaponPlanWeaponItem::SetWeaponInfo nFlag is errto ,nFlag:" + nFlag + "bQuality:" + detailInfo.bQuality);
            return;
        }
        // The first num icons are lit and the rest dark; with num 5 and more than five icons, the
        // extra ones stay dark. The array must be assigned.
        for (int index = 0; index < weaponLvlIcons.Length; index++)
        {
            if(index < num)
            {
                weaponLvlIcons[index].spriteName = lvlIconLight;
            }
            else
            {
                weaponLvlIcons[index].spriteName = lvlIconDark;
            }
        }
        emptyWeaponGo.SetActive(false);
        weaponInfoGo.SetActive(true);
    }

    //根据品质获取到品质Lv
    //flag 品质的第几个大品质标记
    //num 第几个红色标记
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        // Quality values 1 to 5 fall in tier 0, 6 to 10 in tier 1 and so on, with a multiple of
        // five giving a full count of 5 in the lower tier. Quality 7 gives flag 1 and num 2,
        // quality 10 gives flag 1 and num 5, and quality 0 gives flag -1, which SetWeaponInfo logs
        // as an error before returning.
        if(qualtiy % 5 == 0)
        {
            flag = qualtiy / 5 - 1;
            num = 5;
        }
        else
        {
            flag = qualtiy / 5;
            num = qualtiy % 5;
        }
    }
}
