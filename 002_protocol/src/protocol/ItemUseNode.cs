/*
 * Serializes one item-usage entry as a 10-byte TDR record: a 32-bit resource ID, a 16-bit count
 * and a 32-bit last-use timestamp, in that order. The byte-array overloads guard the array and
 * wrap it in a TDR buffer before delegating to the stream overloads. The stream overloads clamp
 * cutVer to the single known version and then process the three fields in sequence. ItemUseRecord
 * calls the stream overloads directly for each entry.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class ItemUseNode: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public uint dwResID;	
		public ushort wCount;	//前端可见，!0:表示该资源还没超过frontMaxCount的限制, 0:表示该资源已经超过frontMaxCount的限制
		public uint dwLastUseTime;	//前端可见，最近一次使用时间戳
		public ItemUseNode() 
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
		/// Returns an invalid-buffer error for null, empty or undersized arrays. On success
		/// usedSize becomes 10.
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
			
			// With only version 1 defined, every accepted cutVer is treated as 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = destBuf.writeUInt32(dwResID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			// Written as a plain unsigned 16-bit value; the code does not interpret zero versus
			// non-zero here.
			tdr_error = destBuf.writeUInt16(wCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeUInt32(dwLastUseTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			

			return tdr_error;
		}
		
		
		/// <summary>
		/// usedSize reflects how far reading got, even on failure.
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
			
			
			// Reads mirror pack: resource ID, count, then timestamp.
			tdr_error = srcBuf.readUInt32(ref dwResID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt16(ref wCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt32(ref dwLastUseTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			return tdr_error;
		}
	}
};
