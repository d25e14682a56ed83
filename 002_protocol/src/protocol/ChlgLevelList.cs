/*
 * Serializes a challenge level list as parallel arrays that share one 8-bit count, capped at 128:
 * int32 Levels and int8 szSpecial, then, depending on version, a single int8 chInActivity and an
 * int32 SpawnBotResID per entry. Pack and unpack walk the fields in the same order and apply the
 * same version gates, so a reader must use the same cutVer as the writer. Versions run from 1 to
 * 581, and a cutVer of 0 or anything newer means 581.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class ChlgLevelList : tsf4g_csharp_interface, IPackable, IUnpackable { 
		/// <summary>
		/// One count governs Levels, szSpecial and SpawnBotResID, and entry i of each belongs
		/// together.
		/// </summary>
		public byte	bCnt;
		public int[]	Levels;
		public sbyte[]	szSpecial;
		public sbyte	chInActivity;
		public int[]	SpawnBotResID;

		public ChlgLevelList() {

			Levels = new int[128];

			szSpecial = new sbyte[128];

			SpawnBotResID = new int[128];
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 581;

		/// <summary>
		/// These are the first versions that carry chInActivity and SpawnBotResID; packing at a
		/// lower cutVer leaves them out.
		/// </summary>
		public static readonly uint VERSION_chInActivity = 126;
		public static readonly uint VERSION_SpawnBotResID = 581;

		public TdrError.ErrorType construct()  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )  {
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// Example at cutVer 581 with bCnt 3: 1 count byte, 12 bytes of Levels, 3 of szSpecial,
			// 1 of chInActivity and 12 of SpawnBotResID, 29 bytes in all; at cutVer 200 the last
			// 12 are omitted, giving 17.
			iRet = destBuf.writeUInt8(bCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			// bCnt is a byte, so it can hold 129 to 255, but those values are refused here.
			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if(Levels.Length < bCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = destBuf.writeInt32(Levels[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if(szSpecial.Length < bCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = destBuf.writeInt8(szSpecial[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			// The flag is present from version 126 on; a cutVer from 1 to 125 skips this byte
			// entirely.
			if (VERSION_chInActivity <= cutVer) {

				iRet = destBuf.writeInt8(chInActivity);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			if (VERSION_SpawnBotResID <= cutVer) {
			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if(SpawnBotResID.Length < bCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = destBuf.writeInt32(SpawnBotResID[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}
			}

			return iRet;
		}

		public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt8(ref bCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// Each array is rebuilt at exactly bCnt length, so with bCnt 0 every loop reads
			// nothing and the arrays become empty.
			Levels = new int[(int)bCnt];

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = srcBuf.readInt32(ref Levels[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			szSpecial = new sbyte[(int)bCnt];

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = srcBuf.readInt8(ref szSpecial[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			if (VERSION_chInActivity <= cutVer) {

				iRet = srcBuf.readInt8(ref chInActivity);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}
			else
			{

				// Older encodings carry no flag, so it falls back to 0 instead of keeping a value
				// from a previous unpack.
				chInActivity = 0;
			}

			if (VERSION_SpawnBotResID <= cutVer) {
			if(128 < bCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			SpawnBotResID = new int[(int)bCnt];

			for (int j1 = 0 ; j1< bCnt; j1++) {


				iRet = srcBuf.readInt32(ref SpawnBotResID[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}
			}
			else
			{
				// Below version 581 the SpawnBotResID array is not touched, so it keeps its
				// earlier length and values; a later pack at 581 then needs it to have at least
				// bCnt entries.
				if(128 < bCnt)
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			}

			return iRet;
		}

	}
}
