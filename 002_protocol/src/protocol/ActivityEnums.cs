/*
 * Integer codes for activity settings: on/off status, whether an activity repeats daily, which
 * currency a purchase consumes, single or tenfold gold and diamond lottery draws, and keys for
 * configurable parameters.
 */
namespace protocol
{
    public enum ActivityStatus : int
    {
        
        ACTIVITY_STATUS_OFF=0,
        
        ACTIVITY_STATUS_ON=1,
    }


    public enum ActivityCycleType : int
    {
        ACTIVITYCYCLETYPE_NOT_CYCLE=0,
        ACTIVITYCYCLETYPE_DAILY_CYCLE=1,
    }
    
    public enum ActivityConsumeType : int
    {
        
        /// <summary>
        /// Consume types start at 1, so 0 is not a defined currency.
        /// </summary>
        CONSUME_TYPE_DIAMOND=1,
        
        CONSUME_TYPE_GOLD=2,
        
        CONSUME_TYPE_SCORE=3,
    }

    public enum ActivityLottoryType : int
    {
        LOTTERY_TYPE_GOLD_ONE=1,
        LOTTERY_TYPE_GOLD_TEN=2,
        LOTTERY_TYPE_DIAMOND_ONE=3,
        LOTTERY_TYPE_DIAMOND_TEN=4,
    }


    public enum ActivityParamConfigType : int
    {
        
        ACTIVITY_CONFIGTYPE_VALID=0,
        
        /// <summary>
        /// Keys 2 through 7 hold the fee for the first through sixth bounty match, in order.
        /// </summary>
        ACTIVITY_BOUNTY_MAX_DAILY_COUNT=1,        
        ACTIVITY_BOUNTY_FIRST_MATCH_FEE=2,        
        ACTIVITY_BOUNTY_SECOND_MATCH_FEE=3,        
        ACTIVITY_BOUNTY_THIRD_MATCH_FEE=4,        
        ACTIVITY_BOUNTY_FOURTH_MATCH_FEE=5,        
        ACTIVITY_BOUNTY_FIFTH_MATCH_FEE=6,        
        ACTIVITY_BOUNTY_SIXTH_MATCH_FEE=7,    
        
        ACTIVITY_DAILY_IMM_TRAIN=8,
    }

}
