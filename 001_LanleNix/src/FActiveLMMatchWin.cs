using UnityEngine;

/// <summary>
/// 稳定版_王者模式大奖赛连胜抽奖
/// </summary>
public class FActiveLMMatchWin : FIDIPActiveBase
{
    public FActiveLMMatchWin()
    { }
}
