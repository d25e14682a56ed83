/*
 * Converts a response of six int32 fields to and from TDR buffers. The fields are iEno,
 * iCommodityID, iNowPvpSorce, iStoreType, iType and iBuyNum. The byte-array overloads validate the
 * buffer and delegate to the buffer overloads. Those settle cutVer into 1..612 and move the fields
 * in that fixed order, with iBuyNum included only from VERSION_iBuyNum on. Pack and unpack must
 * keep the same order and gate, or a reader would take each value from the wrong position.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSPvpBuyRsp.cs
///@brief 服务端回应客户端请求，返回购买结果，如果购买成功，购买物品id保存于iCommodityID
/// 

namespace protocol
{
public class CSPvpBuyRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSPvpBuyRsp()
	{
		iEno = 0;
		iCommodityID = 0;
		iNowPvpSorce = 0;
		iStoreType = 0;
		iType = 0;
		iBuyNum = 0;
	}
	public static readonly uint BASEVERSION = (uint)(1);
	public static readonly uint CURRVERSION = (uint)(612);


	
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType byRet = TdrError.ErrorType.TDR_NO_ERROR;
		return byRet;
	}


	
	public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
	{
		// The array must be non-null and non-empty, and size may not exceed its length.
		if (null == buffer ||
		    0 == buffer.GetLength(0) ||
		    size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(
			ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		// Only a successful pack hands the buffer and used size back to the caller.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above 612 becomes 612; smaller positive values are kept as they are.
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeInt32(this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iCommodityID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iNowPvpSorce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iStoreType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		// For example, with cutVer 612 six fields are written, and with cutVer 500 only the first
		// five.
		if (VERSION_iBuyNum <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iBuyNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		}
		return iRet;
	}


	
	public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
	{
		if (null == buffer ||
		    0 == buffer.GetLength(0) ||
		    size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(
				ref srcBuf, cutVer);

		// The used size is reported even when unpacking stopped on an error.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// Each read returns on its first error, so fields before the failing one already hold new
		// values and the later ones keep their old values.
		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iCommodityID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iNowPvpSorce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iStoreType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		// When the settled cutVer is below 612 the field is not in the stream, so it is set to 0
		// instead of keeping a stale value.
		if (VERSION_iBuyNum <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iBuyNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}
		else
			this.iBuyNum = 0;
		
		return iRet;
	}
	
	
	public int iEno;
	
	public int iCommodityID;
	
	public int iNowPvpSorce;
	
	public int iStoreType;
	
	public int iType;
	/// <summary>
	/// Equal to CURRVERSION, so iBuyNum is present whenever cutVer is 0 or at least 612.
	/// </summary>
	public static readonly uint VERSION_iBuyNum = (uint)(612);
	
	public int iBuyNum;
}
}
