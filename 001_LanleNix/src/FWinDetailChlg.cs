/*
 * Challenge-mode win detail panel: Awake registers it with the player's HUD and hides it, Show
 * activates it, and the return button hides it and reopens the HUD's challenge fight-win screen.
 */
using protocol;
using UnityEngine;

public class FWinDetailChlg : MonoBehaviour
{
    private FHUD hud;

    private void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            this.hud = FPlayerController.Instance.myHUD;
            this.hud.winDetailChlg = this;
        }
        base.gameObject.SetActive(false);
    }

    private void ShowChlgDetailInfo()
    {
    }

    public void Show()
    {
        this.ShowChlgDetailInfo();
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void OnBtnReturnClicked()
    {
        // Relies on the HUD found at Awake.
        this.Hide();
        this.hud.fightWinChlg.Show();
    }

    public void OnBtnRechallengeClicked()
    {
    }

    public void OnBtnChallengeNextClicked()
    {
    }
}
