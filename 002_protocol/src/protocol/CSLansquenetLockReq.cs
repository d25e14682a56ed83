namespace protocol
{
	/// <summary>
	/// A mercenary's lock or unlock: the client sends the weapon lock's record under these ids
	/// (FBusinessMgr.LockReq), the mercenary's id and the password.
	/// </summary>
	public class CSLansquenetLockReq : CSWeaponLockReq
	{
	}
}
