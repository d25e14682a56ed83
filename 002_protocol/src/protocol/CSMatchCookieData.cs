/*
 * Carries a variable-length cookie: a 32-bit length, a 32-bit type, then exactly that many signed
 * bytes of content. The length must lie between 0 and 255, matching the 255-entry array the
 * constructor allocates. Pack refuses a length the array cannot supply, and unpack replaces the
 * array with one sized to the length it reads. For a length of 3, the record takes 4 + 4 + 3 = 11
 * bytes.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSMatchCookieData : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iContentLen;
		public int iType;
		public sbyte[] szContent;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSMatchCookieData()
		{
			// Default capacity matches the 255 limit checked in pack and unpack. Only the first
			// iContentLen entries are ever written.
			szContent = new sbyte[255];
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
			tdr_error = destBuf.writeInt32(this.iContentLen);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// These checks run after both integers are written, so when one fails destBuf already
			// holds those 8 bytes. A negative length gives TDR_ERR_MINUS_REFER_VALUE and one above
			// 255 gives TDR_ERR_REFER_SURPASS_COUNT.
			if ((long)this.iContentLen < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iContentLen > 255)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches an array shorter than the stated length. For example, a 10-entry array with
			// iContentLen 20 returns TDR_ERR_VAR_ARRAY_CONFLICT before any content byte is
			// written.
			if (this.szContent.Length < (int)this.iContentLen)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Entries beyond iContentLen are not sent, so with length 0 nothing follows the type
			// field.
			for (int i = 0; i < (int)this.iContentLen; i++)
			{
				tdr_error = destBuf.writeInt8(this.szContent[i]);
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
			tdr_error = srcBuf.readInt32(ref this.iContentLen);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The length is range-checked as soon as it is read, before any allocation. A value of
			// 1000 from the wire is therefore rejected rather than used to size the array.
			if ((long)this.iContentLen < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iContentLen > 255)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After unpack, szContent.Length equals iContentLen rather than 255. Packing longer
			// content from this object later fails the array-length check unless a larger array is
			// assigned.
			this.szContent = new sbyte[(int)this.iContentLen];
			for (int i = 0; i < (int)this.iContentLen; i++)
			{
				tdr_error = srcBuf.readInt8(ref this.szContent[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}
