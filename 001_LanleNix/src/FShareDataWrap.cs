/// <summary>Share names of the challenge rank-up screen.</summary>
public class FShareDataWrap
{
    /// <summary>Share types (see FShareManager.SHAREPANELSTATE); NULL is the reward of every share (0).</summary>
    public enum DEC_FUN_IDENTIFICATION
    {
        DEC_FUN_NULL = 0,
        DEC_FUN_RANK_CHLG = 7,
    }
}
