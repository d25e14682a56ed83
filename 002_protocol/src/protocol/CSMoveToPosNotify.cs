/*
 * Packs and unpacks a nine-field record through the TDR buffers: a character id, X, Y and Z
 * coordinates, speed and time limit, then three version-gated fields. The array-based pack and
 * unpack check the array and wrap it, then call the buffer-based overloads, which handle the
 * fields in one shared order. A cut version decides which gated fields are included. Gated fields
 * that are left out are not written, and unpack sets them to zero.
 */
using tsf4g_tdr_csharp;
using protocol;
namespace protocol
{
public class CSMoveToPosNotify : tsf4g_csharp_interface , IPackable , IUnpackable
{
	public ushort wCharaterId;
	public float X;
	public float Y;
	public float Z;
	public float fMoveSpeed;
	public float fTimeLimit;
	public ushort wSwitchAPIndex;
	public byte bMoveFire;
	public ushort wBeAttackedId;
	/* default constructor */
	public CSMoveToPosNotify()
	{
	}
	public static readonly uint BASEVERSION = (uint)(1U);
	public static readonly uint CURRVERSION = (uint)(351U);
	/// <summary>
	/// wSwitchAPIndex and bMoveFire both start at 350, and wBeAttackedId at 351. For cutVer 349
	/// only the six leading fields are written, for 350 eight, and for 351 or 0 all nine.
	/// </summary>
	public static readonly uint VERSION_wSwitchAPIndex = (uint)(350U);
	public static readonly uint VERSION_bMoveFire = (uint)(350U);
	public static readonly uint VERSION_wBeAttackedId = (uint)(351U);
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Invalid input fails before writing: a null or empty array, or a size larger than the array.
	/// buffer and usedSize change only on success.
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
		// cutVer 0 or anything above 351, such as 400, becomes 351, so the full nine-field layout
		// is used.
		if (0U == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The six fields up to fTimeLimit are written for every accepted cutVer, in exactly the
		// order unpack reads them. Reordering either side shifts every later field.
		iRet = destBuf.writeUInt16(wCharaterId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(X);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(Y);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeFloat(Z);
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
		
		// All gated fields follow the ungated ones and rise in version, so a lower cutVer cuts the
		// record short instead of leaving holes in it.
		if (VERSION_wSwitchAPIndex <= cutVer)
		{
		iRet = destBuf.writeUInt16(wSwitchAPIndex);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		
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
		// usedSize is reported even on failure, giving the position where reading stopped.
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
		
		// A failed read returns at once. Fields already read keep their new values and the rest
		// keep their earlier ones.
		iRet = srcBuf.readUInt16(ref wCharaterId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref X);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref Y);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readFloat(ref Z);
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
		
		if (VERSION_wSwitchAPIndex <= cutVer)
		{
		iRet = srcBuf.readUInt16(ref wSwitchAPIndex);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			// A missing field is cleared so that a reused object never shows a stale value; the
			// same applies to bMoveFire and wBeAttackedId below.
			wSwitchAPIndex = 0;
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
			wBeAttackedId = 0;
		}
		
		return iRet;
	}
}
}
