/*
 * Encodes and decodes a goblin drop list: a 16-bit count, capped at ten, then that many DropItem
 * encodings in order. Callers with raw bytes use the array overloads, which build a TdrWriteBuf or
 * TdrReadBuf and call the stream overloads. Those settle the version and pass it unchanged to each
 * DropItem.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class ChlgGoblinDrop : tsf4g_csharp_interface, IPackable, IUnpackable { 
		public ushort	wCnt;
		public DropItem[]	astGoblinDrop;

		public ChlgGoblinDrop() {

			// Fresh instances hold ten ready DropItem objects, so callers can fill entries and set
			// wCnt without allocating.
			astGoblinDrop = new DropItem[10];
			for (int i=0; i<10; ++i) {
				astGoblinDrop[i] = new DropItem();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 624;

		public TdrError.ErrorType construct()  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )  {
			// A null array, an empty array or a size larger than the array is rejected before any
			// buffer is built.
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


			// Out-of-range versions clamp to 624, so cutVer 700 packs exactly like cutVer 0.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeUInt16(wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// This check can only fail when the array was replaced by a shorter one, for instance
			// by an earlier unpack of fewer items.
			if(astGoblinDrop.Length < wCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astGoblinDrop[j1].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet; 
			}

			return iRet;
		}

		public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Reports the bytes consumed whether or not the read succeeded.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt16(ref wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// The array is reallocated to the exact count read; if a nested unpack fails midway,
			// the later entries remain default-constructed DropItems.
			astGoblinDrop = new DropItem[(int)wCnt];
			for (int i=0; i<wCnt; ++i) {
				astGoblinDrop[i] = new DropItem();
			}

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astGoblinDrop[j1].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet; 
			}

			return iRet;
		}

	}
}
