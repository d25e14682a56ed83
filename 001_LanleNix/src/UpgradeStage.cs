/// <summary>
/// The step of the weapon upgrade screen: nothing chosen, the preview (also of a vehicle), raising
/// the level, or raising the quality.
/// </summary>
public enum UpgradeStage
{
    STAGE_UPGRADE_NULL = 0,
    STAGE_UPGRADE_PRE,
    STAGE_UPGRADE_PRE_CAB,
    STAGE_UPGRADE_LEV,
    STAGE_UPGRADE_QUALITY,
}
