/*
 * Packs and unpacks a pair of signed 16-bit values, x then y, as a four-byte TDR record. The
 * byte-array overloads validate and wrap the array, then call the stream overloads, which write or
 * read both values in that order. BASEVERSION and CURRVERSION are both 1, so every accepted cutVer
 * ends up as 1, and the layout never varies.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class CSVector2s: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public short x;	
		public short y;	
		public CSVector2s() 
		{
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			
			return tdr_error;
		}
		
		/// <summary>
		/// Rejects a null or empty array or a size beyond its length; buffer and usedSize are
		/// updated only on success, with usedSize 4 for this record alone.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = (int)(destBuf.getUsedSize());
			}
			
			return iRet;			
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Since CURRVERSION is 1, any cutVer other than 1 is replaced by 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// x must precede y here and in unpack; swapping one side transposes the coordinates.
			tdr_error = destBuf.writeInt16(x);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeInt16(y);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			

			return tdr_error;
		}
		
		
		/// <summary>
		/// usedSize is set even after a failed read, for example 2 if y could not be read.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = (int)(srcBuf.getUsedSize());
			
			return iRet;			
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = srcBuf.readInt16(ref x);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readInt16(ref y);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			return tdr_error;
		}
	}
};
