/*
 * Stores a VIP level, and Show passes it straight to the HUD's vipLevelUp.Show, which takes the
 * level itself instead of a separate SetData call. Hide closes that panel when it is present.
 */
using UnityEngine;


public class FPopUIVipLevelUp : FPopUIBase
{
    private int vipLevel;

    public FPopUIVipLevelUp(int vipLevel)
    {
        this.type = EPopUIType.VIPLevelUp;
        this.vipLevel = vipLevel;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        FFrontEndHUD.Instance.vipLevelUp.Show(vipLevel);
        return true;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance._vipLevelUp)
        {
            FFrontEndHUD.Instance._vipLevelUp.Hide();
        }
    }
}
