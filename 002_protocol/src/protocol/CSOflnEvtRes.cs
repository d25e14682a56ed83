/*
 * Serializes an offline-event response as a signed byte op code, a 32-bit error code iEno, and
 * then a payload chosen by the op code. Pack and unpack handle the two fixed fields first and then
 * hand chOp to CSOflnEvtResData, which picks the matching sub-message. For example, chOp 5 writes
 * the op byte, the 32-bit iEno and then the single bEventType byte of CSOflnEvtDelTypeRes. An op
 * code that CSOflnEvtResData does not know adds no payload at all.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSOflnEvtRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// 653 equals CSOflnEvtResData's CURRVERSION, so a cutVer clamped here passes through unchanged
    /// when it is clamped again there.
    /// </summary>
    public static readonly uint CURRVERSION = 653;

	public sbyte chOp;
	public int iEno;
	public CSOflnEvtResData stDataRes = new CSOflnEvtResData();

	#region Construction and Destruction

	public CSOflnEvtRes()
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
		
		// 写入字段 iEno 的值
		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// iEno lies between the op code and the payload, so unpack must read iEno before it hands
		// the selector to stDataRes, or the payload would be read from the wrong position.
		long selector = chOp;
		iRet = stDataRes.pack(selector, ref destBuf, cutVer);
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
		
		// 读出字段 iEno 的值
		iRet = srcBuf.readInt32(ref iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// The selector is the chOp just read. If it names no known payload, unpack stops after
		// iEno and still returns success.
		long selector = chOp;
		iRet = stDataRes.unpack(selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;

	}
}

}
