/*
 * Encodes a count-prefixed list of up to 32 SavePlayerAwardInfo entries, followed by an 8-bit
 * signed chIsReceive and a 32-bit iSuccessNum. Only the first iAwardCount entries travel. Pack
 * writes the count before range-checking it. Unpack replaces the award array with one sized
 * exactly to the count read. The byte-array overloads validate and wrap the caller's array, then
 * delegate to the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class SavePlayerGiftReceiveInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iAwardCount;
		public SavePlayerAwardInfo[] astAwards;
		public sbyte chIsReceive;
		public int iSuccessNum;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public SavePlayerGiftReceiveInfo()
		{
			// All 32 slots are filled so a caller can set iAwardCount and fill the entries without
			// allocating.
			astAwards = new SavePlayerAwardInfo[32];
			for (int i = 0; i < 32; i++)
			{
				astAwards[i] = new SavePlayerAwardInfo();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size larger than the array, is rejected up front.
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
			tdr_error = destBuf.writeInt32(this.iAwardCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The range is checked after the count is written: with iAwardCount 40, four count
			// bytes are already in the buffer when REFER_SURPASS_COUNT returns.
			if ((long)this.iAwardCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iAwardCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches an array the caller replaced with a shorter one, such as length 3 with
			// iAwardCount 5.
			if (this.astAwards.Length < (int)this.iAwardCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first iAwardCount entries are packed: a count of 2 sends astAwards[0] and
			// astAwards[1] as 24 bytes.
			for (int i = 0; i < (int)this.iAwardCount; i++)
			{
				tdr_error = this.astAwards[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The trailing fields follow the list, so their offset depends on the count: 4 + 12 ×
			// 2 = 28 bytes for two awards.
			tdr_error = destBuf.writeInt8(this.chIsReceive);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iSuccessNum);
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
			tdr_error = srcBuf.readInt32(ref this.iAwardCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iAwardCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iAwardCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After unpacking a count of 2, the array has length 2, not 32, so packing this object
			// again needs iAwardCount of at most 2. Every slot of the new array is null, so each
			// element is created below.
			this.astAwards = new SavePlayerAwardInfo[(int)this.iAwardCount];
			for (int i = 0; i < (int)this.iAwardCount; i++)
			{
				if (this.astAwards[i] == null)
				{
					this.astAwards[i] = new SavePlayerAwardInfo();
				}
				tdr_error = this.astAwards[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// Read after the award list in pack's order; a short buffer returns the reader's
			// error.
			tdr_error = srcBuf.readInt8(ref this.chIsReceive);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iSuccessNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
