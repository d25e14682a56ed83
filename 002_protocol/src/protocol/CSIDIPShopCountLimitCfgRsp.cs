/*
 * Carries a response made of iEno, a count iNum and up to 1024 ShopCountLimit entries, serialized
 * as iEno, then iNum, then iNum entries in order. Pack checks the count and writes only the first
 * iNum slots of astShopCountLimitList. Unpack rebuilds the array at exactly iNum elements and
 * fills it from the stream. Both use the same version normalization, so a cutVer of 0 or any value
 * above 1 becomes 1 and is passed unchanged to each entry.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSIDIPShopCountLimitCfgRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSIDIPShopCountLimitCfgRsp()
	{
		// Preallocating all 1024 slots lets a sender fill entries in place and then set iNum; pack
		// only requires Length >= iNum.
		astShopCountLimitList = new ShopCountLimit[1024];
		for (int i=0; i<1024;i++)
		{
			astShopCountLimitList[i] = new ShopCountLimit();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int iEno; 
	public int iNum; 
	public ShopCountLimit[] astShopCountLimitList; 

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

		iRet = destBuf.writeInt32(iNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// iEno and iNum have already been handed to the writer before these checks run. The
		// accepted range is 0 to 1024, so -1 returns TDR_ERR_MINUS_REFER_VALUE and 1025 returns
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > iNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (1024 < iNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// This check matters after an unpack has shrunk the array. For example, unpacking 3
		// entries leaves Length 3, so setting iNum to 5 and packing returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if (astShopCountLimitList.Length < iNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

        for (int i = 0; i < iNum; i++)
		{
			iRet = astShopCountLimitList[i].pack(ref destBuf, cutVer);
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
		// usedSize is reported whether or not unpack succeeded.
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

		iRet = srcBuf.readInt32(ref iNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (0 > iNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (1024 < iNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The old array is replaced even if a later entry fails, so after an error
		// astShopCountLimitList holds iNum fresh entries, of which only the earlier ones were
		// read.
		astShopCountLimitList = new ShopCountLimit[iNum];
		for (int i = 0; i < iNum; i++)
		{
			astShopCountLimitList[i] = new ShopCountLimit();
		}

        for (int i = 0; i < iNum; i++)
		{
			iRet = astShopCountLimitList[i].unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}
}
}
