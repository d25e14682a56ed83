/*
 * Serializes a flat record: a signed byte, an int, two NUL-terminated byte strings, and two ints
 * that exist only from version 445. Each string goes out as a 4-byte length, then its bytes, then
 * a terminating zero. The length counts the terminator and is filled in after the bytes are
 * written. Unpacking checks each received length against the bytes left, the 256-byte limit, and
 * the position of the terminator before it accepts a string. For the two versioned ints, fields
 * absent at the effective cutVer are left off the wire on pack and reset to 0 on unpack.
 */
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace protocol
{
public class CSUsrSpecialVersionRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public sbyte chNeedUpdate;
	public int iNewVersion;	//new version
	/// <summary>
	/// Both string fields start as 256-byte arrays. Unpack replaces one only when the incoming
	/// length exceeds its current size, up to LENGTH_szUrl or LENGTH_szVersionDesc.
	/// </summary>
	public byte[] szUrl = new byte[256];
	public byte[] szVersionDesc = new byte[256];	//each update desc
	public int iUpdateNetType;
	public int iUpdateNetLag;

	public static readonly uint BASEVERSION = (1);
	public static readonly uint CURRVERSION = (445);
	/// <summary>
	/// Both trailing ints share version 445, which equals CURRVERSION, so they appear together or
	/// not at all.
	/// </summary>
	public static readonly uint VERSION_iUpdateNetType = (445);
	public static readonly uint VERSION_iUpdateNetLag = (445);
	public static readonly uint LENGTH_szUrl = ((uint)256);
	public static readonly uint LENGTH_szVersionDesc = ((uint)256);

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

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt8(chNeedUpdate);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32(iNewVersion);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		{
			// The slot for the length prefix is reserved before the string is written. Its value
			// is the distance from iStrPos to the end, terminator included. For "abc" that is 3
			// bytes plus the zero, so the prefix becomes 4.
			int iStrLenPos = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(uint));
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			uint iStrPos = (uint)(destBuf.getUsedSize());
			{
				uint iActualLength = (uint)TdrTypeUtil.cstrlen(szUrl);
				// The limit is ">=" because the terminator must also fit in 256 bytes. 255
				// characters give a length of 256 and pass, while 256 characters fail.
				if (iActualLength >= (long)((ulong)256))
				{
					return ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				iRet = destBuf.writeCString(szUrl, (int)iActualLength);
				if (ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
					iRet = destBuf.writeUInt8((byte)(0));
				if (ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			// writeUInt32 with a position argument fills the slot reserved earlier and does not
			// append.
			uint iStrLen = (uint)(destBuf.getUsedSize() - iStrPos);
			iRet = destBuf.writeUInt32(iStrLen, iStrLenPos);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		{
			int iStrLenPos = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(uint));
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			uint iStrPos = (uint)(destBuf.getUsedSize());
			{
				uint iActualLength = (uint)TdrTypeUtil.cstrlen(szVersionDesc);
				if (iActualLength >= (long)((ulong)256))
				{
					return ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				iRet = destBuf.writeCString(szVersionDesc, (int)iActualLength);
				if (ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
					iRet = destBuf.writeUInt8((byte)(0));
				if (ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			uint iStrLen = (uint)(destBuf.getUsedSize() - iStrPos);
			iRet = destBuf.writeUInt32(iStrLen, iStrLenPos);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// cutVer 0 maps to 445, so a default pack includes both ints. cutVer 100 leaves both out.
		if (VERSION_iUpdateNetType <= cutVer)
		{
			iRet = destBuf.writeInt32(iUpdateNetType);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iUpdateNetLag <= cutVer)
		{
			iRet = destBuf.writeInt32(iUpdateNetLag);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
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

		iRet = srcBuf.readInt8(ref chNeedUpdate);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iNewVersion);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		{
			uint iSize = 0;
			// The length is checked against the bytes still unread before the array is resized or
			// read into.
			iRet = srcBuf.readUInt32(ref iSize);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			else if (iSize > srcBuf.getLeftSize())
			{
				return ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			else if (iSize > szUrl.GetLength(0))
			{
				// An array that is already long enough is reused as it is. Only a longer incoming
				// string forces a new array of exactly iSize bytes.
				if (iSize <= (long)((ulong)LENGTH_szUrl))
				{
					szUrl = new byte[iSize];
				}
				else
				{
					return ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// Every string carries at least its terminator, so a length of 0 is rejected.
			if (1 > iSize)
			{
				return ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			iRet = srcBuf.readCString(ref szUrl, (int)iSize);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Two checks apply. The last received byte must be zero, and cstrlen plus one must
			// equal iSize. For iSize 4 with bytes "ab", 0, 0, cstrlen gives 2, so 3 does not equal
			// 4 and the string is rejected.
			if(szUrl[iSize-1] != 0)
			{
				return ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int iActualLength = TdrTypeUtil.cstrlen(szUrl) + 1;
			if (iSize != iActualLength)
			{
				return ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		{
			uint iSize = 0;
			iRet = srcBuf.readUInt32(ref iSize);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			else if (iSize > srcBuf.getLeftSize())
			{
				return ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			else if (iSize > szVersionDesc.GetLength(0))
			{
				if (iSize <= (long)((ulong)LENGTH_szVersionDesc))
				{
					szVersionDesc = new byte[iSize];
				}
				else
				{
					return ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > iSize)
			{
				return ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			iRet = srcBuf.readCString(ref szVersionDesc, (int)iSize);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if(szVersionDesc[iSize-1] != 0)
			{
				return ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int iActualLength = TdrTypeUtil.cstrlen(szVersionDesc) + 1;
			if (iSize != iActualLength)
			{
				return ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		// When the version leaves this field out, it is set to 0 so a value from an earlier unpack
		// does not remain.
		if (VERSION_iUpdateNetType <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iUpdateNetType);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			iUpdateNetType = (0);
		}
		if (VERSION_iUpdateNetLag <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iUpdateNetLag);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			iUpdateNetLag = (0);
		}
		return iRet;
	}
}
}
