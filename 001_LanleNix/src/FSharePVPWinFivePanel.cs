/*
 * Shows the in-game share panel for a PVP win and has two Show overloads. One takes competition
 * result items and turns on the competition title, area and grade icon. The other takes per-match
 * person info, sets the fight tip by mode and hides the competition parts. Both check their lists
 * and counts, then call ResetData, which restarts the wait, marks the panel current, activates it,
 * replays tweeners and particles and writes the team totals. They then convert the entries through
 * the share manager and pass them to SetPlayer. Awake adds the HUD reference and OnDestroy removes
 * it.
 */
using System;
using UnityEngine;

public class FSharePVPWinFivePanel : FSharePanelBase
{
    //双方玩家数据
    public FSharePVPPlayerInfo[] leftPlayer;
    /// <summary>
    /// SetPlayer walks these arrays by index, so their lengths cap how many players each side
    /// shows.
    /// </summary>
    public FSharePVPPlayerInfo[] rightPlayer;


    public UILabel winTotalScoreLabel;
    public UILabel failTotalScoreLabel;

    /// <summary>
    /// The competition Show turns these on and the person-info Show turns them off, because the
    /// same panel serves both kinds of match.
    /// </summary>
    public GameObject competitionTitle;
    public GameObject competitionObj;
    public UISprite gradeSprite;

    /// <summary>
    /// 战斗标签栏
    /// </summary>
    public UILabel fightTips;

    private UITweener[] twns;

    /// <summary>
    /// Collected once in Awake and replayed by ResetData on every show.
    /// </summary>
    private UnpauseParticleSystem[] UnPar;

    public override void Awake()
    {

        twns = this.gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }

        UnPar = this.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();

        base.Awake();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVPWinFive = this;
        }

        panelStyle = FShareManager.PanelStyle.InGame;

        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.sharePVPFiveTime;
        }
    }

    public void Show(FCompetitionResultItem[] leftList, int leftCount, FCompetitionResultItem[] rightList, int rightCount)
    {
        //判断数据合法性
        if (leftList == null || rightList == null)
        {
            return;
        }

        //判断数据合法性
        if (leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
        {
            return;
        }
        
        // ResetData runs before SetPlayer, so the panel is active and its totals written before
        // the cards are filled. SetCompetitionData runs last, after the competition parts are
        // turned on.
        ResetData();
        //数据转化
        SharePVPData[] selfLeftList = FShareManager.Instance.ComItemToPVPData(leftList);
        SharePVPData[] selfRightList = FShareManager.Instance.ComItemToPVPData(rightList);

        SetPlayer(selfLeftList, leftCount, selfRightList, rightCount);

        if (competitionTitle)
        {
            competitionTitle.SetActive(true);
        }

        if (competitionObj)
        {
            competitionObj.SetActive(true);
        }

        SetCompetitionData();
    }

    public void Show(FPVPPersonInfo[] leftList, int leftCount, FPVPPersonInfo[] rightList, int rightCount)
    {
        //判断数据合法性
        if (leftList == null || rightList == null)
        {
            return;
        }

        //判断数据合法性
        if (leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
        {
            return;
        }

        // In happy mode the tip joins the mode name and a message-table string. Otherwise it is a
        // single message-table string.
        if (fightTips)
        {
            if (FPVPManger.Instance.IsHappyMode())
            {
                fightTips.text = string.Format("{0}{1}", FPVPManger.Instance.GetModeName(), FTableMgr.Instance.GetPopMsgStr(655));
            }
            else
            {
                fightTips.text = FTableMgr.Instance.GetPopMsgStr(700593);
            }
        }

        ResetData();
        //数据转化
        SharePVPData[] selfLeftList = FShareManager.Instance.PerInfoToPVPData(leftList);
        SharePVPData[] selfRightList = FShareManager.Instance.PerInfoToPVPData(rightList);

        SetPlayer(selfLeftList, leftCount, selfRightList, rightCount);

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
    /// Called from the competition Show; it exits quietly at any missing link in the chain from grade
    /// to config.
    /// </summary>
    private void SetCompetitionData()
    {
        if (gradeSprite == null)
        {
            return;
        }

        if (FCompetitionMgr.Instance == null)
        {
            return;
        }

        if (FCompetitionMgr.Instance.CompetitionResult == null)
        {
            return;
        }

        if (FCompetitionMgr.Instance.CompetitionResult.lmResultData == null)
        {
            return;
        }

        // The current grade is the key into the level config, and that config's grade-icon bytes
        // become the sprite name.
        Int32 iCurGrade = FCompetitionMgr.Instance.CompetitionResult.lmResultData.iCurGrade;
        tdrStruct.ResLmLevelConfig lmlevelCfg = FTableMgr.Instance.resLMLevelCfg.FindRecord(iCurGrade);
        if (lmlevelCfg == null)
        {
            return;
        }
        gradeSprite.spriteName = FTableMgr.BytesToString(ref lmlevelCfg.szGradeIcon);
    }

    /// <summary>
    /// 重置积分活动数据
    /// </summary>
    public void ResetData()
    {
        //等待时间置0
        ResetWaitAction();

        //全局显示
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVPFIVE;
        this.gameObject.SetActive(true);

        //曲线UITweener 击活
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        if (UnPar != null)
        {
            for (int i = 0; i < UnPar.Length; ++i)
            {
                UnPar[i].Replay();
            }
        }

        // Set to 0.75 on every show, so any change made to it between shows is overwritten.
        scaleFactor = 0.75f;


        FGameManager gm = FPlayerController.Instance.GameManager;
        if (gm)
        {
            //设置各方总分数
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

    /// <summary>
    /// 通过数据赋值
    /// 玩家信息
    /// </summary>
    private void SetPlayer(SharePVPData[] leftList, int leftCount, SharePVPData[] rightList, int rightCount)
    {
        //判断数据合法性
        if (leftList == null || rightList == null)
        {
            return;
        }

        //判断数据合法性
        if (leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
        {
            return;
        }

        // Copying into a new array leaves the share manager's converted list in its original
        // order.
        SharePVPData[] finalLeftList = new SharePVPData[leftList.Length];
        for (int i = 0; i < finalLeftList.Length; ++i)
        {
            finalLeftList[i] = leftList[i];
        }

        // The local player's entry is swapped into slot 0 of the copy, so gids [A, self, B] become
        // [self, A, B]. The right side keeps the order it was given.
        for (int i = 0; i < finalLeftList.Length; ++i)
        {
            if (finalLeftList[i].playerGid == FGlobalPlayerData.Instance.PlayerGid && i != 0)
            {
                SharePVPData temp = finalLeftList[0];
                finalLeftList[0] = finalLeftList[i];
                finalLeftList[i] = temp;
            }
        }

        for (int i = 0; i < leftPlayer.Length; ++i)
        {
            // A card is shown only when its index is below both the list length and leftCount. For
            // example, five cards, five entries and leftCount 4 show cards 0 to 3 and hide card 4.
            if (i >= finalLeftList.Length || i > leftCount - 1)
            {
                leftPlayer[i].gameObject.SetActive(false);
            }
            else
            {
                leftPlayer[i].gameObject.SetActive(true);
                leftPlayer[i].SetData(finalLeftList[i]);
            }
        }

        for (int i = 0; i < rightPlayer.Length; ++i)
        {
            // The right cards follow the same rule, checked against rightList.Length and
            // rightCount.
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
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVPWinFive = null;
        }
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
