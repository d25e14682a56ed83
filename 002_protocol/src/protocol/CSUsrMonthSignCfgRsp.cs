/*
 * Serializes a reply of four parts in a fixed order: two ints, a nested MonthSignSingleCfg, then a
 * counted list of MonthSignAwardExtraCfg entries. iExtraCount is the count and must lie in 0..31.
 * The buffer-based pack and unpack clamp cutVer once and pass it to every nested structure, so one
 * version governs the whole message. Packing reads the array as it stands. Unpacking replaces the
 * array with one sized to the received count, which limits what a later pack of the same object
 * accepts.
 */
using System;
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace protocol
{
public class CSUsrMonthSignCfgRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public int iErrNo;
	public int iMonth;
	public MonthSignSingleCfg stMonthSignCfg = new MonthSignSingleCfg();
	public int iExtraCount;	//extra count
	/// <summary>
	/// The array starts with 31 slots, the largest count the checks below allow.
	/// </summary>
	public MonthSignAwardExtraCfg[] astMonthSignAwardExtraCfgs = new MonthSignAwardExtraCfg[31];

	public static readonly uint BASEVERSION = (1);
	public static readonly uint CURRVERSION = (630);

	public CSUsrMonthSignCfgRsp()
	{
		// Filling every slot lets pack call pack on each of the first iExtraCount entries without
		// meeting a null.
		for(int i=0; i<31; ++i)
		{
			astMonthSignAwardExtraCfgs[i] = new MonthSignAwardExtraCfg();
		}
	}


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

		// CURRVERSION here is 630, so cutVer 0 or 1000 packs with version 630 and passes it down
		// to the nested structures.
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
		iRet = destBuf.writeInt32(iMonth);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stMonthSignCfg.pack(ref destBuf, cutVer);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The count is written before it is range-checked, so a bad count fails with bytes already
		// in the buffer. The byte-array wrapper then leaves usedSize unchanged.
		iRet = destBuf.writeInt32(iExtraCount);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(iExtraCount < (Int32)0)
		{
			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iExtraCount > (Int32)(31))
		{
			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// After an unpack the array holds exactly the received count. For example, unpacking 5
		// entries and then setting iExtraCount to 6 makes the next pack fail here.
		if (astMonthSignAwardExtraCfgs.Length < iExtraCount)
		{
			return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i2=0; i2<iExtraCount; ++i2)
		{
			iRet = astMonthSignAwardExtraCfgs[i2].pack(ref destBuf, cutVer);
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
		iRet = srcBuf.readInt32(ref iMonth);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stMonthSignCfg.unpack(ref srcBuf, cutVer);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iExtraCount);
		if (ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(iExtraCount < (Int32)0)
		{
			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iExtraCount > (Int32)(31))
		{
			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The range checks above keep this allocation at 0..31 entries, and a count of 0 gives an
		// empty array. The new array drops any slots beyond the count.
		astMonthSignAwardExtraCfgs = new MonthSignAwardExtraCfg[iExtraCount];
		for(int i=0; i<iExtraCount; ++i)
		{
			astMonthSignAwardExtraCfgs[i] = new MonthSignAwardExtraCfg();
		}
		for (int i2=0; i2<iExtraCount; ++i2)
		{
			iRet = astMonthSignAwardExtraCfgs[i2].unpack(ref srcBuf, cutVer);
			if (ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
