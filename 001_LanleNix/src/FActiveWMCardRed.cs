using UnityEngine;

/// <summary>
/// 沃卡红点.
/// </summary>
public class FActiveWMCardRed : FIDIPActiveBase
{
    public FActiveWMCardRed()
    { }
}
