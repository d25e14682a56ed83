/*
 * Shows the detail panel for a role item in the prop lease shop, with a quantity that can be
 * chosen. On the first Show, Init checks that the inspector arrays are long enough, builds a
 * level-1 detail template and binds the buy and close buttons. Show then resets the quantity to 1
 * and the cap to 50. Unless CheckIsRemove reports the item expired or sold out, ShowBaseInfo fills
 * the view and the panel is activated. CheckIsRemove may lower maxBuyNum for idip items, and
 * SetCommInfo sets it for daily items, before OnChangeBuyNum clamps the quantity. The +/- buttons
 * and the slider all go through OnChangeBuyNum.
 */
using UnityEngine;

/// <summary>
/// PVP道具租赁商店角色详情界面
/// </summary>
public class FPVPPropRoleDetail : MonoBehaviour {

    public UILabel   nameLabel;           //佣兵名称
    public UILabel   desc;                //佣兵特色
    public UILabel   price;               //佣兵价格
    public UITexture icon;                //佣兵图标
    public UISprite  priceIcon;           //价格图标
    public UILabel   skillDesc;           //技能描述
    public UISprite  skillIcon;           //技能图标
    public UISprite[]  baseSteps;           //基础等阶
    public UISprite[]  maxSteps;            //最高等阶
    public GameObject   btnBuy;             //购买按钮
    public GameObject   btnClose;           //关闭按钮

    public UILabel[] propteryName;          //属性名称
    public UILabel[] baseValue;             //基础属性值
    public UILabel[] maxValue;              //最高属性值
    public UISprite qualityLine;            //品阶条

    public UISprite qualityLineAngle;       //品阶条斜角

    /// <summary>
    /// Indexed by the flag from GetWeaponQualtiyFlagInfo. QualtiyIconMask is indexed by the same
    /// flag, so it needs at least as many entries.
    /// </summary>
    [Tooltip("品阶图名")]
    public string[]  QualtiyIcon;

    [Tooltip("品阶灰图名")]
    public string[]  QualtiyIconMask;


    [Tooltip("品阶条图名")]
    public string[]  QualityLine;

    [Tooltip("品阶条角图名")]
    public string[]  QualityLineAngle;

    public UISprite priceTypePVP;

    public UISprite priceTypeChlg;

    public UISprite priceTypeGuild;

    public UISprite priceTypeGold;

    public UISprite priceTypeDiamond;


    [Tooltip("购买数量")]
    public UILabel BuyNum;

    [Tooltip("数量滑动条")]
    public UISlider sliderNum;

    /// <summary>
    /// Becomes true only after Init succeeds. A failed Init leaves it false, so the next Show tries
    /// again.
    /// </summary>
    private bool isInit;

    private FShopItemInfo info;

    /// <summary>
    /// Both ids are reset by Show and filled by SetCommInfo. resID keys the role table and the
    /// icon; revID keys the revision table that can override the base quality.
    /// </summary>
    private int resID;
    private int revID;
    /// <summary>
    /// Both objects are created once in Init. ShowPropertyInfo reuses them and rewrites the level,
    /// quality and res id of detail on every call.
    /// </summary>
    private FTempLansquenetData proterty;
    private protocol.LansquenetDetail detail;
    private int id;         //购买商品id
    private int iPrice;     //单价
    private int showType;     //界面显示类型
    private int storeType;
    private System.SByte shopType;
    private int priceType = 0;
    /// <summary>
    /// Records that the shown data came from idip, so RefreshData can hide the panel if that entry
    /// later disappears.
    /// </summary>
    private bool isIdip;
    /// <summary>
    /// Set only while a +/- button changes the quantity, so that OnBuyNumSliderChange does not also
    /// apply the slider value.
    /// </summary>
    private bool isOnAddOrSub = false;          // 是否是加减按钮点击

    private int curBuyNum = 1;
    private int maxBuyNum = 1;
    /// <summary>
    /// Unloads the icon texture and clears the reference to it.
    /// </summary>
    void OnDestroy()
    {
        Resources.UnloadAsset(icon.mainTexture);
        icon.mainTexture = null;
    }

    /// <summary>
    /// Needs 8 name, base and max labels (battle power plus 7 attributes) and 5 step sprites. Any
    /// shorter or missing array is logged and fails, and Show then returns without showing. The
    /// button listeners are bound here only once.
    /// </summary>
    bool Init()
    {
        if (propteryName == null || (propteryName.Length<8))
        {
            FDebug.Log("propteryName is error!!");
            return false;
        }

        if (baseValue == null || (baseValue.Length < 8))
        {
            FDebug.Log("baseValue is error!!");
            return false;
        }

        if (maxValue == null || (maxValue.Length < 8))
        {
            FDebug.Log("maxValue is error!!");
            return false;
        }

        if (baseSteps == null || (baseSteps.Length < 5))
        {
            FDebug.Log("baseSteps is error!!");
            return false;
        }

        if (maxSteps == null || (maxSteps.Length < 5))
        {
            FDebug.Log("maxSteps is error!!");
            return false;
        }

        proterty = new FTempLansquenetData();
        detail = new protocol.LansquenetDetail();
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
        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        return true;
    }

    public void Show(FShopItemInfo info,int showType,int storeType,int priceType)
    {
        // The default cap of 50 holds unless CheckIsRemove or SetCommInfo lowers it.
        maxBuyNum = 50;
        if (!isInit)
        {
            if (!Init())
            {
                return;
            }
            isInit = true;
        }

        resID = 0;
        revID = 0;
        this.info = info;
        this.showType = showType;
        this.storeType = storeType;
        this.priceType = priceType;
        curBuyNum = 1;
        // A removed item returns here without calling SetActive, so the panel's current active
        // state is left unchanged.
        if (CheckIsRemove())
        {
            return;
        }
        ShowBaseInfo();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshShowData()
    {

    }

    /// <summary>
    /// Sends the id, unit price and shop type captured by SetCommInfo, together with the chosen
    /// quantity. showType 1 uses the daily buy request with storeType; showType 2 first requires
    /// the level and VIP check to pass.
    /// </summary>
    void OnBtnBuyClick(GameObject btn)
    {
        if (showType == 1)
        {
            FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(id,iPrice,storeType,priceType,curBuyNum);
        }
        else if (showType == 2)
        {
            if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
            {
                return;
            }
            FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, iPrice, (System.SByte)priceType,curBuyNum);
        }
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    /// <summary>
    /// NGUI sends OnClick to the clicked collider's object, so a click on the panel closes it.
    /// </summary>
    void OnClick()
    {
        Hide();
    }

    /// <summary>
    /// Unlike Show, this re-renders the view while keeping curBuyNum, which OnChangeBuyNum then
    /// clamps again to the possibly lower maxBuyNum. cfg items that never had an idip entry are not
    /// hidden here.
    /// </summary>
    public void RefreshData()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (info == null || (info.idip == null && isIdip))
        {
            gameObject.SetActive(false);
            return;
        }
        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }
        ShowBaseInfo();
    }

    /// <summary>
    /// SetCommInfo must run first, because it sets priceType and iPrice. OnChangeBuyNum then
    /// replaces the unit price in the price label with the total for the quantity.
    /// </summary>
    private void ShowBaseInfo()
    {
        SetCommInfo();
        SetPriceType(priceType);
        OnChangeBuyNum(curBuyNum);
    }

    /// <summary>
    /// All icons are hidden before one is shown, so unknown codes leave none visible.
    /// </summary>
    private void SetPriceType(int type)
    {
        priceTypePVP.gameObject.SetActive(false);
        priceTypeChlg.gameObject.SetActive(false);
        priceTypeGuild.gameObject.SetActive(false);
        priceTypeGold.gameObject.SetActive(false);
        priceTypeDiamond.gameObject.SetActive(false);
        // 4代表是PVP
        if (type == 4)
        {
            priceTypePVP.gameObject.SetActive(true);
        }
        // 5代表是擂台
        else if (type == 5)
        {
            priceTypeChlg.gameObject.SetActive(true);
        }
        // 6代表是工会
        else if (type == 6)
        {
            priceTypeGuild.gameObject.SetActive(true);
        }
        // 1代表是金币
        else if (type == 1)
        {
            priceTypeGold.gameObject.SetActive(true);
        }
        // 2代表是钻石
        else if (type == 2)
        {
            priceTypeDiamond.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// For showType 2, cfg is used only when idip is null; otherwise idip supplies the discounted
    /// price. showType 1 reads dailyCfg and caps the quantity at limit minus bought, for example 10
    /// − 4 = 6. If the role record is missing, the method returns after the texts are set but
    /// before the icon, quality and properties are filled.
    /// </summary>
    private void SetCommInfo()
    {
        SetBuyVipAndLevelLimitDesc(info.idip);

        isIdip = false;
        if (showType == 2)
        {
            if (info.cfg != null && info.idip == null)
            {
                // In NGUI markup "[-]" closes a preceding colour tag before the bracketed name.
                nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(444) + "：" + FTableMgr.BytesToString(ref info.cfg.szDesc);
                iPrice = info.cfg.iPrice;
                price.text = iPrice.ToString();
                id = info.cfg.iID;
                shopType = info.cfg.chShopType;
                priceType = info.cfg.chPriceType;
                resID = info.cfg.astItems[0].iResID;
                revID = info.cfg.astItems[0].iRevID;
            }
            else if (info.idip != null)
            {
                isIdip = true;
                nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(444) + "：" + FTableMgr.BytesToString(ref info.idip.szDesc);
                iPrice = info.idip.iDiscountPrice;
                price.text = iPrice.ToString();
                id = info.idip.iID;
                shopType = info.idip.chShopType;
                priceType = info.idip.chPriceType;
                resID = info.idip.astItems[0].iResID;
                revID = info.idip.astItems[0].iRevID;
            }
            
        }
        else if (showType == 1)
        {
            if (info.dailyCfg != null)
            {
                nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.dailyCfg.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(444) + "：" + FTableMgr.BytesToString(ref info.dailyCfg.szDesc);
                iPrice = info.dailyCfg.iPrice;
                price.text = iPrice.ToString();
                id = info.dailyCfg.iID;
                shopType = info.dailyCfg.chShopType;
                priceType = info.dailyCfg.chPriceType;
                resID = info.dailyCfg.iResID1;
                maxBuyNum = info.dailyCfg.iBuyCountLimit - info.dailyCfg.iBuyCount;
            }
            
        }
        // When res is present, its description replaces the description set above.
        if (info.res != null)
        {
            skillDesc.text = FTableMgr.Instance.GetPopMsgStr(444) + "：" + FTableMgr.BytesToString(ref info.res.szDescription);
        }
        tdrStruct.ResLansquenetBase resLansquenet = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resID);
        if (resLansquenet == null)
        {
            return;
        }

        //角色图标
        if (icon != null)
        {
            FUICommon.SetMainRoleIcon(resID, icon);   
        }
        
        tdrStruct.ResItemRevInfo itemRevInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        int baseQuality = 0;
        // The revision table's quality takes precedence, and the role's initial quality is the
        // fallback.
        if (itemRevInfo != null)
        {
            baseQuality = itemRevInfo.iQuality;
        }
        else
        {
            baseQuality = resLansquenet.iInitQuality;
        }
        int colorinfex = StorageModule.Instance.GetColorIndexByQuality(baseQuality);
        // Base steps keep their unfilled slots visible as grey masks, while max steps hide them
        // (mask false).
        SetQuality(baseQuality, baseSteps);
        SetQuality(resLansquenet.iMaxQuality, maxSteps, false);

        //品阶条图片
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(colorinfex);
        if (qualityLineAngle != null)
        {
            qualityLineAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(colorinfex);
        }
        ShowPropertyInfo(baseQuality, resLansquenet.iMaxQuality);
    }

    /// <summary>
    /// A negative quality, or a flag past the end of QualtiyIcon, leaves the steps untouched.
    /// Otherwise the first num steps get the tier icon and the rest get the mask sprite.
    /// </summary>
    private void SetQuality(int quality, UISprite[] steps,bool mask = true)
    {
        if (quality < 0)
        {
            return;
        }
        int flag = 0, num = 0;
        GetWeaponQualtiyFlagInfo(quality, out flag, out num);
        if (flag >= QualtiyIcon.Length)
        {
            return;
        }
        for (int i = 0; i < steps.Length; i++)
        {
            if (i < num)
            {
                steps[i].spriteName = QualtiyIcon[flag];
                steps[i].gameObject.SetActive(true);
            }
            else
            {
                steps[i].spriteName = QualtiyIconMask[flag];
                steps[i].gameObject.SetActive(mask);
            }
        }
    }

    /// <summary>
    /// Converts a quality into a tier and a filled-step count. For example, quality 7 gives flag 1
    /// and num 2, and quality 10 gives flag 1 and num 5. Multiples of 5 fill all five steps of the
    /// lower tier, and quality 0 is clamped to flag 0 with num 5.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
    {
        if (quality % 5 == 0)
        {
            flag = quality / 5 - 1;
            num = 5;
            if (flag < 0)
            {
                flag = 0;
            }
        }
        else
        {
            flag = quality / 5;
            num = quality % 5;
        }
    }

    /// <summary>
    /// Row 0 shows battle power and rows 1 to 7 show attribute indices 0, 1, 2, 3, 6, 7 and 8. A
    /// name label is written only when the message text exists. Base values come from the template
    /// at level 1 and the base quality; max values come from GetMaxData.
    /// </summary>
    private void ShowPropertyInfo(int baseQuality, int maxQuality)
    {
        int[] showProetery = new int[]{
            0,1,2,3,6,7,8};     //显示属性数组
        propteryName[0].text = FTableMgr.Instance.GetPopMsgStr(131) + ":";
        for (int i = 0; i < showProetery.Length; i++)
        {
            int idx = FUIActorUtil.AttrDescList[showProetery[i]];
            if (FTableMgr.Instance.GetPopMsgStr(idx) != null && propteryName[i + 1] != null)
            {
                propteryName[i + 1].text = FTableMgr.Instance.GetPopMsgStr(idx);
            }
        }

        detail.wLevel = 1;
        detail.bQuality = (byte)baseQuality;
        // The id comes from res when it is set, otherwise from resID.
        detail.iResId = info.res != null ? info.res.iItemResId : resID;
        proterty.Init(detail);
        baseValue[0].text = proterty.attrCalculator.BattlePower.ToString();
        for (int i = 0; i < showProetery.Length; i++)
        {
            if (baseValue[i + 1] != null)
            {
                baseValue[i + 1].text = FUIActorUtil.Instance.GetActorValueDescByindex(proterty.attrCalculator, showProetery[i]);
            }
        }

        FTempLansquenetData leansque = proterty.GetMaxData();
        maxValue[0].text = leansque.attrCalculator.BattlePower.ToString();
        for (int i = 0; i < showProetery.Length; i++)
        {
            if (maxValue[i + 1] != null)
            {
                maxValue[i + 1].text = FUIActorUtil.Instance.GetActorValueDescByindex(leansque.attrCalculator, showProetery[i]);
            }
        }
    }

    /// <summary>
    /// Uses the same removal rules as the weapon panel. It also sets maxBuyNum for idip items.
    /// Non-idip items return false and leave the cap alone.
    /// </summary>
    private bool CheckIsRemove()
    {
        if (info == null)
        {
            return false;
        }
        if (info.idip == null)
        {
            return false;
        }
        if (info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }
        switch (info.idip.chType)
        {
            case (sbyte)EStoreItemType.ForeverLimitCount:
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }
                int curBuyCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if (info.idip.iIndividualLimitCount - curBuyCount <= 0)
                {
                    return true;
                }
                // Besides deciding removal, this sets maxBuyNum to the purchases still allowed
                // within the stock left, e.g. a personal limit of 5 with 2 bought gives 3.
                maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - curBuyCount);
                break;
            case (sbyte)EStoreItemType.UnLimit:
                if (info.idip.iLimitCount <= 0)
                {
                    return true;
                }
                // The cap for UnLimit items is the remaining stock.
                maxBuyNum = info.idip.iLimitCount;
                break;
            case (sbyte)EStoreItemType.OnceLimitCount:
                int curCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                if (info.idip.iIndividualLimitCount - curCount <= 0)
                {
                    return true;
                }
                // The cap is the personal purchases still allowed. For example, a limit of 3 with
                // 1 bought gives 2.
                maxBuyNum = info.idip.iIndividualLimitCount - curCount;
                break;
        }
        return false;
    }

    //设置购买权限
    private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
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
    /// 改变选择数量（包括滑动条数值更改及按钮修改）
    /// </summary>
    /// <param name="curNum">当前的值</param>
    private void OnChangeBuyNum(int curNum)
    {
        if (maxBuyNum <= 0)
        {
            sliderNum.value = 0;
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
        sliderNum.value = 1.0f * curBuyNum / maxBuyNum;
        if (price)
        {
            price.text = (iPrice * curBuyNum).ToString();
        }
        if (BuyNum)
        {
            BuyNum.text = curBuyNum.ToString();
        }
    }

    /// <summary>
    /// 加数量按钮点击
    /// </summary>
    public void OnBtnAddNum()
    {
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum + 1);
        isOnAddOrSub = false;
    }

    /// <summary>
    /// 减数量按钮点击
    /// </summary>
    public void OnBtnSubNum()
    {
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum - 1);
        isOnAddOrSub = false;
    }

    /// <summary>
    /// 数量滑动条修改
    /// </summary>
    public void OnBuyNumSliderChange()
    {
        if (isOnAddOrSub)
        {
            return;
        }
        OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
    }
}
