using UnityEngine;
using tdrStruct;

/// <summary>
/// The weapon card of the upgrade screens: name, type, quality, level and battle power of one
/// weapon. A preview card (a weapon still to be built from its parts) shows no level.
/// </summary>
public class UIWeaponDetailCard : MonoBehaviour
{
    public FUIWeaponInfo weaponInfo;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelPower;
    /// <summary>Shown on a preview card only.</summary>
    public GameObject previewMark;

    public void UpdateWeaponDetailShow(WeaponDetail_TssSdt detail, bool isPreview)
    {
        if (detail == null)
        {
            return;
        }
        ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
        string name = (res == null) ? string.Empty : res.szWeaponName;
        if (weaponInfo != null)
        {
            weaponInfo.weaponGID = detail.iId;
            weaponInfo.UIWeaponName = name;
            if (res != null)
            {
                weaponInfo.UIWeaponType = res.iWeaponType;
            }
            weaponInfo.UIQualityLvl = detail.bQuality;
        }
        if (labelName != null)
        {
            labelName.text = name;
        }
        if (labelLevel != null)
        {
            labelLevel.gameObject.SetActive(!isPreview);
            labelLevel.text = "LV." + detail.nLevel;
        }
        if (labelPower != null)
        {
            labelPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(detail, false).ToString();
        }
        if (previewMark != null)
        {
            previewMark.SetActive(isPreview);
        }
    }
}
