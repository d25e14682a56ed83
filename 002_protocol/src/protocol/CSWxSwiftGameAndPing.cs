/*
 * Defines six message types for a binary protocol built on the tsf4g TDR library: a request and
 * response pair whose nested data object is selected by an operation byte, a challenge-skip
 * response with a version-gated trailing field, a ping address request and response, and a weapon
 * reload report. Each type has two pack and two unpack overloads. The byte-array overloads check
 * the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads, which
 * write or read fields in declaration order. In those, cutVer of 0 or above CURRVERSION becomes
 * CURRVERSION, and a value below BASEVERSION fails. Pack and unpack must keep the same field order
 * for a round trip to work.
 */
using System.Security.Cryptography;
using tsf4g_tdr_csharp;

namespace protocol {
/// <summary>
/// Wire layout is one signed byte chOperation followed by stWxSwiftDataReq, whose packed form is
/// chosen by a selector value derived from chOperation rather than being fixed.
/// </summary>
public class CSWxSwiftGameReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
/// <summary>
/// BASEVERSION and CURRVERSION are both 1, so after normalization cutVer is always 1 here and the
/// too-small check cannot fail.
/// </summary>
public static readonly uint BASEVERSION = (uint)1;
public static readonly uint CURRVERSION = (uint)1;
public sbyte chOperation; /* 微信红包活动操作类型 0:领取红包 1:领取动态礼包 */
public CSWxSwiftDataReq stWxSwiftDataReq;

	/// <summary>
	/// The nested request is allocated up front because pack and unpack call it without a null
	/// check; setting it to null makes them throw.
	/// </summary>
	public CSWxSwiftGameReq()
	{
		stWxSwiftDataReq = new CSWxSwiftDataReq();
	}

	/// <summary>
	/// Returns success without touching any field, so fields keep whatever values they already
	/// hold.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Rejects a null or empty array and a size larger than the array. Only on success are buffer
	/// and usedSize replaced with what destBuf reports; on failure usedSize keeps its previous
	/// value.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// Example: cutVer 0 becomes 1, and cutVer 5 also becomes 1 because CURRVERSION 1 is less
		// than 5; only values within BASEVERSION..CURRVERSION pass through unchanged.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt8(chOperation);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// chOperation is widened to long and handed to the nested pack as its selector, so the
		// byte written just before and the nested layout that follows always agree.
		long CstmSelRoutStubValue2 = chOperation;

		ret = stWxSwiftDataReq.pack(CstmSelRoutStubValue2, ref destBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		return ret;
	}

	/// <summary>
	/// Unlike pack, usedSize is set even when unpacking fails, so the caller can see how many bytes
	/// were consumed before the error.
	/// </summary>
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// chOperation must be read before the nested data because its value is the selector the
		// nested unpack needs to pick the layout.
		ret = srcBuf.readInt8(ref chOperation);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		long CstmSelRoutStubValue2  = chOperation;

		// If this nested read fails, chOperation has already been overwritten while the nested
		// object may be only partly filled.
		ret = stWxSwiftDataReq.unpack(CstmSelRoutStubValue2, ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}

/// <summary>
/// Wire layout is a 32-bit iEno, then the chOperation byte, then stWxSwiftDataRsp in the form
/// selected by chOperation, the same selector scheme as the request.
/// </summary>
public class CSWxSwiftGameRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
public static readonly uint BASEVERSION = (uint)1;
public static readonly uint CURRVERSION = (uint)1;
public int iEno; /* 错误码 */
public sbyte chOperation; /* 请求类型 */
public CSWxSwiftDataRsp stWxSwiftDataRsp;

	public CSWxSwiftGameRsp()
	{
		stWxSwiftDataRsp = new CSWxSwiftDataRsp();
	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iEno);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt8(chOperation);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// Same selector rule as the request: the nested response layout is keyed by the
		// chOperation value written just above.
		long CstmSelRoutStubValue2 = chOperation;

		ret = stWxSwiftDataRsp.pack(CstmSelRoutStubValue2, ref destBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		return ret;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iEno);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt8(ref chOperation);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// The order iEno, chOperation, nested data must match pack exactly, because the selector
		// comes from the byte read just before.
		long CstmSelRoutStubValue2  = chOperation;

		ret = stWxSwiftDataRsp.unpack(CstmSelRoutStubValue2, ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}

/// <summary>
/// Wire layout is a 32-bit iENo, the nested SkipChlgData, and a trailing 32-bit
/// dwNotCarryItemsIsChoose that is present only when the effective cutVer is at least 381.
/// </summary>
public class CSSkipChlgRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
public static readonly uint BASEVERSION = (uint)1;
/// <summary>
/// CURRVERSION equals VERSION_dwNotCarryItemsIsChoose, so passing cutVer 0 normalizes to 381 and
/// includes the trailing field.
/// </summary>
public static readonly uint CURRVERSION = (uint)381;
public static readonly uint VERSION_dwNotCarryItemsIsChoose = (uint)381;
public int iENo; /* 错误码 修改成带错误码的回应包 */
public SkipChlgData stSkipChlg;
public uint dwNotCarryItemsIsChoose; /* 1 未携带道具可以选择：BUTTON_BACK_ENABLED  2如果可以返回触发技能界面：IFRAME_CLOSE_REASON_BUTTON_BACK */

	public CSSkipChlgRsp()
	{
		stSkipChlg = new SkipChlgData();
	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iENo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// The nested object gets the already normalized cutVer, so it applies its own version
		// rules with the same value.
		ret = stSkipChlg.pack(ref destBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// Example: cutVer 200 stays 200 because it lies between 1 and 381, so the trailing field
		// is omitted; cutVer 381, 0 or 500 all end up as 381 and the field is written.
		if ((uint)VERSION_dwNotCarryItemsIsChoose <= (uint)cutVer)
		{
			ret = destBuf.writeUInt32(dwNotCarryItemsIsChoose);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		return ret;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iENo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = stSkipChlg.unpack(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// A reader must use the same cutVer as the writer; otherwise four bytes are either missed
		// or read from whatever follows the message.
		if ((uint)VERSION_dwNotCarryItemsIsChoose <= (uint)cutVer)
		{
			ret = srcBuf.readUInt32(ref dwNotCarryItemsIsChoose);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			// When the older layout is read, the field is reset to 0 so a value left over from an
			// earlier unpack into this object does not survive.
			dwNotCarryItemsIsChoose = 0;
		}

		return ret;
	}
}

/// <summary>
/// BASEVERSION is 191, so an explicit cutVer from 1 to 190 fails with TDR_ERR_CUTVER_TOO_SMALL,
/// while 0 normalizes to 191 and succeeds. The body is a single reserved byte.
/// </summary>
public class CSPingAddrReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
public static readonly uint BASEVERSION = (uint)191;
public static readonly uint CURRVERSION = (uint)191;
public sbyte chReserve; /* 预留 */

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt8(chReserve);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		return ret;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt8(ref chReserve);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}

/// <summary>
/// szAddr goes on the wire as a 32-bit length prefix followed by a zero-terminated string of at
/// most 128 bytes including the terminator.
/// </summary>
public class CSPingAddrRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
public static readonly uint BASEVERSION = (uint)191;
public static readonly uint CURRVERSION = (uint)191;
public static readonly uint LENGTH_szAddr = (uint)(128);
public byte[] szAddr; /* Ping的地址 */

	public CSPingAddrRes()
	{
		// The default array is 128 bytes, matching LENGTH_szAddr, which is also the upper bound
		// unpack accepts.
		szAddr = new byte[128];
	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

{
	// Four bytes are reserved for the length prefix at offset iBegin; the length is only known
	// after the string is written, so the slot is filled in afterwards.
	int iBegin = 0;
	iBegin = destBuf.getUsedSize();
	ret = destBuf.reserve((int)( 4 ));
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}

int iSizeofRet = 0;
{
	iSizeofRet = destBuf.getUsedSize();
	// cstrlen counts bytes before the first zero; a count of 128 or more leaves no room for the
	// terminator within the 128-byte limit and is rejected.
	int rstmbuflen = TdrTypeUtil.cstrlen(szAddr);
	if (rstmbuflen >= 128)
	{
		return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	}
	ret = destBuf.writeCString(szAddr, (int)(rstmbuflen));
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}
	// An explicit terminator is written after the rstmbuflen string bytes, so the encoded string
	// always ends in a zero byte.
	ret = destBuf.writeUInt8((byte)( 0 ));
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}
}
{
	int iCurrentEnd = destBuf.getUsedSize();
	// The size counts the bytes after the prefix, terminator included. Example: a 20-byte string
	// writes 21 bytes, so the prefix holds 21 and the whole field takes 25 bytes.
	uint iHostVarSizeInfo = (uint)((uint)(iCurrentEnd) - (uint)(iSizeofRet));
	// This overload writes at offset iBegin, back-patching the reserved slot rather than appending
	// at the current end.
	ret = destBuf.writeUInt32(iHostVarSizeInfo, iBegin);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}
}
}

		return ret;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

{
	uint szAddrSizeInfo = 0;
	ret = srcBuf.readUInt32(ref szAddrSizeInfo);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}

	// A prefix claiming more bytes than remain in the buffer is rejected before any string bytes
	// are read.
	if (szAddrSizeInfo > srcBuf.getLeftSize())
	{
		return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	}

	// szAddr is replaced with an exact-size array only if the current array is too small and the
	// size is within 128. Larger prefixes fail. A larger existing array is reused, so bytes past
	// the new string keep old contents.
	if (szAddrSizeInfo > szAddr.GetLength(0))
	{
		if (szAddrSizeInfo <= (uint)LENGTH_szAddr)
		{
			szAddr = new byte[szAddrSizeInfo];
		}
		else
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
	}

	// A size of 0 is rejected because even an empty string needs one terminator byte.
	if (1 > (uint)szAddrSizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
	}

	ret = srcBuf.readCString(ref szAddr, (int) szAddrSizeInfo);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
	{
		return ret;
	}

	// The last byte covered by the prefix must be the terminator, or the length and the content
	// disagree.
	if (szAddr[(int)szAddrSizeInfo - 1] != 0)
	{
		return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	}

	{
	// The first zero must be exactly at the end. Example: size 21 with its only zero at index 20
	// gives 20 + 1 = 21 and passes, while a zero at index 5 gives 6 and fails as a conflict.
	int iRealStrlen = TdrTypeUtil.cstrlen(szAddr) + 1;
	if ((uint)szAddrSizeInfo != (uint)(iRealStrlen))
	{
		return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	}

	}

}

		return ret;
	}
}

/// <summary>
/// Wire layout is ten fixed fields in declaration order: a 32-bit id, two floats, three 32-bit
/// counts, and four reserve floats. No field depends on cutVer, since both version bounds are 1.
/// </summary>
public class CSWeaponCannotReloadReport : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
public static readonly uint BASEVERSION = (uint)1;
public static readonly uint CURRVERSION = (uint)1;
public int iWeaponResId; /* 武器表格id */
public float fReloadRestTime; /* 无法装弹的时间(秒) */
public float fReloadTime; /* 总的装弹时间(秒) */
public int iTotalAmmo; /* 备弹量 */
public int iAmmoPerCharge; /* 装弹量 */
public int iCurAmmo; /* 弹匣子弹量 */
public float fReserve1; /* 备用字段1 */
public float fReserve2; /* 备用字段2 */
public float fReserve3; /* 备用字段3 */
public float fReserve4; /* 备用字段4 */

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iWeaponResId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReloadRestTime);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReloadTime);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iTotalAmmo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iAmmoPerCharge);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iCurAmmo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReserve1);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReserve2);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReserve3);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeFloat(fReserve4);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		return ret;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads mirror the pack order field for field; a failure part way leaves earlier fields
		// overwritten and later ones holding their previous values.
		ret = srcBuf.readInt32(ref iWeaponResId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReloadRestTime);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReloadTime);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iTotalAmmo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iAmmoPerCharge);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iCurAmmo);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReserve1);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReserve2);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReserve3);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readFloat(ref fReserve4);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}

}
