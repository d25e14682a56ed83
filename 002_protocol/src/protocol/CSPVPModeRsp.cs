using tsf4g_tdr_csharp;


namespace protocol
{
public class CSPVPModeRsp :  tsf4g_csharp_interface , IPackable, IUnpackable 
{
	
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Because CURRVERSION equals BASEVERSION, every cutVer passed in ends up as 1 once it has been
	/// settled.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	public int iEno;
	public short nOperation;
	public CSMatchCommon stMatchCommon;
	public CommPVPModeDataRsp stPVPModeDataRsp;
	
	public CSPVPModeRsp()
	{
		stMatchCommon = new CSMatchCommon();
		stPVPModeDataRsp = new CommPVPModeDataRsp();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
		
	/// <summary>
	/// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or a size past its
	/// end. buffer and usedSize are only updated on success.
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
		
		// Worked cases: 0 becomes 1 and 5 becomes 1, so nested structures here are always packed
		// at version 1.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// iEno leads the message, ahead of the operation code. Any reader must consume these 4
		// bytes before the 2-byte code.
		iRet = destBuf.writeInt32(this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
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
		
		// The operation code selects which CommPVPModeDataRsp member is serialized; it is widened
		// from short to long for the call.
		long selector = this.nOperation;
		iRet = this.stPVPModeDataRsp.pack(selector,ref destBuf,cutVer);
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
		
		// Set even after a failed decode, reflecting the bytes srcBuf had consumed at that point.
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
		
		// Decoding writes straight into the fields. An error partway leaves earlier fields updated
		// and later ones unchanged.
		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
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
		
		long selector = this.nOperation;
		iRet = this.stPVPModeDataRsp.unpack(selector,ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

}
}
