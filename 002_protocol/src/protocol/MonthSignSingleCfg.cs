using tsf4g_tdr_csharp;


namespace protocol {
public class MonthSignSingleCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public MonthSignSingleCfg(){
		szMonthGuns = new byte[32];
		// The thirty-one slots match the upper bound checked on iDayCount.
		astDaySignCfg = new DaySignSingleCfg[31];
		for (int i=0; i<31; ++i){
			astDaySignCfg[i] = new DaySignSingleCfg();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 630;
	/// <summary>
	/// With cutVer below 630 the string is absent and the record starts directly with iDayCount.
	/// </summary>
	public static readonly uint VERSION_szMonthGuns = 630;
	public static readonly uint LENGTH_szMonthGuns = 32;
	
	//add fields
	public byte[]  szMonthGuns;
	public int iDayCount;
	public DaySignSingleCfg[] astDaySignCfg;
	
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
		
		
		
		if (VERSION_szMonthGuns <= cutVer)
		{
		// The prefix slot is reserved first and overwritten with the real length after the string
		// and its zero byte are written; for example, "ab" yields a prefix of 3.
		int sizeInfoPos = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		int dataPos = destBuf.getUsedSize();
		int writeLen = TdrTypeUtil.cstrlen(this.szMonthGuns); 
		// At most 31 visible bytes are allowed, so the terminator still fits within the 32-byte
		// field.
		if (writeLen >= 32) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
		ret = (TdrError.ErrorType)destBuf.writeCString(this.szMonthGuns, writeLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		ret = (TdrError.ErrorType)destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		uint realLen = (uint)(destBuf.getUsedSize() - dataPos);
		ret = (TdrError.ErrorType)destBuf.writeUInt32(realLen, sizeInfoPos);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			return ret;
		}
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iDayCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		{
		// Valid counts are 0 to 31; when these checks fail, the count has already been written to
		// the buffer.
		if (0 > this.iDayCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
		if (31 < this.iDayCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		// Catches an array shorter than iDayCount, such as one left by unpack when iDayCount was
		// later raised.
		if (this.astDaySignCfg.Length < this.iDayCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		
		for (int i=0; i<this.iDayCount; ++i)
		{
		ret = this.astDaySignCfg[i].pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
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
		
		if (VERSION_szMonthGuns <= cutVer)
		{
		uint sizeInfo1 = 0;
		ret = srcBuf.readUInt32(ref sizeInfo1);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		// The declared length must fit in the remaining input before any byte is copied.
		if (srcBuf.getLeftSize() < (int)sizeInfo1) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		// The array grows only when the declared length exceeds its current size, and never beyond
		// LENGTH_szMonthGuns.
		if (sizeInfo1 > this.szMonthGuns.GetLength(0))
		{
			if (sizeInfo1 > LENGTH_szMonthGuns) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			this.szMonthGuns = new byte[sizeInfo1];
		}
		// A zero length is rejected because the encoded string always includes its terminator.
		if (1 > sizeInfo1)	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		ret = srcBuf.readCString(ref this.szMonthGuns, (int)sizeInfo1);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		// Requires the final byte to be zero and no earlier zero, so the declared length must
		// equal the text length plus one.
		if (0 != this.szMonthGuns[sizeInfo1-1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		int cstrLen = TdrTypeUtil.cstrlen(this.szMonthGuns) + 1;
		if (sizeInfo1 != cstrLen) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		else
		{
		}
		
		// With cutVer below 630 szMonthGuns is not touched, so it keeps whatever the object
		// already held.
		ret = srcBuf.readInt32(ref this.iDayCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		{
		if (0 > this.iDayCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
		if (31 < this.iDayCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		
		// Exactly iDayCount fresh records are allocated before reading, so no entries from an
		// earlier unpack carry over.
		this.astDaySignCfg = new DaySignSingleCfg[this.iDayCount];
		for (int i=0; i<this.iDayCount; ++i){
			this.astDaySignCfg[i] = new DaySignSingleCfg();
		}
		for (int i = 0; i < this.iDayCount; ++i)
		{
		ret = this.astDaySignCfg[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		}
		
		return ret;
	}
};

}
