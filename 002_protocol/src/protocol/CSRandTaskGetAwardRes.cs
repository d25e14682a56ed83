/*
 * Serializes a reply made of an int iRetCode followed by a nested OneRandTaskNotiy, whose own pack
 * and unpack write or read its bytes in the same buffer. The byte-array overloads check and wrap
 * the caller's array and call the buffer overloads. Those normalize cutVer once and pass it down
 * to the nested record. Errors from the nested record are returned unchanged.
 */
namespace protocol
{
/*
struct CSRandTaskGetAwardRes
{
	int iRetCode;
	OneRandTaskNotiy stGetAwardOneRes;
};
*/
public class CSRandTaskGetAwardRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int iRetCode;
	public OneRandTaskNotiy stGetAwardOneRes;


	public CSRandTaskGetAwardRes ()
	{
		// Created here because pack and unpack call into stGetAwardOneRes without a null check;
		// setting it to null would make both throw.
		stGetAwardOneRes = new OneRandTaskNotiy();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 590;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		

		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;

	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// CURRVERSION is 590 here, so cutVer 0 or 700 becomes 590 and cutVer 300 stays 300; the
		// result, always between 1 and 590, is what the nested record receives.
		if (cutVer == 0 || CURRVERSION < cutVer)  {
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(iRetCode);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		ret = stGetAwardOneRes.pack(ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is taken from srcBuf whether or not unpack succeeded.
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
		if (cutVer == 0 || CURRVERSION < cutVer)  {
			cutVer = CURRVERSION;
		}
			
		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
		ret = srcBuf.readInt32(ref iRetCode);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		// The nested record reads from where iRetCode ended, so this order must match pack.
		ret = stGetAwardOneRes.unpack(ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		return ret;
	}
}

}
