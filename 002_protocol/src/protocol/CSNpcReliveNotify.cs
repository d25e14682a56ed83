/*
 * Packs and unpacks a three-field record, wNpcObjectID, wInvincribleTime and dwHP, through the TDR
 * buffers. The array-based methods check the array and wrap it, then call the buffer-based
 * overloads, which handle the fields in a fixed order. No field has its own version constant, so
 * every accepted cut version produces the same layout.
 */
using tsf4g_tdr_csharp;
using protocol;
namespace protocol
{
public class CSNpcReliveNotify : tsf4g_csharp_interface , IPackable , IUnpackable
{
	public ushort wNpcObjectID;
	public ushort wInvincribleTime;
	public uint dwHP;
	/* default constructor */
	public CSNpcReliveNotify()
	{
	}
	public static readonly uint BASEVERSION = (uint)(1U);
	/// <summary>
	/// With both bounds at 1, any cutVer becomes 1: 0 and 20 both clamp to 1, so the layout never
	/// varies.
	/// </summary>
	public static readonly uint CURRVERSION = (uint)(1U);
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// The method rejects a null or empty array, or a size beyond its length. buffer and usedSize
	/// are updated only when packing succeeds.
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
		
		iRet = destBuf.writeUInt16(wNpcObjectID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeUInt16(wInvincribleTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// dwHP follows the two 16-bit fields as an unsigned 32-bit value. unpack must read the
		// three fields in this same order.
		iRet = destBuf.writeUInt32(dwHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is set after the attempt whether or not it succeeded.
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
		
		iRet = srcBuf.readUInt16(ref wNpcObjectID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readUInt16(ref wInvincribleTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// If this read fails, the two ids above already hold their new values while dwHP keeps its
		// old one.
		iRet = srcBuf.readUInt32(ref dwHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
}
}
