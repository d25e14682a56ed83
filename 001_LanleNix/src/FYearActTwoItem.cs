/*
 * Renders one activity row of the second anniversary-stage panel and sends its "Go" button to the
 * matching game screen. SetItem stores a CSAnniversaryDesc and fills the static texts and icons.
 * UpdateProcess then looks up that entry's progress in FYearFestivalMgr by iTagID. It turns the
 * current and target values into fill amounts, labels and button visibility, and uses the server
 * clock to check the activity's time window. OnGoClick switches on the entry's jump type to hide
 * the panel and change state, open chat, request an award or open sharing.
 */
using protocol;
using UnityEngine;
using System;

public class FYearActTwoItem : MonoBehaviour {
    public UILabel title;

    public UISprite iconNormal;
    public UISprite iconGray;

    public UILabel descLabel;
    public GameObject btnDetail;
    public GameObject btnGo;
    public UILabel cdLabel;
    public UILabel processLabel;
    public UISlider processSlider;

    public UILabel goLabel;
    public GameObject btnPressedGo;

    /// <summary>
    /// Set only by SetItem with a non-null desc; UpdateProcess and OnGoClick do nothing while it is
    /// still null, so SetItem must run first.
    /// </summary>
    private CSAnniversaryDesc actItemDesc;

    /// <summary>
    /// Listeners are attached only for buttons assigned in the inspector; an unassigned button
    /// simply gets no handler.
    /// </summary>
    void Awake()
    {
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

    public void SetItem(CSAnniversaryDesc desc)
    {
        // A null desc keeps whatever entry and texts were set before.
        if (desc == null) return;

        actItemDesc = desc;

        string iconName = FTableMgr.BytesToString(ref actItemDesc.szIconName);
        // Both sprites are updated only when both exist and the icon name is non-empty, so the two
        // never show different icons.
        if (iconNormal && iconGray && !iconName.Equals(string.Empty))
        {
            iconNormal.spriteName = FTableMgr.BytesToString(ref actItemDesc.szIconName);
            // The gray sprite name is the normal name with "_gray" appended, e.g. "gift" becomes
            // "gift_gray".
            iconGray.spriteName = FTableMgr.BytesToString(ref actItemDesc.szIconName) + "_gray";
        }

        if (title)
        {
            title.text = FTableMgr.BytesToString(ref actItemDesc.szTitle);
        }
        if (descLabel)
        {
            descLabel.text = FTableMgr.BytesToString(ref actItemDesc.szContext1);
        }
    }

    /// <summary>
    /// Does nothing until the manager holds a plan for this entry's iTagID, which exists only after
    /// a progress response arrived. A zero target is skipped, which keeps every division below from
    /// dividing by zero.
    /// </summary>
    public void UpdateProcess()
    {
        if (actItemDesc == null) return;

        var plan = FYearFestivalMgr.Instance.GetActProcess(actItemDesc.iTagID);
        if (plan == null || plan.ullTargetValue == 0) return;

        if (iconNormal)
        {
            // The icon fill is the progress ratio: 3 of 4 gives 0.75, and a value past the target
            // gives more than 1.
            iconNormal.fillAmount = plan.ullCurValue / (float)plan.ullTargetValue;
        }

        bool isComplete = plan.ullCurValue >= plan.ullTargetValue;

        uint now = FGlobalPlayerData.Instance.NowServerTime;
        // All three times are seconds added to the Unix epoch converted to local time, so they are
        // compared on the same basis.
        DateTime localTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(now);
        DateTime localBeginTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actItemDesc.iBeginTime);
        DateTime localEndTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actItemDesc.iEndTime);
        // Both ends of the window are inclusive: a server time equal to iEndTime still counts as
        // in time.
        bool isInTime = localTime >= localBeginTime && localTime <= localEndTime;

        if (btnGo)
        {
            // The button appears only when the goal is reached, the window is open, and the jump
            // type is neither None nor Realname.
            btnGo.SetActive(isComplete && isInTime && actItemDesc.iJumpType != (int)AwardJumpType.None 
						&& actItemDesc.iJumpType != (int)AwardJumpType.Realname);
        }
        if (goLabel)
        {
            goLabel.text = FTableMgr.BytesToString(ref actItemDesc.szTipsText);
            // For Realname the tip shows as soon as the goal is reached; for other types it shows
            // only when complete and outside the window, when the Go button is hidden.
            if (actItemDesc.iJumpType == (int)AwardJumpType.Realname)
            {
                goLabel.gameObject.SetActive(isComplete);
            }
            else
            {
                goLabel.gameObject.SetActive(isComplete && !isInTime);
            }
        }

        if (cdLabel)
        {
            // With the goal reached the label carries only an NGUI color tag and no number;
            // otherwise it shows the percentage, e.g. 3 of 4 gives 3*100/4 = 75%.
            cdLabel.text = isComplete ? "[98f306]" : ("[ffffff]" + plan.ullCurValue*100/plan.ullTargetValue + "%[-]");
        }
        if (processLabel)
        {
            // Shows the raw count, e.g. "3/4", until complete, then only a color tag.
            processLabel.text = isComplete ? "[98f306]" : ("[ffffff]" + plan.ullCurValue + "/" + plan.ullTargetValue + "[-]");
        }
        if (processSlider)
        {
            processSlider.value = plan.ullCurValue / (float)plan.ullTargetValue;
            // The slider is hidden once the goal is reached, leaving the filled icon and labels as
            // the completion display.
            processSlider.gameObject.SetActive(!isComplete);
        }
    }

    public void OnDetailClick(GameObject go)
    {
        // Passes the stored entry to the panel's detail view.
        FFrontEndHUD.Instance.YearActTwoPanel.ShowDetail(actItemDesc);
    }

    /// <summary>
    /// Only the four store jump types first check shop access; the Welfare and Recharge branches
    /// change state without any check.
    /// </summary>
    public void OnGoClick(GameObject go)
    {
        if (actItemDesc == null) return;

        switch ((AwardJumpType)actItemDesc.iJumpType)
        {
            case AwardJumpType.Store_ChouJiang:
                {
                    // If the shop is disabled, a tip is shown and nothing else happens, so the
                    // panel stays open.
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }

                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    // The jump type picks the shop tab passed as the argument to the state change.
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Lottery);
                    // Set after the state change; the flag is public so other code can read it.
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                    break;
                }
            case AwardJumpType.Store_PiFu:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }

                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropRoleSkin);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                    break;
                }
            case AwardJumpType.Store_Lans:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }

                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropLansquent);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                    break;
                }
            case AwardJumpType.Store_Weapon:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }

                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropWeapon);
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;
                    break;
                }
            // Unlike the store branches, there is no shop access check here.
            case AwardJumpType.Welfare:
                {
                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEWelfareState));
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;

                    break;
                }
            case AwardJumpType.Recharge:
                {
                    FFrontEndHUD.Instance.YearActTwoPanel.Hide();
                    FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "YearFestival");
                    FYearFestivalMgr.Instance.isNeedShowYearPanel = true;

                    break;
                }
            case AwardJumpType.Chat:
                {
                    // Opens the world chat channel with the entry's tips text.
                    FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.World, EChatChn.All,
                        FTableMgr.BytesToString(ref actItemDesc.szTipsText));
                    break;
                }
            case AwardJumpType.GetAward:
                {
                    // If the wish activity's state reports iMiscData above zero, an "already
                    // received" tip is shown instead of a request.
                    var wishActCfg = FGameRoot.Instance.idipActiveMgr.GetActCfg(WFActivityType.eWF_AC_YVAN_2016_wish);
                    if (wishActCfg != null)
                    {
                        var wishActState = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(wishActCfg.iActivityID);
                        if (wishActState != null && wishActState.iMiscData > 0)
                        {
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Award_Already_Getted_Tips_ID), 2f, 0, 0);
                            break;
                        }
                    }
                    // Also runs when no wish activity config exists; giftID keeps its default of
                    // 0.
                    FYearFestivalMgr.Instance.HandleGetYearWishReq(58);              

                    break;
                }
            case AwardJumpType.Share:
                // Nothing happens unless the share panel exists.
                if (null != FFrontEndHUD.Instance.shareAnniversary)
                {
                    if (FShareManager.Instance)
                    {
                        // Share manager state is reset before the per-type disable flags are set,
                        // so flags from an earlier opening do not carry over.
                        FShareManager.Instance.ResetState();

                        if (FYearFestivalMgr.Instance)
                        {
                            // When both share types are already marked for today, the tip is shown
                            // and the panel is not opened.
                            if (FYearFestivalMgr.Instance.IsSharedAnniTodayAll())
                            {
                                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Anniver_Shared_already_tips_ID), 2f, 0, 0);
                                return;
                            }
                            else
                            {
                                // Type 0 disables the friend option and type 1 the space option,
                                // based on today's PlayerPrefs marks in the manager.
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
                    }

                    // Reached even when the share manager is missing; then no share checks are
                    // made.
                    FFrontEndHUD.Instance.shareAnniversary.Show();
                }
                break;
            // These types have no action, matching UpdateProcess never showing the Go button for
            // them.
            case AwardJumpType.None:
            case AwardJumpType.Realname:
            default:
                break;

        }
    }

    /// <summary>
    /// Shows the pressed overlay while the Go button is held and hides it on release.
    /// </summary>
    public void OnPressClick(GameObject go, bool isPress)
    {
        if (btnPressedGo)
        {
            btnPressedGo.SetActive(isPress);
        }
    }
}
