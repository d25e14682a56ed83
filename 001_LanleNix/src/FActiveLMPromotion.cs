using UnityEngine;

/// <summary>
/// 稳定版_王者模式晋级赛抽奖.
/// </summary>
public class FActiveLMPromotion : FIDIPActiveBase
{
    public FActiveLMPromotion()
    { }
}
