/// <summary>What a vehicle blessing raises.</summary>
public enum PetNattyEffectType
{
    PNET_Vehicle_HPLimit = 1,
    PNET_MachineGun_Damage = 2,
    PNET_MachineGun_CritRate = 3,
    PNET_MachineGun_AmmoCap = 4,
}
