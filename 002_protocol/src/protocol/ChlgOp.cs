/*
 * Serializes three challenge-mode messages to and from TDR buffers: an operation response, a
 * start-game request and a start-game response. Each class has byte-array wrappers that wrap the
 * array in a TdrWriteBuf or TdrReadBuf and hand off to a buffer-based pack or unpack. Those
 * methods clamp the requested cut version to CURRVERSION, then write or read fields in a fixed
 * order, skipping any field whose VERSION_ constant is above that cut version. CSChlgOpRes writes
 * iOp before its CSChlgOpResult and passes iOp as the selector, so a reader already has the
 * selector when it reaches the result. Because unpack reads in exactly the order pack writes, a
 * change to one method must be mirrored in the other.
 */
using System;
using System.Security.Permissions;
using tsf4g_tdr_csharp;
namespace protocol
{
/// <summary>
/// Result whose layout is picked by a selector that the owner passes in, not by a value stored
/// here. select returns null for every selector, so construct, pack and unpack only check the
/// version and return TDR_NO_ERROR without touching the buffer.
/// </summary>
public class CSChlgOpResult
{
	public ChlgState stState;
	public CSChlgOpResult()
	{
	}

	/// <summary>
	/// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION. For example, both 0 and
	/// 900 become 673.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 673;

	/// <summary>
	/// Maps a selector to the member to serialize. With no branches, every selector gives null,
	/// which the callers below treat as an empty result.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		return null;
	}
	public TdrError.ErrorType construct(long selector)
	{
		 
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface selectData = select(selector);
		if (selectData != null)
		{
			return selectData.construct();
		}
		return nRet;
	}
	/// <summary>
	/// Rejects an empty array, or a size larger than the array, before wrapping the first size
	/// bytes for writing. This overload does not test buffer for null before calling GetLength.
	/// </summary>
	public TdrError.ErrorType pack(long selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destTdrBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType nRet = pack(selector, ref destTdrBuf, cutVer);
		// buffer and usedSize are updated only on success, so on an error the caller's usedSize
		// keeps its old value.
		if (nRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destTdrBuf.getBeginPtr();
			usedSize = destTdrBuf.getUsedSize();
		}
		return nRet;
	}

	public TdrError.ErrorType pack(long selector,ref TdrWriteBuf destBuf, uint cutVer)
	{
		// Clamp first: 0 means the newest layout, and anything above CURRVERSION is lowered to it.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		// With BASEVERSION at 1 this cannot trigger after the clamp above, because a cutVer of 0
		// has already become CURRVERSION.
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface selectData = select(selector);
		if (selectData != null)
		{
			return selectData.pack(ref destBuf, cutVer);
		}
		return nRet;
	}

	public TdrError.ErrorType unpack(long selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcTdrBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType nRet = unpack(selector,ref srcTdrBuf, cutVer);
		// usedSize is set whatever unpack returned, so after a failure it shows how far the reader
		// got.
		usedSize = srcTdrBuf.getUsedSize();
		return nRet;
	}
	public TdrError.ErrorType unpack(long selector,ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface selectData = select(selector);
		if (selectData != null)
		{
			return selectData.unpack(ref srcBuf, cutVer);
		}
		return nRet;
	}
};
/// <summary>
/// Response to a challenge operation: an error code, an operation code, and a result whose layout
/// depends on that operation code.
/// </summary>
public class CSChlgOpRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public Int32 iEno;
	public Int32 iOp;
	public CSChlgOpResult stResult;
	public CSChlgOpRes()
	{
		stResult = new CSChlgOpResult();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 673;

	/// <summary>
	/// Returns success without resetting any field, so calling it does not clear iEno, iOp or
	/// stResult.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		 
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		return nRet;
	}
	/// <summary>
	/// A null or empty buffer, or a size beyond the array length, fails before anything is written.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destTdrBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType nRet = pack(ref destTdrBuf, cutVer);
		if (nRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destTdrBuf.getBeginPtr();
			usedSize = destTdrBuf.getUsedSize();
		}
		return nRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Wire order is iEno, iOp, then the selected result. None of these is version-gated, so
		// every accepted cutVer produces the same layout.
		nRet = destBuf.writeInt32(iEno);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		nRet = destBuf.writeInt32(iOp);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		// iOp is widened to long for use as the selector. It has to be written before stResult so
		// that unpack can read it first.
		long Selector_0 = iOp;
		nRet = stResult.pack(Selector_0, ref destBuf, cutVer);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		return nRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcTdrBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType nRet = unpack(ref srcTdrBuf, cutVer);
		// usedSize is reported even when unpack failed partway through.
		usedSize = srcTdrBuf.getUsedSize();
		return nRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		nRet = srcBuf.readInt32(ref iEno);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		nRet = srcBuf.readInt32(ref iOp);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		// Uses the iOp just read from the stream, so the result layout follows the sender's
		// operation code, not any earlier value held in this object.
		long Selector_0 = iOp;
		nRet = stResult.unpack(Selector_0, ref srcBuf, cutVer);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		return nRet;
	}
};
/// <summary>
/// Request to start a challenge game. It holds two counted arrays, each written after its count: up
/// to 50 Int32 entries in LansquenetList and up to 10 PlayListDetail entries in astPlayList.
/// </summary>
public class CSChlgStartGameReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public Int32 iNo;
	public Int32 iLevelId;
	public UInt64 ullFriendGid;
	public CSItemList stItemList;
	public Int32 iLansquenetNum;
	public Int32 [] LansquenetList;
	public byte bSkipChlgIsChoose;
	public Int32 iPlayListCount;
	public PlayListDetail [] astPlayList;
	public UInt32 dwClientStartTime;
	public CSChlgStartGameReq()
	{
		stItemList = new CSItemList();
		// Preallocated to the 50-entry maximum so that pack can index any valid count. unpack
		// replaces it with an array of exactly the count it reads.
		LansquenetList = new Int32 [50];
		// Filled with fresh elements so that pack never sees a null entry for counts up to 10.
		astPlayList = new PlayListDetail [10];
		for (int i=0; i<10; ++i)
		{
			astPlayList[i] = new PlayListDetail();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 293;

	/// <summary>
	/// Each VERSION_ value is the lowest cut version that carries that field. For example, cutVer
	/// 191 includes ullFriendGid, bSkipChlgIsChoose and the play list but not dwClientStartTime,
	/// which needs 293.
	/// </summary>
	public static readonly uint VERSION_ullFriendGid = 8;
	public static readonly uint VERSION_bSkipChlgIsChoose = 168;
	public static readonly uint VERSION_iPlayListCount = 191;
	public static readonly uint VERSION_astPlayList = 191;
	public static readonly uint VERSION_dwClientStartTime = 293;

	public TdrError.ErrorType construct()
	{
		 
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		return nRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destTdrBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType nRet = pack(ref destTdrBuf, cutVer);
		if (nRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destTdrBuf.getBeginPtr();
			usedSize = destTdrBuf.getUsedSize();
		}
		return nRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		nRet = destBuf.writeInt32(iNo);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		nRet = destBuf.writeInt32(iLevelId);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		// Omitted below version 8, which shifts every later field forward in the stream.
		if(VERSION_ullFriendGid <= cutVer)
		{
			nRet = destBuf.writeUInt64(ullFriendGid);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		nRet = stItemList.pack(ref destBuf, cutVer);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		// The count is written before it is validated. Only entries 0 to count-1 follow, and the
		// count must be between 0 and 50.
		nRet = destBuf.writeInt32(iLansquenetNum);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		if (0 > iLansquenetNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < iLansquenetNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Catches a count larger than the current array. For example, unpack can leave
		// LansquenetList with 3 entries; if iLansquenetNum is then set to 5, pack returns this
		// error instead of indexing past the end.
		if (LansquenetList.Length < iLansquenetNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (Int32 i=0; i<iLansquenetNum; ++i)
		{
			nRet = destBuf.writeInt32(LansquenetList[i]);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		if(VERSION_bSkipChlgIsChoose <= cutVer)
		{
			nRet = destBuf.writeUInt8(bSkipChlgIsChoose);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		// The count and the play-list array share version 191, so they are always either both
		// present or both absent.
		if(VERSION_iPlayListCount <= cutVer)
		{
			nRet = destBuf.writeInt32(iPlayListCount);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		if(VERSION_astPlayList <= cutVer)
		{
			if (0 > iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astPlayList.Length < iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Each element packs itself with the same cutVer, so nested structures follow the same
			// version cut.
			for (Int32 i=0; i<iPlayListCount; ++i)
			{
				nRet = astPlayList[i].pack(ref destBuf, cutVer);
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}

		// Present only at cutVer 293 and above, the newest field in this message.
		if(VERSION_dwClientStartTime <= cutVer)
		{
			nRet = destBuf.writeUInt32(dwClientStartTime);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		return nRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcTdrBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType nRet = unpack(ref srcTdrBuf, cutVer);
		usedSize = srcTdrBuf.getUsedSize();
		return nRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		nRet = srcBuf.readInt32(ref iNo);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		nRet = srcBuf.readInt32(ref iLevelId);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		if(VERSION_ullFriendGid <= cutVer)
		{
			nRet = srcBuf.readUInt64(ref ullFriendGid);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// A field absent at this cut version is set to zero so that no value from an earlier
			// unpack remains.
			ullFriendGid = 0;
		}
		// Unlike ullFriendGid, the item list is not version-gated and is always read at this
		// position.
		nRet = stItemList.unpack(ref srcBuf, cutVer);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		nRet = srcBuf.readInt32(ref iLansquenetNum);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		// The same 0-to-50 range as pack. It is checked before allocation, so a negative or
		// oversized count never sizes the array.
		if (0 > iLansquenetNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < iLansquenetNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Reallocates to exactly the count read: a count of 3 gives three elements, and a count of
		// 0 gives an empty array.
		LansquenetList = new Int32[iLansquenetNum];
		for (Int32 i=0; i<iLansquenetNum; ++i)
		{
			nRet = srcBuf.readInt32(ref LansquenetList[i]);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		if(VERSION_bSkipChlgIsChoose <= cutVer)
		{
			nRet = srcBuf.readUInt8(ref bSkipChlgIsChoose);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// Below version 168 the flag is zeroed, not read.
			bSkipChlgIsChoose = 0;
		}
		if(VERSION_iPlayListCount <= cutVer)
		{
			nRet = srcBuf.readInt32(ref iPlayListCount);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			iPlayListCount = 0;
		}
		if(VERSION_astPlayList <= cutVer)
		{
			if (0 > iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Replaces the array with one sized to the count and fills it with new elements before
			// any element unpacks, so each element read starts from a fresh object.
			astPlayList = new PlayListDetail[iPlayListCount];
			for (Int32 i=0; i<iPlayListCount; ++i)
			{
				astPlayList[i] = new PlayListDetail();
			}
			for (Int32 i=0; i<iPlayListCount; ++i)
			{
				nRet = astPlayList[i].unpack(ref srcBuf, cutVer);
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}
		else
		{
			// Reached only below version 191, where iPlayListCount was just set to 0. The range
			// checks pass, and the construct loop does nothing.
			if (0 > iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for (Int32 i=0; i<iPlayListCount; ++i)
			{
				nRet = astPlayList[i].construct();
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}

		if(VERSION_dwClientStartTime <= cutVer)
		{
			nRet = srcBuf.readUInt32(ref dwClientStartTime);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// Below version 293 the start time is zeroed so that older senders yield 0.
			dwClientStartTime = 0;
		}
		return nRet;
	}
};
/// <summary>
/// Start-game response. Its SkipChlgInfo array has no count field: whenever its version applies,
/// all 11 entries are written and read.
/// </summary>
public class CSChlgStartGameRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public Int32 iEno;
	public UInt64 ullTCPSequency;
	public ChlgDropList stChlgDropList;
	public Int32 iSkipChlgScore;
	public SkipChlgInfo [] astSkipChlgInfo;
	public Int32 iSkipChlgScoreCrit;
	public CSChlgStartGameRes()
	{
		stChlgDropList = new ChlgDropList();
		// Eleven elements are created here because both pack and unpack index entries 0 to 10
		// without checking length.
		astSkipChlgInfo = new SkipChlgInfo [11];
		for (int i=0; i<11; ++i)
		{
			astSkipChlgInfo[i] = new SkipChlgInfo();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 200;

	/// <summary>
	/// Worked cut: at cutVer 100 only iEno and ullTCPSequency are written. At 170 the drop list and
	/// iSkipChlgScore are added. Starting from 173 the 11 skip entries follow, and from 200
	/// iSkipChlgScoreCrit does too.
	/// </summary>
	public static readonly uint VERSION_ullTCPSequency = 98;
	public static readonly uint VERSION_stChlgDropList = 120;
	public static readonly uint VERSION_iSkipChlgScore = 168;
	public static readonly uint VERSION_astSkipChlgInfo = 173;
	public static readonly uint VERSION_iSkipChlgScoreCrit = 200;

	public TdrError.ErrorType construct()
	{
		 
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		return nRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destTdrBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType nRet = pack(ref destTdrBuf, cutVer);
		if (nRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destTdrBuf.getBeginPtr();
			usedSize = destTdrBuf.getUsedSize();
		}
		return nRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		nRet = destBuf.writeInt32(iEno);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}

		if(VERSION_ullTCPSequency <= cutVer)
		{
			nRet = destBuf.writeUInt64(ullTCPSequency);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		if(VERSION_stChlgDropList <= cutVer)
		{
			nRet = stChlgDropList.pack(ref destBuf, cutVer);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		if(VERSION_iSkipChlgScore <= cutVer)
		{
			nRet = destBuf.writeInt32(iSkipChlgScore);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		if(VERSION_astSkipChlgInfo <= cutVer)
		{
			// A fixed loop of 11, independent of the array's runtime length. Replacing
			// astSkipChlgInfo with a shorter array would make indexing fail.
			for (Int32 i=0; i<11; ++i)
			{
				nRet = astSkipChlgInfo[i].pack(ref destBuf, cutVer);
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}

		if(VERSION_iSkipChlgScoreCrit <= cutVer)
		{
			nRet = destBuf.writeInt32(iSkipChlgScoreCrit);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}

		return nRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcTdrBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType nRet = unpack(ref srcTdrBuf, cutVer);
		usedSize = srcTdrBuf.getUsedSize();
		return nRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		nRet = srcBuf.readInt32(ref iEno);
		if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return nRet;
		}
		if(VERSION_ullTCPSequency <= cutVer)
		{
			nRet = srcBuf.readUInt64(ref ullTCPSequency);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// Absent scalars are zeroed, while the absent structures below are reset through their
			// construct methods.
			ullTCPSequency = 0;
		}
		if(VERSION_stChlgDropList <= cutVer)
		{
			nRet = stChlgDropList.unpack(ref srcBuf, cutVer);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// Below version 120 the drop list calls construct instead of reading. Any error it
			// returns stops the unpack.
			nRet = stChlgDropList.construct();
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		if(VERSION_iSkipChlgScore <= cutVer)
		{
			nRet = srcBuf.readInt32(ref iSkipChlgScore);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			iSkipChlgScore = 0;
		}
		if(VERSION_astSkipChlgInfo <= cutVer)
		{
			for (Int32 i=0; i<11; ++i)
			{
				// All 11 entries are unpacked in place into the elements created by the
				// constructor, not into new objects.
				nRet = astSkipChlgInfo[i].unpack(ref srcBuf, cutVer);
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}
		else
		{
			// Below version 173, each of the 11 existing entries is reset through construct, and
			// the array itself is kept.
			for (Int32 i=0; i<11; ++i)
			{
				nRet = astSkipChlgInfo[i].construct();
				if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return nRet;
				}
			}
		}
		if(VERSION_iSkipChlgScoreCrit <= cutVer)
		{
			nRet = srcBuf.readInt32(ref iSkipChlgScoreCrit);
			if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return nRet;
			}
		}
		else
		{
			// Below version 200 the crit score is zeroed, which completes the reset of every field
			// this response can omit.
			iSkipChlgScoreCrit = 0;
		}
		return nRet;
	}
};

}
