/*
 * Holds a diamond count; Show feeds it to the front-end HUD's FlauntDiamond panel and opens it,
 * returning false only when the HUD instance is missing.
 */
using UnityEngine;


public class FPopUIDiamondFlaunt : FPopUIBase
{
    int num = 0;

    public FPopUIDiamondFlaunt(int num)
    {
        this.type = EPopUIType.DiamondFlaunt;
        this.num = num;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        FFrontEndHUD.Instance.FlauntDiamond.SetData(num);
        FFrontEndHUD.Instance.FlauntDiamond.Show();
        return true;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        // Hide only acts when the underscored panel member is set.
        if (FFrontEndHUD.Instance._flauntDiamond)
        {
            FFrontEndHUD.Instance._flauntDiamond.Hide();
        }
    }
}
