/*
 * Pairs a team settlement record with a count received as dingJiTotalCount.
 */
using protocol;
public class LMResult {
    public int dingJiMatchNum;
    public CSTeamSettlData lmResultData;
    public LMResult(int dingJiTotalCount , CSTeamSettlData resultData)
    {
        dingJiMatchNum = dingJiTotalCount;
        lmResultData = resultData;
    }
}
