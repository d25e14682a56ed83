/*
 * Fills in and shows the end-of-challenge result panel. Show stores the platform VIP inputs and
 * picks which button to offer. It then works out the bonus rows, writes the score and time
 * statistics from FGlobalPlayerData and FGlobalMiscData, and binds a scroll view of per-role
 * damage rows. The bonus pass must run before the statistics pass, because the statistics block is
 * moved up when no bonus row is shown. The panel registers itself with the HUD and attaches a
 * share-result listener in Awake, and it stays hidden until Show. When all sharing is done on the
 * high-score share panel, it swaps the show-off button back to play-again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FFightFailChlgDetail : MonoBehaviour, IEventListener
{
	#region Public Fields

	public UILabel scoreLabel;
	public UILabel historicHighestScoreLabel;
	public UILabel weeklyRankLabel;
	public UILabel maxMultikillLabel;
	public UILabel headshotLabel;
	public UILabel killCountLabel;
	public UILabel gameTimeLabel;

	public GameObject gameStatistic;
	public GameObject btnPlayAgain;
	public GameObject btnShowOff;

	public GameObject QQPlatformVipObj;
	public UILabel QQPlatformVipLabel;
	public UISprite QQVipLog;
	public UILabel QQVipDesc;
	public GameObject WXPlatformVipObj;
	public UILabel WXPlatformVipLabel;
	public GameObject WarblessExpObj;
	public UILabel WarblessExpLabel;
	public GameObject WarblessScoreObj;
	public UILabel WarblessScoreLabel;
    public GameObject GameVipObj;
    public UILabel GameVipLabel;

    public GameObject shareAward;

    public FScrollView scrollView;
	#endregion Public Fields

	#region Protected Fields

	/// <summary>
	/// Row ids for the damage scroll view, in this order: the main role GID, each lansquenet id
	/// from ChlgLansDamageOutputs, then the friend GID if it is nonzero. UpdateRoleChlgGameInfo
	/// maps each row index back through this list.
	/// </summary>
	protected List<ulong> chlgRoleGameData = new List<ulong>();

	#endregion Protected Fields

	#region Private Fields

	private int platVip;
	private int platformBonusValue;
	private bool needShowOff;
	/// <summary>
	/// Set true by ShowExtraBonus and cleared by any bonus method that shows a row; read by
	/// ShowGameStatisticData.
	/// </summary>
	private bool noBonusGet;
    /// <summary>
    /// Guards the one-time 140-unit upward shift of gameStatistic, so repeated Show calls do not
    /// move it again; a later Show that does show a bonus does not shift it back.
    /// </summary>
    private bool gameStatPosAmended = false;

	/// <summary>
	/// Cached by ShowGameStatisticData so OnShowOff can compare against the records.
	/// </summary>
	private float curScore;
    private int weeklyHighestScore;
    private int historicHighestScore;
	#endregion Private Fields

	#region Public Methods
    /// <summary>
    /// Registers with the HUD and attaches the share listener before deactivating, so the listener
    /// stays attached while the panel is hidden, until OnDestroy detaches it.
    /// </summary>
    private void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.fightFailChlgDetail = this;
        }
        AttachEvent();
        gameStatPosAmended = false;
        this.gameObject.SetActive(false);
    }

	private void OnDestroy()
	{
		DetachEvent();
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ShareResultEvent);
	}
	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShareResultEvent);
	}
	public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch (key)
		{
			case FEventDefine.ShareResultEvent:
				{
				if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.HIGHSCORE
				    && FShareManager.Instance.IsShareAllDone())
				{
					HideShareBtn();
				}
				break;
				}
			default:
				break;
		}
		return false;
	}
	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}
	public void OnPlayAgain()
	{
		FChallengeManager.IsChlging = true;
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
	}

	/// <summary>
	/// The historic best is checked first, so a score that ties or beats both records opens the
	/// BREAKRECORD panel, and a score below both opens nothing. Relies on ShowGameStatisticData
	/// having cached the three values.
	/// </summary>
	public void OnShowOff()
	{
        if (curScore >= historicHighestScore)
        {
            FPlayerController.Instance.myHUD.shareWeekHighScore.Show(FShareWeekHighScorePanel.PanelType.BREAKRECORD);
        }
        else if (curScore >= weeklyHighestScore)
        {
            FPlayerController.Instance.myHUD.shareWeekHighScore.Show(FShareWeekHighScorePanel.PanelType.WEEKHIGH);
        }
	}

	#endregion Public Methods

	#region Private Methods

	private void ShowButtons()
	{
		//重置
		btnPlayAgain.SetActive(false);
		btnShowOff.SetActive(false);

		// Exactly one of the two buttons ends up active.
		if (needShowOff)
		{
			btnShowOff.SetActive(true);
		}
		else
		{
			btnPlayAgain.SetActive(true);
		}
	}

	private void ShowGameStatisticData()
	{
        curScore = FGlobalPlayerData.Instance.ChlgTotalScore;
        weeklyHighestScore = FGlobalMiscData.Instance.chlgWeeklyHighestScore;
        historicHighestScore = FGlobalMiscData.Instance.chlghistoricHighestScore;
		scoreLabel.text = FGlobalPlayerData.Instance.ChlgTotalScore.ToString();
		historicHighestScoreLabel.text = FGlobalMiscData.Instance.chlghistoricHighestScore.ToString();
		weeklyRankLabel.text = GetWeeklyRank().ToString();
		maxMultikillLabel.text = FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum.ToString();
		headshotLabel.text = FGlobalPlayerData.Instance.ChlgTotalShotHeadNum.ToString();
		killCountLabel.text = FGlobalPlayerData.Instance.ChlgTotalKillCount.ToString();
		
		int curGameTime = FGlobalPlayerData.Instance.ChlgTotalGameTime;
		
		// Total seconds are split without zero padding; for example, 3725 gives 1, 2 and 5, shown
		// as 1:2:5.
		int hour = curGameTime / 3600;
		int minute = (curGameTime % 3600) / 60;
		int second = (curGameTime % 60);
		
		gameTimeLabel.text = string.Format("{0}:{1}:{2}", hour, minute, second);

		// Needs noBonusGet from ShowExtraBonus, which Show runs first.
		if (noBonusGet && !gameStatPosAmended)
		{
			Vector3 pos = gameStatistic.transform.localPosition;
			pos.y += 140;
			gameStatistic.transform.localPosition = pos;
			gameStatPosAmended = true;
		}
	}

	private void ShowDamageStatisticData()
	{
		chlgRoleGameData.Clear();

		chlgRoleGameData.Add((ulong)StorageModule.Instance.GetMainRoleGID());
		foreach (int lanId in FGlobalPlayerData.Instance.ChlgLansDamageOutputs.Keys)
		{
			chlgRoleGameData.Add((ulong)lanId);
		}
		if (FGlobalPlayerData.Instance.ChlgFriendGid != 0)
		{
			chlgRoleGameData.Add(FGlobalPlayerData.Instance.ChlgFriendGid);
		}

		if(scrollView)
		{
			// The scroll view calls UpdateRoleChlgGameInfo for each item, passing the item's index
			// into chlgRoleGameData.
			scrollView.BindDataSource(chlgRoleGameData.Count, UpdateRoleChlgGameInfo, 0);
		}
	}


	/// <summary>
	/// 更新角色挑战模式结算数据.
	/// </summary>
	protected void UpdateRoleChlgGameInfo(Transform item, int index)
	{
		// An index past the row list leaves the item unchanged.
		if (index >= chlgRoleGameData.Count)
		{
			//处理鬼畜情况
			return;
		}

		RoleChlgGameDataDetail roleData = item.GetComponent<RoleChlgGameDataDetail>();

		if (roleData == null)
		{
			return;
		}

		FPlayerController playerInstance = FPlayerController.Instance;
		FInGameLansquenetManager lansqunetManager = playerInstance.LansqunetMgr;

        // Totals and maxima cover the main role, the friend and every lansquenet, and are
        // recomputed on each item call. The text shows a share of the total, while the slider
        // shows a ratio to the largest value. With outputs of 600, 300 and 100, the total is 1000
        // and the max is 600, so the main role reads 600(60%) with a full slider and the friend
        // reads 300(30%) with a half slider.
        float totalOutputNum = 0;
        float totalInputNum = 0;
        float maxOutpuNum = 0;
        float maxInputNum = 0;

        maxOutpuNum = Math.Max((float)FGlobalPlayerData.Instance.ChlgTotalDamageOutput, (float)FGlobalPlayerData.Instance.ChlgFriendDamageOutput);
        totalOutputNum += FGlobalPlayerData.Instance.ChlgTotalDamageOutput + FGlobalPlayerData.Instance.ChlgFriendDamageOutput;
        foreach (var lansValue in FGlobalPlayerData.Instance.ChlgLansDamageOutputs)
        {
            maxOutpuNum = Math.Max(maxOutpuNum, lansValue.Value);
            totalOutputNum += lansValue.Value;
        }

        maxInputNum = Math.Max((float)FGlobalPlayerData.Instance.ChlgTotalDamageInput, (float)FGlobalPlayerData.Instance.ChlgFriendDamageInput);
        totalInputNum += FGlobalPlayerData.Instance.ChlgTotalDamageInput + FGlobalPlayerData.Instance.ChlgFriendDamageInput;
        foreach (var lansValue in FGlobalPlayerData.Instance.ChlgLansDamageInputs)
        {
            maxInputNum = Math.Max(maxInputNum, lansValue.Value);
            totalInputNum += lansValue.Value;
        }

		ulong chlgRoleGid = chlgRoleGameData[index];

		string headIconPath = string.Empty;

		ulong mainRoleGid = (ulong)StorageModule.Instance.GetMainRoleGID();
		// A row is matched first to the main role GID, then to the nonzero friend GID; any other
		// id is treated as a lansquenet id.
		if (chlgRoleGid == mainRoleGid)
		{
			headIconPath = FFriendSysManager.Instance.GetRoleGameHeadIcon(mainRoleGid);
			
			if (roleData.icon)
			{
                if (string.IsNullOrEmpty(headIconPath))
                {
                    FUICommon.SetItemIconByName(roleData.icon, "iteml_icon_205001");
                }
                else
                {
                    FUICommon.SetItemIconByPath(roleData.icon, headIconPath);
                }
			}

            roleData.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgTotalDamageOutput, (int)totalOutputNum);
            roleData.damageInput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgTotalDamageInput, (int)totalInputNum);
            roleData.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgTotalDamageOutput / maxOutpuNum;
            roleData.damageInputSlider.value = FGlobalPlayerData.Instance.ChlgTotalDamageInput / maxInputNum;
		}
		else if (FGlobalPlayerData.Instance.ChlgFriendGid != 0 && chlgRoleGid == FGlobalPlayerData.Instance.ChlgFriendGid)
		{
			headIconPath = FFriendSysManager.Instance.GetRoleGameHeadIcon(FGlobalPlayerData.Instance.ChlgFriendGid);

			if (roleData.icon)
			{
				if (string.IsNullOrEmpty(headIconPath))
				{
					FUICommon.SetItemIconByName(roleData.icon, "iteml_icon_205001");
				}
				else
				{
					FUICommon.SetItemIconByPath(roleData.icon, headIconPath);
				}
			}
            roleData.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgFriendDamageOutput, (int)totalOutputNum);
            roleData.damageInput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgFriendDamageInput, (int)totalInputNum);
            roleData.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgFriendDamageOutput / maxOutpuNum;
            roleData.damageInputSlider.value = FGlobalPlayerData.Instance.ChlgFriendDamageInput / maxInputNum;
		}
		else
		{
			// Narrowed back to the int key it was widened from in ShowDamageStatisticData. The
			// input dictionary is expected to hold every id the output dictionary has, and a
			// missing lansquenet record leaves the item unfilled.
			int lanId = (int)chlgRoleGid;
			if (FGlobalPlayerData.Instance.ChlgLansDamageOutputs.ContainsKey(lanId))
			{
				FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(lanId, 0);
				if (lansData == null)
				{
					return;
				}
				FUICommon.SetItemIcon(lansData.resId, roleData.icon, 0);

				roleData.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgLansDamageOutputs[lanId], (int)totalOutputNum);
                roleData.damageInput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgLansDamageInputs[lanId], (int)totalInputNum);
                roleData.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgLansDamageOutputs[lanId] / maxOutpuNum;
                roleData.damageInputSlider.value = FGlobalPlayerData.Instance.ChlgLansDamageInputs[lanId]/ maxInputNum;
			}
		}
	}

	private void ShowExtraBonus()
	{
		// Starts as no bonus; each of the three methods clears it when it shows a row.
		noBonusGet = true;
		
		ShowPlatformVipBonus();
		ShowWarbless();
	    ShowGameVipBonus();
	}
	
	private void ShowPlatformVipBonus()
	{
		QQPlatformVipObj.SetActive(false);
		WXPlatformVipObj.SetActive(false);

		// Both rows are hidden first, so nothing shows when platVip is 0 or less, or when
		// CheckIsAppleReviewOrGuest returns true.
		if (platVip > 0
		    && !FShareManager.Instance.CheckIsAppleReviewOrGuest())
		{
			if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
			{
				QQPlatformVipLabel.text = platformBonusValue.ToString() + "%";
				// Bit value 2 is tested before bit value 1, so it wins when both are set.
				// noBonusGet is cleared in this branch even when neither bit is set and the row
				// stays hidden.
				if ((platVip & 2) != 0)
				{
					QQPlatformVipObj.SetActive(true);
					QQVipLog.spriteName = "QQvip_03";
					QQVipDesc.text = FTableMgr.Instance.GetPopMsgStr(272);
				}
				else if ((platVip & 1) != 0)
				{
					QQPlatformVipObj.SetActive(true);
					QQVipLog.spriteName = "QQvip_02";
					QQVipDesc.text = FTableMgr.Instance.GetPopMsgStr(774);
				}

				noBonusGet = false;
			}
			else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
			{
				WXPlatformVipLabel.text = platformBonusValue.ToString() + "%";
				WXPlatformVipObj.SetActive(true);

				noBonusGet = false;
			}
	    }
    }
	
	private void ShowWarbless()
	{
        WarblessExpObj.SetActive(false);
        WarblessScoreObj.SetActive(false);

        FBlessingInfo warblessInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
        // Only blessing types 3 and 4 show a row (the score row and the experience row
        // respectively), each with iValue as a percent.
        if (warblessInfo != null && warblessInfo.iType == (TssSdtInt)3)
        {
            WarblessScoreLabel.text = warblessInfo.iValue.ToString() + "%";
            WarblessScoreObj.SetActive(true);
            noBonusGet = false;
        }
        else if (warblessInfo != null && warblessInfo.iType == (TssSdtInt)4)
        {
            WarblessExpLabel.text = warblessInfo.iValue.ToString() + "%";
            WarblessExpObj.SetActive(true);
            noBonusGet = false;
        }
	}

    private void ShowGameVipBonus()
    {
        GameVipObj.SetActive(false);
        // Shows the VIP row only when a record exists for the player's VipLevel and its
        // iScoreBonus is positive.
        tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel);
        if (null != vipCfg)
        {
            int VipScoreBonus = vipCfg.iScoreBonus;
            if (VipScoreBonus > 0)
            {
                GameVipLabel.text = VipScoreBonus.ToString() + "%";
                GameVipObj.SetActive(true);
                noBonusGet = false;
            }
        }
    }

    /// <summary>
    /// 获取伤害部分的百分比字符串
    /// </summary>
    private string GetDamagePercentStr(int value, int totalValue)
	{
		string strPercent = string.Empty;
		if (totalValue > 0)
		{
            // Computes per-mille in long arithmetic, truncated, then splits it into whole and
            // tenth digits. For example, 123 of 1000 gives 123 and "123(12.3%)", while 50 of 200
            // gives 250 and "50(25%)". A total of 0 or less gives "0%".
            long percentVal = value * 1000L / totalValue;
            if (percentVal % 10 == 0)
            {
                strPercent = percentVal / 10 + "%";
            }
            else
            {
                strPercent = percentVal / 10 + "." + percentVal % 10 + "%";
            }
		}
		else
		{
			strPercent = "0%";
		}

		return value.ToString() + "(" + strPercent + ")";
	}

	private int GetWeeklyRank()
	{
		// Sorts before reading so the index reflects the current order. The 0-based index becomes
		// a 1-based rank, and a player missing from the list yields 0.
		FRankManager.Instance.SortFriendRankForChalg();
		List<UInt64> chlgFriendGidList = FRankManager.Instance.FriendChgleRankList;
		int playerRk = chlgFriendGidList.IndexOf(FGlobalPlayerData.Instance.PlayerGid);
		return playerRk + 1;
	}

	#endregion Private Methods

	/// <summary>
	/// Order matters: the bonus pass sets noBonusGet before the statistics pass reads it, and the
	/// statistics pass caches the scores that OnShowOff uses.
	/// </summary>
	public void Show(int platVip, int platformBonusValue, bool needShowOff)
	{
		this.platVip = platVip;
		this.platformBonusValue = platformBonusValue;
		this.needShowOff = needShowOff;

		ShowButtons();
		ShowExtraBonus();
		ShowGameStatisticData();
		ShowDamageStatisticData();
        RefreshShareAward();

        this.gameObject.SetActive(true);
	}
    private void RefreshShareAward()
    {
        // The award marker shows when either share activity state is active.
        if (shareAward)
        {
            if (FShareManager.Instance.CheckActiveState(ShareActiveType.NewHighRecordAndReward)
                || FShareManager.Instance.CheckActiveState(ShareActiveType.HighRecordAndReward))
            {
                shareAward.SetActive(true);
            }
            else
                shareAward.SetActive(false);
        }
    }

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides this panel and reopens the challenge fail panel.
	/// </summary>
	public void OnReturn()
	{
		Hide();

		FPlayerController.Instance.MyHUD.fightFailChlg.Show(false);
	}

	/// <summary>
	/// Only swaps when the show-off button is currently active, so play-again replaces it once
	/// sharing finishes.
	/// </summary>
	public void HideShareBtn()
	{
		if (btnShowOff
			&& btnShowOff.activeSelf)
		{
			btnShowOff.SetActive(false);
			if (btnPlayAgain)
			{
				btnPlayAgain.SetActive(true);
			}
		}
	}
}
