/*
 * Declares the shared numbers for the MTT round feature: error codes for round lookup and signup,
 * operation kinds, reminder reasons and round states. Several members prefixed STAGE_ are second
 * names for existing values, so two names can carry one number.
 */
namespace protocol
{
    public enum MttGameErrCode
    {
        /// <summary>
        /// Codes run without gaps from -89000 down to -89009.
        /// </summary>
        MTTGAME_MTTROUND_NOEXIST = -89000,
        MTTGAME_MTTROUND_NOOPEND = -89001,
        MTTGAME_MTTROUND_ENDSIGNUP = -89002,
        MTTGAME_MTTROUND_RESIGNUP = -89003,
        MTTGAME_MTTROUND_NOSIGNUP = -89004,
        MTTGAME_MTTROUND_RESIGNOUT = -89005,
        MTTGAME_MTTROUND_SIGNFULL = -89006,
        MTTGAME_MTTROUND_NOSTART = -89007,
        MTTGAME_MTTROUND_ALREADYEND = -89008,
        MTTGAME_MTTROUND_RESTART = -89009,
    }
    
    /// <summary>
    /// Each STAGE_ alias except STAGE_CANCEL equals an MttOpType_ value, for example STAGE_SIGNUP
    /// is 3; a switch cannot list an alias and its original as separate cases, because C# rejects
    /// duplicate case values.
    /// </summary>
    public enum MttOpType
    {
        MttOpType_GetList = 1,
        MttOpType_PreSignup = 2,
        MttOpType_Signup = 3,
        MttOpType_Signout = 4,
        MttOpType_Start = 5,
        MttOpType_Result = 6,
        MttOpType_RemindNtf = 7,
        MttOpType_ScoreNtf = 8,
        MttOpType_SetTimeNtf = 9,
        MttOpType_GetHistory = 10,
        /// <summary>
        /// STAGE_CANCEL is the only STAGE_ member in this enum with a value of its own, 11.
        /// </summary>
        STAGE_CANCEL = 11,
        STAGE_GET_HISTORY = MttOpType_GetHistory,
        STAGE_GET_LIST = MttOpType_GetList,
        STAGE_RESULT = MttOpType_Result,
        STAGE_SIGNOUT = MttOpType_Signout,
        STAGE_SIGNUP = MttOpType_Signup,
        STAGE_START = MttOpType_Start,
    }
    
    public enum MttRemindReason
    {
        MttRemind_PreStart = 1,
        MttRemind_GameStart = 2,
        MttRemind_SysCancel = 3,
        MttRemind_Withdraw = 4,
        MttRemind_HasResult = 5,
        MttRemind_ForceEnd = 6,
        STAGE_ROUND_CANCEL_REMIND = MttRemind_SysCancel,
        /// <summary>
        /// Values 7, 8 and 9 are new, while the other STAGE_ members reuse 3, 5 and 2.
        /// </summary>
        STAGE_ROUND_PAUSE_REMIND = 7,
        STAGE_ROUND_SETTLE = MttRemind_HasResult,
        STAGE_ROUND_START_REMIND = MttRemind_GameStart,
        STAGE_SIGNUP_END_REMIND = 8,
        STAGE_TAKE_AWARD_REMIND = 9,
    }
    
    /// <summary>
    /// States start at 1, so a zero-initialized field of this type matches no named state.
    /// </summary>
    public enum MttRoundStateDef
    {
        MttROUND_STATE_NULL = 1,
        MttROUND_STATE_SIGNUP = 2,
        MttROUND_STATE_SIGNOUT = 3,
        MTTROUND_STATE_WITHDRAW = 4,
        MttROUND_STATE_PLYAING = 5,
        MttROUND_STATE_FINISH = 6,
        MttROUND_STATE_RESULT = 7,
        MTTROUND_STATE_HISTORY = 8,
    }
}
