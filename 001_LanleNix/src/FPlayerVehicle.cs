/*
 * Sets up the player-driven vehicle from the data held by FVehicleManager. In Awake it takes a
 * pawn ID from a shared counter. InitProperties copies health, armour and identity and applies the
 * carried blessing. It configures the machine gun in slot 0 and the rocket launcher in slot 1,
 * then schedules InitSkills 0.1 s later. InitSkills gives the level's skill items to the weapon
 * manager and HUD and fills in vehicle-specific skill values. Incoming damage is reduced by
 * armour, and after each camera update the turret parts turn to match the camera.
 */
using System.Collections.Generic;

using tdrStruct;
using protocol;

using UnityEngine;

/// <summary>
/// 玩家驾驶的HUMMER车,被攻击的目标车
/// </summary>
public class FPlayerVehicle : FVehicle
{
	/// <summary>
	/// Once the shared counter reaches 9999, it wraps back to this value.
	/// </summary>
	const int PlayerPawnStartIndex = 8000;
	const int EnhanceType_MachineGunAndMissileLauncher = 8;
	/// <summary>
	/// Turns the stored machine-gun crit stat into a probability, so a stat of 1000 gives 0.5.
	/// </summary>
	const float MachineGunCritRate_Factor = 0.0005f;
	/// <summary>
	/// Armour scale used in GetFinalDamage.
	/// </summary>
	const float AttrCalcBasic = 10000f;
	const int ItemResId_MachineGunAntiCraze = 3101;
	const int ItemResId_ArmourRecovery = 3091;
	const int ItemResId_NuclearDamage = 3081;

	public GameObject yawRotationGameObject;
	public GameObject pitchRotationGameObject;

	/// <summary>
	/// Null until InitProperties runs; the methods below return early or return 0 while it is null.
	/// </summary>
	FTempVehicleData vehicleData;

	// 玩家登陆游戏角色ID（用于其他玩家区分）
	[HideInInspector]
	public int roleGID;

	public bool isAttachPlayerModel = false;

    protected override void Awake()
    {
        base.Awake();

        pawnCat = EPawnCategory.EPC_PlayerVehicle;
        // The pawn gets its ID here, because CreatePawnID is overridden with an empty body below.
        CreatePlayerVehiclePawnID();
    }

	public override bool IsPlayerVehicle()
	{
		return true;
	}

    public override void InitProperties()
    {
		vehicleData = FVehicleManager.Instance.GetVehicleData();

        if(vehicleData == null)
        {
            FDebug.LogError("FPlayerVehicle vehicleData == null");
            return;
        }

		pawnName = vehicleData.Name;
		level = vehicleData.Level;
		maxHealth = vehicleData.HP;
		roleGID = vehicleData.Id;
		npcResId = vehicleData.ResId;

		FBlessingInfo blessInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
        if (blessInfo != null)
        {
            if (blessInfo.iType == (int)PetNattyEffectType.PNET_Vehicle_HPLimit)
            {
                // The blessing value is a percent. For example, 5000 HP with a value of 20 becomes
                // 5000 + 1000 = 6000.
                maxHealth += (int)(maxHealth * ((int)blessInfo.iValue / 100f));
            }
        }

		Health = maxHealth;
		armorValue = vehicleData.BulletProof;

		this.InitWeapon();
		// Skills are set up 0.1 s later through Invoke by name, so the string must keep matching
		// the InitSkills method.
		this.Invoke("InitSkills", 0.1f);

		if (this.IsPlayerControlledPawn())
		{
			FGameManager.Instance.DesertStar.OnCreatePlayerVehicle(this.Health);
		}
	}

    protected void CreatePlayerVehiclePawnID()
    {
        // In team games no ID is assigned here.
        if (!FGlobalMiscData.Instance.IsTeamGame())
        {
            // 这个值在游戏体系时，不用考虑消耗问题
            if (FPlayerPawn.s_PlayerPawnSeq >= 9999)
            {
                // For example, at 9999 the vehicle gets 8000 and the counter moves on to 8001.
                FPlayerPawn.s_PlayerPawnSeq = PlayerPawnStartIndex;
            }

            pawnID = FPlayerPawn.s_PlayerPawnSeq++;

            FFileLogger.Log("CreatePlayerVehiclePawnID: " + pawnID + "  type: " + pawnCat.ToString());
        }
    }

    protected override void CreatePawnID()
    {
        
    }

	private void InitWeapon()
	{
        if (vehicleData == null)
        {
            return;
        }

        if (weaponManager == null)
		{
			FDebug.LogError("FPlayerVehicle weaponManager == null");
			return;
		}

        this.CreateNpcWeapons();

		// Both weapon slots are indexed below, so with fewer than two guns setup stops after
		// logging.
		if(weaponManager.guns.GetLength(0) <2)
		{
			FDebug.LogError("FPlayerVehicle weaponManager.guns.GetLength(0) < 2");
			return;
		}

		weaponManager.SwitchWeapon(0, true, false, false);

		FWeapon machineGun = weaponManager.guns[0].gun;
		if(machineGun != null)
		{
			ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(machineGun.weaponResId);
			if(resWeaponType != null)
			{
				// The refine level is read from the fixed index 8 of RefineLevels.
				int refineLevel = vehicleData.RefineLevels[EnhanceType_MachineGunAndMissileLauncher];
				machineGun.InitWeaponAttr(resWeaponType, refineLevel, null);
			}

			// These vehicle-data values overwrite whatever InitWeaponAttr set from the weapon
			// table.
			machineGun.damage = (int)vehicleData.MachineGunDamage;
			machineGun.fireRate = vehicleData.MachineGunFireRate;
			machineGun.ammoPerCharge = (int)vehicleData.MagazineCapacity;
			machineGun.reloadTime = vehicleData.ReloadSpeed;
			machineGun.critProbability = MachineGunCritRate_Factor * vehicleData.MachineGunCritRate;
			machineGun.SetWeaponPrecise(vehicleData.MachineAccuracy);

			FBlessingInfo blessInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
			if (blessInfo != null)
			{
				if (blessInfo.iType == (int)PetNattyEffectType.PNET_MachineGun_Damage)
				{
					// Blessings apply after the base stats. For example, damage 100 with a value
					// of 15 becomes 115, and an ammo count of 30 with 20 becomes 36.
					machineGun.damage *= 1.0f + (int)blessInfo.iValue / 100f;
				}
				else if (blessInfo.iType == (int)PetNattyEffectType.PNET_MachineGun_CritRate)
				{
                    // Crit adds the value as a fraction directly, so a value of 10 raises the
                    // probability by 0.1.
                    machineGun.critProbability += (int)blessInfo.iValue / 100f;
				}
				else if (blessInfo.iType == (int)PetNattyEffectType.PNET_MachineGun_AmmoCap)
				{
					machineGun.ammoPerCharge += (int)(machineGun.ammoPerCharge * ((int)blessInfo.iValue / 100f));
				}
			}

			machineGun.SwitchHand(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND, true);
		}
		else
		{
			FDebug.LogError("FPlayerVehicle machineGun == null");
		}

        FWeapon_RocketLancher rocketLancher = weaponManager.guns[1].gun as FWeapon_RocketLancher;
		if(rocketLancher != null)
		{
			rocketLancher.damage = vehicleData.RocketDamage;
			rocketLancher.ammoPerCharge = (int)vehicleData.RuningFire;
			rocketLancher.reloadTime = vehicleData.OverHeatTime;
			rocketLancher.lockSingleShot = true;
            rocketLancher.SwitchHand(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND, true);
		}
		else
		{
			FDebug.LogError("FPlayerVehicle rocketLancher == null");
		}

        // The machine gun is made current only after both weapons have been configured.
        weaponManager.currentWeapon = machineGun;
	}

	private void InitSkills()
	{
        if(vehicleData == null)
        {
            return;
        }

        ELevelType type = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID).levelType;
        List<ResSkillBase> skillList = new List<ResSkillBase>();

        // Which skill items apply depends on the type of the current level.
        List<int> skillItemResIds = StorageModule.Instance.GetSkillItems(type);
		for(int i=0; i<skillItemResIds.Count; ++i)
		{
            // Empty skill slots hold 0 and are skipped.
            if (skillItemResIds[i] == 0)
                continue;

            ResSkillBase skillConfig = FRoleManager.GetSkillByItemResId(skillItemResIds[i]);

            if (skillConfig != null)
            {
                skillList.Add(skillConfig);
            }
		}

		if(weaponManager != null)
		{
            weaponManager.InitPlayerSkill(skillList, 0, 0.0f);
            // Three skill items, matched by item resource ID, take their skillValue from vehicle
            // data instead of from their config.
            for (int i = 0; i < weaponManager.skillRoutineList.Count; i++)
            {
                FSkillRoutine skill = weaponManager.skillRoutineList[i];

                if (skill == null)
                    continue;

                //玩家载具 机枪过热
                if (skill.itemResId == ItemResId_MachineGunAntiCraze)
                {//过热时间
                    skill.skillValue = vehicleData.MachineCrazeTime;
                }
                //玩家载具 被动回复
                else if (skill.itemResId == ItemResId_ArmourRecovery)
                {//恢复量
                    skill.skillValue = vehicleData.ArmourRecovery;
                }
                //玩家载具 被动抗核恢复
                else if (skill.itemResId == ItemResId_NuclearDamage)
                {//抗核损伤
                    skill.skillValue = vehicleData.NuclearDamage;
                }
            }	
		}

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.teamateMenu != null)
        {
            // The HUD's skill panel gets the same filtered list as the weapon manager.
            FPlayerController.Instance.myHUD.teamateMenu.InitSkillPanel(skillList);
        }

        if (weaponManager != null)
        {
            FWeapon_RocketLancher pRocketLauncher = weaponManager.guns[1].gun as FWeapon_RocketLancher;
            if (pRocketLauncher != null)
            {
                // Refreshes the launcher's ammo notification once the skills are in place.
                pRocketLauncher.NotifyAmmoChanged();
            }
        }
	}

    public override int GetFinalDamage(int damage, DamageType damageType, FPawn attacker = null, float weaponSunder = 0f)
    {
        if (vehicleData == null) return 0;

        // Melee hits use ArmourStrength from the vehicle data, and every other damage type uses
        // the armorValue field set in InitProperties. This local shadows that field.
        float armorValue = (damageType == DamageType.DAMAGETYPE_MELEE)
                         ? (vehicleData.ArmourStrength)
                         : (this.armorValue);
        // For example, with armour 2500 a hit of 100 becomes 10000 / 12500 × 100 = 80. The result
        // is truncated to an int and raised to 1 if lower.
        damage = (int)(AttrCalcBasic / (AttrCalcBasic + armorValue) * damage);
        if (damage < 1)
        {
            damage = 1;
        }
        return damage;
    }

    public override bool IsHummanControlled()
    {
        return true;
    }

	public int GetRocketDamageRange()
	{
		if(vehicleData != null)
		{
			return vehicleData.RocketRange;
		}
		return 0;
	}

	public override void OnPostCalcCamera()
	{
		base.OnPostCalcCamera();
		
		if(yawRotationGameObject == null || pitchRotationGameObject == null)
		{
			return;
		}
		
		// Yaw follows the camera's world yaw while keeping the part's own x and z. Pitch copies
		// the camera's x angle into the pitch part's local angles.
		Vector3 camAngles = Camera.main.transform.eulerAngles;
		
		Vector3 yawAngles = yawRotationGameObject.transform.eulerAngles;
		Vector3 pitchAngles = pitchRotationGameObject.transform.localEulerAngles;
		
		yawRotationGameObject.transform.eulerAngles = new Vector3(yawAngles.x, camAngles.y, yawAngles.z);
		pitchRotationGameObject.transform.localEulerAngles = new Vector3(camAngles.x, pitchAngles.y, pitchAngles.z);
	}

	/// <summary>
	/// Left empty and without a base call, because the turret is aimed in OnPostCalcCamera.
	/// </summary>
	protected override void UpdateTurretDirection()
	{
	}

	public override int GetResId()
	{
		if(vehicleData != null)
		{
			return vehicleData.ResId;
		}
		else
		{
			FDebug.LogError("GetResId failed, vehicle=" + this);
		}
		// Returns 0 when there is no vehicle data, after logging.
		return 0;
	}
}
