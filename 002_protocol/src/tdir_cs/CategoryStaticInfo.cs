/*
 * Encodes a category's static data as a 4-byte iCltAttr, then a nested CSAppAttr, then two C
 * strings held in 32-byte arrays, szCurVersion and szName. Each string is written as a 4-byte
 * length, its bytes and a terminating zero. Pack reserves each length slot before writing the
 * string and fills it in afterward. Unpack reads each length, checks it against the unread bytes
 * and the 32-byte limit, and reads the string into a fresh array. Both directions follow the same
 * field order, stop at the first error and return it. The byte-array overloads only wrap the
 * caller's array and call the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs
{
	public class CategoryStaticInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iCltAttr;
		public CSAppAttr stAppAttr;
		public byte[] szCurVersion;
		public byte[] szName;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CategoryStaticInfo()
		{
			// These objects are allocated here so that pack can run on a fresh instance without
			// null checks.
			stAppAttr = new CSAppAttr();
			szCurVersion = new byte[32];
			szName = new byte[32];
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
			tdr_error = destBuf.writeInt32(this.iCltAttr);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// CSAppAttr writes its own length-prefixed string in the middle of this structure,
			// before szCurVersion.
			tdr_error = this.stAppAttr.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// This is the position of the length slot: reserve(4) skips it, and the writeUInt32
			// below fills it once the string is written.
			int szCurVersion_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szCurVersion_begin = destBuf.getUsedSize();
			int szCurVersion_len = TdrTypeUtil.cstrlen(this.szCurVersion);
			// At most 31 characters are allowed, which leaves room in the 32-byte array for the
			// zero.
			if (szCurVersion_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szCurVersion, szCurVersion_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The length counts the terminator, so a 5-character version stores 6.
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szCurVersion_begin), szCurVersion_pos);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// szName repeats the same length-slot pattern directly after szCurVersion.
			int szName_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szName_begin = destBuf.getUsedSize();
			int szName_len = TdrTypeUtil.cstrlen(this.szName);
			if (szName_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szName, szName_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szName_begin), szName_pos);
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
			tdr_error = srcBuf.readInt32(ref this.iCltAttr);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = this.stAppAttr.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Each string is read the same way: first its length, then the bounds checks, then the
			// bytes themselves.
			uint szCurVersion_len = 0;
			tdr_error = srcBuf.readUInt32(ref szCurVersion_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// A length beyond the unread bytes means the message is truncated, and this is
			// reported before the size-limit check.
			if ((int)szCurVersion_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szCurVersion_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A length of zero is refused because even an empty string carries its terminator.
			if (szCurVersion_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			this.szCurVersion = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szCurVersion, (int)szCurVersion_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The byte at length - 1 must be the zero, so the declared length and the string's end
			// agree.
			if (this.szCurVersion[szCurVersion_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			uint szName_len = 0;
			tdr_error = srcBuf.readUInt32(ref szName_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((int)szName_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szName_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szName_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// szName gets the same checks; if this step fails, szCurVersion has already been
			// replaced.
			this.szName = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szName, (int)szName_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if (this.szName[szName_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}
