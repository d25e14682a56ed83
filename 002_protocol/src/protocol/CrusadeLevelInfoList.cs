/*
 * Moves CrusadeLevelInfoList to and from a TDR stream as one count byte, bLevelCnt, that sizes
 * four arrays. The order is Levels, SpawnBotResID, astDropUnit, bAwardLevel, chInActivity and
 * levelAddGrade. Every array block repeats its own bound check on the shared count before its
 * entries are written or read. Levels, SpawnBotResID and levelAddGrade allow 64, but astDropUnit
 * allows only 32, so 32 is the largest count that packs or unpacks completely. unpack replaces
 * each array with one of exactly bLevelCnt entries, allocating a CrusadeDropUnit for every drop
 * slot.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CrusadeLevelInfoList : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// A single unsigned byte counts all four arrays, so entry i of each array describes the
		/// same level position.
		/// </summary>
		public byte bLevelCnt;
		public int[] Levels;
		public int[] SpawnBotResID;
		public CrusadeDropUnit[] astDropUnit;
		public byte bAwardLevel;
		public sbyte chInActivity;
		public int[] levelAddGrade;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CrusadeLevelInfoList()
		{
			// The constructor sizes the integer arrays to 64 and fills all 32 drop units, so a
			// fresh object can pack any count from 0 to 32 without null entries.
			Levels = new int[64];
			SpawnBotResID = new int[64];
			astDropUnit = new CrusadeDropUnit[32];
			for (int i = 0; i < 32; i++)
			{
				astDropUnit[i] = new CrusadeDropUnit();
			}
			levelAddGrade = new int[64];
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
			// bLevelCnt is written as the record's first byte before any bound is checked.
			tdr_error = destBuf.writeUInt8(this.bLevelCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.Levels.Length < (int)this.bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Levels writes bLevelCnt ints, so a count of 2 adds 8 bytes here.
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = destBuf.writeInt32(this.Levels[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.SpawnBotResID.Length < (int)this.bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// SpawnBotResID is written with the same count straight after Levels, with no count of
			// its own.
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = destBuf.writeInt32(this.SpawnBotResID[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			// The drop-unit bound is 32, not 64. A count of 40 passes the two checks above and
			// writes 1 + 40*4 + 40*4 = 321 bytes, then fails here with
			// TDR_ERR_REFER_SURPASS_COUNT.
			if ((long)this.bLevelCnt > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astDropUnit.Length < (int)this.bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				// Each drop unit packs itself into the same destBuf with the clamped cutVer. Its
				// size depends on its own contents, so the record has no fixed length.
				tdr_error = this.astDropUnit[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// bAwardLevel and chInActivity sit between the drop units and levelAddGrade, one byte
			// each. unpack must read them at the same point.
			tdr_error = destBuf.writeUInt8(this.bAwardLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt8(this.chInActivity);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.levelAddGrade.Length < (int)this.bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// levelAddGrade is the last block, so with a count of 2 and empty drop units the
			// record's fixed part is 1 + 8 + 8 + 1 + 1 + 8 = 27 bytes.
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = destBuf.writeInt32(this.levelAddGrade[i]);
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
			tdr_error = srcBuf.readUInt8(ref this.bLevelCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Each array is reallocated at exactly bLevelCnt entries, so after unpack
			// Levels.Length equals the count rather than 64.
			this.Levels = new int[(int)this.bLevelCnt];
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.Levels[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			this.SpawnBotResID = new int[(int)this.bLevelCnt];
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.SpawnBotResID[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			// As in pack, a count from 33 to 64 reads Levels and SpawnBotResID and then fails
			// here, leaving astDropUnit and levelAddGrade at their earlier values.
			if ((long)this.bLevelCnt > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The fresh array holds only nulls, so each slot gets a new CrusadeDropUnit before its
			// unpack fills it.
			this.astDropUnit = new CrusadeDropUnit[(int)this.bLevelCnt];
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				if (this.astDropUnit[i] == null)
				{
					this.astDropUnit[i] = new CrusadeDropUnit();
				}
				tdr_error = this.astDropUnit[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readUInt8(ref this.bAwardLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt8(ref this.chInActivity);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bLevelCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bLevelCnt > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// levelAddGrade is replaced only after the one-byte fields are read, following the
			// same order as pack.
			this.levelAddGrade = new int[(int)this.bLevelCnt];
			for (int i = 0; i < (int)this.bLevelCnt; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.levelAddGrade[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}
