/*
 * Runs a two-step tutorial tip panel. Show opens it on the first tip with the continue button
 * hidden, and the button appears three seconds later. The first click swaps to the second tip and
 * rewires the button to OnClickOk, so the second click runs the confirm callback and hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FUITutorialVoicePanel : MonoBehaviour
{
	public delegate void VoidDelegate();

	[HideInInspector]
	public VoidDelegate onConfirmCallback;

	public GameObject btnContinue;
	public GameObject bgTips01;
	public GameObject bgTips02;

	private FTutorialPhase mTutorial;

	private void Awake()
	{
		if (btnContinue)
			UIEventListener.Get(btnContinue).onClick = OnClickOk;
	}

	void Start()
	{
		
	}

	void OnDestroy()
	{
		onConfirmCallback = null;

		if (mTutorial != null)
		{
			mTutorial = null;
		}

		CancelInvoke("ShowBtnContinue");
	}

	public void SetTutorial(FTutorialPhase phase)
	{
		mTutorial = phase;
	}

	public void Show(VoidDelegate confirmCallback)
	{
		gameObject.SetActive(true);

		if (bgTips01)
		{
			bgTips01.SetActive(true);
		}

		if (bgTips02)
		{
			bgTips02.SetActive(false);
		}

		if (btnContinue)
		{
			btnContinue.SetActive(false);
			// This overrides the OnClickOk handler set in Awake, so each Show starts again from
			// the first tip.
			UIEventListener.Get(btnContinue).onClick = ShowNextTips;
		}

		onConfirmCallback = confirmCallback;
        
		// Cancelling first stops repeated Show calls from stacking timers, so the button appears
		// three seconds after the latest call.
		CancelInvoke("ShowBtnContinue");
		Invoke("ShowBtnContinue", 3f);
	}

	public void ShowBtnContinue()
	{
		if (btnContinue)
		{
			btnContinue.SetActive(true);
		}
	}

	public void ShowNextTips(GameObject btn)
	{
		if (bgTips01)
		{
			bgTips01.SetActive(false);
		}

		if (bgTips02)
		{
			bgTips02.SetActive(true);
		}

		if (btnContinue)
		{
			UIEventListener.Get(btnContinue).onClick = OnClickOk;
		}
	}

	public void CloseDialog(GameObject btn)
	{
		gameObject.SetActive(false);

		// Clearing the callback means a later OnClickOk click cannot run it a second time.
		onConfirmCallback = null;
	}

	public void OnClickOk(GameObject btn)
	{
		if (onConfirmCallback != null)
		{
			onConfirmCallback();
		}

		CloseDialog(btn);
	}
}
