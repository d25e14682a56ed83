/*
 * Asks the player to confirm a new code before it is set. Show puts the code on screen and slides
 * the panel in. Any button slides it out, and confirm also sends the set request through
 * FTreasureCodeManager. When the outward tween finishes, TweenPosOver deactivates the panel. The
 * panel registers itself with FFrontEndHUD while it exists.
 */
using UnityEngine;

public class FUIEnsureLockCodePanel : MonoBehaviour
{
	public UILabel confirmCodeLab;

	public GameObject btnConfirm;

	public GameObject btnCancel;

	public GameObject btnClose;

	public TweenPosition twnPos;

	/// <summary>
	/// True while sliding out. It blocks further clicks and tells TweenPosOver to hide the panel.
	/// </summary>
	private bool isMoveOut;

	private string code = string.Empty;

	/// <summary>
	/// The tween is wired to call TweenPosOver on this object each time it finishes.
	/// </summary>
	private void Awake()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance._ensurelockCodePanel = this;
		}
		UIEventListener.Get(this.btnConfirm).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
		UIEventListener.Get(this.btnCancel).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
		UIEventListener.Get(this.btnClose).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
		this.twnPos.enabled = false;
		this.twnPos.eventReceiver = base.gameObject;
		this.twnPos.callWhenFinished = "TweenPosOver";
	}

	private void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance._ensurelockCodePanel = null;
		}
	}

	public void Show(string code)
	{
		this.code = code;
		if (this.confirmCodeLab != null)
		{
			this.confirmCodeLab.text = code;
		}
		base.gameObject.SetActive(true);
		this.AnimMove(800f, 0f, false);
	}

	private void OnBtnClick(GameObject btn)
	{
		if (this.isMoveOut)
		{
			return;
		}
		if (btn == this.btnConfirm)
		{
			// The set request is sent at once, without waiting for the slide-out to end.
			this.AnimMove(0f, 800f, true);
			if (FTreasureCodeManager.Instance)
			{
				FTreasureCodeManager.Instance.HandleSetCodeReq(this.code);
			}
		}
		else if (btn == this.btnCancel)
		{
			this.AnimMove(0f, 800f, true);
		}
		else if (btn == this.btnClose)
		{
			this.AnimMove(0f, 800f, true);
		}
	}

	private void TweenPosOver()
	{
		if (this.isMoveOut)
		{
			this.Hide();
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restarts the tween on the y axis. Show slides in from 800 to 0, and every button slides out
	/// from 0 to 800.
	/// </summary>
	private void AnimMove(float fY, float tY, bool isMoveOut = false)
	{
		this.twnPos.from.y = fY;
		this.twnPos.to.y = tY;
		this.twnPos.ResetToBeginning();
		this.twnPos.enabled = true;
		this.isMoveOut = isMoveOut;
	}
}
