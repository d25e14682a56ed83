/*
 * Packs and unpacks a record of two flag bytes, two ints, a length-prefixed string held in a
 * 32-byte array, and a 16-bit load value. The byte[] overloads wrap the caller's buffer and
 * delegate to the buffer overloads. The string is written after a 4-byte slot reserved in advance;
 * that slot is filled with the byte count once the text and its terminating zero are written.
 * Unpack reads that prefix and checks it against the remaining input, the 32-byte limit and the
 * trailing zero.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class PvpSvrInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chIsRecommendJoin;
		public sbyte chPvpSvrLoadType;
		public int iPvpSvrID;
		public int iSupportRoomTypeFlag;
		public byte[] szPvpSvrIP;
		public ushort wPvpSvrLoad;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public PvpSvrInfo()
		{
			// The string field is a fixed 32-byte array; pack and unpack both treat 32 bytes,
			// terminator included, as its limit.
			szPvpSvrIP = new byte[32];
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Rejects a null or empty buffer, or a size past its end. The buffer reference and
		/// usedSize are replaced only on success.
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
			// Any cutVer ends up as 1, since both version constants are 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt8(this.chIsRecommendJoin);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chPvpSvrLoadType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iPvpSvrID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iSupportRoomTypeFlag);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Remembers where the 4-byte length goes, so it can be written back there once the
			// string's size is known.
			int szPvpSvrIP_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szPvpSvrIP_begin = destBuf.getUsedSize();
			int szPvpSvrIP_len = TdrTypeUtil.cstrlen(this.szPvpSvrIP);
			// Accepts at most 31 text bytes, leaving room for the zero written next within the
			// 32-byte limit that unpack enforces.
			if (szPvpSvrIP_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szPvpSvrIP, szPvpSvrIP_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Stores the byte count written since the reserved slot, terminator included. Example:
			// an 8-byte text gives a prefix of 9, and the whole record is then 1+1+4+4+4+9+2 = 25
			// bytes.
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szPvpSvrIP_begin), szPvpSvrIP_pos);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt16(this.wPvpSvrLoad);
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
			tdr_error = srcBuf.readInt8(ref this.chIsRecommendJoin);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chPvpSvrLoadType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iPvpSvrID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iSupportRoomTypeFlag);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Here the length prefix counts the string bytes including the terminating zero.
			uint szPvpSvrIP_len = 0;
			tdr_error = srcBuf.readUInt32(ref szPvpSvrIP_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Checks the claimed length against the bytes left before the 32-byte cap, so a long
			// prefix on short input reports a short buffer.
			if ((int)szPvpSvrIP_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szPvpSvrIP_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A length of 0 is refused, because at least the terminating zero must be present.
			if (szPvpSvrIP_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// A fresh 32-byte array is used for each read, so bytes after the terminator are zero
			// rather than left over from earlier content.
			this.szPvpSvrIP = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szPvpSvrIP, (int)szPvpSvrIP_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The last byte counted by the prefix must be zero; for a prefix of 9, index 8 is
			// checked.
			if (this.szPvpSvrIP[szPvpSvrIP_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			tdr_error = srcBuf.readUInt16(ref this.wPvpSvrLoad);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
