/*
 * Encodes one drop entry: an int32 iID, a 16-bit wIndex that exists only at version 624, a 16-bit
 * count of at most ten, that many PropItem encodings, and then one quality byte per item. astItem
 * and szQuality are parallel arrays sized by the same wCnt, and the item loop hands the clamped
 * cutVer to every PropItem. Pack and unpack share this field order and version gate, so both ends
 * must agree on cutVer.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class DropItem : tsf4g_csharp_interface, IPackable, IUnpackable { 
		public int	iID;
		public ushort	wIndex;
		public ushort	wCnt;
		public PropItem[]	astItem;
		public byte[]	szQuality;

		public DropItem() {

			// Ten ready slots in each array let a fresh instance pack any wCnt up to the limit.
			astItem = new PropItem[10];
			for (int i=0; i<10; ++i) {
				astItem[i] = new PropItem();
			}

			szQuality = new byte[10];
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 624;

		/// <summary>
		/// This equals CURRVERSION, so after clamping wIndex goes on the wire only when cutVer is 0
		/// or at least 624.
		/// </summary>
		public static readonly uint VERSION_wIndex = 624;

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

			// Example with wCnt 2 at cutVer 624: 4 bytes of iID, 2 of wIndex, 2 of count, two
			// PropItem encodings, then 2 quality bytes; at cutVer 623 the wIndex bytes are absent.
			iRet = destBuf.writeInt32(iID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if (VERSION_wIndex <= cutVer) {

				iRet = destBuf.writeUInt16(wIndex);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			iRet = destBuf.writeUInt16(wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if(astItem.Length < wCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astItem[j1].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet; 
			}

			// szQuality[j] pairs with astItem[j], so both arrays are checked against the same
			// count.
			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if(szQuality.Length < wCnt)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for (int j1 = 0 ; j1< wCnt; j1++) {


				iRet = destBuf.writeUInt8(szQuality[j1]);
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
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readInt32(ref iID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if (VERSION_wIndex <= cutVer) {

				iRet = srcBuf.readUInt16(ref wIndex);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}
			else
			{

				// Encodings before 624 have no wIndex, so it is zeroed rather than left over from
				// an earlier decode.
				wIndex = 0;
			}

			iRet = srcBuf.readUInt16(ref wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// Both arrays are rebuilt at exactly wCnt length; with wCnt 0 they become empty and
			// the quality loop reads nothing.
			astItem = new PropItem[(int)wCnt];
			for (int i=0; i<wCnt; ++i) {
				astItem[i] = new PropItem();
			}

			for (int j1 = 0 ; j1< wCnt; j1++) {
				iRet = astItem[j1].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet; 
			}

			if(10 < wCnt)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			szQuality = new byte[(int)wCnt];

			for (int j1 = 0 ; j1< wCnt; j1++) {


				iRet = srcBuf.readUInt8(ref szQuality[j1]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			return iRet;
		}

	}
}
