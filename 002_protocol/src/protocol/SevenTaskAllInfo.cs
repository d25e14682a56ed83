/*
 * Encodes two count-prefixed lists and a trailing 32-bit dwStartTime. The first list holds up to
 * 64 int32 values in HaveGets, and the second up to 32 SevenTaskOne records. Each count is a
 * signed byte written before the list and range-checked only after it is written. Only the first
 * count entries travel. Unpack replaces each array with one sized exactly to its count. The
 * byte-array overloads validate and wrap the caller's array, then use the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class SevenTaskAllInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chHaveGetCount;
		public int[] HaveGets;
		public sbyte chSevenTaskCount;
		public SevenTaskOne[] astSevenTaskAll;
		public uint dwStartTime;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public SevenTaskAllInfo()
		{
			// Capacities 64 and 32 match the upper limits that pack and unpack enforce.
			HaveGets = new int[64];
			astSevenTaskAll = new SevenTaskOne[32];
			for (int i = 0; i < 32; i++)
			{
				astSevenTaskAll[i] = new SevenTaskOne();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size larger than it, is rejected.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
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
			tdr_error = destBuf.writeInt8(this.chHaveGetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The count is an sbyte (−128 to 127): negatives fail with MINUS_REFER_VALUE and
			// values 65 to 127 with SURPASS_COUNT, both after the count byte is already written.
			if ((long)this.chHaveGetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chHaveGetCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches a HaveGets array replaced by a shorter one than chHaveGetCount.
			if (this.HaveGets.Length < (int)this.chHaveGetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// A count of 3 writes HaveGets[0] to [2] as 12 bytes right after the one count byte.
			for (int i = 0; i < (int)this.chHaveGetCount; i++)
			{
				tdr_error = destBuf.writeInt32(this.HaveGets[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The second count's offset depends on the first list: 1 + 4 × chHaveGetCount, so 13
			// bytes for three values.
			tdr_error = destBuf.writeInt8(this.chSevenTaskCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chSevenTaskCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			// The task list allows at most 32 entries, half the 64 allowed for HaveGets.
			if ((long)this.chSevenTaskCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astSevenTaskAll.Length < (int)this.chSevenTaskCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first chSevenTaskCount tasks are packed, each through SevenTaskOne's own
			// pack.
			for (int i = 0; i < (int)this.chSevenTaskCount; i++)
			{
				tdr_error = this.astSevenTaskAll[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// dwStartTime always comes last, after both lists.
			tdr_error = destBuf.writeUInt32(this.dwStartTime);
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
			// usedSize is reported whether or not unpacking succeeded.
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
			tdr_error = srcBuf.readInt8(ref this.chHaveGetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The same sbyte range checks as pack, applied before any array is allocated, so a bad
			// count allocates nothing.
			if ((long)this.chHaveGetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chHaveGetCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After reading a count of 3, HaveGets has length 3, so packing this object again
			// needs chHaveGetCount of at most 3.
			this.HaveGets = new int[(int)this.chHaveGetCount];
			for (int i = 0; i < (int)this.chHaveGetCount; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.HaveGets[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt8(ref this.chSevenTaskCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chSevenTaskCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chSevenTaskCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The new array is all null, so each SevenTaskOne is created here before it is read.
			this.astSevenTaskAll = new SevenTaskOne[(int)this.chSevenTaskCount];
			for (int i = 0; i < (int)this.chSevenTaskCount; i++)
			{
				if (this.astSevenTaskAll[i] == null)
				{
					this.astSevenTaskAll[i] = new SevenTaskOne();
				}
				tdr_error = this.astSevenTaskAll[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// Read last, matching pack's order.
			tdr_error = srcBuf.readUInt32(ref this.dwStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
