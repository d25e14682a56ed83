/*
 * Drives one entry of the anniversary activity list. SetItem keeps the given CSAnniversaryDesc and
 * fills the title, description, date range and icon from it. Awake wires the optional detail and
 * go buttons through UIEventListener, and both click handlers read the stored desc. OnGoClick
 * branches on the desc's jump type to a shop tab, welfare, recharge, chat, a wish-award request or
 * the share dialog. Most of these branches hide YearActThreePanel and set
 * FYearFestivalMgr.isNeedShowYearPanel.
 */
using protocol;
using System;
using UnityEngine;

public class FYearActThreeItem : MonoBehaviour
{
    public UILabel title;
    public UILabel descLabel;                   //描述
    public GameObject btnDetail;                //了解详情
    public GameObject btnGo;                    //前往
    public UILabel timeLabel;                   //时间
    public UISprite icon;                       //图标
    public UITexture iconTexture;               //头像
    public GameObject btnPressedGo;             //按钮按下时效果

    /// <summary>
    /// Stays null until SetItem receives a non-null desc, and OnGoClick returns early while it is
    /// null.
    /// </summary>
    private CSAnniversaryDesc actItemDesc;

    void Awake()
    {
        // Each button is optional. Assigning onClick and onPress replaces any delegate already on
        // the listener rather than adding to it.
        if (btnDetail)
        {
            UIEventListener.Get(btnDetail).onClick = OnDetailClick;
        }
        if (btnGo)
        {
            UIEventListener.Get(btnGo).onClick = OnGoClick;
            UIEventListener.Get(btnGo).onPress = OnPressClick;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetItem(CSAnniversaryDesc desc)
    {
        // A null desc returns here, so the previous desc and the texts already shown stay
        // unchanged.
        if (desc == null) return;

        actItemDesc = desc;

        if (title)
        {
            // Table text is stored as byte arrays, and each field is turned into a string through
            // FTableMgr.BytesToString.
            title.text = FTableMgr.BytesToString(ref actItemDesc.szTitle);
        }
        if (descLabel)
        {
            descLabel.text = FTableMgr.BytesToString(ref actItemDesc.szContext1);
        }
        if (timeLabel)
        {
            // iBeginTime and iEndTime are seconds since 1970. The unspecified-kind epoch is
            // treated as UTC and moved to local time before the seconds are added. For example, at
            // UTC+8 an iBeginTime of 86400 gives 2 January 1970, 08:00.
            System.DateTime beginTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actItemDesc.iBeginTime);
            System.DateTime endTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actItemDesc.iEndTime);

            // Shows month.day-month.day with no zero padding and no year, so a 5 March start and a
            // 12 April end read "3.5-4.12".
            timeLabel.text = beginTime.Month.ToString() + "." + beginTime.Day.ToString()
                                    + "-" + endTime.Month.ToString() + "." + endTime.Day.ToString();
        }

        // One name serves both the sprite and the texture. An empty name leaves both untouched.
        string iconName = FTableMgr.BytesToString(ref actItemDesc.szIconName);
        if (icon && !iconName.Equals(string.Empty))
        {
            icon.spriteName = iconName;
        }
        if (iconTexture && !iconName.Equals(string.Empty))
        {
            // The asset is read right after Load returns, so the texture is set only if the asset
            // is already there by then. Otherwise the previous texture stays.
            FLoadReq req = FResourceMgr.CreateLoadReq(iconName);
            FResourceMgr.Instance.Load(req, false);
            if (req != null && req.asset != null)
            {
                iconTexture.mainTexture = req.asset as Texture;
            }
        }
    }

    /// <summary>
    /// 了解详情
    /// </summary>
    public void OnDetailClick(GameObject go)
    {
        // Passes the desc that SetItem stored.
        FFrontEndHUD.Instance.YearActThreePanel.ShowDetail(actItemDesc);
    }

    /// <summary>
    /// 前往
    /// </summary>
    public void OnGoClick(GameObject go)
    {
        if (actItemDesc == null) return;

        // The integer from the desc is cast to AwardJumpType. Values with no case fall to default
        // and do nothing.
        switch ((AwardJumpType)actItemDesc.iJumpType)
        {
            case AwardJumpType.Store_ChouJiang:
                {
                    // The four store cases differ only in the EShopTabType they open. If the shop
                    // system is disabled, a tip shows for 2 seconds and the panel stays open.
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f);//稍等一下，马上开启！
                        return;
                    }
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Lottery);
                    // Set only after the state change. The chat, award and share cases leave this
                    // flag as it is.
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            case AwardJumpType.Store_PiFu:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f);//稍等一下，马上开启！
                        return;
                    }
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropRoleSkin);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            case AwardJumpType.Store_Lans:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f);//稍等一下，马上开启！
                        return;
                    }
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropLansquent);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            case AwardJumpType.Store_Weapon:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f);//稍等一下，马上开启！
                        return;
                    }
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropWeapon);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            // Welfare and recharge skip the shop access check. Recharge passes "YearFestival" into
            // the new state.
            case AwardJumpType.Welfare:
                {
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEWelfareState));
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            case AwardJumpType.Recharge:
                {
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "YearFestival");
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                }
                break;

            case AwardJumpType.Chat:
                {
                    FFrontEndHUD.Instance.YearActThreePanel.Hide();
                    // Opens chat on the World channel with the All filter, pre-filled with
                    // szTipsText. The year-panel flag is not set here.
                    FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.World, EChatChn.All, FTableMgr.BytesToString(ref actItemDesc.szTipsText));
                }
                break;

            case AwardJumpType.GetAward:
                {
                    // The already-claimed check runs only when both the config and its activity
                    // state exist. If either is missing, the request goes out anyway.
                    ActivityCfg cfg = FGameRoot.Instance.idipActiveMgr.GetActCfg(WFActivityType.WFACT_YEAR_WISH);
                    if (cfg != null)
                    {
                        FIDIPActiveState act =
                            FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(cfg.iActivityID);
                        if (act != null)
                        {
                            // An iMiscData above zero blocks the request and shows the
                            // already-claimed tip.
                            if (act.iMiscData > 0)
                            {
                                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Award_Already_Getted_Tips_ID), 2f);//今天已经领取过了呢
                                return;
                            }
                        }
                    }
                    // The panel is not hidden here, so the request is sent while the list stays
                    // visible.
                    FYearFestivalMgr.Instance.HandleGetYearWishReq(59/*祝福好友领奖活动*/, 0);
                }
                break;

            case AwardJumpType.Share:
                {
                    // The whole share branch depends on shareAnniversary. Without FShareManager or
                    // FYearFestivalMgr, the dialog still opens but without the checks.
                    if (null != FFrontEndHUD.Instance.shareAnniversary)
                    {
                        if (FShareManager.Instance)
                        {
                            // ResetState is called before the per-type checks below set their
                            // disable flags.
                            FShareManager.Instance.ResetState();
                            if (FYearFestivalMgr.Instance)
                            {
                                // When every share for today is used, a tip shows and the dialog
                                // does not open.
                                if (FYearFestivalMgr.Instance.IsSharedAnniTodayAll())
                                {
                                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Anniver_Shared_already_tips_ID), 2f);//今天已经分享过4次了呢
                                    return;
                                }
                                // Type 0 disables the friend option and type 1 disables the space
                                // option. Both can apply at once.
                                if (FYearFestivalMgr.Instance.IsSharedAnniTodayByType(0))
                                {
                                    FShareManager.Instance.isDisabledFriend = true;
                                }
                                if (FYearFestivalMgr.Instance.IsSharedAnniTodayByType(1))
                                {
                                    FShareManager.Instance.isDisabledSpace = true;
                                }
                            }
                        }

                        FFrontEndHUD.Instance.shareAnniversary.Show();
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// onPress reports true on press and false on release, so btnPressedGo is visible only while
    /// the go button is held.
    /// </summary>
    public void OnPressClick(GameObject go, bool isPress)
    {
        if (btnPressedGo)
        {
            btnPressedGo.SetActive(isPress);
        }
    }
}
