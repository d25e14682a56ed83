/// <summary>
/// Requests for the arena (JJC) screens. The arena's id comes with its league config, so asking
/// for the player's arena info asks for that config; FCompetitionMgr keeps what comes back.
/// </summary>
public class FJJCRequest
{
    private static FJJCRequest mInstance;

    public static FJJCRequest Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FJJCRequest();
            }
            return mInstance;
        }
    }

    public void SendApplyPlayerInfo()
    {
        if (FCompetitionMgr.Instance != null)
        {
            FCompetitionMgr.Instance.HandleGetCompetionConfigInfoReq();
        }
    }
}
