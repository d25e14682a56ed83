/*
 * Registers with the player's HUD on enable and sets its own visibility. With a sniper weapon
 * equipped, this object is hidden and only the fire button is shown. Otherwise both follow the
 * player's aiming flag.
 */
using UnityEngine;

public class FSniperAimButton : MonoBehaviour
{
    public UIImageButton sniperFireBtn;

    void OnEnable()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sniperAimButton = this;
            if (FPlayerController.Instance.MyWeaponManager)
            {
                FWeapon weapon = FPlayerController.Instance.MyWeaponManager.currentWeapon;
                if (weapon != null && weapon.weaponType == (int)EWeaponType.Sniper)
                {
                    SetFire2BtnVisible(true);
                }
                else
                {
                    ShowSniperButton(FPlayerController.Instance.playerAiming);
                }
            }
            else
            {
                ShowSniperButton(FPlayerController.Instance.playerAiming);
            }
        }
    }

    /// <summary>
    /// This object and the fire button share one visibility flag.
    /// </summary>
    public void ShowSniperButton(bool bShow)
    {
        this.gameObject.SetActive(bShow);
        if (sniperFireBtn)
        {
            sniperFireBtn.gameObject.SetActive(bShow);
        }
    }

    public void SetFire2BtnVisible(bool bShow)
    {
        // This object is deactivated regardless of bShow; only the fire button follows the flag.
        this.gameObject.SetActive(false);
        if (sniperFireBtn)
        {
            sniperFireBtn.gameObject.SetActive(bShow);
        }
    }
}
