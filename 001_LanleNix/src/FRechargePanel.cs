/*
 * Drives the recharge screen: it registers itself on FFrontEndHUD, shows the player's VIP level
 * and progress toward the next level, and switches between the recharge view and the VIP-rights
 * view. Two side buttons do the switching, and only one of them is visible at a time. Show sends
 * the open beacon and the gift-flag request, refreshes the VIP bar and subscribes to
 * OnVipLevelChanged. Hide removes that subscription, so Show and Hide are expected to alternate.
 * The shared ad texture is filled by SetTipsAD from the IDIP config, or by SetVipTipsAD from a VIP
 * level that FVipRightView passes in.
 */
using UnityEngine;
using protocol;

public class FRechargePanel : MonoBehaviour
{
    public UILabel labCurVipLv;
    public UILabel labNextVipLv;
    public UISlider sliVipLvExp;
    public UILabel sliVipLvExpLabel;
    public GameObject maxVipMask;

    // vip右侧
    public FVipRightView viewVipRight;

    //充钻石部分
    public FRechargeView viewRecharge;

    // 左边按钮
    public GameObject btnRecharge;
    
    public GameObject btnVip;

    public UITexture ad;


    /// <summary>
    /// Set by the first Show, so the recharge view is forced on only once; later Shows keep
    /// whichever view the player last picked.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Registration happens before Hide deactivates the object, so other code can reach the panel
    /// through the HUD while it starts hidden.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.rechargeDiamondPanel = this;

        UIEventListener.Get(btnRecharge).onClick = OnBtnRechargeClick;
        UIEventListener.Get(btnVip).onClick = OnBtnVipClick;

        // The visible side button is the one that switches away from the current view, so btnVip
        // shows while the recharge view is the default.
        btnVip.SetActive(true);
        btnRecharge.SetActive(false);
        Hide();
    }

    void OnDestroy()
    {
        // Clears the HUD registration only if the HUD instance still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.rechargeDiamondPanel = null;
        }
    }
    
    public void Show()
    {
        FGlobalMiscData.Instance.BeaconUploadOpenGemPanel();

        FGameRoot.Instance.rechargeMgr.HandleVipGiftFlagReq();
        UpdateVIPInfo();
        // 第一次进来默认显示充值
        if (!isInit)
        {
            isInit = true;
            this.viewRecharge.Show();
	        this.viewVipRight.Hide();
        }
        
        // The panel is activated first; then whichever child view is still active is shown again
        // so it reloads its own data.
        this.gameObject.SetActive(true);

        if (viewRecharge.gameObject.activeSelf)
        {
            viewRecharge.Show();
        }
        if (viewVipRight.gameObject.activeSelf)
        {
            viewVipRight.Show();
        }
        // Hide removes this handler; a second Show without a Hide in between would add it twice.
        FGlobalPlayerData.Instance.OnVipLevelChanged += OnVipLevelChanged;
    }
    public void Hide()
    {
        FGlobalPlayerData.Instance.OnVipLevelChanged -= OnVipLevelChanged;

        viewVipRight.vipAwardBox.SetActive(false);
        this.gameObject.SetActive(false);
    }

    void OnVipLevelChanged()
    {
        FGameRoot.Instance.popUIMgr.PushUI(new FPopUIVipLevelUp(FGlobalPlayerData.Instance.VipLevel));
    }

    public void UpdateVIPInfo()
    {
        // Returns early for a negative level or one missing from the VIP table, which leaves the
        // bar, labels and buy caps as they were.
        int vip = FGlobalPlayerData.Instance.VipLevel;

        if (vip < 0)
        {
            return;
        }
        tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(vip);
        if (vipCfg == null)
        {
            return;
        }
        tdrStruct.ResVipCfg nextVipCfg = FTableMgr.Instance.vipcfg.FindRecord(vip + 1);

        maxVipMask.SetActive(false);
        labNextVipLv.gameObject.SetActive(false);
        // The current level's buy caps are copied into FGlobalPlayerData on every refresh, before
        // the progress bar is computed.
        FGlobalPlayerData.Instance.MaxBuyGoldCount = vipCfg.iGoldBuyCount;
        FGlobalPlayerData.Instance.MaxBuyPowerCount = vipCfg.iVigorBuyCount;
        FGlobalPlayerData.Instance.MaxBuyPveTimesCount = vipCfg.iPveTimesResetTimes;

        if (nextVipCfg != null)
        {
            labNextVipLv.gameObject.SetActive(true);
            labCurVipLv.text = string.Format("{0}", vip);
            labNextVipLv.text = string.Format("{0}", (vip + 1));
            // Progress is measured from the current level's threshold. Example: current iSaveGem
            // 100, next 300, Totalrecharge 160 gives nPro 200, nProed 60, a bar at 0.3 and the
            // label "60/200".
            int nPro = nextVipCfg.iSaveGem - vipCfg.iSaveGem;
            int nProed = FGlobalPlayerData.Instance.Totalrecharge - vipCfg.iSaveGem;
            // A total below the current threshold is clamped to 0, so the bar never goes negative.
            if (nProed < 0)
            {
                nProed = 0;
            }
            sliVipLvExp.value = 0;
            // If the next threshold is not above the current one, the division is skipped: the bar
            // stays at 0 and the label shows nProed/nProed.
            if (nPro > 0)
            {
                sliVipLvExp.value = nProed / (float)nPro;
            }
            else
            {
                nPro = nProed;
            }
            sliVipLvExpLabel.text = string.Format("{0}/{1}", nProed, nPro);
        }
        else
        {
            // With no record for the next level this is the top level, so the mask shows, the bar
            // is full and the label repeats the current threshold on both sides.
            maxVipMask.SetActive(true);
            labCurVipLv.text = string.Format("{0}", vip);
            sliVipLvExp.value = 1;
            sliVipLvExpLabel.text = string.Format("{0}/{1}", vipCfg.iSaveGem, vipCfg.iSaveGem);
        }

    }
    /// <summary>
    /// This is the return callback handed to the top-left panel in OnEnable; it sends the close
    /// beacon and leaves the current front-end state.
    /// </summary>
    void OnReturn()
    {
        FGlobalMiscData.Instance.BeaconUploadCloseGemPanel();
        FFEStateManager.Instance.ExitState();
    }
    void OnBtnRechargeClick(GameObject btn)
    {
        btnVip.SetActive(true);
        btnRecharge.SetActive(false);
        viewRecharge.Show();
        viewVipRight.Hide();
    }
    void OnBtnVipClick(GameObject btn)
    {
        btnVip.SetActive(false);
        btnRecharge.SetActive(true);
        viewRecharge.Hide();
        viewVipRight.Show(FGlobalPlayerData.Instance.VipLevel, FGlobalPlayerData.Instance.Totalrecharge);
    }

    void OnEnable()
    {
        // Runs every time the panel becomes active, so the back button is rebound to OnReturn with
        // table message 478 on each opening.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(478));
        }
    }

    /// <summary>
    /// 根据IDIP配置，更换主界面充值广告
    /// </summary>
    public void SetTipsAD()
    {
        // Type 0 is the default banner. An IDIP entry supplies its iParam unless its end time is
        // already earlier than the server time.
        int type = 0;
        ShopTipsCfg AD = FGameRoot.Instance.idipTipsMgr.GetRechargeAD();
        if (AD != null)
        {
            type = AD.iParam;
            if (AD.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)   //超过活动结束时间，回复默认配置
            {
                type = 0;
            }
        }

        string sADName = null;
        // iParam values 0 to 7 map to RechargeAD00 to RechargeAD07; any other value leaves sADName
        // null.
        switch (type)
        {
            case 0:
                sADName = "RechargeAD00";
                break;
            case 1:
                sADName = "RechargeAD01";
                break;
            case 2:
                sADName = "RechargeAD02";
                break;
            case 3:
                sADName = "RechargeAD03";
                break;
            case 4:
                sADName = "RechargeAD04";
                break;
            case 5:
                sADName = "RechargeAD05";
                break;
            case 6:
                sADName = "RechargeAD06";
                break;
            case 7:
                sADName = "RechargeAD07";
                break;
        }

        // GMSDK国际化
        if (GMSDKLocalization.SWITCHING_TOPUP_BANNERS) {
            sADName = GMSDKLocalization.bannerName (sADName);
        }

        // The review flag is checked last, so it overrides both the IDIP choice and the
        // localization mapping.
        if (FGlobalMiscData.Instance.isAppleReview)
        {
            sADName = "PropBagAD00";
        }

        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(sADName));

        // The off/on toggle re-runs the texture object's disable and enable handlers after the
        // load.
        ad.gameObject.SetActive(false);
        ad.gameObject.SetActive(true);
    }

    public void SetVipTipsAD(int vipLv)
    {
        // Level 0 reuses the default recharge banner, 1 to 15 map to RechargeVipAD01 to
        // RechargeVipAD15, and anything else falls back to PropBagAD00. Unlike SetTipsAD, this
        // ignores the review flag and the localization switch.
        string sADName = null;
        switch (vipLv)
        {
            case 0:
                sADName = "RechargeAD00";
                break;
            case 1:
                sADName = "RechargeVipAD01";
                break;
            case 2:
                sADName = "RechargeVipAD02";
                break;
            case 3:
                sADName = "RechargeVipAD03";
                break;
            case 4:
                sADName = "RechargeVipAD04";
                break;
            case 5:
                sADName = "RechargeVipAD05";
                break;
            case 6:
                sADName = "RechargeVipAD06";
                break;
            case 7:
                sADName = "RechargeVipAD07";
                break;
            case 8:
                sADName = "RechargeVipAD08";
                break;
            case 9:
                sADName = "RechargeVipAD09";
                break;
            case 10:
                sADName = "RechargeVipAD10";
                break;
            case 11:
                sADName = "RechargeVipAD11";
                break;
            case 12:
                sADName = "RechargeVipAD12";
                break;
            case 13:
                sADName = "RechargeVipAD13";
                break;
            case 14:
                sADName = "RechargeVipAD14";
                break;
            case 15:
                sADName = "RechargeVipAD15";
                break;
            default:
                sADName = "PropBagAD00";
                break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(sADName));

        ad.gameObject.SetActive(false);
        ad.gameObject.SetActive(true);
    }
}
