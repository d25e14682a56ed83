/*
 * Packs and unpacks a request carrying one name as a length-prefixed, zero-terminated byte string
 * of at most 32 bytes including the terminator. pack reserves a four-byte length slot, writes the
 * text and a zero byte, then fills the slot with the count just written. unpack reads that count,
 * checks it against the remaining input and the 32-byte limit, and verifies the terminator. The
 * constructor's 32-byte array is the default capacity, which unpack may grow up to LENGTH_szName
 * but never past it.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRoleRenameReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public static readonly UInt32 LENGTH_szName = 32;
	public byte[] szName;

	public CSRoleRenameReq()
	{
		szName = new byte[32];
	}

	public TdrError.ErrorType construct ()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}


	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Offset of the length slot, kept so the prefix can be written back once the string's size
		// is known.
		int refivSzName;
		refivSzName = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int refoffSzName;
		refoffSzName = destBuf.getUsedSize();
		Int32 refivszName;
		refivszName = TdrTypeUtil.cstrlen(szName);
		// At most 31 text bytes are allowed, leaving room for the zero byte written below, so the
		// prefix never exceeds 32.
		if (32 <= refivszName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szName, refivszName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int inSzName;
		// Example: for a three-character name, three bytes plus the zero give a prefix of 4,
		// written into the reserved slot.
		inSzName = destBuf.getUsedSize() - refoffSzName;
		iRet = destBuf.writeUInt32((UInt32)inSzName, refivSzName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrReadBuf srcBuf= new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		UInt32 cursizeSzName = 0;
		iRet = srcBuf.readUInt32(ref cursizeSzName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Rejecting a prefix larger than the bytes left stops the read before it runs past the
		// input.
		if (srcBuf.getLeftSize() < cursizeSzName)
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is only grown, never shrunk; a prefix above 32 is refused even if enough input
		// remains.
		if (this.szName.GetLength(0) < cursizeSzName)
		{
			if (LENGTH_szName >= cursizeSzName)
			this.szName = new byte[cursizeSzName];
			else
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// A prefix of 0 is refused because at least the terminator byte must be present.
		if (1 > cursizeSzName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szName, (int)cursizeSzName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (this.szName[cursizeSzName-1] != '\0')
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// The prefix must equal cstrlen of the read bytes plus one, the same relation pack uses
		// when writing, so input whose count disagrees with its content is refused.
		if (cursizeSzName != (TdrTypeUtil.cstrlen(this.szName) + 1))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}


		return iRet;
	}

}
}
