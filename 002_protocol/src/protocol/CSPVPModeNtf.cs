/*
 * Converts a PVP mode notification to and from TDR buffers. The wire layout is a 16-bit operation
 * code, then the stMatchCommon structure, then a payload that CommPVPModeDataNtf chooses using
 * that operation code. The byte-array pack and unpack overloads wrap the array in a write or read
 * buffer and hand off to the buffer overloads. Those overloads settle the cut version and process
 * the three parts in fixed order, stopping at the first error.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
public class CSPVPModeNtf :  tsf4g_csharp_interface , IPackable, IUnpackable 
{
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 618;
	public short nOperation;
	public CSMatchCommon stMatchCommon;
	public CommPVPModeDataNtf stPVPModeDataNotify;
	
	public CSPVPModeNtf()
	{
		stMatchCommon = new CSMatchCommon();
		stPVPModeDataNotify = new CommPVPModeDataNtf();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
		
	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array. On any error, buffer and
	/// usedSize keep the caller's values; they are replaced only after a successful pack.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (null == buffer || 0 == buffer.GetLength(0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
		
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = hostBuf.getBeginPtr();
			usedSize = hostBuf.getUsedSize();
		}
		
		return iRet;
	}
		
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// A cutVer of 0, or one newer than CURRVERSION, means "current": 0 and 700 both become
		// 618, while 5 stays 5 and is passed down to the nested structures.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// nOperation has to be written before the payload, because unpack must read it first to
		// know which union member to decode.
		iRet = destBuf.writeInt16(this.nOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = this.stMatchCommon.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// The short operation code is widened and reused as the union selector. If the value
		// matches no member, no payload bytes are written and packing still succeeds.
		long selector = this.nOperation;
		iRet = this.stPVPModeDataNotify.pack(selector,ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (null == buffer || 0 == buffer.GetLength(0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		
		// usedSize is set even when decoding fails, reporting whatever srcBuf counted as consumed.
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}
		
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Fields are filled in place as they are read. If a later step fails, this object is left
		// holding a partly decoded message.
		iRet = srcBuf.readInt16(ref this.nOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = this.stMatchCommon.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		long selector = this.nOperation;
		iRet = this.stPVPModeDataNotify.unpack(selector,ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

}
}
