/*
 * Converts a request holding only the int32 iReserve to and from TDR buffers. The byte-array
 * overloads check the array and delegate to the buffer overloads. Unlike a base version of 1, both
 * versions here are 65, so only one cutVer is accepted after settling.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSPvpDataReq.cs
///@brief 客户端请求Pvp数据
/// 

namespace protocol
{
public class CSPvpDataReq : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSPvpDataReq()
	{
		iReserve = 0;
	}
	public static readonly uint BASEVERSION = (uint)(65);
	public static readonly uint CURRVERSION = (uint)(65);


	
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
		// A null or empty array, or a size past its end, is refused up front.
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

		// On failure these are skipped, and the caller's buffer and usedSize remain unchanged.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above 65 becomes 65. Any value from 1 to 64 is kept and then fails the
		// next check with TDR_ERR_CUTVER_TOO_SMALL.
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

		// usedSize is written regardless of the inner result.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// The same settling as pack: 0 or above 65 becomes 65, and 1..64 is rejected.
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
