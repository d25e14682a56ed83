/// <summary>
/// 使用某种武器类型时的任务目标
/// </summary>
public class FTaskTargetUseWeapon : FTaskTarget
{
    /// <summary>
    /// The weapon manager passed along with the event; null until assigned.
    /// </summary>
    public FWeaponManager weaponManager;

    public FTaskTargetUseWeapon()
    { 
    }
}
