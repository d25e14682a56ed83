/*
 * Converts a message whose only content is the int32 iReserve to and from TDR buffers. The
 * byte-array pack and unpack check the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf,
 * and pass it to the buffer overloads. Those settle the version and then write or read the one
 * field.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSIDIPHotShopCfgReq.cs
///@brief 客户端发送热卖商城物品
/// 

namespace protocol
{
public class CSIDIPHotShopCfgReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSIDIPHotShopCfgReq()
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
		// Rejects a null or empty array, or a size larger than the array, before any buffer object
		// is built.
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

		// These lines run only on success, so after a failed pack the caller's buffer and usedSize
		// keep their old values.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above CURRVERSION becomes CURRVERSION. With both versions at 1, any
		// cutVer ends up as 1, so the too-small check below cannot fire for this class.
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

		// usedSize is set even when the inner unpack failed, so it reports how far reading got.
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

		iRet = srcBuf.readInt32(ref this.iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		return iRet;
	}
	
	
	
	public int iReserve;
}
}
