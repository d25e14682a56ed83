using tsf4g_tdr_csharp;


namespace protocol {
public class GuildGSData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public GuildGSData(){
		szGuildName = new byte[32];
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION equals the newest field's version, 550, so the default cutVer includes every
	/// field.
	/// </summary>
	public static readonly uint CURRVERSION = 550;
	public static readonly uint VERSION_chBadge = 450;
	public static readonly uint VERSION_iDailyGuildMoney = 476;
	public static readonly uint VERSION_iDailyLiveness = 550;
	public static readonly uint LENGTH_szGuildName = 32;
	
	//add fields
	public ulong ullGuildID;
	public byte[]  szGuildName;
	public sbyte chBadge;
	public int iDailyGuildMoney;
	public int iDailyLiveness;
	
	public TdrError.ErrorType construct(){
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		return ret;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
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
		
		
		
		ret = (TdrError.ErrorType)destBuf.writeUInt64(this.ullGuildID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		{
		// Records where the 4-byte length prefix goes, so it can be overwritten once the string's
		// real size is known.
		int sizeInfoPos = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		int dataPos = destBuf.getUsedSize();
		// Counts bytes up to the first zero; 32 non-zero bytes would leave no room for the
		// terminator, hence the >= 32 rejection.
		int writeLen = TdrTypeUtil.cstrlen(this.szGuildName); 
		if (writeLen >= 32) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
		ret = (TdrError.ErrorType)destBuf.writeCString(this.szGuildName, writeLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		// The explicit zero byte is counted in the length; for example, a 5-byte name gives
		// realLen 6.
		ret = (TdrError.ErrorType)destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		uint realLen = (uint)(destBuf.getUsedSize() - dataPos);
		// Writes realLen at sizeInfoPos, overwriting the reserved slot rather than appending.
		ret = (TdrError.ErrorType)destBuf.writeUInt32(realLen, sizeInfoPos);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		}
		
		// Trailing fields are gated by version: cutVer 476 writes chBadge and iDailyGuildMoney but
		// not iDailyLiveness, and cutVer 449 writes none of them.
		if( VERSION_chBadge <= cutVer )
		{
		ret = (TdrError.ErrorType)destBuf.writeInt8(this.chBadge);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		}
		
		if( VERSION_iDailyGuildMoney <= cutVer )
		{
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iDailyGuildMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		}
		
		if( VERSION_iDailyLiveness <= cutVer )
		{
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iDailyLiveness);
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
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
		if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		
		
		ret = srcBuf.readUInt64(ref this.ullGuildID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		uint sizeInfo10 = 0;
		ret = srcBuf.readUInt32(ref sizeInfo10);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		// The declared length is checked against the bytes left in the input before anything is
		// copied.
		if (srcBuf.getLeftSize() < (int)sizeInfo10) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		// A new array is allocated only when the incoming length is larger than the current array,
		// and never beyond 32 bytes.
		if (sizeInfo10 > this.szGuildName.GetLength(0))
		{
			if (sizeInfo10 > LENGTH_szGuildName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			this.szGuildName = new byte[sizeInfo10];
		}
		// A length of 0 is rejected because even an empty name carries its terminating zero.
		if (1 > sizeInfo10)	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		ret = srcBuf.readCString(ref this.szGuildName, (int)sizeInfo10);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		// The last byte must be zero and no earlier byte may be zero; for example, length 6
		// holding "ab\0de\0" fails, since cstrlen gives 2, plus 1 is 3, not 6.
		if (0 != this.szGuildName[sizeInfo10-1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		int cstrLen = TdrTypeUtil.cstrlen(this.szGuildName) + 1;
		if (sizeInfo10 != cstrLen) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		
		
		
		
		if( VERSION_chBadge <= cutVer )
		{
		ret = srcBuf.readInt8(ref this.chBadge);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		else
		{
		// Fields absent at an older cutVer are reset to 0 instead of keeping stale values.
		this.chBadge = 0;
		}
		
		if( VERSION_iDailyGuildMoney <= cutVer )
		{
		ret = srcBuf.readInt32(ref this.iDailyGuildMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		else
		{
		this.iDailyGuildMoney = 0;
		}
		
		if( VERSION_iDailyLiveness <= cutVer )
		{
		ret = srcBuf.readInt32(ref this.iDailyLiveness);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		else
		{
		this.iDailyLiveness = 0;
		}
		
		return ret;
	}
};

}
