/*
 * Shows a weapon's stats as up to ten rows under a grid. Each row gives the current value split
 * into base and quality bonus, a preview of the value after the next upgrade, and a progress bar.
 * Awake builds the rows once. UpdateWeaponPropUpShow stores the weapon detail and upgrade stage
 * and fills the rows if they exist, so a call made before Awake is repeated by Awake.
 * AdjustShowPropStr turns a total and its bonus into the two display strings for each value type.
 */
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;

public class UIWeaponUpPropertyInfo : MonoBehaviour {
    public UIGrid gdProperty;
    public UIWeaponPropItemRender itemPrefab;
    /// <summary>
    /// Stays null until Awake runs; UpdateWeaponPropUpShow saves its arguments and returns early
    /// while this is null.
    /// </summary>
    protected List<UIWeaponPropItemRender> listItemRender = null;
    public UISprite spBk;
    public UILabel labelWeaponDesc;
    /// <summary>
    /// This and upStage hold the last requested detail and stage, so Awake can redraw them once the
    /// rows exist.
    /// </summary>
    protected WeaponDetail_TssSdt targetDetail = null;
    protected UpgradeStage upStage = UpgradeStage.STAGE_UPGRADE_NULL;
    void Awake() {
        listItemRender = new List<UIWeaponPropItemRender>();
        // The ten rows match the ten-step loop in UpdateWeaponPropUpShow and are named by index.
        // With no grid, no rows are made. A failed AddChild skips that index, so later rows move
        // down one place in the list.
        for (int nIter = 0; nIter < 10; nIter++) {
            if (gdProperty == null) {
                break;
            }
            GameObject itemInst = NGUITools.AddChild(gdProperty.gameObject, itemPrefab.gameObject);
            if (itemInst == null) {
                continue;
            }
            itemInst.name = nIter.ToString();
            listItemRender.Add(itemInst.GetComponent<UIWeaponPropItemRender>());
        }
        if (targetDetail != null) {
            UpdateWeaponPropUpShow(targetDetail, this.upStage);
        }
    }
    public void UpdateWeaponPropUpShow(WeaponDetail_TssSdt detail, UpgradeStage upStage = UpgradeStage.STAGE_UPGRADE_NULL) {
        this.upStage = upStage;
        this.targetDetail = detail;
        // Stage and detail are stored before this check, so a null detail also clears what Awake
        // would redraw.
        if (detail == null || listItemRender == null) {
            return;
        }
        if (labelWeaponDesc) {
            ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(detail.iResId);
            if (itemInfo != null) {
                labelWeaponDesc.text = FTableMgr.BytesToString(ref itemInfo.szDescription);
            } else {
                labelWeaponDesc.text = string.Empty;
            }
        }
        // Without consume info only the description is updated, and the panel is not switched on
        // at the end.
        UpgradeConsumeInfo upInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (upInfo == null) {
            return;
        }
        float totalRes = 0;
        float valueUp = 0;
        float addtion = 0;
        string valueUpStr = string.Empty;
        string valueBaseStr = string.Empty;
        float qualityAddtion = 0;
        string qualityAddtionStr = string.Empty;
        ValueType valueType = ValueType.VALUE_TYPE_INT;
        UIWeaponPropItemRender item;
        int attrType = -1;
        for (int nIter = 0; nIter < 10; nIter++) {
            if (nIter >= listItemRender.Count) {
                break;
            }
            item = listItemRender[nIter];
            if (item == null) {
                continue;
            }
            totalRes = 0;
            addtion = 0;
            // attrType comes from the per-row display list and is 1-based when it picks the name,
            // hence attrType - 1.
            attrType = FWeaponUtil.weaponPropShowList[nIter];
            item.gameObject.SetActive(true);
            item.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[attrType - 1]);
            qualityAddtion = FWeaponUtil.Instance.GetQualityAddtionAttrValue(detail, attrType, out valueType);
            // Only attribute type 1 passes true as the last argument.
            if (attrType == 1) {
                totalRes = FWeaponUtil.Instance.GetWeaponAttrValue(detail, attrType, out valueType, true);
            }
            else {
                totalRes = FWeaponUtil.Instance.GetWeaponAttrValue(detail, attrType, out valueType, false);
            }
            addtion = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail, attrType);
            // The same multiplier is applied to the preview values below, so the current total and
            // the preview stay comparable.
            totalRes = totalRes * addtion;

            AdjustShowPropStr(totalRes, qualityAddtion, valueType, out valueBaseStr, out qualityAddtionStr);
            // The bonus string is always built from the absolute value, so the sign is chosen
            // here; a bonus of -3 shows as "(-3)".
            if (qualityAddtion >= 0) {
                item.PropertyValue = valueBaseStr + "(+" + qualityAddtionStr + ")";
            } else {
                item.PropertyValue = valueBaseStr + "(-" + qualityAddtionStr + ")";
            }
            // The quality stage previews the next quality at the current level. Otherwise a
            // preview at upInfo.iToLevel is made only if that level is above the current one and
            // the attribute is an upgrade attribute. In every other case valueUp equals totalRes.
            if (upStage == UpgradeStage.STAGE_UPGRADE_QUALITY) {
                valueUp = FWeaponUtil.Instance.GetWeaponUpValue(detail, (byte)(detail.bQuality + 1), detail.nLevel, attrType, out valueType);
                addtion = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail, attrType);
                valueUp = valueUp * addtion;
                valueUpStr = FWeaponUtil.Instance.GetFormatValueString(valueUp, valueType);
            } else {
                if (upInfo.iToLevel > detail.nLevel && FWeaponUtil.Instance.IsWeaponUpAttr(attrType)) {
                    valueUp = FWeaponUtil.Instance.GetWeaponUpValue(detail, detail.bQuality, upInfo.iToLevel, attrType, out valueType);
                    addtion = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail, attrType);
                    valueUp = valueUp * addtion;
                    valueUpStr = FWeaponUtil.Instance.GetFormatValueString(valueUp, valueType);
                } else {
                    valueUp = totalRes;
                }
            }
            // Integer values compare with precision argument 0, others with 3. The preview is
            // shown only when the result is negative, and attribute types 8 and 6 flip that rule.
            int nCompareRes = 0;
            if (valueType == ValueType.VALUE_TYPE_INT) {
                nCompareRes = FMathTools.IsEqual(totalRes, valueUp, 0);
            } else {
                nCompareRes = FMathTools.IsEqual(totalRes, valueUp, 3);
            }
            if (attrType == 8 || attrType == 6) {
                nCompareRes *= -1;
            }
            if (nCompareRes < 0) {
                item.PropertyUpValue = valueUpStr;
            } else {
                item.PropertyUpValue = string.Empty;
            }
            //位于进度条上的值
            int widgetQulityMaxLvl = 0;
            int widgetQulityMinLvl = 0;
            int valueQuality = 0;
            int valueTypeNum = 0;
            int valueLvl = 0;
            // Upgrade attributes follow the weapon level; the others follow the level of the
            // widget tied to the attribute.
            if (FWeaponUtil.Instance.IsWeaponUpAttr(attrType)) {
                valueLvl = detail.nLevel;
            } else {
                int widgetId = FWeaponUtil.Instance.GetWeaponWidgetIDByAttrID(attrType);
                valueLvl = FWeaponUtil.Instance.GetWeaponWidgetLvl(detail, widgetId);
            }
            FWeaponUtil.Instance.GetWeaponQualityByLevel(valueLvl, out valueQuality, out valueTypeNum);
            FWeaponUtil.Instance.GetWeaponQualityLevel(valueTypeNum, out widgetQulityMaxLvl);
            FWeaponUtil.Instance.GetWeaponQualityLevel(valueTypeNum - 1, out widgetQulityMinLvl);
            // Each quality tier fills a tenth of the bar. For tier 3 with levels 20 to 30 and
            // level 25: 0.2 + 0.1 * 5 / 10 = 0.25.
            item.SliderValue = (valueTypeNum - 1) * 0.1f + 0.1f * (valueLvl - widgetQulityMinLvl) / (widgetQulityMaxLvl - widgetQulityMinLvl);
            string strSpName = string.Empty;
            int nQualityType = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(valueTypeNum, out strSpName);
            // The sprite suffix comes from the tier's quality type. The background uses the
            // quality limit on the same one-tenth-per-tier scale.
            item.SliderFGValue = "T_BG_jingyan_0" + nQualityType;
            item.SliderBGValue = detail.bQualityLimit * 0.1f;
        }
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 根据类型，获取显示的攻防值及加成和加成百分比
    /// </summary>
    protected void AdjustShowPropStr(float totalRes, float addtion, ValueType valueType, out string baseStr, out string additionStr) {
        // For the float cases, the bonus is floored at a scale of 10, 100 or 1000. The base is the
        // scaled, floored total minus the signed, floored bonus, divided back. With FLOAT1, total
        // 12.37 and bonus 1.25 give "1.2" and (123 - 12) / 10 = "11.1". With RATIO, total 0.75 and
        // bonus 0.25 give 500 / 1000, which shows as a percentage with one decimal.
        int sign = 1;
        if (addtion < 0) {
            sign = -1;
        }
        baseStr = string.Empty;
        additionStr = string.Empty;
        float uAddtion = Mathf.Abs(addtion);
        switch (valueType) {
            case ValueType.VALUE_TYPE_INT:
                additionStr = Mathf.FloorToInt(uAddtion).ToString();
                // The integer case subtracts the signed bonus directly. The float cases subtract
                // sign times the absolute scaled bonus, which is the same sign rule. The bonus is
                // floored before it is subtracted, so total 57.9 with bonus 7.6 shows 50 (+7).
                baseStr = (Mathf.FloorToInt(totalRes) - Mathf.FloorToInt(addtion)).ToString();
                break;
            case ValueType.VALUE_TYPE_FLOAT1:
                additionStr = (Mathf.FloorToInt(uAddtion * 10) / 10.0f).ToString("F1");
                baseStr = ((Mathf.FloorToInt(totalRes * 10) - sign * Mathf.FloorToInt(Mathf.Abs(addtion * 10))) / 10.0f).ToString("F1");
                break;
            case ValueType.VALUE_TYPE_FLOAT2:
                additionStr = (Mathf.FloorToInt(uAddtion * 100) / 100.0f).ToString("F2");
                baseStr = ((Mathf.FloorToInt(totalRes * 100) - sign * Mathf.FloorToInt(Mathf.Abs(addtion * 100))) / 100.0f).ToString("F2");
                break;
            case ValueType.VALUE_TYPE_RATIO:
                additionStr = (Mathf.FloorToInt(uAddtion * 1000) / 1000.0f).ToString("p1");
                baseStr = ((Mathf.FloorToInt(totalRes * 1000) - sign * Mathf.FloorToInt(Mathf.Abs(addtion * 1000))) / 1000.0f).ToString("p1");
                break;
            // Unknown value types leave both strings empty.
            default:
                break;
        }
    }
    /// <summary>
    /// Hides or shows only the grid and the description label, not this object itself.
    /// </summary>
    public void SetPropShow(bool bShow) {
        if (gdProperty) {
            gdProperty.gameObject.SetActive(bShow);
        }
        if (labelWeaponDesc) {
            labelWeaponDesc.gameObject.SetActive(bShow);
        }
    }
}
