using tsf4g_tdr_csharp;


namespace protocol {
public class GuildMemberLiveness : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public GuildMemberLiveness(){
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 292;
	/// <summary>
	/// This equals CURRVERSION, so the default cutVer of 0, clamped to 292, includes the weekly
	/// field.
	/// </summary>
	public static readonly uint VERSION_iWeeklyLiveness = 292;
	
	//add fields
	public int iLiveness;
	public int iDailyLiveness;
	public int iSignCount;
	public int iWeeklyLiveness;
	
	public TdrError.ErrorType construct(){
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		return ret;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		// buffer and usedSize are updated only if every write succeeded.
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
		if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		
		
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iDailyLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iSignCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		// For cutVer 1 to 291 this field is left out of the encoding entirely.
		if( VERSION_iWeeklyLiveness <= cutVer )
		{
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iWeeklyLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		}
		
		return ret;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		// usedSize is reported even on failure, showing how many bytes were consumed.
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
		if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		
		
		ret = srcBuf.readInt32(ref this.iLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iDailyLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iSignCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		if( VERSION_iWeeklyLiveness <= cutVer )
		{
		ret = srcBuf.readInt32(ref this.iWeeklyLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		else
		{
		// Older payloads carry no weekly value, so it is set to zero instead of keeping whatever
		// the object held.
		this.iWeeklyLiveness = 0;
		}
		
		return ret;
	}
};

}
