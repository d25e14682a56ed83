/*
 * Achievement state values, error codes and operation types; the operation enum gives extra alias
 * names that map onto the same three values.
 */
namespace protocol
{
    public enum ACHIEVEMENT_STATE_TYPE : int
    {
        ACHIEVEMENT_STATE_ON=1,
        ACHIEVEMENT_STATE_FINISH=2,
        ACHIEVEMENT_STATE_REWARD=3,
    }


    public enum AchievementErrCode
    {
            
        // 成就奖励不可领取
        ACHIEVEMENT_REWARD_NOT = -86004,
                
        // 成就奖励已领取
        ACHIEVEMENT_REWARD_HAVE_GET = -86003,
                
        // 成就配置错误
        ACHIEVEMENT_CFG_ERROR = -86002,
                
        // 成就操作错误
        ACHIEVEMENT_OP_ERROR = -86001
    }

    public enum ACHIEVE_OP_TYPE : int
    {
        ACHIEVE_OP_ALL_INFO=1,
        ACHIEVE_OP_UPDATE_ONE=2,
        ACHIEVE_OP_GETAWARD=3,
        /// <summary>
        /// Each alias equals an entry above, so a switch cannot have case labels for both.
        /// </summary>
        ACHIEVE_OP_LIST = ACHIEVE_OP_ALL_INFO,
        ACHIEVE_OP_REWARD = ACHIEVE_OP_GETAWARD,
        ACHIEVE_OP_UPDATE = ACHIEVE_OP_UPDATE_ONE,
    }


}
