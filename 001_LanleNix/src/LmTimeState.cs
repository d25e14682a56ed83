/// <summary>
/// Where the league's timetable stands, in the order it passes through.
/// </summary>
public enum LmTimeState
{
    TimeBeforeSignStart = 0,
    TimeBeforeMatchStart,
    TimeBeforeMatchDuanStart,
    TimeBeforeMatchDuanEnd,
    TimeBeforeMatchEnd,
    TimeBeforeAward,
    TimeMatchAlreadyEnd,
}
