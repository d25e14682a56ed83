/*
 * Registers itself with the front-end HUD while alive and routes its buttons. The normal button
 * replaces the current front-end state with the level select state.
 */
using UnityEngine;

public class FLevelMainPanel : MonoBehaviour
{
	public GameObject btnNormal;

	public GameObject btnExpedition;

	private void Awake()
	{
		if (FFrontEndHUD.Instance)
		{
			FFrontEndHUD.Instance.levelMainPanel = this;
		}
		// Both buttons share one handler, which tells them apart by the clicked object.
		UIEventListener.Get(this.btnNormal).onClick = new UIEventListener.VoidDelegate(this.OnBtnClcik);
		UIEventListener.Get(this.btnExpedition).onClick = new UIEventListener.VoidDelegate(this.OnBtnClcik);
	}

	private void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.levelMainPanel = null;
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void OnBtnClcik(GameObject go)
	{
		if (go == this.btnNormal)
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), null, null);
		}
		else if (go == this.btnExpedition)
		{
		}
	}
}
