/// <summary>
/// The match notify operations (CSMatchNotify.chOperation, the CSMatchDataNotify selector) a
/// simulated player queues: start skill 17, skill end 19, start fire 40, arrived at a move target
/// 99. Cleaning its task has no notify of its own.
/// </summary>
public enum ENotifyPVPPlayerOperate
{
    ENotifyPVP_TaskClean = 0,
    ENotifyPVP_StartSkill = 17,
    ENotifyPVP_NotifySkillComplete = 19,
    ENotifyPVP_PlayerFire = 40,
    ENotifyPVP_AchieveDestination = 99,
}
