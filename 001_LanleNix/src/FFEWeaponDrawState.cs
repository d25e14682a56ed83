
/// <summary>
/// Opens the weapon decompose popup for the static targetDetail and decomposeType, with both side
/// panels off, and closes it through OnHideDecomposePanel2 on exit. The statics must be set before
/// entry; this class never writes or clears them.
/// </summary>
public class FFEWeaponDrawState : FFEStateBase
{
    public static WeaponDetail_TssSdt targetDetail = null;
    public static WeaponDecomposeType decomposeType = WeaponDecomposeType.DecomposeTypeNull;

    private FFrontEndHUD mHud;

    public FFEWeaponDrawState()
    {
    }

    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null)
        {
            return false;
        }

        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(false);
        }
        if (mHud.leftBottomPanel != null)
        {
            mHud.leftBottomPanel.SetActiveState(false);
        }

        if (mHud && mHud.weaponUIPopDecompose)
        {
            mHud.weaponUIPopDecompose.OnShowPopWeaponDecompose(targetDetail, decomposeType);
        }

        return true;
    }

    public override void OnExit()
    {
        if (mHud && mHud.weaponUIPopDecompose)
        {
            mHud.weaponUIPopDecompose.OnHideDecomposePanel2();
        }

    }
}
