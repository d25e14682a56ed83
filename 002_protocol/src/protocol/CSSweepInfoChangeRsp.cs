/*
 * Converts a message of two signed 32-bit integers, iSweepCountLeft followed by iSweepBuyCount, to
 * and from a TDR byte stream, 8 bytes of field data. The byte-array overloads check the buffer and
 * build a TdrWriteBuf or TdrReadBuf over it. The stream overloads clamp cutVer and then handle the
 * two fields in order, returning the first error they meet.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSSweepInfoChangeRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSSweepInfoChangeRsp()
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
			// Only a non-null, non-empty array whose length is at least size gets past this check.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// On success the caller gets the buffer back along with the number of bytes
				// written. On error neither output is touched.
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
            
			
		    	// Because both version constants are 1, every cutVer ends up as 1 here. For
		    	// example, 0 becomes 1 and 3 becomes 1.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		// The order of these writes is the wire layout, and unpack must read in the same
        		// order.
        		iRet = destBuf.writeInt32(this.iSweepCountLeft);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iSweepBuyCount);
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
			// This is reported even after an error, and then counts only the bytes read before the
			// failure.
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
				
        		// If this first read fails, iSweepBuyCount is left as it was.
        		iRet = srcBuf.readInt32(ref this.iSweepCountLeft);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iSweepBuyCount);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		/// <summary>
		/// Filled by unpack or read by pack. Nothing else in the class changes these fields.
		/// </summary>
		public int iSweepCountLeft;
		public int iSweepBuyCount;
	}
}
