/*
 * Serializes a notification made of two ulong ids, the NUL-terminated string szPvpUrl and two
 * version-gated ints to and from a TDR stream. The array overloads validate the caller's array and
 * delegate to the buffer overloads, which clamp cutVer first. The string is written behind a
 * four-byte length prefix whose value is known only after the bytes are emitted. So pack reserves
 * the slot, writes the string and terminator, then fills the slot in afterwards. Unpack reads that
 * prefix and rejects any length that doesn't fit the remaining input or the 128-byte limit, or
 * that disagrees with the terminator's position.
 */
namespace protocol
{
public class CSMatchResultNotify:tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{
	public ulong ullRoomId;
	public ulong ullRoleId;
	/// <summary>
	/// Holds the string bytes with a terminating 0; unpack may replace this array when an incoming
	/// length exceeds its current size.
	/// </summary>
	public byte[] szPvpUrl;
	public int iRoomType;
	public int iMatchSubType;
	public CSMatchResultNotify(){
		// Allocated at the full limit of 128 bytes, so unpack only reallocates if the array was
		// later replaced with a shorter one.
		szPvpUrl = new byte[LENGTH_szPvpUrl];
	}
	public static readonly  uint BASEVERSION = 1;
	public static readonly  uint CURRVERSION = 620;
	public static readonly  uint VERSION_iRoomType = 409;
	public static readonly  uint VERSION_iMatchSubType = 620;
	/// <summary>
	/// Counts the terminator, so at most 127 content bytes fit.
	/// </summary>
	public static readonly  uint LENGTH_szPvpUrl = 128;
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
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt64(ullRoomId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt64(ullRoleId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Remembers where the length prefix goes, then reserves four bytes for it; the real count
		// is written there once the string's size is known.
		int iUsedSizeForszPvpUrl_SizeInfo_szPvpUrl = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The count measures from here, after the prefix, so the prefix's own four bytes are not
		// included.
		int iUsedSizeForszPvpUrl_SizeInfo = destBuf.getUsedSize();
		int szPvpUrlRealLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPvpUrl);
		// Content of 128 or more bytes is refused, leaving room for the terminator within the
		// limit.
		if (szPvpUrlRealLen >= LENGTH_szPvpUrl )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szPvpUrl,szPvpUrlRealLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Writes the terminating 0 explicitly; unpack requires it as the last counted byte.
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Example: a three-byte string plus terminator gives a count of 4, which is written back
		// into the reserved slot.
		int iCountOfszPvpUrl = destBuf.getUsedSize() - iUsedSizeForszPvpUrl_SizeInfo;
		iRet = destBuf.writeUInt32((uint)(iCountOfszPvpUrl), iUsedSizeForszPvpUrl_SizeInfo_szPvpUrl);
		if(iRet!=tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// With that string, the message is 8 + 8 + 4 + 4 = 24 bytes below version 409, 28 from 409
		// to 619, and 32 at 620 or later.
		if (VERSION_iRoomType <= cutVer)
		{
			iRet = destBuf.writeInt32(iRoomType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		if (VERSION_iMatchSubType <= cutVer)
		{
			iRet = destBuf.writeInt32(iMatchSubType);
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
		// usedSize is set whether or not unpack succeeded, marking how far reading reached.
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
		iRet = srcBuf.readUInt64(ref ullRoomId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readUInt64(ref ullRoleId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		uint szPvpUrlSize = 0;
		iRet= srcBuf.readUInt32(ref szPvpUrlSize);
		if(iRet!=tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The declared length must fit in the unread input before any allocation or copy happens.
		if (szPvpUrlSize > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// A declared length larger than the current array triggers a new array of exactly that
		// length, up to LENGTH_szPvpUrl; anything larger fails.
		if (szPvpUrlSize > szPvpUrl.GetLength(0))
		{
			if (szPvpUrlSize <= LENGTH_szPvpUrl)
			{
				szPvpUrl = new byte[szPvpUrlSize];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero length is rejected because even an empty string carries its terminator.
		if (1 > szPvpUrlSize)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szPvpUrl,(int) szPvpUrlSize);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The last counted byte must be the terminator; for example, length 4 with bytes a, b, c,
		// 0 passes.
		if (szPvpUrl[(int)(szPvpUrlSize-1)]  != 0 )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Also rejects an earlier zero: bytes a, 0, c, 0 give cstrlen 1, so 2 does not equal 4 and
		// unpack fails.
		int realszPvpUrlTdrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPvpUrl)+1;
		if (szPvpUrlSize != realszPvpUrlTdrLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		if (VERSION_iRoomType <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iRoomType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// Fields added after the version in use are zeroed so a reused object keeps no stale
			// values.
			iRoomType = 0;
		}
		if (VERSION_iMatchSubType <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iMatchSubType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			iMatchSubType = 0;
		}
		return iRet;
	}
}
}
