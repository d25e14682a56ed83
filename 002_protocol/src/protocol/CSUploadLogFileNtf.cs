/*
 * Converts a message of four 32-bit values to and from a TDR byte stream: signed iUploadID,
 * unsigned dwBeginTime and dwEndTime, and signed iNetType, 16 bytes of field data. The byte-array
 * overloads validate the array and wrap it, and the stream overloads do the field work. Each
 * stream overload clamps cutVer and then writes or reads the fields in the order listed, returning
 * the first error. Signedness differs between fields, so each read must use the same method family
 * as the matching write.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSUploadLogFileNtf : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSUploadLogFileNtf()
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
			// Fails early for a null or zero-length array, or when size exceeds the array length.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Both outputs are left alone if any field failed to pack.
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
            
			
		    	// A cutVer of 0 or above 1 is reset to 1. No version check can fail after this
		    	// with the current constants.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		// If this write fails, none of the time fields or iNetType are written.
        		iRet = destBuf.writeInt32(this.iUploadID);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		// The two time fields use writeUInt32, while the fields on either side use
        		// writeInt32.
        		iRet = destBuf.writeUInt32(this.dwBeginTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeUInt32(this.dwEndTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = destBuf.writeInt32(this.iNetType);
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
			// Reported even on failure, and then reflects the bytes consumed before the error.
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
				
        		iRet = srcBuf.readInt32(ref this.iUploadID);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		// This must be readUInt32 to match the writer. With readInt32, unsigned values of
        		// 2^31 and above could not be represented.
        		iRet = srcBuf.readUInt32(ref this.dwBeginTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readUInt32(ref this.dwEndTime);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readInt32(ref this.iNetType);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		/// <summary>
		/// Declared in the same order as the wire layout used by pack and unpack.
		/// </summary>
		public int iUploadID;
		public uint dwBeginTime;
		public uint dwEndTime;
		public int iNetType;
	}
}
