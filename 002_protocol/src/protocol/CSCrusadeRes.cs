/*
 * Serializes a response in this order: a one-byte operation code, a signed 32-bit result code, an
 * unsigned 32-bit extra parameter, then a payload whose variant the operation code picks. The
 * fixed fields are written and read in the same order. chOp is passed to CSCrusadeResData as the
 * selector only after all three fixed fields are handled. Each step returns the first error it
 * meets, leaving any bytes already written or fields already read in place. The byte-array
 * overloads wrap the caller's array and delegate to the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSCrusadeRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public sbyte chOp;
	public int iEno;
	public uint dwEParam;
	public CSCrusadeResData stDataRes;
	public CSCrusadeRes()
	{
		// Created eagerly so the selector dispatch in pack and unpack has an object to call into.
		stDataRes = new CSCrusadeResData();
	}

	public static readonly uint BASEVERSION = 261;
	/// <summary>
	/// This ceiling of 673 is lower than the request's 684, so a cutVer of 684 is clamped down to
	/// 673 here before the payload sees it.
	/// </summary>
	public static readonly uint CURRVERSION = 673;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// buffer and usedSize are updated only on success; on failure the caller's usedSize
			// keeps its previous value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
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

		_error = destBuf.writeInt8(chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = destBuf.writeUInt32(dwEParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}

		// The selector is taken from chOp as it stands after the fixed fields, so the payload
		// variant always matches the code already on the wire.
		long _unique_selector = chOp;

		_error = stDataRes.pack(_unique_selector, ref destBuf,cutVer);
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
		// Unlike pack, this sets usedSize whatever the outcome, so a caller can see how many bytes
		// were consumed before a failure.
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
		_error = srcBuf.readInt32(ref iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = srcBuf.readUInt32(ref dwEParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}

		long _unique_selector = chOp;

		_error = stDataRes.unpack(_unique_selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		return _error;
	}
}
} // end of namespace protocol
