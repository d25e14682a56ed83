/*
 * Converts a five-field notification record to and from bytes through the TDR write and read
 * buffers. The byte-array pack and unpack methods check the array, wrap it in a buffer object and
 * hand off to the buffer-based overloads. Those overloads handle every field in one fixed order. A
 * field whose VERSION constant is above the cut version is left out of the stream, and unpack sets
 * it to zero instead.
 */
using tsf4g_tdr_csharp;
using protocol;
namespace protocol
{
public class CSInGameNpcDropNotify : tsf4g_csharp_interface , IPackable , IUnpackable
{
	public ushort wNpcUnitID;
	public ushort wPlayerUnitID;
	public int iItemID;
	public int iRevID;
	public int iType;
	/* default constructor */
	public CSInGameNpcDropNotify()
	{
	}
	public static readonly uint BASEVERSION = (uint)(1U);
	public static readonly uint CURRVERSION = (uint)(374U);
	/// <summary>
	/// wNpcUnitID and wPlayerUnitID are written only when cutVer reaches 374. With cutVer 373 the
	/// record shrinks to the three int fields, iItemID, iRevID and iType.
	/// </summary>
	public static readonly uint VERSION_wNpcUnitID = (uint)(374U);
	public static readonly uint VERSION_wPlayerUnitID = (uint)(374U);
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// The method rejects a null or empty array, or a size larger than the array, before writing
	/// anything. buffer and usedSize change only when packing succeeds; on any error both keep
	/// their old values.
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
		// A cutVer of 0, or any value above 374 such as 500, is replaced by 374, so all five
		// fields are written.
		if (0U == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		if (VERSION_wNpcUnitID <= cutVer)
		{
		iRet = destBuf.writeUInt16(wNpcUnitID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		
		if (VERSION_wPlayerUnitID <= cutVer)
		{
		iRet = destBuf.writeUInt16(wPlayerUnitID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		
		// Fields without a version constant are written for every accepted cutVer. They must stay
		// in the same order here and in unpack, or the reader takes each later field from the
		// wrong bytes.
		iRet = destBuf.writeInt32(iItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt32(iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt32(iType);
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
		// usedSize is set even when unpacking fails, so it shows how far reading got.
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
		
		if (VERSION_wNpcUnitID <= cutVer)
		{
		iRet = srcBuf.readUInt16(ref wNpcUnitID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			// Zeroing the skipped field keeps a reused object from holding a value left by an
			// earlier unpack.
			wNpcUnitID = 0;
		}
		
		if (VERSION_wPlayerUnitID <= cutVer)
		{
		iRet = srcBuf.readUInt16(ref wPlayerUnitID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		}
		else
		{
			wPlayerUnitID = 0;
		}
		
		// If a read fails here or later, fields already read keep their new values and the rest
		// keep their old ones.
		iRet = srcBuf.readInt32(ref iItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
}
}
