/*
 * Shows the current weapon's clip as "loaded/capacity" on the UILabel of the same object. Each
 * time the object is enabled, and again in Start, it registers itself as the player HUD's ammo
 * display and reads the current weapon's numbers; other code can call SetAmmo afterwards.
 */
using System;
using UnityEngine;


/// <summary>
/// 弹药显示
/// </summary>
public class FAmmoDisplay : MonoBehaviour
{
    private UILabel ammoText;
    void Awake()
    {
        ammoText = transform.GetComponent<UILabel>();
    }

    void Start()
    {
        OnActiveShow();
    }

    protected void OnActiveShow()
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null)
        {
            return;
        }
        FPlayerController.Instance.myHUD.ammoDisplay = this;

        FRefinablePawn pawn = FPlayerController.Instance.MyPawn as FRefinablePawn;
        if (pawn == null)
        {
            return;
        }
        FWeapon curWeapon = pawn.weaponManager.currentWeapon;
        if (curWeapon == null)
        {
            return;
        }

        SetAmmo(curWeapon.curAmmoInCharge, curWeapon.ammoPerCharge);
    }

	private void OnEnable()
    {
        OnActiveShow();
    }

	public void SetAmmo(int curAmmoInCharge, int ammoPerCharge)
    {
        if (ammoText == null)
        {
            return;
        }
		// The loaded count is clamped to the clip size, so SetAmmo(35, 30) shows "30/30".
		curAmmoInCharge = Mathf.Min(ammoPerCharge, curAmmoInCharge);

		string leftAmmoStr = System.String.Format("{0}", curAmmoInCharge);
		string rightAmmoStr = System.String.Format("{0}", ammoPerCharge);

		ammoText.text = leftAmmoStr + "/" +  rightAmmoStr;
    }
}
