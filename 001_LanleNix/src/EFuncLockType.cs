/// <summary>Function ids of the friend system's locks.</summary>
public static class EFuncLockType
{
    public const int EFunc_UnLock24 = 24;
}
