/*
 * Encodes and decodes a request carrying ullFriendId, iType and chSource in TDR form, where
 * chSource exists only from version 375. The byte-array overloads validate the caller's array and
 * delegate to the buffer overloads. The buffer overloads clamp cutVer and then write or read the
 * fields in declaration order, gating the last one on the version. pack and unpack must stay in
 * matching order and use matching version checks, or the two sides will misread each other's
 * bytes.
 */
namespace protocol
{
public class CSMatchInviteReq:tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{
	public ulong ullFriendId;
	public int iType;
	public sbyte chSource;
	public CSMatchInviteReq(){
	}
	public static readonly  uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION equals the highest field version. A later field would need it raised as well,
	/// because cutVer is clamped to CURRVERSION and a larger field version could never be reached.
	/// </summary>
	public static readonly  uint CURRVERSION = 375;
	public static readonly  uint VERSION_chSource = 375;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
	{
		if( null == buffer || 0 == buffer.GetLength(0)  || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		// Null or empty arrays and a size beyond the array length are rejected above, so the write
		// buffer only ever wraps a valid range.
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer) ;
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// Example: cutVer 0 or 900 becomes 375 and includes chSource, while cutVer 374 stays 374
		// and leaves it out.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt64(ullFriendId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32(iType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// At cutVer 375 or higher the message is 8 + 4 + 1 = 13 bytes; below that it stops after
		// iType at 12 bytes.
		if (VERSION_chSource <= cutVer)
		{
			iRet = destBuf.writeInt8(chSource);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
	{
		if( null == buffer || 0 == buffer.GetLength(0)  || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer) ;
		// usedSize is assigned even on failure, reporting the bytes consumed before the error.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readUInt64(ref ullFriendId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (VERSION_chSource <= cutVer)
		{
			iRet = srcBuf.readInt8(ref chSource);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// When the version predates the field, chSource is reset to 0 so a reused object does
			// not keep a value from an earlier unpack.
			chSource = 0;
		}
		return iRet;
	}
}
}
