/// <summary>Message numbers of the task messages.</summary>
public enum TSFC2SPKGID
{
    WCMDID_TSF4G_TASKREQ = 17,
    WCMDID_TSF4G_TASKRES = 18,
}
