/*
 * Carries a response of iEno, iUpdateTime and a count iCount, followed by up to 200
 * CSRawMatExchange entries, each of which nests its own counted CSExchangeDetail array. Pack
 * writes the three integers and then the first iCount entries, each entry packing itself into the
 * same writer at the same cutVer. Unpack reads the integers, rebuilds astExchangeEntry at exactly
 * iCount elements and lets each new entry read itself from the same reader. An error from any
 * nested entry stops the loop and is returned unchanged.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMatExchangeTableRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatExchangeTableRsp()
	{
		// All 200 slots are created up front so a sender can fill entries and then set iCount;
		// pack only needs Length >= iCount.
		astExchangeEntry = new CSRawMatExchange[200];
		for (int i=0; i<200;i++)
		{
			astExchangeEntry[i] = new CSRawMatExchange();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iEno; 
	public int iUpdateTime; 
	public int iCount; 
	public CSRawMatExchange[] astExchangeEntry; 

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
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

		iRet = destBuf.writeInt32(iEno);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iUpdateTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// These checks run after iCount has already been written. The accepted range is 0 to 200;
		// for example, 201 returns TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (200 < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (astExchangeEntry.Length < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

        for (int i = 0; i < iCount; i++)
		{
			// Each entry writes its five integers followed by its own details, so the output size
			// depends on every nested iCount as well as on this one.
			iRet = astExchangeEntry[i].pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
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

		iRet = srcBuf.readInt32(ref iEno);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iUpdateTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (0 > iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (200 < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is replaced even if a later entry fails, so after an error it holds iCount new
		// entries with only the earlier ones read. A later pack with iCount larger than this
		// length fails with TDR_ERR_VAR_ARRAY_CONFLICT.
		astExchangeEntry = new CSRawMatExchange[iCount];
		for (int i = 0; i < iCount; i++)
		{
			astExchangeEntry[i] = new CSRawMatExchange();
		}

        for (int i = 0; i < iCount; i++)
		{
			iRet = astExchangeEntry[i].unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}
}
}
