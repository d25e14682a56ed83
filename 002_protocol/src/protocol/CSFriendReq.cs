/*
 * Turns a friend request into bytes and back as a one-byte operation code followed by a body whose
 * layout that code selects. pack writes chOperation, then passes it, converted to Int64, as the
 * selector to stFriendDataReq. unpack reads the byte first and uses it in the same way, so the
 * byte must come before the body on the wire. The byte-array overloads wrap the array and call the
 * buffer overloads, which adjust cutVer to CURRVERSION (490) when it is 0 or larger than that.
 */
using System;
using tsf4g_tdr_csharp;


namespace protocol 
{
public class CSFriendReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 490;
	public SByte chOperation;
	public CSFriendDataReq stFriendDataReq;
	public CSFriendReq()
	{
		// The body object is created here, once, so pack and unpack can call it directly. It is
		// reused across every pack and unpack of this request.
		stFriendDataReq = new CSFriendDataReq();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			// usedSize covers both the operation byte and the body, since both go into the same
			// destBuf.
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if(cutVer == 0 || CURRVERSION < cutVer)
		{
				cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt8( (SByte)chOperation );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// The SByte is sign-extended, so an operation byte of -1 becomes selector -1, not 255.
		Int64 iChoice0 = (Int64)chOperation;
		ret = stFriendDataReq.pack(iChoice0, ref destBuf, cutVer);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
				cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		ret = srcBuf.readInt8(ref chOperation);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		Int64 iChoice0= (Int64)chOperation;
		// The body is decoded with the operation just read, so the operation byte alone decides
		// how the remaining bytes are interpreted.
		ret = stFriendDataReq.unpack(iChoice0, ref srcBuf, cutVer);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}
}
