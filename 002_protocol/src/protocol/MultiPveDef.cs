/*
 * Collects numeric codes for the multiplayer PVE mode and nearby features: error codes, the client
 * network kind, system data kinds, skill synchronization message kinds, New Year activity errors
 * and operations, NPC trigger events and NPC tag values. Several enums give one value more than
 * one name.
 */
namespace protocol
{
    /// <summary>
    /// These error codes are positive, 11201 to 11203, unlike the negative New Year codes further
    /// down.
    /// </summary>
    public enum MultiPveErrType
    {
        MULTIPVE_RELIVE_PLAYER_HAVE_LIVE = 11201,
        MULTIPVE_RELIVE_PLAYER_COIN_NOT_ENOUGH = 11202,
        MULTIPVE_REPEAT_USE_AIRCRAFT_SKILL = 11203,
    }
    
    public enum MultiPveNetworkType
    {
        /// <summary>
        /// Zero, so a default-initialized value reads as no network.
        /// </summary>
        NoneNetwork = 0,
        Mobile = 1,
        Wifi = 2,
    }
    
    public enum MultiPveSysDataType
    {
        MULTIPVE_VIGOR = 1,
        MULTIPVE_BASEEXP = 2,
        MULTIPVE_CHLGTIMES = 3,
        MULTIPVE_GOLDAWARD = 4,
    }
    
    public enum NOTCARRY_ITEMS_ISCHOOSE_TYPE
    {
        NOTCARRY_ITEMS_ISCHOOSE_TYPE_DYNCSKIP = 1,
    }
    
    /// <summary>
    /// Values 1 to 10 name the core sync steps, then the numbering jumps to 30;
    /// NEWSKILL_SYN_OP_FINISH and NewSkillSynType_FinishSkill both resolve to 31, so Enum.ToString
    /// on 31 may return any of the names sharing it.
    /// </summary>
    public enum NewSkillSynType
    {
        SyncType_DoPhase = 1,
        SyncType_DamageList = 2,
        SyncType_AddBuff = 3,
        SyncType_RemoveBuff = 4,
        SyncType_SummonPawn = 5,
        SyncType_PawnTransform = 6,
        SyncType_PawnTransport = 7,
        SyncType_BreakSkill = 8,
        SyncType_TransportAndAtk = 9,
        SyncType_AllocateSummonPawnId = 10,
        SyncType_StartSkill = 30,
        SyncType_FinishSkill = 31,
        NEWSKILL_SYN_OP_FINISH = SyncType_FinishSkill,
        NEWSKILL_SYN_OP_START = SyncType_StartSkill,
        NSST_ALLOCATE_PAWN_ID = SyncType_AllocateSummonPawnId,
        NewSkillSynType_FinishSkill = SyncType_FinishSkill,
        NewSkillSynType_Position = 32,
        NewSkillSynType_SummonPawd = SyncType_SummonPawn,
        SyncEffect = 33,
    }
    
    public enum NewyearActivityErrCode
    {
        /// <summary>
        /// Codes run without gaps from -132001 down to -132008.
        /// </summary>
        NEWYEARACTIVITY_INTERNAL_ERROR = -132001,
        NEWYEARACTIVITY_CONFIG_ERROR = -132002,
        NEWYEARACTIVITY_GIFT_IS_AWARDED = -132003,
        NEWYEARACTIVITY_GIFTPACK_IS_AWARDED = -132004,
        NEWYEARACTIVITY_GIFT_NOENOUGH = -132005,
        NEWYEARACTIVITY_OPR_ERROR = -132006,
        NEWYEARACTIVITY_OUTOFACTIVITY = -132007,
        NEWYEARACTIVITY_MAX_GIFTS = -132008,
    }
    
    public enum NewyearOp
    {
        NewyearOp_Cfg = 1,
        NewyearOp_GetGift = 2,
        NewyearOp_GetGiftpack = 3,
    }
    
    public enum NpcTriggerEventType
    {
        NpcTriggerEventType_Invalid = 0,
        NpcTriggerEventType_AllClonedDead = 1,
        NpcTriggerEventType_DiedTiggerBossA = 2,
        NpcTriggerEventType_ReliveBossA = 3,
        NpcTriggerEventType_AddHPPercent = 4,
        NpcTriggerEventType_Shield = 5,
        /// <summary>
        /// Max is 32, well above the highest named event, 5.
        /// </summary>
        NpcTriggerEventType_Max = 32,
    }
    
    public enum NpcUseTagValue
    {
        NpcUseTagValueNotCount = 1,
        NpcUseTagValueBossA = 5110201,
        NpcUseTagValueBossB = 5110202,
        NpcUseTagValueShield = 5110203,
    }
}
