/*
 * Packs and unpacks a pair of 32-bit integers, iResType followed by iResId, using the same TDR
 * pattern as the other records. The byte[] overloads check and wrap the array, and the buffer
 * overloads clamp cutVer and move the fields in a fixed order. A read returns the first error from
 * the buffer and stops there, so later fields are left untouched.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class ForbidResItem : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ForbidResItem ()
	{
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
		// A size larger than the array fails here before TdrWriteBuf is created; a size of 0 on a
		// non-empty array still passes this check.
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The writer's begin pointer is handed back through the ref buffer, and usedSize gives
			// how many of its bytes this record took, 8 for two 32-bit fields.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, 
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



                iRet = destBuf.writeInt32(this.iResType);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }


                iRet = destBuf.writeInt32(this.iResId);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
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
		
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, 
									   uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// As in pack, 0 selects CURRVERSION and anything newer is clamped to it.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}



		iRet = srcBuf.readInt32(ref this.iResType);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		// Read after iResType because pack wrote iResType first; swapping the two reads would swap
		// the values.
		iRet = srcBuf.readInt32(ref this.iResId);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;

	}

	public int iResType;
	public int iResId;
}
}
