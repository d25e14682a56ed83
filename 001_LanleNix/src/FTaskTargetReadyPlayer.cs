/// <summary>
/// 激活任务（未接触的状态）=》激活时使用
/// </summary>
public class FTaskTargetReadyPlayer : FTaskTarget
{
    /// <summary>
    /// The weapon manager passed along with the event; null until assigned.
    /// </summary>
    public FWeaponManager weaponManager;

    public FTaskTargetReadyPlayer()
    { 
    }
}
