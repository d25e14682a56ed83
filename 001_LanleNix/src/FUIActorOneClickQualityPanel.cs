/*
 * Fills the one-click lansquenet upgrade panel from a server reply and lets the player buy the
 * missing lansquenet or send the upgrade request. UpdateInfo caches the gold and gem costs, writes
 * the cost and stock labels, and stores the matching shop entry. OnClickUp and OnClickBuy read
 * that cached state, so UpdateInfo has to run before either button acts. The lansquenet shown
 * comes from FUIActorUtil's NowShowGid and its current-data lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using protocol;

/// <summary>
/// 创建 01 23 2015
/// 功能介绍：武器进阶主面板
/// </summary>
public class FUIActorOneClickQualityPanel : MonoBehaviour
{
    /// <summary>
    /// 消耗经验点数
    /// </summary>
    [Tooltip("消耗经验点数")]
    public UILabel castExpLabel;

    /// <summary>
    /// 消耗的经验卡描述
    /// </summary>
    [Tooltip("消耗的经验卡描述")]
    public UILabel castExpCardLabel;

    /// <summary>
    /// 需要消耗的最低星阶级的佣兵
    /// </summary>
    [Tooltip("需要消耗的最低星阶级的佣兵")]
    public UILabel neeedCastLansquentLabel;

    /// <summary>
    /// 当前拥有的佣兵数量
    /// </summary>
    [Tooltip("当前拥有的佣兵数量")]
    public UILabel nowHaveLansquentLabel;

    /// <summary>
    /// 所需金币
    /// </summary>
    [Tooltip("所需金币")]
    public UILabel needMoneyLabel;

    /// <summary>
    /// 所需钻石
    /// </summary>
    [Tooltip("所需钻石")]
    public UILabel needDiamondLabel;

    /// <summary>
    /// 一键升阶按钮
    /// </summary>
    [Tooltip("一键升阶按钮")]
    public UIButton oneClickUpBtn;

    public UIButton unoneClickUpBtn;

    /// <summary>
    /// 佣兵头像
    /// </summary>
    [Tooltip("佣兵头像")]
    public UITexture lansquentIcon;
    /// <summary>
    /// 需要购买的佣兵
    /// </summary>
    [Tooltip("需要购买的佣兵")]
    public UILabel NeedBuyLabel;
    /// <summary>
    /// 是否可以购买Label
    /// </summary>
    [Tooltip("是否可以购买Label")]
    public UILabel CanBuyLabel;
    /// <summary>
    /// 购买Btn
    /// </summary>
    [Tooltip("购买Btn")]
    public GameObject BuyBtn;
    /// <summary>
    /// Written by UpdateInfo and read by OnClickUp for the gold and gem checks; both stay 0 until
    /// the first reply arrives.
    /// </summary>
    private int needmoney;
    private int needdiamond;
    /// <summary>
    /// Shop entry chosen by GetLansquenetInfo. When it is null the lansquenet is not on sale,
    /// BuyBtn is hidden and OnClickBuy does nothing.
    /// </summary>
    private FShopItemInfo _lansquentItemInfo;

    /// <summary>
    /// Registers this instance on the HUD, then starts hidden until some caller feeds it a reply.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.ActorOneCliclQualutyPanel = this;
        gameObject.SetActive(false);
    }

    public void UpdateInfo(CSOneclickUpgradeInfoRsp rspData)
    {
        // A null reply hides the panel instead of leaving old values on screen.
        if (rspData == null)
        {
            FDebug.LogError("rspData is null");
            gameObject.SetActive(false);
            return;
        }

        needmoney = rspData.iNeedGold;
        needdiamond = rspData.iNeedGem;

        // Missing experience cards or a lansquenet still to buy swap in the inert button.
        // unoneClickUpBtn is shown with its UIButton component disabled, so the upgrade cannot be
        // clicked.
        if (rspData.iNeedSmallExpNum > 0 || rspData.stNeedLansquenet.bNum > 0)
        {
            oneClickUpBtn.gameObject.SetActive(false);
            unoneClickUpBtn.gameObject.SetActive(true);
            unoneClickUpBtn.enabled = false;
        }
        else
        {
            oneClickUpBtn.gameObject.SetActive(true);
            unoneClickUpBtn.gameObject.SetActive(false);
        }

        if (castExpLabel != null)
        {
            castExpLabel.text = rspData.iNeedConsumExp.ToString();
        }

        if (castExpCardLabel != null)
        {
            string strcount = string.Empty;

            // The card count shown is the needed amount plus the amount held, wrapped in an NGUI
            // color tag; 3 missing and 2 held shows X5. When nothing is missing the label falls
            // back to a table message.
            if (rspData.iNeedSmallExpNum > 0)
            {
                strcount += "[ff2f1c]" + FTableMgr.Instance.GetItemName(3061) + " X" +
                            (rspData.iNeedSmallExpNum + rspData.iSmallExpHaveNum) + "[-]";
            }

            castExpCardLabel.text = string.IsNullOrEmpty(strcount) ? FTableMgr.Instance.GetPopMsgStr(219) : strcount;
        }

        FTempLansquenetData nowLansquenetData = FLansquenetManager.Instance.FindLansquenetData(FUIActorUtil.Instance.NowShowGid);
        // Without data for the shown lansquenet the method stops here, and every label below keeps
        // whatever the previous call wrote.
        if (nowLansquenetData == null)
        {
            FDebug.LogError("lansquenttemp is null");
            return;
        }

        int iResID = nowLansquenetData.resId;
        string lansquenttempname = FTableMgr.Instance.GetItemName(iResID);
        if (neeedCastLansquentLabel != null)
        {
            neeedCastLansquentLabel.text =
                FUIActorUtil.Instance.GetLansquentQualityName(rspData.stConsumLansCount.bQuality) + " " +
                lansquenttempname + " X" + rspData.stConsumLansCount.bNum;
        }

        if (needMoneyLabel != null)
        {
            needMoneyLabel.text = rspData.iNeedGold.ToString();
        }

        if (needDiamondLabel != null)
        {
            needDiamondLabel.text = rspData.iNeedGem.ToString();
        }

        // Adds one entry per owned quality group with a trailing comma, then removes the last
        // character. Groups A x3 and B x1 give "A name X3,B name X1".
        if (rspData.astHaveLansquenet.Length > 0)
        {
            StringBuilder strlansquentcounts = new StringBuilder();
            for (int i = 0, imax = rspData.astHaveLansquenet.Length; i < imax; i++)
            {
                OneclickHaveLansquenet lansqlist = rspData.astHaveLansquenet[i];
                strlansquentcounts.Append(FUIActorUtil.Instance.GetLansquentQualityName(lansqlist.bQuality));
                strlansquentcounts.Append(" ");
                strlansquentcounts.Append(lansquenttempname);
                strlansquentcounts.Append(" X");
                strlansquentcounts.Append(lansqlist.bNum);
                strlansquentcounts.Append(",");
            }

            nowHaveLansquentLabel.text = strlansquentcounts.Remove(strlansquentcounts.Length - 1, 1).ToString();
        }
        else
        {
            nowHaveLansquentLabel.text = FTableMgr.Instance.GetPopMsgStr(219);
        }

        //需要购买的佣兵 比是否购买的状态
        if (rspData.stNeedLansquenet != null && rspData.stNeedLansquenet.bNum != 0) {
            NeedBuyLabel.text = string.Format("[ff2f1c]{0} {1} X{2}[-]", FUIActorUtil.Instance.GetLansquentQualityName(rspData.stNeedLansquenet.bQuality), lansquenttempname, rspData.stNeedLansquenet.bNum);
        } else {
            NeedBuyLabel.text = FTableMgr.Instance.GetPopMsgStr(219);
        }
        //设置佣兵头像
        if(lansquentIcon != null )
        {
            FUICommon.SetItemIcon(iResID,lansquentIcon);
        }

        // With no shop entry, the not-on-sale text is shown and BuyBtn is hidden. An entry without
        // idip shows the plain buyable text. An entry with idip formats the remaining personal
        // quota as its limit minus the current purchase count, so a limit of 5 with 2 bought gives
        // 3.
        _lansquentItemInfo = GetLansquenetInfo();
        if (_lansquentItemInfo == null) {
            //当前购买的佣兵没有上架，不能购买
            CanBuyLabel.text = string.Format("[fe5555]{0}[-]", FTableMgr.Instance.GetPopMsgStr(876));
            BuyBtn.SetActive(false);
        }else {
            //如果没有个人限购
            if (_lansquentItemInfo.idip == null) {
                CanBuyLabel.text = string.Format("[6cff00]{0}[-]", FTableMgr.Instance.GetPopMsgStr(877));
            } else { // 如果有个人限购，那么请求个人限购
                CanBuyLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(878), _lansquentItemInfo.idip.iIndividualLimitCount - FBusinessMgr.Instance.GetShopCountLimitCurCount(_lansquentItemInfo.idip.iID));
            }
            BuyBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Scans the lansquenet shop list for entries whose item resource id matches the current
    /// lansquenet. It returns the first non-VIP match at once. If every match is VIP, the last VIP
    /// match is returned, and with no match the result is null.
    /// </summary>
    private FShopItemInfo GetLansquenetInfo() {
        FTempLansquenetData nowLansdata = FUIActorUtil.Instance.GetNowLansquenetData();
        List<FShopItemInfo> lansList = FBusinessMgr.Instance.GetShopItemList((int)protocol.ItemInfoType.ITEM_TYPE_LANSQUENET);
        FShopItemInfo lansitemInfo = null;
        for (int i = 0, imax = lansList.Count; i < imax; i++) {
            if (nowLansdata.resId == lansList[i].res.iItemResId) {
                lansitemInfo = lansList[i];
                if (lansitemInfo.isVIP) {
                    continue;
                }
                return lansitemInfo;
            }
        }
        return lansitemInfo;
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 返回商城购买
    /// </summary>
    public void OnClickBuy() {
        // Opens the HUD's role detail view with the cached shop entry.
        if (_lansquentItemInfo != null) {
            FFrontEndHUD.Instance.PropRoleDetail.Show(_lansquentItemInfo);
        }
    }

    /// <summary>
    /// 佣兵一键升阶
    /// </summary>
    public void OnClickUp()
    {
        // Gold is checked before gems, and the first check that fails ends the click. The upgrade
        // request is sent only when both checks pass.
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(needmoney))
        {
            return;
        }

        if (!FGlobalPlayerData.Instance.CheckIsDiamondEnough(needdiamond, true, 400003, null))
        {
            return;
        }

        FUIActorUtil.Instance.SendOneClickUPGradeReq();
    }
}
