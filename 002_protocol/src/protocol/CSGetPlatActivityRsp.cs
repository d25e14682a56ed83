/*
 * Carries a reply in the TDR format: three signed bytes, chKJPay, chQualified and chWXPay, then
 * two zero-terminated byte strings, szDiscounttype of up to 32 bytes and szDiscounturl of up to
 * 256. Each string goes on the wire as a 4-byte length that counts the trailing zero, then the
 * string bytes, then that zero. Pack reserves the length slot and fills it in once the bytes are
 * written. Unpack checks the length against the remaining data and the field's capacity before
 * reading. Fields move in declaration order, and any error stops the work at once.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGetPlatActivityRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chKJPay;
		public sbyte chQualified;
		public sbyte chWXPay;
		public byte[] szDiscounttype;
		public byte[] szDiscounturl;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSGetPlatActivityRsp()
		{
			// These are the capacities of the two strings; unpack replaces each array with a fresh
			// one of the same size.
			szDiscounttype = new byte[32];
			szDiscounturl = new byte[256];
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
			tdr_error = destBuf.writeInt8(this.chKJPay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chQualified);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chWXPay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Remembers where the length goes and reserves 4 bytes for it. begin marks the first
			// string byte, so the length filled in later covers the string plus its terminator.
			int szDiscounttype_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szDiscounttype_begin = destBuf.getUsedSize();
			int szDiscounttype_len = TdrTypeUtil.cstrlen(this.szDiscounttype);
			// The limit leaves room for the terminator. A 31-byte string packs as 31 bytes plus a
			// zero, a length of 32, which is the most unpack accepts; a string of 32 or more bytes
			// is refused.
			if (szDiscounttype_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szDiscounttype, szDiscounttype_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Fills in the reserved slot. For the string abc, 3 bytes and a zero follow begin, so
			// 4 is written at szDiscounttype_pos.
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szDiscounttype_begin), szDiscounttype_pos);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szDiscounturl_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szDiscounturl_begin = destBuf.getUsedSize();
			int szDiscounturl_len = TdrTypeUtil.cstrlen(this.szDiscounturl);
			// The same rule with a 256-byte capacity: at most 255 string bytes, giving a length of
			// up to 256.
			if (szDiscounturl_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szDiscounturl, szDiscounturl_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szDiscounturl_begin), szDiscounturl_pos);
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
			tdr_error = srcBuf.readInt8(ref this.chKJPay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chQualified);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chWXPay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			uint szDiscounttype_len = 0;
			tdr_error = srcBuf.readUInt32(ref szDiscounttype_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Casting to int turns a length of 0x80000000 or more negative, which passes this
			// test; the check against 32 below still rejects it.
			if ((int)szDiscounttype_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szDiscounttype_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A zero length is refused, because every packed string carries at least its
			// terminator.
			if (szDiscounttype_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			this.szDiscounttype = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szDiscounttype, (int)szDiscounttype_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The last byte read must be the terminator. With a length of 4 that is index 3, and
			// the 1 to 32 range keeps the index inside the 32-byte array.
			if (this.szDiscounttype[szDiscounttype_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			uint szDiscounturl_len = 0;
			tdr_error = srcBuf.readUInt32(ref szDiscounturl_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((int)szDiscounturl_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szDiscounturl_len > 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szDiscounturl_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// A fresh 256-byte array, so bytes past the read length are zero rather than left over
			// from earlier data.
			this.szDiscounturl = new byte[256];
			tdr_error = srcBuf.readCString(ref this.szDiscounturl, (int)szDiscounturl_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if (this.szDiscounturl[szDiscounturl_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}
