using UnityEngine;

/// <summary>
/// 公众号礼包.
/// </summary>
public class FActiveWXGZH : FIDIPActiveBase
{
    public FActiveWXGZH()
    { }
}
