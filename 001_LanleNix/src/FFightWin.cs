/*
 * Shows the win screen after a level: lit stars, task rows, a score that counts up with sound,
 * gold, reward items, the stage label, an animated experience bar and the exit buttons. Awake
 * loads the role's pre-fight level and experience into the bar, then hides the panel. Show fills
 * the data once through ShowTaskCompletionInfo, which ends by calling ShowReward and ShowLevel.
 * ShowLevel sets the target level and bar distance. Update animates that distance after a three
 * second delay, ticks the score count through PlayScoreAudio and reveals the buttons through
 * DelayShowBtn. The task star bits and the high score are written back to the level manager.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FFightWin : MonoBehaviour
{
	public FUIItem[] awardItems;
	public UISprite[] stars;
	public TaskWin[] taskWin;
	public GameObject maxScore;
	public UILabel scroe;
	public UILabel money;
	public UILabel lv;
	public UILabel exp;
	public GameObject btnExpAdd;
	public GameObject expAddTipsGo;
	public UILabel expAddTitle;
	public UILabel expAddDesc;
	public UILabel level;
	public UISlider slExp;
	public GameObject btnOK;
	public GameObject btnAgain;
	public GameObject btnGetTaskAward;
	public GameObject btnParade;
	public GameObject btnDetail;
	public GameObject idipExp;
	public UILabel idipAddGold;
	public UILabel blessExp;
	public UILabel blessScore;
	public AudioSource scroeAudio;
	public AudioSource scroeAudioEnd;
	private FHUD hud;
	private bool isSetData;
	private int curLv;
	/// <summary>
	/// Distance the bar must travel, in level fractions plus whole levels gained; nowAddExp is the
	/// part already animated.
	/// </summary>
	private float addExp;
	private float nowAddExp;
	private float proExp;
	/// <summary>
	/// Level shown while the bar animates; it starts at the pre-fight level and rises on each wrap.
	/// </summary>
	private int proLv;
	private float nowValue;
	private float slidervalue;
	private bool bAminAddExp;
	private bool scoreAddFlag;
	private int toScore;
	private int curScore;
	private float durTime;
	private float preTime;
	private float curTime;
	private float delayDurTime;
	private bool scorePlaying;
	private LevelScore newScore = new LevelScore();
	private float addScoreSpeed = 0.04f;
	private float delayTime = 0.5f;
	public float scoreMusicDelay = 1f;
	/// <summary>
	/// Seconds of real time, counted down in Update from when the panel becomes active.
	/// </summary>
	private float expAnimDelay = 3f;
	private float btnShowDelay = 3f;
	private void Awake()
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			this.hud = FPlayerController.Instance.myHUD;
			this.hud.fightWin = this;
		}
		if (this.btnExpAdd)
		{
			UIEventListener.Get(this.btnExpAdd).onPress = new UIEventListener.BoolDelegate(this.OnBtnExpAddPress);
		}
		if (this.expAddTipsGo)
		{
			this.expAddTipsGo.SetActive(false);
		}
		FRoleLvBaseInfo lastLvInfo = FRoleManager.Instance.lastLvInfo;
		FTempRoleData fTempRoleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
		if (lastLvInfo != null && fTempRoleData != null)
		{
			this.proLv = lastLvInfo.lv;
			// Fraction of the current level already earned, with GetLevelTotalExp(lv) used as the
			// cumulative exp to reach lv: totals of 300 at level 4 and 500 at level 5 with 400 exp
			// give (400-300)/(500-300) = 0.5. At level 1 or below there is no lower total, so exp
			// is divided by the level's own total.
			if (lastLvInfo.lv <= 1)
			{
				this.slExp.value = lastLvInfo.exp / (float)fTempRoleData.GetLevelTotalExp(this.proLv);
			}
			else
			{
				this.slExp.value = (lastLvInfo.exp - fTempRoleData.GetLevelTotalExp(this.proLv - 1)) / (float)(fTempRoleData.GetLevelTotalExp(this.proLv) - fTempRoleData.GetLevelTotalExp(this.proLv - 1));
			}
			this.lv.text = lastLvInfo.lv.ToString();
			this.slidervalue = this.slExp.value;
			// Raw pre-fight exp, kept so ShowLevel can show the gain.
			this.proExp = lastLvInfo.exp;
		}
		TweenScale lvScaleTween = this.lv.GetComponent<TweenScale>();
		if (lvScaleTween != null)
		{
			lvScaleTween.enabled = false;
		}
		this.SetExpAddBuff();
		// Hidden until Show; Update, and with it both animations and the button timer, runs only
		// while active.
		base.gameObject.SetActive(false);
	}
	/// <summary>
	/// The button and tip text depend on the pre-fight level; with no last level info the button is
	/// hidden.
	/// </summary>
	public void SetExpAddBuff()
	{
		FRoleLvBaseInfo lastLvInfo = FRoleManager.Instance.lastLvInfo;
		bool hasExpAdd = false;
		string title = string.Empty;
		string desc = string.Empty;
		if (lastLvInfo != null)
		{
			FGlobalMiscData.Instance.CheckHasExpAdd(lastLvInfo.lv, ref hasExpAdd, ref title, ref desc);
		}
		if (this.btnExpAdd)
		{
			this.btnExpAdd.SetActive(hasExpAdd);
		}
		if (hasExpAdd)
		{
			if (this.expAddTitle)
			{
				this.expAddTitle.text = title;
			}
			if (this.expAddDesc)
			{
				this.expAddDesc.text = desc;
			}
		}
	}
	private void OnDestroy()
	{
	}
	private void Update()
	{
		// Runs once ShowLevel has set bAminAddExp and expAnimDelay has passed. The bar moves by
		// frame time, about one level per second, wrapping from 1 to 0 and raising the shown level
		// on each wrap. On the last frame the overshoot is taken off the step: with addExp 0.7 and
		// nowAddExp reaching 0.72, the step shrinks by 0.02, so the total travel is exactly 0.7.
		if (this.bAminAddExp && this.expAnimDelay < 0f)
		{
			if (this.nowAddExp < this.addExp)
			{
				float step = RealTime.deltaTime;
				this.nowAddExp += step;
				if (this.nowAddExp > this.addExp)
				{
					step += this.addExp - this.nowAddExp;
				}
				this.slidervalue += step;
				if (this.slidervalue >= 1f)
				{
					this.slidervalue -= 1f;
					this.proLv++;
					this.lv.text = this.proLv.ToString();
				}
				this.slExp.value = this.slidervalue;
			}
			else
			{
				// Ends on the real current level, which also covers an addExp of 0.
				this.lv.text = this.curLv.ToString();
				this.bAminAddExp = false;
			}
		}
		this.expAnimDelay -= RealTime.deltaTime;
		this.PlayScoreAudio();
		// Buttons appear once btnShowDelay drops below 0.1 s; DelayShowBtn activates btnOK, which
		// stops this countdown.
		if (!this.btnOK.activeSelf)
		{
			this.btnShowDelay -= RealTime.deltaTime;
			if (this.btnShowDelay < 0.1f)
			{
				this.DelayShowBtn();
			}
		}
	}
	public void Show()
	{
		this.btnOK.SetActive(false);
		if (this.btnGetTaskAward)
		{
			this.btnGetTaskAward.SetActive(false);
		}
		this.btnAgain.SetActive(false);
		this.btnParade.SetActive(false);
		this.btnDetail.SetActive(false);
		this.maxScore.SetActive(false);
		// Data is filled only on the first Show; later calls only reset the buttons and
		// reactivate.
		if (!this.isSetData)
		{
			this.isSetData = true;
			this.ShowTaskCompletionInfo();
		}
		base.transform.localPosition = Vector3.zero;
		base.gameObject.SetActive(true);
		FZeroIncomeMgr.Instance.ShowPunishPopMsg(4);
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
	private void ShowTaskCompletionInfo()
	{
		FTaskManager taskManager = FTaskManager.Instance;
		if (taskManager == null)
		{
			return;
		}
		// The first StarNum star sprites are lit and their audio objects enabled; the rest are
		// cleared and silenced.
		for (int i = 0; i < this.stars.Length; i++)
		{
			AudioSource starAudio = this.stars[i].GetComponent<AudioSource>();
			if (i < FTaskResult.StarNum)
			{
				this.stars[i].spriteName = "T_BG_Win_09";
				if (starAudio != null)
				{
					starAudio.gameObject.SetActive(true);
				}
			}
			else
			{
				this.stars[i].spriteName = string.Empty;
				if (starAudio != null)
				{
					starAudio.gameObject.SetActive(false);
				}
			}
		}
		for (int j = 0; j < this.taskWin.Length; j++)
		{
			this.taskWin[j].desc.gameObject.SetActive(false);
			this.taskWin[j].star.gameObject.SetActive(false);
		}
		int shownRow = 0;
		int count = taskManager.tasks.Count;
		// With no tasks the method stops here, so the score, gold, rewards, level, exp bar and
		// high score are never set.
		if (count <= 0)
		{
			return;
		}
		this.toScore = FTaskResult.TotalScore;
		// A positive score counts up through PlayScoreAudio; zero or less is shown at once.
		if (this.toScore > 0)
		{
			this.InitScoreAdd();
		}
		else if (this.scroe != null)
		{
			this.scroe.text = FTaskResult.TotalScore.ToString();
		}
		if (this.money != null)
		{
			int gold = FTaskResult.TotalMoney;
			FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
			// Gold is capped at the sublevel limit when one is set, then raised by the bonus
			// percent in integer math: 200 gold with 20 percent gives 200*120/100 = 240.
			if (sublevel != null && sublevel.goldLimit > 0 && gold > sublevel.goldLimit)
			{
				gold = sublevel.goldLimit;
			}
			int normalAddGoldPercent = FGameRoot.Instance.idipActiveMgr.GetNormalAddGoldPercent(1);
			FFileLogger.Log("[FFightWin]::ShowTaskCompletionInfo goldPersent:" + normalAddGoldPercent);
			if (normalAddGoldPercent > 0)
			{
				normalAddGoldPercent += 100;
				this.money.text = (gold * normalAddGoldPercent / 100).ToString();
			}
			else
			{
				this.money.text = gold.ToString();
			}
		}
		// Rebuilt from zero with one bit per completed task: tasks 0 and 2 done give 0b101 = 5.
		this.newScore.chStar = 0;
		for (int k = 0; k < count; k++)
		{
			// Fail conditions are not listed; shownRow counts only shown rows, while bit k in chStar
			// follows the index in the full task list.
			if (!taskManager.tasks[k].AsFailCond)
			{
				if (this.taskWin[shownRow] != null)
				{
					this.taskWin[shownRow].desc.gameObject.SetActive(true);
					this.taskWin[shownRow].star.gameObject.SetActive(true);
					this.taskWin[shownRow].desc.text = taskManager.tasks[k].Desc;
					// In the zero-income state no star is shown or recorded, though the row colour
					// below still follows IsComplete.
					if (!FGameRoot.Instance.zeroIncomeMgr.IsZeroIncome() && taskManager.tasks[k].IsComplete)
					{
						this.taskWin[shownRow].star.spriteName = "T_BG_Win_09";
						// The OR is done on a byte, and unchecked lets bit 7 become the sign bit
						// of the signed field.
						byte starBits = (byte)this.newScore.chStar;
						starBits |= (byte)(1 << (k & 31));
						this.newScore.chStar = unchecked((sbyte)starBits);
					}
					else
					{
						this.taskWin[shownRow].star.spriteName = string.Empty;
					}
					this.taskWin[shownRow].desc.color = ((!taskManager.tasks[k].IsComplete) ? Color.gray : Color.white);
					shownRow++;
				}
				// Stops once every row is used, so later tasks are neither listed nor counted in
				// chStar.
				if (shownRow >= this.taskWin.Length)
				{
					break;
				}
			}
		}
		// These run after the loop because ShowLevel saves newScore, which needs the chStar bits
		// set above.
		this.ShowReward();
		this.ShowLevel();
	}
	/// <summary>
	/// Starts the count from 0 with both timers at the current real time; PlayScoreAudio, called
	/// each Update, drives it from there.
	/// </summary>
	private void InitScoreAdd()
	{
		this.scorePlaying = false;
		this.durTime = 0f;
		this.delayDurTime = 0f;
		this.curTime = Time.realtimeSinceStartup;
		this.preTime = this.curTime;
		this.scoreAddFlag = true;
		this.curScore = 0;
	}
	private void ShowReward()
	{
		for (int i = 0; i < this.awardItems.Length; i++)
		{
			this.awardItems[i].gameObject.SetActive(false);
		}
		// Rewards come from the cached game-end response; a missing entry, a different type or a
		// non-zero iEno leaves every slot hidden.
		FTempItem fTempItem = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA);
		if (fTempItem == null)
		{
			FDebug.LogWarning("GAME_END_RSP_DATA is cleard or not set");
			return;
		}
		FTempCacheGameEnd fTempCacheGameEnd = fTempItem as FTempCacheGameEnd;
		if (fTempCacheGameEnd == null || fTempCacheGameEnd.rspData == null)
		{
			FDebug.LogWarning("GAME_END_RSP_DATA type error");
			return;
		}
		if (fTempCacheGameEnd.rspData.iEno != 0)
		{
			FDebug.LogWarning("GAME_END_RSP_DATA rsp error: " + fTempCacheGameEnd.rspData.iEno);
			return;
		}
		CSItemEntry cSItemEntry = null;
		ResItemInfo resItemInfo = null;
		FWeaponProp fWeaponProp = null;
		int shownAwards = 0;
		// First pass: type 1 records, looked up as weapons by instance id for their quality, fill
		// the slots before any other type. Entries with no table record, and weapons with no
		// stored info, are skipped. shownAwards advances only when SetData succeeds, so a failed
		// item leaves no gap, and filling stops at the slot count.
		for (int j = 0; j < fTempCacheGameEnd.rspData.chRewardCnt; j++)
		{
			cSItemEntry = fTempCacheGameEnd.rspData.astRewards[j];
			if (cSItemEntry != null && shownAwards < this.awardItems.Length)
			{
				int quality = -1;
				resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord((long)((ulong)cSItemEntry.iResId));
				if (resItemInfo == null)
				{
					continue;
				}
				if (resItemInfo.iType == 1)
				{
					fWeaponProp = StorageModule.Instance.GetWeaponInfo(cSItemEntry.iInstId);
					if (fWeaponProp == null)
					{
						continue;
					}
					quality = fWeaponProp.weaponDetail.bQuality;
					if (this.awardItems[shownAwards].SetData(cSItemEntry.iResId, 0, cSItemEntry.nCnt, 0, quality))
					{
						shownAwards++;
					}
				}
			}
		}
		// Second pass adds every other type with quality -1 into the slots that remain.
		for (int k = 0; k < fTempCacheGameEnd.rspData.chRewardCnt; k++)
		{
			cSItemEntry = fTempCacheGameEnd.rspData.astRewards[k];
			if (cSItemEntry != null && shownAwards < this.awardItems.Length)
			{
				resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord((long)((ulong)cSItemEntry.iResId));
				if (resItemInfo != null)
				{
					if (resItemInfo.iType != 1)
					{
						if (this.awardItems[shownAwards].SetData(cSItemEntry.iResId, 0, cSItemEntry.nCnt, 0, -1))
						{
							shownAwards++;
						}
					}
				}
			}
		}
	}
	private void ShowLevel()
	{
		int curLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
		FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(curLevelID);
		if (sublevel != null)
		{
			// The label is chapter index, a dash, the stage number and the name. % 1000 % 1000
			// equals % 1000, so subLevelId 10203 gives 203. Elite stages show requiredSubLevelID's
			// number through a table format string instead.
			this.level.text = FGlobalMiscData.ProgressInfo.CurChapterIndex + "-";
			if (sublevel.isElite)
			{
				this.level.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), sublevel.requiredSubLevelID % 1000 % 1000);
			}
			else
			{
				this.level.text += sublevel.subLevelId % 1000 % 1000 + " ";
			}
			this.level.text += sublevel.name;
		}
		FTempRoleData fTempRoleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
		if (fTempRoleData == null)
		{
			FDebug.LogWarning("Main Role Data is null");
			return;
		}
		this.curLv = fTempRoleData.level;
		this.bAminAddExp = true;
		int levelExpSpan = 1;
		if (this.curLv <= 1)
		{
			levelExpSpan = fTempRoleData.GetLevelTotalExp(this.curLv);
		}
		else
		{
			levelExpSpan = fTempRoleData.GetLevelTotalExp(this.curLv) - fTempRoleData.GetLevelTotalExp(this.curLv - 1);
		}
		// A zero or negative span skips the bar math, leaving addExp at its default 0, so the bar
		// does not move.
		if (levelExpSpan <= 0)
		{
			levelExpSpan = 1;
		}
		else
		{
			if (this.curLv <= 1)
			{
				this.nowValue = fTempRoleData.curExp / (float)levelExpSpan;
			}
			else
			{
				this.nowValue = (fTempRoleData.curExp - fTempRoleData.GetLevelTotalExp(this.curLv - 1)) / (float)levelExpSpan;
			}
			// Whole levels gained are added to the fraction difference: going from level 3 at 0.5
			// to level 4 at 0.2 gives 0.2 - 0.5 + 1 = 0.7.
			this.addExp = this.nowValue - this.slExp.value + this.curLv - this.proLv;
		}
		// The label shows the raw gain, e.g. 400 to 650 shows 250; with no gain, addExp is zeroed
		// so the bar stays put.
		if (fTempRoleData.curExp > this.proExp)
		{
			this.exp.text = (fTempRoleData.curExp - this.proExp).ToString();
		}
		else
		{
			this.addExp = 0f;
			this.exp.text = "0";
		}
		// The saved high score is the larger of the stored one and this run's total. The badge
		// shows when nothing was stored or this run beats the record strictly, so a tie keeps it
		// hidden.
		LevelScore levelScore = FGameRoot.Instance.levelMgr.GetLevelScore(curLevelID);
		this.newScore.iHighScore = FTaskResult.TotalScore;
		if (levelScore != null && levelScore.iHighScore >= this.newScore.iHighScore)
		{
			this.newScore.iHighScore = levelScore.iHighScore;
		}
		else
		{
			this.maxScore.SetActive(true);
		}
		this.newScore.iLevelId = curLevelID;
		FGameRoot.Instance.levelMgr.SetLevelScore(this.newScore, false);
		if (sublevel != null)
		{
			// isFirstPass means no score was stored for this level before the save above.
			this.OnNotifyTaskEvent(levelScore == null, sublevel);
			if (FGameRoot.Instance.idipActiveMgr.CheckLevelDoubleExpState())
			{
				this.idipExp.SetActive(true);
			}
			else
			{
				this.idipExp.SetActive(false);
			}
			if (FGameRoot.Instance.idipActiveMgr.CheckNormalGoldAddState(1))
			{
				int normalAddGoldPercent = FGameRoot.Instance.idipActiveMgr.GetNormalAddGoldPercent(1);
				this.idipAddGold.text = normalAddGoldPercent + "%";
				this.idipAddGold.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				this.idipAddGold.transform.parent.gameObject.SetActive(false);
			}
			this.blessExp.transform.parent.gameObject.SetActive(false);
			this.blessScore.transform.parent.gameObject.SetActive(false);
			// Both blessing badges start hidden; type 4 shows the exp badge, type 3 the score
			// badge, and any other type neither.
			FBlessingInfo carriedBlessing = FGlobalPlayerData.Instance.GetCarriedBlessing();
			if (carriedBlessing != null && carriedBlessing.iType == 4)
			{
				this.blessExp.text = carriedBlessing.iValue + "%";
				this.blessExp.transform.parent.gameObject.SetActive(true);
			}
			else if (carriedBlessing != null && carriedBlessing.iType == 3)
			{
				this.blessScore.text = carriedBlessing.iValue + "%";
				this.blessScore.transform.parent.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// On a first pass, resets the fail counter for difficulty 1, 2 or 3; other values and repeat
	/// passes leave the counters alone.
	/// </summary>
	private void OnNotifyTaskEvent(bool isFirstPass, FSubLevel level)
	{
		int levelDiffulty = (int)level.levelDiffulty;
		if (isFirstPass)
		{
			switch (levelDiffulty)
			{
			case 1:
				FGlobalMiscData.NormalLevelFailRecored = 0;
				break;
			case 2:
				FGlobalMiscData.HardLevelFailRecored = 0;
				break;
			case 3:
				FGlobalMiscData.NightmareLevelFailRecored = 0;
				break;
			}
		}
	}
	/// <summary>
	/// Hides before exiting, as OnGetTaskAward does; OnAgain exits without hiding.
	/// </summary>
	public void OnSure()
	{
		this.Hide();
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}
	public void OnGetTaskAward()
	{
		this.Hide();
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.OpenDailyTask);
	}
	public void OnAgain()
	{
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
	}
	/// <summary>
	/// Does nothing, not even hide, when the HUD or its detail panel is missing.
	/// </summary>
	public void OnDetail()
	{
		if (this.hud == null)
		{
			return;
		}
		if (this.hud.fkWinDetail == null)
		{
			return;
		}
		this.Hide();
		this.hud.fkWinDetail.Show();
	}
	public void OnParade()
	{
		if (FGlobalMiscData.Instance.IsGuestLogin)
		{
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(200002), POPMSG_TYPE.OK, null, null, null, null, 0, false, null, null);
			return;
		}
	}
	/// <summary>
	/// During the tutorial (phase up to TUTORIAL_PVEINNER) only OK and Detail appear, with OK
	/// centred. Otherwise OK, Detail and Again appear, plus the task-award button when a 3v3-series
	/// task is done, which also selects the wider layout. btnParade moves with btnAgain but keeps
	/// the state Show gave it.
	/// </summary>
	private void DelayShowBtn()
	{
		if (FGlobalMiscData.TutorialPhase <= TutorialPhase.TUTORIAL_PVEINNER)
		{
			this.btnOK.transform.localPosition = new Vector3(0f, -30.25f, 0f);
			this.btnOK.SetActive(true);
			this.btnDetail.SetActive(true);
		}
		else
		{
			bool has3v3TaskDone = FTaskSysMgr.Instance.HasTaskDoneBySeries(ETaskSeries.ETS_3v3);
			if (has3v3TaskDone)
			{
				this.btnOK.transform.localPosition = new Vector3(-202.6f, -30.25f, 0f);
				this.btnAgain.transform.localPosition = new Vector3(209.1f, -30.25f, 0f);
				this.btnParade.transform.localPosition = new Vector3(209.1f, -30.25f, 0f);
			}
			else
			{
				this.btnOK.transform.localPosition = new Vector3(-120.72f, -30.25f, 0f);
				this.btnAgain.transform.localPosition = new Vector3(150f, -30.25f, 0f);
				this.btnParade.transform.localPosition = new Vector3(150f, -30.25f, 0f);
			}
			this.btnOK.SetActive(true);
			if (this.btnGetTaskAward)
			{
				this.btnGetTaskAward.SetActive(has3v3TaskDone);
			}
			this.btnDetail.SetActive(true);
			this.btnAgain.SetActive(true);
		}
	}
	/// <summary>
	/// With sound off, counting is skipped and the final score is shown. Otherwise real time
	/// accumulates: the count starts after delayTime (0.5 s) and ticks each time more than
	/// addScoreSpeed (0.04 s) has passed. The loop sound starts once, after scoreMusicDelay (1 s).
	/// </summary>
	private void PlayScoreAudio()
	{
		if (!this.scoreAddFlag)
		{
			return;
		}
		if (!FGlobalMiscData.IsPlaySound)
		{
			this.scoreAddFlag = false;
			if (this.scroe != null)
			{
				this.scroe.text = this.toScore.ToString();
			}
			return;
		}
		this.curTime = Time.realtimeSinceStartup;
		this.delayDurTime += this.curTime - this.preTime;
		this.durTime += this.curTime - this.preTime;
		this.preTime = this.curTime;
		if (this.delayDurTime > this.scoreMusicDelay && !this.scorePlaying)
		{
			if (this.scroeAudio != null)
			{
				this.scorePlaying = true;
				this.scroeAudio.Play();
			}
			else
			{
				FDebug.LogError("scoreCount aduio is null");
			}
		}
		if (this.delayDurTime > this.delayTime && this.durTime > this.addScoreSpeed)
		{
			this.durTime = 0f;
			// The score rises in 50 steps of toScore/50. Below 50 the step is 1 so the count
			// still reaches toScore.
			this.curScore += Mathf.Max(1, this.toScore / 50);
			// The last step can overshoot, so the final label uses toScore: with toScore 1010 the
			// step is 20, and the 51st tick reaches 1020 but shows 1010.
			if (this.curScore >= this.toScore)
			{
				this.StopScoreAddAudio();
				if (this.scroe != null)
				{
					this.scroe.text = this.toScore.ToString();
				}
			}
			else if (this.scroe != null)
			{
				this.scroe.text = this.curScore.ToString();
			}
		}
	}
	/// <summary>
	/// The end sound plays only when the loop source exists.
	/// </summary>
	private void StopScoreAddAudio()
	{
		this.scoreAddFlag = false;
		if (this.scroeAudio != null)
		{
			this.scroeAudio.Stop();
			if (this.scroeAudioEnd != null)
			{
				this.scroeAudioEnd.Play();
			}
		}
	}
	/// <summary>
	/// The tip is visible only while the button is held.
	/// </summary>
	public void OnBtnExpAddPress(GameObject go, bool isPress)
	{
		if (null == this.expAddTipsGo)
		{
			return;
		}
		this.expAddTipsGo.SetActive(isPress);
	}
}
