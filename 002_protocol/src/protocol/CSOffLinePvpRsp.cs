/*
 * Serializes a response that carries an error code, up to ten match players, a rating and a map
 * id. Pack writes iEno, iPlayerCount, then iPlayerCount CSMatchPlayerData entries, then wEloValue
 * and iMapResId. Unpack reads the same sequence and uses the count it has just read to size the
 * player array. The clamped cut version is forwarded to each player entry, so nested entries are
 * handled at the same version as this message.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSOffLinePvpRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With CURRVERSION at 618, a requested cutVer from 1 to 618 is kept as is and passed on to
	/// each player entry; 0 or anything above 618 becomes 618.
	/// </summary>
	public static readonly uint CURRVERSION = 618;

	public int iEno;
	public int iPlayerCount; // can't be less than 0 can't be greater than 10 
	public CSMatchPlayerData[] astPlayerList;
	public ushort wEloValue;
	public int iMapResId;
	
	#region Construction and Destruction
	
	public CSOffLinePvpRsp()
	{
		// Ten pre-built entries let pack index any count from 0 to 10 without meeting a null
		// element. A later unpack replaces this array with one of exactly the read count.
		astPlayerList = new CSMatchPlayerData[10];
		for (int i = 0; i < 10; ++i)
		{
			astPlayerList[i] = new CSMatchPlayerData();
		}
	}

	#endregion
	
	// ---Construct
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		return iRet;
		
	}
	// ---Pack
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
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
		
		// 写入字段 iEno 的值
		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 写入字段 iPlayerCount 的值
		iRet = destBuf.writeInt32(iPlayerCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The count is validated only after it has been written, so an out-of-range count still
		// leaves its 32-bit value in destBuf when the error is returned.
		if (0 > iPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < iPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// 判断变长数组的个数是否大于原数组的CNT，若大于则返回错误
		if (astPlayerList.Length < iPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		// 写入字段 astPlayerList 的值
		for (int i=0; i<iPlayerCount; ++i)
		{
			// Only the first iPlayerCount entries are written and any beyond them are ignored. For
			// example, a count of 3 with the ten-slot array packs slots 0 to 2.
			iRet = astPlayerList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		
		// 写入字段 wEloValue 的值
		iRet = destBuf.writeUInt16(wEloValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 写入字段 iMapResId 的值
		iRet = destBuf.writeInt32(iMapResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
	
	// ---Unpack
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
		
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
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
		
		// 读出字段 iEno 的值
		iRet = srcBuf.readInt32(ref iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 读出字段 iPlayerCount 的值
		iRet = srcBuf.readInt32(ref iPlayerCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The range checks run before the array is reallocated, so a negative count or one above
		// 10 returns with the old array untouched. A valid count of 3 yields a three-element
		// array, and a count of 0 yields an empty one.
		if (0 > iPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < iPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// 按变长数组的个数重新分配数组
		astPlayerList = new CSMatchPlayerData[iPlayerCount];
		// 初始化新的数组元素 
		for (int i = 0; i < iPlayerCount; ++i)
		{
			astPlayerList[i] = new CSMatchPlayerData();
		}
		
		
		// 读出字段 astPlayerList 的值
		for (int i=0; i<iPlayerCount; ++i)
		{
			// The entries are read one after another from the same srcBuf. A failed entry stops
			// the loop, leaving the earlier entries filled and the later ones as fresh defaults.
			iRet = astPlayerList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		
		// 读出字段 wEloValue 的值
		iRet = srcBuf.readUInt16(ref wEloValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 读出字段 iMapResId 的值
		iRet = srcBuf.readInt32(ref iMapResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
}
}
