namespace protocol
{
	/// <summary>
	/// The skin bind's answer: iTarget is the skin's instance, iWeaponId1 the weapon that now shows it.
	/// </summary>
	public class CSWeaponSkinBindRsp : CSEquipWeaponsLansquenetRsp
	{
	}
}
