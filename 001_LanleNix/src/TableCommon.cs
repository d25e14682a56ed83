/// <summary>Values of the trait and quality table columns.</summary>
public class TableCommon
{
    /// <summary>The events that trigger a trait (its trigger event id).</summary>
    public static class EPARALLELTRIGGER
    {
        public const int PARALLEL_TRIGGER_GAME_BEGIN = 1;
        public const int PARALLEL_TRIGGER_BEING_HURTED = 2;
    }

    public enum QUALITYTYPE
    {
        QUALITY_NORMAL = 0,
        QUALITY_GOOD,
        QUALITY_RARE,
        QUALITY_EPIC,
        QUALITY_LEGEND,
    }
}
