/*
 * Shows the challenge-mode result panel: a total score that counts up with sound, gold, challenge
 * money, stage index, headshot and multikill counts with their score, and a bonus rate badge. Show
 * fills every label from the global player data and records the time. Update then ticks the score
 * count and, once five seconds of real time have passed since Show, calls OnNext to enter the next
 * game through the level manager. Awake registers the panel on the player HUD and hides it until
 * Show.
 */
using UnityEngine;

public class FFightWinChlg : MonoBehaviour
{
	public GameObject scoreExtraRateIcon;
	public UILabel curScoreLabel;
	public UILabel curGoldLabel;
	public UILabel curChlgMoneyLabel;
	public UILabel curLevelIndexLabel;
	public UILabel scoreExtraRateLabel;
	public UILabel headshotNumLabel;
	public UILabel headshotScoreLabel;
	public UILabel multikillNumLabel;
	public UILabel multikillScoreLabel;
	private int curScore;
	private int curGold;
	private int curChlgMoney;
	private int curLevelIndex;
	public AudioSource scroeAudio;
	public AudioSource scroeAudioEnd;
	private bool scoreAddFlag;
	private int toScore;
	private int curShowScore;
	private float durTime;
	private float preTime;
	private float curTime;
	private float delayTime;
	private float delayDurTime;
	private float showTime;
	private float addScoreSpeed = 0.04f;
	private float scoreMusicDelay = 1.3f;
	private void Awake()
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.fightWinChlg = this;
		}
		base.gameObject.SetActive(false);
	}
	private void Update()
	{
		if (this.scoreAddFlag)
		{
			this.StartScoreAdd();
		}
		// Update runs only while active, so the five seconds count from the showTime set in Show.
		if (Time.realtimeSinceStartup - this.showTime > 5f)
		{
			this.OnNext();
		}
	}
	private void ShowChlgCompletionInfo()
	{
		this.curScore = FGlobalPlayerData.Instance.ChlgTotalScore;
		this.curGold = FGlobalPlayerData.Instance.ChlgTotalGold;
		this.curChlgMoney = FGlobalPlayerData.Instance.ChlgTotalChlgMoney;
		// Integer division: lastLevelIdx 3 gives 2, and 4 also gives 2.
		this.curLevelIndex = (FChallengeManager.lastLevelIdx + 1) / 2;
		this.toScore = this.curScore;
		if (this.toScore > 0)
		{
			this.InitScoreAdd();
		}
		else
		{
			// The label is set here only when there is nothing to count; otherwise StartScoreAdd
			// writes it.
			this.curScoreLabel.text = this.curScore.ToString();
		}
		this.curGoldLabel.text = this.curGold.ToString();
		this.curChlgMoneyLabel.text = this.curChlgMoney.ToString();
		this.curLevelIndexLabel.text = this.curLevelIndex.ToString();
		this.headshotNumLabel.text = FGlobalPlayerData.Instance.ChlgShotHeadNum.ToString();
		// The table string is formatted with the score and wrapped in full-width parentheses after
		// a plus sign.
		this.headshotScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), FGlobalPlayerData.Instance.ChlgCurShotHeadScore.ToString()) + "）";
		this.multikillNumLabel.text = FGlobalPlayerData.Instance.ChlgMaxMultiKillNum.ToString();
		this.multikillScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), FGlobalPlayerData.Instance.ChlgCurMultiKillScore.ToString()) + "）";
		int chlgAddScorePercent = FGameRoot.Instance.idipActiveMgr.GetChlgAddScorePercent();
		if (chlgAddScorePercent > 0)
		{
			this.scoreExtraRateLabel.text = chlgAddScorePercent + "%";
			this.scoreExtraRateIcon.SetActive(true);
		}
	}
	public void Show()
	{
		// The badge is hidden before the fill because ShowChlgCompletionInfo only turns it on, for
		// a positive percent.
		this.scoreExtraRateIcon.SetActive(false);
		this.ShowChlgCompletionInfo();
		base.transform.localPosition = Vector3.zero;
		this.showTime = Time.realtimeSinceStartup;
		FDebug.Log("---ObleRoUIWinChlg showTime" + this.showTime);
		base.gameObject.SetActive(true);
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
	public void OnNext()
	{
		FGameRoot.Instance.levelMgr.DoEnterGame(true);
	}
	private void InitScoreAdd()
	{
		// Audio is scheduled with PlayDelayed (1.3 s) rather than timed in Update, and only with
		// sound on; the count runs either way.
		if (FGlobalMiscData.IsPlaySound)
		{
			if (this.scroeAudio != null)
			{
				this.scroeAudio.PlayDelayed(this.scoreMusicDelay);
			}
			else
			{
				FDebug.LogError("scoreCount aduio is null");
			}
		}
		this.durTime = 0f;
		this.delayDurTime = 0f;
		this.curTime = Time.realtimeSinceStartup;
		this.preTime = this.curTime;
		this.scoreAddFlag = true;
		this.curShowScore = 0;
	}
	private void StartScoreAdd()
	{
		this.curTime = Time.realtimeSinceStartup;
		this.delayDurTime += this.curTime - this.preTime;
		this.durTime += this.curTime - this.preTime;
		this.preTime = this.curTime;
		// delayTime is never assigned in this class, so it stays 0 and counting starts with the
		// first tick after addScoreSpeed (0.04 s).
		if (this.delayDurTime > this.delayTime && this.durTime > this.addScoreSpeed)
		{
			this.durTime = 0f;
			// Same 50-step count as the main win screen; a total below 50 counts up in steps
			// of 1.
			this.curShowScore += Mathf.Max(1, this.toScore / 50);
			// The final tick writes toScore, hiding any overshoot, then swaps the loop sound for
			// the end sound.
			if (this.curShowScore >= this.toScore)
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
				if (this.curScoreLabel != null)
				{
					this.curScoreLabel.text = this.toScore.ToString();
				}
			}
			else if (this.curScoreLabel != null)
			{
				this.curScoreLabel.text = this.curShowScore.ToString();
			}
		}
	}
}
