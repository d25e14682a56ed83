using UnityEngine;

/// <summary>
/// 吃的物品类
/// </summary>
public class ActorEatItem
{
    /// <summary>
    /// 动态资源id
    /// </summary>
    public int resid;
    /// <summary>
    /// 使用的个数
    /// </summary>
    public int num;

}
