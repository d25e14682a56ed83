/*
 * Shows a revive prompt with a countdown in challenge modes and sends either a revive request or a
 * revive failure. Awake registers the panel with the in-game HUD and hides it. Show fills the
 * labels, starts a 3-second countdown and looks up the diamond price for the next revive. Update
 * counts the time down and calls Quit when it runs out. The revive button compares the player's
 * diamonds with diamondNeeded; if they are short, a popup offers a recharge, and OnRecharged
 * checks the balance again once the recharge panel calls back.
 */
using UnityEngine;

public class FFightChlgRevive : MonoBehaviour
{
    #region Components

    /// <summary>
    /// 倒计时的剩余时间
    /// </summary>
    [Tooltip("倒计时的剩余时间")]
    public UILabel leftTimeLabel;

    /// <summary>
    /// 剩余复活次数
    /// </summary>
    [Tooltip("剩余复活次数")]
    public UILabel leftReviveTimesLabel;
    public UILabel leftReviveTimesBgLabel;

    public UILabel needDiamondLabel;

    #endregion

    /// <summary>
    /// Seconds left on the countdown. Show sets it to 3 and Update lowers it each frame; at zero or
    /// below, Update calls Quit.
    /// </summary>
    float leftTime = 0f;

    /// <summary>
    /// Price of the next revive. Show overwrites it only when it finds a table record, so if no
    /// record exists at or below the lookup key, the value from the previous Show (or 20 at first)
    /// remains.
    /// </summary>
    private int diamondNeeded = 20;

    void Awake()
    {
        // Registration lets the HUD reach this panel; if the controller or HUD is missing, the
        // panel is not registered but is still hidden.
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.fightChlgRevive = this;
        }
        this.gameObject.SetActive(false);

    }

    public void Show(int leftReviveTimes)
    {
        // In standalone PVE mode, damage is switched off while the prompt is showing.
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            FGameManager.Instance.IsTurnOffHurt = true;
        }
        if (leftReviveTimesLabel)
        {
            leftReviveTimesLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005016),leftReviveTimes);
        }
        if (leftReviveTimesBgLabel)
        {
            leftReviveTimesBgLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005016),leftReviveTimes);
        }
        leftTime = 3;

        // The lookup key is the number of revives already used plus one. For example, after 2
        // revives the key is 3. If neither challenge mode is active, the key stays 0.
        int count = 0;
        if (FChallengeManager.IsChlging)
        {
            count = FGlobalPlayerData.Instance.ChlgReviveTimes + 1;
        }
        else if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            count = FChallengeNewManager.Instance.ChlgReviveTimes + 1;
        }

        tdrStruct.ResChlgRebornPriceCfg res = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(count);
        if (res != null)
        {
            diamondNeeded = res.iPrice;
        }
        else
        {
            // Fallback walks down from the key to 0 and takes the first record it finds. For
            // example, key 5 with records only for 1 to 3 gives the price of record 3.
            for (int i = count; i >= 0; i--)
            {
                res = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(i);
                if (res != null)
                {
                    diamondNeeded = res.iPrice;
                    break;
                }
            }
        }
        needDiamondLabel.text = diamondNeeded.ToString();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 准备复活需要多少钻石
    /// </summary>
    /// <param name="reviveCount">已经复活了几次，没次复活后+1</param>
    /// <returns>复活需要钻石数量</returns>
    public static int GetRevieveNeedDiamond(int reviveCount)
    {
        // Default price, returned when the table has no record at or below reviveCount + 1.
        int result = 20;

        // Same lookup as Show, except the caller supplies the count instead of it being read from
        // the current challenge mode.
        int count = reviveCount + 1;
            tdrStruct.ResChlgRebornPriceCfg res = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(count);
        if (res != null)
        {
            result = res.iPrice;
        }
        else
        {
            for (int i = count; i >= 0; i--)
            {
                res = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(i);
                if (res != null)
                {
                    result = res.iPrice;
                    break;
                }
            }
        }

        return result;
    }

    void Update()
    {
        // When the countdown ends, Quit hides the object, so Update stops running and Quit is
        // called only once per Show.
        if (leftTime <= 0)
        {
            Quit();
        }
        else if(leftTimeLabel.text != Mathf.CeilToInt(leftTime).ToString())
        {
          	// The label shows the ceiling of the remaining time and is only rewritten when that
          	// value changes. For example, 2.4 s shows "3".
          	leftTimeLabel.text = Mathf.CeilToInt(leftTime).ToString();
        }
        // Uses NGUI's real-time delta, so the countdown keeps running even when the game's time
        // scale is changed.
        leftTime -= RealTime.deltaTime;
    }

    void Hide()
    {
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// 放弃复活，退出战斗
    /// </summary>
    private void Quit()
    {
        Hide();
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.ChlgReviveFailure();
        }
        else
        {
            FGameManager.Instance.ChlgReviveFailure();
        }
    }

    /// <summary>
    /// 给我复活
    /// </summary>
    public void OnBtnReviveClicked()
    {
        Hide();
        // The panel is hidden before the balance check, so both the revive path and the recharge
        // popup start with the prompt closed.
        if (FGlobalPlayerData.Instance.Diamond >= diamondNeeded)
        {
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FChallengeNewManager.Instance.OnReviveReq();
            }
            else
            {
                FGameManager.Instance.ChlgReviveReq_C2S();
            }
        }
        else
        {
            // Popup with two buttons; its answer arrives in PromptToRecharge.
            FPopMsgMgr.Instance.Show(400033,POPMSG_TYPE.OK_NO, string.Empty, PromptToRecharge, FTableMgr.Instance.GetPopMsgStr(273), FTableMgr.Instance.GetPopMsgStr(343));
        }
    }

    /// <summary>
    /// 确认则打开充值界面，否则放弃复活
    /// </summary>
    private void PromptToRecharge(bool isConfirmed)
    {
        if (isConfirmed)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
            // OnRecharged is passed as the callback, so the balance is checked again after the
            // recharge panel finishes.
            FPlayerController.Instance.MyHUD.ShowRechargePanel(OnRecharged);
        }
        else
        {
            Quit();
        }

    }

    public void OnRecharged()
    {
        // If the player is still short of diamonds after recharging, the revive is abandoned
        // through Quit.
        if (FGlobalPlayerData.Instance.Diamond >= diamondNeeded)
        {
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FChallengeNewManager.Instance.OnReviveReq();
            }
            else
            {
                FGameManager.Instance.ChlgReviveReq_C2S();
            }
        }
        else
        {
            Quit();
        }
    }

    /// <summary>
    /// Ignores isConfirm and always opens the recharge panel with the same callback as
    /// PromptToRecharge.
    /// </summary>
    void OnGuestBuyDiamond(bool isConfirm)
    {
        FPlayerController.Instance.MyHUD.ShowRechargePanel(OnRecharged);
    }
}
