/*
 * Popup showing one weapon's name, icon, description, quality steps and maximum attribute values.
 * Show stores the ResWeaponType and calls SetWeaponDetailInfo, which fills the widgets and then
 * calls SetQuality and ShowMaxPropertyInfo; a click anywhere on the popup or on its close button
 * deactivates it.
 */
using System;
using UnityEngine;
using tdrStruct;

public class FWeaponBookDetail : MonoBehaviour
{
    public UILabel nameLabel;
    public UITexture icon;
    public UILabel desc;

    //品质等级的进度星级图标
    public UISprite[] baseSteps;
    public UISprite[] maxSteps;
    //品质区间
    public UISprite qualityLine;
    public UISprite qualityLineAngle;
    public GameObject btnClose;

    public UILabel[] propteryName;
    public UILabel[] maxValue;

    /// <summary>
    /// Set by Show and read by the fill methods, which rely on Show having run first.
    /// </summary>
    private ResWeaponType weaponInfo = null;

    void Awake()
    {
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;

        //点击任意位置，都会关闭武器详情弹窗
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;
    }

    /// <summary>
    /// Unloads the icon texture and clears the HUD's reference to this popup.
    /// </summary>
    void OnDestroy()
    {
        Resources.UnloadAsset(icon.mainTexture);
        icon.mainTexture = null;

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropWeaponDetail = null;
        }
    }

    public void Show(ResWeaponType weaponInfo)
    {
        // Activation comes before the null check, so a null weapon leaves the popup showing
        // whatever it showed before.
        gameObject.SetActive(true);
        this.weaponInfo = weaponInfo;

        if (weaponInfo == null)
        {
            FFileLogger.LogError("FWeaponBoonDetail::Show() weaponInfo is null");
            return;
        }

        SetWeaponDetailInfo();
    }

    private void OnBtnCloseClick(GameObject btn)
    {
        this.gameObject.SetActive(false);
    }

    private void SetWeaponDetailInfo()
    {
        if (weaponInfo == null)
        {
            FFileLogger.LogError("FWeaponBoonDetail::SetCfgInfo() weaponInfo is null");
            return;
        }

        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref weaponInfo.szWeaponName) + " ]";
        //图标显示
        int tempColorIndex = -1;

        FResourceMgr.Instance.LoadTexture(icon, FTableMgr.BytesToString(ref weaponInfo.stWeaponIconPath.szItemIconPath2));
        tempColorIndex = weaponInfo.iWeaponQualityLimit;

        //最大等级的品质
        //Steps
        SetQuality(weaponInfo.iWeaponQualityLimit, maxSteps, false);
        //quality line color
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(StorageModule.Instance.GetColorIndexByQuality(tempColorIndex));
        qualityLineAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(StorageModule.Instance.GetColorIndexByQuality(tempColorIndex));

        ShowMaxPropertyInfo();

        if (null != desc)
        {
            // Description is looked up in the item table by the weapon's resource ID and wrapped
            // in pop message 1000029; without a record the label is left unchanged.
            ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(weaponInfo.iWeaponResId);
            if (itemInfo != null)
            {
                desc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000029), FTableMgr.BytesToString(ref itemInfo.szDescription));
            }
        }
    }

    /// <summary>
    /// Lights the first num steps with the lit flag sprite; with mask true the remaining steps stay
    /// visible with the dark sprite, with false they are hidden. Negative quality or a null array
    /// does nothing.
    /// </summary>
    private void SetQuality(int quality, UISprite[] steps, bool mask = true)
    {
        if(quality < 0 || steps == null)
        {
            return;
        }
        int tempFlag = 0;
        int tempNum = 0;
        GetWeaponQualtiyFlagInfo(quality, out tempFlag, out tempNum);

        for (int i = 0; i < steps.Length; i++)
        {
            if (i < tempNum)
            {
                steps[i].gameObject.SetActive(true);
                steps[i].spriteName = StorageModule.Instance.GetQualityFlagImg(tempFlag, false);
            }
            else
            {
                steps[i].gameObject.SetActive(mask);
                if (mask)
                {
                    steps[i].spriteName =StorageModule.Instance.GetQualityFlagImg(tempFlag,true);
                }
            }
        }
    }

    /// <summary>
    /// Splits a quality into a flag tier and a step count of 1 to 5: 7 gives flag 1 and 2 steps, 10
    /// gives flag 1 and 5, 5 gives flag 0 and 5, and 0 gives flag -1 and 5.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int quality,out int flag,out int num)
    {
        if (quality % 5 == 0)
        {
            flag = (quality / 5 - 1);
            num = 5;
        }
        else
        {
            flag = (quality / 5);
            num = (quality % 5);
        }
    }

    /// <summary>
    /// Slot 0 gets the battle power, slots 1 to 10 get the limit values of attributes 1 to 10 as
    /// far as the array reaches, and the last slot is then overwritten with the bullet value read
    /// for attribute index maxValue.Length - 1. If no detail record is found, every label is left
    /// unchanged.
    /// </summary>
    private void ShowMaxPropertyInfo()
    {
        WeaponDetail_TssSdt cfgInfo = FWeaponUtil.Instance.GetWeaponLevelDetail(weaponInfo.iWeaponResId, 1, 0, false);
        if (null == cfgInfo)
        {
            return;
        }

        //战力
        maxValue[0].text = FWeaponUtil.Instance.GetWeaponLimitBattlePower(cfgInfo).ToString();

        ValueType type = ValueType.VALUE_TYPE_INT;
        float level1 = 0;
        string strLevel1 = string.Empty;
        float level2 = 0;

        for (int i = 0; i < 10; i++)
        {
            // Only the first of the two returned values is displayed.
            FWeaponUtil.Instance.GetWeaponAttrLimitValue(cfgInfo, i + 1,out level1,out level2, out type);
            strLevel1 = FWeaponUtil.Instance.GetFormatValueString(level1, type);
            if (i + 1 < maxValue.Length)
            {
                maxValue[i + 1].text = strLevel1;
            }
        }

        //子弹
        float value = FWeaponUtil.Instance.GetWeaponAttrValue(cfgInfo, maxValue.Length - 1,out type, true);
        maxValue[maxValue.Length - 1].text = FWeaponUtil.Instance.GetFormatValueString(value, type);
    }

}
