/*
 * Holds the inspector-assigned widgets for one player card on the team PVE stage result panel,
 * plus three runtime values that the result panel writes: the avatar resource ID already loaded,
 * the score shown while counting up, and the final score from the settle message.
 */
using UnityEngine;
using protocol;

public class FGameUITeamPVEStageItem : MonoBehaviour
{   
    public GameObject RootObj;                          // 角色View的根GameObject
    public GameObject TweenObj;
    
    public UITexture Avatar;                            // 角色头像Texture
    public UITexture HeadIcon;
    public UILabel Name;                                // 角色名字
	
	public UISlider Blood;                              // 角色血量
    
    public UILabel ScoreCount;                          // 角色分数
    
    public UILabel DamageCount;                         // 角色伤害 
    public UISlider DamageSlider;
    
    public GameObject Best;                             // 角色最佳的标签
    
	public UITexture titleIcon;
	public UITexture titleRibbon;
	   
    [HideInInspector] public int LoadedAvatarID = 0;    // 已加载的角色头像ID

    [HideInInspector] public int curRollingScore = 0;   // 角色滚动的分数，仅做小动画用
    [HideInInspector] public int Score = 0;             // 角色分数，从Net消息直接取的
}
