/*
 * Displays one recharge option and starts its purchase when tapped. SetData stores the
 * FRechargeInfo, shows its price divided by 100, and chooses one of three layouts by info.type: a
 * week card, a month card, or a diamond pack with an optional bonus label. Update lays out the
 * diamond and bonus labels once after each SetData and counts down a one-second click lock. A
 * click shows a loading popup and passes a product id built from info.index to the recharge
 * manager.
 */
using UnityEngine;

/// <summary>
/// 充值
/// </summary>
public class FRechargeItem : MonoBehaviour
{
    public UILabel labRMB;
    public UILabel labNum;
    public UILabel labOff;
    public GameObject imgOff;

    [Tooltip("包月末购买")]
    public GameObject monthNormal;
    [Tooltip("包月已购买")]
    public GameObject monthBuy;
    [Tooltip("包月剩余天数")]
    public UILabel monthCD;

    [Tooltip("包周末购买")]
    public GameObject weekNormal;
    [Tooltip("包周已购买")]
    public GameObject weekBuy;
    [Tooltip("包周剩余天数")]
    public UILabel weekCD;

    [Tooltip("钻石充值")]
    public GameObject diamond;


    [Tooltip("月卡")]
    public GameObject month;
    [Tooltip("周卡")]
    public GameObject week;

    [Tooltip("充值奖励")]
    public GameObject idipReward;
    
    [Tooltip("周月卡充值提示")]
    public UILabel WMTipsLabel;
    

    private FRechargeInfo info;

    private Vector3 pos;

    private bool initPos;
    private bool isClicked;
    private float itemClcikCD;// 充值选项点击CD

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(FRechargeInfo info)
    {
        this.info = info;
        labRMB.text = info.rmb.ToString();
        // The price is stored in hundredths, so 600 displays as 6.
        float showCny = 1.0f * info.rmb / 100;
        labRMB.text = showCny.ToString();

        // All three layouts are hidden first, so only the one chosen below stays visible.
        week.SetActive(false);
        month.SetActive(false);
        diamond.SetActive(false);

        switch (info.type)
        {
            case 1:// 周卡
                SetWeek();
                break;
            case 2:// 月卡
                SetMonth();
                break;
            case 3:// 钻石
                SetDeiamond();
                break;
        }
        // Clearing initPos makes the next Update reposition the labels for the new texts.
        initPos = false;
    }

    /// <summary>
    /// Shows a hint on the option whose rmb is 6 or 30 when the matching week or month card is not
    /// held. The hint stays hidden when the global review flag is set.
    /// </summary>
    void SetWMTips()
    {
        if (WMTipsLabel)
        {
            if (!FGlobalMiscData.Instance.isAppleReview)
            {
                var hasWeek = FTaskSysMgr.Instance.IsCurWeekCard();
                var hasMonth = FTaskSysMgr.Instance.IsCurMonthCard();

                if (info.rmb == 6 && !hasWeek)
                {
                    WMTipsLabel.gameObject.SetActive(true);
                    WMTipsLabel.text = FTableMgr.Instance.GetPopMsgStr(700516);
                }
                else if (info.rmb == 30 && !hasMonth)
                {
                    WMTipsLabel.gameObject.SetActive(true);
                    WMTipsLabel.text = FTableMgr.Instance.GetPopMsgStr(700517);
                }
                else
                {
                    WMTipsLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                WMTipsLabel.gameObject.SetActive(false);
            }
        }
    }

    void SetWeek()
    {
        // Cards carry no bonus, so the bonus image and label are hidden.
        imgOff.SetActive(false);
        labOff.gameObject.SetActive(false);

        week.SetActive(true);
        // While days remain, the bought state and the remaining days replace the price.
        if (FGlobalPlayerData.Instance.WeekCardLeftDay > 0)
        {
            weekNormal.SetActive(false);
            weekBuy.SetActive(true);
            labRMB.gameObject.SetActive(false);
            weekCD.text = FGlobalPlayerData.Instance.WeekCardLeftDay.ToString();
        }
        else
        {
            labRMB.gameObject.SetActive(true);
            weekNormal.SetActive(true);
            weekBuy.SetActive(false);
        }
    }

    void SetMonth()
    {
        imgOff.SetActive(false);
        labOff.gameObject.SetActive(false);

        month.SetActive(true);
        if (FGlobalPlayerData.Instance.MonthCardLeftDay > 0)
        {
            monthNormal.SetActive(false);
            monthBuy.SetActive(true);
            labRMB.gameObject.SetActive(false);
            monthCD.text = FGlobalPlayerData.Instance.MonthCardLeftDay.ToString();
        }
        else
        {
            labRMB.gameObject.SetActive(true);
            monthNormal.SetActive(true);
            monthBuy.SetActive(false);
        }
    }

    void SetDeiamond()
    {
        diamond.SetActive(true);
        // info.num is the diamond count and also the key used to look up an activity bonus.
        labNum.text = "*" + info.num;

        int off = info.num;

        FMpInfo mpInfo = null;
        // When the pay-cash reward activity applies to this amount, its bonus from dicPayCash is
        // shown along with the reward marker. If the activity data or the key is missing, the item
        // logs and shows no bonus.
        if (FGameRoot.Instance.idipActiveMgr.CheckPayCashRewardState(off))
        {
            var payCashAct = FGameRoot.Instance.idipActiveMgr.GetActivity(protocol.WFActivityType.WFACTIVITY_TYPE_PAYCASH_REWARD) as FActivePayCashReward;
            if (payCashAct == null || payCashAct.dicPayCash == null || !payCashAct.dicPayCash.ContainsKey(off))
            {
                FFileLogger.Log("[FRechargeItem]::SetDeiamond PayCashReward active cfg if null");
                SetDiamondOff(0);
            }
            else
            {
                idipReward.SetActive(true);
                SetDiamondOff(payCashAct.dicPayCash[off]);
                
            }
        }
        else if (mpInfo != null)
        {
            idipReward.SetActive(mpInfo.isLimited && mpInfo.sendNum > 0);
            SetDiamondOff(mpInfo.sendNum);
        }
        else
        {
            // Without an activity bonus, the item's own info.off is used.
            idipReward.SetActive(false);
            SetDiamondOff(info.off);
        }

    }

    /// <summary>
    /// A positive value shows "+value". Zero or less hides both bonus objects and narrows the label
    /// to 15, so the layout in Update shifts the count only 7.5 units left.
    /// </summary>
    private void SetDiamondOff(int off = 0)
    {
        if (off > 0)
        {
            labOff.text = "+" + off;
            imgOff.SetActive(true);
            labOff.gameObject.SetActive(true);
        }
        else
        {
            labOff.text = string.Empty;
            labOff.width = 15;
            imgOff.SetActive(false);
            labOff.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!initPos)
        {
            // Places the two labels side by side around the centre: the count ends up at
            // -labOff.width/2 and the bonus at labNum.width/2. For example, widths 80 and 40 give
            // an offset of 40, the count at -20 and the bonus at 40.
            float offset = labNum.width - labOff.width;
            pos = labNum.transform.localPosition;
            pos.x = -(labNum.width - offset) / 2f;
            labNum.transform.localPosition = pos;
            pos = labOff.transform.localPosition;
            pos.x = (labOff.width + offset) / 2f;
            labOff.transform.localPosition = pos;

            initPos = true;
        }
        //充值选项点击CD
        if (itemClcikCD > 0)
        {
            // The lock is released on the first frame the countdown reaches zero or below.
            itemClcikCD -= RealTime.deltaTime;
            if (itemClcikCD <= 0)
            {
                isClicked = false;
            }
        }
    }

    private void OnItemClick(GameObject btn)
    {
        // Taps during the one-second lock, or before SetData has run, do nothing.
        if (isClicked) return;
        else if (info != null)
        {
            //点击状态
            isClicked = true;
            itemClcikCD = 1f;

            //加载界面
            FPopMsgMgr.Instance.Show(1.0f, string.Empty, null, false);

            // The product id joins the payment prefix with info.index.
            var productId = GMSDKLocalization.PAYMENT_PRODUCT_ID_PRE + info.index;
            FGameRoot.Instance.rechargeMgr.HandleBuyDiamondReqCalsaria(productId); //这个是点击打折购买钻石调用的
        }
    }
}//FRechargeItem
