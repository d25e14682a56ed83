/*
 * Shows the in-game share panel for a two-team PVP bounty result. Show checks both lists and
 * counts, then calls ResetData. ResetData restarts the wait, marks this as the current share
 * panel, activates the object, replays tweeners and particles, sets a 0.75 scale factor and writes
 * both team totals from the game manager. Next, the share manager converts the result items and
 * SetPlayer fills the left and right player cards. Awake adds the panel's HUD reference and reads
 * the display time; OnDestroy removes the reference.
 */
using UnityEngine;

public class FSharePVPBountyPanel : FSharePanelBase
{
    //双方玩家数据
    public FSharePVPPlayerInfo[] leftPlayer;
    /// <summary>
    /// SetPlayer shows or hides each card by index, so the length of each array caps how many
    /// players that side can display.
    /// </summary>
    public FSharePVPPlayerInfo[] rightPlayer;


    /// <summary>
    /// These are filled from the game manager's own-team and enemy-team scores, not from the result
    /// lists.
    /// </summary>
    public UILabel winTotalScoreLabel;
    public UILabel failTotalScoreLabel;

    private UITweener[] twns;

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
            FPlayerController.Instance.myHUD._sharePVPBounty = this;
        }

        panelStyle = FShareManager.PanelStyle.InGame;

        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.sharePVPBountyTime;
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

        // ResetData runs before the conversion, so the panel is already active and marked current
        // when the cards are filled.
        ResetData();

        //数据转化
        SharePVPData[] selfLeftList = FShareManager.Instance.ComItemToPVPData(leftList);
        SharePVPData[] selfRightList = FShareManager.Instance.ComItemToPVPData(rightList);

        SetPlayer(selfLeftList, leftCount, selfRightList, rightCount);
    }

    /// <summary>
    /// 重置积分活动数据
    /// </summary>
    public void ResetData()
    {
        //等待时间置0
        ResetWaitAction();

        //全局显示
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVPBOUNTY;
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

        // The left list is copied into a new array, so the reordering below leaves the converted
        // array in its original order.
        SharePVPData[] finalLeftList = new SharePVPData[leftList.Length];
        for (int i = 0; i < finalLeftList.Length; ++i)
        {
            finalLeftList[i] = leftList[i];
        }

        // Any entry whose gid matches the local player is swapped into slot 0, so gids [A, B,
        // self] become [self, B, A]. The right list is not reordered.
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
            // A card is shown only if its index is below both the list length and leftCount. For
            // example, five cards, four entries and leftCount 3 show cards 0 to 2 and hide cards 3
            // and 4.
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
            FPlayerController.Instance.myHUD._sharePVPBounty = null;
        }
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
