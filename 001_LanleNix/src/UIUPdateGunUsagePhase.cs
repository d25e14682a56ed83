/// <summary>
/// The step of the main-screen lesson that upgrades a gun.
/// </summary>
public enum UIUPdateGunUsagePhase
{
}
