/*
 * Encodes and decodes a response with iRoomType, chMatchSubType and iGameSvrId, where the last two
 * fields were added at versions 259 and 353. The array overloads check the caller's array and
 * size, wrap it in a read or write buffer, and delegate to the buffer overloads. Those overloads
 * clamp cutVer and then handle iRoomType unconditionally, followed by each optional field whose
 * version is at or below cutVer. Unpack fills skipped fields with 0, so pack and unpack must use
 * identical checks in the same order.
 */
namespace protocol
{
public class CSMatchPvpRsp:tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{
	public int iRoomType;
	public sbyte chMatchSubType;
	public int iGameSvrId;
	public CSMatchPvpRsp(){
	}
	public static readonly  uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION matches the newest field version; a field versioned above it would never be
	/// sent, because cutVer is clamped to CURRVERSION.
	/// </summary>
	public static readonly  uint CURRVERSION = 353;
	public static readonly  uint VERSION_chMatchSubType = 259;
	public static readonly  uint VERSION_iGameSvrId = 353;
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
		// Only an array that passed the null, empty and size checks above is wrapped here.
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
		// cutVer 0, or anything above 353, encodes the full layout; a value such as 300 keeps its
		// own value and drops iGameSvrId.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeInt32(iRoomType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Layout by cutVer: below 259 only iRoomType (4 bytes); from 259 to 352 it adds the sbyte
		// (5 bytes); from 353 it adds iGameSvrId (9 bytes).
		if (VERSION_chMatchSubType <= cutVer)
		{
			iRet = destBuf.writeInt8(chMatchSubType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		// Each optional field has its own check, so a later field never appears without the
		// earlier one at any single cutVer.
		if (VERSION_iGameSvrId <= cutVer)
		{
			iRet = destBuf.writeInt32(iGameSvrId);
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
		// usedSize is reported even when unpack fails, giving the bytes consumed before the error.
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
		iRet = srcBuf.readInt32(ref iRoomType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (VERSION_chMatchSubType <= cutVer)
		{
			iRet = srcBuf.readInt8(ref chMatchSubType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// A field absent at this version is zeroed rather than left holding a value from an
			// earlier unpack into the same object.
			chMatchSubType = 0;
		}
		if (VERSION_iGameSvrId <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iGameSvrId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// Same reset for iGameSvrId when cutVer is below 353.
			iGameSvrId = 0;
		}
		return iRet;
	}
}
}
