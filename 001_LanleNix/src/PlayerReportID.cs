/// <summary>
/// Report ids of the challenge lesson.
/// </summary>
public enum PlayerReportID
{
    PR_CHALLENGE_TUTORIAL = 20301,
}
