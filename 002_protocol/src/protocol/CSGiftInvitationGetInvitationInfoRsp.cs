/*
 * Packs and unpacks a response made of a counted list of up to 32 GiftInvitationInfo entries,
 * followed by four 32-bit ints and two 64-bit codes. The byte-array overloads validate the
 * caller's buffer and wrap it in TdrWriteBuf or TdrReadBuf. The stream overloads write the count,
 * then each entry through the entry's own pack, then the fixed fields. unpack reads them back in
 * the same order. Each entry uses the same stream and cutVer as this message.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGiftInvitationGetInvitationInfoRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// This is the number of leading astGiftInvitationInfo entries that get packed; pack
		/// accepts 0 through 32.
		/// </summary>
		public int iGiftInvitationInfoCount;
		public GiftInvitationInfo[] astGiftInvitationInfo;
		public int iInviteeNum;
		public int iMaxAcceptInvitationLevel;
		public int iMaxInviteeNum;
		public int iMinInvitationLevel;
		public ulong ullInvitationCode;
		public ulong ullInviterCode;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSGiftInvitationGetInvitationInfoRsp()
		{
			// All 32 slots are filled so that pack can call into any entry up to the maximum count
			// without a null check.
			astGiftInvitationInfo = new GiftInvitationInfo[32];
			for (int i = 0; i < 32; i++)
			{
				astGiftInvitationInfo[i] = new GiftInvitationInfo();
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
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The caller's buffer and usedSize change only when packing succeeds.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION, which gives 1 for
			// every input with the current constants.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt32(this.iGiftInvitationInfoCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iGiftInvitationInfoCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iGiftInvitationInfoCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array may be longer than the count but not shorter, and entries past the count
			// are left out of the stream.
			if (this.astGiftInvitationInfo.Length < (int)this.iGiftInvitationInfoCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iGiftInvitationInfoCount; i++)
			{
				tdr_error = this.astGiftInvitationInfo[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The fixed fields follow the entries, so their position depends on each entry's
			// packed size. For example, with a count of 2 the stream holds the 4-byte count, two
			// entries, four 4-byte ints and two 8-byte codes.
			tdr_error = destBuf.writeInt32(this.iInviteeNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iMaxAcceptInvitationLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iMaxInviteeNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iMinInvitationLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt64(this.ullInvitationCode);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt64(this.ullInviterCode);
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
			// usedSize is set even when unpack returns an error.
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
			tdr_error = srcBuf.readInt32(ref this.iGiftInvitationInfoCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iGiftInvitationInfoCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iGiftInvitationInfoCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is replaced by one of exactly the count read, so after unpacking its
			// Length can be below 32. Every slot of the new array starts null, so each one gets a
			// fresh GiftInvitationInfo before its unpack.
			this.astGiftInvitationInfo = new GiftInvitationInfo[(int)this.iGiftInvitationInfoCount];
			for (int i = 0; i < (int)this.iGiftInvitationInfoCount; i++)
			{
				if (this.astGiftInvitationInfo[i] == null)
				{
					this.astGiftInvitationInfo[i] = new GiftInvitationInfo();
				}
				tdr_error = this.astGiftInvitationInfo[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// Reading stops at the first failed field, and the later fields keep their earlier
			// values.
			tdr_error = srcBuf.readInt32(ref this.iInviteeNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iMaxAcceptInvitationLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iMaxInviteeNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iMinInvitationLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt64(ref this.ullInvitationCode);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt64(ref this.ullInviterCode);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
