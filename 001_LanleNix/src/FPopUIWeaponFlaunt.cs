/*
 * Carries a weapon's resource id, quality, level and part array to the HUD's FLauntWeapon panel on
 * Show, and closes the panel on Hide. EqualUI matches requests for the same weapon.
 */
using UnityEngine;

public class FPopUIWeaponFlaunt : FPopUIBase
{
    protected int resId;
    protected int quality;
    protected int lv;
    protected ushort[] part;

    public FPopUIWeaponFlaunt(int resId, int quality, int lv, ushort[] part)
    {
        this.type = EPopUIType.WeaponFlaunt;

        this.resId   = resId;
        this.quality = quality;
        this.lv      = lv;
        // The part array is kept by reference, so changes the caller makes to it before Show are
        // what the panel receives.
        this.part    = part;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        FFrontEndHUD.Instance.FLauntWeapon.SetData(resId, quality, lv, part);
        FFrontEndHUD.Instance.FLauntWeapon.Show();
        return true;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance._flauntWeapon)
        {
            FFrontEndHUD.Instance._flauntWeapon.Hide();
        }
    }


    public override bool EqualUI(FPopUIBase ui)
    {
        if (ui != null && ui is FPopUIWeaponFlaunt)
        {
            FPopUIWeaponFlaunt s = ui as FPopUIWeaponFlaunt;
            // Only resId, quality and lv are compared, so two requests that differ only in part
            // count as equal.
            if (s.resId == this.resId && s.quality == this.quality && s.lv == this.lv)
                return true;
        }

        return false;
    }
}
