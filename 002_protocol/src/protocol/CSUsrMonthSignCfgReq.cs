/*
 * Holds one unsigned 64-bit field, ullRoleId, and converts it to and from a byte stream. The
 * byte-array pack and unpack wrap the caller's array in a write or read buffer and hand off to the
 * buffer-based overloads. Those overloads settle the version first and then move the single field.
 */
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace protocol
{
public class CSUsrMonthSignCfgReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public ulong ullRoleId;	//roleId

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
		// The caller's buffer reference and usedSize change only when packing succeeds; after an
		// error both keep the values they had on entry.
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

		// A cutVer of 0, or one above CURRVERSION, means the current layout. With BASEVERSION and
		// CURRVERSION both 1, cutVer 0 and cutVer 5 both become 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt64(ullRoleId);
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
		// usedSize takes the read buffer's used size whether or not unpacking succeeded.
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

		iRet = srcBuf.readUInt64(ref ullRoleId);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
