/*
 * Packs and unpacks a response made of an Int32 result code followed by a name. The name travels
 * as a length-prefixed, zero-terminated byte string of at most 32 bytes. Packing writes iEno,
 * reserves a four-byte slot, writes the text and a zero byte, then back-fills the slot with the
 * byte count. Unpacking reads the same items in the same order and refuses counts that overrun the
 * input, exceed 32, are zero, or disagree with the bytes read.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRoleRenameRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public static readonly UInt32 LENGTH_szName = 32;
	public Int32 iEno;
	public byte[] szName;

	public CSRoleRenameRsp()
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

		// iEno comes first on the wire, so the name's length slot starts after it.
		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The slot position is recorded before reserving so writeUInt32 can later patch the prefix
		// at that offset.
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
		// The limit is 31 text bytes because the terminator written next takes the 32nd.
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
		// Counted from just after the slot, so the prefix covers text plus terminator: a
		// five-character name gives 6.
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

		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		UInt32 cursizeSzName = 0;
		iRet = srcBuf.readUInt32(ref cursizeSzName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// A prefix larger than the remaining input is refused before any string bytes are
		// consumed.
		if (srcBuf.getLeftSize() < cursizeSzName)
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// A longer-than-current prefix grows szName only up to LENGTH_szName; anything larger
		// fails instead of allocating.
		if (this.szName.GetLength(0) < cursizeSzName)
		{
			if (LENGTH_szName >= cursizeSzName)
			this.szName = new byte[cursizeSzName];
			else
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// Zero is refused because even an empty name carries its terminator byte.
		if (1 > cursizeSzName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szName, (int)cursizeSzName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The last byte covered by the prefix must be the terminator.
		if (this.szName[cursizeSzName-1] != '\0')
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// This matches pack's rule that the prefix is cstrlen plus one, so a round trip through
		// pack and unpack gives back the same count.
		if (cursizeSzName != (TdrTypeUtil.cstrlen(this.szName) + 1))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}


		return iRet;
	}

}
}
