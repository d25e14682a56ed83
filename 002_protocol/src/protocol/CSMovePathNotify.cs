/*
 * Serializes and deserializes a seven-field record, wCharaterId through wBeAttackedId, using the
 * TDR buffers. The field layout is chosen by a cut version. The array-based pack and unpack
 * validate the array and wrap it, then delegate to the buffer-based overloads, which walk the
 * fields in the same fixed order. bMoveFire and wBeAttackedId carry their own version constants;
 * when left out, they are not written and unpack resets them to zero.
 */
using tsf4g_tdr_csharp;
using protocol;
namespace protocol
{
public class CSMovePathNotify : tsf4g_csharp_interface , IPackable , IUnpackable
{
	public ushort wCharaterId;
	public ushort wRouteIndex;
	public float fMoveSpeed;
	public float fTimeLimit;
	public sbyte chIsLoop;
	public byte bMoveFire;
	public ushort wBeAttackedId;
	/* default constructor */
	public CSMovePathNotify()
	{
	}
	public static readonly uint BASEVERSION = (uint)(1U);
	public static readonly uint CURRVERSION = (uint)(351U);
	/// <summary>
	/// bMoveFire appears from cutVer 350 and wBeAttackedId from 351. So cutVer 349 gives the first
	/// five fields, 350 adds bMoveFire, and 351 or 0 gives all seven.
	/// </summary>
	public static readonly uint VERSION_bMoveFire = (uint)(350U);
	public static readonly uint VERSION_wBeAttackedId = (uint)(351U);
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// A null or empty array, or a size beyond the array length, fails before any write. buffer and
	/// usedSize are replaced only when packing returns no error.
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
		// Out-of-range requests are clamped: cutVer 1000 becomes 351, the newest layout, and 0
		// also means 351.
		if (0U == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeUInt16(wCharaterId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeUInt16(wRouteIndex);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(fMoveSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(fTimeLimit);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt8(chIsLoop);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// The version checks come in rising order of version, so an older cutVer only trims fields
		// from the end of the record and never leaves a gap in the middle.
		if (VERSION_bMoveFire <= cutVer)
		{
		iRet = destBuf.writeUInt8(bMoveFire);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		
		if (VERSION_wBeAttackedId <= cutVer)
		{
		iRet = destBuf.writeUInt16(wBeAttackedId);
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
		// usedSize is updated whether or not the read succeeded.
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
		
		iRet = srcBuf.readUInt16(ref wCharaterId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readUInt16(ref wRouteIndex);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref fMoveSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref fTimeLimit);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// A failed read returns at once. Fields read so far stay updated and the later fields are
		// untouched.
		iRet = srcBuf.readInt8(ref chIsLoop);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		if (VERSION_bMoveFire <= cutVer)
		{
		iRet = srcBuf.readUInt8(ref bMoveFire);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			// bMoveFire is absent in the older layout, so it is reset to zero rather than left at
			// a previous value.
			bMoveFire = 0;
		}
		
		if (VERSION_wBeAttackedId <= cutVer)
		{
		iRet = srcBuf.readUInt16(ref wBeAttackedId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			// Same reset for wBeAttackedId when cutVer is 350 or lower.
			wBeAttackedId = 0;
		}
		
		return iRet;
	}
}
}
