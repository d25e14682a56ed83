/*
 * Shows the result popup after a lansquenet upgrade, comparing the data from before it, taken from
 * GetPreLansquenentData, with the current data. Each property row shows one attribute's old value
 * and, only when that attribute grew, an up indicator and the new value. Battle power and level
 * are shown as before-and-after pairs. Tapping the background or the close button hides the popup.
 */
using UnityEngine;

public class FUIPopActorUpLevel : MonoBehaviour
{
    public GameObject[] PropertyList;
    public UILabel NowBattlePower;
    public UILabel NextBattlePower;
    public UILabel NameLabel;
    public UILabel preLevel;
    public UILabel nowLevel;
    public GameObject bgobject;
    public UILabel TipsLabel;
    void Start()
    {
        UIEventListener.Get(bgobject).onClick = CLoseObject;
    }

    public void CLoseObject(GameObject object1)
    {
        gameObject.SetActive(false);
    }

    public void UpdateInfo()
    {
        FTempLansquenetData prelansqunetdaue = FUIActorUtil.Instance.GetPreLansquenentData();
        FTempLansquenetData nowlansquenetdata = FUIActorUtil.Instance.GetNowLansquenetData();

		// Rows map to these attribute indices in order, and rows past the seventh are hidden.
		int[] propertyIndex = new int[]{0, 1, 2, 3, 6, 7, 8}; // FUIActorUtil.AttrDescList的下标
        for (int i = 0; i < PropertyList.Length; i++)
        {
            if (i < propertyIndex.Length)
            {
                float prevalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(prelansqunetdaue.attrCalculator, propertyIndex[i]);
                float nowvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(nowlansquenetdata.attrCalculator, propertyIndex[i]);

                PropertyList[i].gameObject.SetActive(true);
                // Each row is looked up by child names: NameLabel, LabelValue, UpIndicator and
                // LabelValueEx.
                UILabel namelabel = FUICommon.GetChild(PropertyList[i], "NameLabel").GetComponent<UILabel>();
                if (namelabel != null)
                {
                    namelabel.text = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[propertyIndex[i]]);
                }
                UILabel prelabel = FUICommon.GetChild(PropertyList[i], "LabelValue").GetComponent<UILabel>();

                if (prelabel != null)
                {
                    prelabel.text =  FUIActorUtil.Instance.GetActorValueDescByindex(prelansqunetdaue.attrCalculator, propertyIndex[i]);
                }
                GameObject Upicon = FUICommon.GetChild(PropertyList[i], "UpIndicator");

                UILabel nowvaluelabel = FUICommon.GetChild(PropertyList[i], "LabelValueEx").GetComponent<UILabel>();

                // Growth must be strict. Equal values or a drop hide the indicator and the new
                // value, so 100 to 100 shows only 100.
                if (prevalue >= nowvalue)
                {
                    if (Upicon != null)
                    {
                        Upicon.SetActive(false);
                    }
                    if (nowvaluelabel != null)
                    {
                        nowvaluelabel.gameObject.SetActive(false);
                    }
                }
                else
                {

                    if (Upicon != null)
                    {
                        Upicon.SetActive(true);
                    }
                    if (nowvaluelabel != null)
                    {
                        nowvaluelabel.gameObject.SetActive(true);
                    }
                    if (nowvaluelabel != null)
                    {
                        nowvaluelabel.text = FUIActorUtil.Instance.GetActorValueDescByindex(nowlansquenetdata.attrCalculator, propertyIndex[i]);
                    }

                }
            }
            else
            {
                PropertyList[i].gameObject.SetActive(false);
            }
        }
        // NowBattlePower receives the previous battle power and NextBattlePower the current one.
        NowBattlePower.text = prelansqunetdaue.attrCalculator.BattlePower.ToString();
        NextBattlePower.text = nowlansquenetdata.attrCalculator.BattlePower.ToString();
        preLevel.text = prelansqunetdaue.level.ToString();
        nowLevel.text = nowlansquenetdata.level.ToString();
        // The tip appears only in quality mode, and only when the returned experience exceeds
        // 1000.
        if (FUIActorUtil.Instance.IsQuailityMode() && FUIActorUtil.Instance.nowLevelUpBackExp > 1000)
        {
            TipsLabel.gameObject.SetActive(true);
        }
        else
        {
            TipsLabel.gameObject.SetActive(false);
        }
    }



    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
