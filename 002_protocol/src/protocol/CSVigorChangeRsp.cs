/*
 * Converts a message of four signed 32-bit integers to and from a TDR byte stream, with the same
 * fields and the same 16-byte layout as CSAttrPointChangeRsp. The byte-array overloads check the
 * array, wrap it in a TdrWriteBuf or TdrReadBuf, and call the stream overloads. The stream
 * overloads normalize cutVer, then write or read iEno, iDeadTime, iMaxPointCount and
 * iCurrentPoints in that order. A failure at any field returns at once, leaving the earlier work
 * in place.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSVigorChangeRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSVigorChangeRsp()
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
			// Rejects a null array, an empty array, and a size that would run past the end of the
			// array.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Assigned only after a successful pack. An error leaves the caller's buffer
				// reference and usedSize unchanged.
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
            
			
		    	// cutVer 0 means use the current version, and a cutVer newer than this class
		    	// supports is lowered to CURRVERSION. For example, 2 becomes 1.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		// The write order below is the byte layout. Both sides must agree on it for values
        		// to land in the right fields.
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
			// Set even when unpacking returns an error.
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
				
        		// Mirrors pack's order. A short buffer makes a later read fail, and the fields
        		// after it keep their old values.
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

		/// <summary>
		/// Plain public fields, assigned directly by callers before pack and by unpack itself.
		/// </summary>
		public int iEno;
		public int iDeadTime;
		public int iMaxPointCount;
		public int iCurrentPoints;
	}
}
