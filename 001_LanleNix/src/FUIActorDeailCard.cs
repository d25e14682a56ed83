/*
 * Builds the detail card for the unit selected in FUIActorUtil. Awake clones one attribute row per
 * AttrDescList entry into the grid, and UpdateInfo hides them all before filling seven of them for
 * either the main role or a lansquenet. For the main role, the description comes from the equipped
 * avatar skin. For a lansquenet, it comes from the item table, and each stat is paired with the
 * amount the current quality adds, found by recomputing the stats with equipment levels
 * temporarily lowered.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;
public class FUIActorDeailCard : MonoBehaviour
{
    public int m_Gid;
    public UIGrid lansquentinfogrid;
    public UILabel LansDesc; //佣兵讲述
    public GameObject infoItemobject;
    public List<GameObject> lansProplist = new List<GameObject>();

    public UILabel jieshaolabel;
    public UILabel xianqinglabel;

    private void Awake()
    {
        for (int i = 0; i < FUIActorUtil.AttrDescList.Length; i++)
        {
            // Rows are created hidden and named AttrItem0, AttrItem1 and so on. The template
            // itself is hidden afterwards so only the clones appear in the grid.
            GameObject go = UnityEngine.Object.Instantiate(infoItemobject);
            go.transform.parent = lansquentinfogrid.transform;
            go.name = "AttrItem" + i;
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.gameObject.SetActive(false);
            lansProplist.Add(go);
        }
        lansquentinfogrid.Reposition();
        infoItemobject.SetActive(false);
    }


    private void Start()
    {
        UpdateInfo();
    }

    private void UpdateByPlayer()
    {
        FTempRoleData tempplayer = FRoleManager.Instance.FindSingleRoleData(m_Gid);
        if (tempplayer == null)
            return;

        // With a skin equipped, its avatar description is shown, but if that avatar has no record
        // the text stays as it was. With no skin equipped, a fallback message is used.
        SkinOne sp = StorageModule.Instance.GetEquipAvatarInfo();
        if (sp != null)
        {
            ResAvatarType ra = StorageModule.Instance.GetLocalAvatarInfo(sp.iAvatarID);
            if (ra != null)
            {
                LansDesc.text = FTableMgr.BytesToString(ref ra.stAvatorDesc.szDesc);
            }
        }
        else
        {
            LansDesc.text = FTableMgr.Instance.GetPopMsgStr(50034);
        }
        jieshaolabel.text = FTableMgr.Instance.GetPopMsgStr(390);
        xianqinglabel.text = FTableMgr.Instance.GetPopMsgStr(391);

        // Only an empty list is guarded. The loop below assumes at least seven rows and an
        // AttrDescList long enough for index 9.
        if (lansProplist.Count <= 0)
            return;

        // Main-role rows use stat indices 0 to 5 and 9, whereas lansquenets use 0 to 3 and 6 to 8.
        // The Value2 column is hidden here.
        int[] listindex = new int[] { 0, 1, 2, 3, 4, 5, 9 };
        for (int i = 0; i < listindex.Length; i++)
        {
            lansProplist[i].SetActive(true);
            string namestr = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[listindex[i]]) + ":";
            float numvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(tempplayer.attrCalculator, listindex[i]);
            GameObject label = FUICommon.GetChild(lansProplist[i], "Name");
            if (label != null)
            {
                UILabel nameLabel = label.GetComponent<UILabel>();
                if (nameLabel != null)
                {
                    nameLabel.text = namestr;
                }
            }
            label = FUICommon.GetChild(lansProplist[i], "Value1");
            if (label != null)
            {
                UILabel numLabel = label.GetComponent<UILabel>();
                if (numLabel != null)
                {
                    numLabel.text = FUIActorUtil.Instance.GetActorValueDescByvalue(numvalue, listindex[i]);
                }
            }
            label = FUICommon.GetChild(lansProplist[i], "Value2");
            if (label != null)
            {
                label.SetActive(false);
            }
        }
        lansquentinfogrid.Reposition();
    }
    private void UpdateLansquenet()
    {
        FTempLansquenetData templansquent = FLansquenetManager.Instance.FindLansquenetData(m_Gid);
        if (templansquent == null)
            return;

        ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(templansquent.resId);
        if (itemInfo != null)
        {
            LansDesc.gameObject.SetActive(true);
            LansDesc.text = FTableMgr.BytesToString(ref itemInfo.szDescription);
        }
        else
        {
            LansDesc.gameObject.SetActive(false);
        }
        jieshaolabel.text = FTableMgr.Instance.GetPopMsgStr(392);
        xianqinglabel.text = FTableMgr.Instance.GetPopMsgStr(393);

        if (lansProplist.Count <= 0)
            return;

        // The per-quality bonus comes from the current quality's record. Without a record it stays
        // 0, so every increase shown is 0.
        int newQualityAddNum = 0;
        ResLansquenetQuality lqq = FTableMgr.Instance.lansquenetQualityTable.FindRecord(templansquent.quality);
        if (lqq != null)
        {
            newQualityAddNum = lqq.iGrowPropertyNum;
        }

        int[] listindex = new int[] { 0, 1, 2, 3, 6, 7, 8 };
        for (int i = 0; i < listindex.Length; i++)
        {
            lansProplist[i].SetActive(true);
            string namestr = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[listindex[i]]) + ":";
            // The current value must be read before the levels are lowered, because the calculator
            // is recalculated in place on the same unit data.
            float numvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(templansquent.attrCalculator, listindex[i]);

            //计算进阶前的数值
            templansquent.UpAllEquipLevel(-newQualityAddNum);
            templansquent.attrCalculator.CalcuLansquenet(templansquent);
            float oldvalue = FUIActorUtil.Instance.GetActorBattleValueByIndex(templansquent.attrCalculator, listindex[i]);

            float addnum = numvalue - oldvalue;

            //名字
            GameObject label = FUICommon.GetChild(lansProplist[i], "Name");
            if (label != null)
            {
                UILabel nameLabel = label.GetComponent<UILabel>();
                if (nameLabel != null)
                {
                    nameLabel.text = namestr;
                }
            }

            label = FUICommon.GetChild(lansProplist[i], "Value1");
            if (label != null)
            {
                UILabel numLabel = label.GetComponent<UILabel>();
                if (numLabel != null)
                {
                    numLabel.text = FUIActorUtil.Instance.GetActorValueDescByvalue(numvalue, listindex[i]);
                }

                // Value2 receives the increase text but is set inactive, so the text is not
                // visible on this card.
                label = FUICommon.GetChild(lansProplist[i], "Value2");
                if (label != null)
                {
                    label.SetActive(false);
                    UILabel weaponv2 = label.GetComponent<UILabel>();
                    if (weaponv2 != null)
                    {
                        weaponv2.text = "+" + FUIActorUtil.Instance.GetActorValueDescByvalue(addnum, listindex[i]);
                    }
                }
            }

            // Restores the levels and recalculates, so the stored unit ends each pass as it
            // started. Without this, the unit would keep lowered equipment levels and stats. Each
            // row repeats the lower-and-restore pair, so the unit is recalculated twice per row.
            templansquent.UpAllEquipLevel(newQualityAddNum);
            templansquent.attrCalculator.CalcuLansquenet(templansquent);
        }
        lansquentinfogrid.Reposition();
    }




    public void UpdateInfo()
    {
        // The gid is re-read on every call, so the card follows whichever unit FUIActorUtil
        // currently shows. All rows are hidden first, and rows not filled below stay hidden.
        m_Gid = FUIActorUtil.Instance.NowShowGid;

        for (int i = 0; i < lansProplist.Count; i++)
        {
            lansProplist[i].SetActive(false);
        }

        if (StorageModule.Instance.IsMainRole(m_Gid))
            UpdateByPlayer();
        else
            UpdateLansquenet();
    }

    void OnDestroy()
    {

    }

}
