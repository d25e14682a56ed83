/*
 * Bot that, on its first death, gives the local player the skill linked to item DropItemID if
 * their weapon manager lacks it, then drops the item; IsDied makes later Died calls do nothing.
 */
using UnityEngine;

using tdrStruct;

//掉落技能
//到客户端自行掉落
public class FDropItemPawn : FBotPawn
{   
	//掉落技能实际为掉落物品, 物品表中配置技能,id表示物品的id
	public int DropItemID;
	
    public override void Died(DamageType damageType, bool bServerNotifyDied=false )
    {
        if(IsDied())
        {
            return;
        }
        base.Died(damageType, bServerNotifyDied);
		
		tdrStruct.ResSkillBase skillBase = FRoleManager.GetSkillByItemResId(DropItemID);
		if(null == skillBase)
		{
			FFileLogger.LogError("FDropItemPawn::Died\tnull == skillBase");
			return;
		}
		
		FWeaponManager playerWeaponManager = FPlayerController.Instance.MyWeaponManager;
		if(null == playerWeaponManager)
		{
			FFileLogger.LogError("FDropItemPawn::Died\tnull == playerWeaponManager");
			return;
		}
	
		// A skill already held is not added again, but the item still drops; a missing skill,
		// weapon manager or player pawn returns before the drop.
		if(!playerWeaponManager.HasSkill(skillBase.iSkillId))
		{                
			FPlayerPawn playerPawn = FPlayerController.Instance.MyPawn as FPlayerPawn;
            if (null == playerPawn)
            {
                FFileLogger.LogError("FDropItemPawn::Died\tnull == playerPawn");
                return;
            }
            playerWeaponManager.AddPlayerSkill(skillBase, playerPawn.SkillPower, playerPawn.SkillCDFactor);
        }
		
		DropSkillItem(DropItemID);
    }
}
