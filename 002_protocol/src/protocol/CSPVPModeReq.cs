using tsf4g_tdr_csharp;


namespace protocol
{
public class CSPVPModeReq :  tsf4g_csharp_interface , IPackable, IUnpackable 
{
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 587;
	public short nOperation;
	public CSMatchCommon stMatchCommon;
	public CommPVPModeDataReq stPVPModeDataReq;
	
	public CSPVPModeReq()
	{
		stMatchCommon = new CSMatchCommon();
		stPVPModeDataReq = new CommPVPModeDataReq();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
		
	/// <summary>
	/// Only a non-null, non-empty array with size within its length is accepted. The caller's
	/// buffer and usedSize are replaced only when packing succeeds.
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
		
		// An input of 0, or one above 587, is treated as the current version: 600 becomes 587,
		// while 300 is kept and forwarded to the nested pack calls.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Order matters: the operation code precedes the payload so the decoder can pick the
		// payload member before reading it.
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
		
		// The same nOperation value steers both encoding and decoding. Changing it between the two
		// calls means a different payload member is read than was written.
		long selector = this.nOperation;
		iRet = this.stPVPModeDataReq.pack(selector,ref destBuf,cutVer);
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
		
		// Assigned regardless of the result, so after an error it still shows how many bytes
		// srcBuf consumed.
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
		
		// The selector comes from the nOperation just read off the wire, not from any earlier
		// value held by this object.
		long selector = this.nOperation;
		iRet = this.stPVPModeDataReq.unpack(selector,ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

}
}
