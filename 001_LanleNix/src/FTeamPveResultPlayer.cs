/*
 * Holds one player's slot in a team PvE result screen: UI widgets assigned in the Unity Inspector,
 * plus numeric results set from code; the class itself has no logic.
 */
using UnityEngine;

public class FTeamPveResultPlayer : MonoBehaviour
{
	public GameObject RootObj;
	public UITexture HeadIcon;//英雄头像
	public GameObject HeadPlus;//英雄等级
	public GameObject HeadCheckMark;//选中
	public UILabel Name;//英雄名字
	public UILabel NumType;//数据类型(积分 伤害 伤害承受)
	public UILabel NumText;//数据
	public UITexture Weapon;
	public UISprite WeaponQuality;//武品品质
	public GameObject MVP;//MVP
	public GameObject MVPEffect;
	public GameObject NoPlayer;
	public UILabel NegativeLabel;//掉落负面信息（已满）
	public FUIItem[] DropItems;//掉落物
	public GameObject DropItemDots;//〈的掉落物点
	public GameObject SelfBorder;
	public GameObject SelfBack;
	public GameObject OtherBorder;
	
	public UITexture guildTexture;
	public UILabel guildName;
	
	public UITexture titleIcon;
	public UITexture titleRibbon;
	
	/// <summary>
	/// These stay public for other scripts but are hidden from the Inspector, so they are filled at
	/// runtime rather than in the editor.
	/// </summary>
	[HideInInspector]
	public int ScoreNum;//分数
	[HideInInspector]
	public int DamageNum;//伤害
	[HideInInspector]
	public int DamagenPercent;//伤害占比
	[HideInInspector]
	public bool isMVP;
}
