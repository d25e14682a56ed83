/*
 * Every member copies its value from a NewSkillSynType member, so casting between the two enums
 * preserves the number. Some names differ from their source, such as DEAMAGE_LIST for
 * SyncType_DamageList and TRANSFORM_PAWN for SyncType_PawnTransform.
 */
namespace protocol
{
	/// <summary>
	/// Selector of CSNewSkillSyncData, numbered as NewSkillSynType.
	/// </summary>
	public enum NEW_SKILL_SYNC_DATA
	{
		/// <summary>
		/// These values follow NewSkillSynType at compile time, so renumbering that enum renumbers
		/// these too.
		/// </summary>
		NEW_SKILL_SYNC_DATA_DO_PHASE = (int)NewSkillSynType.SyncType_DoPhase,
		NEW_SKILL_SYNC_DATA_DEAMAGE_LIST = (int)NewSkillSynType.SyncType_DamageList,
		NEW_SKILL_SYNC_DATA_ADD_BUFF = (int)NewSkillSynType.SyncType_AddBuff,
		NEW_SKILL_SYNC_DATA_REMOVE_BUFF = (int)NewSkillSynType.SyncType_RemoveBuff,
		NEW_SKILL_SYNC_DATA_SUMMON_PAWN = (int)NewSkillSynType.SyncType_SummonPawn,
		NEW_SKILL_SYNC_DATA_TRANSFORM_PAWN = (int)NewSkillSynType.SyncType_PawnTransform,
		NEW_SKILL_SYNC_DATA_TRANSPORT_PAWN = (int)NewSkillSynType.SyncType_PawnTransport,
		NEW_SKILL_SYNC_DATA_BREAK_SKILL = (int)NewSkillSynType.SyncType_BreakSkill,
		NEW_SKILL_SYNC_DATA_TRANSPORT_ATK = (int)NewSkillSynType.SyncType_TransportAndAtk,
		NEW_SKILL_SYNC_DATA_ALLOCATE_SUMMON_PAWN_ID = (int)NewSkillSynType.SyncType_AllocateSummonPawnId,
		NEW_SKILL_SYNC_DATA_START_SKILL = (int)NewSkillSynType.SyncType_StartSkill,
		NEW_SKILL_SYNC_DATA_FINISH_SKILL = (int)NewSkillSynType.SyncType_FinishSkill,
	}
}
