/// <summary>Errors of the task answer.</summary>
public enum TaskErr
{
    ERR_ROLEGUIDEID_NOMATCH = -31001,
    ERR_DATE_NOMATCH = -31002,
    ERR_TIME = -31003,
}
