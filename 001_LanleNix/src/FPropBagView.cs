/*
 * Shows the random-gift shop list in a scroll view. Show and RefreshShowData fetch the list from
 * businessMgr and pass its count to svList, which calls UpdateItemByIndex to bind each cell's
 * FPropBagItem. A refresh also reloads any detail panels that are currently open.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;
public class FPropBagView : MonoBehaviour {

    public FScrollView svList;
    /// <summary>
    /// The last fetched list; UpdateItemByIndex indexes it, so it must be set before svList binds.
    /// </summary>
    private List<FShopItemInfo> curList;
    void Awake()
    {
        InitSelfAdaption();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(490), FTableMgr.Instance.GetPopMsgStr(510));
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        curList = FGameRoot.Instance.businessMgr.GetShopItemList((int)ShopType.EN_SHOP_TYPE_RANDOMGIFT);
        // A null list keeps the previous binding.
        if (curList == null)
        {
            return;
        }
        svList.BindDataSource(curList.Count, UpdateItemByIndex, 0);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        FGameRoot.Instance.popUIMgr.Enable();
    }

    public void RefreshShowData()
    {
        // Skipped while hidden; Show fetches the list again.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        curList = FGameRoot.Instance.businessMgr.GetShopItemList((int)ShopType.EN_SHOP_TYPE_RANDOMGIFT);
        if (curList == null)
        {
            return;
        }
        svList.RefreshCurrent(curList.Count);

        if (FFrontEndHUD.Instance._propBagDetail && FFrontEndHUD.Instance._propBagDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propBagDetail.RefreshData();
        }
        if (FFrontEndHUD.Instance._rdmBagAward && FFrontEndHUD.Instance._rdmBagAward.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._rdmBagAward.RefreshData();
        }
        if (FFrontEndHUD.Instance._propGiftDetail && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propGiftDetail.RefreshData();
        }  
    }

    #region 滚动列表
    void UpdateItemByIndex(Transform item, int index)
    {
        var itemLogic = item.GetComponent<FPropBagItem>();
        if (itemLogic != null)
        {
            itemLogic.SetData(index, curList[index]);
        }
    }
    #endregion

    /// <summary>
    /// 适配背景
    /// </summary>
    void InitSelfAdaption()
    {
        // Widens the clip region by twice offsetW; z of an NGUI baseClipRegion is its width.
        var clip = svList.panel.baseClipRegion;
        clip.z += FLayoutConst.offsetW * 2;
        svList.panel.baseClipRegion = clip;
    }
}
