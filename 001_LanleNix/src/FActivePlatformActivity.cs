using UnityEngine;

/// <summary>
/// 平台活动.
/// </summary>
public class FActivePlatformActivity : FIDIPActiveBase
{
    public FActivePlatformActivity()
    { }
}
