/*
 * Shows each player's result after a team PVE sub-level. Show filters the settle message, fills
 * one card per remaining player and starts the card tweens, then Update animates the cards against
 * unscaled time. Show and Update share tempMsg, roleNum, maxScore and showTime, so Show must run
 * before the panel is active; Awake hides the panel and records each card's base position. From
 * 0.4 s to 2 s after Show the scores count up; then the top scorers get the Best badge and the MVP
 * sound plays, and after 5 s the panel hides itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

public class FGameUITeamPVEStageResult : MonoBehaviour
{   
	public FGameUITeamPVEStageItem[] Players;
	public UILabel LevelIndex;

	public AudioSource ScoreAudio;
	public AudioSource MVPAudio;

	private protocol.CSMultiPveSubLevelSettleNotify tempMsg;

	private int roleNum;					// 角色结果项数目
	private float showTime;					// 显示的时间，用户控制滚动和音效播放时间的计算
	private bool scoreAudioIsPlaying = false;	// 分数滚动时间是否在播放
	private bool mvpAudioIsPlayed = false;	// MVP角色是否被标识的时间

	private int maxScore;					// 最高分数

	/// <summary>
	/// Horizontal shift added to every shown card, indexed by the number of shown players, so fewer
	/// players give a larger shift; e.g. 2 players move each card 215 units right. Index 0 is never
	/// read, because the shift is only applied when at least one card is shown.
	/// </summary>
	private float[] PlayersOffset = new float[] { 0f, 322f, 215f, 107f, 0f };
	/// <summary>
	/// Base local positions captured in Awake, so repeated Show calls offset from the original
	/// layout instead of adding shift on shift.
	/// </summary>
	private List<Vector3> CardBasePos = new List<Vector3>();

	#region - Unity Func -

	void Awake ()
	{
		// 将自己赋值到HUD中
		if (FPlayerController.Instance != null && FPlayerController.Instance.MyHUD != null)
		{
			FPlayerController.Instance.MyHUD.teamPVEStageResultPanel = this;
		}

		for (int i = 0; i < Players.Length; i++)
		{
			CardBasePos.Add(Players[i].RootObj.transform.localPosition);
		}
        
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Unscaled time keeps the animation on schedule even when Time.timeScale is changed,
		// including when it is 0.
		float tempNowUnscaledTime = Time.unscaledTime;
		float delta = tempNowUnscaledTime - showTime;
		float rollingEndTime = 2.0f;
		// Show滚动积分
		if (delta > 0.4f && delta < rollingEndTime)
		{
			for (int iTemp = 0; iTemp < Players.Length; ++iTemp)
			{
				// Linear count-up from 0 at 0.4 s to the full score at 2 s; e.g. Score 1000 at
				// delta 1.2 gives 1000 * 0.8 / 1.6 = 500, and the int cast truncates.
				Players[iTemp].curRollingScore = (int) (Players[iTemp].Score * (delta - 0.4f) / (rollingEndTime - 0.4f));
				Players[iTemp].ScoreCount.text = Players[iTemp].curRollingScore.ToString();
			}
            
			// 播放积分滚动音效
			if (!scoreAudioIsPlaying)
			{
				ScoreAudio.Play();
				scoreAudioIsPlaying = true;
			}
		}
		else if (tempNowUnscaledTime - showTime > rollingEndTime)
		{
			// 滚动结束后，显示最大值
			for (int iTemp = 0; iTemp < Players.Length; ++iTemp)
			{
				Players[iTemp].ScoreCount.text = Players[iTemp].Score.ToString();
			}
            
			// 分数滚动停止后的处理
			if (scoreAudioIsPlaying)
			{
				ScoreAudio.Stop();
				scoreAudioIsPlaying = false;

				// 查找最高分，显示最高分数
				for (int iTemp = 0; iTemp < Players.Length && iTemp < roleNum; ++iTemp)
				{
					// Compares tempMsg's settle items by index with the top score, so tied top
					// scorers all get the badge; if every score is 0, every shown card gets it.
					if (tempMsg.astMultiPveSettleItems[iTemp].iCurrTotalScore == maxScore)
					{
						Players[iTemp].Best.gameObject.SetActive(true);
                        
						UITweener[] tweens = Players[iTemp].Best.GetComponents<UITweener>();
						// Only disabled tweeners are reset and enabled, so a tween that is still
						// running is not restarted.
						for (int ndx = 0; ndx < tweens.Length; ndx++)
						{
							if (!tweens [ndx].enabled)
							{
								tweens [ndx].ResetToBeginning ();
								tweens [ndx].enabled = true;
							}
						}
					}
				}
			}
		}

		// 播放MVP音效
		if (delta > rollingEndTime && !mvpAudioIsPlayed)
		{
			// Plays once per Show, since Show clears mvpAudioIsPlayed.
			MVPAudio.Play();
			mvpAudioIsPlayed = true;
		}

		// 5秒后隐藏面板
		if (delta > 5.0f)
		{
			// Hide deactivates the GameObject, which stops Update until the next Show.
			Hide();
		}
	}

	#endregion

	#region - Outer Control -

	// 对外显示的接口
	public void Show(ref protocol.CSMultiPveSubLevelSettleNotify msg)
	{
		// Any exception is logged and swallowed; if it is thrown before the panel is activated,
		// nothing is shown.
		try
		{
			// Kept for Update, which reads the settle items when choosing the Best cards.
			tempMsg = msg;

			LevelIndex.text = FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex().ToString();

			List<MultiPveSettleItem> tempMsgSettleItems = new List<MultiPveSettleItem>();
			// Keeps only non-null items whose character ID the match player lookup knows, dropping
			// players who left, and then writes the filtered count and array back into the
			// message.
			for (int i = 0; i < msg.iPlayerCount; i++)
			{
				if (msg.astMultiPveSettleItems[i] != null && FPVPManger.Instance.GetMatchPlayerDataByCharactorId(msg.astMultiPveSettleItems[i].wCharacterId) != null)
				{
					tempMsgSettleItems.Add(msg.astMultiPveSettleItems[i]);
				}
			}            
            
			// 更新播放人数
			msg.iPlayerCount = tempMsgSettleItems.Count;
			msg.astMultiPveSettleItems = tempMsgSettleItems.ToArray();

			// 有的玩家可能掉线离开了
			roleNum = msg.iPlayerCount;

			// 保存角色数据用于后边显示
			CSMatchPlayerData[] playerData = new CSMatchPlayerData[roleNum];
            
			// 显示前处理一遍数据
			int MaxDamage = 0;
			maxScore = 0;
			// First pass finds the top damage and score among the shown cards; both start at 0, so
			// values of 0 or less never raise them.
			for (int i = 0; i < Players.Length && i < roleNum; i++)
			{
				CSMatchPlayerData data = FPVPManger.Instance.GetMatchPlayerDataByCharactorId(msg.astMultiPveSettleItems[i].wCharacterId);
				playerData[i] = data;

				if (msg.astMultiPveSettleItems[i].iCurrTotalDamage > MaxDamage)
				{
					MaxDamage = msg.astMultiPveSettleItems[i].iCurrTotalDamage;
				}

				if (msg.astMultiPveSettleItems[i].iCurrTotalScore > maxScore)
				{
					maxScore = msg.astMultiPveSettleItems[i].iCurrTotalScore;
				}
			}

			scoreAudioIsPlaying = false;
			mvpAudioIsPlayed = false;

			for (int i = 0; i < Players.Length; i++)
			{
				if (i < roleNum)
				{
					int iShowId = playerData[i].stRoleInfo.iResId;
                    
					// The avatar texture is loaded only when the card's resource ID changes, with
					// LoadedAvatarID as the cache key.
					if (Players[i].LoadedAvatarID != iShowId)
					{
						tdrStruct.ResAvatarType oAvatarType = FTableMgr.Instance.resAvatarType.FindRecord(iShowId);
						if (oAvatarType == null || oAvatarType.stAvatorDesc == null)
						{
							continue;
						}
						string strIcon = FTableMgr.BytesToString(ref oAvatarType.stAvatorDesc.szCardIconPath2);
						FResourceMgr.Instance.LoadTexture(Players[i].Avatar, strIcon);
						Players[i].LoadedAvatarID = iShowId;
					}
                    
					MSDKUserMgr.Instance.GetUserIcon(playerData[i].ullRoleID.ToString(), ref Players[i].HeadIcon);
                    
					Players[i].Name.text = FTableMgr.BytesToString(ref playerData[i].szPlayerName);
                    
					// A System.Int32 / B System.Int32 与 /(float) B 的区别
					Players[i].Blood.value = (float) msg.astMultiPveSettleItems[i].iCurrHp / msg.astMultiPveSettleItems[i].iMaxHp;
                    
					Players[i].Score = msg.astMultiPveSettleItems[i].iCurrTotalScore;
					Players[i].curRollingScore = 0;
					Players[i].ScoreCount.text = Players[i].curRollingScore.ToString();
                    
					Players[i].DamageCount.text = msg.astMultiPveSettleItems[i].iCurrTotalDamage.ToString();
					// Relative to the top damage, so the highest dealer's bar is full; e.g. 300 of
					// a maximum 600 gives 0.5.
					Players[i].DamageSlider.value = (float) msg.astMultiPveSettleItems[i].iCurrTotalDamage / MaxDamage;
                    
					Players[i].Best.gameObject.SetActive(false);
                    
					Players[i].RootObj.transform.localPosition = CardBasePos[i] + new Vector3(PlayersOffset[roleNum], 0);
					Players[i].RootObj.SetActive(true);

					FTitleManager.Instance.SetUITitleInfo(playerData[i].iTitleId, null,
					                                      Players[i].titleIcon,  Players[i].titleRibbon);

					// The local player's name is drawn brighter than the other players' names.
					if (msg.astMultiPveSettleItems[i].wCharacterId == FPVPManger.Instance.CharactorId)
					{
						Players[i].Name.color = new Color(0.9f, 0.9f, 0.9f);
					}
					else
					{
						Players[i].Name.color = new Color(0.6f, 0.6f, 0.6f);
					}
				}
				else
				{
					// Cards past the filtered player count are hidden.
					Players[i].RootObj.SetActive(false);
				}
			}

			for (int i = 0; i < Players.Length && i < roleNum; i++)
			{
				// Starts each shown card's entry tweens from the beginning, using the same rule as
				// the Best badge.
				UITweener[] tweens = Players[i].TweenObj.GetComponents<UITweener>();
				for (int ndx = 0; ndx < tweens.Length; ndx++)
				{
					if (!tweens [ndx].enabled)
					{
						tweens [ndx].ResetToBeginning ();
						tweens [ndx].enabled = true;
					}
				}
			}

			this.gameObject.SetActive(true);
			// showTime is set after activation and is the zero point for all of Update's timing.
			showTime = Time.unscaledTime;
		}
		catch (Exception e)
		{
			FFileLogger.LogError("FGameUITeamPVEStageResult.Show " + "Exception: " + e);
		}
	}

	public void Hide()
	{
		// Also hides the HUD item tips when they are present, before deactivating the panel.
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			if (FPlayerController.Instance.myHUD._itemTips)
			{
				FPlayerController.Instance.myHUD.itemTips.Hide();
			}
		}
        
		this.gameObject.SetActive(false);
	}

	#endregion
}
