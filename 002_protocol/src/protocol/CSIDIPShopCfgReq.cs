/*
 * Converts a request holding just the int32 iReserve to and from TDR buffers. The byte-array entry
 * points validate the array and delegate to the TdrWriteBuf or TdrReadBuf overloads, which settle
 * cutVer and move the single field.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSIDIPShopCfgReq.cs
///@brief 客户端发送商店配置列表请求
/// 

namespace protocol
{
public class CSIDIPShopCfgReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSIDIPShopCfgReq()
	{
		iReserve = 0;
	}
	public static readonly uint BASEVERSION = (uint)(1);
	public static readonly uint CURRVERSION = (uint)(1);


	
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
		// A null or empty array, or a size beyond its length, is refused before any wrapping.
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

		// The caller's buffer and usedSize are updated only when packing succeeded.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// With BASEVERSION and CURRVERSION both 1, a cutVer of 0, 1 or anything larger settles to
		// 1, so the following error return is not reached here.
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeInt32(this.iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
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

		// The read count is reported whether or not the inner unpack succeeded.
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

		// This must stay the only field, in the same position as in pack, or the two sides stop
		// agreeing on the layout.
		iRet = srcBuf.readInt32(ref this.iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		return iRet;
	}
	
	
	
	public int iReserve;
}
}
