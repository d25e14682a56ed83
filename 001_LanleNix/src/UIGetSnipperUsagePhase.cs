/// <summary>
/// The step of the main-screen lesson that hands out the sniper rifle.
/// </summary>
public enum UIGetSnipperUsagePhase
{
}
