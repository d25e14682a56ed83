/*
 * Shows the team PVE revive panel, with an auto-revive countdown and an immediate revive paid in
 * revive coins. Show reads the player's teammate record from TeamPVEBotMgr for the coin cost and
 * the remaining time. When there is no bot manager, it falls back to REVIVE_AUTO_TIME and storage
 * counts. It then colours the panel for a full team wipe or a single death. Showing fires events
 * that hide the player UI and interrupt skills; Hide fires the matching show event unless the game
 * has ended, and Update calls Hide when the countdown reaches zero.
 */
using UnityEngine;

public class FFightTeamPVERevive : MonoBehaviour
{
	#region Public Fields

	public const int REVIVE_AUTO_TIME = 30;
	public const int REVIVE_IMM_COINNUM = 10;

	[Tooltip("自动复活剩余时间")]
	public UILabel LabelReviveTime;
	[Tooltip("拥有的复活币数")]
	public UILabel LabelHaveCoinNum;
	[Tooltip("需要的复活币数")]
	public UILabel LabelNeedCoinNum;

	[Tooltip("立即复活按钮")]
	public UIButton ButtonImmRevive;

	[Tooltip("当前复活类型")]
	public UILabel LabelTypeTitle;
	[Tooltip("团灭提示")]
	public GameObject ObjectAllDiedTips;

	[Tooltip("倒计时背景")]
	public UIWidget WidgetAutoTimeBG;
	[Tooltip("自动复活倒计时背景颜色")]
	public Color RebornTimeBGColor;
	[Tooltip("团灭倒计时背景颜色")]
	public Color AllDiedTimeBGColor;

	[Tooltip("自动复活倒计时文字颜色")]
	public Color RebornTextColor;
	[Tooltip("团灭倒计时文字颜色")]
	public Color AllDiedTextColor;

	#endregion Public Fields

	#region Private Fields

	private float leftTime;

	#endregion Private Fields

	#region Public Methods
	
	private void Awake()
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.fightTeamPVERevive = this;
		}
		
		this.gameObject.SetActive(false);
	}

	public void Show(bool isAllDead = false)
	{
        // Default cost from GetTeamPVEImmNeedRebornCoin(5), replaced by the teammate record's
        // reviveCount when one is found.
        int needCoinCount = FGlobalMiscData.Instance.GetTeamPVEImmNeedRebornCoin(5);

        if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            if (LabelHaveCoinNum)
            {
                LabelHaveCoinNum.text = "x" + FGameManager.Instance.TeamPVEBotMgr.ReliveCoinCount;
            }

            FTeamPVEGameRoleInfo pveRoleInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(FPlayerController.Instance.CharactorId);
            if (pveRoleInfo != null)
            {
                needCoinCount = pveRoleInfo.reviveCount;
                leftTime = pveRoleInfo.reviveTime;
                if (LabelReviveTime)
                {
                    LabelReviveTime.text = Mathf.CeilToInt(leftTime).ToString();
                }
            }
            else
            {
				FFileLogger.LogError("[FFightTeamPVERevive]:Show TeamPVE PlayerMe="+FPlayerController.Instance.CharactorId+" is not Find.");
                // Returning here leaves the panel inactive and fires none of the UI events.
                return;
            }
        }
        else
        {//拥有的复活币数
			// Without a bot manager, the countdown starts from REVIVE_AUTO_TIME.
			FFileLogger.Log("[FFightTeamPVERevive]:Show TeamPVEBotMgr is null. revilecoin is StorageModule.");
            leftTime = REVIVE_AUTO_TIME;
            if (LabelReviveTime)
            {
                LabelReviveTime.text = Mathf.CeilToInt(leftTime).ToString();
            }
            if (LabelHaveCoinNum)
            {
                LabelHaveCoinNum.text = "x" + StorageModule.Instance.GetItemCount(3201);
            }
        }

		if (LabelNeedCoinNum)
		{
			LabelNeedCoinNum.text = needCoinCount.ToString();
		}

		// The title, the wipe tip and the countdown background each switch between their wipe and
		// single-death look on isAllDead, and each is skipped when its reference is unset.
		if (LabelTypeTitle)
		{
			if (isAllDead)
			{
				LabelTypeTitle.color = AllDiedTextColor;
				LabelTypeTitle.text = FTableMgr.Instance.GetPopMsgStr(350);
			}
			else
			{
				LabelTypeTitle.color = RebornTextColor;
				LabelTypeTitle.text = FTableMgr.Instance.GetPopMsgStr(351);
			}
		}

		if (ObjectAllDiedTips)
		{
			if (isAllDead)
			{
				ObjectAllDiedTips.SetActive(true);
			}
			else
			{
				ObjectAllDiedTips.SetActive(false);
			}
		}

		if (WidgetAutoTimeBG)
		{
			if (isAllDead)
			{
				WidgetAutoTimeBG.color = AllDiedTimeBGColor;
			}
			else
			{
				WidgetAutoTimeBG.color = RebornTimeBGColor;
			}
		}
					
		this.gameObject.SetActive(true);

		// 团灭后需要清空技能并取消技能子弹显示
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.InterruptSkill);
	}
	
	/// <summary>
	/// Hides as soon as leftTime is at or below zero, which also re-shows the skill UI. Otherwise
	/// it refreshes the label when its rounded-up second changes, then subtracts
	/// RealTime.deltaTime.
	/// </summary>
	private void Update()
	{
		if (leftTime <= 0)
		{
			Hide();
			return;
		}

		if (LabelReviveTime)
		{
			if (LabelReviveTime.text != Mathf.CeilToInt(leftTime).ToString())
			{
				LabelReviveTime.text = Mathf.CeilToInt(leftTime).ToString();
			}
		}

		leftTime -= RealTime.deltaTime;
	}
	
	#endregion Public Methods

	#region Private Methods
	public void Hide()
	{
		this.gameObject.SetActive(false);

		//展示技能栏UI
		if (!FGlobalMiscData.Instance.bGameEnd)
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true));
		}
	}
	/// <summary>
	/// 立即复活功能
	/// </summary>
	public void OnBtnReviveClicked()
	{
        // A bot manager is required because the revive goes through HandleReviveTeammate.
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
		{
			FFileLogger.LogError("[FFightTeamPVERevive]:OnBtnReviveClicked FGameManager.Instance.TeamPVEBotMgr is null.");
			return;
		}
		// Once the countdown has run out, an immediate revive is refused with a tip.
		if (leftTime <= 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(352));
			return;
		}

		// The affordability check reads the storage count of item 3201 even when the bot manager
		// is present, while Show displays the manager's ReliveCoinCount.
		int reliveCoinCount = StorageModule.Instance.GetItemCount(3201);
		int needCoinCount = FGlobalMiscData.Instance.GetTeamPVEImmNeedRebornCoin(5);
		FTeamPVEGameRoleInfo pveRoleInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(FPlayerController.Instance.CharactorId);
		if (pveRoleInfo != null)
		{
			needCoinCount = pveRoleInfo.reviveCount;
		}
		if (reliveCoinCount < needCoinCount)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(353));
			return;
		}

		// Passes the player's own CharactorId as both the reviving and the revived role, with
		// resource type 0; the panel itself is not hidden here.
		FGameManager.Instance.TeamPVEBotMgr.HandleReviveTeammate(0, FPlayerController.Instance.CharactorId, FPlayerController.Instance.CharactorId);//立即复活
		FFileLogger.Log("[FFightTeamPVERevive]:OnBtnReviveClicked SendRebornReq: restype=0 charactor="+FPlayerController.Instance.CharactorId+" reborn="+FPlayerController.Instance.CharactorId);
	}

	/// <summary>
	/// Refreshes only the owned-coin label, from the bot manager when present, otherwise from the
	/// storage count of item 3201.
	/// </summary>
	public void RefreshReviveCoin()
	{
        if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
        {
			if (LabelHaveCoinNum)
			{
				LabelHaveCoinNum.text = FGameManager.Instance.TeamPVEBotMgr.ReliveCoinCount.ToString();
			}
        }
        else
        {//拥有的复活币数
			if (LabelHaveCoinNum)
			{
				LabelHaveCoinNum.text = StorageModule.Instance.GetItemCount(3201).ToString();
			}
        }
	}

	#endregion Private Methods
}
