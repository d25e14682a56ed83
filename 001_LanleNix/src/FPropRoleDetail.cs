/*
 * Drives the shop detail popup for an entry backed by the lansquenet tables, including the buy
 * quantity. Show runs a one-time Init that checks the label and step arrays and builds a level-1
 * LansquenetDetail. ShowBaseInfo then reads price and ids from the cfg record when there is no
 * idip record, or from the idip record otherwise, and fills the art, quality steps, base and
 * maximum attributes and skill text. CheckIsRemove both hides expired or sold-out entries and sets
 * maxBuyNum, so it runs after ShowBaseInfo resets the cap to 10 and before OnChangeBuyNum clamps
 * the count. The add, subtract and slider handlers all go through OnChangeBuyNum, which keeps the
 * count within 1..maxBuyNum and updates the slider and total price.
 */
using UnityEngine;
using protocol;

public class FPropRoleDetail : MonoBehaviour {

    // 角色查询界面
    public UILabel nameLabel;
    public UILabel desc;
    public UILabel price;
    public UITexture icon;
    public UISprite priceIcon;
    public UILabel skillDesc;
    public UISprite skillIcon;

    public UISprite[] baseSteps;
    public UISprite[] maxSteps;
    public GameObject btnBuy;
    public GameObject btnClose;
    public UILabel[] propteryName;
    public UILabel[] baseValue;
    public UILabel[] maxValue;
    public UISprite qualityLine;

    [Tooltip("购买数量")]
    public UILabel BuyNum;
    [Tooltip("数量滑动条")]
    public UISlider sliderNum;

    /// <summary>
    /// Set only after Init succeeds, so a failed Init is retried on the next Show.
    /// </summary>
    private bool isInit = false;

    private FShopItemInfo info;

    private sbyte shopType;
    private int id;
    private int resID;
    private int revID;
    private sbyte priceType;
    private int nprice;
    /// <summary>
    /// True while the add and subtract buttons change the count, so the slider handler ignores the
    /// slider update they cause.
    /// </summary>
    private bool isOnAddOrSub = false;
    
    // 购买数量
    private int curBuyNum = 1;
    /// <summary>
    /// Upper bound for curBuyNum; reset to 10 on every refresh and lowered by CheckIsRemove for
    /// limited entries.
    /// </summary>
    private int maxBuyNum = 1;


    /// <summary>
    /// Both objects are reused on every refresh: ShowPropertyInfo rewrites detail's level, quality
    /// and res id and reinitializes proterty from it.
    /// </summary>
    private FTempLansquenetData proterty;
	private protocol.LansquenetDetail detail;


    void Awake()
    {
        FFrontEndHUD.Instance.PropRoleDetail = this;
    }

    void OnDestroy()
    {
        // Unloads the body texture set by SetCommInfo and clears the HUD reference only while the
        // HUD still exists.
        Resources.UnloadAsset(icon.mainTexture);
        icon.mainTexture = null;

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropRoleDetail = null;
        }
    }
    private bool Init() 
    {
        // Index 0 of each column is battle power and 1 to 7 are attributes, so eight labels are
        // needed; each step row needs five sprites for the five stars.
        if (propteryName == null || propteryName.Length < 8)
        {
            FDebug.Log("propteryName is error!!");
            return false;
        }
        if (baseValue == null || baseValue.Length < 8)
        {
            FDebug.Log("baseValue is error!!");
            return false;
        }
        if (maxValue == null || maxValue.Length < 8)
        {
            FDebug.Log("maxValue is error!!");
            return false;
        }
        if (baseSteps == null || baseSteps.Length < 5)
        {
            FDebug.Log("baseSteps is error!!");
            return false;
        }
        if (maxSteps == null || maxSteps.Length < 5)
        {
            FDebug.Log("maxSteps is error!!");
            return false;
        }

        proterty = new FTempLansquenetData();
		detail = new protocol.LansquenetDetail();
		// Every part and attribute level starts at 1, so the stats computed in ShowPropertyInfo
		// use level-1 parts.
		detail.wHelmetLevel = 1;
		detail.wJacketLevel = 1;
		detail.wTrousersLevel = 1;
		detail.wGlovesLevel = 1;
		detail.wShoesLevel = 1;
		detail.wAttr1Level = 1;
		detail.wAttr2Level = 1;
		detail.wAttr3Level = 1;
		detail.wAttr4Level = 1;
		detail.wAttr5Level = 1;
        detail.wAttr6Level = 1;
        detail.wAttr7Level = 1;
        detail.wAttr8Level = 1;

        UIEventListener.Get(btnBuy).onClick = this.OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = this.OnBtnCloseClick;
        // A click on the panel background also closes it.
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;
        return true;
    }
    public void Show(FShopItemInfo info) 
    {

        if (!isInit)
        {
            if (!Init())
                return;
            else
                isInit = true;
        }


        FGameRoot.Instance.popUIMgr.DisableReapting();
        this.gameObject.SetActive(true);
        this.info = info;
        // Each Show restarts the quantity at 1; RefreshData keeps the current count, and
        // OnChangeBuyNum clamps it again.
        this.curBuyNum = 1;
        ShowBaseInfo();
    }
    public void Hide() 
    {
        this.gameObject.SetActive(false);
    }
    public void RefreshData() 
    {
        if (this.info == null) {
            this.gameObject.SetActive(false);
            return;
        }

        ShowBaseInfo();
    }
    void OnBtnBuyClick(GameObject btn) 
    {
        // Requires the level and VIP check to pass, then sends the unit price together with the
        // chosen count.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
        {
            return;
        }

        FGameRoot.Instance.businessMgr.HandleBuyReq(this.shopType, this.id, this.nprice, this.priceType, this.curBuyNum);
    }
    void OnBtnCloseClick(GameObject btn) 
    {
        this.Hide();
    }
    private void ShowBaseInfo() 
    {
        // The cap of 10 has to be set before SetIDIPInfo, because CheckIsRemove lowers it for
        // limited entries; cfg-only entries keep 10.
        maxBuyNum = 10;
        SetCfgInfo();
        SetIDIPInfo();
        SetCommInfo();

        OnChangeBuyNum(curBuyNum);
    }
    private void SetCfgInfo() 
    {
        // cfg fields are read only when there is no idip record, so the two setters never both
        // write.
        if (info.idip != null)
            return;
        if (info.cfg == null)
            return;

        this.SetPriceType(info.cfg.chPriceType);
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        this.price.text = info.cfg.iPrice.ToString();
        this.shopType = info.cfg.chShopType;
        this.nprice = info.cfg.iPrice;
        this.resID = info.cfg.astItems[0].iResID;
        this.revID = info.cfg.astItems[0].iRevID;
        this.id = info.cfg.iID;
    }
    private void SetIDIPInfo() 
    {
        if (info.idip == null)
            return;

        if (CheckIsRemove())
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.SetPriceType(info.idip.chPriceType);
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
        // A discount price that differs from the list price replaces it, both in the label and in
        // the unit price sent when buying.
        if (info.idip.iDiscountPrice == info.idip.iPrice)
        {
            this.price.text = info.idip.iPrice.ToString();
            this.nprice = info.idip.iPrice;
        }
        else
        {
            this.price.text = info.idip.iDiscountPrice.ToString();
            this.nprice = info.idip.iDiscountPrice;
        }
        this.shopType = info.idip.chShopType;
        this.resID = info.idip.astItems[0].iResID;
        this.revID = info.idip.astItems[0].iRevID;
        this.id = info.idip.iID;
    }

    private bool CheckIsRemove()
    {
        // 是否已到期下架
        if (info.idip.dwTimeEnd != 0 && 
            info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }
        // Limit types: 3 requires stock and personal allowance both to remain and caps purchases
        // at the smaller of the two. 1 caps at the total stock. 2 caps at the personal
        // allowance left. For example, a personal limit of 5 with 2 already bought gives maxBuyNum
        // 3.
        switch (info.idip.chType)
        {
            case 3:    // 限时道具
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }
                int m_hasBuy = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if(info.idip.iIndividualLimitCount - m_hasBuy <= 0)
                {
                    return true;
                }
                // For example, 4 left in stock and a personal limit of 5 with 2 bought gives
                // min(4, 3) = 3.
                maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - m_hasBuy);
                break;
            case 1:       // 限购道具
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }
                maxBuyNum = info.idip.iLimitCount;
                break;
            case 2:    //个人限购
                int m_hasBuyIndiv = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if (info.idip.iIndividualLimitCount - m_hasBuyIndiv <= 0)
                {
                    return true;
                }
                maxBuyNum = info.idip.iIndividualLimitCount - m_hasBuyIndiv;
                break;
        }
        // Any other chType leaves maxBuyNum at the value ShowBaseInfo set.
        return false;
    }
    private void SetPriceType(sbyte type) 
    {
        priceType = type;
        if (type == 1)
        {
            priceIcon.spriteName = "T_Icon_Gold_01_50x40";
        }
        else
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
    }
    private void SetCommInfo() 
    {
        // The buy button colour is set before the table lookup, so it updates even when the
        // character record is missing and the rest of this method returns early.
        SetBuyVipAndLevelLimitDesc(info.idip);

        int initquality = -1;
        tdrStruct.ResLansquenetBase lansInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(this.resID);
        if (lansInfo == null)
        {
            return;
        }
        if (icon != null)
        {
            FLoadReq loader = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref lansInfo.szBodyPath), ELoadResType.Default);
            FResourceMgr.Instance.Load(loader,false);
            if (loader != null && loader.asset != null)
            {
                icon.mainTexture = loader.asset as Texture;
            }
        }

        // A rev record for the item supplies the starting quality; without one, the character's
        // initial quality is used.
        tdrStruct.ResItemRevInfo revInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(this.revID);
        if (revInfo != null)
            initquality = revInfo.iQuality;
        else
            initquality = lansInfo.iInitQuality;
        SetQuality(initquality, baseSteps, true);
        SetQuality(lansInfo.iMaxQuality, this.maxSteps, false);
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(StorageModule.Instance.GetColorIndexByQuality(initquality));
        this.ShowPropertyInfo(initquality, lansInfo.iMaxQuality);
        this.SetSkill(initquality);
        
    }
    private void SetSkill(int baseQuality) 
    {
        if (this.skillDesc)
        {
            if (info.res != null)
            {
                // The skill line uses the res record's description when there is one, and a fixed
                // message otherwise; the parallel line below is appended to it.
                this.skillDesc.text = "[3f8dbf]" + FTableMgr.Instance.GetPopMsgStr(444) + "：" + FTableMgr.BytesToString(ref info.res.szDescription) + "[-]\n";
            }
            else 
            {
                this.skillDesc.text = "[3f8dbf]" + FTableMgr.Instance.GetPopMsgStr(444) + "： " + FTableMgr.Instance.GetPopMsgStr(445) + "[-]\n";
            }
        }

        tdrStruct.ResParallel item = FTableMgr.Instance.parallelTable.FindRecord(this.resID);
        if (this.skillDesc == null || item == null || baseQuality > item.iTotal)
            return;
        // Parallel entries are indexed by quality starting at 1: Max(1, …) maps quality 0 to the
        // first entry, and the guard above rejects qualities past iTotal.
        tdrStruct.Parallels parallels = item.astParallels[Mathf.Max(1, baseQuality) - 1];
        tdrStruct.ResParallelAttr att = FTableMgr.Instance.parallelAttrTable.FindRecord(parallels.ParallelIDs[0]);
        this.skillDesc.text += "[ff8400]" + FTableMgr.Instance.GetPopMsgStr(446) + "：" + FTableMgr.BytesToString(ref att.szDesc) + "[-]";
    }
    private void SetQuality(int quality, UISprite[] steps, bool mask) 
    {
        if (quality < 0)
            return;
        int flag;
        int num;
        this.GetWeaponQualtiyFlagInfo(quality, out flag, out num);
        // Steps beyond num stay visible with the alternate sprite from GetQualityFlagImg(flag,
        // true) when mask is true, and are hidden otherwise.
        for (int i = 0; i < steps.Length; i++) 
        {
            if (i < num)
            {
                steps[i].gameObject.SetActive(true);
                steps[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag);
            }
            else 
            {
                steps[i].gameObject.SetActive(mask);
                if (mask)
                {
                    steps[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag, true);
                }
            }
        }
    }
    /// <summary>
    /// Splits a quality into a colour band (flag) and a star count within it: quality 12 gives flag
    /// 2 with 2 stars, while a multiple of five such as 10 stays in the lower band, flag 1 with all
    /// 5 stars.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
    {
        // 白     ― 1– 5
        // 绿     ― 6– 10
        // 蓝     ― 11– 15
        // 紫     ― 16 –20
        // 橙     ― 21 –25
        if (quality % 5 == 0)
        {
            flag = quality / 5 - 1;
            num = 5;
        }
        else
        {
            flag = quality / 5;
            num = quality % 5;
        }
    }
    private void ShowPropertyInfo(int baseQuality, int maxQuality) 
    {
        // Maps label rows 1 to 7 to indices into FUIActorUtil's attribute lists; indices 4 and 5
        // are not shown.
        int[] attrSteps = new int[] { 0, 1, 2, 3, 6, 7, 8 };
        propteryName[0].text = FTableMgr.Instance.GetPopMsgStr(131)+":";
        for (int i = 0; i < attrSteps.Length; i++) {
            int index = FUIActorUtil.AttrDescList[attrSteps[i]];
            if (FTableMgr.Instance.GetPopMsgStr(index) != null && propteryName[i + 1] != null)
                propteryName[i + 1].text = FTableMgr.Instance.GetPopMsgStr(index);
        }

        this.detail.wLevel = 1;
        this.detail.bQuality = (byte)baseQuality;
        // Without a res entry, the character res id read from the shop item is used.
        this.detail.iResId = info.res != null ? info.res.iItemResId : this.resID;
        // Init recomputes the attributes from detail, and GetMaxData derives the maximum column
        // from that same data.
        this.proterty.Init(this.detail);

        baseValue[0].text = proterty.attrCalculator.BattlePower.ToString();
        for (int i = 0; i < attrSteps.Length; i++)
        {
            if (baseValue[i + 1] != null) {
                baseValue[i + 1].text = FUIActorUtil.Instance.GetActorValueDescByindex(this.proterty.attrCalculator, attrSteps[i]);
            }
            
        }

        FTempLansquenetData maxProperty = this.proterty.GetMaxData();
        maxValue[0].text = maxProperty.attrCalculator.BattlePower.ToString();
        for (int i = 0; i < attrSteps.Length; i++)
        {
            if (maxValue[i + 1] != null)
            {
                maxValue[i + 1].text = FUIActorUtil.Instance.GetActorValueDescByindex(maxProperty.attrCalculator, attrSteps[i]);
            }
        }
        
    }
    /// <summary>
    /// Only the button colour changes here: gray when an idip record fails the level or VIP check,
    /// white otherwise; the click handler still runs its own check.
    /// </summary>
    private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
    {
        UIButton widget = btnBuy.GetComponent<UIButton>();
        if (widget != null)
        {
            if (idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
            {
                widget.defaultColor = Color.white;
                widget.UpdateColor(true);
            }
            else
            {
                widget.defaultColor = Color.gray;
                widget.UpdateColor(true);
            }
        }
    }
    private void OnChangeBuyNum(int curNum)
    {
        // A non-positive cap empties the slider and leaves the count, price and quantity label
        // untouched.
        if (maxBuyNum <= 0)
        {
            this.sliderNum.value = 0.0f;
            return;
        }
        // Clamps to 1..maxBuyNum; for example, with a cap of 10 and a unit price of 50, a count of
        // 3 sets the slider to 0.3 and the price label to 150.
        if (curNum <= 0)
            curNum = 1;
        if (curNum > maxBuyNum)
            curNum = maxBuyNum;

        curBuyNum = curNum;
        sliderNum.value = (curBuyNum / (float)maxBuyNum);
        if (price)
        {
            price.text = (this.nprice * curBuyNum).ToString();
        }
        if (BuyNum)
        {
            BuyNum.text = curBuyNum.ToString();
        }
    }

    public void OnBtnAddNum()
    {
        // The flag brackets the update so that a slider callback fired by the new slider value is
        // not turned back into a count.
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
            return;
        // The slider position is scaled and truncated; for example, 0.25 with a cap of 10 gives 2,
        // and results below 1 are raised to 1 by OnChangeBuyNum.
        this.OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
    }
}
