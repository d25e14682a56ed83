/*
 * Defines two message bodies that serialize themselves in a fixed field order: a request carrying
 * one 64-bit value, and a response carrying an Int32 followed by a nested result structure. Each
 * type has a byte-array pack/unpack and a buffer-level pack/unpack. The byte-array form validates
 * the array, wraps it in a TdrWriteBuf or TdrReadBuf and delegates to the buffer-level form. That
 * form normalizes cutVer, then writes or reads the fields one by one and returns the first
 * non-success code. The response uses the buffer-level form to embed the result structure's own
 * pack and unpack in the same stream.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSLotteryRoleInfoReq:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public UInt64 ullGID;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before any writing. buffer
	/// and usedSize are assigned only when the inner pack returns the zero value, so on failure the
	/// caller's values stay as passed in.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both constants at 1,
		// a cutVer of 0 or of 7 becomes 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt64(ullGID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		// usedSize is assigned whether or not unpack succeeded, unlike the byte-array pack, which
		// reports only on success.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		iRet = srcBuf.readUInt64(ref ullGID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
}
}

namespace protocol
{
public class CSLotteryRoleInfoRsp:tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION=1;
	public static readonly uint CURRVERSION=1;
	public System.Int32 iEno;
	public LotteryRoleInfoResult stResultInfo;
	/// <summary>
	/// stResultInfo is created here so that pack and unpack can call into it directly without a
	/// null check.
	/// </summary>
	public CSLotteryRoleInfoRsp()
	{
		stResultInfo = new LotteryRoleInfoResult();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf , cutVer);
		if (0 == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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
		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The nested structure goes after iEno in the same destBuf with the already-normalized
		// cutVer; unpack must read the two in this same order or every later byte is misread.
		iRet = stResultInfo.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,UInt32 cutVer)
	{
		if(null==buffer || 0==buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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
		iRet = srcBuf.readInt32(ref iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = stResultInfo.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		return iRet;
	}
}
}
