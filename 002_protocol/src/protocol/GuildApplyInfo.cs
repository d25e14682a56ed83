/*
 * Encodes a guild application entry as a fixed 17-byte TDR record: an unsigned 64-bit guild ID, a
 * signed byte for the state and an unsigned 64-bit timestamp. Callers with a raw array use the
 * byte-array overloads, which check the array and delegate to the stream overloads. The stream
 * overloads process the three fields in that order and return the first error. There is only one
 * layout version, so cutVer only matters for rejecting out-of-range values.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class GuildApplyInfo: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public ulong ullGuildID;	//申请的帮派逻辑ID
		public sbyte chState;	//申请状态 0:申请中 1:审批通过 2:审批不通过
		public ulong ullTime;	//申请时间戳
		public GuildApplyInfo() 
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
		/// Accepts the array only if it is non-null, non-empty and at least size bytes long. On
		/// success it hands back the buffer and a usedSize of 17 for this record alone.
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
			
			// Zero or anything above 1 becomes 1, the only layout this record has.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = destBuf.writeUInt64(ullGuildID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			// The state is written as a signed byte without range checking, so any value from -128
			// to 127 round-trips unchanged.
			tdr_error = destBuf.writeInt8(chState);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeUInt64(ullTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			

			return tdr_error;
		}
		
		
		/// <summary>
		/// Reports consumed bytes through usedSize even when a read fails partway.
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
			
			
			// Field order must match pack: ID, state, then time.
			tdr_error = srcBuf.readUInt64(ref ullGuildID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readInt8(ref chState);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt64(ref ullTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			return tdr_error;
		}
	}
};
