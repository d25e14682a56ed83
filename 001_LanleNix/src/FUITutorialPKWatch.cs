/*
 * Shows a panel whose continue button appears 5 s after Show. Clicking OK runs the stored
 * callback, then hides the panel; CloseDialog and OnDestroy drop the callback.
 */
using UnityEngine;

public class FUITutorialPKWatch : MonoBehaviour
{
	public delegate void VoidDelegate();

	public GameObject btnContinue;

	private FUITutorialPKWatch.VoidDelegate onConfirmCallback;

	private FTutorialPhase mTutorial;

	private void OnDestroy()
	{
		this.onConfirmCallback = null;
		if (this.mTutorial != null)
		{
			this.mTutorial = null;
		}
	}

	public void SetTutorial(FTutorialPhase phase)
	{
		this.mTutorial = phase;
	}

	public void Show(FUITutorialPKWatch.VoidDelegate confirmCallback)
	{
		base.gameObject.SetActive(true);
		this.onConfirmCallback = confirmCallback;
		this.btnContinue.SetActive(false);
		// Invoke finds the method by its name string, so renaming ShowBtnContinue would stop the
		// button from appearing.
		base.Invoke("ShowBtnContinue", 5f);
	}

	private void ShowBtnContinue()
	{
		this.btnContinue.SetActive(true);
	}

	public void CloseDialog()
	{
		base.gameObject.SetActive(false);
		this.onConfirmCallback = null;
	}

	public void OnClickOk()
	{
		if (this.onConfirmCallback != null)
		{
			this.onConfirmCallback();
		}
		this.CloseDialog();
	}
}
