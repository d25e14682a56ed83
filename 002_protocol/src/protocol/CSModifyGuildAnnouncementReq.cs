/*
 * Converts a request holding one text field to and from bytes, writing a 4-byte length, then the
 * text, then a zero byte. pack reserves the length slot first, writes the string and its
 * terminator, then goes back and stores the count of bytes written after the slot. unpack reads
 * the count, checks it against the input left and the 256-byte field, copies that many bytes into
 * a fresh array and requires the last one to be zero.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSModifyGuildAnnouncementReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Fixed at 256 bytes: up to 255 text bytes followed by a zero. pack and unpack both
		/// enforce this size.
		/// </summary>
		public byte[] szAnnouncement;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSModifyGuildAnnouncementReq()
		{
			// Allocated zero-filled on construction. construct does not reset it.
			szAnnouncement = new byte[256];
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size greater than the array length, gives an
			// invalid-parameter error.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// Only a successful pack changes the caller's buffer and usedSize.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			// With both version constants at 1, a cutVer of 0 or above 1 is turned into 1, and the
			// BASEVERSION check then passes.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Position of the length slot, filled in later at step 599 after the string has been
			// written.
			int szAnnouncement_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szAnnouncement_begin = destBuf.getUsedSize();
			int szAnnouncement_len = TdrTypeUtil.cstrlen(this.szAnnouncement);
			// The limit is 255 text bytes, because the terminator must also fit in the 256 bytes
			// that unpack accepts.
			if (szAnnouncement_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szAnnouncement, szAnnouncement_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Stores the text length plus one for the zero. Text of 10 bytes gives 11 here and 15
			// bytes in total with the prefix.
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szAnnouncement_begin), szAnnouncement_pos);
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
			uint szAnnouncement_len = 0;
			tdr_error = srcBuf.readUInt32(ref szAnnouncement_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Checked first so that a length larger than the remaining input is reported as a
			// short buffer, not read.
			if ((int)szAnnouncement_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szAnnouncement_len > 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A length of 0 cannot include the required terminator, so it is refused.
			if (szAnnouncement_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// A fresh array is allocated so that no old text stays after the new terminator.
			this.szAnnouncement = new byte[256];
			tdr_error = srcBuf.readCString(ref this.szAnnouncement, (int)szAnnouncement_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The last byte counted by the prefix must be the zero that pack adds.
			if (this.szAnnouncement[szAnnouncement_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}
