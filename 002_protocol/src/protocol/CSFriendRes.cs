/*
 * Turns a friend response into bytes and back as an error code, a one-byte operation and a body
 * chosen by that operation. pack writes iEno and chOperation, then has stFriendDataRes write only
 * the branch whose selector equals chOperation. unpack reads the same two fields and passes the
 * operation back as the selector, which is how the reader knows the body's layout. An operation
 * that has no branch in CSFriendDataRes gives an empty body and no error.
 */
using System;
using tsf4g_tdr_csharp;


namespace protocol 
{
public class CSFriendRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 674;
	public Int32 iEno;
	public SByte chOperation;
	public CSFriendDataRes stFriendDataRes;
	public CSFriendRes()
	{
		// The union body is created once here, and its branch members are created later by its
		// select method as they are used.
		stFriendDataRes = new CSFriendDataRes();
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

		// iEno comes first on the wire, ahead of the operation byte and body.
		ret = destBuf.writeInt32( (Int32)iEno );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt8( (SByte)chOperation );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// chOperation is sign-extended to Int64, so a negative operation matches no branch and
		// nothing more is written after it.
		Int64 iChoice0 = (Int64)chOperation;
		ret = stFriendDataRes.pack(iChoice0, ref destBuf, cutVer);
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


		// The fields are read in the order pack wrote them: iEno, then the operation, then the
		// body.
		ret = srcBuf.readInt32(ref iEno);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt8(ref chOperation);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		Int64 iChoice0= (Int64)chOperation;
		// Members created for other branches by earlier unpacks stay in stFriendDataRes. Only the
		// branch for this operation is refreshed.
		ret = stFriendDataRes.unpack(iChoice0, ref srcBuf, cutVer);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}
}
