/*
 * Defines request and response messages for weapon lock, draw, decompose and batch decompose, each
 * of which can turn itself into bytes and back through TDR write and read buffers. Every class has
 * a byte-array `pack`/`unpack` entry that wraps the caller's array in a `TdrWriteBuf` or
 * `TdrReadBuf` and hands it to the buffer overload. The buffer overload clamps `cutVer` to the
 * class's `CURRVERSION` and then processes fields in declaration order. A field tied to a
 * `VERSION_` constant goes on the wire only when the clamped version reaches it. `pack` and
 * `unpack` must walk the same fields in the same order, so changing one without the other breaks
 * decoding. On failure the first error code is returned, and fields already read keep their new
 * values.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
// 装备锁定请求
public class CSWeaponLockReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Allocates the full 64 bytes allowed by `LENGTH_szPasswd`. `pack` needs a zero byte somewhere
	/// in this array to find where the password ends.
	/// </summary>
	public CSWeaponLockReq()
	{
		szPasswd = new byte[64]; 
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Highest layout this class knows. A `cutVer` of 0, or any value above 649, is treated as 649.
	/// </summary>
	public static readonly uint CURRVERSION = 649;
	/// <summary>
	/// `szPasswd` is only written or read when the clamped `cutVer` is at least 649. For example,
	/// `cutVer` 300 gives a message holding just `iTarget`.
	/// </summary>
	public static readonly uint VERSION_szPasswd = 649;
	public static readonly uint LENGTH_szPasswd = 64;
	/// <summary>
	/// Returns success without touching any field, so `iTarget` and `szPasswd` keep whatever they
	/// held before.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty array, or a `size` past the array's end. A `size` smaller than
		// the array is accepted and limits how many bytes the writer may use.
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			// The caller's `buffer` and `usedSize` are replaced only on success, so after a
			// failure `usedSize` still holds the caller's earlier value.
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamps the version to the newest known layout, for example 0 becomes 649, 1000 becomes
		// 649, and 300 stays 300.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		if (VERSION_szPasswd <= cutVer)
		{
		// Records where a 4-byte length slot starts and reserves it. The string's encoded size is
		// only known after writing, so it is filled in afterwards at this saved offset.
		int totalSize_szPasswd = destBuf.getUsedSize(); terr = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		// Offset where the string bytes begin, used at the end to measure how many bytes the
		// string took.
		int cntUsedSize_szPasswd = destBuf.getUsedSize();
		// Length of the password as measured by `cstrlen`, which is the same measure `unpack` uses
		// for its length check.
		int stringSize_szPasswd = TdrTypeUtil.cstrlen(szPasswd);
		// At most 63 content bytes are allowed, so the content plus its terminator fits the
		// 64-byte limit that `unpack` enforces.
		if (stringSize_szPasswd >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		terr = destBuf.writeCString(szPasswd, stringSize_szPasswd);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		// The terminating zero is written separately; `unpack` rejects a string whose last
		// prefixed byte is not zero.
		terr = destBuf.writeUInt8( 0);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}
		// Bytes written since the string started, i.e. content plus terminator. For "abc" this is
		// 3 + 1 = 4, which is written back into the reserved slot at `totalSize_szPasswd`.
		int runtime_encode_szPasswd_size = destBuf.getUsedSize() - cntUsedSize_szPasswd;
		terr = destBuf.writeUInt32((uint)runtime_encode_szPasswd_size, totalSize_szPasswd);
		}

		else
		{
		/*网络包版本太低*/
		}

		// Picks up the result of the back-filled length write, which is not checked inside the
		// versioned branch.
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		// Unlike `pack`, `usedSize` is set even when decoding fails, so it shows how far the
		// reader got.
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		if (VERSION_szPasswd <= cutVer)
		{
		uint bufferSize_szPasswd = 0;
		// Reads the 4-byte length prefix that `pack` back-fills: the string bytes plus the
		// terminator.
		terr = srcBuf.readUInt32(ref bufferSize_szPasswd);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		// A prefix larger than what is left in the input is rejected before any array is allocated
		// or read.
		if (bufferSize_szPasswd > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// Keeps the current array when it is large enough and allocates an exact-size one only up
		// to 64 bytes; a prefix above 64 fails. A kept array longer than the prefix retains its
		// older bytes after the new string.
		if (bufferSize_szPasswd <= szPasswd.GetLength(0))
		{
		}
		else if (bufferSize_szPasswd <= LENGTH_szPasswd)
		{
			szPasswd = new byte[bufferSize_szPasswd];
		}
		else
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		// A prefix of 0 cannot hold even the terminator.
		if (bufferSize_szPasswd < 1)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref szPasswd, (int)bufferSize_szPasswd);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		// The last byte inside the prefixed length must be the terminator.
		if (szPasswd[bufferSize_szPasswd - 1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Also requires that no earlier zero byte exists. For example, prefix 4 with "abc\0" gives
		// 3 + 1 = 4 and passes, while "ab\0\0" gives 2 + 1 = 3 and fails.
		int stringSize_szPasswd = TdrTypeUtil.cstrlen(szPasswd) + 1;
		if (bufferSize_szPasswd != stringSize_szPasswd)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		}

		else
		{
		/*网络包版本太低*/
		}

		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	/// <summary>
	/// Sent before the password on the wire, and present in every version.
	/// </summary>
	public int iTarget;
	public byte[] szPasswd;	/* size = 64 */

}
// 装备锁定回应
public class CSWeaponLockRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Both version constants are 1, so the layout has no optional fields: `iRetCode` then
	/// `iTarget`, as two 4-byte integers.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	/// <summary>
	/// Same byte-array wrapper as the other classes: the array is replaced and `usedSize` set only
	/// when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// The field order here must match `unpack`: `iRetCode` first, then `iTarget`.
		terr = destBuf.writeInt32( iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = srcBuf.readInt32(ref iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	public int iRetCode;
	public int iTarget;

}
// 装备抽魂请求
public class CSWeaponDrawReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Newest layout for this request. A `cutVer` of 0 or above 550 is treated as 550.
	/// </summary>
	public static readonly uint CURRVERSION = 550;
	/// <summary>
	/// With a clamped `cutVer` of 550 or more, the message is 12 bytes: `iTarget`, `iUseNum` and
	/// `iDrawLiquildResID`. Below 550 it is 8 bytes and the third field is left out.
	/// </summary>
	public static readonly uint VERSION_iDrawLiquildResID = 550;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = destBuf.writeInt32( iUseNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		if (VERSION_iDrawLiquildResID <= cutVer)
		{
		terr = destBuf.writeInt32( iDrawLiquildResID);
		}

		else
		{
		/*网络包版本太低*/
		}

		// Checks the result of the optional write inside the versioned branch, which has no check
		// of its own.
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		// Decodes through the buffer overload, then reports how many bytes were consumed whether
		// or not decoding succeeded.
		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref iUseNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		if (VERSION_iDrawLiquildResID <= cutVer)
		{
		// Its result is checked after the if/else, together with the older-version branch.
		terr = srcBuf.readInt32(ref iDrawLiquildResID);
		}

		else
		{
		// For older versions the field is set to 0, so a value left from an earlier `unpack` into
		// the same object does not carry over.
		iDrawLiquildResID = 0;
		/*网络包版本太低*/
		}

		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	public int iTarget;	/* 锻造位置 */
	public int iUseNum;
	/// <summary>
	/// Zero whenever the message was decoded with a version below `VERSION_iDrawLiquildResID`.
	/// </summary>
	public int iDrawLiquildResID;

}
// 装备抽魂回应
public class CSWeaponDrawRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// With a single version there is no clamping effect: every accepted `cutVer` ends up as 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// Same two-integer layout as the lock response: `iRetCode`, then `iTarget`.
		terr = destBuf.writeInt32( iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// Reads in the order `pack` writes. Swapping these two reads would swap the result code
		// and the target.
		terr = srcBuf.readInt32(ref iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	public int iRetCode;
	public int iTarget;

}
// 装备分解请求
public class CSWeaponDecomposeReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Only one version exists, and the message is a single 4-byte `iTarget`.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// The whole payload is one 4-byte integer, so `usedSize` after a successful pack is 4.
		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	public int iTarget;

}
// 装备分解回应
public class CSWeaponDecomposeRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Two-integer response, laid out the same way as the other responses in this document.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// `iRetCode` goes out before `iTarget`, matching the read order in `unpack`.
		terr = destBuf.writeInt32( iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = destBuf.writeInt32( iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// A failed first read returns at once and leaves `iTarget` unchanged.
		terr = srcBuf.readInt32(ref iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		terr = srcBuf.readInt32(ref iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}

		return terr;
	}
	public int iRetCode;
	public int iTarget;

}
// 批量装备分解请求
public class CSBatchWeaponDecomposeReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSBatchWeaponDecomposeReq()
	{
		// Starts with room for the maximum count of 1000 accepted by `pack` and `unpack`.
		Targets = new int[1000]; 
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}

	public TdrError.ErrorType pack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf tdrWriteBufObj = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType terr = pack(ref tdrWriteBufObj, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == terr)
		{
			buffer = tdrWriteBufObj.getBeginPtr();
			usedSize = tdrWriteBufObj.getUsedSize();
		}

		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// The count is written first and only checked afterwards, so on a range failure the 4
		// count bytes are already in `destBuf` when the error is returned.
		terr = destBuf.writeInt32( iTargetNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}
		// The count must lie in 0..1000 inclusive; a negative count and a count over 1000 give
		// different error codes.
		if (0 > iTargetNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (1000 < iTargetNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// `Targets` can be shorter than the count because `unpack` replaces it with an exact-size
		// array. For example, after decoding 3 targets, setting `iTargetNum` to 5 makes `pack`
		// fail here.
		if (Targets.Length < iTargetNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Writes only the first `iTargetNum` entries, for example a count of 2 gives 4 + 2 × 4 =
		// 12 bytes; any entries beyond the count are not sent.
		int pos_Targets = 0; 
		while (pos_Targets < iTargetNum)
		{
		terr = destBuf.writeInt32( Targets[pos_Targets]);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}
		pos_Targets++;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(
			ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tdrReadBufObj = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType terr = unpack(ref tdrReadBufObj, cutVer);
		usedSize = tdrReadBufObj.getUsedSize();

		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		terr = srcBuf.readInt32(ref iTargetNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}
		// The same 0..1000 range as in `pack` is checked before the count is used to size an
		// array.
		if (0 > iTargetNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (1000 < iTargetNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaces the array with one of exactly the decoded count, so after success
		// `Targets.Length` equals `iTargetNum`, and a count of 0 leaves an empty array.
		Targets = new int[iTargetNum];

		int pos_Targets = 0; 
		while (pos_Targets < iTargetNum)
		{
		// On a short read the loop stops early, so entries from this position onward stay 0 in the
		// new array.
		terr = srcBuf.readInt32(ref Targets[pos_Targets]);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
			return terr;
		}
		pos_Targets++;
		}

		return terr;
	}
	/// <summary>
	/// Number of entries in `Targets` that are sent or were received; it must not exceed
	/// `Targets.Length` when packing.
	/// </summary>
	public int iTargetNum;	/*下限= 0 上限= 1000*/
	public int[] Targets;	/*size=(1000)*/

}
}
