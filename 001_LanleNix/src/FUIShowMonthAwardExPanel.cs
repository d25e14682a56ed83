/*
 * Detail popup for one extra monthly reward: ShowPanel fills item slots from the config's item
 * list, re-centres them and enables the claim button only when the reward can be claimed. The
 * claim button sends the stored award id to the server. Closing hides both the popup and its claim
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
public class FUIShowMonthAwardExPanel : MonoBehaviour
{
    public List<FUIItem> ItemsList;
    public UILabel AddDayLabel;
    public FUIItemsCenterOnUI RePlaceScript;
    public UIButton GetAwadeBtn;

    private int _awardID;

    public void ShowPanel(MonthSignAwardExtraCfg cfg, bool isCanGet)
    {
        AddDayLabel.text = Convert.ToString(cfg.iAddDay);

        int itemsLen = ItemsList.Count;
        int cfgLen = cfg.astItemInfo.Length;
        // Slots and configured items are paired only up to the shorter count; any items past the
        // last slot are not shown.
        int minLen = Math.Min(itemsLen, cfgLen);
        int maxLen = Math.Max(itemsLen, cfgLen);
        for (int i = 0; i < minLen; ++i)
        {
            ItemNode node = cfg.astItemInfo[i];
            // An item with resource id 0 hides its slot and is skipped.
            if (node.dwResID == 0)//资源id 0视为不填的数据
            {
                ItemsList[i].gameObject.SetActive(false);
                continue;
            }

            ItemsList[i].SetData((int)node.dwResID, (int)node.dwRevID, node.wNum);
        }

        //如果填表量少于显示的item列表量，那么剩下的隐藏
        if (minLen != maxLen && ItemsList.Count == maxLen)
        {
            for (int i = minLen; i < maxLen; ++i)
            {
                ItemsList[i].gameObject.SetActive(false);
            }
        }

        this.gameObject.SetActive(true);

        // Re-centres the slots after the popup is active, so the layout reflects which slots are
        // hidden.
        RePlaceScript.RePlace();

        _awardID = cfg.iID;

        if (GetAwadeBtn)
        {
            GetAwadeBtn.isEnabled = isCanGet;
        }

        //BUG小概率ue ShowMonthAwardExPanelAct组件会把这个父节点设为flase 所以强制设true
        GetAwadeBtn.gameObject.SetActive(true);

    }


    public void OnGetAwardBtnCilcked()
    {
        CSRoleAddMonthSigingAwardReq msg = new CSRoleAddMonthSigingAwardReq();
        // Convert.ToSByte throws OverflowException for ids outside -128 to 127.
        msg.chID = Convert.ToSByte(_awardID);

        FNetMsgManager.Instance.SendMsgToServer((ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_ADD_MONTH_SIGING_AWARD_REQ, msg);
    }


    public void OnCloseBtnCilcked()
    {
        this.gameObject.SetActive(false);
        GetAwadeBtn.gameObject.SetActive(false);
    }

}
