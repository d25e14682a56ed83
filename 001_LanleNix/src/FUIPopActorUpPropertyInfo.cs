/*
 * Lists how much of each of seven attributes the current lansquenet gets from its quality's growth
 * bonus. Awake clones the hidden template into the grid once per AttrDescList entry. UpdateInfo,
 * first run from Start, fills the description and, for each attribute, compares the value with and
 * without the growth bonus applied to all equipment levels. During that loop the current
 * lansquenet data is changed and recalculated, then restored before the next attribute.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIPopActorUpPropertyInfo : MonoBehaviour
{
    public UIGrid lansquentinfogrid;
    public UILabel LansDesc;

    public GameObject infoItemobject;
    public List<GameObject> lansProplist = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < FUIActorUtil.AttrDescList.Length; i++)
        {
            // Rows are parented under the grid with position and scale reset, so the grid's
            // Reposition lays them out. They stay hidden until UpdateInfo activates them.
            var item = Instantiate(infoItemobject);
            item.transform.parent = lansquentinfogrid.transform;
            item.name = "AttrItem"+ i;
			item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.gameObject.SetActive(false);
            lansProplist.Add(item);
        }
        lansquentinfogrid.Reposition();
        infoItemobject.SetActive(false);
    }

    void Start()
    {
        UpdateInfo();
    }

/// <summary>
/// 英雄升级面板
/// </summary>
	public void UpdateInfo()
    {

        FTempLansquenetData nowdata = FUIActorUtil.Instance.GetNowLansquenetData();
        FTempLansquenetData nextdata = FUIActorUtil.Instance.GetUpLansquenetData();
        if (nowdata == null)
        {
            return;
        }
        if (nextdata == null)
        {
            return;
        }
        tdrStruct.ResItemInfo itembase = FTableMgr.Instance.itemDescTable.FindRecord(nowdata.resId);
        if (itembase!=null)
        {
            LansDesc.gameObject.SetActive(true);
            LansDesc.text =  FTableMgr.BytesToString(ref itembase.szDescription);
        }
        else
        {
            LansDesc.gameObject.SetActive(false);
        }

        if (lansProplist.Count <= 0)
        {
            return;
        }

        int CanGrowNumberAdd = 0; //可成长属性加成
        // With no quality record the bonus stays 0, so every growth shown is +0.
        tdrStruct.ResLansquenetQuality nowQualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nowdata.quality);
        if (nowQualityRes != null)
        {
            CanGrowNumberAdd = nowQualityRes.iGrowPropertyNum;
        }

        int[] propertyIndex = new int[]{0, 1, 2, 3, 6, 7, 8}; // FUIActorUtil.AttrDescList的下标
		for (int i = 0; i < propertyIndex.Length; i++)
        {
            lansProplist[i].SetActive(true);
            string namestr = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[propertyIndex[i]]) + ":";
            float lastvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(nowdata.attrCalculator, propertyIndex[i]);

            // Lowering every equipment level by the bonus and recalculating gives the value
            // without growth. The difference is the growth: 500 before and 440 after shows +60.
            nowdata.UpAllEquipLevel(-CanGrowNumberAdd);
            nowdata.attrCalculator.CalcuLansquenet(nowdata);
            float nowvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(nowdata.attrCalculator, propertyIndex[i]);
            float Ogrown = lastvalue - nowvalue;

            GameObject namegameob = FUICommon.GetChild(lansProplist[i], "Name");
            UILabel namelabel = namegameob == null? null : namegameob.GetComponent<UILabel>();
            if (namelabel != null)
            {
                namelabel.text = namestr;
            }


            namegameob = FUICommon.GetChild(lansProplist[i], "Value1");
            UILabel prevaluelabel = namegameob == null? null : namegameob.GetComponent<UILabel>();
            if (prevaluelabel != null)
            {
                prevaluelabel.text = FUIActorUtil.Instance.GetActorValueDescByvalue(lastvalue, propertyIndex[i]);
            }


            namegameob = FUICommon.GetChild(lansProplist[i], "Value2");
            // The Value2 label is hidden here, though its growth text is still written below.
            if (namegameob!=null)
            {
                namegameob.SetActive(false);
            }
            UILabel nowvaluelabel = namegameob == null? null : namegameob.GetComponent<UILabel>();
            if (nowvaluelabel != null)
            {
                nowvaluelabel.text = "+" +FUIActorUtil.Instance.GetActorValueDescByvalue(Ogrown, propertyIndex[i]);
            }
            // The matching raise and recalculation restore the data. Without them, each pass would
            // lower the levels again, and the shared lansquenet data would be left reduced for
            // later attributes.
            nowdata.UpAllEquipLevel(CanGrowNumberAdd);
            nowdata.attrCalculator.CalcuLansquenet(nowdata);
        }
        lansquentinfogrid.Reposition();
    }


}
