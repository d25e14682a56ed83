/// <summary>Pop-up message ids of common refusals.</summary>
public enum MESSAGE_ID
{
    MSG_ID_GLOBAL_NO_YOU_OPERATION = 700671,
}
