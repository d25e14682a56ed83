/*
 * Turns a purchase request into bytes and back with the TDR write and read buffers. It holds four
 * fixed fields and iBuyNum, which exists only from version 597. The byte-array overloads of pack
 * and unpack wrap the array in a buffer and call the buffer overloads. Those overloads adjust the
 * requested version, then write or read the fields in one fixed order. Both sides must use the
 * same adjusted version, or the reader and writer disagree on whether iBuyNum is present.
 */
using System;
using tsf4g_tdr_csharp;


namespace protocol 
{
public class CSBuyReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 597;
	public SByte chBuyType;
	public Int32 iCommodityID;
	public SByte chPriceType;
	public Int32 iPrice;
	/// <summary>
	/// A field is left off the wire when its VERSION_ constant is above the adjusted cutVer. For
	/// example, cutVer 500 packs only the first four fields. A cutVer of 0, 597 or any larger value
	/// packs all five.
	/// </summary>
	public static readonly uint VERSION_iBuyNum = 597;
	public Int32 iBuyNum;
	public CSBuyReq()
	{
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
			// buffer and usedSize are updated only on success, so a failed pack leaves the
			// caller's usedSize unchanged.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 means the current version, and a version newer than this class is lowered
		// to CURRVERSION (597).
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The write order here is the wire layout, and unpack must read in the same order.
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
		ret = destBuf.writeInt8( (SByte)chPriceType );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt32( (Int32)iPrice );
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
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
		// usedSize is set even when unpack fails, so it tells how far the read got before the
		// error.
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
		ret = srcBuf.readInt8(ref chPriceType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// This must test the same version as pack did, or the next 32-bit value would be read from
		// bytes that belong to whatever follows.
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
			// A sender below version 597 did not write iBuyNum, so it is reset to 0 rather than
			// keeping a value from an earlier unpack of this object.
			iBuyNum = 0;
		}

		return ret;
	}
}
}
