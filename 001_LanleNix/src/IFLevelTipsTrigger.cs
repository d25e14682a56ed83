/// <summary>
/// Something that happened in a level that may bring up level tips: its trigger type, and which
/// tips of that type it fires.
/// </summary>
public interface IFLevelTipsTrigger
{
    FLevelTipsInfo.TriggerType GeTriggerType();
    bool IsTrigger(FLevelTipsInfo info);
}
