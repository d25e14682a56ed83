/*
 * Shows the challenge store's daily item list in a recycled scroll view and opens a detail panel
 * when an item is picked. Show opens the view and calls RequestData. If the list is not yet
 * downloaded and cached, RequestData queries the server; otherwise it builds the rows at once.
 * isBuild chooses between a first bind and a lighter redraw in RefreshData. isRefresh, set by
 * RefreshDailyReqCallBack, makes rows fade in until RefreshData clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FChlgDailyView : MonoBehaviour
{
    public FPVPPropWeaponDetail weaponDetail;
    public FPVPPropRoleDetail roleDetail;
    public FPVPPropConsumDetail consumDetail;

    public UILabel refreshTimesLabel;

    public FScrollView itemSVList;

    /// <summary>
    /// Cached daily items. It stays null until the first build, and while it is null RequestData
    /// always goes to the server.
    /// </summary>
    private List<FShopItemInfo> curList;

    private bool isBuild = false;

    /// <summary>
    /// Set when a refresh request was sent; RefreshData clears it at the end of its pass.
    /// </summary>
    [HideInInspector]
    public bool isRefresh;

    void Awake()
    {
        // The clip region is widened before the view is hidden for the first time.
        InitSelfAdaption();
        Hide();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(488));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        // Data is requested only on the change from hidden to shown, so repeated Show calls send
        // no new query.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            RequestData();
        }
    }

    public void ShowDetail(FShopItemInfo info)
    {
        int type;

        // The shop type comes from the first of cfg, idip and dailyCfg that is not null. With none
        // of them, nothing is shown; types missing from the switch show nothing either.
        if (info.cfg != null)
            type = info.cfg.chShopType;
        else if (info.idip != null)
            type = info.idip.chShopType;
        else if (info.dailyCfg != null)
            type = info.dailyCfg.chShopType;
        else return;

        switch ((tdrStruct.ShopType)type)
        {
            case tdrStruct.ShopType.Weapon:
                weaponDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_DAILY, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
            case tdrStruct.ShopType.Role:
                roleDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_DAILY, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
            case tdrStruct.ShopType.FateCost:
            case tdrStruct.ShopType.StrBall:
            case tdrStruct.ShopType.MoneyCost:
            case tdrStruct.ShopType.SoulCost:
                consumDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_DAILY, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
        }
    }

    public void HideDetail()
    {
        weaponDetail.Hide();
        roleDetail.Hide();
        consumDetail.Hide();
    }

    public void RefreshDetail()
    {
        weaponDetail.RefreshData();
        roleDetail.RefreshData();
        consumDetail.RefreshData();
    }

    public void RefreshDailyReqCallBack()
    {
        isRefresh = true;
    }

    public void RequestData()
    {
        // Goes to the server when the daily shop is not yet downloaded or nothing has been built.
        // isBuild is cleared so the next RefreshData does a full bind.
        if (!FBusinessMgr.Instance.IsDownChlgDailyShop || curList == null)
        {
            isBuild = false;
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq((int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE);
        }
        else
        {
            BuildData();
            RefreshShowRefTimes();
        }
    }

    void BuildData()
    {
        curList = FBusinessMgr.Instance.GetChlgShopItemDailyList();
        BuildScrollView(curList);
        isBuild = true;
    }

    public void RefreshData()
    {
        // The remaining-refresh label is updated on every pass. The first pass binds the scroll
        // view; later passes only redraw it.
        RefreshShowRefTimes();

        if (!isBuild)
        {
            BuildData();
        }
        else
        {
            RefreshShowData();
        }
        isRefresh = false;
    }

    public void BuildScrollView(List<FShopItemInfo> info)
    {
        FFrontEndHUD.Instance.storeChlgPanel.RefreshShowPVP();

        // The row count is taken from curList, not from the argument. A null list binds zero rows.
        var count = curList == null ? 0 : curList.Count;
        itemSVList.BindDataSource(count, UpdateItemByIndex);
    }

    void UpdateItemByIndex(Transform item, int dataIndex)
    {
        // Row indexes past the end of the list are skipped, for example when the scroll view still
        // holds more rows than a shorter new list.
        if (curList != null && dataIndex < curList.Count)
        {
            FStoreDailyItem itemCompnent = item.GetComponent<FStoreDailyItem>();
            itemCompnent.SetData(curList[dataIndex], ShowDetail);
            if (isRefresh)
            {
                itemCompnent.OnFadeIn();
            }
            else
            {
                itemCompnent.DisableTweens();
            }
        }
    }

    public void RefreshShowData()
    {
        // Only detail panels that are open get refreshed.
        if (roleDetail.gameObject.activeSelf)
        {
            roleDetail.RefreshData();
        }

        if (weaponDetail.gameObject.activeSelf)
        {
            weaponDetail.RefreshData();
        }

        if (consumDetail.gameObject.activeSelf)
        {
            consumDetail.RefreshData();
        }

        curList = FBusinessMgr.Instance.GetChlgShopItemDailyList();
        // If the manager returns null, the rows are left as they were.
        if (curList == null)
            return;

        itemSVList.RefreshCurrent(curList.Count);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void RefreshShowRefTimes()
    {
        if (refreshTimesLabel)
        {
            // Remaining refreshes are the cap of 10 minus the manager's count, clamped at zero: a
            // count of 7 shows 3 of 10, and 12 shows 0 of 10.
            int vipRefTimes = 10;
            int remyRefTimes = FBusinessMgr.Instance.GetCLGDailyRefreshTimes();
            int remainRefTimes = vipRefTimes - remyRefTimes;
            if (remainRefTimes < 0)
            {
                remainRefTimes = 0;
            }
            refreshTimesLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000030), remainRefTimes, vipRefTimes);
        }
    }

    void InitSelfAdaption()
    {
        // baseClipRegion holds the centre in x,y and the size in z,w. This adds offsetW on each
        // side of the width; for example, an offsetW of 40 adds 80.
        UIPanel panel = itemSVList.panel;
        Vector4 clip = panel.baseClipRegion;
        clip.z = clip.z + 2.0f * FLayoutConst.offsetW;
        panel.baseClipRegion = clip;
    }
}
