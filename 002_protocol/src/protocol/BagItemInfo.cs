/*
 * Serializes a bag as a 32-bit count followed by that many PropItem records, and hands each record
 * to PropItem's own pack or unpack. The byte[] overloads validate the raw array, wrap it in a
 * TdrWriteBuf or TdrReadBuf, and call the buffer overloads, which do the real work. iPropNum must
 * stay between 0 and 1024 and within the array length. Unpacking rebuilds astPropItems with
 * exactly iPropNum entries.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class BagItemInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public BagItemInfo ()
	{
		// All 1024 slots are filled up front, so pack can index any entry up to the 1024 limit
		// without meeting a null element.
		astPropItems = new PropItem[1024];
		for (int i = 0; i < 1024; i++)
		{
			astPropItems[i] = new PropItem();
		}

	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct ()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, 
									   int size, 
									   ref int usedSize, 
									   uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, 
                                       uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                // Both 0 and any version above CURRVERSION fall back to CURRVERSION; with both
                // constants at 1, every cutVer ends up as 1.
                if (0 == cutVer || CURRVERSION < cutVer)
                {
                        cutVer = CURRVERSION;
                }

                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }



                iRet = destBuf.writeInt32(this.iPropNum);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }


		if (0 > this.iPropNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (1024 < this.iPropNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}



		// After unpacking 3 items the array has length 3, so if iPropNum is then set to 4, packing
		// returns this error rather than indexing past the end.
		if (this.astPropItems.Length < this.iPropNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.iPropNum; i++)
		{
			iRet = this.astPropItems[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}

	
	public TdrError.ErrorType unpack(ref byte[] buffer, 
									   int size, 
									   ref int usedSize, 
									   uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		
		// usedSize is assigned whether or not unpacking succeeded, so on error it holds the read
		// buffer's used size at the point of failure.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, 
									   uint cutVer)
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



		iRet = srcBuf.readInt32(ref this.iPropNum);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		if (0 > this.iPropNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (1024 < this.iPropNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}



		// Replaces the 1024-slot array with one sized exactly to the count just read; a count of 0
		// leaves an empty array and reads no records.
		this.astPropItems = new PropItem[this.iPropNum];
		for (int i = 0; i < this.iPropNum; i++)
		{
			this.astPropItems[i] = new PropItem();
		}

		for (int i = 0; i < this.iPropNum; i++)
		{
			iRet = this.astPropItems[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;

	}

	public int iPropNum;
	public PropItem[] astPropItems;
}
}
