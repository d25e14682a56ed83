/// <summary>
/// Holds four integer rank fields (rank, grade, battleZone, winPoint), all set together by its one
/// constructor.
/// </summary>
public class CurRankInfo
{
    public int rank;

    public int grade;

    public int battleZone;

    public int winPoint;

    public CurRankInfo(int rank, int grade, int battleZone, int winPoint)
    {
        this.rank = rank;
        this.grade = grade;
        this.battleZone = battleZone;
        this.winPoint = winPoint;
    }
}
