/*
 * Plain data holder whose constructor starts resId at 1010, carried false and time 0.
 */
using protocol;

public class ChlgJumpLvInfo
{
    public int resId;
    public bool isCarried;
    public int dateTime;

    public ChlgJumpLvInfo()
    {
        this.resId = 1010;
        isCarried = false;
        dateTime = 0;
    }
}
