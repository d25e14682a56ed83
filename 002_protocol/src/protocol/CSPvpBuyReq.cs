/*
 * Converts a request of three int32 fields, iCommodityID, iType and iBuyNum, to and from TDR
 * buffers. The byte-array overloads check the buffer and delegate to the buffer overloads, which
 * first settle cutVer into 1..612. iBuyNum is version-gated: it is written and read only when the
 * settled cutVer is at least VERSION_iBuyNum. Both sides must therefore use the same cutVer for
 * their field layouts to agree.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSPvpBuyReq.cs
///@brief 客户端请求商店购买物品
/// 

namespace protocol
{
public class CSPvpBuyReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSPvpBuyReq()
	{
		iCommodityID = 0;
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
		// A null or empty array, or a size larger than it, returns an error before any buffer is
		// wrapped.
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

		// Reached only on success, so a failed pack leaves buffer and usedSize as the caller
		// passed them.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// For example, 0 or 700 becomes 612 and all three fields are written, while 600 stays 600
		// and only iCommodityID and iType are written.
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeInt32(this.iCommodityID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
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

		// This is set even after a failed inner unpack.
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

		iRet = srcBuf.readInt32(ref this.iCommodityID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		// Below 612 the field is absent from the stream, and it is reset to 0 so that no earlier
		// value survives.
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
	
	
	public int iCommodityID;
	
	public int iType;
	/// <summary>
	/// The version from which iBuyNum is on the wire; it equals CURRVERSION, so the default cutVer
	/// of 0 includes the field.
	/// </summary>
	public static readonly uint VERSION_iBuyNum = (uint)(612);
	
	public int iBuyNum;
}
}
