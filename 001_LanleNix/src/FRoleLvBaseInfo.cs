using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;




/// <summary>
/// fly rwjxs role lv info
/// </summary>
public class FRoleLvBaseInfo
{
    /// <summary>
    /// lv
    /// </summary>
    public int lv = 0;
    
    /// <summary>
    /// exp
    /// </summary>
    public int exp = 0;

	/// <summary>
	/// 生命值
	/// </summary>
	public int hp = 0;

	/// <summary>
	/// 角色威力
	/// </summary>
	public int power = 0;

    /// <summary>
    /// Every argument defaults to zero, so a bare constructor call yields an all-zero row; values
    /// are stored unchecked, negatives included.
    /// </summary>
    public FRoleLvBaseInfo(int lv=0, int exp=0, int hp=0, int power=0)
    {
        this.lv = lv;
		this.exp = exp;
		this.hp = hp;
		this.power = power;
    }
    
}
