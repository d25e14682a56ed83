/*
 * Converts a log record, a signed 32-bit level plus two zero-terminated byte strings (a 256-byte
 * content field and a 32-byte module field), to and from TDR buffers. Each string is written as a
 * reserved 4-byte length slot, then its bytes and a zero, and the length is filled into the slot
 * afterwards. The byte-array overloads check the caller's buffer, wrap it, and hand off to the
 * TdrWriteBuf and TdrReadBuf overloads. Those overloads handle the fields in one fixed order and
 * stop at the first error.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSCloudLogReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iLogLevel;
		public byte[] szContent;
		public byte[] szModule;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSCloudLogReq()
		{
			szContent = new byte[256];
			szModule = new byte[32];
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// A null or empty array, or a size larger than the array, is refused before anything is
		/// written. On success the array comes back from getBeginPtr with usedSize set; on error
		/// usedSize is left as passed in.
		/// </summary>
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
			// A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION, so 0 and 7 both
			// become 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt32(this.iLogLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The slot's position is kept so the length can be written into it once the string has
			// been written.
			int szContent_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szContent_begin = destBuf.getUsedSize();
			int szContent_len = TdrTypeUtil.cstrlen(this.szContent);
			// cstrlen gives the length before the terminator. At 256 or more the string plus its
			// zero would not fit the 256-byte field, so packing stops before writing it.
			if (szContent_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szContent, szContent_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The stored length counts every byte written after the slot, so it includes the
			// terminator: a 3-byte string is stored as 4.
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szContent_begin), szContent_pos);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szModule_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szModule_begin = destBuf.getUsedSize();
			int szModule_len = TdrTypeUtil.cstrlen(this.szModule);
			if (szModule_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szModule, szModule_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szModule_begin), szModule_pos);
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
			// usedSize is set even when unpack failed, showing how far reading got.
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
			tdr_error = srcBuf.readInt32(ref this.iLogLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			uint szContent_len = 0;
			tdr_error = srcBuf.readUInt32(ref szContent_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The uint length is cast to int here. A value of 0x80000000 or more turns negative
			// and passes this check, but the check against 256 below then rejects it.
			if ((int)szContent_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szContent_len > 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A length of 0 is refused, so the terminator check below always has a byte at index
			// szContent_len - 1.
			if (szContent_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			this.szContent = new byte[256];
			tdr_error = srcBuf.readCString(ref this.szContent, (int)szContent_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The last counted byte must be the zero that pack appends; a length of 4 needs
			// szContent[3] == 0.
			if (this.szContent[szContent_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			uint szModule_len = 0;
			tdr_error = srcBuf.readUInt32(ref szModule_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((int)szModule_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// This applies the same bounds as content, for the 32-byte module field: lengths 1 to
			// 32 pass.
			if (szModule_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szModule_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			this.szModule = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szModule, (int)szModule_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if (this.szModule[szModule_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}
