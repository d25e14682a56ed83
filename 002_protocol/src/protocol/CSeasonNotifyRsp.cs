/*
 * Converts a message of three fields of mixed width to and from a TDR byte stream: a signed 32-bit
 * iEno, a signed 8-bit chSeasonType and an unsigned 16-bit wSeasonRank. That is 4 + 1 + 2 = 7
 * bytes of field data with nothing written between them. The byte-array overloads validate and
 * wrap the caller's array for the stream overloads. The stream overloads clamp cutVer and process
 * the fields in order, stopping at the first error.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public  class CSeasonNotifyRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSeasonNotifyRsp()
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
			// A null or empty array, or a size larger than it, returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// These outputs are updated only on success.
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
            
			
		    	// Any cutVer of 0 or greater than CURRVERSION is replaced by CURRVERSION, here 1.
		    	if (0 == cutVer || CURRVERSION < cutVer)
		    	{
		   		cutVer = CURRVERSION;
		    	}

				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
        		iRet = destBuf.writeInt32(this.iEno);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		// A single byte is written, so chSeasonType covers -128 to 127.
        		iRet = destBuf.writeInt8(this.chSeasonType);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		// Two bytes are written, so wSeasonRank covers 0 to 65535.
        		iRet = destBuf.writeUInt16(this.wSeasonRank);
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
			// Assigned after every unpack, whether it succeeded or not.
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
				
        		iRet = srcBuf.readInt32(ref this.iEno);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		// readInt8 and readUInt16 must match the widths used in pack. Otherwise every
        		// later byte would be read from the wrong offset.
        		iRet = srcBuf.readInt8(ref this.chSeasonType);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
        		iRet = srcBuf.readUInt16(ref this.wSeasonRank);
        		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        	{
					return iRet;
		        }
		           
			return iRet;
		}

		public int iEno;
		public sbyte chSeasonType;
		public ushort wSeasonRank;
	}
}
