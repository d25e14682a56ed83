/*
 * Packs and unpacks a response of an operation byte, a result code, a union payload chosen by that
 * byte, and an optional time value. chOp is written or read first and then used as the union
 * selector, so stDataRes is packed and unpacked through the same branch on both sides. dwNow is
 * present only when cutVer reaches VERSION_dwNow.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSSkinRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 457;
	/// <summary>
	/// dwNow is on the wire only for cutVer 457 and above; since CURRVERSION is also 457, a cutVer
	/// of 0 includes it.
	/// </summary>
	public static readonly UInt32 VERSION_dwNow = 457;
	public SByte chOp;
	public Int32 iRetCode;
	public SkinDataRes stDataRes;
	public UInt32 dwNow;

	/// <summary>
	/// stDataRes is created here so pack and unpack can call into it without a null check.
	/// </summary>
	public CSSkinRes()
	{
		stDataRes = new SkinDataRes();
	}

	public TdrError.ErrorType construct ()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}


	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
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

		iRet = destBuf.writeInt8(chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The union branch is picked from chOp, so changing chOp after filling stDataRes changes
		// which branch gets packed.
		long unionSelector;
		unionSelector = chOp;
		iRet = stDataRes.pack(unionSelector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Example: cutVer 300 ends the record after the union; cutVer 0 or 1000 becomes 457 and
		// appends dwNow.
		if (VERSION_dwNow <= cutVer)
		{
			iRet = destBuf.writeUInt32(dwNow);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrReadBuf srcBuf= new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

		iRet = srcBuf.readInt8(ref this.chOp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iRetCode);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// chOp has just been read from the input, so the selector matches the one the sender used
		// when packing.
		long unionSelector;
		unionSelector = chOp;
		iRet = stDataRes.unpack(unionSelector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_dwNow <= cutVer)
		{
			iRet = srcBuf.readUInt32(ref this.dwNow);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// When dwNow is absent for this cutVer it is cleared so an earlier unpack's value does
			// not linger.
			this.dwNow = 0;
		}


		return iRet;
	}

}
}
