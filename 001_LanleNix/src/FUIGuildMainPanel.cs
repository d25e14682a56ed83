/*
 * Runs the guild main screen: it fills labels, sprites and buttons from the cached guild state
 * held by FGuildManager, and routes button clicks to other front-end states or child panels. Show
 * is the entry point. For each of the guild detail info, the member list and the apply list, it
 * either sends a request on first use or redraws from the cache, so the public Refresh methods can
 * be called again later to redraw. Several buttons appear only while a numbered function is
 * neither locked nor forbidden in FGlobalMiscData. The sign button uses a short cooldown that is
 * counted down in Update and cleared whenever the panel opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUIGuildMainPanel : MonoBehaviour
{
    /// <summary>
    /// Pop-message ids used by RefreshBaseInfo when the announcement is empty: the first when the
    /// local player's SelfGuildJob is nonzero, the second otherwise.
    /// </summary>
    private const int DefaultAdminNoticeContentId = 678;
    private const int DefaultMemberNoticeContentId = 700186;

    public UITexture TextureIcon;

    public UILabel LabelName;
    public UILabel LabelID;

    public UISprite SpriteLevel;
    public UILabel LabelLevel;

    public UILabel LabelActivity;
    public UILabel LabelActivityDay;
    public UILabel LabelActivityWeek;

    public UILabel LabelMemberNum;

    public FScrollView ListScrollView;

    public UILabel LabelNotify;

    public GameObject BtnNotice;

    public GameObject logRedPoint;
    public UILabel logRedPointLabel;

    public GameObject BtnSetting;

    public GameObject BtnRankView;

    public GameObject BtnSignView;

    public GameObject BtnHaveSignedView;
    public GameObject SignBtnRedPoint;

    public GameObject BtnShareView;

    public GameObject BtnHaveSharedView;

    public GameObject BtnMatching;

    public GameObject BtnAddActivity;

    public GameObject BtnChat;

    public FChatText chatText;

    public GameObject btnChangeName;
    public UILabel captionNameLabal;

    public FUIGuildMemberPanel guildMemberPanel;

    public GameObject dilatationBtn;

    public FUIGuildDilatationPanel guildDilatationPanel;

    public GameObject guildShopBtn;

    public GameObject shareAward;

    public GameObject guildGiftBtn;

    [Tooltip("战队扩容小红点")]
    public GameObject dilatationPoint;
    [Tooltip("战队礼包小红点")]
    public GameObject guildGiftPoint;

    /// <summary>
    /// Sign cooldown state: SignBtnClick sets isSignCD, Update adds deltaTime to interTime and
    /// clears the flag once it reaches signCDTime (2 seconds), so repeat clicks inside that window
    /// send no further sign request.
    /// </summary>
    private bool isSignCD = false;
    private float interTime;
    /// <summary>
    /// Rebuilt from the member dictionary keys on every RefreshMemberData call, so it always
    /// mirrors the manager's current key set.
    /// </summary>
    private List<ulong> mMembersList = new List<ulong>();
    private List<ulong> mJobList = new List<ulong>();
    private float signCDTime = 2f;
    /// <summary>
    /// Starts at -1 so the first RefreshBaseInfo loads an icon for any non-negative nIconIndex;
    /// after that the texture is reloaded only when the index changes or the texture has been
    /// cleared.
    /// </summary>
    private int nLastIconIndex = -1;

    /// <summary>
    /// Pop-message id shown by HaveSignBtnClick when the player taps the already-signed button.
    /// </summary>
    private const int HaveSignedTipsId = 50060;

    #region UnityCallBack
    private void Awake()
    {
        // Registers this instance on the HUD singleton; Awake runs once per instance, so a later
        // panel instance would replace this reference.
        FFrontEndHUD.Instance.GuildMainPanel = this;

        // Only the chat button is wired in code; assigning onClick replaces any handler already on
        // the listener rather than adding another.
        UIEventListener uiListener = UIEventListener.Get(BtnChat);
        uiListener.onClick = OnBtnChatClick;
    }

    void Update()
    {
        if (isSignCD)
        {
            // Example: with 0.5-second frames the flag clears on the fourth Update after the
            // click, when interTime reaches 2.0.
            interTime += Time.deltaTime;
            if (interTime >= signCDTime)
            {
                isSignCD = false;
                interTime = 0;
            }
        }
    }

    #endregion

    #region View

    /// <summary>
    /// Binds a list row to the role id at the same position in mJobList; rows without a
    /// FUIGuildMainMemberItem component are left as they are.
    /// </summary>
    private void UpdateListItemByIndex(Transform tran, int index)// index from 0-->...
    {
        FUIGuildMainMemberItem item = tran.GetComponent<FUIGuildMainMemberItem>();
        if (item != null)
        {
            item.SetData(mJobList[index]);
        }
    }

    /// <summary>
    /// Only the notice button is gated here. Show hides it, and RefreshBaseInfo shows it again when
    /// the player's SelfGuildJob is nonzero.
    /// </summary>
    private void ResetAdminButton(bool bActive)
    {
        if (BtnNotice)
            BtnNotice.SetActive(bActive);
    }

    private void RefreshShowGuildShopBtn()
    {
        if (guildShopBtn)
        {
            // The shop button shows only when function 21 is neither locked nor forbidden; either
            // check alone hides it.
            if (FGlobalMiscData.Instance.CheckFuncLock(21) || FGlobalMiscData.Instance.CheckFuncForbid(21))
            {
                guildShopBtn.SetActive(false);
            }
            else
            {
                guildShopBtn.SetActive(true);
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The same lock-or-forbid rule as the shop button, here for function 29 and the expansion
        // button.
        if (FGlobalMiscData.Instance.CheckFuncLock(29) || FGlobalMiscData.Instance.CheckFuncForbid(29))
        {
            if (dilatationBtn)
            {
                dilatationBtn.SetActive(false);
            }
        }
        else
        {
            if (dilatationBtn)
            {
                dilatationBtn.SetActive(true);
            }
        }

        RefreshShowGuildShopBtn();

        // Both child panels are closed so every Show starts on the main view.
        if (guildMemberPanel)
        {
            guildMemberPanel.Hide();
        }

        if (guildDilatationPanel)
        {
            guildDilatationPanel.Close();
        }

        // Runs before any of the refreshes below read the manager's data.
        FGuildManager.Instance.RefreshMyselfMember();

        // Hidden until RefreshBaseInfo runs; on first open it stays hidden while the detail
        // request is outstanding.
        ResetAdminButton(false);

        // First open sends the request; later opens redraw straight from the cached
        // mSelfGuildDetailInfo.
        if (!FGuildManager.Instance.isGetSelfDetailInfo)
        {
            FGuildManager.Instance.HandleSelfGuildInfoReq();
        }
        else
        {
            RefreshBaseInfo();
        }
        if (!FGuildManager.Instance.isGetMemberInfo)
        {
            FGuildManager.Instance.HandleSelfGuildMemberInfoReq();
        }
        else
        {
            RefreshMemberData();
        }

        // Both dots are cleared here and recomputed later: the log dot only when the apply list is
        // already loaded, and the gift dot by RefreshGiftPoint at the end of Show.
        if (logRedPoint)
        {
            logRedPoint.SetActive(false);
        }

        if (guildGiftPoint)
        {
            guildGiftPoint.SetActive(false);
        }

        if (guildGiftBtn)
        {
            if (FGlobalMiscData.Instance.CheckFuncLock(33) || FGlobalMiscData.Instance.CheckFuncForbid(33))
            {
                guildGiftBtn.SetActive(false);
            }
            else
            {
                guildGiftBtn.SetActive(true);
            }
        }

        if (!FGuildManager.Instance.isGetApplyMembers)
        {
            FGuildManager.Instance.HandleApplyListReq();
        }
        else
        {
            RefreshApplyDot();
        }

        RefreshShareBtn();

        // Reopening the panel drops any running sign cooldown.
        isSignCD = false;
        interTime = 0.0f;

        // Gift configuration is requested only until isGetGiftCfg is set, and only while function
        // 33 is open — the same condition that shows guildGiftBtn.
        if (!FGuildManager.Instance.isGetGiftCfg)
        {
            if (!FGlobalMiscData.Instance.CheckFuncLock(33) && !FGlobalMiscData.Instance.CheckFuncForbid(33))
            {
                FGuildManager.Instance.HandleGuildLivenessGiftCfgReq();
            }
        }

        // The chat strip's parent follows the chat switch. A data source is bound only when the
        // switch is on and dicExternalChats has a TeamPanel entry; otherwise chatText is not
        // touched.
        if (chatText != null && chatText.transform.parent != null)
        {
            chatText.transform.parent.gameObject.SetActive(FGameRoot.Instance.chatMgr.chatSwitch);
            if (FGameRoot.Instance.chatMgr.chatSwitch && FGameRoot.Instance.chatMgr.dicExternalChats.ContainsKey(EChatChn.TeamPanel))
            {
                chatText.BindDataSource(FGameRoot.Instance.chatMgr.dicExternalChats[EChatChn.TeamPanel]);
            }
        }

        RefreshShareAward();
        RefreshDilatationPoint();
        RefreshGiftPoint();
    }

    public void RefreshDilatationPoint()
    {
        if (dilatationPoint)
        {
            dilatationPoint.SetActive(FGuildManager.Instance.CheckDilatationRedPoint());
        }
    }

    public void RefreshGiftPoint()
    {
        if (guildGiftPoint)
        {
            guildGiftPoint.SetActive(FGuildManager.Instance.IsHaveGettingGift());
        }
    }

    private void RefreshShareAward()
    {
        if (shareAward)
        {
            // The share reward marker shows if either share activity 13 or activity 0 is active.
            if (FShareManager.Instance.CheckActiveState(13) || FShareManager.Instance.CheckActiveState(0))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Also clears the cooldown when the object is activated by a path other than Show.
    /// </summary>
    private void OnEnable()
    {
        isSignCD = false;
        interTime = 0.0f;
    }

    #endregion

    #region MessageHandle

    /// <summary>
    /// Each dialog opener swaps to FFEGuildDialogState; the DialogDefine value picks the page, and
    /// true is passed as the third argument.
    /// </summary>
    public void OpenApplyListBtnClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.ApplyList, true);
    }

    public void OpenNoticeModifyBtnClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Notice, true);
    }

    public void SettingBtnClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Setting, true);
    }

    public void OpenRankViewBtnClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Ranking, true);
    }

    /// <summary>
    /// Opens the member panel on the chosen tab, Job by default; OpenGuildMember below is the
    /// fixed-Job form.
    /// </summary>
    public void HandOpenGuildMember(FUIGuildMemberPanel.TogState showState = FUIGuildMemberPanel.TogState.Job)
    {
        if (guildMemberPanel)
        {
            guildMemberPanel.Show(showState);
        }
    }

    public void OpenGuildMember()
    {
        if (guildMemberPanel)
        {
            guildMemberPanel.Show(FUIGuildMemberPanel.TogState.Job);
        }
    }

    public void OpenGuildDilatationPanel()
    {
        if (guildDilatationPanel)
        {
            guildDilatationPanel.Show();
        }
    }

    /// <summary>
    /// Guards run in order. If the main weapon check fails, this method returns without a message
    /// of its own. If PVP access is disabled, pop message 50056 is shown for 2 seconds and no state
    /// change happens.
    /// </summary>
    public void OpenOnPKMatch()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50056), 2.0f, 0.0f, 0.0f);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState), null);
    }

    /// <summary>
    /// Same guard order as OpenOnPKMatch, but it checks the PVE lock access type and enters the PVE
    /// team entrance state.
    /// </summary>
    public void OpenOnPVEMatch()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_Inner_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50056), 2.0f, 0.0f, 0.0f);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FPVETeamEntrancePanelState), null);
    }

    /// <summary>
    /// ResetState runs first and the two disable flags are set after it: share type 0 disables the
    /// friend channel and type 1 disables the space channel for today, before the share panel
    /// opens.
    /// </summary>
    public void OpenShareViewBtnClick()
    {
        if (FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();
            if(FGuildManager.Instance)
            {
                if(FGuildManager.Instance.IsSharedTodayByType(0)) FShareManager.Instance.isDisabledFriend = true;
                if(FGuildManager.Instance.IsSharedTodayByType(1)) FShareManager.Instance.isDisabledSpace = true;
            }
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareSelfGuildPanel.Show();
        }
    }

    public void OnShop()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildShopState), null);
    }

    /// <summary>
    /// A click during the cooldown is dropped. Otherwise it sends the sign request and starts the
    /// 2-second window. The sign buttons themselves change only when RefreshSign runs.
    /// </summary>
    public void SignBtnClick()
    {
        if (isSignCD)
        {
            return;
        }

        FGuildManager.Instance.HandleSignReq();
        isSignCD = true;

    }

    public void HaveSignBtnClick()
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(HaveSignedTipsId), 2.0f, 0.0f, 0.0f);
    }

    public void OnAddActivityBtnClick()
    {
    }

    public void OnShowRuleBtnClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Rule, true);
    }

    public void OnMatchingBtnClik()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState), null);
    }

    public void OnGiftPanel()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.SelfGift, true);
    }
    #endregion

    #region MemberPanel

    /// <summary>
    /// Writes the name of the first member with nTitle 2 into captionNameLabal; if no such member
    /// is found, the label keeps its previous text. The member panel is refreshed only while it is
    /// visible.
    /// </summary>
    public void RefreshMemberData()
    {
        mMembersList.Clear();
        mMembersList.AddRange(FGuildManager.Instance.mMemberInfos.Keys);
        for (int i = 0; i < mMembersList.Count; ++i)
        {
            FGuildMemberInfo memberInfo = FGuildManager.Instance.GetGuildMemberInfo(mMembersList[i]);
            if (memberInfo == null)
            {
                continue;
            }
            // 会长
            if (memberInfo.nTitle == 2)
            {
                if (captionNameLabal)
                {
                    captionNameLabal.text = memberInfo.strName;
                }
                break;
            }
        }

        RefreshMemberNum();
        RefreshSign();
        RefreshActivity();
        if (guildMemberPanel != null && guildMemberPanel.gameObject.activeSelf)
        {
            guildMemberPanel.RefreshMember();
        }
    }

    public void RefreshMemberNum()
    {
        FGuildSummaryInfo guildInfo = FGuildManager.Instance.mSelfGuildDetailInfo;
        if (LabelMemberNum != null && guildInfo != null)
        {
            LabelMemberNum.text = guildInfo.nMemberCount + "/" + guildInfo.nMaxMemberNum;
        }
    }

    /// <summary>
    /// Returns the clicked member's index plus 2, capped at the last index. It returns 0 for a null
    /// or empty list, or when clickMemberRoleId is not in the list. Example: with 10 ids (last
    /// index 9), a match at 3 gives 5 and a match at 8 gives 9.
    /// </summary>
    public int GetAdjustIndex(List<ulong> showList)
    {
        if (showList == null || showList.Count < 1)
        {
            return 0;
        }
        ulong selectRoleId = FGuildManager.Instance.clickMemberRoleId;
        int count = showList.Count - 1;
        for (int i = 0; i < showList.Count; ++i)
        {
            if (showList[i] == selectRoleId)
            {
                return i + 2 > count ? count : i + 2;
            }
        }
        return 0;
    }

    /// <summary>
    /// Forwards a single-member redraw only while the member panel is visible.
    /// </summary>
    public void RefreshMemberItemOne(ulong guild)
    {
        if (guildMemberPanel && guildMemberPanel.gameObject.activeSelf)
        {
            guildMemberPanel.RefreshMemberItemOne(guild);
        }
    }


    #endregion

    #region BaseInfo
    /// <summary>
    /// Shows exactly one of the sign and signed buttons. The red dot is set only in the unsigned
    /// branch, so after signing it keeps whatever state it last had.
    /// </summary>
    public void RefreshSign()
    {
        if (FGuildManager.Instance.IsSign())
        {
            if (BtnSignView)
                BtnSignView.SetActive(false);

            if (BtnHaveSignedView)
                BtnHaveSignedView.SetActive(true);
        }
        else
        {
            if (BtnSignView)
                BtnSignView.SetActive(true);

            if (BtnHaveSignedView)
                BtnHaveSignedView.SetActive(false);

            if (SignBtnRedPoint)
            {
                if (FGuildManager.Instance.IsSignRedpoint())
                {
                    SignBtnRedPoint.SetActive(true);
                }
                else
                {
                    SignBtnRedPoint.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The total and daily labels need the detail info; the weekly label is written even when it is
    /// null, because it reads only the player's gid. Example daily text: "35/100" from day activity
    /// 35 and iDailyMemberLivenessLimit 100.
    /// </summary>
    public void RefreshActivity()
    {
        FGuildSummaryInfo guildInfo = FGuildManager.Instance.mSelfGuildDetailInfo;

        if (LabelActivity && guildInfo != null)
            LabelActivity.text = guildInfo.nActivity.ToString();

        if (LabelActivityDay && guildInfo != null)
            LabelActivityDay.text = FGuildManager.Instance.GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid) + "/" + guildInfo.iDailyMemberLivenessLimit;

        if (LabelActivityWeek)
            LabelActivityWeek.text = FGuildManager.Instance.GetMemberWeekActivity(FGlobalPlayerData.Instance.PlayerGid).ToString();

        RefreshGiftPoint();
    }

    /// <summary>
    /// Returns before touching any widget when detail info is not yet cached, so every label keeps
    /// its previous value.
    /// </summary>
    public void RefreshBaseInfo()
    {
        FGuildSummaryInfo guildInfo = FGuildManager.Instance.mSelfGuildDetailInfo;
        if (guildInfo == null)
        {
            return;
        }

        if (TextureIcon)
        {
            // Reloads the guild icon only when the index differs from the last one loaded or the
            // texture has been cleared, which avoids a reload on every refresh.
            if (guildInfo.nIconIndex != nLastIconIndex || TextureIcon.mainTexture == null)
            {
                FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(guildInfo.nIconIndex));
                nLastIconIndex = guildInfo.nIconIndex;
            }
        }

        if (LabelName)
            LabelName.text = guildInfo.strName;

        if (LabelID)
            LabelID.text = guildInfo.ullID.ToString();

        if (LabelLevel)
            LabelLevel.text = FGuildManager.getGuildLevelTypeName(guildInfo.nLevel);

        if (SpriteLevel)
            SpriteLevel.spriteName = FGuildManager.getGuildLevelTypeIcon(guildInfo.nLevel);

        RefreshMemberNum();

        if (guildMemberPanel && guildMemberPanel.gameObject.activeSelf)
        {
            guildMemberPanel.RefreshMemberNum();
        }

        if (LabelNotify)
        {
            // An empty or null announcement falls back to a table message that depends on whether
            // the local player holds a job.
            if (string.IsNullOrEmpty(guildInfo.strAnnouncement))
            {
                LabelNotify.text = FGuildManager.Instance.SelfGuildJob != 0 ? FTableMgr.Instance.GetPopMsgStr(DefaultAdminNoticeContentId) : FTableMgr.Instance.GetPopMsgStr(DefaultMemberNoticeContentId);
            }
            else
            {
                LabelNotify.text = guildInfo.strAnnouncement;
            }
        }

        if (FGuildManager.Instance.SelfGuildJob != 0)
        {
            ResetAdminButton(true);
        }
        else
        {
            ResetAdminButton(false);
        }

        RefreshSign();
        RefreshActivity();
        // The rename button is hidden for guest logins or when function 25 is forbidden; otherwise
        // it shows only when SelfGuildJob is exactly 2.
        if (btnChangeName)
        {
            if(FGlobalMiscData.Instance.IsGuestLogin || FGlobalMiscData.Instance.CheckFuncForbid(25))
            {
                btnChangeName.SetActive(false);
            }
            else
            {
                btnChangeName.SetActive(FGuildManager.Instance.SelfGuildJob == 2);
            }
        }
    }

    /// <summary>
    /// The dot shows the count of mApplyListMembers when CheckLogRedPoint is true; when the dot is
    /// hidden, the label text is left unchanged.
    /// </summary>
    public void RefreshApplyDot()
    {
        if (FGuildManager.Instance.CheckLogRedPoint())
        {
            if (logRedPoint != null)
            {
                logRedPoint.SetActive(true);
            }

            if (logRedPointLabel)
            {
                logRedPointLabel.text = FGuildManager.Instance.mApplyListMembers.Count.ToString();
            }
        }
        else
        {
            if (logRedPoint != null)
            {
                logRedPoint.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Either FGlobalMiscData flag checked here hides both share buttons. Otherwise exactly one of
    /// them shows, depending on IsSharedTodayAll; if FGuildManager.Instance is null, neither button
    /// is touched.
    /// </summary>
    public void RefreshShareBtn()
    {
        if (FGlobalMiscData.Instance.isAppleReview || FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (BtnShareView) BtnShareView.SetActive(false);
            if (BtnHaveSharedView) BtnHaveSharedView.SetActive(false);
            return;
        }
        if (FGuildManager.Instance != null)
        {
            if (FGuildManager.Instance.IsSharedTodayAll())
            {
                if (BtnShareView) BtnShareView.SetActive(false);
                if (BtnHaveSharedView) BtnHaveSharedView.SetActive(true);
            }
            else
            {
                if (BtnShareView) BtnShareView.SetActive(true);
                if (BtnHaveSharedView) BtnHaveSharedView.SetActive(false);
            }
        }

    }

    void OnBtnChatClick(GameObject go)
    {
        // Opens the shared chat panel with the Team and All channels.
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.Team, EChatChn.All);
    }

    /// <summary>
    /// Renaming requires at least one of item 3183. Without it, an OK/NO popup is built by
    /// formatting that item's name into pop message 700281, with OnCheckGoToShop as the callback; a
    /// missing table record only logs an error.
    /// </summary>
    public void ChangeName()
    {
        if (StorageModule.Instance.GetItemCount(3183) <= 0)
        {
            tdrStruct.ResItemInfo tdrResInfo = FTableMgr.Instance.itemDescTable.FindRecord(3183);
            if (tdrResInfo != null)
            {
                string strTips = string.Format(FTableMgr.Instance.GetPopMsgStr(700281), FTableMgr.BytesToString(ref tdrResInfo.szItemName));
                FPopMsgMgr.Instance.Show(strTips, POPMSG_TYPE.OK_NO, string.Empty, OnCheckGoToShop, null, null, 0, false);
            }
            else
            {
                FDebug.LogError("Item 3183 is null");
            }
            return;
        }

        FFrontEndHUD.Instance.changeNamePanel.Show(FUIChangeName.EChangeNameType.GUILD);
    }

    /// <summary>
    /// Choosing NO does nothing. Choosing OK shows message 400024 when shop access is disabled, or
    /// else opens the shop on the PropConsum tab.
    /// </summary>
    void OnCheckGoToShop(bool isTrue)
    {
        if (isTrue)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2.0f, 0.0f, 0.0f);
                return;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
        }
    }

    #endregion
}
