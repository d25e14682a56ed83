/*
 * Shows a detail popup for one shop item and sends its buy or open request. Show and RefreshData
 * hide every section, then try the fill methods in order: a random bag first, then an activity
 * bag, and otherwise the static-config and IDIP fills. Whichever fill runs writes id, shopType,
 * nprice, priceType and ticketId, which OnBtnBuyClick later sends. The quantity pair curBuyNum and
 * maxBuyNum links the slider, the plus and minus buttons and the shown total. OnChangeBuyNum must
 * run after the fill step, because it multiplies the unit price just set and clamps to a limit
 * that CheckIsRemove may have lowered.
 */
using UnityEngine;
using protocol;

/// <summary>
/// Awake registers the instance on the HUD singleton, and OnDestroy clears that reference, so the
/// HUD reaches whichever instance awoke last.
/// </summary>
public class FPropBagDetail : MonoBehaviour {
    public UILabel price;

    public UISprite priceIcon;

    public GameObject btnBuy;

    public GameObject btnClose;

    public GameObject normalItems;

    public GameObject randomItems;

    public GameObject actItems;

    /// <summary>
    /// A fixed pool of item slots for normal bags. Slots past the bag's item count are hidden, and
    /// bag items beyond the pool length are not shown.
    /// </summary>
    public FUIItem[] bagItems;

    /// <summary>
    /// Filled row by row through UpdateItemByIndex, only for random bags that have a description
    /// record.
    /// </summary>
    public FScrollView svItems;

    public FUIItem actBagItem;

    [Tooltip("VIP商品道具描述")]
    public UILabel VIPPropDesc;

    [Tooltip("随机礼包描述")]
    public UILabel randomDesc;

    [Tooltip("购买按钮的描述")]
    public UILabel btnBuyDeac;

    [Tooltip("活动礼包描述")]
    public UILabel actDesc;

    [Tooltip("活动礼包用，开启")]
    public UIButton btnOpen;
    public UILabel openCount;
    public UILabel openTimer;

    [Tooltip("购买数量")]
    public UILabel BuyNum;
    [Tooltip("数量滑动条")]
    public UISlider sliderNum;

    /// <summary>
    /// Stored by Show and read again by RefreshData and both click handlers. Its cfg or idip part
    /// decides which fill path applies.
    /// </summary>
    private FShopItemInfo info;

    /// <summary>
    /// SetPriceType maps 1 to the gold icon and 2 to the diamond icon. Random bags store 0 and are
    /// paid with the ticket item instead.
    /// </summary>
    private sbyte priceType;

    /// <summary>
    /// Unit price. The label shows nprice times curBuyNum once OnChangeBuyNum has run.
    /// </summary>
    private int nprice;

    private int shopType;

    private int id;

    /// <summary>
    /// Resource id of the item that pays for a random bag. The cfg and IDIP fills reset it to 0.
    /// </summary>
    private int ticketId;

    /// <summary>
    /// OnChangeBuyNum keeps this within 1..maxBuyNum. Show resets it to 1, while RefreshData keeps
    /// it.
    /// </summary>
    private int curBuyNum = 1;
    private int maxBuyNum = 1;

    /// <summary>
    /// Set while the plus or minus buttons move the slider, so the slider callback does not
    /// recompute the count from its float value.
    /// </summary>
    private bool isOnAddOrSub = false;

    GameObject priceRootGo;

    /// <summary>
    /// Description record of the current random or activity bag, looked up by id. UpdateItemByIndex
    /// also reads it when the list asks for rows.
    /// </summary>
    tdrStruct.ResRdmBagDescCfg descCfg;

    /// <summary>
    /// Both the close button and a click on the panel's own object hide the panel. The price
    /// label's parent is cached so the whole price row can be toggled.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.PropBagDetail = this;

        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;

        UIEventListener.Get(btnOpen.gameObject).onClick = OnBtnOpen;

        priceRootGo = price.transform.parent.gameObject;

    }

    void OnDestroy()
    {
        // Checks the HUD singleton for null before clearing, since it may no longer exist when
        // this object is destroyed.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropBagDetail = null;
        }
    }

    /// <summary>
    /// A random bag takes priority, then an activity bag. SetCfgInfo and SetIDIPInfo run only when
    /// neither matches, and each returns early unless its own data kind applies.
    /// </summary>
    public void Show(FShopItemInfo info)
    {
        this.gameObject.SetActive(true);

        randomItems.SetActive(false);
        normalItems.SetActive(false);
        actItems.SetActive(false);
        btnBuy.SetActive(true);
        btnOpen.gameObject.SetActive(false);
        priceRootGo.SetActive(true);

        this.info = info;

        // Activity bags hide this quantity row, so it is shown again before a new fill.
        if (BuyNum != null)
        {
            BuyNum.transform.parent.gameObject.SetActive(true);
        }

        // Default cap for unlimited items. CheckIsRemove, called from SetIDIPInfo, may lower it
        // for limited IDIP items.
        maxBuyNum = 50;
        curBuyNum = 1;       

        if (!SetRandomPropBagInfo() && !SetActPropBagInfo())
        {

            SetCfgInfo();
            SetIDIPInfo();
        }

        OnChangeBuyNum(curBuyNum);

        // Only tints the buy button; OnBtnBuyClick repeats the level and VIP check on click.
        SetBuyVipAndLevelLimitDesc(info.idip);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the same fill sequence as Show but keeps curBuyNum and maxBuyNum, so the chosen
    /// quantity survives a refresh. With no info the panel hides.
    /// </summary>
    public void RefreshData()
    {
        if (info == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        randomItems.SetActive(false);
        normalItems.SetActive(false);
        actItems.SetActive(false);
        btnBuy.SetActive(true);
        btnOpen.gameObject.SetActive(false);
        priceRootGo.SetActive(true);

        if (!SetRandomPropBagInfo() && !SetActPropBagInfo())
        {

            SetCfgInfo();
            SetIDIPInfo();
        }

        OnChangeBuyNum(curBuyNum);
    }

    void OnBtnBuyClick(GameObject btn)
    {
        // Nothing is sent unless the level and VIP check against the IDIP entry passes.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
        {
            return;
        }

        FGameRoot.Instance.businessMgr.HandleBuyReq((sbyte)shopType, id, nprice, priceType, curBuyNum, ticketId);
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    /// <summary>
    /// Fills from static config only when there is no IDIP entry. When both exist, SetIDIPInfo
    /// supplies the data instead.
    /// </summary>
    private void SetCfgInfo()
    {
        if (info.idip != null || info.cfg == null)
        {
            return;
        }

        SetPriceType(info.cfg.chPriceType);
        price.text = info.cfg.iPrice.ToString();
        nprice = info.cfg.iPrice;
        shopType = info.cfg.chShopType;
        id = info.cfg.iID;

        // For example, 3 bag items and 5 slots fill slots 0 to 2 and hide slots 3 and 4.
        int cnt = Mathf.Min(info.cfg.iItemCount, bagItems.Length);

        for (int i = 0; i < cnt; i++)
        {
            bagItems[i].SetData(info.cfg.astItems[i].iResID, info.cfg.astItems[i].iRevID,
                info.cfg.astItems[i].iNum, 0, -1);
        }

        for (int i = cnt; i < bagItems.Length; i++)
        {
            bagItems[i].gameObject.SetActive(false);
        }

        normalItems.SetActive(true);

        btnBuyDeac.text = FTableMgr.Instance.GetPopMsgStr(106);

        ticketId = 0;

        // Unity's bool conversion skips this when the label is unassigned or destroyed.
        if (VIPPropDesc)
        {
            if (info.cfg.chIsVIP == 0)
            {
                VIPPropDesc.gameObject.SetActive(false);
            }
            else
            {
                VIPPropDesc.gameObject.SetActive(true);
                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(504), info.cfg.chVIPLevelMin);
                VIPPropDesc.text = str;
            }
        }

    }

    private void SetIDIPInfo()
    {
        if (info.idip == null)
        {
            return;
        }

        //超出限购和时间限制，移除
        if (CheckIsRemove())
        {
            // A removed entry hides the panel and leaves the earlier id and price values
            // untouched.
            this.gameObject.SetActive(false);
            return;
        }

        SetPriceType(info.idip.chPriceType);
        shopType = info.idip.chShopType;
        id = info.idip.iID;
        // Equal prices mean no discount. Otherwise the discount price is both shown and charged.
        if (info.idip.iDiscountPrice == info.idip.iPrice)
        {
            price.text = info.idip.iPrice.ToString();
            nprice = info.idip.iPrice;
        }
        else
        {
            price.text = info.idip.iDiscountPrice.ToString();
            nprice = info.idip.iDiscountPrice;
        }

        int cnt = Mathf.Min(info.idip.iItemCount, bagItems.Length);
        for (int i = 0; i < cnt; i++)
        {
            bagItems[i].SetData(info.idip.astItems[i].iResID, info.idip.astItems[i].iRevID,
                info.idip.astItems[i].iNum, 0, -1);
        }
        for (int i = cnt; i < bagItems.Length; i++)
        {
            bagItems[i].gameObject.SetActive(false);
        }

        normalItems.SetActive(true);

        btnBuyDeac.text = FTableMgr.Instance.GetPopMsgStr(106);

        ticketId = 0;

        if (VIPPropDesc)
        {
            if (info.idip.chIsVIP == 0)
            {
                VIPPropDesc.gameObject.SetActive(false);
            }
            else
            {
                VIPPropDesc.gameObject.SetActive(true);
                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(504), info.idip.chVIPLevelMin);
                VIPPropDesc.text = str;
            }
        }
    }

    /// <summary>
    /// Any other type leaves the icon blank, but priceType still keeps the raw value for the buy
    /// request.
    /// </summary>
    private void SetPriceType(sbyte type)
    {
        priceType = type;
        if (type == 1)
        {
            priceIcon.spriteName = "T_Icon_Gold_01";
        }
        else if (type == 2)
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
        else
        {
            priceIcon.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// A dwTimeEnd of 0 means the entry never expires. The limit cases also set maxBuyNum as a side
    /// effect, and limit types not listed here leave it unchanged.
    /// </summary>
    private bool CheckIsRemove()
    {
        if (info.idip.dwTimeEnd != 0
        && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }

        switch (info.idip.chType)
        {
            case (sbyte)eShopLimitType.EST_BOTH_LIMIT:
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }

                int curCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if (info.idip.iIndividualLimitCount - curCount <= 0)
                {
                    return true;
                }

                // Personal remaining count, capped by the total stock left. For example, a limit
                // of 5 with 2 already bought leaves 3.
                maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - curCount);
                break;
            // Only the remaining total stock caps the quantity; for example, 7 left gives a
            // maximum of 7.
            case (sbyte)eShopLimitType.EST_TOTAL_LIMIT:
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }

                maxBuyNum = info.idip.iLimitCount;
                break;
            case (sbyte)eShopLimitType.EST_INDIVIDUAL_LIMIT:
                // For example, a personal limit of 5 with 5 already bought leaves 0, so the entry
                // is removed.
                int curCount2 = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if (info.idip.iIndividualLimitCount - curCount2 <= 0)
                {
                    return true;
                }

                maxBuyNum = info.idip.iIndividualLimitCount - curCount2;
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns true for the listed package types, which stops the other fill paths. The price is
    /// paid in a ticket item, so the icon comes from the bag resource's sprite name rather than
    /// SetPriceType.
    /// </summary>
    private bool SetRandomPropBagInfo()
    {
        if (info.cfg == null)
        {
            return false;
        }

        switch (info.cfg.chGiftPackageType)
        {
            case (sbyte)eGiftPackageType.EGPT_PRIVATE_ONE:
            case (sbyte)eGiftPackageType.EGPT_JEWEL:
            case (sbyte)eGiftPackageType.EGPT_SKIN:
            case (sbyte)eGiftPackageType.EGPT_FULLSKIN:
            case (sbyte)eGiftPackageType.EGPT_CRYSTAL:
            case (sbyte)eGiftPackageType.EGPT_CRYSTAL_X:
            case (sbyte)eGiftPackageType.EGPT_GIFTBAG:
            case (sbyte)eGiftPackageType.EGPT_GIFT_PIECE:
                break;

            default:
               return false;
        }

        id = info.cfg.iID;
        shopType = info.cfg.chShopType;

        priceType = 0;
        ticketId = info.cfg.iPriceItemResID;
        btnBuyDeac.text = FTableMgr.Instance.GetPopMsgStr(505);

        randomDesc.text = "[" + FTableMgr.BytesToString(ref info.cfg.szName) + "]\n";
        randomItems.SetActive(true);
        nprice = info.cfg.iPriceItemNum;
        price.text = nprice.ToString();

        priceIcon.spriteName = FTableMgr.BytesToString(ref info.res.szAtlasSpriteName);

        // Without a record, only the bag name is shown and the scroll list is not rebound.
        descCfg = FTableMgr.Instance.rdmBagDescCfg.FindRecord(id);
        if (descCfg != null)
        {
            randomDesc.text += FTableMgr.BytesToString(ref descCfg.szDesc);
            svItems.BindDataSource(descCfg.iItemCount, UpdateItemByIndex, 0);
        }

        return true;
    }

    /// <summary>
    /// The row index points into descCfg.astItems, so rows are correct only while descCfg is still
    /// the record the list was bound with.
    /// </summary>
    void UpdateItemByIndex(Transform item, int index)
    {
        FUIItem itm = item.GetComponent<FUIItem>();
        if (itm != null && descCfg != null)
        {
            itm.itemName.text = FTableMgr.BytesToString(ref descCfg.astItems[index].szName);
            FResourceMgr.Instance.LoadTexture(itm.itemIcon, FTableMgr.BytesToString(ref descCfg.astItems[index].szIconName));
        }
    }

    /// <summary>
    /// Handles free and activity bags and returns true for them even when it ends up hiding the
    /// panel. needShow comes from CheckActPropBagState with 1 for free bags and 2 for activity
    /// bags.
    /// </summary>
    private bool SetActPropBagInfo()
    {
        if (info.cfg == null)
        {
            return false;
        }

        bool needShow = false;
        switch (info.cfg.chGiftPackageType)
        {

            case (sbyte)eGiftPackageType.EGPT_FREE_BAG:
                needShow = FGameRoot.Instance.idipActiveMgr.CheckActPropBagState(1);
                break;

            case (sbyte)eGiftPackageType.EGPT_ACTIVE_1:
                needShow = FGameRoot.Instance.idipActiveMgr.CheckActPropBagState(2);
                break;
            default:
                return false;
        }

        // Activity bags are not bought in quantities, so the quantity row is hidden.
        if (BuyNum != null)
        {
            BuyNum.transform.parent.gameObject.SetActive(false);
        }

        id = info.cfg.iID;
        shopType = info.cfg.chShopType;

        price.text = info.cfg.iPrice.ToString();
        nprice = info.cfg.iPrice;
        SetPriceType(info.cfg.chPriceType);
        
        actItems.SetActive(true);

        actDesc.text = "[" + FTableMgr.BytesToString(ref info.cfg.szName) + "]\n";

        descCfg = FTableMgr.Instance.rdmBagDescCfg.FindRecord(id);
        if (descCfg != null)
        {
            actDesc.text += FTableMgr.BytesToString(ref descCfg.szDesc);
        }

        // The bag's first item decides the open state, through the player's use record and that
        // item's use config.
        ItemUseNode itemUseNode = FBusinessMgr.Instance.GetItemUse(info.cfg.astItems[0].iResID);
        tdrStruct.ResItemUseCfg useCfg = FTableMgr.Instance.itemUseCfg.FindRecord(info.cfg.astItems[0].iResID);
        if (itemUseNode != null && useCfg != null)
        {
            // While uses remain, buy and price are hidden and the open button shows the remaining
            // count; for example, a limit of 3 with 1 use shows 2.
            if (useCfg.dwLimitCount > itemUseNode.wCount)
            {
                btnBuy.SetActive(false);
                priceRootGo.SetActive(btnBuy.activeSelf);
                btnOpen.gameObject.SetActive(true);
                openCount.text = string.Format(FTableMgr.Instance.GetPopMsgStr(506), useCfg.dwLimitCount - itemUseNode.wCount);

                uint curTime = FGlobalPlayerData.Instance.NowServerTime;
                // For example, an interval of 3600, a last use at 1000 and a current time of 2000
                // disable the button and pass 2600 to SetOpenTimer.
                if (curTime >= useCfg.dwInterval + itemUseNode.dwLastUseTime)
                {
                    btnOpen.isEnabled = true;
                    openTimer.gameObject.SetActive(false);
                }
                else
                {
                    btnOpen.isEnabled = false;
                    SetOpenTimer((int)(useCfg.dwInterval + itemUseNode.dwLastUseTime - curTime));
                }
            }
            else
            {
                // Nulling the node when uses are exhausted sends the visibility decision to the
                // needShow check below.
                itemUseNode = null;
            }
        }

        if (useCfg != null)
        {
            // Only the first award item of the use config is displayed.
            tdrStruct.ResItemUseAwardItem awardItem = useCfg.astAwardItems[0];
            actBagItem.SetData(awardItem.iResID, awardItem.iRevID, awardItem.iNum, 0, -1);
        }
        // With uses remaining, the panel stays visible whatever needShow says.
        if (itemUseNode == null)
        {
            this.gameObject.SetActive(needShow);
        }
        return true;
    }

    /// <summary>
    /// Picks one unit and rounds up by integer division plus one. For example, 5000 gives
    /// 5000/3600+1 = 2 in the hour message, and 120 gives 120/60+1 = 3 in the minute message. For
    /// 100000, the day branch first subtracts 1000, giving 99000/86400+1 = 2. A value of zero or
    /// less adds nothing after the prefix.
    /// </summary>
    void SetOpenTimer(int time)
    {
        openTimer.gameObject.SetActive(true);

        openTimer.text = FTableMgr.Instance.GetPopMsgStr(507);

        if (time > 86400)
        {
            time -= 1000;
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), (time / 86400 + 1));
        }
        else if (time > 3600)
        {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), (time / 3600 + 1));
        }
        else if (time > 0)
        {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), (time / 60 + 1));
        }
    }

    void OnBtnOpen(GameObject btn)
    {
        // The count check keeps the handler from reading astItems[0] when the bag lists no items.
        if (info.cfg != null && info.cfg.iItemCount > 0)
        {

            FBusinessMgr.Instance.HandleActPropBagUseReq(info.cfg.astItems[0].iResID);
        }
    }

    /// <summary>
    /// Sets only the color: white when there is no IDIP entry or the silent check (false flag)
    /// passes, gray otherwise.
    /// </summary>
    private void SetBuyVipAndLevelLimitDesc(ShopCfg idip)
    {
        UIButton btn = btnBuy.GetComponent<UIButton>();
        if (btn != null)
        {
            if (idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
            {
                btn.defaultColor = Color.white;
                btn.UpdateColor(true, true);
            }
            else
            {                
                btn.defaultColor = Color.gray;
                btn.UpdateColor(true, true);               
            }        
        }
    }

    /// <summary>
    /// Clamps the request, then writes the slider fraction, the total price and the count label.
    /// For example, a maximum of 50 and a request of 60 give 50, a slider value of 1.0 and a price
    /// of nprice*50. When maxBuyNum is 0 or below, only the slider is reset, and the price and
    /// count stay as they were.
    /// </summary>
    private void OnChangeBuyNum(int curNum)
    {
        if (maxBuyNum <= 0)
        {
            sliderNum.value = 0f;
            return;
        }

        if (curNum <= 0)
        {
            curNum = 1;
        }

        if (curNum > maxBuyNum)
        {
            curNum = maxBuyNum;
        }

        curBuyNum = curNum;
        sliderNum.value = curBuyNum / (float)maxBuyNum;

        if (price)
        {
            price.text = (nprice * curBuyNum).ToString();
        }

        if (BuyNum)
        {
            BuyNum.text = curBuyNum.ToString();
        }


    }

    public void OnBtnAddNum()
    {
        // The flag guards against the slider callback firing while the slider value is being set.
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum + 1);
        isOnAddOrSub = false;
    }

    public void OnBtnSubNum()
    {
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum - 1);
        isOnAddOrSub = false;
    }

    public void OnBuyNumSliderChange()
    {
        if (isOnAddOrSub)
        {
            return;
        }

        // Truncates the fraction: a slider value of 0.5 with a maximum of 5 gives 2, and 0 becomes
        // 1 after clamping.
        OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
    }
}
