/*
 * Shows the result of a weapon level-up by comparing the cached pre-upgrade detail in
 * FWeaponUtil's consume info with the new detail passed in. It fills power and level before/after,
 * then up to ten property rows with current value, increase and a fill slider. It stays hidden
 * unless the consume info exists, allows at least one level, and the max-level lookup succeeds.
 * Awake registers it on the HUD and deactivates it, and OnDestroy clears that reference. Closing
 * fires a tutorial event and, once the level cap is reached, also exits the current state.
 */
using System;
using UnityEngine;
using tdrStruct;
using protocol;

public class UIPopWeaponUpLevel : MonoBehaviour
{
    public UIWeaponPropItemRender[] listPropItems;

    public UIWeaponUpItemRender levelUpRender;
    public UIWeaponUpItemRender powerUpRender;

    public UILabel labelTipWeaponUp;

    public UIButton btnGo;

    /// <summary>
    /// Set on each show when the new level is at or above the max level limit; HidePopWeaponUpLevel
    /// reads it to decide whether to exit the state.
    /// </summary>
    private bool isUpToLevelLimit;


    private FFrontEndHUD mHud;

    void Awake()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud)
            mHud.weaponUIPopUpLevel = this;

        // Starts hidden; ShowPopWeaponUpLevel activates the popup only after every widget is
        // filled.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.weaponUIPopUpLevel = null;
    }

    public void ShowPopWeaponUpLevel(WeaponDetail_TssSdt detail)
    {
        if (detail == null)
            return;

        UpgradeConsumeInfo cosumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (cosumeInfo == null)
            return;
        if (cosumeInfo.iCanUpLevel <= 0)
            return;

        bool bRetItem = false;
        if (cosumeInfo.hasRetItem)
        {
            bRetItem = true;
        }
        else
        {
            bRetItem = false;
        }
        if (labelTipWeaponUp)
        {
            labelTipWeaponUp.gameObject.SetActive(bRetItem);
        }

        int limitLevel = 0;
        int curLVLimitCount = 0;
        if (FWeaponUtil.Instance.GetWeaponMaxLevelLimit(detail, out limitLevel, out curLVLimitCount))
        {
            if (detail.nLevel >= limitLevel)
            {
                isUpToLevelLimit = true;
            }
            else
            {
                isUpToLevelLimit = false;
            }
        }
        else
        {
            return;
        }

        int iCurPower = 0;
        int iNewPower = 0;
        iCurPower = FWeaponUtil.Instance.GetWeaponBattlePower(cosumeInfo.cacheWeaponDetail, 0, 0, 0);
        // Both powers come from the cached pre-upgrade detail; only the second call passes the new
        // level.
        iNewPower = FWeaponUtil.Instance.GetWeaponBattlePower(cosumeInfo.cacheWeaponDetail, detail.nLevel, 0, 0);
        if (powerUpRender)
        {
            powerUpRender.PropertyValue = iCurPower.ToString();
            // The increase is shown only when strictly larger. For example, 1200 against 1200
            // leaves it blank.
            if (iNewPower <= iCurPower)
            {
                powerUpRender.PropertyUpValue = string.Empty;
            }
            else
            {
                powerUpRender.PropertyUpValue = iNewPower.ToString();
            }
        }

        if (levelUpRender)
        {
            levelUpRender.PropertyValue = cosumeInfo.cacheWeaponDetail.nLevel.ToString();
            if (detail.nLevel <= cosumeInfo.cacheWeaponDetail.nLevel)
            {
                levelUpRender.PropertyUpValue = string.Empty;
            }
            else
            {
                levelUpRender.PropertyUpValue = detail.nLevel.ToString();
            }
        }


        float fCurValue = 0;
        float fFactor = 0;
        float fNewValue = 0;
        string newValueStr = string.Empty;

        float fUIValue1 = 0;
        float fUIValue2 = 0;
        ValueType eValueVauleType = ValueType.VALUE_TYPE_INT;

        UIWeaponPropItemRender curItemRender;


        int iWeaponShowIndex = -1;
        // At most ten rows, and fewer if listPropItems is shorter. weaponPropShowList maps each
        // row to a 1-based property index, hence the -1 into propertyNameList.
        for (int i = 0; i < 10; ++i)
        {
            if (i >= listPropItems.Length)
                break;

            curItemRender = listPropItems[i];
            if (curItemRender == null)
                continue;

            iWeaponShowIndex = FWeaponUtil.weaponPropShowList[i];
            curItemRender.gameObject.SetActive(true);
            curItemRender.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[iWeaponShowIndex - 1]);
            fCurValue = FWeaponUtil.Instance.GetWeaponAttrValue(cosumeInfo.cacheWeaponDetail, iWeaponShowIndex, out eValueVauleType, true);
            fFactor = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail, iWeaponShowIndex);
            fNewValue *= fFactor;
            newValueStr = FWeaponUtil.Instance.GetFormatValueString(fCurValue, eValueVauleType);
            curItemRender.PropertyValue = newValueStr;

            // Properties that FWeaponUtil does not mark as upgradeable show only their current
            // value.
            if (!FWeaponUtil.Instance.IsWeaponUpAttr(iWeaponShowIndex))
            {
                curItemRender.PropertyUpValue = string.Empty;
            }
            else
            {
                fNewValue = FWeaponUtil.Instance.GetWeaponUpValue(cosumeInfo.cacheWeaponDetail, detail.bQuality, detail.nLevel, iWeaponShowIndex, out eValueVauleType);
                fFactor = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail, iWeaponShowIndex);
                fNewValue *= fFactor;
                newValueStr = FWeaponUtil.Instance.GetFormatValueString(fNewValue, eValueVauleType);
                FWeaponUtil.Instance.GetWeaponAttrLimitValue(detail, iWeaponShowIndex, out fUIValue1, out fUIValue2, out eValueVauleType);
                // The sign test on FMathTools.IsEqual is reversed depending on which limit value
                // is larger, so the new value is shown only when it changed in that branch's
                // direction; otherwise the up text is cleared.
                if (fUIValue1 > fUIValue2)
                {
                    if (FMathTools.IsEqual(fCurValue, fNewValue, 2) < 0)
                    {
                        curItemRender.PropertyUpValue = newValueStr;
                    }
                    else
                    {
                        curItemRender.PropertyUpValue = string.Empty;
                    }
                }
                else
                {
                    if (FMathTools.IsEqual(fCurValue, fNewValue, 2) > 0)
                    {
                        curItemRender.PropertyUpValue = newValueStr;
                    }
                    else
                    {
                        curItemRender.PropertyUpValue = string.Empty;
                    }
                }
            }

            // Slider fill: equal limits give a full bar. Otherwise the value is a ratio of the
            // current value and fUIValue1. For example, current 50 with fUIValue1 100 above
            // fUIValue2 gives 0.5.
            if (FWeaponUtil.Instance.GetWeaponAttrLimitValue(detail, iWeaponShowIndex, out fUIValue1, out fUIValue2, out eValueVauleType))
            {
                if (FMathTools.IsEqual(fUIValue1, fUIValue2, 2) == 0)
                {
                    curItemRender.SliderValue = 1.0f;
                }
                else if (fUIValue1 < fUIValue2)
                {
                    curItemRender.SliderValue = fUIValue1 / fCurValue;
                }
                else
                {
                    curItemRender.SliderValue = fCurValue / fUIValue1;
                }
            }
        }

        gameObject.SetActive(true);
    }

    public void HidePopWeaponUpLevel()
    {
        // At the level cap, closing also leaves the current front-end state.
        if (isUpToLevelLimit)
        {
            FFEStateManager.Instance.ExitState(null, null);
        }
        gameObject.SetActive(false);
    }

    protected void OnBtnClostClicked()
    {
        // The tutorial event is fired synchronously before hiding, so tutorial listeners react
        // while the popup is still active.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_WEAPONUPGRADE_OPERATING, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_CloseUpgrade, null);
        HidePopWeaponUpLevel();
    }

    /// <summary>
    /// NGUI click handler; it closes the popup only when the last UI hit has a collider.
    /// </summary>
    void OnClick()
    {
        FDebug.Log("[UIPopWeaponUpLevel]::OnClick UICamera.lastHit.collider = " + UICamera.lastHit.collider);
        if (UICamera.lastHit.collider)
        {
            OnBtnClostClicked();
        }
    }
}
