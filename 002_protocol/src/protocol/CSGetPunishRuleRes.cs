/*
 * Serializes and parses a message made of a count byte, that many 32-bit end times, and one
 * zero-terminated rule string behind a 4-byte length. The byte-array pack and unpack validate the
 * caller's buffer, wrap it, and pass it to the stream overloads. Those overloads handle the fields
 * in that fixed order. The reader must mirror the writer, because the stream carries no field
 * tags.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGetPunishRuleRes : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public byte bRuleCnt;
		public int[] RuleEndTime;
		public byte[] szRuleId;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSGetPunishRuleRes()
		{
			// The capacities of 64 time slots and 32 string bytes match the limits that pack and
			// unpack enforce.
			RuleEndTime = new int[64];
			szRuleId = new byte[32];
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
			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION, and with both versions at 1
			// every input ends up as 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeUInt8(this.bRuleCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bRuleCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bRuleCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Only the first bRuleCnt entries are written, so the array may be longer than the
			// count but not shorter.
			if (this.RuleEndTime.Length < (int)this.bRuleCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.bRuleCnt; i++)
			{
				tdr_error = destBuf.writeInt32(this.RuleEndTime[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The length slot is reserved now and filled in at szRuleId_pos once the string is
			// written. For example, "abc" writes 3 bytes plus a zero byte, so the slot gets 4.
			int szRuleId_pos = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(4);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int szRuleId_begin = destBuf.getUsedSize();
			int szRuleId_len = TdrTypeUtil.cstrlen(this.szRuleId);
			// Capping the visible bytes at 31 keeps the prefix, terminator included, within the 32
			// that unpack accepts.
			if (szRuleId_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(this.szRuleId, szRuleId_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - szRuleId_begin), szRuleId_pos);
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
			// Unlike pack, this sets usedSize even when unpacking fails.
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
			tdr_error = srcBuf.readUInt8(ref this.bRuleCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bRuleCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bRuleCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is reallocated to exactly bRuleCnt entries, so afterwards its Length is
			// the count, not 64.
			this.RuleEndTime = new int[(int)this.bRuleCnt];
			for (int i = 0; i < (int)this.bRuleCnt; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.RuleEndTime[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			uint szRuleId_len = 0;
			tdr_error = srcBuf.readUInt32(ref szRuleId_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Before any string byte is copied, the prefix is checked against the bytes left,
			// against the 32-byte buffer, and against a minimum of 1 for the terminator.
			if ((int)szRuleId_len > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szRuleId_len > 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szRuleId_len < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			this.szRuleId = new byte[32];
			tdr_error = srcBuf.readCString(ref this.szRuleId, (int)szRuleId_len);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The last byte covered by the prefix must be zero; for a prefix of 4 that is
			// szRuleId[3].
			if (this.szRuleId[szRuleId_len - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}
