/*
 * Fills one side of the unit comparison panel. SetDataInfo shows quality, power, level, weapon
 * type, stars and name for one unit, then lists seven stats. When a second unit is given, it marks
 * each differing stat with an up or down indicator and a colored delta. FUIActorComparePanel
 * passes the other side's data only to its right-hand item, so the deltas there read as that unit
 * minus the panel's own unit. A null unit switches the item to its empty label.
 */
using System;
using UnityEngine;
using protocol;
using tdrStruct;

public class FUIActorCompareItemInfo : MonoBehaviour
{
    public GameObject[] propList;
    public UILabel m_BattlePowerLabel;
    public UILabel m_NameLabel;
    public UITexture m_ActorTex;
    public UISprite[] starList;
    public UILabel levelLabel;
    public UISprite workSprite;
    public UISprite qualitySprite;
    public UISprite qualitySpritetop;
    public UILabel EmptyLabel;
    public GameObject infoObject;
    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Toggles between the empty message and the info block, so exactly one of the two is active
    /// afterwards.
    /// </summary>
    private void EmptyDeal(bool IsEmpty)
    {
        EmptyLabel.gameObject.SetActive(IsEmpty);
        infoObject.SetActive(!IsEmpty);
    }
    public void SetDataInfo(FTempLansquenetData self, FTempLansquenetData compareData)
    {
        if (self == null)
        {
            EmptyDeal(true);
            return;
        }
   

        EmptyDeal(false);
        //品质
        string qualityStr;
        // The returned quality level picks the sprite names. For example, level 3 gives
        // T_Icon_Quality_03 and, for the top layer, T_Icon_Quality_03_1.
        int nowLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(self.quality, out qualityStr);
        qualitySprite.spriteName = "T_Icon_Quality_0" + nowLevel;
        if (qualitySpritetop != null)
        {
            qualitySpritetop.spriteName = "T_Icon_Quality_0" + nowLevel + "_1";
        }

        m_BattlePowerLabel.text = self.attrCalculator.BattlePower.ToString();

        //级别
        levelLabel.text = "LV" + self.level.ToString();
        //武器类型
        ResLansquenetBase rlb = FTableMgr.Instance.lansquenetBaseTable.FindRecord(self.resId);
        // iWeaponType is one-based, so type 1 reads element 0 of the flag table. If the base
        // record is missing, the weapon sprite and the name label keep their previous values.
        if (workSprite != null && rlb != null)
        {
            workSprite.spriteName = FWeaponUtil.mWeaponTypeFlag1[rlb.iWeaponType - 1];
        }
        //星级
        FUIActorUtil.Instance.SetQualityStar(self.quality, starList);
        if (rlb != null)
        {
            m_NameLabel.text = FTableMgr.BytesToString(ref rlb.szDisplayName);
        }

        // Row i shows the stat at listindex[i]. Rows beyond the seven entries, or beyond
        // AttrDescList, are hidden; for example, nine rows show rows 0 to 6 and hide rows 7 and 8.
        int[] listindex = new int[] { 0, 1, 2, 3, 6, 7, 8 };
        for (int i = 0; i < propList.Length; i++)
        {
            if (i < FUIActorUtil.AttrDescList.Length)
            {
                if (i < listindex.Length)
                {
                    propList[i].SetActive(true);
                    float selfvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(self.attrCalculator, listindex[i]);
                    float compareValue = 0;
                    GameObject indicator;
                    // The value and delta labels are looked up only when the name label was found.
                    // A row without Label leaves those labels as they were, including an enabled
                    // delta label.
                    GameObject label = FUICommon.GetChild(propList[i], "Label");
                    if (label != null)
                    {
                        UILabel lb = label.GetComponent<UILabel>();
                        lb.text = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[listindex[i]]);
                    }

                    UILabel nowValuelabel = null;
                    if (label != null)
                    {
                        label = FUICommon.GetChild(propList[i], "LabelValue");
                        if (label != null)
                        {
                            nowValuelabel = label.GetComponent<UILabel>();
                            nowValuelabel.text = FUIActorUtil.Instance.GetActorValueDescByindex(self.attrCalculator, listindex[i]);
                        }
                    }


                    UILabel compareLabel = null;
                    if (label != null)
                    {
                        label = FUICommon.GetChild(propList[i], "LabelValueEx");
                        if (label != null)
                        {
                            compareLabel = label.GetComponent<UILabel>();
                            if (compareLabel != null)
                            {
                                compareLabel.enabled = false;
                            }
                        }
                    }
                    // Both indicators and the delta label start hidden. A row with no comparison
                    // unit, or with an equal value, therefore shows only its own value.
                    indicator = FUICommon.GetChild(propList[i], "UpIndicator");
                    GameObject downindicator = FUICommon.GetChild(propList[i], "downIndicator");
                    if (indicator != null)
                    {
                        indicator.SetActive(false);
                    }
                    if (downindicator != null)
                    {
                        downindicator.SetActive(false);
                    }

                    if (compareData != null)
                    {
                        compareValue = FUIActorUtil.Instance.GetActorBattleValueByIndex(compareData.attrCalculator, listindex[i]);
                        // Differences of 0.0001 or less count as equal and leave the row without
                        // any indicator.
                        if (Math.Abs(selfvalue - compareValue) > 0.0001f)
                        {
                            if (compareLabel != null)
                            {
                                compareLabel.enabled = true;
                            }
                            // The delta is this unit's value minus the compared unit's value,
                            // formatted by GetActorValueDescByvalue for the row's stat index.
                            float deltaValue = selfvalue - compareValue;
                            // For every stat except index 8, the higher value is the better one. A
                            // gain gets the up arrow and a green delta; a loss gets the down arrow
                            // and a red delta.
                            if (listindex[i] != 8)
                            {
                                if (selfvalue > compareValue)
                                {
                                    indicator.SetActive(true);
                                    if (compareLabel != null)
                                    {
                                        compareLabel.text = "[00ff00]" + FUIActorUtil.Instance.GetActorValueDescByvalue(deltaValue, listindex[i]) + "[-]";
                                    }
                                }
                                else
                                {
                                    if (downindicator != null)
                                    {
                                        downindicator.SetActive(true);
                                    }
                                    if (compareLabel != null)
                                    {
                                        compareLabel.text = "[ff0000]" + FUIActorUtil.Instance.GetActorValueDescByvalue(deltaValue, listindex[i]) + "[-]";
                                    }
                                }
                            }
                            else
                            {
                                //因为防御力好的是更少
                                if (selfvalue < compareValue)
                                {
                                    // For index 8, the lower value gets the up arrow and green
                                    // text, so a negative delta is shown as the improvement.
                                    indicator.SetActive(true);
                                    if (compareLabel != null)
                                    {
                                        compareLabel.text = "[00ff00]" + FUIActorUtil.Instance.GetActorValueDescByvalue(deltaValue, listindex[i]) + "[-]";
                                    }
                                }
                                else
                                {
                                    downindicator.SetActive(true);
                                    if (compareLabel != null)
                                    {
                                        compareLabel.text = "[ff0000]" + FUIActorUtil.Instance.GetActorValueDescByvalue(deltaValue, listindex[i]) + "[-]";
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    propList[i].SetActive(false);
                }
            }
            else
            {
                propList[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Unloads the texture assigned to m_ActorTex and clears the reference when the item is
    /// destroyed. The panel fills that texture through FUICommon.SetMainRoleIcon.
    /// </summary>
    private void OnDestroy()
    {
        Resources.UnloadAsset(m_ActorTex.mainTexture);
        m_ActorTex.mainTexture = null;
    }
}
