/*
 * Converts a record of a 64-bit time value, a signed byte and a zero-terminated byte string to and
 * from a binary stream, in that fixed order. The byte-array overloads check the caller's array,
 * wrap it in a write or read buffer and hand off to the buffer overloads, which handle each field
 * and stop at the first error code. The string goes out as a 4-byte length prefix, then its bytes
 * and a terminating zero. Unpack checks that prefix against the unread input, the array capacity
 * and where the terminator actually falls.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class GuildLogNode : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public GuildLogNode ()
	{
		// The full 32-byte capacity is allocated up front, so unpack can reuse the array for any
		// prefix up to 32 without allocating.
		szName = new byte[32];
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szName = 32;
	public ulong ullTime;
	public sbyte chType;
	public byte[] szName;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref hostBuf, cutVer);

		if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize are reassigned from the write buffer only after a successful
			// pack; a failed pack leaves usedSize as the caller passed it.
			buffer = hostBuf.getBeginPtr();
			usedSize = hostBuf.getUsedSize();
		}
		return terr;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


		// A cutVer of 0, or one above CURRVERSION, selects the newest layout.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeUInt64( ullTime);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = destBuf.writeInt8( chType);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The prefix slot is reserved first and its offset kept, because the length is known only
		// after the string bytes are written.
		int szNameOldPos = destBuf.getUsedSize();
		terr = destBuf.reserve( 4);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		int szNameUsedSize = destBuf.getUsedSize();
		{
			int szNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
			// Up to 31 characters plus the terminator fit the 32-byte limit that unpack enforces.
			if (szNameLen >= 32)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			terr = destBuf.writeCString(szName, szNameLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeUInt8(( byte)(0));
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		int szNameLenNow = destBuf.getUsedSize();
		// The prefix counts the terminator. For "Bob" it is 3 + 1 = 4, so with the 8-byte time and
		// the 1-byte type the record takes 8 + 1 + 4 + 4 = 17 bytes.
		int szNameLen2 = szNameLenNow - szNameUsedSize;
		terr = destBuf.writeUInt32( (uint)szNameLen2, szNameOldPos);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}


	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref hostBuf, cutVer);

		// usedSize is assigned whether or not unpack succeeded.
		usedSize = hostBuf.getUsedSize();
		return terr;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt64( ref ullTime);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = srcBuf.readInt8( ref chType);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		uint szNameLen = 0;
		terr = srcBuf.readUInt32( ref szNameLen);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The prefix must fit in the unread input and be no more than LENGTH_szName. A shorter
		// array is replaced by one of exactly the prefix length, and a longer one is reused.
		if (szNameLen > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (szNameLen > szName.GetLength(0))
		{
			if (szNameLen <= LENGTH_szName)
			szName = new byte[szNameLen];
			else
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// A zero prefix is rejected, because even an empty string carries its terminator.
		if ( 1 > szNameLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref szName, (int)szNameLen);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The last byte read must be zero and no earlier zero may occur. For example, prefix 4
		// with "Bo" followed by two zero bytes gives cstrlen 2 + 1 = 3 and fails as a conflict.
		if (szName[szNameLen-1] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int szNameTempLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
		if (szNameLen != szNameTempLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		return terr;
	}
}
}
