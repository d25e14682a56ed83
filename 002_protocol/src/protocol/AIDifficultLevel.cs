/*
 * Numeric AI difficulty levels, with alias names that reuse the easy, normal and hard values.
 */
namespace protocol
{
    public enum AIDifficultLevel : int
    {
        AI_DIFFICULT_LEVEL_EASY=0,
        AI_DIFFICULT_LEVEL_NORMAL=1,
        AI_DIFFICULT_LEVEL_HARD=2,
        AI_DIFFICULT_LEVEL_INVALID=5,
        /// <summary>
        /// These aliases add no new levels; each equals one of the values above.
        /// </summary>
        AI_LEVEL_NORMAL = AI_DIFFICULT_LEVEL_NORMAL,
        LEVEL_MASTER = AI_DIFFICULT_LEVEL_HARD,
        LEVEL_NORMAL = AI_DIFFICULT_LEVEL_NORMAL,
        LEVEL_NOVICE = AI_DIFFICULT_LEVEL_EASY,
    }    

}
