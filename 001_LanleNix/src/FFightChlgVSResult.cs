/*
 * Shows the result panel for a challenge-VS session, both in game and in the lobby. Awake
 * registers the panel with whichever HUDs exist, subscribes to the share-success event and binds
 * the two buttons. Show reads the session result list from the gameble manager, fills up to
 * players.Length rows and finds the local player's entry. It shows the award only once every entry
 * has reached a finished state. The Flaunt button depends on the local player's rank and the share
 * state, and it is re-evaluated when a share succeeds. The OK button either refreshes the lobby
 * through events or leaves the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class FFightChlgVSResult : MonoBehaviour, IEventListener
{
    #region Components
    public GameObject btnOK;

    public GameObject btnFlaunt;

    public GameObject tips;

    public GameObject award;

    public UISprite awardType;

    public UILabel awardValue;

    public UILabel awardChlg;

    public GameObject forceEndResaon;

    public FFightChlgVSPlayeritem[] players;

    public GameObject shareAward;

    #endregion

    #region Variables
    private List<protocol.MttResultItem> result;

    private protocol.MttResultItem selfInfo;

    /// <summary>
    /// Decides which HUD's share panel the Flaunt button opens; Show sets it on each call.
    /// </summary>
    private FShareManager.PanelStyle panelStyle = FShareManager.PanelStyle.MainPage;

    /// <summary>
    /// Exit type used by the OK button when no lobby HUD exists; it is set from outside this class.
    /// </summary>
    [HideInInspector]
    public EExitGameType chlgVsExitGameInnerType;
    #endregion

    #region MonoLogics

    void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.chlgVSResult = this;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.chlgVSResult = this;
        }
        // The listener is attached here and detached in OnDestroy, so it stays registered while
        // the panel is hidden. OnFireEvent therefore checks activeSelf.
        AttachEvent();
        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
        UIEventListener.Get(btnFlaunt).onClick = OnBtnFlauntClick;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_SHARED_SUCCESS);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_SHARED_SUCCESS);
    }

    #endregion

    #region IEventListener
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            //分享成功通知
            case GameLogicEventDefs.EVENT_SHARED_SUCCESS:
                // Refreshes only when this panel is visible and the current share panel is the
                // challenge-VS one, so shares from other panels are ignored.
                if (this.gameObject.activeSelf && FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.CHLGVS)
                {
                    RefreshBtnShow();
                }
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    #region Methods
    public void Show(FShareManager.PanelStyle style = FShareManager.PanelStyle.MainPage)
    {
        panelStyle = style;

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            // Hides the in-game pause panel so it does not stay open behind the results.
            FPlayerController.Instance.myHUD.gamePause.gameObject.SetActive(false);
        }

        this.gameObject.SetActive(true);

        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

        result = FGameRoot.Instance.gamebleMgr.curSessionResult;
        // With no result list, the panel is shown but the rows, tips, award and buttons keep their
        // state from the previous Show.
        if (result == null)
        {
            return;
        }
        // Every row is hidden first so that rows past the result count stay hidden.
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].gameObject.SetActive(false);
        }
        // Only the first min(result count, row count) entries are shown. For example, 10 results
        // with 8 rows shows the first 8.
        for (int i = 0, count = Mathf.Min(result.Count, players.Length); i < count; ++i) //面板容纳人数
        {
            players[i].SetData(result[i], i);
        }

        int forceStateCount = 0;
        protocol.MttResultItem itemData;
        // selfInfo is cleared so that an entry from an earlier session is never reused if the
        // local player is absent from this list.
        selfInfo = null;
        for (int i = 0; i < result.Count; ++i)
        {
            itemData = result[i];
            // Counts every entry with a state of 6 or more, including entries beyond the visible
            // rows. When the count reaches result.Count, everyone has finished.
            if (itemData.iMttState >= 6)
            {
                ++forceStateCount;
            }
            if (itemData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                selfInfo = itemData;
            }
        }
        //是否所有人结算
        tips.SetActive(!(forceStateCount >= result.Count));
        //没有所有人结算时，不显示奖励
        award.SetActive(false);
        // The award appears only when everyone has finished and the local entry was found.
        // Diamonds take precedence over money, and if both are zero the award stays hidden,
        // although the challenge-coin label is still written.
        if (selfInfo != null && forceStateCount >= result.Count)//全部结算
        {
            if (selfInfo.stAwardInfo.iDiamondNum > 0)
            {
                awardType.spriteName = "T_BG_AdvanceFail_06";
                awardValue.text = selfInfo.stAwardInfo.iDiamondNum.ToString();
                award.SetActive(true);
            }
            else if (selfInfo.stAwardInfo.iMoneyNum > 0)
            {
                awardType.spriteName = "T_icon_jiangli_05";
                awardValue.text = selfInfo.stAwardInfo.iMoneyNum.ToString();
                award.SetActive(true);
            }
            awardChlg.text = selfInfo.stAwardInfo.iChlgCoinNum.ToString();
        }
        RefreshBtnShow();
        RefreshShareAward();
        //是否被强制结束
        if (FGameRoot.Instance.gamebleMgr.curGetChlgResultId != 0 && FGameRoot.Instance.gamebleMgr.forceEndId != 0 && FGameRoot.Instance.gamebleMgr.curGetChlgResultId == FGameRoot.Instance.gamebleMgr.forceEndId)
        {
            if (forceEndResaon)
            {
                forceEndResaon.SetActive(true);
            }
        }
        else
        {
            if (forceEndResaon)
            {
                forceEndResaon.SetActive(false);
            }
        }
    }

    private void RefreshShareAward()
    {
        if (shareAward)
        {
            // The share-award marker is visible when CheckActiveState returns true for either 14
            // or 0.
            if (FShareManager.Instance.CheckActiveState(14) || FShareManager.Instance.CheckActiveState(0))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    private void RefreshBtnShow()
    {
        // Flaunt is offered when the local rank is non-zero and at most 2, the platform-review and
        // guest flags are off, and not all shares are done. When it is visible, OK moves left to
        // make room; otherwise OK is centered.
        if (selfInfo != null && selfInfo.iRankResult != 0 && selfInfo.iRankResult <= 2 && !FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && !FShareManager.Instance.IsShareAllDone())
        {
            btnFlaunt.SetActive(true);
            btnOK.transform.localPosition = new Vector3(-200, -271);
        }
        else
        {
            btnFlaunt.SetActive(false);
            btnOK.transform.localPosition = new Vector3(0, -271);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region Slots
    private void OnBtnOKClick(GameObject go)
    {
        // A lobby HUD means the panel is open in the lobby, so only refresh events are fired.
        // Otherwise the challenge flag is cleared and the game is exited with the preset exit
        // type.
        Hide();
        if (FFrontEndHUD.Instance != null)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_ChlgRecord_Refresh, null, null);

            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_ChlgVSResult_Refresh, null, null);
        }
        else
        {
            FChallengeManager.IsChlging = false;
            FGlobalMiscData.Instance.ExitGameInner(chlgVsExitGameInnerType);
        }
    }

    private void OnBtnFlauntClick(GameObject go)
    {
        // Without the local player's entry there is nothing to share, so the click does nothing.
        if (selfInfo == null)
            return;

        if (panelStyle == FShareManager.PanelStyle.MainPage)
        {
            if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.shareChlgVSWinPanel != null)
            {
                FFrontEndHUD.Instance.shareChlgVSWinPanel.Show(selfInfo, FShareManager.PanelStyle.MainPage);
            }
        }
        else if (panelStyle == FShareManager.PanelStyle.InGame)
        {
            if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.shareChlgVSWinPanel != null)
            {
                FPlayerController.Instance.myHUD.shareChlgVSWinPanel.Show(selfInfo, FShareManager.PanelStyle.InGame);
            }
        }

    }
    #endregion

    void OnDestroy()
    {
        DetachEvent();
    }
}
