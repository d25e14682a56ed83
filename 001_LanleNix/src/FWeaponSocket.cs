using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 用于标记武器插槽
/// </summary>
public class FWeaponSocket : MonoBehaviour
{
    /// <summary>
    /// 相应的持枪类型
    /// </summary>
    public HoldWeaponType HoldType;

    /// <summary>
    /// Used to match this mount point to a weapon by id.
    /// </summary>
    [Tooltip("变化插槽的id（场景有哪些枪，就插socketID）")]
	public int socketID = 0;
}
