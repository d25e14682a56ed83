/*
 * Drives the lottery panel, which offers five draw types, each addressed by an index constant into
 * the parallel lotteryType, price and free arrays. SetLotteryPartList reads the lottery manager's
 * data and config, fills each part's price, discount and free state, and records that price in
 * price, free and the manager's lastLotPrice. A click handler runs CheckIsLotteryEnable first,
 * which debounces clicks, checks the player can pay and stores the chosen type before the manager
 * request is sent. The big-R column is shown or hidden by VIP gates through coroutines that
 * re-enable the item list one frame later, and Update redraws per-type countdown timers every
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using protocol;
using tsf4g_tdr_csharp;
using tdrStruct;

public class FLotteryView : MonoBehaviour 
{
    //金币单抽
    public const int GoldOne = 0;
    //金币10连抽
    public const int GoldTen = 1;
    //钻石单抽
    public const int GemOne = 2;
    //钻石10连抽
    public const int GemTen = 3;
    //大R钻石单抽
    public const int BigRGemOne = 4;

    /// <summary>
    /// Indexed by GoldOne..BigRGemOne; Awake and RefreshShowBigRLottery index it directly, so the
    /// inspector order must match those constants.
    /// </summary>
    public FLotteryType[] lotteryType;
    public UITexture adGlod;
    public UITexture adDiamond;
    public GameObject idipGoldEffect;
    public GameObject idipGemEffect;
    public UIGrid idipGemGrid;
    public UIGrid idipGoldGrid;
    public UIWidget Layout;
    public Transform ItemsStartTrans;
    public List<FUIItem> BigRHotItems;
    public GameObject BigRLotteryLock;

    /// <summary>
    /// Set by Show and cleared by Hide; RefreshShowData only reactivates the panel while this is
    /// true.
    /// </summary>
    private bool isShow = false;

    /// <summary>
    /// Debounce flag: set by CheckIsClicked and cleared one second later by OnClickCoolTimer.
    /// </summary>
    private bool isClick = false;

    /// <summary>
    /// Last type that passed CheckIsLotteryEnable; SetLotteryPartList reuses it to refresh the
    /// award panel's repeat-draw part.
    /// </summary>
    private int curType = GoldOne;

    /// <summary>
    /// Effective price per type after discounts, filled by SetLotteryPart. CheckIsLotteryEnable
    /// charges this value, and it is ignored whenever the matching free entry is true.
    /// </summary>
    private UInt32[] price = new UInt32[5];
    private bool[] free = new bool[5];


	void Awake () 
    {
        // Each button is bound by its fixed index, so lotteryType needs at least five entries or
        // Awake throws.
        UIEventListener.Get(lotteryType[GoldOne].btnGet).onClick = OnBtnGetGoldOneClick;
        UIEventListener.Get(lotteryType[GoldTen].btnGet).onClick = OnBtnGetGoldTenClick;
        UIEventListener.Get(lotteryType[GemOne].btnGet).onClick = OnBtnGetDiamondOneClick;
        UIEventListener.Get(lotteryType[GemTen].btnGet).onClick = OnBtnGetDiamondTenClick;
        UIEventListener.Get(lotteryType[BigRGemOne].btnGet).onClick = OnBigRLotteryBtnClicked;

        // Price, discount and description widgets stay hidden until SetLotteryPart fills them;
        // idipDisCount is optional on a part and is null-checked.
        for(int i = 0; i<lotteryType.Length; i++)
        {
            lotteryType[i].imgPriceOff.gameObject.SetActive(false);
            lotteryType[i].imgPrice.gameObject.SetActive(false);
            lotteryType[i].labDesc.gameObject.SetActive(false);
            if (lotteryType[i].idipDisCount)
            {
                lotteryType[i].idipDisCount.SetActive(false);
            }
        }
        idipGoldEffect.SetActive(false);
        idipGemEffect.SetActive(false);
        // Hide also calls popUIMgr.Enable, so the panel starts inactive.
        Hide();
	}

    void OnDestroy()
    {
        // Both advertisement textures are unloaded and the references cleared when the view is
        // destroyed.
        Resources.UnloadAsset(adGlod.mainTexture);
        adGlod.mainTexture = null;
        
        Resources.UnloadAsset(adDiamond.mainTexture);
        adDiamond.mainTexture = null;
    }

	void Update () 
    {
        for (int i = 0; i < lotteryType.Length; i++)
        {
            // Stops at whichever of lotteryType or lotTimer is shorter, so neither array is read
            // past its end.
            if (i == FGameRoot.Instance.lotteryMgr.lotTimer.Count())
            {
                break;
            }
            if (FGameRoot.Instance.lotteryMgr.lotTimer[i] > 0)
            {
                // Redraws the countdown every frame while the timer is positive; for example, 3725
                // seconds is shown as 01:02:05.
                lotteryType[i].labDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(499), GetTimerDesc(FGameRoot.Instance.lotteryMgr.lotTimer[i]));
            }
        }
	}

    void OnEnable()
    {
        
    }

    public void Show()
    {
        isShow = true;
        isClick = false;
        // Without a loaded config the panel stays as it is and no advertisement is loaded;
        // RefreshShowBigRLottery then returns early for the same reason.
        if (FGameRoot.Instance.lotteryMgr.lotteryInfo.cfg != null)
        {
            this.gameObject.SetActive(true);

            SetLotteryGoldAD();
            SetLotteryDiamondAD();
        }

        RefreshShowBigRLottery();
    }

    /// <summary>
    /// Three gates in order: the global disable flag, then the show-VIP-level record, which hides
    /// the column if it is missing or above the player's level. Otherwise the column is shown, and
    /// its button is locked only when the player is below ExpensiveLotteryVipLevel.
    /// </summary>
    public void RefreshShowBigRLottery()
    {
        if (FGameRoot.Instance.lotteryMgr.lotteryInfo.cfg == null)
        {
            return;
        }

        if(FGlobalMiscData.Instance.IsDisableExpensiveLottery)
        {
            FFileLogger.Log("FLotteryView::RefreshShowBigRLottery\tFGlobalMiscData.Instance.IsDisableExpensiveLottery");
            StartCoroutine(DelayHideBigRLottery());
            return;
        }

        tdrStruct.ResGlobalCfg ExpensiveLotteryShowVipLevel = FTableMgr.Instance.globalCfg.FindRecord((int)GlobalIdType.LotteryUIShowVipLevel);
        if (null == ExpensiveLotteryShowVipLevel || ExpensiveLotteryShowVipLevel.iValue > FGlobalPlayerData.Instance.VipLevel)
        {
            StartCoroutine(DelayHideBigRLottery());
            return;
        }
        
        tdrStruct.ResGlobalCfg ExpensiveLotteryVipLevel = FTableMgr.Instance.globalCfg.FindRecord((int)GlobalIdType.ExpensiveLotteryVipLevel);
        bool isVipLevelEnough = FGlobalPlayerData.Instance.VipLevel >= ExpensiveLotteryVipLevel.iValue;

        // The collider, the lock overlay and UIButton.isEnabled are all driven by the same flag,
        // so a locked button neither takes clicks nor looks active.
        lotteryType[BigRGemOne].btnGet.collider.enabled = isVipLevelEnough;
        BigRLotteryLock.SetActive(!isVipLevelEnough);

        UIButton btnget = lotteryType[BigRGemOne].btnGet.GetComponent<UIButton>();
        if (null != btnget)
        {
            btnget.isEnabled = isVipLevelEnough;
        }

        ShowBigRLottery();
    }

    /// <summary>
    /// The item list is deactivated while the pivot and x position change and only reactivated at
    /// the end of the frame; DelayShowBigRLottery mirrors this with the left pivot and the column
    /// turned back on.
    /// </summary>
    IEnumerator DelayHideBigRLottery()
    {
        ResetScrollViewPosition();
        ItemsStartTrans.gameObject.SetActive(false);
        lotteryType[BigRGemOne].transform.parent.gameObject.SetActive(false);
        Layout.pivot = UIWidget.Pivot.Center;
        // The y and z values are kept from the current localPosition.
        ItemsStartTrans.localPosition = new Vector3(0, ItemsStartTrans.localPosition.y, ItemsStartTrans.localPosition.z);
        yield return new WaitForEndOfFrame();
        ItemsStartTrans.gameObject.SetActive(true);
    }

    IEnumerator DelayShowBigRLottery()
    {
        ResetScrollViewPosition();
        ItemsStartTrans.gameObject.SetActive(false);
        // Shifts the item list along x when the big-R column becomes visible; y and z are kept.
        ItemsStartTrans.localPosition = new Vector3(721, ItemsStartTrans.localPosition.y, ItemsStartTrans.localPosition.z);
        Layout.pivot = UIWidget.Pivot.Left;
        lotteryType[BigRGemOne].transform.parent.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        ItemsStartTrans.gameObject.SetActive(true);
    }

    public void Hide()
    {
        isShow = false;
        isClick = false;
        this.gameObject.SetActive(false);
        FGameRoot.Instance.popUIMgr.Enable();
    }

    public void RefreshShowData()
    {
        if (isShow)
        {
            this.gameObject.SetActive(true);
        }
        SetLotteryPartList();
    }

    void OnReturn()
    {
        FFEStateManager.Instance.ExitState(null, null);
    }

    /// <summary>
    /// The coroutine only starts when the column's parent panel is inactive, so repeated refreshes
    /// do not replay the layout switch; goods are refreshed either way.
    /// </summary>
    private void ShowBigRLottery()
    {
        if (BigRGemOne >= lotteryType.Count())
        {
            FFileLogger.LogError("FLotteryView::ShowBigRLottery\tnot found BigRGemOne item");
            return;
        }
        GameObject hotItemPanel = lotteryType[BigRGemOne].transform.parent.gameObject;
        if (!hotItemPanel.activeSelf)
        {
            StartCoroutine(DelayShowBigRLottery());
        }

        RefreshBigRLottery();
    }

    void ResetScrollViewPosition()
    {
        UIScrollView svScrollView = ItemsStartTrans.GetComponent<UIScrollView>();
        if (null != svScrollView)
        {
            svScrollView.ResetPosition();
         }
     }

    private void RefreshBigRLottery()
    {
        LotteryCfgInfoResult CfgInfo = FGameRoot.Instance.lotteryMgr.lotteryInfo.cfg;
        // The expensive draw type's enum value is used as a 1-based position, hence index-1 below,
        // and the configured type count must reach it.
        int index = (int)tdrStruct.LotteryDrawType.LOTTERY_TYPE_EXPENSIVE;
        if (CfgInfo.iLotteryTypeNum < index)
        {
            FFileLogger.LogError("FLotteryView::RefreshBigRLottery\rserver not return LOTTERY_TYPE_EXPENSIVE goods");
            return;
        }
        LotteryCfgInfo bigRLotteryInfo = CfgInfo.astLotteryTypeList[index-1];

        GoodsNode[] bigRGoodsNodeArray = bigRLotteryInfo.stLotteryGoods.astNode;
        // Fills only as many hot-item slots as both the goods list and BigRHotItems have; extra
        // slots keep their old data.
        int minArraySize = Math.Min(bigRGoodsNodeArray.Length, BigRHotItems.Count);
        for (int i = 0; i < minArraySize; i++)
        {
            GoodsNode node = bigRGoodsNodeArray[i];
            BigRHotItems[i].SetData(node.iGoodsId, node.iRevID);
        }
    }

    void OnBtnGetGoldOneClick(GameObject btn)
    {
        if (!CheckIsLotteryEnable(GoldOne))
        {
            return;
        }
        // The gold and diamond single draws also fire a shop-operation event before the request;
        // the ten-draws and big-R draw do not.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_FINISH_SHOPSYS_OP, FTutorialWeaponSelect.ShopSysOp.TSOP_Click_GoldLottery_Once);
        FGameRoot.Instance.lotteryMgr.HandleGlodLotteryOneReq();
    }
    
    void OnBtnGetGoldTenClick(GameObject btn)
    {
        if (!CheckIsLotteryEnable(GoldTen))
        {
            return;
        }
        FGameRoot.Instance.lotteryMgr.HandleGlodLotteryTenReq();
    }
    
    void OnBtnGetDiamondOneClick(GameObject btn)
    {
        if (!CheckIsLotteryEnable(GemOne))
        {
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_FINISH_SHOPSYS_OP, FTutorialWeaponSelect.ShopSysOp.TSOP_Click_DiamondLottery_Once);

        FGameRoot.Instance.lotteryMgr.HandleDiamLotteryOneReq();
    }
    
    void OnBtnGetDiamondTenClick(GameObject btn)
    {
        if (!CheckIsLotteryEnable(GemTen))
        {
            return;
        }
        FGameRoot.Instance.lotteryMgr.HandleDiamLotteryTenReq();
    }

    public void OnBigRLotteryBtnClicked(GameObject btn)
    {
        if(!CheckIsLotteryEnable(BigRGemOne))
        {
            return;
        }
        FGameRoot.Instance.lotteryMgr.HandleBigRLotteryOneReq();
    }


    /// <summary>
    /// Order matters: the debounce runs first, then the manager's lotType and the beacon price are
    /// written before the affordability check, so a failed check still leaves them set. Gold types
    /// check gold with price type 1; every other type checks diamonds with price type 2. A free
    /// draw skips the check and reports price 0. On failure the beacon gets type + 1 as a 1-based
    /// draw number.
    /// </summary>
    public bool CheckIsLotteryEnable(int type)
    {
        if (this.CheckIsClicked())
        {
            return false;
        }

        FGameRoot.Instance.lotteryMgr.lotType = type;
        if (free[type])
        {
            FGlobalMiscData.Instance.BeaconUploadPrice = 0;
        }
        else
        {
            FGlobalMiscData.Instance.BeaconUploadPrice = (int)price[type];
        }
        if (type == GoldOne || type == GoldTen)
        {
            FGlobalMiscData.Instance.BeaconUploadPriceType = 1;
            if (!free[type] && !FGlobalPlayerData.Instance.CheckIsGoldEnough((int)price[type], true))
            {
                FGameRoot.Instance.lotteryMgr.BeaconUploadFireArms(type + 1, 0, false);
                return false;
            }
        }
        else
        {
            FGlobalMiscData.Instance.BeaconUploadPriceType = 2;
            if (!free[type] && !FGlobalPlayerData.Instance.CheckIsDiamondEnough((int)price[type], true,(int)tdrStruct.GlobalIdType.LoType_Lack_DiamondTip_2))
            {
                FGameRoot.Instance.lotteryMgr.BeaconUploadFireArms(type + 1, 0, false);
                return false;
            }
        }
        // curType and the award panel's repeat-draw part change only after the draw is accepted.
        curType = type;
        SetLotteryAgainPart(curType);
        return true;
    }

    private void SetLotteryAgainPart(int type)
    {
        // Rejects indexes past the configured parts before the array is read.
        if (type >= lotteryType.Count())
        {
            FFileLogger.LogError(string.Format("FLotteryView::SetLotteryAgainPart\ttype >= lotteryType.Count() type={0}, lotteryType.Count()={1}", type,lotteryType.Count() ));
            return;
        }
        FLotteryType cfg = lotteryType[type];
        UInt32 value = price[type];
        if (null == lotteryType)
        {
            FFileLogger.LogError(string.Format("FLotteryView::SetLotteryAgainPart\tnull == lotteryType type={0}",type));
            return;
        }
        FFrontEndHUD.Instance.LotteryAward.SetLotteryAgainPart(cfg, value, type);
    }

    /// <summary>
    /// The first call in a one-second window returns false and starts the cooldown; any further
    /// call before OnClickCoolTimer runs returns true, so the click is dropped.
    /// </summary>
    bool CheckIsClicked()
    {
        if (!isClick)
        {
            isClick = true;
            // Invoke looks up the method by this string name, so renaming OnClickCoolTimer breaks
            // the cooldown silently.
            Invoke("OnClickCoolTimer", 1f);
            return false;
        }
        else
        {
            return true;
        }
    }

    void OnClickCoolTimer()
    {
        isClick = false;
    }

    void SetLotteryPartList()
    {
        FLotteryInfo lotteryInfo = FGameRoot.Instance.lotteryMgr.lotteryInfo;
        if (null == lotteryInfo)
        {
            return;
        }
        // The data and res arrays are read with the same index, so res must be at least as long as
        // data.
        for(int i = 0; i < lotteryInfo.data.Length; i++)
        {
            SetLotteryPart(lotteryInfo.data[i], lotteryInfo.res[i], i);
        }
        // Refreshes the repeat-draw part only when the award panel exists, using the last accepted
        // type.
        if (FFrontEndHUD.Instance._lotteryAward)
        {
            SetLotteryAgainPart(curType);
        }
        idipGoldGrid.Reposition();
        idipGemGrid.Reposition();
        if (FFrontEndHUD.Instance._storeMainPanel)
        {
            FFrontEndHUD.Instance._storeMainPanel.RefreshPoiont();
        }
        
        //refresh data only when bigR panel is actived(server may return lottery bigR data while other pnael is opened)
        int bigRItemIndex = BigRGemOne;
        if( bigRItemIndex < lotteryType.Count() 
            && lotteryType[bigRItemIndex].transform.parent.gameObject.activeSelf)
        {
            RefreshBigRLottery();
        }
    }
    
    /// <summary>
    /// Rebuilds one part from scratch: widgets are reset, then price starts at cfg.dwValue and is
    /// changed in three steps. Ten-draws show a discount tag, single draws can become free through
    /// remaining counts, and non-free single draws can be halved. The final price or 0 is stored in
    /// lastLotPrice.
    /// </summary>
    void SetLotteryPart(LotteryClassNodeData info, LotteryClassNode cfg, int type)
    {
        if(null == info || null == cfg)
        {
            return;
        }
        FLotteryType part = lotteryType[type];
        part.imgPrice.gameObject.SetActive(true);
        part.imgPriceOff.gameObject.SetActive(false);
        part.labDesc.gameObject.SetActive(false);
        if (part.idipDisCount)
        {
            part.idipDisCount.SetActive(false);
        }
        if (part.free)
        {
            part.free.SetActive(false);
        }
        free[type] = false;
        price[type] = cfg.dwValue;
        if (type == GoldTen || type == GemTen)
        {
            part.imgPriceOff.gameObject.SetActive(true);
            // An active discount for type + 1 halves the price; for example, 1000 becomes 500.
            if (FGameRoot.Instance.idipActiveMgr.CheckLotteryDisCountState(type + 1))
            {
                price[type] = (UInt32)(cfg.dwValue * 0.5f);
                SetPriceOffSprite(0, part, true);
                part.idipDisCount.SetActive(true);
                if (type == GoldTen)
                {
                    idipGoldEffect.SetActive(true);
                }
                if (type == GemTen)
                {
                    idipGemEffect.SetActive(true);
                }
            }
            else
            {
                // Only GemTen with a weight from 1 to 9 and a matching multi-discount applies this
                // rescale. For example, dwValue 900 and weight 8 give 900 / 0.9 * 8 * 0.1 = 800.
                if (type == GemTen && cfg.dwWeight > 0 && cfg.dwWeight < 10 && FGameRoot.Instance.idipActiveMgr.CheckLotteryMultiDiscount((int)cfg.dwWeight))
                {
                    part.idipDisCount.SetActive(true);
                    price[type] = (UInt32)((cfg.dwValue / 0.9f) * cfg.dwWeight * 0.1f);
                }
                // Runs for both ten-draws whether or not the multi-discount applied; weight 0
                // shows 9 and weights outside 0..9 leave the label text unchanged.
                SetPriceOffSprite(cfg.dwWeight, part);
                if (type == GoldTen)
                {
                    idipGoldEffect.SetActive(false);
                }
                if (type == GemTen)
                {
                    idipGemEffect.SetActive(false);
                }
            }
        }
        // With no counted uses the computed price is shown, and the description only shows if it
        // already has text.
        if (info.iNum <= 0)
        {
            part.labPrice.text = price[type].ToString();

            if (part.labDesc.text.Length > 0)
            {
                part.labDesc.gameObject.SetActive(true);
            }
        }
        else
        {
            // In this branch the label starts at the undiscounted config value; the free cases
            // below replace it.
            part.labPrice.text = cfg.dwValue.ToString();
            // A timer of 1 or less counts as expired. GoldOne is free only while uses remain, and
            // the label shows remaining and total; GemOne is free whenever its timer has expired.
            if (FGameRoot.Instance.lotteryMgr.lotTimer[type] <= 1)
            {
                if (type == GoldOne && info.iCount < info.iNum)
                {
                    part.imgPrice.gameObject.SetActive(false);
                    part.labPrice.text = string.Format(FTableMgr.Instance.GetPopMsgStr(501), info.iNum - info.iCount, info.iNum);
                    free[type] = true;
                    if (part.free)
                    {
                        part.free.SetActive(true);
                    }
                }

                if (type == GemOne)
                {
                    part.imgPrice.gameObject.SetActive(false);
                    part.labPrice.text = FTableMgr.Instance.GetPopMsgStr(502);
                    free[type] = true;
                    if (part.free)
                    {
                        part.free.SetActive(true);
                    }
                }

            }
            // A running timer keeps the description visible so Update can write the countdown into
            // it.
            if (FGameRoot.Instance.lotteryMgr.lotTimer[type] > 0)
            {
                part.labDesc.gameObject.SetActive(true);
            }
        }
        if (!free[type])
        {
            // Single draws that stayed paid can still be halved and tagged; the tag value 5 goes
            // through the 1..9 branch of SetPriceOffSprite.
            if (type == GoldOne || type == GemOne)
            {
                if (FGameRoot.Instance.idipActiveMgr.CheckLotteryDisCountState(type + 1))
                {
                    price[type] = (UInt32)(cfg.dwValue * 0.5f);
                    part.labPrice.text = price[type].ToString();
                    SetPriceOffSprite(5, part);
                    part.imgPriceOff.gameObject.SetActive(true);
                    part.idipDisCount.SetActive(true);
                }
            }
        }
        // 全部为0的话就为送的次数
        if(free[type])
        {
            FGameRoot.Instance.lotteryMgr.lastLotPrice[type] = 0;
        }
        else
        {
            FGameRoot.Instance.lotteryMgr.lastLotPrice[type] = price[type];
        }
    }

    /// <summary>
    /// With isOneDiscount the tag always shows 4.5. Otherwise 1..9 are shown as given, 0 is shown
    /// as 9, and any other value leaves the existing text unchanged.
    /// </summary>
    void SetPriceOffSprite(UInt32 discount, FLotteryType part, bool isOneDiscount = false)
    {
        if (null == part.labPriceOff)
        {
            return;
        }
        if (isOneDiscount)
        {
            part.labPriceOff.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700443), 4.5);
            return;
        }
        if (discount >= 1 && discount <= 9)
        {
            part.labPriceOff.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700443), discount);
        }
        else if (discount == 0)
        {
            part.labPriceOff.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700443), 9);
        }
    }
    void SetLotteryGoldAD()
    {
        // The advertisement id comes from the tips config, falling back to 0 when there is none or
        // its end time is before the current server time.
        int id = 0;
        ShopTipsCfg adInfo = FGameRoot.Instance.idipTipsMgr.GetLotteryGoldAD();
        if (null != adInfo)
        {
            id = adInfo.iParam;
            if (adInfo.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
            {
                id = 0;
            }
        }
        string textureName = null;
        // Ids 0 to 7 choose a numbered texture name; any other id leaves textureName null for the
        // load call.
        switch (id)
        {
            case 0:
                textureName = "LotteryGoldAD00";
                break;
            case 1:
                textureName = "LotteryGoldAD01";
                break;
            case 2:
                textureName = "LotteryGoldAD02";
                break;
            case 3:
                textureName = "LotteryGoldAD03";
                break;
            case 4:
                textureName = "LotteryGoldAD04";
                break;
            case 5:
                textureName = "LotteryGoldAD05";
                break;
            case 6:
                textureName = "LotteryGoldAD06";
                break;
            case 7:
                textureName = "LotteryGoldAD07";
                break;
        }
        FResourceMgr.Instance.LoadTexture(adGlod, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(textureName));
    }
    void SetLotteryDiamondAD()
    {
        // Same selection as SetLotteryGoldAD but for the diamond advertisement texture.
        int id = 0;
        ShopTipsCfg adInfo = FGameRoot.Instance.idipTipsMgr.GetLotteryDiamondAD();
        if (null != adInfo)
        {
            id = adInfo.iParam;
            if (adInfo.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
            {
                id = 0;
            }
        }
        string textureName = null;
        switch (id)
        {
            case 0:
                textureName = "LotteryDiamondAD00";
                break;
            case 1:
                textureName = "LotteryDiamondAD01";
                break;
            case 2:
                textureName = "LotteryDiamondAD02";
                break;
            case 3:
                textureName = "LotteryDiamondAD03";
                break;
            case 4:
                textureName = "LotteryDiamondAD04";
                break;
            case 5:
                textureName = "LotteryDiamondAD05";
                break;
            case 6:
                textureName = "LotteryDiamondAD06";
                break;
            case 7:
                textureName = "LotteryDiamondAD07";
                break;
        }
        FResourceMgr.Instance.LoadTexture(adDiamond, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(textureName));
    }

    string GetTimerDesc(int t)
    {
        // Splits seconds into hours, minutes and seconds, each at least two digits; 86399 gives
        // 23:59:59.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", t / 3600, (t % 3600) / 60, (t % 3600) % 60);
    }
}
