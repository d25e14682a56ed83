/*
 * Scrollable list of the guild shop's normal items. The data is fetched from FBusinessMgr and
 * bound to the scroll view the first time the view is shown. Later refreshes fetch the list again
 * and redraw the visible entries. Clicking an item calls ShowDetail, which chooses one of four
 * detail popups by the item's shop type.
 */
using System.Collections.Generic;
using FightShop;
using UnityEngine;

public class FGuildWeeklyView : MonoBehaviour
{
    public FPVPPropWeaponDetail weaponDetail;
    public FPVPPropRoleDetail roleDetail;
    public FPVPPropConsumDetail consumDetail;
    public FPVPPropLeaseWeaponDetail leaseWeaponDetail;

    public FScrollView itemSVList;//滚动条
    List<FShopItemInfo> curList = null;//显示列表数据，由此控制显示
    /// <summary>
    /// Tells RefreshData whether the first full bind has been done; until then a refresh builds
    /// instead.
    /// </summary>
    bool isBuild = false;

    void Awake()
    {
        // 刘海屏适配
        InitSelfAdaption();

        // Starting inactive makes the first Show run BuildData.
        Hide();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(700291));
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    //主界面接口
    public void Show()
    {
        // Builds only when going from hidden to shown; a Show while already visible does nothing.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
            BuildData();
        }
    }

    #region departLabel

    /// <summary>
    /// @attention 区分租借武器
    /// </summary>
    public void ShowDetail(FShopItemInfo info)
    {
        // The shop type is read from the first non-null of cfg, idip and dailyCfg; if none is set,
        // no detail opens.
        int type;
        if (info.cfg != null)
        {
            type = info.cfg.chShopType;
        }
        else if (info.idip != null)
        {
            type = info.idip.chShopType;
        }
        else if (info.dailyCfg != null)
        {
            type = info.dailyCfg.chShopType;
        }
        else
        {
            return;
        }

        switch ((tdrStruct.ShopType)type)
        {
            // Weapons split into lease and normal detail popups; every detail call passes the same
            // 2, 4, 6 arguments as the list items.
            case tdrStruct.ShopType.SHOP_WEAPON_0:
                {
                    if (CheckIsLeaseWeapon(info))
                    {
                        leaseWeaponDetail.Show(info, 2, 4, 6);
                    }
                    else
                    {
                        weaponDetail.Show(info, 2, 4, 6);
                    }
                    break;
                }

            case tdrStruct.ShopType.Hero:
                {
                    roleDetail.Show(info, 2, 4, 6);
                    break;
                }

            // These four types share the consumable detail; any type not listed shows no detail.
            case tdrStruct.ShopType.CORE_CONSUM:
            case tdrStruct.ShopType.Time_Money:
            case tdrStruct.ShopType.Time_Selling_Consum:
            case tdrStruct.ShopType.Time_Selling_CORE_CONSUM:
                {
                    consumDetail.Show(info, 2, 4, 6);
                    break;
                }

            default:
                break;
        }

    }

    /// <summary>
    /// 区分租借武器
    /// </summary>
    /// <param name="info"></param>
    private bool CheckIsLeaseWeapon(FShopItemInfo info)
    {
        // Checks idip before cfg, the reverse of ShowDetail's order, and looks only at the first
        // entry of astItems.
        if (info != null && info.idip != null)
        {
            return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.idip.astItems[0].iRevID);
        }

        if (info != null && info.cfg != null)
        {
            return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.cfg.astItems[0].iRevID);
        }

        return false;
    }

    public void HideDetail()
    {
        weaponDetail.Hide();
        roleDetail.Hide();
        consumDetail.Hide();
		leaseWeaponDetail.Hide();
    }

    public void RefreshDetail()
    {
        weaponDetail.RefreshData();
        roleDetail.RefreshData();
        consumDetail.RefreshData();
		leaseWeaponDetail.RefreshData();
    }

    #endregion

    public void ShowData()
    {
    }

    /// <summary>
    /// 立刻构建数据
    /// </summary>
    private void BuildData()
    {
        curList = FBusinessMgr.Instance.GetGuildShopItemNormalList();
        BuildScrollView(curList);
        isBuild = true;
    }

    public void RefreshData()
    {
        if (!isBuild)
        {
            BuildData();
        }
        else
        {
            RefreshShowData();
        }
    }

    /// <summary>
    /// 打开的时候构建数据
    /// </summary>
    public void BuildScrollView(List<FShopItemInfo> info)
    {
        // The parameter is not read; the count comes from curList. This call also depends on
        // storeGuildPanel being registered on the HUD.
        FFrontEndHUD.Instance.storeGuildPanel.RefreshShowPVP();

        // A null list binds zero rows.
        int listNumber = (curList == null) ? 0 : curList.Count;
        itemSVList.BindDataSource(listNumber, UpdateItemByIndex);
    }

    private void UpdateItemByIndex(Transform item, int dataIndex)
    {
        // Indices past the list end are skipped, so the scroll view may ask for more rows than
        // exist.
        if (curList != null && (dataIndex < curList.Count))
        {
            FPVPPropItem cs = item.GetComponent<FPVPPropItem>();
            cs.SetData(curList[dataIndex], 2, 4, 6, ShowDetail);
        }
    }

    public void RefreshShowData()
    {
        FDebug.Log("FGuildWeeklyView RefreshData!");
        curList = FBusinessMgr.Instance.GetGuildShopItemNormalList();
        // If the fetch returns null, the rows already shown are kept.
        if (curList == null)
            return;

        itemSVList.RefreshCurrent(curList.Count);
    }

    private void InitSelfAdaption()
    {
        // 滚动列表根据偏移进行宽度调整
        Vector4 col = itemSVList.panel.baseClipRegion;
        // The z component of the clip region is its width, widened by twice offsetW; for example,
        // offsetW 40 adds 80.
        col.z += FLayoutConst.offsetW * 2;
        itemSVList.panel.baseClipRegion = col;
    }
}
