/*
 * Packs and unpacks a fixed record of three fields in the order iResId (32-bit), nCnt (16-bit),
 * iInstId (32-bit). The byte[] overloads check the array, wrap it and defer to the TdrWriteBuf and
 * TdrReadBuf overloads. Reads must follow the same field order as writes, since nothing in the
 * stream labels the fields.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSItemEntry : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSItemEntry ()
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
		// A null or empty array, or a size larger than the array, is rejected before any buffer is
		// built; a size smaller than the array is accepted.
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize change only on success; on failure the caller's values stay as
			// they were.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, 
                                       uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                // cutVer 0 means the current version, and a larger cutVer is clamped down to it.
                if (0 == cutVer || CURRVERSION < cutVer)
                {
                        cutVer = CURRVERSION;
                }

                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }



                iRet = destBuf.writeInt32(this.iResId);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }



                // nCnt is a short, so it goes through writeInt16 and must be read back with
                // readInt16, not readInt32.
                iRet = destBuf.writeInt16(this.nCnt);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }


                iRet = destBuf.writeInt32(this.iInstId);
                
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

	/// <summary>
	/// If a read fails partway, the fields read before it already hold their new values.
	/// </summary>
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



		iRet = srcBuf.readInt32(ref this.iResId);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = srcBuf.readInt16(ref this.nCnt);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = srcBuf.readInt32(ref this.iInstId);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;

	}

	public int iResId;
	public short nCnt;
	public int iInstId;
}
}
