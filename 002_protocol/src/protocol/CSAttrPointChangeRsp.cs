/*
 * Converts a message of four signed 32-bit integers to and from a TDR byte stream. The byte-array
 * pack and unpack overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and
 * pass it to the stream overloads. The stream overloads normalize cutVer, then write or read iEno,
 * iDeadTime, iMaxPointCount and iCurrentPoints in that fixed order, 16 bytes of field data in all.
 * A packed message unpacks correctly only if both sides keep the same field order and types.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSAttrPointChangeRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSAttrPointChangeRsp()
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
			// Rejects a null or empty array, and a size larger than the array, before any write
			// buffer is created.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// The caller's buffer and usedSize change only on success. After a failure they
				// keep the values the caller passed in.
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
            
			
		    	// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION. For example,
		    	// 0 and 9 both become 1 and then pass the BASEVERSION check.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		// Writing stops at the first error, and any fields already written stay in the
        		// buffer.
        		iRet = destBuf.writeInt32(this.iEno);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iDeadTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iMaxPointCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iCurrentPoints);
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
			// usedSize is set whatever the result, so after a failure it shows how far the read
			// got.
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
				
        		// Fields are read in the same order pack writes them. If a read fails, the later
        		// fields keep their previous values.
        		iRet = srcBuf.readInt32(ref this.iEno);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iDeadTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iMaxPointCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iCurrentPoints);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		public int iEno;
		public int iDeadTime;
		public int iMaxPointCount;
		public int iCurrentPoints;
	}
}
