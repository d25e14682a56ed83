/*
 * Shows a PVP result card with both sides' players and team scores in the in-game HUD, to be
 * captured for sharing once the base class timer runs out. Each Show overload converts its input
 * list to SharePVPData through FShareManager, then runs ResetData (timer, tweens, particles,
 * scores) and SetPlayer (slot filling). The competition overload also sets the grade sprite from
 * the level table. Awake sets the HUD back-reference and OnDestroy clears it.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class FSharePVPWinTwoPanel : FSharePanelBase
{
    public FSharePVPPlayerInfo[] leftPlayer;
    public FSharePVPPlayerInfo[] rightPlayer;
    public UILabel winTotalScoreLabel;
    public UILabel failTotalScoreLabel;
    public GameObject competitionTitle;
    public GameObject competitionObj;
    /// <summary>
    /// Sprite whose name comes straight from the grade table entry, rather than from a texture
    /// loaded by path.
    /// </summary>
    public UISprite gradeSprite;

    private UITweener[] twns;
    private UnpauseParticleSystem[] UnPar;

    public override void Awake()
    {
        // Gathered while the panel is still active, because base.Awake deactivates it and inactive
        // children would then be skipped.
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
            FPlayerController.Instance.myHUD.sharePVPWinTwo = this;
        }
        panelStyle = FShareManager.PanelStyle.InGame;
        if (FShareManager.Instance != null)
        {
            // The show duration comes from FShareManager's value for this panel when the manager
            // exists; otherwise the base default applies.
            this.showTime = FShareManager.Instance.sharePVPTwoTime;
        }
    }

    public void Show(FCompetitionResultItem[] leftList, int leftCount, FCompetitionResultItem[] rightList, int rightCount)
    {
        // Rejects empty sides and non-positive counts before anything changes, so a rejected call
        // neither shows the panel nor starts a capture.
        if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0) return;
        ResetData();
        SharePVPData[] leftData = FShareManager.Instance.ComItemToPVPData(leftList);
        SharePVPData[] rightData = FShareManager.Instance.ComItemToPVPData(rightList);
        SetPlayer(leftData, leftCount, rightData, rightCount);

        if (competitionTitle)
        {
            // Competition results turn these objects on; the FPVPPersonInfo overload turns them
            // off.
            competitionTitle.SetActive(true);
        }
        if (competitionObj)
        {
            competitionObj.SetActive(true);
        }
        // Runs after the slots are filled. Any missing data along the grade lookup leaves the
        // sprite unchanged.
        SetCompetitionData();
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

    private void SetCompetitionData()
    {
        if (gradeSprite == null) return;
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
        // The table field is converted from bytes and used directly as the sprite name.
        gradeSprite.spriteName = FTableMgr.BytesToString(ref itemData.szGradeIcon);
    }

    public void ResetData()
    {
        // Restarts the countdown from zero and records this panel as the current share panel
        // before the object is activated.
        ResetWaitAction();
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVPTWO;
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

        // Passed to the share interface with the captured image.
        scaleFactor = 0.75f;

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
        // Copying keeps the swap that follows from reordering the array that came from the caller.
        SharePVPData[] leftData = new SharePVPData[leftList.Length];
        for (int i = 0; i < leftData.Length; i++)
        {
            leftData[i] = leftList[i];
        }
        // When the local player's entry is found at an index other than 0, it is swapped into
        // index 0, so that player takes the first left slot.
        for (int i = 0; i < leftData.Length; i++)
        {
            if (leftData[i].playerGid == FGlobalPlayerData.Instance.PlayerGid && i != 0)
            {
                SharePVPData temp = leftData[0];
                leftData[0] = leftData[i];
                leftData[i] = temp;
            }
        }
        // Example: with 2 entries, leftCount 3 and 5 slots, slots 0 and 1 are filled and slots 2
        // to 4 are hidden, because the data length limits them first.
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
        // Right-side entries keep their incoming order.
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
        // Clears the HUD reference that Awake set.
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVPWinTwo = null;
        }
    }
    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }


}
