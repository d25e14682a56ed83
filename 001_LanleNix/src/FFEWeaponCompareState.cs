
/// <summary>
/// 武器对比强化界面
/// </summary>
public class FFEWeaponCompareState : FFEStateBase
{
    /// <summary>
    /// These four statics are only read, in OnEnter, so they must hold the source weapon, target
    /// weapon, player GID and select mode before the state is entered. Nothing here clears them
    /// afterwards.
    /// </summary>
    public static int srcWeaponGID = 0;
    public static int targetWeaponGID = 0;
    public static int playeGID = 0;
    public static SelectMode selectMode;

    private FFrontEndHUD mHud;
    private FUIWeaponCompare weaponComparePanel;

    public FFEWeaponCompareState() { }

    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null)
        {
            return false;
        }

        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(true);
        }
        if (mHud.leftBottomPanel != null)
        {
            mHud.leftBottomPanel.SetActiveState(false);
        }

        if (mHud && mHud.weaponCompare)
        {
            // Kept for OnExit. If the compare panel is missing on entry, this field keeps its
            // earlier value, null at first, and OnExit acts on that value.
            weaponComparePanel = FFrontEndHUD.Instance.weaponCompare;

            WeaponDetail_TssSdt srcDetail = FWeaponUtil.Instance.GetWeaponDetail(srcWeaponGID);
            WeaponDetail_TssSdt destDetail = FWeaponUtil.Instance.GetWeaponDetail(targetWeaponGID);
            weaponComparePanel.ShowWeaponCompare(srcDetail, destDetail, playeGID, selectMode);
        }

        return true;
    }

    public override void OnExit()
    {
        if (weaponComparePanel)
        {
            weaponComparePanel.HideWeaponCompare();
        }
    }
}
