/*
 * Serializes an offline-event request as a signed byte op code followed by a payload whose layout
 * depends on that code. Pack writes chOp and then asks stDataReq to pack itself with chOp as its
 * selector. Unpack reads chOp first and passes the value just read to stDataReq, so the op code
 * must come before the payload on the wire, and both sides must agree on its meaning.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSOflnEvtReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

	public sbyte chOp;
	/// <summary>
	/// The payload holder is created with the message, so pack and unpack can call into it without
	/// a null check.
	/// </summary>
	public CSOflnEvtReqData stDataReq = new CSOflnEvtReqData();

	#region Construction and Destruction

	public CSOflnEvtReq()
	{
	}

	#endregion
	// ---Construct
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		return iRet;
		
	}
	// ---Pack
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one above 1, is clamped to 1, and this clamped value, not the
		// caller's, is what stDataReq receives.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// 写入字段 chOp 的值
		iRet = destBuf.writeInt8(chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// chOp is widened to long with its sign kept, so an op code of -1 reaches the selector as
		// -1.
		long selector = chOp;
		iRet = stDataReq.pack(selector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
	
	// ---Unpack
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
		
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// 读出字段 chOp 的值
		iRet = srcBuf.readInt8(ref chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// The selector comes from the byte just read, not from any earlier value of chOp, so
		// unpack decodes whichever payload the sender chose.
		long selector = chOp;
		iRet = stDataReq.unpack(selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
}

}
