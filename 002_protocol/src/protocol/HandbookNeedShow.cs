/*
 * Serializes two variable-length int lists, LansquenetId and WeaponId, each preceded by its own
 * count, to and from TDR buffers. Each byte-array overload wraps the caller's buffer in a
 * TdrWriteBuf or TdrReadBuf and delegates to the buffer overload. That overload writes or reads
 * fields in a fixed order: iLansquenetIdCount, that many LansquenetId values, iWeaponIdCount, then
 * that many WeaponId values. Both counts must lie in 0..64 on either side, and the first failing
 * step's error code is returned at once.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class HandbookNeedShow : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Number of leading LansquenetId entries that pack sends; array slots past this count are
		/// not written.
		/// </summary>
		public int iLansquenetIdCount;
		public int[] LansquenetId;
		public int iWeaponIdCount;
		public int[] WeaponId;

		/// <summary>
		/// Both version bounds are 1, so the cutVer step in pack and unpack turns any input, such
		/// as 0, 1 or 7, into 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public HandbookNeedShow()
		{
			// The 64 slots match the count ceiling checked in pack and unpack; unpack replaces
			// both arrays with ones sized to the received counts.
			LansquenetId = new int[64];
			WeaponId = new int[64];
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
				// The caller's buffer reference and usedSize change only on success; on an error
				// both keep their prior values.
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
			tdr_error = destBuf.writeInt32(this.iLansquenetIdCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iLansquenetIdCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iLansquenetIdCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After unpack the array is exactly as long as the count, so raising the count without
			// growing the array fails here, e.g. a count of 3 on a 2-element array.
			if (this.LansquenetId.Length < (int)this.iLansquenetIdCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iLansquenetIdCount; i++)
			{
				tdr_error = destBuf.writeInt32(this.LansquenetId[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt32(this.iWeaponIdCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iWeaponIdCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iWeaponIdCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.WeaponId.Length < (int)this.iWeaponIdCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iWeaponIdCount; i++)
			{
				tdr_error = destBuf.writeInt32(this.WeaponId[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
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
			// Unlike pack, usedSize is set even when unpack fails, giving the read buffer's used
			// size at the point where it stopped.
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
			tdr_error = srcBuf.readInt32(ref this.iLansquenetIdCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iLansquenetIdCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iLansquenetIdCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is resized to exactly the count, e.g. 5 ids give a 5-element array, and
			// the 64-slot capacity from the constructor is dropped.
			this.LansquenetId = new int[(int)this.iLansquenetIdCount];
			for (int i = 0; i < (int)this.iLansquenetIdCount; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.LansquenetId[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iWeaponIdCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iWeaponIdCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iWeaponIdCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			this.WeaponId = new int[(int)this.iWeaponIdCount];
			for (int i = 0; i < (int)this.iWeaponIdCount; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.WeaponId[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}
