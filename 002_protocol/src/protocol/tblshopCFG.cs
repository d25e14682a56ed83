/*
 * Converts shop and activity configuration records to and from a binary wire format using the
 * tsf4g TDR buffer classes. Each record type has an array-based pack and unpack. These check the
 * caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to a buffer-based
 * overload. That overload handles fields strictly in declaration order and stops at the first
 * error code. Strings travel as a four-byte length, which counts a trailing zero byte, followed by
 * those bytes. A cutVer argument picks which versioned fields are present, so writer and reader
 * must agree on it; ActivityArgInfo embeds up to five ActivityItemInfo records and moves them
 * through the same buffer.
 */
using System;
namespace protocol
{
/// <summary>
/// Record with an Int32 ID, a name of at most 127 content bytes plus terminator, and an Int32 order
/// value. On the wire it is the ID, then the length-prefixed name, then the order.
/// </summary>
public class HotShopCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public HotShopCfg()
	{
		// The 128-byte array matches LENGTH_szName; pack refuses a name whose cstrlen reaches 128
		// because the terminator would then have no room.
		this.szName = new byte[128];
	}

	/// <summary>
	/// Both bounds are 1, so any cutVer (0, 1 or larger) ends up as 1 and every call uses the same
	/// layout.
	/// </summary>
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public static readonly UInt32 LENGTH_szName = 128;
	/// <summary>
	/// Does no setup and always reports TDR_NO_ERROR; the constructor has already allocated the
	/// name array.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty buffer and a size larger than the array, then packs through a
	/// TdrWriteBuf limited to size bytes. buffer and usedSize are assigned only on success, so
	/// after a failure the caller's usedSize is left as it was.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer);
		if(iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// Writes fields in declaration order and returns at the first failing write, so a failure can
	/// leave a partial record in destBuf.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means the latest layout, and a request newer than this type knows is
		// clamped down to CURRVERSION.
		if(0 == cutVer || HotShopCfg.CURRVERSION < cutVer)
		{
			cutVer = HotShopCfg.CURRVERSION;
		}

		if(HotShopCfg.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// Reserves four bytes for the name's length prefix. posiBegin records where that slot lies
		// and posiBegin1 where the string bytes begin, so the length can be back-filled once the
		// bytes are written.
		int posiBegin = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int posiBegin1 = destBuf.getUsedSize();
		// The name is measured with cstrlen; 128 or more is refused because the array has room for
		// at most 127 content bytes plus the terminator.
		int usedSizeTemp = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName);
		if(usedSizeTemp >= 128)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(this.szName, usedSizeTemp);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// writeCString is passed only the content length, so this explicit zero supplies the
		// terminator that unpack requires as the last counted byte.
		iRet = destBuf.writeUInt8(0);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The prefix counts content plus terminator: for the name "abc" it is 3 + 1 = 4, and the
		// whole record is 4 (ID) + 4 (prefix) + 4 (string) + 4 (order) = 16 bytes.
		int usedSize = destBuf.getUsedSize() - posiBegin1;
		iRet = destBuf.writeUInt32((UInt32)usedSize, posiBegin);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iOrder);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	/// <summary>
	/// Checks the buffer as pack does, then reads through a TdrReadBuf over the first size bytes.
	/// usedSize is assigned even when unpacking fails, reporting how far the read got.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads fields in the order pack wrote them and overwrites this object as it goes, so a failed
	/// read can leave earlier fields updated and later ones unchanged.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || HotShopCfg.CURRVERSION < cutVer)
		{
			cutVer = HotShopCfg.CURRVERSION;
		}

		if(HotShopCfg.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref this.iID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		UInt32 usedBuffSzName = 0;
		iRet = srcBuf.readUInt32(ref usedBuffSzName);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The declared string length must fit in what remains of the buffer before any bytes are
		// copied.
		if ((int)usedBuffSzName > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// Grows szName only when the declared length exceeds the current array, and then only up
		// to LENGTH_szName; a larger declared length fails with TDR_ERR_STR_LEN_TOO_BIG. With the
		// constructor's 128-byte array, growth happens only if a caller has stored a shorter array
		// here.
		if ((int)usedBuffSzName > this.szName.GetLength(0))
		{
			if (usedBuffSzName <= HotShopCfg.LENGTH_szName)
			{
				this.szName = new byte[usedBuffSzName];
			}
			else
			{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A prefix of 0 cannot hold even the terminator, so it is refused. The check can follow
		// the resize because a zero prefix never triggers growth.
		if (1 > usedBuffSzName)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szName, (int)usedBuffSzName);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The last counted byte must be the zero terminator that pack writes.
		if (this.szName[(int)(usedBuffSzName - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// cstrlen plus one must equal the prefix, which rules out an earlier zero byte. A prefix
		// of 4 carrying "ab" and two zeros passes the previous test but gives 2 + 1 = 3 and fails
		// here.
		int usedSzName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName) + 1;
		if (usedBuffSzName != usedSzName)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		iRet = srcBuf.readInt32( ref this.iOrder);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public Int32 iID;
	/// <summary>
	/// Zero-terminated name bytes; pack sends the part that cstrlen measures, followed by one zero
	/// byte, regardless of how long the array is.
	/// </summary>
	public byte[] szName;
	public Int32 iOrder;
}
/// <summary>
/// Record with four Int32 values, two strings, two UInt32 values, four signed single-byte levels
/// and a message string. The level bytes and the message exist on the wire only from certain
/// versions on.
/// </summary>
public class ShopTipsCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public ShopTipsCfg()
	{
		// Array sizes match the LENGTH_ constants, so the strings can carry at most 31, 31 and 63
		// content bytes.
		this.szStrTimeStart = new byte[32];
		this.szStrTimeEnd = new byte[32];
		this.szMsg = new byte[64];
	}

	public static readonly UInt32 BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION 535 is the newest layout, and each VERSION_ constant is the lowest cutVer at
	/// which its field is written or read.
	/// </summary>
	public static readonly UInt32 CURRVERSION = 535;
	public static readonly UInt32 VERSION_chVisableMinLevel = 504;
	public static readonly UInt32 VERSION_chVisableMaxLevel = 504;
	public static readonly UInt32 VERSION_chVisableMinVIPLevel = 504;
	public static readonly UInt32 VERSION_chVisableMaxVIPLevel = 504;
	public static readonly UInt32 VERSION_szMsg = 535;
	public static readonly UInt32 LENGTH_szStrTimeStart = 32;
	public static readonly UInt32 LENGTH_szStrTimeEnd = 32;
	public static readonly UInt32 LENGTH_szMsg = 64;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Same buffer checks and success-only assignment of buffer and usedSize as the other
	/// array-based pack methods.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer);
		if(iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// At cutVer 535 the layout is 16 bytes of Int32 fields, two length-prefixed strings, 8 bytes
	/// of UInt32 values, four level bytes and a length-prefixed message. With all strings empty
	/// that totals 16 + 5 + 5 + 8 + 4 + 5 = 43 bytes.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ShopTipsCfg.CURRVERSION < cutVer)
		{
			cutVer = ShopTipsCfg.CURRVERSION;
		}

		if(ShopTipsCfg.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iType);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iShopItemID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iParam);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// Each string uses the reserve-then-back-fill pattern. posiBegin/posiBegin1 belong to the
		// first string and posiBegin2/posiBegin3 to the second, and each pair must stay matched to
		// its own string.
		int posiBegin = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int posiBegin1 = destBuf.getUsedSize();
		int usedSizeTemp = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szStrTimeStart);
		// 31 content bytes is the limit for this 32-byte field.
		if(usedSizeTemp >= 32)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(this.szStrTimeStart, usedSizeTemp);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int usedSize = destBuf.getUsedSize() - posiBegin1;
		iRet = destBuf.writeUInt32((UInt32)usedSize, posiBegin);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int posiBegin2 = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int posiBegin3 = destBuf.getUsedSize();
		int usedSizeTemp1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szStrTimeEnd);
		if(usedSizeTemp1 >= 32)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(this.szStrTimeEnd, usedSizeTemp1);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int usedSize1 = destBuf.getUsedSize() - posiBegin3;
		iRet = destBuf.writeUInt32((UInt32)usedSize1, posiBegin2);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// The two UInt32 values come after both strings, so a reader must consume the strings
		// first to reach them.
		iRet = destBuf.writeUInt32(this.dwTimeStart);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(this.dwTimeEnd);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// Level bytes are written only when cutVer is at least 504. A cutVer of 520 writes all
		// four and omits szMsg, while a cutVer of 300 writes none of them.
		if (ShopTipsCfg.VERSION_chVisableMinLevel <= cutVer)
		{
			iRet = destBuf.writeInt8(this.chVisableMinLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		if (ShopTipsCfg.VERSION_chVisableMaxLevel <= cutVer)
		{
			iRet = destBuf.writeInt8(this.chVisableMaxLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		if (ShopTipsCfg.VERSION_chVisableMinVIPLevel <= cutVer)
		{
			iRet = destBuf.writeInt8(this.chVisableMinVIPLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		if (ShopTipsCfg.VERSION_chVisableMaxVIPLevel <= cutVer)
		{
			iRet = destBuf.writeInt8(this.chVisableMaxVIPLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		// szMsg needs cutVer 535, which equals CURRVERSION, so a cutVer of 0 includes it.
		if (ShopTipsCfg.VERSION_szMsg <= cutVer)
		{
		int posiBegin4 = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int posiBegin5 = destBuf.getUsedSize();
		int usedSizeTemp2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szMsg);
		// 63 content bytes is the limit for this 64-byte message field.
		if(usedSizeTemp2 >= 64)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(this.szMsg, usedSizeTemp2);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int usedSize2 = destBuf.getUsedSize() - posiBegin5;
		iRet = destBuf.writeUInt32((UInt32)usedSize2, posiBegin4);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads the layout that pack produced for the same cutVer. Given a larger cutVer than the
	/// writer used, it would expect level bytes and a message that were never written.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ShopTipsCfg.CURRVERSION < cutVer)
		{
			cutVer = ShopTipsCfg.CURRVERSION;
		}

		if(ShopTipsCfg.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref this.iID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iType);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iShopItemID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iParam);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		UInt32 usedBuffSzStrTimeStart = 0;
		iRet = srcBuf.readUInt32(ref usedBuffSzStrTimeStart);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Same checks as for HotShopCfg's name: the bytes must remain in the buffer, the array
		// grows only up to LENGTH_szStrTimeStart, the prefix must be nonzero, the terminator must
		// come last, and no zero byte may appear earlier.
		if ((int)usedBuffSzStrTimeStart > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)usedBuffSzStrTimeStart > this.szStrTimeStart.GetLength(0))
		{
			if (usedBuffSzStrTimeStart <= ShopTipsCfg.LENGTH_szStrTimeStart)
			{
				this.szStrTimeStart = new byte[usedBuffSzStrTimeStart];
			}
			else
			{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > usedBuffSzStrTimeStart)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szStrTimeStart, (int)usedBuffSzStrTimeStart);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (this.szStrTimeStart[(int)(usedBuffSzStrTimeStart - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int usedSzStrTimeStart = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szStrTimeStart) + 1;
		if (usedBuffSzStrTimeStart != usedSzStrTimeStart)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// The second string follows immediately after the first one's bytes and is checked by the
		// same rules against LENGTH_szStrTimeEnd.
		UInt32 usedBuffSzStrTimeEnd = 0;
		iRet = srcBuf.readUInt32(ref usedBuffSzStrTimeEnd);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if ((int)usedBuffSzStrTimeEnd > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)usedBuffSzStrTimeEnd > this.szStrTimeEnd.GetLength(0))
		{
			if (usedBuffSzStrTimeEnd <= ShopTipsCfg.LENGTH_szStrTimeEnd)
			{
				this.szStrTimeEnd = new byte[usedBuffSzStrTimeEnd];
			}
			else
			{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > usedBuffSzStrTimeEnd)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szStrTimeEnd, (int)usedBuffSzStrTimeEnd);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (this.szStrTimeEnd[(int)(usedBuffSzStrTimeEnd - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int usedSzStrTimeEnd = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szStrTimeEnd) + 1;
		if (usedBuffSzStrTimeEnd != usedSzStrTimeEnd)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		iRet = srcBuf.readUInt32( ref this.dwTimeStart);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32( ref this.dwTimeEnd);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// When this cutVer leaves the level bytes out, they are reset to 0 rather than keeping
		// values from an earlier unpack.
		if (ShopTipsCfg.VERSION_chVisableMinLevel <= cutVer)
		{
			iRet = srcBuf.readInt8( ref this.chVisableMinLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else {
			this.chVisableMinLevel = 0;
		}

		if (ShopTipsCfg.VERSION_chVisableMaxLevel <= cutVer)
		{
			iRet = srcBuf.readInt8( ref this.chVisableMaxLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else {
			this.chVisableMaxLevel = 0;
		}

		if (ShopTipsCfg.VERSION_chVisableMinVIPLevel <= cutVer)
		{
			iRet = srcBuf.readInt8( ref this.chVisableMinVIPLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else {
			this.chVisableMinVIPLevel = 0;
		}

		if (ShopTipsCfg.VERSION_chVisableMaxVIPLevel <= cutVer)
		{
			iRet = srcBuf.readInt8( ref this.chVisableMaxVIPLevel);
			if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else {
			this.chVisableMaxVIPLevel = 0;
		}

		// Unlike the level bytes, szMsg is not cleared when the version leaves it out, so an
		// object reused across unpacks keeps its previous message.
		if (ShopTipsCfg.VERSION_szMsg <= cutVer)
		{
		UInt32 usedBuffSzMsg = 0;
		iRet = srcBuf.readUInt32(ref usedBuffSzMsg);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if ((int)usedBuffSzMsg > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)usedBuffSzMsg > this.szMsg.GetLength(0))
		{
			if (usedBuffSzMsg <= ShopTipsCfg.LENGTH_szMsg)
			{
				this.szMsg = new byte[usedBuffSzMsg];
			}
			else
			{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > usedBuffSzMsg)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szMsg, (int)usedBuffSzMsg);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (this.szMsg[(int)(usedBuffSzMsg - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int usedSzMsg = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szMsg) + 1;
		if (usedBuffSzMsg != usedSzMsg)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		}

		return iRet;
	}

	public Int32 iID;
	public Int32 iType;
	public Int32 iShopItemID;
	public Int32 iParam;
	public byte[] szStrTimeStart;
	public byte[] szStrTimeEnd;
	public UInt32 dwTimeStart;
	public UInt32 dwTimeEnd;
	public SByte chVisableMinLevel;
	public SByte chVisableMaxLevel;
	public SByte chVisableMinVIPLevel;
	public SByte chVisableMaxVIPLevel;
	public byte[] szMsg;
}
/// <summary>
/// Fixed 16-byte record of four Int32 values with no versioned fields; it is the element type of
/// ActivityArgInfo's item list.
/// </summary>
public class ActivityItemInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public ActivityItemInfo()
	{
	}

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer);
		if(iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// Writes iItemID, iItemQuality, iItemLevel and iItemNum in that order. ActivityArgInfo passes
	/// its own cutVer through, and that value clamps to 1 here either way.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ActivityItemInfo.CURRVERSION < cutVer)
		{
			cutVer = ActivityItemInfo.CURRVERSION;
		}

		if(ActivityItemInfo.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iItemID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iItemQuality);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iItemLevel);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iItemNum);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads the four values in the same order, consuming 16 bytes when every read succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ActivityItemInfo.CURRVERSION < cutVer)
		{
			cutVer = ActivityItemInfo.CURRVERSION;
		}

		if(ActivityItemInfo.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref this.iItemID);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iItemQuality);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iItemLevel);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iItemNum);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public Int32 iItemID;
	public Int32 iItemQuality;
	public Int32 iItemLevel;
	public Int32 iItemNum;
}
/// <summary>
/// Six Int32 values, an item count, and up to five ActivityItemInfo entries, of which only the
/// first iItemListCount are written or read.
/// </summary>
public class ActivityArgInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public ActivityArgInfo()
	{
		// Preallocates all five entries, so a caller can fill items and set iItemListCount up to 5
		// without allocating.
		this.astItemList = new ActivityItemInfo[5];
		for( int i=0;i<5; ++i)
		{
			this.astItemList[i] = new ActivityItemInfo();
		}
	}

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer);
		if(iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// Layout is seven Int32 values followed by iItemListCount items of 16 bytes each, so a count
	/// of 3 gives 28 + 48 = 76 bytes.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ActivityArgInfo.CURRVERSION < cutVer)
		{
			cutVer = ActivityArgInfo.CURRVERSION;
		}

		if(ActivityArgInfo.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iCon1);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iCon2);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iDiamond);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iMoney);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iPhysical);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iScore);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// The count is written before it is range-checked, so when a check below fails the four
		// count bytes are already in destBuf.
		iRet = destBuf.writeInt32(this.iItemListCount);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The count must lie in 0..5 and the array must hold at least that many entries. If unpack
		// has shortened the array to 2 entries, packing with a count of 4 fails with
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if(0 > this.iItemListCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(5 < this.iItemListCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if(this.astItemList.Length < this.iItemListCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Each item packs into the same destBuf in index order; entries past the count are not
		// written.
		for( int i=0;i<this.iItemListCount; ++i)
		{
		iRet = this.astItemList[i].pack( ref destBuf, cutVer);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads the six values and the count, applies the same 0..5 check as pack, then rebuilds
	/// astItemList from the buffer.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if(0 == cutVer || ActivityArgInfo.CURRVERSION < cutVer)
		{
			cutVer = ActivityArgInfo.CURRVERSION;
		}

		if(ActivityArgInfo.BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32( ref this.iCon1);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iCon2);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iDiamond);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iMoney);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iPhysical);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref this.iScore);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iItemListCount);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if(0 > this.iItemListCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(5 < this.iItemListCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Reallocates the array to exactly the read count with fresh items. Afterward
		// astItemList.Length equals iItemListCount and the earlier items, including the
		// constructor's five, are discarded; a count of 0 leaves an empty array.
		this.astItemList = new ActivityItemInfo[this.iItemListCount];
		for( int i=0;i<this.iItemListCount; ++i)
		{
			this.astItemList[i] = new ActivityItemInfo();
		}

		// Items are read back in order from the same srcBuf. A failure partway through leaves the
		// later entries as freshly constructed defaults.
		for( int i=0;i<this.iItemListCount; ++i)
		{
		iRet = this.astItemList[i].unpack( ref srcBuf, cutVer);
		if(iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		}

		return iRet;
	}

	public Int32 iCon1;
	public Int32 iCon2;
	public Int32 iDiamond;
	public Int32 iMoney;
	public Int32 iPhysical;
	public Int32 iScore;
	/// <summary>
	/// Number of meaningful entries in astItemList; it must be between 0 and 5, and no larger than
	/// the array's length when packing.
	/// </summary>
	public Int32 iItemListCount;
	public ActivityItemInfo[] astItemList;
}
}
