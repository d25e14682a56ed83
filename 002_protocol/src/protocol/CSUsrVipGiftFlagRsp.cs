/*
 * Serializes two ints followed by a variable run of signed status bytes. The second int,
 * iVipLevel, doubles as the count of status bytes and must lie in 0..100. Pack writes the first
 * iVipLevel entries of szVipGiftStatus. Unpack replaces the array with one holding exactly that
 * many received entries. After an unpack, the array length and iVipLevel therefore match, and
 * raising iVipLevel alone makes the next pack fail.
 */
using System;
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;

namespace protocol
{
public class CSUsrVipGiftFlagRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public int iErrNo;
	public int iVipLevel;
	/// <summary>
	/// The array starts with 100 entries, the highest count the checks allow.
	/// </summary>
	public sbyte[] szVipGiftStatus = new sbyte[100];

	public static readonly uint BASEVERSION = (1);
	public static readonly uint CURRVERSION = (1);

	//default construct
	public ErrorType construct()
	{
		ErrorType iRet = (ErrorType.TDR_NO_ERROR);
		return iRet;
	}

	//pack interface
	public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	//pack interface
	public ErrorType pack(ref  TdrWriteBuf destBuf, uint cutVer)
	{
		ErrorType iRet = ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iErrNo);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The count goes into the buffer before it is validated. An out-of-range iVipLevel
		// therefore fails with those bytes already written, and the byte-array wrapper then leaves
		// usedSize unchanged.
		iRet = destBuf.writeInt32(iVipLevel);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(iVipLevel < (Int32)0)
		{
			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iVipLevel > (Int32)(100))
		{
			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// For example, if an unpack received 3 entries and iVipLevel is then set to 4, this check
		// rejects the pack.
		if (szVipGiftStatus.Length < iVipLevel)
		{
			return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i2=0; i2<iVipLevel; ++i2)
		{
			iRet = destBuf.writeInt8(szVipGiftStatus[i2]);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}

	//unpack interface
	public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	//unpack interface
	public ErrorType unpack(ref  TdrReadBuf srcBuf, uint cutVer)
	{
		ErrorType iRet = ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iErrNo);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iVipLevel);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(iVipLevel < (Int32)0)
		{
			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iVipLevel > (Int32)(100))
		{
			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The range checks above bound this allocation to 0..100 entries. A count of 0 yields an
		// empty array and reads nothing further.
		szVipGiftStatus = new sbyte[iVipLevel];
		for (int i2=0; i2<iVipLevel; ++i2)
		{
			iRet = srcBuf.readInt8(ref szVipGiftStatus[i2]);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
