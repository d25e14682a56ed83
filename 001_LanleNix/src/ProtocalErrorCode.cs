/// <summary>Results of the report message.</summary>
public enum ProtocalErrorCode
{
    PTERR_SUCCESS = 0,
    PTERR_REPORT_TIMES_OUT = -1,
}
