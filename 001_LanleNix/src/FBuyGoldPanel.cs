/*
 * Runs the panel for trading diamonds for gold. It slides in from above, shows the price and gold
 * of the player's next purchase from the buy-gold table, and sends a single or bundled buy request
 * through FBusinessMgr using the first or second BUY_GOLD shop item. Show and each buy button
 * first check the purchase count. When no purchases remain, a popup may lead to the recharge
 * screen instead. After the server answers, GetTotalGold shows the gold gained, either as one
 * animated label with an optional strike multiple or as a queue of floating tips through
 * FFloatTips. The panel registers itself on FFrontEndHUD in Awake and clears that link in
 * OnDestroy.
 */
using UnityEngine;

public class FBuyGoldPanel : MonoBehaviour
{
    public GameObject inner;
    public GameObject btnCancel;
    public GameObject btnOnce;
    public GameObject btnMulti;

    public UILabel multiCnt;
    public UILabel exchangeCnt;
    public UILabel diamond;
    public UILabel gold;
    public UILabel enableCount;
    public UILabel labGetGold;
    public UILabel labStrike;

    public GameObject goGetGold;
    public GameObject goStrike;
    public GameObject goEffect;

    public FFloatTips floatGoldTips;
    public FFloatTips floatStrikeTips;

    /// <summary>
    /// Slides the inner frame between y 800 and its rest position; the forward play runs on Show
    /// and the reverse play runs on Hide.
    /// </summary>
    private TweenPosition twnPos;
    private bool isShow;
    private System.Collections.Generic.List<FShopItemInfo> list;
    private bool isClicked;
    private UITweener[] twnGetGold;
    private UITweener[] twnStrike;
    /// <summary>
    /// Base gold of the next purchase, used as the divisor that turns gained gold into a strike
    /// multiple.
    /// </summary>
    private int curGoldBase;

    private int curNeedDiamond;
    private int curMultiBuyCnt;
    /// <summary>
    /// Bundle size sent by the last multi-buy click; GetTotalGold reads it to skip the strike
    /// display for bundled purchases.
    /// </summary>
    private int lastMultiBuyCnt;

    void Awake()
    {
        FFrontEndHUD.Instance.buyGoldPanel = this;
        UIEventListener.Get(btnCancel).onClick = OnBtnCancelClick;
        UIEventListener.Get(btnOnce).onClick = OnBtnOnceClick;
        UIEventListener.Get(btnMulti).onClick = OnBtnMultiClick;

        // The tween is added at runtime and left disabled, so nothing moves until Show or Hide
        // plays it.
        twnPos = inner.AddComponent<TweenPosition>();

        if (twnPos != null)
        {
            twnPos.duration = 0.1f;
            twnPos.enabled = false;
            // The rest point is this object's local position at Awake time, and the start point is
            // 800 units higher.
            twnPos.to = transform.localPosition;
            twnPos.from = new Vector3(0f, 800f, 0f);
            // The end of a play calls OnTweenEnd only while eventReceiver is set, and only Hide
            // sets it.
            twnPos.callWhenFinished = "OnTweenEnd";
        }

        // Index 0 of this list is used for single purchases and index 1 for the bundled purchase.
        list = FBusinessMgr.Instance.GetShopItemList(FSellSourceType.BUY_GOLD);

        // Child tweens start disabled and are rewound and re-enabled each time gold is shown.
        twnGetGold = goGetGold.GetComponentsInChildren<UITweener>();

        if (twnGetGold != null)
        {
            for (int i = 0; i < twnGetGold.Length; ++i)
            {
                twnGetGold[i].enabled = false;
            }
        }

        twnStrike = goStrike.GetComponentsInChildren<UITweener>();

        if (twnStrike != null)
        {
            for (int i = 0; i < twnStrike.Length; ++i)
            {
                twnStrike[i].enabled = false;
            }
        }

        // isShow is still false here, so Hide switches the panel off at once instead of animating
        // it out.
        Hide();
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.buyGoldPanel = null;
        }
    }

    public void Show()
    {
        // When no purchases remain the panel stays closed, and CheckBuyCount shows a popup
        // instead.
        if (!CheckBuyCount()) return;

        gameObject.SetActive(true);
        isShow = true;
        goEffect.SetActive(false);
        goGetGold.SetActive(false);
        goStrike.SetActive(false);

        RefreshShowData();

        if (twnPos != null)
        {
            // Clearing the receiver keeps the end of the slide-in from calling OnTweenEnd and
            // closing the panel again.
            twnPos.eventReceiver = null;
            twnPos.PlayForward();
        }
    }

    public void Hide()
    {
        // A panel that is not showing is switched off right away. A showing panel stays active
        // while the reverse slide plays, then OnTweenEnd calls Hide again, which switches it off
        // because isShow is false by then.
        if (!isShow)
        {
            gameObject.SetActive(false);
        }
        floatGoldTips.Hide();
        floatStrikeTips.Hide();
        isShow = false;
        goEffect.SetActive(false);
        goGetGold.SetActive(false);
        goStrike.SetActive(false);

        if (twnPos != null)
        {
            twnPos.eventReceiver = gameObject;
            twnPos.PlayReverse();
        }
    }

    public void RefreshShowData()
    {
        // Skips work while inactive; Show calls this right after activating, so the data is fresh
        // each time the panel appears.
        if (!gameObject.activeSelf) return;

        FGlobalPlayerData globalData = FGlobalPlayerData.Instance;

        enableCount.text = string.Format(FTableMgr.Instance.GetPopMsgStr(475), globalData.MaxBuyGoldCount - globalData.BuyGoldCount, globalData.MaxBuyGoldCount);

        // Table records are keyed by purchase number, so the next purchase is BuyGoldCount + 1.
        int nextBuyCount = globalData.BuyGoldCount + 1;

        tdrStruct.ResBuyGoldCfg buygoldcfg = FTableMgr.Instance.buyGoldCfg.FindRecord(nextBuyCount);

        if (buygoldcfg != null)
        {
            curNeedDiamond = buygoldcfg.iDiamondRequired;

            diamond.text = curNeedDiamond.ToString();
            gold.text = buygoldcfg.iBaseGold.ToString();

            curGoldBase = buygoldcfg.iBaseGold;
        }

        // The bundle button appears only when a price is known and purchases remain; otherwise the
        // single button is centred.
        if (curNeedDiamond > 0 && globalData.BuyGoldCount < globalData.MaxBuyGoldCount)
        {
            exchangeCnt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(476), curNeedDiamond);

            curMultiBuyCnt = 1;

            var goldBuys = FTableMgr.Instance.buyGoldCfg;
            // Counts how many following purchases share the current price. Example: with 3 bought,
            // max 10 and prices 20, 20, 20, 40 for purchases 4 to 7, purchases 5 and 6 match and
            // purchase 7 stops the scan, so curMultiBuyCnt is 3. A cheaper later record is neither
            // counted nor stops the scan.
            for (int nextBuy = globalData.BuyGoldCount + 2;
                    nextBuy <= globalData.MaxBuyGoldCount;
                    ++nextBuy)
            {
                buygoldcfg = goldBuys.FindRecord(nextBuy);

                if (buygoldcfg == null ||
                    buygoldcfg.iDiamondRequired > curNeedDiamond)
                {
                    break; // no more cfg or diamond raised
                }

                if (buygoldcfg.iDiamondRequired == curNeedDiamond)
                {
                    ++curMultiBuyCnt;
                }
            }

            multiCnt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(477), curMultiBuyCnt.ToString());

            btnOnce.transform.localPosition = new Vector3(-150, -160);
            btnMulti.SetActive(true);
        }
        else
        {
            btnOnce.transform.localPosition = new Vector3(0, -160);
            btnMulti.SetActive(false);
        }
    }

    /// <summary>
    /// Called with the server's buy result; a null result does nothing.
    /// </summary>
    public void GetTotalGold(protocol.CSBuyRes buySucRes)
    {
        if (buySucRes == null)
        {
            return;
        }

        // Several gold amounts are queued in floatGoldTips, and FloatTipsCallBack works out a
        // strike multiple for each amount as it appears.
        if (buySucRes.iGoldAddNum > 1)
        {
            floatGoldTips.Hide();
            floatStrikeTips.Hide();

            floatGoldTips.Push(buySucRes.GoldAdds, buySucRes.iGoldAddNum, FloatTipsCallBack);
        }
        else
        {
            labGetGold.text = buySucRes.iGoldAdd.ToString();
            // The objects are switched off, the tweens are rewound, and the objects are switched
            // on again, so the gain animation replays from the start even if it was still running.
            goGetGold.SetActive(false);
            goEffect.SetActive(false);
            goStrike.SetActive(false);

            if (twnGetGold != null)
            {
                for (int i = 0; i < twnGetGold.Length; ++i)
                {
                    twnGetGold[i].ResetToBeginning();
                    twnGetGold[i].enabled = true;
                }
            }

            goEffect.SetActive(true);
            goGetGold.SetActive(true);

            // A bundle from the second shop item adds the gold of several purchases, so dividing
            // by one base amount would not give a strike multiple, and the strike display is
            // skipped.
            if (list != null && list.Count > 1 &&
                list[1].cfg.iID == buySucRes.iCommodityID &&
                lastMultiBuyCnt > 1)
            {
                return;
            }

            if (curGoldBase > 0)
            {
                // Example: 3000 gold on a base of 1000 gives 3, while 1400 rounds to 1 and
                // StrikeGold shows nothing.
                StrikeGold(Mathf.RoundToInt(buySucRes.iGoldAdd / (float)curGoldBase));
            }
        }
    }

    void StrikeGold(int strikeValue)
    {
        // Multiples of 1 or less are not shown.
        if (strikeValue <= 1) return;

        labStrike.text = strikeValue.ToString();
        if (twnStrike != null)
        {
            for (int i = 0; i < twnStrike.Length; ++i)
            {
                twnStrike[i].ResetToBeginning();
                twnStrike[i].enabled = true;
            }
        }

        goStrike.SetActive(true);
    }

    private void OnBtnCancelClick(GameObject btn)
    {
        Hide();
    }

    void DelayClick()
    {
        isClicked = false;
    }

    private void OnBtnOnceClick(GameObject btn)
    {
        if (isClicked) return;

        isClicked = true;
        // Blocks further clicks on either buy button for one second; DelayClick clears the flag.
        Invoke("DelayClick", 1.0f);

        // Checks again in case the count ran out while the panel was open; the popup shows and the
        // panel closes.
        if (!CheckBuyCount())
        {
            Hide();
            return;
        }

        if (list != null && list.Count > 0 && curNeedDiamond > 0)
        {
            // A rejected request closes the panel.
            if (!FBusinessMgr.Instance.HandleBuyReq(
                list[0].cfg.chShopType,
                list[0].cfg.iID,
                curNeedDiamond,
                list[0].cfg.chPriceType,
                1))
            {
                Hide();
            }
        }
        else
        {
            FFileLogger.Log("[FBuyGoldPanel]::OnBtnOnceClick list is null!");
        }
    }

    private void OnBtnMultiClick(GameObject btn)
    {
        if (isClicked) return;

        isClicked = true;
        Invoke("DelayClick", 1.0f);

        if (!CheckBuyCount())
        {
            Hide();
            return;
        }

        if (list != null
            && list.Count > 1 && curNeedDiamond > 0 && curMultiBuyCnt > 0)
        {
            // The price sent is the per-purchase price times the bundle size, for example 20 × 3 =
            // 60 diamonds, while the quantity argument stays 1.
            if (!FBusinessMgr.Instance.HandleBuyReq(
                list[1].cfg.chShopType,
                list[1].cfg.iID,
                curNeedDiamond * curMultiBuyCnt,
                list[1].cfg.chPriceType,
                1))
            {
                Hide();
            }

            // Stored so GetTotalGold can tell a bundled result from a single one.
            lastMultiBuyCnt = curMultiBuyCnt;
        }
        else
        {
            FFileLogger.Log("[FBuyGoldPanel]::OnBtnMultiClick list is null!");
        }
    }

    bool CheckBuyCount()
    {
        // Returns true while purchases remain; otherwise it shows one of two popups and returns
        // false.
        if (FGlobalPlayerData.Instance.BuyGoldCount >= FGlobalPlayerData.Instance.MaxBuyGoldCount)
        {
            tdrStruct.ResVipCfg nextVipCfg = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel + 1);
            tdrStruct.ResVipCfg maxVipCfg = FTableMgr.Instance.vipcfg.GetRecord(FTableMgr.Instance.vipcfg.Count - 1);
            // If a higher VIP level exists and the last VIP record allows more gold purchases than
            // the current maximum, the popup offers a choice whose answer goes to
            // OnCheckIsBuyDiamod. Otherwise only an OK notice is shown.
            if (nextVipCfg != null && maxVipCfg != null && maxVipCfg.iGoldBuyCount > FGlobalPlayerData.Instance.MaxBuyGoldCount)
            {
                FPopMsgMgr.Instance.Show(FPopMsgID.BUY_GOLD_COUNT_IS_OVER1, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyDiamod, FTableMgr.Instance.GetPopMsgStr(154));
            }
            else
            {
                FPopMsgMgr.Instance.Show(FPopMsgID.BUY_GOLD_COUNT_IS_OVER2, POPMSG_TYPE.OK);
            }

            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Handles the answer to the out-of-purchases popup. A confirm switches to the recharge state,
    /// tagged with the BuyGold source, unless that state is already current. If allowAndroidPayment
    /// is off in the CDN config, a tip is shown instead.
    /// </summary>
    void OnCheckIsBuyDiamod(bool isTrue)
    {
        if (isTrue)
        {
			if (!GMSDK.Instance.cdnConfig.allowAndroidPayment)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED);
				return;
			}
            
            if (!FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), RechargeSource.BuyGold.ToString());
            }
        }
    }

    /// <summary>
    /// Reached only when a play ends while Hide has made this object the tween's receiver.
    /// </summary>
    void OnTweenEnd()
    {
        Hide();
    }

    /// <summary>
    /// Receives each amount as FFloatTips displays it and queues the matching strike multiple,
    /// using the same rounding as GetTotalGold.
    /// </summary>
    void FloatTipsCallBack(int value)
    {
        if (curGoldBase > 0)
        {
            int strikeValue = Mathf.RoundToInt(value / (float)curGoldBase);
            if (strikeValue > 1)
            {
                floatStrikeTips.Push(strikeValue, true);
            }
        }
    }
}
