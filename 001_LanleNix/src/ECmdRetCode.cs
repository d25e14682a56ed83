/// <summary>The result of a PVP mode command.</summary>
public enum ECmdRetCode
{
    CODE_OK = 0,
    CODE_ERROR = -1,
}
