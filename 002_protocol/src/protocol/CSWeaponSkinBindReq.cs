namespace protocol
{
	/// <summary>
	/// Binds a skin to a weapon: iTarget is the skin's instance, iWeaponId the weapon (0 takes the skin off).
	/// </summary>
	public class CSWeaponSkinBindReq : CSEquipWeaponsLansquenetReq
	{
	}
}
