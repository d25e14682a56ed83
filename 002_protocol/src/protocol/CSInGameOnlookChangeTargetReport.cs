/*
 * Serializes a snapshot record: a counted list of up to 32 player status entries, then three
 * signed byte values, three unsigned 32-bit times and a 64-bit role id. pack and unpack walk the
 * fields in the same fixed order, so a field added or moved must change both methods together or
 * the reader will misalign. The byte-array overloads only validate and wrap the caller's array
 * before calling the buffer overloads. Each step returns the first error it meets, leaving earlier
 * fields already written or read.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSInGameOnlookChangeTargetReport : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iPlayerCount;
		public CSMatchPlayerStatusData[] astPlayerStatusList;
		public sbyte chBlueScore;
		public sbyte chRedScore;
		public sbyte chResult;
		public uint dwGameStartTime;
		public uint dwNowClientTime;
		public uint dwNowServerTime;
		public ulong ullOnlookRoleId;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// All 32 slots are filled so pack can index any entry up to the maximum count without null
		/// checks; once unpack replaces the list, it holds only the unpacked count.
		/// </summary>
		public CSInGameOnlookChangeTargetReport()
		{
			astPlayerStatusList = new CSMatchPlayerStatusData[32];
			for (int i = 0; i < 32; i++)
			{
				astPlayerStatusList[i] = new CSMatchPlayerStatusData();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// Only a successful pack updates buffer and usedSize.
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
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
			// The count is written before it is range-checked, so a count of 40 is already in
			// destBuf when TDR_ERR_REFER_SURPASS_COUNT is returned.
			tdr_error = destBuf.writeInt32(this.iPlayerCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iPlayerCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayerCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches an array shorter than the count. For example, unpacking 3 entries and then
			// raising iPlayerCount to 5 returns TDR_ERR_VAR_ARRAY_CONFLICT.
			if (this.astPlayerStatusList.Length < (int)this.iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first iPlayerCount entries are sent and slots past the count are ignored,
			// so a count of 2 sends entries 0 and 1.
			for (int i = 0; i < (int)this.iPlayerCount; i++)
			{
				tdr_error = this.astPlayerStatusList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt8(this.chBlueScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chRedScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chResult);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwNowClientTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt64(this.ullOnlookRoleId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is reported whether or not unpack succeeds.
			usedSize = srcBuf.getUsedSize();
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
			tdr_error = srcBuf.readInt32(ref this.iPlayerCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Both bounds are checked before any allocation, so a negative or over-32 count read
			// from the stream never sizes an array.
			if ((long)this.iPlayerCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayerCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The list is replaced by a new array exactly as long as the read count, which drops
			// the previous entries; a count of 0 leaves an empty array.
			this.astPlayerStatusList = new CSMatchPlayerStatusData[(int)this.iPlayerCount];
			for (int i = 0; i < (int)this.iPlayerCount; i++)
			{
				if (this.astPlayerStatusList[i] == null)
				{
					this.astPlayerStatusList[i] = new CSMatchPlayerStatusData();
				}
				tdr_error = this.astPlayerStatusList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The scalar fields follow the list and are read back in the order pack wrote them.
			tdr_error = srcBuf.readInt8(ref this.chBlueScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chRedScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chResult);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwNowClientTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt64(ref this.ullOnlookRoleId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
