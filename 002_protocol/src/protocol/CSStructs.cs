/*
 * Serializes lottery category and goods data as nested structures in a fixed field order.
 * LotteryClassNode carries three numbers, then a length-prefixed, zero-terminated string of at
 * most 64 bytes including its terminator, then one more number. LotteryClassInfo and
 * LotteryGoodsInfo each write an Int32 count and then that many child nodes, with the count
 * bounded by 5 and 100. The byte-array overloads wrap the array and delegate to the buffer-level
 * overloads. Containers pass their normalized cutVer to each child so all nodes advance one shared
 * stream position. Unpacking a container replaces its array with exactly count fresh nodes.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class LotteryClassNode:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	/// <summary>
	/// Capacity of szDescInfo in bytes, terminator included; unpack uses it as the upper limit when
	/// it has to grow the array.
	/// </summary>
	public static readonly uint LENGTH_szDescInfo=64;
	public System.Int32 iLotteryClass;
	public UInt32 dwValue;
	public UInt32 dwCD;
	/// <summary>
	/// Holds raw bytes of a zero-terminated string; pack sends only the bytes before the first
	/// zero, plus one terminator.
	/// </summary>
	public byte[] szDescInfo;
	public UInt32 dwWeight;
	public LotteryClassNode()
	{
		// Sized 64 to match LENGTH_szDescInfo, so pack's length limit and the default array agree.
		szDescInfo = new byte[64];
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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
		iRet = destBuf.writeInt32(iLotteryClass);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeUInt32(dwValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeUInt32(dwCD);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The string is length-prefixed, but its length is known only after writing. The current
		// offset is therefore remembered and four bytes are reserved, to be patched below.
		int szDescInfoSizeInfoPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(System.Int32));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int szDescInfoValueRealPos = destBuf.getUsedSize();
		// cstrlen counts the bytes before the first zero. A count of 64 or more would leave no
		// room for the terminator within the 64-byte limit, so it is rejected before anything is
		// copied.
		System.Int32 szDescInfoActualUseLen = (System.Int32)TdrTypeUtil.cstrlen(szDescInfo);
		if (szDescInfoActualUseLen >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szDescInfo, szDescInfoActualUseLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The terminator is written explicitly because writeCString was given only
		// szDescInfoActualUseLen bytes, which stop short of it.
		iRet = destBuf.writeUInt8((byte)0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The stored length covers the string plus its terminator. For "abc", three bytes and one
		// zero are written, so 4 is patched into the reserved slot at szDescInfoSizeInfoPos.
		int szDescInfoValueLen = destBuf.getUsedSize() - szDescInfoValueRealPos;
		iRet = destBuf.writeUInt32((UInt32)szDescInfoValueLen, szDescInfoSizeInfoPos);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt32(dwWeight);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		// Fields are read back in exactly the order pack wrote them; reordering either side shifts
		// every later field.
		iRet = srcBuf.readInt32(ref iLotteryClass);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = srcBuf.readUInt32(ref dwValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = srcBuf.readUInt32(ref dwCD);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		UInt32 szDescInfoSize=0;
		iRet = srcBuf.readUInt32(ref szDescInfoSize);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The declared length is compared with the bytes left before the string is read, so a
		// length larger than the remaining input fails here with TDR_ERR_SHORT_BUF_FOR_READ.
		if ((int)szDescInfoSize > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is replaced only when it is too small, and only up to LENGTH_szDescInfo. A
		// larger existing array is reused as is, so bytes past the new terminator can remain from
		// earlier contents.
		if ((int)szDescInfoSize > szDescInfo.GetLength(0))
		{
			if ((int)szDescInfoSize <= LENGTH_szDescInfo)
			{
				szDescInfo = new byte[szDescInfoSize];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of zero is rejected because even an empty string occupies its one terminator
		// byte.
		if (1 > szDescInfoSize)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szDescInfo,(System.Int32)szDescInfoSize);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Two checks require the declared length to be exactly the string plus one terminator: the
		// last byte must be zero, and the first zero must be that last byte. For length 4, the
		// bytes "abc" followed by a zero pass, since cstrlen 3 plus 1 is 4. The bytes "ab"
		// followed by two zeros fail, since cstrlen gives 2 and 3 differs from 4.
		if (0 != szDescInfo[szDescInfoSize-1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		else
		{
			System.Int32 szDescInfoActualUseLen = (System.Int32)TdrTypeUtil.cstrlen(szDescInfo) + 1;
			if (szDescInfoSize != (UInt32)szDescInfoActualUseLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}		
		iRet = srcBuf.readUInt32(ref dwWeight);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
}
}

namespace protocol
{
public class LotteryClassInfo:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public System.Int32 iLotteryClassNum;
	/// <summary>
	/// Holds five nodes after construction, but only the first iLotteryClassNum are serialized;
	/// after an unpack its length equals that count.
	/// </summary>
	public LotteryClassNode[] astClassNode;
	public LotteryClassInfo()
	{
		astClassNode = new LotteryClassNode[5];
		for (int i = 0;i < 5; i++)
		{
			astClassNode[i] = new LotteryClassNode();
		}
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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
		// The count is written before it is validated, so when a check below fails, the count is
		// already in destBuf.
		iRet = destBuf.writeInt32(iLotteryClassNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The count must lie in 0..5 and must not exceed the array length, which can be below 5
		// after an unpack. A count of 3 with five nodes packs nodes 0 to 2 and ignores nodes 3 and
		// 4.
		if (0 > iLotteryClassNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (5 < iLotteryClassNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (astClassNode.Length < iLotteryClassNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iLotteryClassNum; i++)
		{
			iRet = astClassNode[i].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		iRet = srcBuf.readInt32(ref iLotteryClassNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The same 0..5 bounds as in pack are checked before any allocation, so a negative or
		// oversized count from the stream never sizes the array.
		if (0 > iLotteryClassNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (5 < iLotteryClassNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array is rebuilt with exactly iLotteryClassNum fresh nodes, and the previous ones
		// are discarded. If a child fails partway, the array is already replaced and the remaining
		// nodes keep their constructor defaults.
		astClassNode = new LotteryClassNode[iLotteryClassNum];
		for(int i = 0;i < iLotteryClassNum; i++)
		{
			astClassNode[i] = new LotteryClassNode();
		}
		for (int i = 0; i < iLotteryClassNum; i++)
		{
			iRet = astClassNode[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}

namespace protocol
{
public class GoodsNode:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public System.Int32 iGoodsId;
	public System.Int32 iRevID;
	public System.Int32 iNum;
	public GoodsNode()
	{
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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
		// The three Int32 values are written in this order and unpack reads them in the same
		// order. There are no length prefixes and nothing depends on cutVer beyond the shared
		// check.
		iRet = destBuf.writeInt32(iGoodsId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeInt32(iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeInt32(iNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		iRet = srcBuf.readInt32(ref iGoodsId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = srcBuf.readInt32(ref iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = srcBuf.readInt32(ref iNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
}
}

namespace protocol
{
public class LotteryGoodsInfo:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public System.Int32 iGoodsNum;
	public GoodsNode[] astNode;
	public LotteryGoodsInfo()
	{
		// Preallocates 100 nodes, the most the count checks below allow.
		astNode = new GoodsNode[100];
		for (int i = 0;i < 100; i++)
		{
			astNode[i] = new GoodsNode();
		}
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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
		iRet = destBuf.writeInt32(iGoodsNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The count must lie in 0..100 and must not exceed astNode.Length; a count of 0 writes
		// only the count itself.
		if (0 > iGoodsNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (100 < iGoodsNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (astNode.Length < iGoodsNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iGoodsNum; i++)
		{
			iRet = astNode[i].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		iRet = srcBuf.readInt32(ref iGoodsNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		if (0 > iGoodsNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (100 < iGoodsNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// As in LotteryClassInfo, unpack replaces astNode with exactly iGoodsNum new nodes, so
		// afterwards astNode.Length equals the count rather than 100.
		astNode = new GoodsNode[iGoodsNum];
		for(int i = 0;i < iGoodsNum; i++)
		{
			astNode[i] = new GoodsNode();
		}
		for (int i = 0; i < iGoodsNum; i++)
		{
			iRet = astNode[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
