/*
 * Serializes a larger record made of four counted lists, each capped at 32 entries, followed by
 * two unsigned byte values, two signed byte values, four unsigned 32-bit values and a trailing
 * signed 32-bit iEno. On the wire each list is its 32-bit count, immediately followed by that many
 * entries. The lists come in this order: destroyed static widgets, player data, player status,
 * spawned widgets. pack and unpack must keep the same field order, because nothing in the stream
 * marks where one field ends. The byte-array overloads validate and wrap the caller's array, then
 * call the buffer overloads, which stop at the first error.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSInGameOnlookChangeTargetRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Each count field sets how many entries of the array declared after it are packed or
		/// unpacked; the array itself may be longer than its count.
		/// </summary>
		public int iDestroyedStaticWidgetCount;
		public CSMatchDestroyWidgetNotify[] astDestroyedStaticWidgetList;
		public int iPlayerDataListCount;
		public CSMatchPlayerData[] astPlayerDataList;
		public int iPlayerCount;
		public CSMatchPlayerStatusData[] astPlayerStatusList;
		public int iSpawnedWidgetCount;
		public CSMatchSpawnPickupNotify[] astSpawnedWidgetList;
		/// <summary>
		/// bHeartBeatTick and bShowDelaySec are unsigned bytes holding 0 to 255, while the two
		/// score fields are signed and hold -128 to 127.
		/// </summary>
		public byte bHeartBeatTick;
		public byte bShowDelaySec;
		public sbyte chBlueScore;
		public sbyte chRedScore;
		public uint dwCurrentTick;
		public uint dwGameStartTime;
		public uint dwMinNetdelay;
		public uint dwNowServerTime;
		public int iEno;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// All four lists start with 32 prebuilt entries, the most any count allows, so pack can
		/// use counts up to 32 right after construction.
		/// </summary>
		public CSInGameOnlookChangeTargetRsp()
		{
			astDestroyedStaticWidgetList = new CSMatchDestroyWidgetNotify[32];
			for (int i = 0; i < 32; i++)
			{
				astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
			}
			astPlayerDataList = new CSMatchPlayerData[32];
			for (int i = 0; i < 32; i++)
			{
				astPlayerDataList[i] = new CSMatchPlayerData();
			}
			astPlayerStatusList = new CSMatchPlayerStatusData[32];
			for (int i = 0; i < 32; i++)
			{
				astPlayerStatusList[i] = new CSMatchPlayerStatusData();
			}
			astSpawnedWidgetList = new CSMatchSpawnPickupNotify[32];
			for (int i = 0; i < 32; i++)
			{
				astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
			}
		}

		/// <summary>
		/// construct does nothing but return TDR_NO_ERROR; the constructor is what builds the
		/// arrays.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size beyond the array's length, is rejected before a
			// writer is made.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// buffer and usedSize are written back only when the whole record has packed.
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
			// With BASEVERSION and CURRVERSION both 1, a cutVer of 0 or 7 becomes 1, and 1 stays
			// 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count is written before its range checks, so a failing count of -1 or 33 is
			// already in destBuf when the error returns.
			tdr_error = destBuf.writeInt32(this.iDestroyedStaticWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iDestroyedStaticWidgetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iDestroyedStaticWidgetCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A list shorter than its count fails with TDR_ERR_VAR_ARRAY_CONFLICT. This happens
			// when an unpack has shrunk the array and the count is then raised.
			if (this.astDestroyedStaticWidgetList.Length < (int)this.iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Entries past the count are not sent; with a count of 3, only indices 0 to 2 are
			// written.
			for (int i = 0; i < (int)this.iDestroyedStaticWidgetCount; i++)
			{
				tdr_error = this.astDestroyedStaticWidgetList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The second list follows the same sequence as the first: count, range check, length
			// check, then entries.
			tdr_error = destBuf.writeInt32(this.iPlayerDataListCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iPlayerDataListCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayerDataListCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astPlayerDataList.Length < (int)this.iPlayerDataListCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iPlayerDataListCount; i++)
			{
				tdr_error = this.astPlayerDataList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// iPlayerCount counts the status list, not the player data list packed just before it.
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
			if (this.astPlayerStatusList.Length < (int)this.iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iPlayerCount; i++)
			{
				tdr_error = this.astPlayerStatusList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt32(this.iSpawnedWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iSpawnedWidgetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iSpawnedWidgetCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astSpawnedWidgetList.Length < (int)this.iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Each entry packs with the same clamped cutVer the record used.
			for (int i = 0; i < (int)this.iSpawnedWidgetCount; i++)
			{
				tdr_error = this.astSpawnedWidgetList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// After the four lists come the fixed-size fields, in the order unpack reads them
			// back.
			tdr_error = destBuf.writeUInt8(this.bHeartBeatTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(this.bShowDelaySec);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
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
			tdr_error = destBuf.writeUInt32(this.dwCurrentTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwMinNetdelay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32(this.dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// iEno is the last field; any field added here must be added at the same position in
			// unpack.
			tdr_error = destBuf.writeInt32(this.iEno);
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
			// usedSize is taken from the reader on success and failure alike.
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
			tdr_error = srcBuf.readInt32(ref this.iDestroyedStaticWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The count is range-checked before it sizes an array, so a value of -1 or 33 from the
			// stream returns an error with no allocation.
			if ((long)this.iDestroyedStaticWidgetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iDestroyedStaticWidgetCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The list is replaced by a new array exactly as long as the read count, which
			// discards the constructor's 32 slots; a read count of 0 leaves an empty array.
			this.astDestroyedStaticWidgetList = new CSMatchDestroyWidgetNotify[(int)this.iDestroyedStaticWidgetCount];
			for (int i = 0; i < (int)this.iDestroyedStaticWidgetCount; i++)
			{
				// Slots of the fresh array start null, so each entry is created here before it
				// unpacks itself.
				if (this.astDestroyedStaticWidgetList[i] == null)
				{
					this.astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
				}
				// If an entry fails, earlier entries and counts stay overwritten, and the later
				// lists keep their old arrays.
				tdr_error = this.astDestroyedStaticWidgetList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iPlayerDataListCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iPlayerDataListCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayerDataListCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Player data is rebuilt the same way; for example, a count of 5 gives a 5-element
			// array filled by 5 unpack calls.
			this.astPlayerDataList = new CSMatchPlayerData[(int)this.iPlayerDataListCount];
			for (int i = 0; i < (int)this.iPlayerDataListCount; i++)
			{
				if (this.astPlayerDataList[i] == null)
				{
					this.astPlayerDataList[i] = new CSMatchPlayerData();
				}
				tdr_error = this.astPlayerDataList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iPlayerCount);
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
			// The status list is rebuilt the same way. Its count is read separately from
			// iPlayerDataListCount, so the two lists may differ in length.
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
			tdr_error = srcBuf.readInt32(ref this.iSpawnedWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iSpawnedWidgetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iSpawnedWidgetCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The spawned widget list is rebuilt last of the four, and its count may be anywhere
			// from 0 to 32 inclusive.
			this.astSpawnedWidgetList = new CSMatchSpawnPickupNotify[(int)this.iSpawnedWidgetCount];
			for (int i = 0; i < (int)this.iSpawnedWidgetCount; i++)
			{
				if (this.astSpawnedWidgetList[i] == null)
				{
					this.astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
				}
				tdr_error = this.astSpawnedWidgetList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The scalars are read only after all four lists succeed, in the order pack wrote
			// them.
			tdr_error = srcBuf.readUInt8(ref this.bHeartBeatTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt8(ref this.bShowDelaySec);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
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
			tdr_error = srcBuf.readUInt32(ref this.dwCurrentTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwMinNetdelay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt32(ref this.dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// A failure here leaves every earlier field already updated.
			tdr_error = srcBuf.readInt32(ref this.iEno);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
