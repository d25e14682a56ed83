/*
 * Serializes a count-prefixed list of CSMatchShootData_Anti entries followed by an 8-bit value and
 * a 32-bit weapon value. iShotCount goes first and must be between 0 and 32 on both pack and
 * unpack, and only that many entries are written or read. Unpack swaps in an array sized to the
 * received count, which later packs must respect.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSMatchShotDataReq_Anti : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iShotCount;
		public CSMatchShootData_Anti[] astShotList;
		public byte bCurAmmoInCharge;
		public int iWeaponResId;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSMatchShotDataReq_Anti()
		{
			// Thirty-two slots match the upper bound of iShotCount, so any count the range checks
			// accept can be packed from a freshly constructed object.
			astShotList = new CSMatchShootData_Anti[32];
			for (int i = 0; i < 32; i++)
			{
				astShotList[i] = new CSMatchShootData_Anti();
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
			tdr_error = destBuf.writeInt32(this.iShotCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The range checks run after the count is already written, with 4 bytes in destBuf. A
			// count of -1 returns TDR_ERR_MINUS_REFER_VALUE and 33 returns
			// TDR_ERR_REFER_SURPASS_COUNT.
			if ((long)this.iShotCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iShotCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A count of 10 on an array of 8 fails here before any entry is packed. Slots past the
			// count are ignored.
			if (this.astShotList.Length < (int)this.iShotCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iShotCount; i++)
			{
				tdr_error = this.astShotList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The trailing fields come after the variable list, so their offset depends on
			// iShotCount and on each entry's packed size.
			tdr_error = destBuf.writeUInt8(this.bCurAmmoInCharge);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iWeaponResId);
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
			// usedSize is updated whether or not unpack succeeded.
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
			tdr_error = srcBuf.readInt32(ref this.iShotCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iShotCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iShotCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Unpack discards the previous list and allocates exactly iShotCount slots, and the
			// loop creates each entry before reading it. A count of 0 leaves an empty array and
			// goes straight to the trailing fields.
			this.astShotList = new CSMatchShootData_Anti[(int)this.iShotCount];
			for (int i = 0; i < (int)this.iShotCount; i++)
			{
				if (this.astShotList[i] == null)
				{
					this.astShotList[i] = new CSMatchShootData_Anti();
				}
				tdr_error = this.astShotList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The trailing fields are read in pack order. A failure here returns with astShotList
			// already replaced.
			tdr_error = srcBuf.readUInt8(ref this.bCurAmmoInCharge);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iWeaponResId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
