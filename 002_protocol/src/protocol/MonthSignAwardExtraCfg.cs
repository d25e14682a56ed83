using tsf4g_tdr_csharp;


namespace protocol {
public class MonthSignAwardExtraCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public MonthSignAwardExtraCfg(){
		// The five preallocated ItemNode slots match the cap of 5 enforced by pack and unpack.
		astItemInfo = new ItemNode[5];
		for (int i=0; i<5; ++i){
			astItemInfo[i] = new ItemNode();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	
	//add fields
	public int iID;
	public int iAddDay;
	public int iCount;
	public ItemNode[] astItemInfo;
	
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
		
		
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iAddDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		// iCount is written before it is range-checked, so when the check fails the buffer already
		// holds it even though pack returns an error.
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		{
		// Valid counts are 0 to 5; for example, iCount 6 returns TDR_ERR_REFER_SURPASS_COUNT and
		// no items are written.
		if (0 > this.iCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
		if (5 < this.iCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		// Catches an astItemInfo shorter than iCount, such as the exactly sized array unpack
		// leaves behind, after iCount has been raised.
		if (this.astItemInfo.Length < this.iCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		
		for (int i=0; i<this.iCount; ++i)
		{
		// Only the first iCount entries are packed; any slots beyond that are ignored.
		ret = this.astItemInfo[i].pack(ref destBuf, cutVer);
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
		
		
		ret = srcBuf.readInt32(ref this.iID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iAddDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		{
		if (0 > this.iCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
		if (5 < this.iCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		
		// The array is replaced with one sized exactly to iCount, so after unpack
		// astItemInfo.Length equals iCount, possibly 0.
		this.astItemInfo = new ItemNode[this.iCount];
		for (int i=0; i<this.iCount; ++i){
			this.astItemInfo[i] = new ItemNode();
		}
		for (int i = 0; i < this.iCount; ++i)
		{
		// Each item continues reading from the shared srcBuf position, so an item failure stops
		// the loop with later entries still default-constructed.
		ret = this.astItemInfo[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		}
		}
		
		return ret;
	}
};

}
