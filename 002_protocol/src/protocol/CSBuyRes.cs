/*
 * Turns a purchase response into bytes and back: an error code, purchase details, an optional
 * counted array of gold amounts and an optional iBuyNum. The count and array are present from
 * version 219 and iBuyNum from version 597, so the adjusted cutVer decides which of them are on
 * the wire. On the wire, iGoldAddNum comes before the array and sets how many elements follow,
 * never the full capacity of 20. The byte-array overloads wrap the array and call the buffer
 * overloads, which check the count's range on both write and read.
 */
using System;
using tsf4g_tdr_csharp;


namespace protocol 
{
public class CSBuyRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 597;
	public Int32 iEno;
	public SByte chBuyType;
	public Int32 iCommodityID;
	public Int32 iStoreType;
	public Int32 iGoldAdd;
	/// <summary>
	/// iGoldAddNum is the number of GoldAdds entries that are actually used and sent, not the
	/// array's length.
	/// </summary>
	public static readonly uint VERSION_iGoldAddNum = 219;
	public Int32 iGoldAddNum;
	public static readonly uint VERSION_GoldAdds = 219;
	public Int32[] GoldAdds;
	public static readonly uint VERSION_iBuyNum = 597;
	public Int32 iBuyNum;
	public CSBuyRes()
	{
		// The starting capacity of 20 equals the upper bound that pack and unpack enforce on
		// iGoldAddNum.
		GoldAdds = new Int32[20];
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
			return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32( (Int32)iEno );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt8( (SByte)chBuyType );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt32( (Int32)iCommodityID );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt32( (Int32)iStoreType );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt32( (Int32)iGoldAdd );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// The count is written before the elements so the reader knows how many 32-bit values to
		// read next.
		if (VERSION_iGoldAddNum <= cutVer)
		{	
			ret = destBuf.writeInt32( (Int32)iGoldAddNum );
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		if (VERSION_GoldAdds <= cutVer)
		{	
			// Before any element is written, the count must be within 0 to 20 and must not exceed
			// the array's length. For example, iGoldAddNum 3 writes GoldAdds[0] to GoldAdds[2],
			// and 21 returns TDR_ERR_REFER_SURPASS_COUNT. Fields written earlier stay in destBuf,
			// but the byte-array wrapper does not report them as used.
			if (0 > iGoldAddNum )
			{ 
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (20 < iGoldAddNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (GoldAdds.Length < iGoldAddNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iGoldAddNum; i++)
			{
				ret = destBuf.writeInt32( (Int32)GoldAdds[i] );
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}
		// With cutVer 300 the count and array are written but iBuyNum is not. With cutVer 597 or
		// above, all of them are written.
		if (VERSION_iBuyNum <= cutVer)
		{	
			ret = destBuf.writeInt32( (Int32)iBuyNum );
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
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


		ret = srcBuf.readInt32(ref iEno);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt8(ref chBuyType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iCommodityID);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iStoreType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iGoldAdd);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		if (VERSION_iGoldAddNum <= cutVer)
		{
			ret = srcBuf.readInt32(ref iGoldAddNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else	
		{
			// Versions before 219 carry no count, so it is zeroed. The element loop below then
			// reads nothing.
			iGoldAddNum = 0;
		}
		if (VERSION_GoldAdds <= cutVer)
		{
			if (0 > iGoldAddNum )
			{ 
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (20 < iGoldAddNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The array is replaced with one of exactly the received length, so after unpack
			// GoldAdds.Length equals iGoldAddNum rather than 20. If a later read fails, this new
			// array stays partly filled.
			GoldAdds = new Int32[iGoldAddNum];
			for (int i = 0; i < iGoldAddNum; i++)
			{
				ret = srcBuf.readInt32(ref GoldAdds[i]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}
		else	
		{
			// Both version constants are 219, so reaching this branch means iGoldAddNum was just
			// set to 0. In that case GoldAdds keeps whatever array it held before.
			if (0 > iGoldAddNum )
			{ 
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (20 < iGoldAddNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		}
		if (VERSION_iBuyNum <= cutVer)
		{
			ret = srcBuf.readInt32(ref iBuyNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else	
		{
			// A sender below version 597 wrote no iBuyNum, so it is zeroed rather than keeping a
			// previous value.
			iBuyNum = 0;
		}

		return ret;
	}
}
}
