/*
 * Runs the recharge view's content: a card reminder or marquee, a scroll list of recharge items,
 * and Android promotional banners. Show sets startShowAndroid, and the next Update starts banner
 * loading. The loading coroutine fetches JSON settings from the CDN and passes them, or a built-in
 * fallback entry, to one of three image layouts chosen by distribution. The item list is bound
 * only when GHandlePaymentOptionsResult delivers payment options, since SetData always nulls it. A
 * banner click either opens an external URL or starts a purchase, with a one-second cooldown
 * counted down in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using protocol;
using LitJson;

public class FRechargeView : MonoBehaviour
{
    public UITexture ad;
    public FScrollView svList;
    public GameObject tipsRoot;
    public UILabel cardTips;
    public GameObject Marquee;

    /// <summary>
    /// Null until GHandlePaymentOptionsResult fills it; RefreshData and UpdateItemByIndex read it.
    /// </summary>
    private List<FRechargeInfo> list;
    private OnRecahrgeCallBack callBack;

    public FActiveImgLayout ImgLayout;
    public FActiveImgLayout ImgLayoutST;
    public FActiveImgLayout ImgLayoutMShop;

    /// <summary>
    /// Seconds left before another banner click is accepted; isClicked stays true while this is
    /// positive.
    /// </summary>
    private float itemClcikCD = 0f;
    private bool isClicked = false;

    public enum androidImageType { GooglePlay, StandaloneHalf, Mshop, Standalone }

    /// <summary>
    /// Set by Show and consumed by the next Update, so banner loading starts on the following
    /// frame.
    /// </summary>
    private bool startShowAndroid = false;

    public FActiveIndex AndroidPurchase;
    public GPaymentOptionRetInfo paymentOptionsRetInfo;

    void Awake()
    {
        // Only in-game, and only when the player HUD exists, does the view register on myHUD and
        // start hidden; otherwise it keeps its placed state.
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner 
            && FPlayerController.Instance != null 
            && FPlayerController.Instance.myHUD != null) 
        {
            FPlayerController.Instance.myHUD.recharge = this;
            this.Hide();
        }
  
        if (svList != null)
        {
            svList.gameObject.SetActive(true);
        }
    }
    void OnDestroy()
    {
        // Unloads the banner texture when the view is destroyed and drops the reference.
        if (ad != null)
        {
            Resources.UnloadAsset(ad.mainTexture);
            ad.mainTexture = null;
        }

    }

    public void SetData(List<FRechargeInfo> list)
    {
        // 暂时不显示钻石购买列表
        this.list = null;
    }
    public void Show()
    {
        // Whatever list rechargeMgr returns, SetData leaves this.list null, so Show by itself
        // binds nothing.
        SetData(FGameRoot.Instance.rechargeMgr.GetRechargeList());

        this.gameObject.SetActive(true);

        // The panel ad is refreshed only outside the game, where FFrontEndHUD holds the recharge
        // panel.
        if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
        {
            if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._rechargeDiamondPanel)
            {
                FFrontEndHUD.Instance._rechargeDiamondPanel.SetTipsAD();
            }
        }

        RefreshCardTips();

        this.startShowAndroid = true;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void RefreshData()
    {
        RefreshCardTips();
        // Rebinds only when both the list and the scroll view exist, passing UpdateItemByIndex as
        // the callback that fills an item for a data index.
        if (this.list != null && this.svList != null)
        {
            this.svList.BindDataSource(list.Count, UpdateItemByIndex, 0);
        }
    }

    void UpdateItemByIndex(Transform item, int dataIndex)
    {
        // Items without an FRechargeItem component are skipped.
        FRechargeItem rechargeItem = item.gameObject.GetComponent<FRechargeItem>();
        if (rechargeItem != null)
        {
            rechargeItem.SetData(list[dataIndex]);
        }
    }

    public void SetBtnOKCallBack(OnRecahrgeCallBack callBack)
    {
        this.callBack = callBack;
    }

    public void OnBtnOKClick()
    {
        // Sends the close beacon, hides the view, then calls the callback stored by
        // SetBtnOKCallBack, if one was set.
        FGlobalMiscData.Instance.BeaconUploadCloseGemPanel();
        this.Hide();
        if (callBack != null)
        {
            callBack();
        }
    }
    void RefreshCardTips()
    {
        // Does nothing in-game or when any of the three widgets is missing.
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
        {
            return;
        }
        if (tipsRoot == null)
        {
            return;
        }
        if (Marquee == null)
        {
            return;
        }
        if (cardTips == null)
        {
            return;
        }
        
        // During review tipsRoot keeps its previous state, and only the marquee is updated to
        // match it.
        if (!FGlobalMiscData.Instance.isAppleReview)
        {
            int weekleft = FGlobalPlayerData.Instance.WeekCardLeftDay;
            int monthleft = FGlobalPlayerData.Instance.MonthCardLeftDay;
            // Branches are checked in order and the first match wins; when none matches, tipsRoot
            // is hidden, and the marquee only shows while no tip is shown.
            if (weekleft <= 0 && monthleft <= 0)
            {
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CARD_TIPS1);
                tipsRoot.SetActive(true);
            }
            else if (weekleft > 0 && weekleft <= 1 && monthleft > 3)
            {
                // Example: weekleft 1 and monthleft 5 pick CARD_TIPS2. Weekleft 1 and monthleft 2
                // fail this test and the next one, and land on the CARD_TIPS1 branch below.
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CARD_TIPS2);
                tipsRoot.SetActive(true);
            }
            else if (weekleft > 1 && monthleft > 0 && monthleft <= 3)
            {
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CARD_TIPS3);
                tipsRoot.SetActive(true);
            }
            else if (weekleft > 0 && weekleft <= 1 && monthleft > 0 && monthleft <= 3)
            {
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CARD_TIPS1);
                tipsRoot.SetActive(true);
            }
            else if (weekleft > 0 && monthleft <= 0)
            {
                // Reached with a week card and no month card, for example weekleft 4 and monthleft
                // 0.
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(700187);
                tipsRoot.SetActive(true);
            }
            else if (weekleft <= 0 && monthleft <= 3)
            {
                // Reached with no week card and a month card that has at most three days left, for
                // example weekleft 0 and monthleft 2.
                cardTips.text = FTableMgr.Instance.GetPopMsgStr(1000037);
                tipsRoot.SetActive(true);
            }
            else
            {
                // Covers cases such as weekleft 5 with monthleft 10, or weekleft 0 with monthleft
                // 10.
                tipsRoot.SetActive(false);
            }
        }

        // The tip and the marquee share one spot: after this line exactly one of them is active.
        Marquee.SetActive(!tipsRoot.activeSelf);
    }

    /// <summary>
    /// 收到 FGameRoot::OnJGPaySDKReady()广播后的执行之地
    /// </summary>
    public void GHandlePaymentOptionsResult(GPaymentOptionRetInfo paymentOptionsRetInfo_)
    {
        GMSDKUtility.logLime("FRechargeView", "GHandlePaymentOptionsResult", "called");

        // Stores the options and binds the list straight from rechargeMgr, without going through
        // SetData.
        paymentOptionsRetInfo = paymentOptionsRetInfo_;
        list = FGameRoot.Instance.rechargeMgr.GetRechargeList();

        if (list != null)
        {
            svList.BindDataSource(list.Count, UpdateItemByIndex, 0);
        }
    }

    private string GetNoCacheParam()
    {
        FDebug.Log("FNotieInfoLoader::GetNoCacheParam  DateTime.Now.Ticks:" + DateTime.Now.Ticks);
        // The current tick count is appended as a query value so every request URL differs and no
        // cache can return an older settings file.
        return string.Format("?curtime={0}", DateTime.Now.Ticks);
    }

    private IEnumerator LoadSetting(string jsonName, androidImageType type)
    {
        GMSDKUtility.logLime("FRechargeView", "LoadSetting", "start loading android banner settings jsonName: " + jsonName);
        // A request error, empty text or a null mapping result each end in GetInfoEnd(false,
        // type), which shows the built-in fallback banner.
        WWW w = new WWW(FGlobalMiscData.Instance.CDNUrl + jsonName + GetNoCacheParam());

        // Suspends the coroutine until the download finishes.
        yield return w;

        if (w.error != null)
        {
            FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData url:{0} w.error:{1}", jsonName, w.error));
            GetInfoEnd(false, type);
            yield break;
        }

        string modelTxt= null;

        if (w.isDone && !string.IsNullOrEmpty(w.text) && w.error ==null)
        {
            modelTxt = w.text;
        }
        else
        {
            GetInfoEnd(false, type);
            yield break;
        }
        FActiveIndex activeIndex = LitJson.JsonMapper.ToObject<FActiveIndex>(modelTxt);
        if (activeIndex == null)
        {
            GetInfoEnd(false, type);
            FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData !!!JsonMapper.ToObject Error!!!modelTxt:{0}", modelTxt));
            yield break;
        }
        
        // Two loads can run at once and share this field, but each one reads it in GetInfoEnd
        // right after writing it, with no yield in between.
        this.AndroidPurchase = activeIndex;
        GetInfoEnd(true, type);
    }

    /// <summary>
    /// 拿到设置之后
    /// 如果设置有效，就加载图片，激活显示等待用户点击；
    /// 如果设置无效，加载本地资源横幅图片，激活显示，等待用户点击；
    /// </summary>
    private void GetInfoEnd(bool isSettingValid, androidImageType type)
    {
        // GooglePlay and Standalone share ImgLayout; the half and mshop types each have their own
        // layout.
        FActiveImgLayout curEnableActiveImgLayout = null;
        switch(type) {
        case androidImageType.GooglePlay:
        case androidImageType.Standalone:
            curEnableActiveImgLayout = ImgLayout;
            break;
        case androidImageType.StandaloneHalf:
            curEnableActiveImgLayout = ImgLayoutST;
            break;
        case androidImageType.Mshop:
            curEnableActiveImgLayout = ImgLayoutMShop;
            break;
        }

        if (isSettingValid) {
            //                                                                     加载图片
            curEnableActiveImgLayout.SetData(AndroidPurchase.ImgActiveDetal);
        }
        else
        {
            // Fallback entry used when no valid settings arrived; only its click URL depends on
            // the banner type.
            FImgActiveDetal local = new FImgActiveDetal();
            local.ImgUrl = "st/06121-st.jpg";
            local.MD5 = "3D1CF3BEC9B1DEF65C531FC5735A7108";
            local.ImgUrl = "http://files.example/hd/dfsn-hd.jpg";
            local.MD5 = "57DC2BA0AA45FE9CAD92C549488D5552";
            local.StartTime = "2015/6/12 00:00:00";
            local.EndTime = "2016/6/14 23:59:59";
            local.ClickUrl = "ak47tw://buyitem";
            if (type == androidImageType.Mshop)
            {
                // mshop横幅
                local.ClickUrl = "ak47tw://mshop";
            }
            //加载本地图片
            List<FImgActiveDetal> list = new List<FImgActiveDetal>();
            list.Add(local);

            //                                                                     加载图片
            curEnableActiveImgLayout.SetData(list);
        }
        // Every banner type routes its clicks to OnUrlClickedListener, set after the layout has
        // its data.
        curEnableActiveImgLayout.OnUrlClickedListener = OnUrlClickedListener;
    }

    public void showAndroidBanner() {
        // 判断分发
        if (GMSDK.Instance.isGooglePlayVersion ())
        {   // GooglePlai Version
            ImgLayout.gameObject.SetActive(true);
            StartCoroutine(LoadSetting("purchase/android_GP.json", androidImageType.GooglePlay));

        } else if (ImgLayoutST == null)
        {   // 简体服 version
            ImgLayout.gameObject.SetActive(true);

            StartCoroutine (LoadSetting ("purchase/android_ST.json", androidImageType.Standalone));
        }
        else {    // CN & Kr
            
            ImgLayoutST.gameObject.SetActive(true);

            ImgLayoutMShop.gameObject.SetActive(true);

            StartCoroutine(LoadSetting("purchase/android_ST_half.json", androidImageType.StandaloneHalf));

            StartCoroutine(LoadSetting("purchase/android_ST_mshop.json", androidImageType.Mshop));
        
        }
    }

    private void OnUrlClickedListener(string url)
    {
        GMSDKUtility.logLime("FRechargePanel", "OnUrlClickedListener", "url = " + url);
        // Clicks are ignored while the cooldown runs. A URL containing mshop has a fixed-length
        // prefix cut off and the rest opened externally; any other URL shows popup 1 and starts
        // the purchase request.
        if (isClicked) {
            return;
        }
        if (url.Contains("mshop")) {
            // 独立mshop横幅点击
            GMSDKUtility.logLime("FRechargePanel", "OnUrlClickedListener", "前往mshop页面 url = " + url.Remove (0, "mshop:://".Length));
            Application.OpenURL(url.Remove(0,"mshop:://".Length));
            this.isClicked = true;
            // Both branches start the same one-second cooldown, which Update counts down.
            this.itemClcikCD = 1.0f;
        }
        else {
            GMSDKUtility.logLime ("FRechargePanel", "OnUrlClickedListener", "开始Android购买流程");
            this.isClicked = true;
            this.itemClcikCD = 1.0f;


            FPopMsgMgr.Instance.Show(1, string.Empty);
            FGameRoot.Instance.rechargeMgr.HandleBuyDiamondReqCalsaria(string.Empty, 0);
        }
    }

    void Update()
    {
        // Counts down with RealTime.deltaTime and clears isClicked in the frame the time reaches
        // zero or below.
        if (itemClcikCD > 0)
        {
            itemClcikCD -= RealTime.deltaTime;
            if (itemClcikCD <= 0)
            {
                isClicked = false;
            }
        }

        // Runs the banner start requested by Show and clears the flag, so banners load once per
        // Show.
        if (this.startShowAndroid)
        {
            this.showAndroidBanner();
            this.startShowAndroid = false;
        }
    }
}
