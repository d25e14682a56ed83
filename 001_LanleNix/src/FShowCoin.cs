/*
 * Registers itself as showCoin on the player controller's HUD when both exist, starts hidden, and
 * Show and Hide toggle its game object.
 */
using UnityEngine;

public class FShowCoin : MonoBehaviour 
{
	void Awake()
	{
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.showCoin = this;
		}
        this.gameObject.SetActive(false);
	}

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
