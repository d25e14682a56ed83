/*
 * Shows the end-of-stage result panel for a challenge run, then passes control onward. Show stores
 * the timing and level flags and fills the panel from FGlobalPlayerData through SetData. Battle
 * stages get score, headshot, multikill and reward items; other stages get gold, challenge money
 * and a grade badge. Show then restarts the child tweeners and activates the object. Update counts
 * the score label up and calls Hide once showTime seconds of real time have passed. Hide resets
 * the panel and, by the flags Show stored, re-enters the game, loads the section, or re-shows the
 * player UI and may schedule the next-stage countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using protocol;

//Style Resource Reference
[Serializable]
public class FStageResult : MonoBehaviour
{
	public FUIItem[] rewardItems;
	public UILabel  scoreLabel;
	public UILabel goldLabel;
	public UILabel chlgMoneyLabel;
	public UILabel levelIndexLabel;
	public UILabel headShotTitleLabel;
	public UILabel headshotNumLabel;
	public UILabel headshotScoreLabel;
	public UILabel multikillNumLabel;
	public UILabel multikillScoreLabel;

	public GameObject battleTitle;
	public GameObject awardTitle;
	public GameObject battleLevelInfo;
	public GameObject awardLevelInfo;

	public GameObject actualRewardItems;
	public GameObject reachCeilingTips;
	public GameObject successChlgObj;
	public GameObject goldLevelObj;
	public GameObject niceObj;
	public GameObject goodObj;
	public GameObject perfectObj;
	public AudioSource scroeAudio;
	public AudioSource scroeAudioEnd;

	public ChlgRoleDamage playerDamage;
	public ChlgRoleDamage[] lansDamage;
	public ChlgRoleDamage friendDamge;

	/// <summary>
	/// Score count-up state: InitScoreAdd sets scoreAddFlag and StartScoreAdd clears it once
	/// curShowScore reaches toScore. The timers use realtimeSinceStartup seconds, so the count-up
	/// ignores Time.timeScale.
	/// </summary>
	private bool scoreAddFlag = false;
	private int toScore;
	private int curShowScore;
	private float durTime;
	private float preTime;
    /// <summary>
    /// Minimum real time between count-up steps. durTime must exceed it and is reset to 0 after
    /// each step, so there is at most one step per frame and steps are at least 0.04 s apart.
    /// </summary>
    private float addScoreSpeed = 0.04f;
	private float curTime;
	/// <summary>
	/// Wait before the first step. At 0, the first step only needs durTime to pass addScoreSpeed.
	/// </summary>
	private float delayTime = 0f;
	private float delayDurTime = 0f;

	/// <summary>
	/// Set by Show; Update hides the panel once realtimeSinceStartup - showTimeStart exceeds
	/// showTime.
	/// </summary>
	private float showTimeStart;
	private float showTime;
	
	//Logic View Reference
	private bool isLastStage = false;
	/// <summary>
	/// These flags are stored by Show and read by SetData and Hide to pick the panel layout and
	/// what happens after it closes.
	/// </summary>
	private ELevelType nextStageType = ELevelType.Pass;
	private bool isBattleLevel = true;
	/// <summary>
	/// Filled once in Awake. GetComponentsInChildren without includeInactive skips children that
	/// are inactive at that moment.
	/// </summary>
	private UITweener[] effects = null;
	private FTaskLevel taskLevel;
	/// <summary>
	/// Reward row position before SetRewardItems shifts it. Hide restores it so the centering
	/// offset does not add up across shows.
	/// </summary>
	private Vector3 initRewardItemsPos;

	//Unity API
	void Awake ()
	{
		// Registers this panel on the HUD when both exist. Awake then caches the tweeners and
		// reward row position before deactivating, so the panel stays hidden and Update does not
		// run until Show.
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.stageResult = this;
		}

		effects = GetComponentsInChildren<UITweener>();
		initRewardItemsPos = actualRewardItems.transform.localPosition;
		gameObject.SetActive(false);
	}
	void Start ()
	{

	}

	void Update () 
	{
		if(scoreAddFlag)
		{
			StartScoreAdd();
		}
		
		// Hide deactivates the object, which stops Update, so this check fires once per Show.
		if(Time.realtimeSinceStartup - showTimeStart > showTime)
		{
			Hide();
		}
	}
	
	//Private
	private void SetData(FTaskLevel taskLevel)
	{
		// Every optional section is hidden first and only the battle or gold set is shown, so
		// nothing from a previous Show lingers. Objects checked for null may be unassigned.
		FDebug.Log("---FStageResult SetData");
		this.taskLevel = taskLevel;
		
		battleTitle.SetActive(false);
		awardTitle.SetActive(false);
		battleLevelInfo.SetActive(false);
		awardLevelInfo.SetActive(false);
		if(successChlgObj)
			successChlgObj.SetActive(false);
		if(goldLevelObj)
			goldLevelObj.SetActive(false);
		if(niceObj)
			niceObj.SetActive(false);
		if(goodObj)
			goodObj.SetActive(false);
		if(perfectObj)
			perfectObj.SetActive(false);

		headShotTitleLabel.text = FTableMgr.Instance.GetPopMsgStr(1005034);
		// In both branches the score comes from the current stage's battle data and is counted up
		// at the end.
		int totalScore = FGlobalPlayerData.Instance.ChlgCurStageBattleData.score;


		if(isBattleLevel)
		{
			// The displayed index is passedIdx + 1; for example, passedIdx 2 shows 3.
			int levelIdx = FChallengeManager.levels4Show.passedIdx + 1;
			battleTitle.SetActive(true);
			battleLevelInfo.SetActive(true);
			if(successChlgObj)
				successChlgObj.SetActive(true);

			levelIndexLabel.text = levelIdx.ToString();
			headshotNumLabel.text = FGlobalPlayerData.Instance.ChlgCurStageBattleData.headshotNum.ToString();
			// Bonus text is message 1000016 formatted with the bonus value and wrapped in
			// full-width parentheses.
			headshotScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016),FGlobalPlayerData.Instance.ChlgCurStageBattleData.headshotScore) + "）";
			multikillNumLabel.text = FGlobalPlayerData.Instance.ChlgCurStageBattleData.maxMultikillNum.ToString();
			multikillScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016),FGlobalPlayerData.Instance.ChlgCurStageBattleData.multikillScore) + "）";
			SetRewardItems();
		}
		else
		{
			if(goldLevelObj)
				goldLevelObj.SetActive(true);

			// Grade badge: NICE, GOOD and PERFECT each show their own object, and any other grade
			// shows successChlgObj. Without an FGameManager no badge is shown.
			if(FGameManager.Instance)
			{
				FSubLevel curSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
				ChlgGoldLV lv = FGameManager.Instance.GetChlgGoldLV(FGlobalPlayerData.Instance.ChlgCurGoldPawnNum, curSubLevel);
				if(lv == ChlgGoldLV.NICE)
				{
					if(niceObj)
						niceObj.SetActive(true);
				}
				else if(lv == ChlgGoldLV.GOOD)
				{
					if(goodObj)
						goodObj.SetActive(true);
				}
				else if(lv == ChlgGoldLV.PERFECT)
				{
					if(perfectObj)
						perfectObj.SetActive(true);
				}
				else
				{
					if(successChlgObj)
						successChlgObj.SetActive(true);
				}
			}

			awardTitle.SetActive(true);
			awardLevelInfo.SetActive(true);
			goldLabel.text = FGlobalPlayerData.Instance.ChlgCurGold.ToString();
			// When the gold bound was reached, message 387 is appended in full-width parentheses.
			// Challenge money does the same below.
			if(FGlobalPlayerData.Instance.ChlgReachGoldBound)
			{
				goldLabel.text = goldLabel.text + " （" + FTableMgr.Instance.GetPopMsgStr(387) +"）";
			}
			chlgMoneyLabel.text = FGlobalPlayerData.Instance.ChlgCurChlgMoney.ToString();
			if(FGlobalPlayerData.Instance.ChlgReachChlgMoneyBound)
			{
				chlgMoneyLabel.text = chlgMoneyLabel.text + " （" + FTableMgr.Instance.GetPopMsgStr(387) +"）";
			}
		}
		
		toScore = totalScore;
		// Positive scores count up from 0 via Update; a zero or negative score is written at once.
		if (toScore > 0)
		{
			InitScoreAdd();
		}
		else
		{
			scoreLabel.text = totalScore.ToString();
		}
	}
	

	/// <summary>
	/// Fills the damage rows for the player, the Lans entries and the friend. Text shows each share
	/// of the summed damage, while slider fill is relative to the largest single output, so the top
	/// damager's bar is full. Example: player 600, friend 200 and one Lans 200 give a total of 1000
	/// and a max of 600. The player reads 600(60%) with a full bar; the friend reads 200(20%) with
	/// a bar at about 0.33.
	/// </summary>
	private void SetDamage()
	{
		float maxValue = 0f;
		float allValue = 0f;

		maxValue = Math.Max(FGlobalPlayerData.Instance.ChlgTotalDamageOutput,FGlobalPlayerData.Instance.ChlgFriendDamageOutput);
		allValue += FGlobalPlayerData.Instance.ChlgTotalDamageOutput + FGlobalPlayerData.Instance.ChlgFriendDamageOutput;
		foreach (KeyValuePair<int,TssSdtFloat> outValue in FGlobalPlayerData.Instance.ChlgLansDamageOutputs)
		{
			maxValue = Math.Max(maxValue,outValue.Value);
			allValue += outValue.Value;
		}
		
		if(playerDamage != null)
		{
			string headIconName = FFriendSysManager.Instance.GetRoleGameHeadIcon((ulong)StorageModule.Instance.GetMainRoleGID());
			if(playerDamage.icon)
			{
				if(string.IsNullOrEmpty(headIconName))
				{
					FUICommon.SetItemIconByName(playerDamage.icon,"iteml_icon_205001");
				}
				else
				{
					FUICommon.SetItemIconByPath(playerDamage.icon,headIconName);
				}
			}
			if(playerDamage.damageOutput)
			{
				playerDamage.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgTotalDamageOutput,(int)allValue);
			}
			if(playerDamage.damageOutputSlider)
			{
				playerDamage.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgTotalDamageOutput / maxValue;
			}
		}
		
		// Counts rows actually filled. Entries with no Lans data are skipped without using a row,
		// and the count also sets the friend row's offset.
		int lansIdx = 0;
		if(lansDamage != null)
		{
			// All Lans rows are hidden first so unused slots stay hidden.
			for(int j = 0;j < lansDamage.Length;j++)
			{
				if(lansDamage[j] != null && lansDamage[j].go != null)
				{
					lansDamage[j].go.SetActive(false);
				}
			}

			foreach (int LansquenetGID in FGlobalPlayerData.Instance.ChlgLansDamageOutputs.Keys)
			{
				// Entries beyond the number of rows are logged and not shown.
				if(lansIdx < lansDamage.Length)
				{
					FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(LansquenetGID);
					if(lansData == null)
					{
						FFileLogger.LogError("CHALLENGE: FightFailChlgDetail CAN NOT Find TempLansquenetData For Lansquenet GID " + LansquenetGID);
						continue;
					}
					if(lansDamage[lansIdx] != null)
					{
						if(lansDamage[lansIdx].icon)
						{
							FUICommon.SetItemIcon(lansData.resId,lansDamage[lansIdx].icon);
						}
						if(lansDamage[lansIdx].damageOutput)
						{
							lansDamage[lansIdx].damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgLansDamageOutputs[LansquenetGID],(int)allValue);
						}
						if(lansDamage[lansIdx].damageOutputSlider)
						{
							lansDamage[lansIdx].damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgLansDamageOutputs[LansquenetGID] / maxValue;
						}
						if(lansDamage[lansIdx].go)
						{
							lansDamage[lansIdx].go.SetActive(true);
						}
					}
					lansIdx ++;
				}
				else
				{
					FFileLogger.LogError("CHALLENGE: FightFailChlgDetail lansDamage is out of Index " + lansIdx);
				}
			}
		}
		
		if(friendDamge != null)
		{
			if(friendDamge.go)
			{
				friendDamge.go.SetActive(false);
			}
			if(FGlobalPlayerData.Instance.ChlgFriendGid != 0)
			{
				string headIconName = FFriendSysManager.Instance.GetRoleGameHeadIcon(FGlobalPlayerData.Instance.ChlgFriendGid);
				if(friendDamge.icon)
				{
					if(string.IsNullOrEmpty(headIconName))
					{
						FUICommon.SetItemIconByName(friendDamge.icon,"iteml_icon_205001");
					}
					else
					{
						FUICommon.SetItemIconByPath(friendDamge.icon,headIconName);
					}
				}
				if(friendDamge.damageOutput)
				{
					friendDamge.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgFriendDamageOutput,(int)allValue);
				}
				if(friendDamge.damageOutputSlider)
				{
					friendDamge.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgFriendDamageOutput / maxValue;
				}
				if(friendDamge.go)
				{
					friendDamge.go.SetActive(true);
					// The friend row sits 81 units per row below the player row, after the filled
					// Lans rows. With two Lans rows the offset is 81 * 3 = 243. This needs
					// playerDamage.go to be set.
					friendDamge.go.transform.localPosition = playerDamage.go.transform.localPosition - new Vector3(0,81 * (lansIdx + 1),0);
				}
			}
		}
	}
	
	/// <summary>
	/// value*1000/total gives tenths of a percent, truncated, and a trailing .0 is dropped.
	/// Example: 123 of 1000 gives 123, shown as 123(12.3%); 50 of 200 gives 250, shown as 50(25%).
	/// A total of 0 or less gives value(0%).
	/// </summary>
	private string GetDamagePercentStr(int value,int totalValue)
	{
		string percentStr = string.Empty;
		if(totalValue > 0)
		{
			int valuePercent = (value * 1000)/ totalValue;
			if(valuePercent % 10 == 0)
			{
				percentStr = valuePercent/10 + "%";
			}
			else
			{
				percentStr = valuePercent/10 + "." + valuePercent%10 + "%";
			}
		}
		else
		{
			percentStr = "0%";
		}

		return value.ToString() + "(" + percentStr + ")";
	}

	/// <summary>
	/// Shows either the ceiling tip or the reward row, never both. Items come from the drop unit at
	/// the task level's current stage. A slot advances only when FUIItem.SetData returns true, so a
	/// rejected item leaves no gap.
	/// </summary>
	private void SetRewardItems()
	{
		reachCeilingTips.SetActive(false);
		actualRewardItems.SetActive(false);
		if(FGlobalPlayerData.Instance.ChlgRewardItemsReachCeiling)
		{
			reachCeilingTips.SetActive(true);
		}
		else
		{
			actualRewardItems.SetActive(true);
			for(int idx = 0;idx < rewardItems.Length;idx ++)
			{
				rewardItems[idx].gameObject.SetActive(false);
			}
			int itemCount = 0;
			PropItem item = new PropItem();
			ChlgDropUnit unit = FGlobalPlayerData.Instance.ChlgCurRewardItems.astDropUnit[taskLevel.CurrentStage];
			int itemsSum = FGlobalPlayerData.Instance.ChlgCurRewardItems.astDropUnit[taskLevel.CurrentStage].wCnt;
			for(int idx = 0;idx < itemsSum;idx ++)
			{
				item = unit.astItem[idx];
				if(item != null)
				{
					if(itemCount < rewardItems.Length && rewardItems[itemCount].SetData(item.wResID,0,item.wNum,0,-1))
					{
						itemCount ++;
					}
				}
			}

			// Centers fewer than four items by shifting the row right half a 90-unit slot per
			// missing item: 1 item gives (4-1)*90/2 = 135, 3 items give 45. The shift uses the
			// drop count, not the filled count.
			float replusValue = 0;
			if(itemsSum < 4)
			{
				replusValue = (4 - itemsSum) * 90 / 2;
			}
			Vector3 pos = actualRewardItems.transform.localPosition;
			pos.x += replusValue;
			actualRewardItems.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// Plays only tweeners whose objects are active now, so it must run after SetData has toggled
	/// the sections.
	/// </summary>
	private void ShowEffects()
	{
		for (int i = 0; i < effects.Length; i++)
		{
			if (effects[i] != null && effects[i].gameObject.activeSelf)
				effects[i].PlayForward();
		}
	}

	//Public
	public void Show(float showTime,ELevelType nextStageType,bool isLastStage = false,bool isBattleLevel = true)
	{
		// Does nothing unless the current game level is an FTaskLevel; the panel then stays
		// hidden.
		FTaskLevel curTaskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
		if (curTaskLevel == null)
			return;

		// Timing and flags are stored before SetData because SetData reads isBattleLevel.
		this.showTime = showTime;
		showTimeStart = Time.realtimeSinceStartup;
		this.nextStageType = nextStageType;
		this.isLastStage = isLastStage;
		this.isBattleLevel = isBattleLevel;
		SetData(curTaskLevel);
		// Tweeners are reset before playing so each Show replays them from the start, and the
		// object is activated last.
		transform.localPosition = Vector3.zero;
		ResetEffects();
		ShowEffects();
        gameObject.SetActive(true);
    }

	/// <summary>
	/// Uses the same active-only filter as ShowEffects. Hide calls it before deactivating.
	/// </summary>
	private void ResetEffects ()
	{
		for (int i = 0; i < effects.Length; i++)
		{
			if (effects[i] != null && effects[i].gameObject.activeSelf)
				effects[i].ResetToBeginning();
		}
	}

    public void Hide()
    {
		ResetEffects ();
		gameObject.SetActive(false);
		
		// Undoes the centering shift made by SetRewardItems.
		actualRewardItems.transform.localPosition = initRewardItemsPos;
		// Non-battle stages re-enter the game, and the last battle stage loads the section for the
		// current level ID. Otherwise the player UI is shown again.
		if(!isBattleLevel)
		{
			FGameRoot.Instance.levelMgr.DoEnterGame(false);
		}
		else if(isLastStage)		// 本章节矿刷完了，准备去刷下一个章节第一个矿
		{
			FSectionMgr.Instance.LoadSection(FGlobalMiscData.ProgressInfo.CurLevelID);
		}
		else
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI,new PlayerShowUIEvent(true),null);
			// For WetNurse and Props next stages, the countdown appears 0.5 s later and
			// DelayHideCountdown hides it 4.4 s after that.
			if(nextStageType == ELevelType.WetNurse || nextStageType == ELevelType.Props)
			{
				Invoke("DelayShowCountdown", 0.5f);
			}
		}
    }

	private void DelayShowCountdown()
	{
		FPlayerController.Instance.MyHUD.countDown.Show(nextStageType);
		Invoke("DelayHideCountdown", 4f + 0.4f);
	}

	private void DelayHideCountdown()
	{
		FPlayerController.Instance.MyHUD.countDown.Hide();
	}

	/// <summary>
	/// Starts the loop sound only when sound is on. playOnAwake stays set while counting and is
	/// cleared at the end. Timers are reset so the first frame's elapsed time is near 0.
	/// </summary>
	private void InitScoreAdd()
	{
		if(FGlobalMiscData.IsPlaySound)
		{
			if(scroeAudio != null)
			{
				scroeAudio.playOnAwake = true;
				scroeAudio.Play();
			}
			else
			{
				FDebug.LogError("scoreCount aduio is null");
			}
		}

		durTime = 0;
		delayDurTime = 0;
		curTime = Time.realtimeSinceStartup;
		preTime = curTime;
		scoreAddFlag = true;
		curShowScore = 0;
	}
	
	/// <summary>
	/// Each step adds toScore/12, at least 1, so there are about 12 to 13 steps. For toScore 100
	/// the step is 8, reaching 104 on the 13th step, and the label then shows exactly 100. The end
	/// sound plays only if the loop source exists.
	/// </summary>
	private void StartScoreAdd()
	{
		curTime = Time.realtimeSinceStartup;
		delayDurTime += (curTime - preTime);
		durTime += (curTime - preTime);
		preTime = curTime;
		if (delayDurTime > delayTime && durTime > addScoreSpeed)
		{
			durTime = 0;
            curShowScore += Math.Max(1, toScore / 12);
			if (curShowScore >= toScore)
			{
				scoreAddFlag = false;
				if(scroeAudio != null)
				{
					scroeAudio.Stop();
					scroeAudio.playOnAwake = false;
					if(scroeAudioEnd != null)
					{
						scroeAudioEnd.Play();
					}
				}
				if(scoreLabel != null)
				{
					scoreLabel.text = toScore.ToString();
				}
			}
			else if(scoreLabel != null)
			{
				scoreLabel.text = curShowScore.ToString();
			}
		}
	}
}
