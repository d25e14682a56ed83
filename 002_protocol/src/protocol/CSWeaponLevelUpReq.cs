namespace protocol
{
	/// <summary>
	/// A weapon's level-up: the weapon and the items it eats, the fields of the quality request.
	/// </summary>
	public class CSWeaponLevelUpReq : CSWeaponPromptReq
	{
	}
}
