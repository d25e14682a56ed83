/*
 * Describes one entry of CSMatExchangeTableRsp: five 32-bit integers followed by a counted array
 * of up to 15 CSExchangeDetail pairs. Pack writes iExchangeResID, iExchangeRevID, iTagID, iCount
 * and iDailyExchangeMaxCount, then the first iCount details. Unpack reads the same five integers,
 * rebuilds astExchangeDetail at exactly iCount elements and reads each detail. The count is not
 * the field just before the array, so on the wire iDailyExchangeMaxCount sits between iCount and
 * the details. cutVer is normalized to 1 and passed down, so each detail is written and read at
 * the same version as its parent.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRawMatExchange : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSRawMatExchange()
	{
		// The 15 preallocated details let a sender fill slots in place; pack only needs Length >=
		// iCount.
		astExchangeDetail = new CSExchangeDetail[15];
		for (int i=0; i<15;i++)
		{
			astExchangeDetail[i] = new CSExchangeDetail();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iExchangeResID; 
	public int iExchangeRevID; 
	public int iTagID; 
	/// <summary>
	/// iCount doubles as the length of the detail list on the wire and must stay within 0 to 15 for
	/// both pack and unpack to succeed.
	/// </summary>
	public int iCount; 
	public int iDailyExchangeMaxCount; 
	public CSExchangeDetail[] astExchangeDetail; 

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

		iRet = destBuf.writeInt32(iExchangeResID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iExchangeRevID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iTagID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iDailyExchangeMaxCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// These checks run only after all five integers have been handed to the writer. For
		// example, iCount 3 produces 5 + 3 × 2 = 11 integers in all, while iCount 16 returns
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (15 < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (astExchangeDetail.Length < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

        for (int i = 0; i < iCount; i++)
		{
			iRet = astExchangeDetail[i].pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readInt32(ref iExchangeResID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iExchangeRevID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iTagID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iDailyExchangeMaxCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// iCount is validated only after iDailyExchangeMaxCount has been read, which matches the
		// write order in pack.
		if (0 > iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (15 < iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is replaced before any details are read, so a failure midway leaves iCount
		// entries with only the earlier ones filled. A later pack with iCount larger than this
		// length fails with TDR_ERR_VAR_ARRAY_CONFLICT.
		astExchangeDetail = new CSExchangeDetail[iCount];
		for (int i = 0; i < iCount; i++)
		{
			astExchangeDetail[i] = new CSExchangeDetail();
		}

        for (int i = 0; i < iCount; i++)
		{
			iRet = astExchangeDetail[i].unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}
}
}
