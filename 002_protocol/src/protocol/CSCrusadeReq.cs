/*
 * Serializes a request made of a one-byte operation code followed by a payload whose layout that
 * code selects. Packing writes chOp first and then passes chOp to CSCrusadeReqData as the
 * selector, so the matching member is written. Unpacking mirrors this order: it reads chOp before
 * the payload, so the selector is known when the payload is read. The byte-array overloads wrap
 * the caller's array in a TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSCrusadeReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public sbyte chOp;
	public CSCrusadeReqData stDataReq;
	public CSCrusadeReq()
	{
		// The payload holder is created up front so pack and unpack can dispatch into it without
		// first checking for null.
		stDataReq = new CSCrusadeReqData();
	}

	public static readonly uint BASEVERSION = 261;
	public static readonly uint CURRVERSION = 684;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// size may be smaller than the array, so only a prefix of it is used; a size larger than
		// the array is rejected.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one above 684, is clamped to CURRVERSION. Anything still below 261 is
		// rejected, so for example cutVer 100 gives TDR_ERR_CUTVER_TOO_SMALL.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = destBuf.writeInt8(chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}

		// chOp is signed, so a byte such as 0xFF becomes selector -1 here, not 255.
		long _unique_selector = chOp;

		_error = stDataReq.pack(_unique_selector, ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		return _error;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is reported even on failure, showing how far reading got before the error.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}


	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = srcBuf.readInt8(ref chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}

		long _unique_selector = chOp;

		_error = stDataReq.unpack(_unique_selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		return _error;
	}
}
} // end of namespace protocol
