/*
 * Runs the festival-mode revive prompt. Show fills in the revive counts and looks up the diamond
 * price. A three-second countdown in Update then ends the attempt through
 * FFestivalManager.FestivalReviveFailure unless the player clicks revive. With enough diamonds the
 * click sends the revive request; otherwise a popup offers recharging, and the price is checked
 * again after recharge.
 */
using UnityEngine;

public class FFightFestivalRevive : MonoBehaviour
{
	#region Public Fields

	[Tooltip("倒计时的剩余时间")]
	public UILabel leftTimeLabel;

	[Tooltip("剩余复活次数")]
	public UILabel leftReviveTimesLabel;

    public UILabel leftReviveTimesBgLabel;

	public UILabel needDiamondLabel;

	#endregion Public Fields

	#region Private Fields

	private float leftTime;
	/// <summary>
	/// Price used by the revive click and by OnRecharged. It starts at 20 and keeps its last value
	/// when no table record is found.
	/// </summary>
	private int diamondNeeded = 20;

	#endregion Private Fields

	#region Public Methods

	private void Awake()
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.fightFestivalRevive = this;
		}

		this.gameObject.SetActive(false);
	}

	public void Show(int leftReviveTimes)
	{
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            // 单机模式下关闭复活后无敌和无法移动
            FGameManager.Instance.IsTurnOffHurt = true;
        }

		leftReviveTimesLabel.text = leftReviveTimes.ToString();

        leftReviveTimesBgLabel.text = leftReviveTimes.ToString();

		leftTime = 3f;

		// Tries the record for the next revive; otherwise walks down to 0 and takes the first
		// record found. For example, with 5 revives done and records only up to 3, indices 6, 5
		// and 4 miss and the price for 3 is used.
		int reviveIndex = FFestivalManager.Instance.FestivalReviveTimes + 1;
		tdrStruct.ResChlgRebornPriceCfg reviveRecord = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(reviveIndex);

		if (reviveRecord != null)
		{
			diamondNeeded = reviveRecord.iPrice;
		}
		else
		{
			for (int index = reviveIndex; index >= 0; index--)
			{
				reviveRecord = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(index);
				if (reviveRecord != null)
				{
					diamondNeeded = reviveRecord.iPrice;
					break;
				}
			}
		}

		needDiamondLabel.text = diamondNeeded.ToString();

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same lookup as Show but without touching the panel; defaults to 20 when no index from
	/// reviveCount+1 down to 0 has a record.
	/// </summary>
	public static int GetRevieveNeedDiamond(int reviveCount)
	{
		int needDiamond = 20;

		int reviveIndex = reviveCount+1;
		tdrStruct.ResChlgRebornPriceCfg reviveRecord = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(reviveIndex);
		
		if (reviveRecord != null)
		{
			needDiamond = reviveRecord.iPrice;
		}
		else
		{
			for (int index = reviveIndex; index >= 0; index--)
			{
				reviveRecord = FTableMgr.Instance.chlgRebornPriceCfg.FindRecord(index);
				if (reviveRecord != null)
				{
					needDiamond = reviveRecord.iPrice;
					break;
				}
			}
		}
		
		return needDiamond;
	}
	
	/// <summary>
	/// Counts down with RealTime.deltaTime, rewriting the label only when its rounded-up second
	/// changes. On reaching zero, Quit deactivates the object, which stops further Update calls.
	/// </summary>
	private void Update()
	{
		if (leftTime <= 0)
		{
			Quit();
		}
		else
		{
			if (leftTimeLabel.text != Mathf.CeilToInt(leftTime).ToString())
			{
				leftTimeLabel.text = Mathf.CeilToInt(leftTime).ToString();
			}
		}
		
		leftTime -= RealTime.deltaTime;
	}
	
	#endregion Public Methods

	#region Private Methods


	private void Hide()
	{
		this.gameObject.SetActive(false);
	}

	private void Quit()
	{
		Hide();
		
		// 退出挑战模式
		FFestivalManager.Instance.FestivalReviveFailure();
	}

	public void OnBtnReviveClicked()
	{
		// The panel is hidden before the check, so both the request path and the popup path leave
		// it closed.
		Hide();
		
		if (FGlobalPlayerData.Instance.Diamond >= diamondNeeded)
		{
			FFestivalManager.Instance.FestivalReviveReq_C2S();
		}
		else
		{
			FPopMsgMgr.Instance.Show(400033, POPMSG_TYPE.OK_NO, string.Empty,
			                         new POPMSG_CALLBACK(PromptToRecharge), FTableMgr.Instance.GetPopMsgStr(273), FTableMgr.Instance.GetPopMsgStr(343));
		}
	}

	private void PromptToRecharge(bool isConfirmed)
	{
		if (isConfirmed)
		{
			FPopMsgMgr.Instance.Hide();
			FPlayerController.Instance.MyHUD.ShowRechargePanel(OnRecharged);
		}
		else
		{
			Quit();
		}
	}
	
	public void OnRecharged()
	{
		if (FGlobalPlayerData.Instance.Diamond >= diamondNeeded)
		{
			FFestivalManager.Instance.FestivalReviveReq_C2S();
		}
		else
		{
			Quit();
		}
	}

	private void OnGuestBuyDiamond(bool isConfirm)
	{
		// 直接触发钻石购买
		FPlayerController.Instance.MyHUD.ShowRechargePanel(OnRecharged);
	}

	#endregion Private Methods
}
