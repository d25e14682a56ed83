/// <summary>
/// Report ids of the grenade lesson.
/// </summary>
public enum ReportReason
{
    REASON_TP_GRENADES_1 = 20401,
}
