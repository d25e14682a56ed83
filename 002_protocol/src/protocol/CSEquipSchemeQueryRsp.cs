/*
 * Serializes a list of up to 32 EquipScheme entries, preceded by its count and followed by a
 * current scheme id, to and from TDR buffers. Only the first count entries go on the wire, and
 * EquipScheme packs or unpacks each one with the same cutVer. The count and the array must agree:
 * pack checks the array is long enough, and unpack rebuilds the array at exactly the count it
 * read.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSEquipSchemeQueryRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEquipSchemeArrayCount;
		public EquipScheme[] astEquipSchemeArray;
		public int iCurrSchemeId;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 447;

		public CSEquipSchemeQueryRsp()
		{
			// All 32 slots are filled so pack can write any count up to 32 without meeting a null
			// entry.
			astEquipSchemeArray = new EquipScheme[32];
			for (int i = 0; i < 32; i++)
			{
				astEquipSchemeArray[i] = new EquipScheme();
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
			// With CURRVERSION at 447, cutVer 0 or 500 becomes 447 while 10 is kept, and that
			// value is handed to each EquipScheme.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt32(this.iEquipSchemeArrayCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The count is written before it is checked. A count of 40 goes into the buffer, then
			// TDR_ERR_REFER_SURPASS_COUNT is returned and the array overload does not set
			// usedSize.
			if ((long)this.iEquipSchemeArrayCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iEquipSchemeArrayCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After an unpack the array is only as long as the count read, so raising
			// iEquipSchemeArrayCount later without growing the array makes pack fail here.
			if (this.astEquipSchemeArray.Length < (int)this.iEquipSchemeArrayCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iEquipSchemeArrayCount; i++)
			{
				tdr_error = this.astEquipSchemeArray[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt32(this.iCurrSchemeId);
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
			tdr_error = srcBuf.readInt32(ref this.iEquipSchemeArrayCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iEquipSchemeArrayCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iEquipSchemeArrayCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Each unpack replaces the array with one of exactly the read count; a count of 0
			// leaves it empty and moves straight to iCurrSchemeId.
			this.astEquipSchemeArray = new EquipScheme[(int)this.iEquipSchemeArrayCount];
			for (int i = 0; i < (int)this.iEquipSchemeArrayCount; i++)
			{
				if (this.astEquipSchemeArray[i] == null)
				{
					this.astEquipSchemeArray[i] = new EquipScheme();
				}
				tdr_error = this.astEquipSchemeArray[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iCurrSchemeId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
