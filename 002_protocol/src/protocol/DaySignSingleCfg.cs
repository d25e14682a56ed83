/*
 * Serializes one day's sign-in reward entry as nine fields in a fixed order: seven 32-bit integers
 * and two single bytes. The byte-array overloads of pack and unpack check the caller's buffer,
 * wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer overloads. Those overloads
 * write or read the fields in declaration order and stop at the first error code. The encoding
 * carries no field names, so both directions must keep exactly the same field order.
 */
using tsf4g_tdr_csharp;


namespace protocol {
public class DaySignSingleCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public DaySignSingleCfg(){
	}
	/// <summary>
	/// BASEVERSION and CURRVERSION are both 1, so every accepted cutVer collapses to 1 and no field
	/// here is version-gated.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	
	//add fields
	public int iID;
	public int iMonth;
	public int iDay;
	public byte bAwardType;
	public int iAwardNum;
	public int iAwardID;
	public int iRevID;
	public byte bVipLevel;
	public int iAwardTimes;
	
	/// <summary>
	/// Does no initialization and reports success; the fields keep their C# defaults of zero.
	/// </summary>
	public TdrError.ErrorType construct(){
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		return ret;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty buffer, or a size larger than the array, before any byte is
		// written.
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// buffer and usedSize are updated only on success; on failure the caller's usedSize
			// keeps its previous value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		// A cutVer of 0, or anything above CURRVERSION, is treated as the current version; for
		// example, cutVer 7 becomes 1.
		if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
		if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		
		
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iMonth);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		// bAwardType is written as a single byte, as bVipLevel is below, so the encoded record is
		// 7×4 + 2 = 30 bytes long.
		ret = (TdrError.ErrorType)destBuf.writeUInt8(this.bAwardType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iAwardNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iAwardID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeUInt8(this.bVipLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		ret = (TdrError.ErrorType)destBuf.writeInt32(this.iAwardTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			return ret;
		
		return ret;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		// Unlike pack, this sets usedSize even when unpacking fails, so it reports how far the
		// read got.
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
		if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		
		
		// Fields are filled in place as they are read, so a failure partway leaves the earlier
		// fields overwritten and the later ones unchanged.
		ret = srcBuf.readInt32(ref this.iID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iMonth);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readUInt8(ref this.bAwardType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iAwardNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iAwardID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iRevID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readUInt8(ref this.bVipLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		ret = srcBuf.readInt32(ref this.iAwardTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret) return ret;
		
		return ret;
	}
};

}
