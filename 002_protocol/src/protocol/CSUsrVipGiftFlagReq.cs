/*
 * Holds one unsigned 64-bit field, ullGid, and converts it to and from a byte stream. The
 * byte-array overloads wrap the caller's array and hand off to the buffer overloads. Those settle
 * cutVer and then write or read the one field.
 */
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;

namespace protocol
{
public class CSUsrVipGiftFlagReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public ulong ullGid;

	public static readonly uint BASEVERSION = (1);
	public static readonly uint CURRVERSION = (1);

	//default construct
	public ErrorType construct()
	{
		ErrorType iRet = (ErrorType.TDR_NO_ERROR);
		return iRet;
	}

	//pack interface
	public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		ErrorType iRet = this.pack(ref destBuf, cutVer);
		// The caller's array reference and usedSize are replaced only on success. A failed pack
		// leaves both as they were.
		if (ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	//pack interface
	public ErrorType pack(ref  TdrWriteBuf destBuf, uint cutVer)
	{
		ErrorType iRet = ErrorType.TDR_NO_ERROR;

		// BASEVERSION and CURRVERSION are both 1, so a cutVer of 0 or 9 is treated as 1 and the
		// single field is always included.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt64(ullGid);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	//unpack interface
	public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		// usedSize is assigned even when unpack returns an error.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	//unpack interface
	public ErrorType unpack(ref  TdrReadBuf srcBuf, uint cutVer)
	{
		ErrorType iRet = ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt64(ref ullGid);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
