/*
 * Converts a message holding one unsigned 32-bit value, dwCurTime, to and from a TDR byte stream,
 * 4 bytes of field data. The byte-array overloads check the array and wrap it for the stream
 * overloads. The stream overloads clamp cutVer to the supported range and then write or read the
 * single field.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSSvrCurTimeNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSSvrCurTimeNotify()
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
			// A null or empty array, or a size past the end of the array, fails with
			// TDR_ERR_INVALID_BUFFER_PARAMETER.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// These outputs are assigned only when packing succeeded.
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
            
			
		    	// A cutVer of 0 means the current version. Any value above CURRVERSION is lowered
		    	// to it, so 5 becomes 1.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		iRet = destBuf.writeUInt32(this.dwCurTime);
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
			// Assigned even when unpacking fails, so the caller can see how many bytes were
			// consumed.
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
				
        		// Read as unsigned to match writeUInt32 in pack. The width and signedness must
        		// agree on both sides for the value to round-trip.
        		iRet = srcBuf.readUInt32(ref this.dwCurTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		public uint dwCurTime;
	}
}
