/*
 * Converts a message of three signed 32-bit integers, iCount, iItemCount and iSecSnsType, to and
 * from a TDR byte stream, 12 bytes of field data. The byte-array overloads validate the array and
 * hand a wrapped buffer to the stream overloads. The stream overloads normalize cutVer and then
 * write or read the three fields in declaration order, stopping at the first failure. construct
 * performs no initialization and always returns TDR_NO_ERROR.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSTlogShareReport : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSTlogShareReport()
		{
		}
	        public static readonly uint BASEVERSION = 1;
	        public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			return iRet;
		}
		public TdrError.ErrorType pack(
			 ref byte[] buffer,
			 int size,
			 ref int usedSize,
			uint cutVer)
		{
			// A size larger than the array, or a null or empty array, is refused here without
			// writing anything.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Copies the result back only on success, so a failed pack leaves usedSize as the
				// caller set it.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(
			 ref TdrWriteBuf destBuf,
			uint cutVer)
		{
            		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
			
		    	// A cutVer of 0, or anything above CURRVERSION, becomes CURRVERSION before the
		    	// BASEVERSION test.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				// After the clamp above, cutVer is at least 1 with the current constants, so this
				// test passes.
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		// Each field goes out as 4 bytes in a fixed sequence. Reordering these writes
        		// without changing unpack would swap values on the reader's side.
        		iRet = destBuf.writeInt32(this.iCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iItemCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iSecSnsType);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		public TdrError.ErrorType unpack(
			 ref byte[] buffer,
			 int size,
			 ref int usedSize,
			uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is written for every result, including errors, after the stream unpack has
			// run.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(
			 ref TdrReadBuf srcBuf,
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
				
        		// Reads follow pack's write order exactly. After the first failed read the
        		// remaining fields are not touched.
        		iRet = srcBuf.readInt32(ref this.iCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iItemCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iSecSnsType);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		public int iCount;
		public int iItemCount;
		public int iSecSnsType;
	}
}
