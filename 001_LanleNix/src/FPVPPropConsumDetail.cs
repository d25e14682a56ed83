/*
 * Shows a popup with the details of one shop item. Show stores the item and its display settings,
 * then either hides the popup when the item has expired or its limit is used up, or fills in the
 * name, description, price, icon, quality sprites and currency icon. The purchase cap is reset in
 * ShowBaseInfo and then narrowed by CheckIsRemove and SetCommInfo. The add, subtract and slider
 * handlers all pass through OnChangeBuyNum, which keeps the quantity between 1 and the cap. The
 * buy button sends the id, unit price, price type and quantity that SetCommInfo captured.
 */
using System;
using UnityEngine;
using tdrStruct;

public class FPVPPropConsumDetail : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel desc;
    public UILabel price;
    public UITexture icon;
    public UITexture iconFrag;
    public UITexture iconMat;
    public UISprite priceIcon;
    public GameObject btnBuy;
    public GameObject btnClose;

    public UISprite qualityLine;
    public UISprite qualityAngle;
    public UISprite fragSprite;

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
    /// Item set by Show. SetCommInfo reads its cfg, idip or dailyCfg record, depending on showType
    /// and on whether idip is present.
    /// </summary>
    FShopItemInfo info;
    /// <summary>
    /// id, iPrice, shopType and priceType are copied from the record SetCommInfo picks, and
    /// OnBtnBuyClick sends them. If no branch matches, they keep their earlier values.
    /// </summary>
    int id;
    int iPrice;
    int showType;
    int storeType;

    sbyte shopType;
    /// <summary>
    /// Starts as the value passed to Show. SetCommInfo overwrites it from the chosen record before
    /// SetPriceType reads it.
    /// </summary>
    int priceType;
    /// <summary>
    /// True when the shown data came from the idip record. RefreshData uses it to close the popup
    /// once that record has become null.
    /// </summary>
    bool isIdip = false;
    /// <summary>
    /// While true, OnBuyNumSliderChange ignores calls, so a slider update made by the add or
    /// subtract buttons is not turned back into a quantity from the slider position.
    /// </summary>
    bool isOnAddOrSub = false;

    int curBuyNum = 1;                // 当前购买数量
    /// <summary>
    /// Purchase cap. A value of 0 or below blocks quantity changes in OnChangeBuyNum.
    /// </summary>
    int maxBuyNum = 1;

    void Awake()
    {
        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;        
    }

    /// <summary>
    /// Each newly shown item starts at a quantity of 1. Any cap CheckIsRemove sets here is reset
    /// and computed again inside ShowBaseInfo.
    /// </summary>
    public void Show(FShopItemInfo info, int showType, int storeType, int priceType)
    {
        gameObject.SetActive(true);

        this.info = info;
        this.showType = showType;
        this.storeType = storeType;
        this.priceType = priceType;
        curBuyNum = 1;

        if (CheckIsRemove() == true)
        {
            gameObject.SetActive(false);
        }
        else
        {
            ShowBaseInfo();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnBtnBuyClick(GameObject btn)
    {
        // showType 1 sends the request with storeType. showType 2 first checks level and VIP
        // against the idip record, then sends the request with shopType. Any other showType does
        // nothing.
        if (showType == 1)
        {
            FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(id, iPrice, storeType, priceType, curBuyNum);
        }
        else if (showType == 2)
        {
            if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true)) return;

            FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, iPrice, (sbyte)priceType, curBuyNum, 0);
        }
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked, so clicking the popup itself
    /// also closes it.
    /// </summary>
    void OnClick()
    {
        Hide();
    }

    /// <summary>
    /// Does nothing while the popup is hidden. If an idip item loses its idip record, SetCommInfo
    /// would fall back to the cfg branch, so the popup closes instead.
    /// </summary>
    public void RefreshData()
    {
        if (!gameObject.activeSelf)
            return;

        if (info == null || (info.idip == null && isIdip))
        {
            gameObject.SetActive(false);
            return;
        }
        else if (CheckIsRemove() == true)
        {
            gameObject.SetActive(false);
        }
        else
        {
            ShowBaseInfo();
        }
    }

    void ShowBaseInfo()
    {
        // The default cap is set before CheckIsRemove and SetCommInfo, which may replace it. For
        // showType 1 it becomes the daily remainder, e.g. limit 10 with 4 bought gives 6.
        maxBuyNum = 50;
        CheckIsRemove();

        SetCommInfo();

        // Runs after SetCommInfo, so it uses the price type of the chosen record.
        SetPriceType(priceType);

        // Re-applying the current quantity clamps it to the new cap and refreshes the slider and
        // total. For example, 8 chosen with a new cap of 6 becomes 6.
        OnChangeBuyNum(curBuyNum);
    }

    /// <summary>
    /// All five currency sprites are hidden first, so at most one shows. An unknown type leaves all
    /// of them hidden.
    /// </summary>
    void SetPriceType(int type)
    {
        priceTypePVP.gameObject.SetActive(false);
        priceTypeChlg.gameObject.SetActive(false);
        priceTypeGuild.gameObject.SetActive(false);
        priceTypeGold.gameObject.SetActive(false);
        priceTypeDiamond.gameObject.SetActive(false);
        if (type == (int)PriceType.PVP_Price_Type)
        {
            priceTypePVP.gameObject.SetActive(true);
        }
        else if (type == (int)PriceType.PVP_ChallengeCoin_Type)
        {
            priceTypeChlg.gameObject.SetActive(true);
        }
        else if (type == (int)PriceType.PVP_GuildCoin_Type)
        {
            priceTypeGuild.gameObject.SetActive(true);
        }
        else if (type == (int)PriceType.GoldPrice)
        {
            priceTypeGold.gameObject.SetActive(true);
        }
        else if (type == (int)PriceType.DiamondPrice)
        {
            priceTypeDiamond.gameObject.SetActive(true);
        }

    }
    void SetCommInfo()
    {
        SetBuyVipAndLevelLimitDesc(info.idip);

        isIdip = false;
        // Runs the body exactly once. Nothing inside breaks out of it.
        do
        {
            if (showType == 2)
            {
                if (info.cfg != null && info.idip == null)
                {
                    // NGUI's [-] markup closes any colour tag before the bracketed name.
                    nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
                    if (info.res != null && desc)
                    {
                        desc.text = FTableMgr.Instance.GetPopMsgStr((int)DescType.DESC_SHOP_COMM) + "：" + FTableMgr.BytesToString(ref info.res.szDescription);
                    }

                    iPrice = info.cfg.iPrice;
                    price.text = iPrice.ToString();
                    id = info.cfg.iID;
                    shopType = info.cfg.chShopType;
                    priceType = info.cfg.chPriceType;
                }
                else if (info.idip != null)
                {
                    isIdip = true;
                    nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";

                    if (info.res != null && desc)
                    {
                        desc.text = FTableMgr.Instance.GetPopMsgStr((int)DescType.DESC_SHOP_COMM) + "：" + FTableMgr.BytesToString(ref info.res.szDescription);
                    }

                    // Idip items charge their discounted price.
                    iPrice = info.idip.iDiscountPrice;
                    price.text = iPrice.ToString();
                    id = info.idip.iID;
                    shopType = info.idip.chShopType;
                    priceType = info.idip.chPriceType;
                    
                }

            }
            else if (showType == 1)
            {
                if (info.dailyCfg != null)
                {
                    nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.dailyCfg.szName) + " ]";
                    desc.text = FTableMgr.Instance.GetPopMsgStr((int)DescType.DESC_SHOP_COMM) + "：" + FTableMgr.BytesToString(ref info.dailyCfg.szDesc);
                    iPrice = info.dailyCfg.iPrice;
                    price.text = iPrice.ToString();
                    id = info.dailyCfg.iID;
                    shopType = info.dailyCfg.chShopType;
                    priceType = info.dailyCfg.chPriceType;

                    // The remainder can be 0 or negative. OnChangeBuyNum then leaves the quantity
                    // unchanged.
                    maxBuyNum = info.dailyCfg.iBuyCountLimit - info.dailyCfg.iBuyCount;
                }
            }//end of showType == 1
        } while (false);

        // Whenever res exists, the description is rewritten from it after the branches. For
        // showType 1 this replaces the dailyCfg description.
        if (info.res != null && desc)
        {
            desc.text = FTableMgr.Instance.GetPopMsgStr((int)DescType.DESC_SHOP_COMM) + "：" + FTableMgr.BytesToString(ref info.res.szDescription);
        }
        // The icon step runs only if all three textures are assigned. The quality sprites below
        // are set either way.
        if (icon != null && iconFrag != null && iconMat != null)
        {
            // Weapon-compose items show the fragment texture with the fragSprite overlay, looked
            // up by the res compose id in the weapon type table. Materials show the small icon,
            // and everything else shows the large icon.
            if (shopType == (sbyte)ShopType.SHOPTYPE_WEAPON_COMPOSE)
            {
                icon.gameObject.SetActive(false);
                iconFrag.gameObject.SetActive(true);
                iconMat.gameObject.SetActive(false);
                fragSprite.gameObject.SetActive(true);

                //目前只有枪械碎片
                tdrStruct.ResWeaponType tableItem = FTableMgr.Instance.weaponTypeTable.FindRecord(info.res.iComposeID);
                if (tableItem == null)
                {
                    iconFrag.gameObject.SetActive(false);
                    // Returning here also skips the quality sprite update at the end.
                    return;
                }
                else
                {
                    String iconPath2 = FTableMgr.BytesToString(ref tableItem.stWeaponIconPath.szItemIconPath2);
                    FResourceMgr.Instance.LoadTexture(iconFrag, iconPath2);
                }

            }
            else if (shopType == (sbyte)ShopType.SHOPTYPE_MATERIAL)  // 材料
            {
                icon.gameObject.SetActive(false);
                iconFrag.gameObject.SetActive(false);
                iconMat.gameObject.SetActive(true);
                fragSprite.gameObject.SetActive(false);

                string path = FTableMgr.BytesToString(ref info.res.szSmallIconPath);
                if (!string.IsNullOrEmpty(path))
                {
                    FResourceMgr.Instance.LoadTexture(iconMat, path);
                }
                else
                {
                    // An empty path hides the texture rather than loading nothing into it.
                    iconMat.gameObject.SetActive(false);
                }
            }
            else
            {
                icon.gameObject.SetActive(true);
                iconFrag.gameObject.SetActive(false);
                iconMat.gameObject.SetActive(false);
                fragSprite.gameObject.SetActive(false);

                if (!string.IsNullOrEmpty(FTableMgr.BytesToString(ref info.res.szLargeIconPath)))
                {
                    FResourceMgr.Instance.LoadTexture(icon, FTableMgr.BytesToString(ref info.res.szLargeIconPath));
                }
                else
                {
                    icon.gameObject.SetActive(false);
                }

            }
        }


        if (info.res != null)
        {
            // Line and corner sprites are chosen by the resource colour. The corner sprite is
            // optional.
            qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(info.res.iColor);
            if (qualityAngle != null)
            {
                qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(info.res.iColor);
            }
        }
    }

    /// <summary>
    /// Returns true when the idip entry has expired or its limit is used up. For the three limit
    /// types it also sets maxBuyNum. Items without an idip record, and other chType values, return
    /// false and leave the cap unchanged.
    /// </summary>
    bool CheckIsRemove()
    {
        bool isRemove = false;

        if (info == null)
            return isRemove;

        if (info.idip == null)
            return isRemove;
      

        // A dwTimeEnd of 0 skips the time check.
        if (info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }

        switch (info.idip.chType)
        {
            // This type checks both the shared stock and the personal count. The cap is the
            // personal remainder within the stock left, e.g. 5 allowed with 2 bought gives 3.
            case (sbyte)IdipShopType.IDIPSHOP_TYPE_LIMIT_All:
                {
                    if (info.idip.iLimitCount <= 0)
                    {
                        return true;
                    }

                    int personalCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                    if (info.idip.iIndividualLimitCount - personalCount <= 0)
                    {
                        return true;
                    }
                    else             // 可以购买
                    {
                        this.maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - personalCount);
                    }
                }
                break;
            // Counts only shared stock, so the cap is the remaining stock. For example, an
            // iLimitCount of 20 gives a cap of 20.
            case (sbyte)IdipShopType.IDIPSHOP_TYPE_LIMIT:   // all
                {
                    if (info.idip.iLimitCount <= 0) // 达到所有人限购数量
                    {
                        return true;
                    }
                    else
                    {
                        maxBuyNum = info.idip.iLimitCount;
                    }
                }
                break;
            case (sbyte)IdipShopType.IDIPSHOP_TYPE_LIMIT_Person:  // person
                {
                    // Counts only the personal limit. For example, an individual limit of 3 with 1
                    // bought gives a cap of 2.
                    int curCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                    // 达到个人限购数量
                    if (info.idip.iIndividualLimitCount - curCount <= 0)
                    {
                        return true;
                    }
                    else
                    {
                        maxBuyNum = info.idip.iIndividualLimitCount - curCount;
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Only greys out the button. Clicking still reaches OnBtnBuyClick, which checks again for
    /// showType 2. Items without an idip record always get a white button.
    /// </summary>
    void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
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
    /// Clamps the quantity to the range 1 to maxBuyNum, then updates the slider, total price and
    /// count label. For example, with a cap of 6 a request for 9 becomes 6, the slider goes to 1.0
    /// and the price shows iPrice × 6. With a cap of 0 or below, curBuyNum and the labels are left
    /// unchanged.
    /// </summary>
    void OnChangeBuyNum(int curNum)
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

        // The slider shows the quantity as a fraction of the cap. For example, 3 of 6 gives 0.5.
        sliderNum.value = curBuyNum / (float)maxBuyNum;

        if (price)
        {
            price.text = (iPrice * curBuyNum).ToString();
        }
        if (BuyNum)
        {
            BuyNum.text = curBuyNum.ToString();
        }
    }

    public void OnBtnAddNum()
    {
        // The flag is raised only for the duration of the call, so the slider handler ignores the
        // update it triggers.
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

        // The cast truncates. For example, 0.99 × 6 gives 5, and a value near 0 gives 0, which
        // OnChangeBuyNum raises to 1.
        OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
    }
}
