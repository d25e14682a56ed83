/*
 * Drives the lansquenet level-up and quality-up screen and its animated exp bar. Awake registers
 * the panel with FFrontEndHUD, subscribes to three events, wires the toggle and skip clicks, and
 * deactivates the object; OnEnable then refreshes the widgets from the data FUIActorUtil reports
 * as current. An exp-change event calls StartLevelUpEffect, which sets a progress span from the
 * previous and current data and raises FUIActorUtil.Instance.IsInLansquenetUping. While that flag
 * is up, Update advances the bar by real time and raises the shown level at each whole unit.
 * ShowLevelUpPanel runs when the bar completes or the skip object is clicked: it clears the flag,
 * refreshes the panel and opens the level-up popup if the level changed.
 */
using System;
using UnityEngine;

public class FUIActorLevelUpPanel : MonoBehaviour, IEventListener
{
	public FUIActorUpLevelInfo levelUpInfo;
	public FUIActorBottomLevelUp bottomLevelUp;
	public FUIActorBottomQualityUp bottomqualityUpInfo;

	public FUIPopActorUpLevel  popActorLevelUp;
	public FUIPopActorUpQuality popActorQuality;
	public FUIPopActorUpPropertyInfo popProperty;
	public UIScrollView popDetailScrowView;
	public AudioClip poplevelpanelclip;
	public AudioClip levelclip;
	public AudioClip barclip;
	public AudioClip qualityclip;

	public UISprite qualitysprite;
	public GameObject BaseInfoToggle;
	public GameObject PropertyToggle;
	public GameObject rightqualityobject;

	public UITexture Actortex;

	public GameObject LevelUpEffect1;
	public GameObject LevelUpEffect2;

	public GameObject LevelUpEffect3;
	public GameObject LevelUpEffect4;

	/// <summary>
	/// Level before the animation; the level shown during the animation is this plus the whole
	/// units passed.
	/// </summary>
	public int preleveluplevel;

	/// <summary>
	/// Both values are measured in levels: the integer part counts levels gained and the fraction
	/// is the share of the next level.
	/// </summary>
	public float totalProgressbarvalue;
	public float nowProgressBarvalue;

	/// <summary>
	/// Number of whole levels already applied during the current animation.
	/// </summary>
	public int preLevelUpvalue;

	public GameObject CancleEffectObject;
	// Use this for initialization
	private void Awake()
	{
		// The HUD reference and event subscriptions are set before the object deactivates itself.
		// They last until OnDestroy, including while the panel is inactive.
		FFrontEndHUD.Instance.actorLevelPanel = this;
		AttachEvent();
		gameObject.SetActive(false);

		UIEventListener.Get(BaseInfoToggle).onClick = this.OnToggleInfo;
		UIEventListener.Get(PropertyToggle).onClick = this.OnToggleInfo;
		levelUpInfo.gameObject.SetActive(true);
		popProperty.gameObject.SetActive(false);
		UIEventListener.Get(CancleEffectObject).onClick = this.ShowLevelUpPanel;
	}

	public void ReturnBtnClick()
	{
		FUIActorUtil.Instance.IsInLansquenetUping = false;
		FFEStateManager.Instance.ExitState(null,null);
	}

	void OnEnable()
	{
		if (FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetData(this.ReturnBtnClick, FTableMgr.Instance.GetPopMsgStr(394), null);
		}

		// Resetting the flag, popups and effects makes a reopened panel start with no leftover
		// animation.
		FUIActorUtil.Instance.IsInLansquenetUping = false;
		HideAllPopPanel();
		UpdateInfo();
		HidelevelUpEffect();
		if (CancleEffectObject)
		{
					CancleEffectObject.SetActive(false);
		}


		FTempLansquenetData nowData = FUIActorUtil.Instance.GetNowLansquenetData();;
		if (nowData == null)
		{
			return;
		}

		if (Actortex != null)
		{
			FUICommon.SetMainRoleIcon(nowData.resId, Actortex);
		}
	}

	void OnDisable()
	{
		if (FFrontEndHUD.Instance._propRoleDetail && FFrontEndHUD.Instance._propRoleDetail.gameObject.activeSelf)
		{
			FFrontEndHUD.Instance._propRoleDetail.Hide();
		}

		if (FFrontEndHUD.Instance.ActorOneCliclQualutyPanel && FFrontEndHUD.Instance.ActorOneCliclQualutyPanel.gameObject.activeSelf)
		{
			FFrontEndHUD.Instance.ActorOneCliclQualutyPanel.gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
		DetachEvent();

		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.actorLevelPanel = null;
		}
	}

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		if (key == LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change)
		{
			UpdateInfo();
			return true;
		}
		else if (key == GameInfoDataEventDefs.LANSQUENET_EXP_CHANED || key == GameInfoDataEventDefs.LANSQUENET_QUALITY_CHANED)
		{
			// Exp is compared before quality, so if both changed, only the exp animation path
			// runs. The event counts as handled even when neither value differs.
			FUIActorUtil.Instance.ClearEatList();

			FTempLansquenetData nowdata = FUIActorUtil.Instance.GetNowLansquenetData();
			FTempLansquenetData preData = FUIActorUtil.Instance.GetPreLansquenentData();

			if (nowdata.curExp != preData.curExp)
			{
				StartLevelUpEffect();
				bottomLevelUp.UpdateInfo();
				return true;
			}
			else if (nowdata.quality != preData.quality)
			{
				UpdateInfo();
				popActorQuality.UpdateInfo();
				popActorQuality.gameObject.SetActive(true);
				NGUITools.PlaySound(qualityclip);

				return true;
			}

			return true;
		}

		return false;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameInfoDataEventDefs.LANSQUENET_EXP_CHANED);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameInfoDataEventDefs.LANSQUENET_QUALITY_CHANED);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_LansquenetLevelupProp_Change);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameInfoDataEventDefs.LANSQUENET_EXP_CHANED);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameInfoDataEventDefs.LANSQUENET_QUALITY_CHANED);
	}

	public void HideAllPopPanel()
	{
		if (popActorLevelUp)
		{
			popActorLevelUp.gameObject.SetActive(false);
		}
		if (popActorQuality)
		{
			popActorQuality.gameObject.SetActive(false);
		}
	}

	public void UpdateInfo()
	{
		FTempLansquenetData nowdata = FUIActorUtil.Instance.GetNowLansquenetData();
		FTempLansquenetData upData = FUIActorUtil.Instance.GetUpLansquenetData();
		// Without both the current and the upgrade data, nothing is refreshed.
		if (nowdata == null || upData == null)
		{
			return;
		}

		levelUpInfo.UpdateInfo();
		bottomLevelUp.gameObject.SetActive(false);
		bottomqualityUpInfo.gameObject.SetActive(false);
		rightqualityobject.SetActive(false);
		// In quality mode at max quality, neither bottom section is shown.
		if (FUIActorUtil.Instance.IsQuailityMode())
		{
			if (!FUIActorUtil.Instance.IsLansquenetMaxquality())
			{
				bottomqualityUpInfo.gameObject.SetActive(true);
				bottomqualityUpInfo.UpdateInfo();
				rightqualityobject.SetActive(true);
			}
		}
		else
		{
			bottomLevelUp.gameObject.SetActive(true);
			bottomLevelUp.UpdateInfo();
		}
		if(popProperty)
		{
			popProperty.UpdateInfo();
		}
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	private void OnToggleInfo(GameObject object1)
	{
		// Both pages are hidden first, so at most one is shown; a click on any other object leaves
		// both hidden.
		levelUpInfo.gameObject.SetActive(false);
		popProperty.gameObject.SetActive(false);
		if (object1 == BaseInfoToggle)
		{
			levelUpInfo.gameObject.SetActive(true);
		}
		else if (object1 == PropertyToggle)
		{
			popProperty.gameObject.SetActive(true);
		}
	}

	public void HidelevelUpEffect()
	{
		if (LevelUpEffect1)
		{
			LevelUpEffect1.SetActive(false);
		}
		if (LevelUpEffect2)
		{
			LevelUpEffect2.SetActive(false);
		}
		if (LevelUpEffect3)
		{
			LevelUpEffect3.SetActive(false);
		}
		if (LevelUpEffect4)
		{
			LevelUpEffect4.SetActive(false);
		}
	}

	/// <summary>
	/// The argument is ignored; Update passes null when the bar finishes.
	/// </summary>
	public void ShowLevelUpPanel(GameObject object1)
	{
		if (CancleEffectObject)
		{
						CancleEffectObject.SetActive(false);
		}


		FUIActorUtil.Instance.IsInLansquenetUping = false;

		UpdateInfo();

		FTempLansquenetData nowdata = FUIActorUtil.Instance.GetNowLansquenetData();
		FTempLansquenetData preData = FUIActorUtil.Instance.GetPreLansquenentData();


		HidelevelUpEffect();

		// The popup and its sound appear only when the level actually changed.
		if (nowdata.level == preData.level)
		{
			return;
		}

		popActorLevelUp.UpdateInfo();
		popActorLevelUp.gameObject.SetActive(true);
		NGUITools.PlaySound(poplevelpanelclip);
	}

	private void StartLevelUpEffect()
	{
		FTempLansquenetData nowdata = FUIActorUtil.Instance.GetNowLansquenetData();
		FTempLansquenetData preData = FUIActorUtil.Instance.GetPreLansquenentData();

		// Example: previous level 5 at 30/100, now level 7 at 40/200. Total is 2 + 0.2 = 2.2 and
		// the start is 0.3, so the bar runs 1.9 units at one unit per second of
		// RealTime.deltaTime.
		totalProgressbarvalue = nowdata.level - preData.level;
		totalProgressbarvalue += nowdata.curExpToFrontlevel / (float)nowdata.ToNextLevelTotalExp;

		nowProgressBarvalue = preData.curExpToFrontlevel / (float)preData.ToNextLevelTotalExp;
					
		preLevelUpvalue = 0;
		preleveluplevel = preData.level;
		levelUpInfo.UpdateinLevelUp(nowProgressBarvalue, preData);
		NGUITools.PlaySound(barclip);
		FUIActorUtil.Instance.IsInLansquenetUping = true;
		if (LevelUpEffect1)
		{
			LevelUpEffect1.SetActive(true);
		}
		if (LevelUpEffect2)
		{
			LevelUpEffect2.SetActive(true);
		}

				if (CancleEffectObject)
		{
					CancleEffectObject.SetActive(true);
		}
	}

	private void Update()
	{
		if (FUIActorUtil.Instance.IsInLansquenetUping)
		{
			// On completion, ShowLevelUpPanel clears the flag, which ends the animation.
			if (nowProgressBarvalue >= totalProgressbarvalue)
			{
				this.ShowLevelUpPanel(null);
				return;
			}
			nowProgressBarvalue += RealTime.deltaTime;
			// Flooring gives the levels passed; in the example, crossing 1.0 shows level 6 and
			// crossing 2.0 shows level 7.
			int leveluplevel = (int)Math.Floor(nowProgressBarvalue);

			FTempLansquenetData nowdata = null;

			if (leveluplevel > preLevelUpvalue)
			{
				preLevelUpvalue = leveluplevel;
				nowdata = FUIActorUtil.Instance.GetNowLansquenetData();

				if (nowdata == null)
				{
					FDebug.LogError("GetNowLansquenetdata Error");
					return;
				}
				// Sets the level on the object returned by GetNowLansquenetData and recalculates
				// its attributes, so the widgets show the stats for each intermediate level.
				nowdata.level = preleveluplevel + leveluplevel;
				nowdata.attrCalculator.CalcuLansquenet(nowdata);
				NGUITools.PlaySound(levelclip);
				NGUITools.PlaySound(barclip);
				if (LevelUpEffect3)
				{
					// Turning the effect off and then on restarts it for each level gained.
					LevelUpEffect3.SetActive(false);
					LevelUpEffect3.SetActive(true);
				}
				if (LevelUpEffect4)
				{
					LevelUpEffect4.SetActive(false);
					LevelUpEffect4.SetActive(true);
				}
			}
			// Passes the fraction within the current level. On frames with no new whole level,
			// nowdata is null here.
			levelUpInfo.UpdateinLevelUp(nowProgressBarvalue - leveluplevel, nowdata);
		}
	}
}
