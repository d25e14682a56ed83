namespace protocol
{
	/// <summary>
	/// A record the project's code reads and writes no field of: the empty CSEmptyMsg, under the name its callers use.
	/// </summary>
	public class CSChangeMainhandAndOffhandReq : CSEmptyMsg
	{
	}
}
