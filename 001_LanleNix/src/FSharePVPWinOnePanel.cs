/*
 * Shows a two-team PVP result card in the in-game HUD, with one row of player slots per side and
 * both team scores, then leaves it to the base class timer to capture the card for sharing. Each
 * Show overload first converts its input to SharePVPData through FShareManager. It then calls
 * ResetData, which arms the timer, replays the tweens and particles and writes the scores. Last,
 * SetPlayer fills the slots. Awake registers the panel on the player HUD and OnDestroy removes it,
 * so the HUD reference lasts only as long as this object.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class FSharePVPWinOnePanel : FSharePanelBase
{
    /// <summary>
    /// Slot views for each side. A slot with no matching data, or one beyond the given count, is
    /// hidden rather than cleared.
    /// </summary>
    public FSharePVPPlayerInfo[] leftPlayer;
    public FSharePVPPlayerInfo[] rightPlayer;
    public UILabel winTotalScoreLabel;
    public UILabel failTotalScoreLabel;
    public GameObject competitionTitle;
    public GameObject competitionObj;
    public UITexture gradeIcon;

    /// <summary>
    /// Tweeners and particle players are found once in Awake and restarted on every ResetData.
    /// </summary>
    private UITweener[] twns;
    private UnpauseParticleSystem[] UnPar;

    public override void Awake()
    {
        // These are collected before base.Awake deactivates the object. GetComponentsInChildren
        // without includeInactive skips inactive objects, so called afterwards it would find
        // nothing.
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }
        UnPar = gameObject.GetComponentsInChildren<UnpauseParticleSystem>();
        base.Awake();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVPWinOne = this;
        }
        panelStyle = FShareManager.PanelStyle.InGame;
        if (FShareManager.Instance != null)
        {
            // Without an FShareManager, the base default of 4 seconds before capture stays in
            // place.
            this.showTime = FShareManager.Instance.sharePVPOneTime;
        }
    }

    public void Show(FCompetitionResultItem[] leftList, int leftCount, FCompetitionResultItem[] rightList, int rightCount)
    {
        // An empty side or a non-positive count returns at once, leaving the panel as it was, with
        // no reset and no timer armed.
        if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0) return;
        ResetData();
        SharePVPData[] leftData = FShareManager.Instance.ComItemToPVPData(leftList);
        SharePVPData[] rightData = FShareManager.Instance.ComItemToPVPData(rightList);
        SetPlayer(leftData, leftCount, rightData, rightCount);

        if (competitionTitle)
        {
            // Competition results show the competition title and object. The FPVPPersonInfo
            // overload hides them again, because the same panel is reused between calls.
            competitionTitle.SetActive(true);
        }
        if (competitionObj)
        {
            competitionObj.SetActive(true);
        }
    }

    public void Show(FPVPPersonInfo[] leftList, int leftCount, FPVPPersonInfo[] rightList, int rightCount)
    {
        if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0) return;
        ResetData();
        SharePVPData[] leftData = FShareManager.Instance.PerInfoToPVPData(leftList);
        SharePVPData[] rightData = FShareManager.Instance.PerInfoToPVPData(rightList);
        SetPlayer(leftData, leftCount, rightData, rightCount);

        if (competitionTitle)
        {
            competitionTitle.SetActive(false);
        }
        if (competitionObj)
        {
            competitionObj.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the grade icon texture for the current competition grade. Each missing link (icon
    /// widget, manager, result, result data, table record) ends the method quietly and leaves the
    /// icon unchanged.
    /// </summary>
    private void SetCompetitionData()
    {
        if (gradeIcon == null) return;
        if (FCompetitionMgr.Instance == null)
            return;
        if (FCompetitionMgr.Instance.CompetitionResult == null)
            return;
        if (FCompetitionMgr.Instance.CompetitionResult.lmResultData == null)
            return;
        int levelID = FCompetitionMgr.Instance.CompetitionResult.lmResultData.iCurGrade;

        var itemData = FTableMgr.Instance.resLMLevelCfg.FindRecord(levelID);
        if (itemData == null)
            return;
        FUICommon.SetItemIconByPath(gradeIcon, FCompetitionMgr.Instance.DefaultIconPath(FTableMgr.BytesToString(ref itemData.szGradeIcon)));
    }

    public void ResetData()
    {
        // Arms the base class countdown, so the capture runs showTime seconds after this call.
        ResetWaitAction();
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVPONE;
        gameObject.SetActive(true);
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        if (UnPar != null)
        {
            for (int i = 0; i < UnPar.Length; i++)
            {
                UnPar[i].Replay();
            }
        }

        // Scale that CutAndShow hands to the share interface along with the captured image.
        scaleFactor = 0.75f;

        // Our team's score goes to the win label and the enemy's score to the fail label. Without
        // a game manager, both labels keep their previous text.
        FGameManager gm = FPlayerController.Instance.GameManager;
        if (gm)
        {
            if (winTotalScoreLabel)
            {
                winTotalScoreLabel.text = gm.OurTeamScore.ToString();
            }
            if (failTotalScoreLabel)
            {
                failTotalScoreLabel.text = gm.EnemyTeamScore.ToString();
            }
        }
    }

    private void SetPlayer(SharePVPData[] leftList, int leftCount, SharePVPData[] rightList, int rightCount)
    {
        if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0) return;
        // The left side is copied so that the swap below reorders only this copy, and the caller's
        // array keeps its order.
        SharePVPData[] leftData = new SharePVPData[leftList.Length];
        for (int i = 0; i < leftData.Length; i++)
        {
            leftData[i] = leftList[i];
        }
        // Moves the local player to the first slot. For example, with [A, B, P] where P is the
        // local player, index 2 swaps with index 0, giving [P, B, A].
        for (int i = 0; i < leftData.Length; i++)
        {
            if (leftData[i].playerGid == FGlobalPlayerData.Instance.PlayerGid && i != 0)
            {
                SharePVPData temp = leftData[0];
                leftData[0] = leftData[i];
                leftData[i] = temp;
            }
        }
        // A slot is filled only if both the data length and the count reach it. With 3 entries,
        // leftCount 2 and 4 slots, slots 0 and 1 are filled, slot 2 is hidden by the count and
        // slot 3 by the data length.
        for (int i = 0; i < leftPlayer.Length; i++)
        {
            if (i >= leftData.Length || i > leftCount - 1)
            {
                leftPlayer[i].gameObject.SetActive(false);
            }
            else
            {
                leftPlayer[i].gameObject.SetActive(true);
                leftPlayer[i].SetData(leftData[i]);
            }
        }
        // The right side is used in its given order, with no copy and no reordering.
        for (int i = 0; i < rightPlayer.Length; i++)
        {
            if (i >= rightList.Length || i > rightCount - 1)
            {
                rightPlayer[i].gameObject.SetActive(false);
            }
            else
            {
                rightPlayer[i].gameObject.SetActive(true);
                rightPlayer[i].SetData(rightList[i]);
            }
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the HUD reference set in Awake, so the HUD does not keep pointing at a destroyed
        // panel.
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVPWinOne = null;
        }
    }

    /// <summary>
    /// Only deactivates the panel. Slot and label contents stay until the next Show overwrites
    /// them.
    /// </summary>
    public override void Hide()
    {
        gameObject.SetActive(false);
    }
}
