/*
 * Drives the quality-upgrade strip for the unit currently shown by FUIActorUtil. UpdateInfo reads
 * that unit's quality record for the cost, fills the consumable slots from
 * FUIActorUtil.Instance.ToEatLansquenet and toggles the red dot. The buttons open the storage
 * selection state to pick units, ask the manager to auto-fill, or confirm and send the upgrade
 * request. The selection list is held by FUIActorUtil, and the strip reflects it only as of the
 * last UpdateInfo call.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FUIActorBottomQualityUp : MonoBehaviour
{
    public UILabel MoneyLabel; //消耗的货币
    public FUIActorCosumeItem[] ItemList; //进阶要的道具放置组件
    public GameObject AutoBtnObject; //自动放置按钮GameObject
    public GameObject QualityRed;   //品数的红点

    public GameObject goldSprite;
    public GameObject diamondSprite;

    //更新
    public void UpdateInfo()
    {
        FTempLansquenetData nowLanquentData = FUIActorUtil.Instance.GetNowLansquenetData();
        ResLansquenetBase p1 = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nowLanquentData.resId);
        // The cost comes from the record keyed by the unit's current quality. When no record
        // exists, the currency sprites and label keep whatever they showed before.
        ResLansquenetQuality p = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nowLanquentData.quality);
        if (p != null)
        {
            // Gold takes precedence. A positive gold cost shows the gold sprite and amount;
            // otherwise the diamond sprite and iNeedDiamond are shown, even when that is zero.
            if (p.iNeedGold > 0)
            {
                goldSprite.SetActive(true);
                diamondSprite.SetActive(false);
                if (MoneyLabel)
                {
                    MoneyLabel.text = p.iNeedGold.ToString();
                }
            }
            else
            {
                goldSprite.SetActive(false);
                diamondSprite.SetActive(true);
                if (MoneyLabel)
                {
                    MoneyLabel.text = p.iNeedDiamond.ToString();
                }
            }
        }

        //显示消耗的itemlist
        List<int> itemlist = FUIActorUtil.Instance.ToEatLansquenet;
        // Each slot is filled and made visible independently. For example, 5 slots, 1 selected
        // unit and 3 needed for the next quality give: slot 0 filled, slots 1 and 2 empty but
        // visible, and slots 3 and 4 hidden.
        for (int i = 0; i < ItemList.Length; i++)
        {
            if (itemlist.Count <= i)
            {
                ItemList[i].Reset();
            }
            else
            {
                ItemList[i].SetLansquentGid(itemlist[i]);
            }
            // The required count is re-queried on every pass. Slots at or past it are hidden even
            // if they were filled above.
            if (i < FUIActorUtil.Instance.GetNeedNumToNextQuality())
            {
                ItemList[i].gameObject.SetActive(true);
            }
            else
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }
        //显示是否能进阶
        if (FUIActorUtil.Instance.IsLansquenetCanQuality(0))
        {
            if (QualityRed != null)
            {
                QualityRed.SetActive(true);
            }
        }
        else
        {
            if (QualityRed != null)
            {
                QualityRed.SetActive(false);
            }
        }
    }


    /// <summary>
    /// This is the callback for the OK/NO dialog opened by OnClickQualityUp; the upgrade request is
    /// sent only when the player confirms.
    /// </summary>
    public void ReqQualityUp(bool isConfirmed)
    {
        if (isConfirmed)
        {
            FUIActorUtil.Instance.ReqLansquenentQualityUp();
        }
    }

    //进阶
    public void OnClickQualityUp()
    {
        // With nothing selected, a timed tip is shown and no confirmation dialog opens.
        if (FUIActorUtil.Instance.ToEatLansquenet.Count <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50041), 2, 0, 0);
            return;
        }

        FPopMsgMgr.Instance.Show(
            FTableMgr.Instance.GetPopMsgStr(50011),
            POPMSG_TYPE.OK_NO,
            null, ReqQualityUp, null, null, 0, false, null, null);
    }

    //进阶自动放置
    public void OnClickAutoPut()
    {
        // Asks the manager to choose the consumables in one step for the shown unit's gid.
        FLansquenetManager.Instance.SendOneClickQualityUpInfoReq(FUIActorUtil.Instance.NowShowGid);
    }

    public void GoToSelectLansquenet()
    {
        // The do/while(false) runs once. The early return skips configuring the selection pane
        // when the unit cannot be upgraded, and the pane is configured before the state is
        // replaced so the setting is already in place.
        do
        {
            if (!FUIActorUtil.Instance.CheckCanUpQualityLansquenet())
                return;

            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(
                StorageSelectMode.Lanquenet_UpQuality, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));

        } while (false);
    }
}
