/// <summary>The result of starting voice chat.</summary>
public enum MultiTalkInitErrType
{
    MultiTalkInitErrTypeSuccess = 0,
    MultiTalkInitErrTypeFail = 1,
    MultiTalkInitErrTypeInAuth = 2,
    MultiTalkInitErrTypeNeedAuth = 3,
}
