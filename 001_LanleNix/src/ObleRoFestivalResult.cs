/*
 * Shows the win or loss screen for the festival mode. Awake registers the panel with the HUD,
 * binds whichever buttons are present and records where the reward container starts. Show switches
 * between the win and fail roots. On a loss it fills the upgrade texts and the failure reason; on
 * a win it calls SetRewardItems, which reads the cached game-end response, fills the gold,
 * experience and item slots, and shifts the container to center the items. Hide and Destroy put
 * the container back at its recorded position, so the shift from one win does not carry into the
 * next.
 */
using UnityEngine;

//嘉年华玩法结果界面
public class ObleRoFestivalResult : MonoBehaviour
{

    #region Components
    /// <summary>
    /// 胜利奖励根节点
    /// </summary>
    public GameObject winRoot;

    /// <summary>
    //失败奖励根节点
    /// </summary>
    public GameObject failRoot;

    /// <summary>
    /// 胜利确认按钮
    /// </summary>
    public GameObject btnWinSure;

    /// <summary>
    /// 失败确认按钮
    /// </summary>
    public GameObject btnFailSure;

    /// <summary>
    /// 武器按钮
    /// </summary>
    public GameObject btnWeapon;

    /// <summary>
    /// 队伍按钮
    /// </summary>
    public GameObject btnTeam;

    /// <summary>
    /// 奖励Items(0金币，1经验，2・・奖励)
    /// </summary>
    public FUIItem[] rewardItems;

    /// <summary>
    /// 实际奖励Items容器
    /// </summary>
    public GameObject actualRewardItems;

    /// <summary>
    /// 滚动显示Label
    /// </summary>
    public FScrollAddLabel scrollAddLabel;

    /// <summary>
    /// 金币数量显示label
    /// </summary>
    public UILabel goldNumLabel;

    /// <summary>
    /// 经验数量显示label
    /// </summary>
    public UILabel expNumLabel;

    /// <summary>
    /// 武器按钮描述
    /// </summary>
    [Tooltip("武器按钮描述")]
    public UILabel labWeapon;

    /// <summary>
    /// 队伍按钮描述
    /// </summary>
    [Tooltip("队伍按钮描述")]
    public UILabel labTeam;

    /// <summary>
    /// 失败tips
    /// </summary>
    [Tooltip("失败tips")]
    public UILabel failTips;

    /// <summary>
    /// 失败原因描述
    /// </summary>
    [Tooltip("失败原因描述")]
    public UILabel failDesc;

    #endregion

    #region Variables
    /// <summary>
    /// 是否赢了
    /// </summary>
    private bool isWin = false;

    /// <summary>
    /// 实际奖励容器初始位置
    /// </summary>
    private Vector3 initRewardItemPos;
    #endregion
    #region MonoLogic
    #region Life cycle

    void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.festivalResult = this;
        }

        if (btnWinSure)
        {
            UIEventListener.Get(btnWinSure).onClick = OnBtnWinSureClick;
        }

        if (btnFailSure)
        {
            UIEventListener.Get(btnFailSure).onClick = OnBtnFailSureClick;
        }

        if (actualRewardItems)
        {
            // Captured once here. SetRewardItems shifts the container from its current position,
            // so it relies on Hide or Destroy restoring this value between wins.
            initRewardItemPos = actualRewardItems.transform.localPosition;
        }

        if (btnWeapon)
        {
            UIEventListener.Get(btnWeapon).onClick = OnBtnClick;
        }
        if (btnTeam)
        {
            UIEventListener.Get(btnTeam).onClick = OnBtnClick;
        }
    }

    void Start()
    {
    }
    #endregion

    #endregion
    #region Methods
    #region Public
    /// <summary>
    /// 展示结算
    /// </summary>
    public void Show(bool isWin)
    {
        this.isWin = isWin;
        if (this.isWin)
        {
            if (winRoot)
            {
                winRoot.gameObject.SetActive(true);
            }
            if (failRoot)
            {
                failRoot.gameObject.SetActive(false);
            }
        }
        else
        {
            if (winRoot)
            {
                winRoot.gameObject.SetActive(false);
            }
            if (failRoot)
            {
                failRoot.gameObject.SetActive(true);
            }
            if (labTeam)
            {
                labTeam.text = FTableMgr.Instance.GetPopMsgStr(346);
            }
            if (labWeapon)
            {
                labWeapon.text = FTableMgr.Instance.GetPopMsgStr(347);
            }

            if (failTips)
            {
                // The tip is built from the two label texts set just above.
                failTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(348), labWeapon.text, labTeam.text);
            }

            if (failDesc != null)
            {
                // The failure reason is shown only when the game's fail task has a description;
                // otherwise it is hidden.
                if (FGameManager.Instance != null && FGameManager.Instance.GameFailTask != null && FGameManager.Instance.GameFailTask.Desc != null)
                {
                    failDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(349), FGameManager.Instance.GameFailTask.Desc);
                    failDesc.gameObject.SetActive(true);
                }
                else
                {
                    failDesc.gameObject.SetActive(false);
                }
            }
        }

        // Rewards are filled only on a win; the fail screen shows no item slots.
        if (isWin)
        {
            SetRewardItems();
        }
    }

    /// <summary>
    /// 设置奖励rewardItems
    /// </summary>
    private void SetRewardItems()
    {
        // Every slot is hidden first, so slots beyond the reward count, or all slots when the
        // cache check fails, stay hidden.
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }

        FTempItem cacheItem = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA);
        // A missing cache, the wrong cache type, missing festival data or a non-zero error code
        // each log a warning and return. The slots stay hidden, the container is not shifted and
        // the gold and experience labels keep their old text.
        if (cacheItem == null)
        {
            FDebug.LogWarning("Festival GAME_END_RSP_DATA is cleard or not set");
            return;
        }

        FTempCacheGameEnd cache = cacheItem as FTempCacheGameEnd;
        if (cache == null || cache.festivalRspData == null)
        {
            FDebug.LogWarning("Festival GAME_END_RSP_DATA type error");
            return;
        }

        if (cache.festivalRspData.iEno != 0)
        {
            FDebug.LogWarning("Festival GAME_END_RSP_DATA rsp error: " + cache.festivalRspData.iEno);
            return;
        }

        if (goldNumLabel != null)
        {
            goldNumLabel.text = cache.festivalRspData.iGoldCnt.ToString();
        }

        if (expNumLabel != null)
        {
            expNumLabel.text = cache.festivalRspData.iExp.ToString();
        }

        //顺序要和策划字段的配置一样重要排序，重要度越高的排越前
        protocol.CSItemEntry entry = null;
        tdrStruct.ResItemInfo itemDesc = null;
        int count = 0;
        // Entries without an item-table record are skipped and not counted. Entries counted past
        // the number of slots still raise count but are not shown.
        for (int i = 0; i < cache.festivalRspData.chRewardCnt; i++)
        {
            entry = cache.festivalRspData.astRewards[i];
            if (entry != null)
            {
                itemDesc = FTableMgr.Instance.itemDescTable.FindRecord(entry.iResId);
                if (itemDesc != null)
                {
                    count++;
                    if (count <= rewardItems.Length)
                    {
                        rewardItems[count - 1].SetData(entry.iResId, 0, entry.nCnt, 0);
                    }
                }
            }
        }

        //修正列表
        float dx = (6 - count) * 90f / 2;
        Vector3 pos = actualRewardItems.transform.localPosition;
        pos.x += dx;
        actualRewardItems.transform.localPosition = pos;
    }
    #endregion
    #region Slot
    /// <summary>
    /// 按钮点击回调
    /// </summary>
    private void OnBtnClick(GameObject btn)
    {
        if (btn == btnWeapon)
        {
            // The panel hides before exiting, which also restores the reward container's position.
            Hide();
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.FestivalUpgradeWeapon);
        }
        else if (btn == btnTeam)
        {
            Hide();
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.FestivalUpgradeLansquenet);
        }
    }

    /// <summary>
    /// 胜利确认按钮点击回调
    /// </summary>
    private void OnBtnWinSureClick(GameObject btn)
    {
        Hide();
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    /// <summary>
    /// 失败确认按钮点击回调
    /// </summary>
    private void OnBtnFailSureClick(GameObject btn)
    {
        Hide();
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }
    #endregion
    #region Private



    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        // Restoring the position here undoes the centering shift so the next win starts from the
        // recorded position.
        this.gameObject.SetActive(false);

        //还原奖励容器位置
        if (actualRewardItems)
        {
            actualRewardItems.transform.localPosition = initRewardItemPos;
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // An ordinary public method that callers must invoke, not a Unity callback. It restores
        // the container's position and clears the HUD's reference to this panel.
        if (actualRewardItems)
        {
            actualRewardItems.transform.localPosition = initRewardItemPos;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.festivalResult = null;
        }
    }
    #endregion
    #endregion
}
