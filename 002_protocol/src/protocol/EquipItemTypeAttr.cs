/*
 * Serializes two 32-bit integers, iLevel then iExp, through the TDR write and read buffers.
 * Callers holding a raw byte array use the byte[] overloads, which validate it and forward to the
 * buffer overloads. Callers already writing a larger message pass their TdrWriteBuf or TdrReadBuf
 * directly, so these fields land after whatever came before.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class EquipItemTypeAttr : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public EquipItemTypeAttr ()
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
		// A size within the array is accepted, so only the front part of a larger array can be
		// offered to the writer.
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

                if (0 == cutVer || CURRVERSION < cutVer)
                {
                        cutVer = CURRVERSION;
                }

                // After clamping, cutVer lies between 0 exclusive and CURRVERSION, so this rejects
                // only a version below BASEVERSION.
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }



                iRet = destBuf.writeInt32(this.iLevel);
                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }


                iRet = destBuf.writeInt32(this.iExp);
                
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
		
		// The used size is reported even when unpack returned an error.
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



		iRet = srcBuf.readInt32(ref this.iLevel);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		// iExp is read second, matching the write order in pack.
		iRet = srcBuf.readInt32(ref this.iExp);
		
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;

	}

	public int iLevel;
	public int iExp;
}
}
