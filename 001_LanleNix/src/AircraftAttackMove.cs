/*
 * Moves like AircraftMove, but also fires while moving. On start it points the current weapon at
 * the controller's attack target and starts firing. On end it stops firing and clears the weapon
 * target before the base cleanup.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary> 
/// 小飞机: 攻击位置移动 + 开火
/// </summary>  
public class AircraftAttackMove : AircraftMove
{
	public AircraftAttackMove()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		
		if(myWeaponMgr.currentWeapon!=null)
		{
			myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);
		}
		
		aiController.StartFire();
	}

	public override void OnEnd()
	{
		aiController.StopFire();
		
		if(myWeaponMgr.currentWeapon!=null)
		{
			myWeaponMgr.currentWeapon.SetWeaponTarget(null);
		}
		base.OnEnd();
	}
}
