using UnityEngine;

/// <summary>
/// 玩家召回活动.
/// </summary>
public class FActiveHaulBack : FIDIPActiveBase
{
    public FActiveHaulBack()
    { }
}
