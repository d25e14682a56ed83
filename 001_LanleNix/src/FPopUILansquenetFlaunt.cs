/*
 * Carries a lansquenet's resource id, quality and level to the HUD's FlauntLansquenet panel on
 * Show, and closes that panel on Hide. EqualUI lets a caller tell whether another request carries
 * the same three values.
 */
using UnityEngine;


public class FPopUILansquenetFlaunt : FPopUIBase
{
    protected int resId;            // 资源id
    protected int quality;
    protected int lv;

    public FPopUILansquenetFlaunt(int resId, int quality, int lv)
    {
        this.type = EPopUIType.LansquenetFlaunt;
        this.resId      = resId;
        this.quality    = quality;
        this.lv         = lv;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        FFrontEndHUD.Instance.FlauntLansquenet.SetData(resId, quality, lv);
        FFrontEndHUD.Instance.FlauntLansquenet.Show();
        return true;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance._flauntLansquenet)
        {
            FFrontEndHUD.Instance._flauntLansquenet.Hide();
        }
    }

    /// <summary>
    /// Equal only for another FPopUILansquenetFlaunt with the same resId, quality and lv: (1001, 3,
    /// 5) matches (1001, 3, 5) but not (1001, 3, 6). A null argument or any other type gives false.
    /// </summary>
    public override bool EqualUI(FPopUIBase ui)
    {
        if (ui != null && ui is FPopUILansquenetFlaunt)
        {
            FPopUILansquenetFlaunt s = ui as FPopUILansquenetFlaunt;
            if (s.resId == this.resId && s.quality == this.quality && s.lv == this.lv)
                return true;
        }

        return false;
    }
}
