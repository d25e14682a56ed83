/*
 * Serializes a counted list of up to ten DropItem records to and from a TDR byte buffer: a 16-bit
 * count followed by each item's own encoding. The byte-array overloads wrap the buffer in a
 * TdrWriteBuf or TdrReadBuf and delegate to the stream overloads. Those normalize the version,
 * check the count and pass the same version to every DropItem, so nested records share one cut.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class ChlgEliteDrop : tsf4g_csharp_interface, IPackable, IUnpackable { 
		public ushort	wCnt;
		public DropItem[]	astEliteDrop;

		public ChlgEliteDrop() {

			// Ten preallocated slots match the wire limit, so pack accepts any wCnt up to 10 on a
			// fresh instance.
			astEliteDrop = new DropItem[10];
			for (int i=0; i<10; ++i) {
				astEliteDrop[i] = new DropItem();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 624;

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
				// The caller's buffer and usedSize change only on success; on an error they are
				// left as they were.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			// A cutVer of 0, or one newer than 624, becomes 624; for example cutVer 0 packs every
			// DropItem at 624, which includes its wIndex field.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeUInt16(wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// This matters after an unpack, which shrinks the array to exactly the count that was
			// read.
			if(astEliteDrop.Length < wCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astEliteDrop[j1].pack(ref destBuf, cutVer);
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
			// Unlike pack, usedSize is set even on failure and reports how far reading got.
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

			// The array is replaced by one with exactly wCnt entries, so after unpacking 0 items
			// it is empty and a larger wCnt cannot be packed until the array is reassigned.
			astEliteDrop = new DropItem[(int)wCnt];
			for (int i=0; i<wCnt; ++i) {
				astEliteDrop[i] = new DropItem();
			}

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astEliteDrop[j1].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet; 
			}

			return iRet;
		}

	}
}
