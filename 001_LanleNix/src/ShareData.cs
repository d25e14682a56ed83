/// <summary>Share names of the team PVE rank-up screen.</summary>
public class ShareData
{
    /// <summary>Share types (see FShareManager.SHAREPANELSTATE); NONE is the reward of every share (0).</summary>
    public enum ShareSubType
    {
        SHARE_ANSWER_NONE = 0,
        SHARE_ANSWER_MP = 9,
    }
}
