using UnityEngine;

/// <summary>
/// 角色养成大礼包.
/// </summary>
public class FActiveRoleUpgrade : FIDIPActiveBase
{
    public FActiveRoleUpgrade()
    { }
}
