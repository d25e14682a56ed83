/*
 * Serializes and deserializes a record of three floats and dwPVPFlag through the TDR buffers. The
 * array-based methods validate and wrap the array, then call the buffer-based overloads, which
 * process the fields in one fixed order. dwPVPFlag is the only version-gated field. It is written
 * only for a new enough cut version, and unpack sets it to zero otherwise.
 */
using tsf4g_tdr_csharp;
using protocol;
namespace protocol
{
public class CSPVPParamNotify : tsf4g_csharp_interface , IPackable , IUnpackable
{
	public float fShootDataCacheTime;
	public float fFreeMoveDirectionChangeThreshold;
	public float fReserve2;
	public uint dwPVPFlag;
	/* default constructor */
	public CSPVPParamNotify()
	{
	}
	public static readonly uint BASEVERSION = (uint)(1U);
	public static readonly uint CURRVERSION = (uint)(405U);
	/// <summary>
	/// dwPVPFlag is sent only when cutVer reaches 405. cutVer 404 gives the three floats alone, and
	/// 0 or any value above 405 gives all four fields.
	/// </summary>
	public static readonly uint VERSION_dwPVPFlag = (uint)(405U);
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// A null or empty array, or a size larger than the array, fails before any write. buffer and
	/// usedSize change only when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();	
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0U == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeFloat(fShootDataCacheTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(fFreeMoveDirectionChangeThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// fReserve2 is written like the other floats for every accepted cutVer, so dwPVPFlag's
		// position in the stream depends on it.
		iRet = destBuf.writeFloat(fReserve2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		if (VERSION_dwPVPFlag <= cutVer)
		{
		iRet = destBuf.writeUInt32(dwPVPFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is assigned even when unpacking failed, showing how much was read.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0U == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// A failed read returns at once, so the object may hold a mix of newly read and older
		// field values.
		iRet = srcBuf.readFloat(ref fShootDataCacheTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref fFreeMoveDirectionChangeThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref fReserve2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		if (VERSION_dwPVPFlag <= cutVer)
		{
		iRet = srcBuf.readUInt32(ref dwPVPFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			// Clearing dwPVPFlag for an older layout keeps a reused object from carrying a flag
			// from a previous unpack.
			dwPVPFlag = 0;
		}
		
		return iRet;
	}
}
}
