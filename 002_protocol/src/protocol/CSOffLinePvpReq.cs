/*
 * Serializes and deserializes a three-field request. Pack writes nJoinType and nGameRatio as
 * signed 16-bit values and then dwClientStartTime as an unsigned 32-bit value; unpack reads them
 * back in that same order, so the two methods must change together. Each byte-array overload wraps
 * the array in a TDR buffer and delegates to the buffer overload, which enclosing messages can
 * call directly to embed this one in a larger stream.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSOffLinePvpReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Together with CURRVERSION this bounds the cut version, and both are 1, so every accepted
	/// cutVer ends up as 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public short nJoinType;
	public short nGameRatio;
	public uint dwClientStartTime;
	
	#region Construction and Destruction

	public CSOffLinePvpReq()
	{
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
		// A null or empty array, or a size larger than the array, is rejected before any buffer is
		// built or any field is touched.
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// The buffer and usedSize are handed back only on success; on failure the caller's
			// usedSize keeps its old value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means "latest", and anything above CURRVERSION is clamped down. For
		// example, cutVer 7 becomes 1 here.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// 写入字段 nJoinType 的值
		iRet = destBuf.writeInt16(nJoinType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 写入字段 nGameRatio 的值
		iRet = destBuf.writeInt16(nGameRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 写入字段 dwClientStartTime 的值
		iRet = destBuf.writeUInt32(dwClientStartTime);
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
		
		// Unlike pack, usedSize is reported from the read buffer even when unpack fails.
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
		
		// 读出字段 nJoinType 的值
		iRet = srcBuf.readInt16(ref nJoinType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 读出字段 nGameRatio 的值
		iRet = srcBuf.readInt16(ref nGameRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// 读出字段 dwClientStartTime 的值
		iRet = srcBuf.readUInt32(ref dwClientStartTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
}
}
