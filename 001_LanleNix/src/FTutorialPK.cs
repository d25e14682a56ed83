/*
 * Runs a scripted PK tutorial on the front-end HUD. It walks the player from the main page PK
 * button to the 1V1 button and then to the single-match button, and it ends when a match starts.
 * Start prepares the shared mask, bubble, finger and dialog helpers and passes the first step to
 * the base TimeOutFunction. Later steps are reached through that timeout or through OnFireEvent,
 * which only advances when mCurrentPhase matches the step on screen. Each step dims everything
 * except a rectangle around its target button. A missing or inactive widget, or a code-11 lobby
 * click outside the PK step, goes to Tutorial_ErrorClose, which ends through the same TutorialEnd
 * as success.
 */
using System;
using UnityEngine;

public class FTutorialPK : FTutorialPhase
{
	/// <summary>
	/// The shown code assigns PHASE_EnterPK, PHASE_LevelToPrefight, PHASE_PreFightToGame and
	/// PHASE_END, each only after the matching target has been highlighted or the match has
	/// started.
	/// </summary>
	private enum PKUsagePhase
	{
		PHASE_START,
		PHASE_TipsStart,
		PHASE_WaitUIAction,
		PHASE_EnterPK,
		PHASE_LevelToPrefight,
		PHASE_PreFightToGame,
		PHASE_WaitEnterGame,
		PHASE_END
	}

	/// <summary>
	/// Tip ids are cast to int and passed to the dialog and bubble helpers.
	/// </summary>
	private enum TutorialTipsID
	{
		ID_Start = 400034,
		ID_ClickPK = 400035,
		ID_ClickLevelNext = 400036,
		ID_ClickEnterGame = 400037
	}

	private delegate void VoidDelegateInner();

	/// <summary>
	/// OnFireEvent checks this to decide whether a click or a match start belongs to the step
	/// currently shown; it starts at PHASE_START.
	/// </summary>
	private FTutorialPK.PKUsagePhase mCurrentPhase;

	/// <summary>
	/// Set in Tutoriral_Ready from FFrontEndHUD.Instance; nearly every step dereferences it without
	/// a null check.
	/// </summary>
	private FFrontEndHUD mFrontEndHUD;

	/// <summary>
	/// These fields form a delay driven by Update, separate from the base TimeOutFunction, and are
	/// armed through BeginDelayFuc.
	/// </summary>
	private bool isBeginDelay;

	private float delayTime;

	private float deltaTime;

	private FTutorialPK.VoidDelegateInner callBackInner;

	public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
	{
		base.Start(gameLevelPrefab, tutorial);
		// Everything below runs only when the global tutorial phase is TUTORIAL_PK; otherwise no
		// helper is prepared and no step is queued.
		if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PK)
		{
			this.Tutoriral_Ready();
			// When the HUD was missing, Tutoriral_Ready has already called Tutorial_ErrorClose, so
			// returning here keeps the first step from being queued.
			if (this.mFrontEndHUD == null)
			{
				return;
			}
			// The first step gets a 1 s timeout; the PK marker set below is cleared back to NULL
			// in TutorialEnd.
			this.TimeOutFunction(1f, new FTutorialPhase.VoidDelegate(this.Tutorial_TipsStart), true);
			if (FTutorialManager.Instance)
			{
				FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.PK;
			}
		}
	}

	public override void Update()
	{
		base.Update();
		// Example: after BeginDelayFuc(2f, cb) with deltaTime at 0, frames of 0.5 s take deltaTime
		// to 0.5, 1.0, 1.5 and 2.0; on the fourth frame cb runs once and isBeginDelay is cleared.
		if (this.isBeginDelay)
		{
			if (this.deltaTime < this.delayTime)
			{
				this.deltaTime += RealTime.deltaTime;
				if (this.deltaTime >= this.delayTime)
				{
					if (this.callBackInner != null)
					{
						this.callBackInner();
					}
					this.isBeginDelay = false;
					this.delayTime = 0f;
				}
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void AttachEvent()
	{
		// Registers for the two keys that OnFireEvent handles; DetachEvent removes the same two
		// keys.
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PK_StartMatch);
		base.AttachEvent();
	}

	public override void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PK_StartMatch);
		base.DetachEvent();
	}

	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		// Once the tutorial has finished successfully, events go straight to the base class.
		if (this.mCurrentPhase == FTutorialPK.PKUsagePhase.PHASE_END)
		{
			return base.OnFireEvent(key, param1, param2);
		}
		switch (key)
		{
		case TutorialEventDefs.Tutorial_UILOBBY_CLICK:
			// Code 11 with param2 true during PHASE_EnterPK is the expected PK click. The same
			// code in any other phase, or with param2 false, ends the tutorial.
			if ((int)param1 == 11)
			{
				if (this.mCurrentPhase == FTutorialPK.PKUsagePhase.PHASE_EnterPK && (bool)param2)
				{
					this.ResetUIPanelWidget();
					// The highlight is cleared at once, and the 1V1 step gets a 1.5 s timeout.
					this.TimeOutFunction(1.5f, new FTutorialPhase.VoidDelegate(this.Tutorial_LevelToPrefight), true);
				}
				else
				{
					this.Tutorial_ErrorClose();
				}
			}
			// Code 13 counts only after the 1V1 button is highlighted, and the single-match step
			// then gets 0.5 s; other codes are ignored.
			if ((int)param1 == 13 && this.mCurrentPhase == FTutorialPK.PKUsagePhase.PHASE_LevelToPrefight)
			{
				this.ResetUIPanelWidget();
				this.TimeOutFunction(0.5f, new FTutorialPhase.VoidDelegate(this.Tutorial_PrefightToGame), true);
			}
			break;
		case TutorialEventDefs.Tutorial_PK_StartMatch:
			// A match start completes the tutorial. Every helper is hidden before TutorialEnd, and
			// PHASE_END makes later events skip this switch.
			if (this.mCurrentPhase == FTutorialPK.PKUsagePhase.PHASE_PreFightToGame)
			{
				this.ResetUIPanelWidget();
				if (this.mMaskPanel)
				{
					this.mMaskPanel.HidePanel();
				}
				if (this.mUIPaopaoTips)
				{
					this.mUIPaopaoTips.HidePaopao();
				}
				if (this.mUIFingerClick)
				{
					this.mUIFingerClick.Hide();
				}
				this.TutorialEnd();
				this.mCurrentPhase = FTutorialPK.PKUsagePhase.PHASE_END;
			}
			break;
		}
		// Base handling runs for every event, whether handled here or not.
		return base.OnFireEvent(key, param1, param2);
	}

	/// <summary>
	/// Finds the HUD and creates any missing helper, leaving each one hidden or cleared; if no HUD
	/// exists, it ends the tutorial.
	/// </summary>
	private void Tutoriral_Ready()
	{
		if (this.mFrontEndHUD == null)
		{
			this.mFrontEndHUD = FFrontEndHUD.Instance;
		}
		if (this.mFrontEndHUD == null)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (this.mUIPaopaoTips == null)
		{
			this.CreatePaopaoTips();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		if (this.mMaskPanel == null)
		{
			this.CreateMaskPanel(UICamera.mainCamera.gameObject);
		}
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskNull();
		}
		if (this.mUIFingerClick == null)
		{
			// The finger is created under the mask panel's object, so the mask must already exist
			// at this point.
			this.CreateUIFingerClick(this.mMaskPanel.gameObject);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mAssisterDialog == null)
		{
			this.CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
		}
		if (this.mAssisterDialog)
		{
			this.mAssisterDialog.CloseDialog();
		}
	}

	/// <summary>
	/// Shows the opening dialog, whose continue callback drives the rest, and puts the PK button
	/// into its locked look: lock sprite on, effect off, button locked.
	/// Tutorial_ResetMainPageButton undoes these three changes.
	/// </summary>
	private void Tutorial_TipsStart()
	{
		if (this.mAssisterDialog)
		{
			this.mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, new FUITutorialDialog.VoidDelegate(this.OnDialogClickContinue), null);
		}
		if (this.mFrontEndHUD.mainPagePanel != null && this.mFrontEndHUD.mainPagePanel.ButtonPK != null)
		{
			if (this.mFrontEndHUD.mainPagePanel.SpriteLockPK)
			{
				this.mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(true);
			}
			if (this.mFrontEndHUD.mainPagePanel.EffectPK)
			{
				this.mFrontEndHUD.mainPagePanel.EffectPK.SetActive(false);
			}
			this.mFrontEndHUD.mainPagePanel.LockMainButton(this.mFrontEndHUD.mainPagePanel.ButtonPK);
		}
	}

	/// <summary>
	/// The dialog's continue callback. If another front-end state is current, the main page menu
	/// state replaces it first. In both cases the PK button is unlocked and Tutorial_EnterPK gets a
	/// 1.7 s timeout, the same time after which the unlock effect is destroyed.
	/// </summary>
	public void OnDialogClickContinue()
	{
		if (this.mAssisterDialog)
		{
			this.mAssisterDialog.CloseDialog();
		}
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskNull();
		}
		FFEStateBase currentState = FFEStateManager.Instance.GetCurrentState();
		if (currentState != null && !(currentState is FFEMainPageState))
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu, null);
			this.Tutorial_PlayUnLockAction();
			this.TimeOutFunction(1.7f, new FTutorialPhase.VoidDelegate(this.Tutorial_EnterPK), true);
		}
		else
		{
			this.Tutorial_PlayUnLockAction();
			this.TimeOutFunction(1.7f, new FTutorialPhase.VoidDelegate(this.Tutorial_EnterPK), true);
		}
	}

	/// <summary>
	/// Puts an effect rotated 45 degrees on each of the 1V1 and 2V2 buttons; each effect destroys
	/// itself after 1.7 s. Nothing is created if either button is missing or the PVP panel is
	/// inactive, and it stops after the first effect if the second prefab fails to load.
	/// </summary>
	private void Tutorial_PlayUnLockActionInner()
	{
		if (this.mFrontEndHUD.pvpEntrancePanel == null || this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal == null || this.mFrontEndHUD.pvpEntrancePanel.PVP2V2BtnNormal == null)
		{
			return;
		}
		if (!this.mFrontEndHUD.pvpEntrancePanel.gameObject.activeSelf)
		{
			return;
		}
		GameObject prefabFor1V1 = base.LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPVP1V1Unlock"));
		if (prefabFor1V1 == null)
		{
			return;
		}
		GameObject effect1V1 = UnityEngine.Object.Instantiate(prefabFor1V1);
		if (effect1V1 != null)
		{
			effect1V1.transform.parent = this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.transform;
			effect1V1.transform.localPosition = new Vector3(0f, 0f, 0f);
			effect1V1.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
			effect1V1.transform.localScale = Vector3.one;
			UnityEngine.Object.Destroy(effect1V1, 1.7f);
		}
		GameObject prefabFor2V2 = base.LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPVP1V1Unlock"));
		if (prefabFor2V2 == null)
		{
			return;
		}
		GameObject effect2V2 = UnityEngine.Object.Instantiate(prefabFor2V2);
		if (effect2V2 != null)
		{
			effect2V2.transform.parent = this.mFrontEndHUD.pvpEntrancePanel.PVP2V2BtnNormal.transform;
			effect2V2.transform.localPosition = new Vector3(0f, 0f, 0f);
			effect2V2.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
			effect2V2.transform.localScale = Vector3.one;
			UnityEngine.Object.Destroy(effect2V2, 1.7f);
		}
	}

	/// <summary>
	/// Opens a mask hole around the PK button, clears its locked look and attaches an unlock effect
	/// that lasts 1.7 s. Nothing happens while the main page panel is missing or inactive.
	/// </summary>
	private void Tutorial_PlayUnLockAction()
	{
		if (this.mFrontEndHUD._mainPagePanel == null || this.mFrontEndHUD._mainPagePanel.ButtonPK == null)
		{
			return;
		}
		if (!this.mFrontEndHUD._mainPagePanel.gameObject.activeSelf)
		{
			return;
		}
		UIWidget buttonWidget = this.mFrontEndHUD.mainPagePanel.ButtonPK.GetComponent<UIWidget>();
		if (this.mMaskPanel && buttonWidget != null)
		{
			// GetSides gives the left, top, right and bottom edge midpoints in mask space, and
			// each edge is pushed 125 units outward. Example: left -100, top 50, right 100 and
			// bottom -50 give a rect of -225, 175, 225, -175.
			Vector3[] sides = buttonWidget.GetSides(this.mMaskPanel.transform);
			int bigSpaceX = Mathf.RoundToInt(sides[0].x - 125f);
			int bigSpaceY = Mathf.RoundToInt(sides[1].y + 125f);
			int smallSpaceX = Mathf.RoundToInt(sides[2].x + 125f);
			int smallSpaceY = Mathf.RoundToInt(sides[3].y - 125f);
			this.mMaskPanel.SetMaskRect(bigSpaceX, bigSpaceY, smallSpaceX, smallSpaceY, 0f, 0f);
		}
		if (this.mFrontEndHUD.mainPagePanel != null && this.mFrontEndHUD.mainPagePanel.ButtonPK != null && this.mFrontEndHUD.mainPagePanel.SpriteLockPK)
		{
			this.mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(false);
		}
		// Turns the PK effect on and unlocks the button, undoing Tutorial_TipsStart.
		this.Tutorial_ResetMainPageButton();
		GameObject unlockPrefab = base.LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPVPUnlock"));
		if (unlockPrefab == null)
		{
			return;
		}
		GameObject unlockEffect = UnityEngine.Object.Instantiate(unlockPrefab);
		if (unlockEffect != null)
		{
			unlockEffect.transform.parent = this.mFrontEndHUD.mainPagePanel.ButtonPK.transform;
			unlockEffect.transform.localPosition = Vector3.zero;
			unlockEffect.transform.localRotation = Quaternion.identity;
			unlockEffect.transform.localScale = Vector3.one;
			UnityEngine.Object.Destroy(unlockEffect, 1.7f);
		}
	}

	private void Tutorial_ResetMainPageButton()
	{
		if (this.mFrontEndHUD.mainPagePanel != null && this.mFrontEndHUD.mainPagePanel.ButtonPK != null)
		{
			if (this.mFrontEndHUD.mainPagePanel.SpriteLockPK)
			{
				this.mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(false);
			}
			if (this.mFrontEndHUD.mainPagePanel.EffectPK)
			{
				this.mFrontEndHUD.mainPagePanel.EffectPK.SetActive(true);
			}
			this.mFrontEndHUD.mainPagePanel.UnLockMainButton(this.mFrontEndHUD.mainPagePanel.ButtonPK);
		}
	}

	/// <summary>
	/// Step one: highlights the PK button with a bubble, a mask hole and the finger, then waits in
	/// PHASE_EnterPK for lobby click code 11.
	/// </summary>
	private void Tutorial_EnterPK()
	{
		this.ResetUIPanelWidget();
		if (this.mFrontEndHUD.mainPagePanel == null || this.mFrontEndHUD.mainPagePanel.ButtonPK == null)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (!this.mFrontEndHUD.mainPagePanel.gameObject.activeSelf)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		// The tutorial ends if HighlightUIWidget returns false, just as it does for a missing or
		// inactive main page panel.
		if (!base.HighlightUIWidget(this.mFrontEndHUD.mainPagePanel.ButtonPK.transform))
		{
			this.Tutorial_ErrorClose();
			return;
		}
		UIWidget buttonWidget = this.mFrontEndHUD.mainPagePanel.ButtonPK.GetComponent<UIWidget>();
		if (this.mUIPaopaoTips)
		{
			Vector3 localPosition = this.mFrontEndHUD.mainPagePanel.ButtonPK.transform.localPosition;
			// The bubble is anchored by its bottom-right corner, 20 units right of and 50 units
			// above the button's local position.
			this.mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickPK, FUITutorialPaopao.Pivot.BottomRight, new Vector3(localPosition.x + 20f, localPosition.y + 50f, 0f));
		}
		if (this.mMaskPanel && buttonWidget != null)
		{
			Vector3[] sides = buttonWidget.GetSides(this.mMaskPanel.transform);
			int bigSpaceX = Mathf.RoundToInt(sides[0].x - 125f);
			int bigSpaceY = Mathf.RoundToInt(sides[1].y + 125f);
			int smallSpaceX = Mathf.RoundToInt(sides[2].x + 125f);
			int smallSpaceY = Mathf.RoundToInt(sides[3].y - 125f);
			this.mMaskPanel.SetMaskRect(bigSpaceX, bigSpaceY, smallSpaceX, smallSpaceY, 0f, 0f);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(buttonWidget.gameObject);
		}
		// The phase is set last, so a failed check above leaves OnFireEvent treating code 11 as
		// out of order.
		this.mCurrentPhase = FTutorialPK.PKUsagePhase.PHASE_EnterPK;
	}

	/// <summary>
	/// Fills the whole mask, then moves straight on to the 1V1 step.
	/// </summary>
	private void Tutorial_LevelToPrefight()
	{
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskNull();
			this.mMaskPanel.SetMaskFull();
		}
		this.Tutorial_BackLevelToPrefight();
	}

	/// <summary>
	/// Arms the Update-driven delay; a second call before it fires replaces the pending time and
	/// callback.
	/// </summary>
	private void BeginDelayFuc(float time, FTutorialPK.VoidDelegateInner call)
	{
		this.isBeginDelay = true;
		this.delayTime = time;
		this.callBackInner = call;
	}

	/// <summary>
	/// Step two: the 1V1 button, its parent and the PVP panel must all be active. The button is
	/// highlighted with a 15-unit margin, and the step waits in PHASE_LevelToPrefight for click
	/// code 13.
	/// </summary>
	private void Tutorial_BackLevelToPrefight()
	{
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskNull();
		}
		if (this.mFrontEndHUD.pvpEntrancePanel == null || this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal == null || !this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.activeSelf || !this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.transform.parent.gameObject.activeSelf)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (!this.mFrontEndHUD.pvpEntrancePanel.gameObject.activeSelf)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (!base.HighlightUIWidget(this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.transform))
		{
			this.Tutorial_ErrorClose();
			return;
		}
		UIWidget buttonWidget = this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.GetComponent<UIWidget>();
		if (buttonWidget == null)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (this.mMaskPanel)
		{
			Vector3[] sides = new Vector3[4];
			if (buttonWidget != null)
			{
				sides = buttonWidget.GetSides(this.mMaskPanel.transform);
			}
			else
			{
				sides[0] = new Vector3(-441.5f, -1f, 0f);
				sides[1] = new Vector3(-224f, 224f, 0f);
				sides[2] = new Vector3(-6.5f, -1f, 0f);
				sides[3] = new Vector3(-224f, -226f, 0f);
			}
			int bigSpaceX = Mathf.RoundToInt(sides[0].x - 15f);
			int bigSpaceY = Mathf.RoundToInt(sides[1].y + 15f);
			int smallSpaceX = Mathf.RoundToInt(sides[2].x + 15f);
			int smallSpaceY = Mathf.RoundToInt(sides[3].y - 15f);
			this.mMaskPanel.SetMaskRect(bigSpaceX, bigSpaceY, smallSpaceX, smallSpaceY, 0f, 0f);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnNormal.gameObject);
		}
		// The list scroll view is disabled here and re-enabled only in TutorialEnd, which both the
		// success path and the error path reach.
		if (this.mFrontEndHUD.pvpEntrancePanel.scrollViewPanel != null)
		{
			Transform scrollViewTransform = this.mFrontEndHUD.pvpEntrancePanel.scrollViewPanel.transform;
			if (scrollViewTransform != null)
			{
				UIScrollView scrollView = scrollViewTransform.GetComponent<UIScrollView>();
				if (scrollView != null)
				{
					scrollView.enabled = false;
				}
			}
		}
		this.mCurrentPhase = FTutorialPK.PKUsagePhase.PHASE_LevelToPrefight;
	}

	/// <summary>
	/// Step three: checks that the PVP panel and the single-match button's parent are active,
	/// highlights the button with a 20-unit margin, then waits in PHASE_PreFightToGame for the
	/// match start event.
	/// </summary>
	private void Tutorial_PrefightToGame()
	{
		this.ResetUIPanelWidget();
		if (this.mFrontEndHUD.pvpEntrancePanel == null)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (!this.mFrontEndHUD.pvpEntrancePanel.gameObject.activeSelf)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP == null || !this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.transform.parent.gameObject.activeSelf)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (!base.HighlightUIWidget(this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.transform))
		{
			this.Tutorial_ErrorClose();
			return;
		}
		UIWidget buttonWidget = this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.GetComponent<UIWidget>();
		if (buttonWidget == null)
		{
			this.Tutorial_ErrorClose();
			return;
		}
		if (this.mMaskPanel && buttonWidget != null)
		{
			Vector3[] sides = new Vector3[4];
			if (buttonWidget != null)
			{
				sides = buttonWidget.GetSides(this.mMaskPanel.transform);
			}
			else
			{
				sides[0] = new Vector3(-358.5f, 3f, 0f);
				sides[1] = new Vector3(-223f, 55f, 0f);
				sides[2] = new Vector3(-87.5f, 3f, 0f);
				sides[3] = new Vector3(-223f, -49f, 0f);
			}
			int bigSpaceX = Mathf.RoundToInt(sides[0].x - 20f);
			int bigSpaceY = Mathf.RoundToInt(sides[1].y + 20f);
			int smallSpaceX = Mathf.RoundToInt(sides[2].x + 20f);
			int smallSpaceY = Mathf.RoundToInt(sides[3].y - 20f);
			this.mMaskPanel.SetMaskRect(bigSpaceX, bigSpaceY, smallSpaceX, smallSpaceY, 0f, 0f);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.gameObject);
		}
		this.mCurrentPhase = FTutorialPK.PKUsagePhase.PHASE_PreFightToGame;
	}

	/// <summary>
	/// Clears whatever the previous step showed: the base class restores the highlighted widget,
	/// the mask is emptied, and the bubble and finger are hidden.
	/// </summary>
	private void ResetUIPanelWidget()
	{
		base.RestoreUIWidget();
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskNull();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
	}

	/// <summary>
	/// Failure path: clears the current step, hides the mask panel and ends the tutorial.
	/// </summary>
	private void Tutorial_ErrorClose()
	{
		this.ResetUIPanelWidget();
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		this.TutorialEnd();
	}

	/// <summary>
	/// Shared end for success and failure. It sets global flags that disable and pause the tutorial
	/// and moves the global phase to TUTORIAL_PVEWAIT, so the TUTORIAL_PK check in Start no longer
	/// passes.
	/// </summary>
	private void TutorialEnd()
	{
		if (FTutorialManager.Instance)
		{
			FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
		}
		FGlobalMiscData.TutorialDisabled = true;
		FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
		FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_PVEWAIT;
		// These null checks cover an end reached before the HUD or the PVP panel exists.
		if (this.mFrontEndHUD != null && this.mFrontEndHUD.pvpEntrancePanel != null && this.mFrontEndHUD.pvpEntrancePanel.scrollViewPanel != null)
		{
			Transform scrollViewTransform = this.mFrontEndHUD.pvpEntrancePanel.scrollViewPanel.transform;
			if (scrollViewTransform != null)
			{
				UIScrollView scrollView = scrollViewTransform.GetComponent<UIScrollView>();
				if (scrollView != null)
				{
					scrollView.enabled = true;
				}
			}
		}
	}
}
