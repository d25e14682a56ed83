/*
 * Defines broadcast messages that serialize themselves into and out of TDR write and read buffers.
 * Each class has a pair of pack methods and a pair of unpack methods. The byte-array overloads
 * check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer
 * overloads. Those overloads clamp the cut version and then write or read the fields in
 * declaration order. A string travels as a 4-byte size that counts its terminating zero, followed
 * by the bytes and that zero; the writer reserves the size slot first and patches it once the
 * string is written. CSLmBroadcast writes a signed type byte and passes that same value to its
 * CSLmBroadcastData member, so a reader must take the type before the body.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	/// <summary>
	/// Wire record of an int32 grade followed by one length-prefixed name. For example, grade 5
	/// with a name whose cstrlen is 3 packs to 4 + 4 + (3 + 1) = 12 bytes.
	/// </summary>
	public class CSLmBroadcastPromote : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iGrade;
		/// <summary>
		/// Zero-terminated name in a 32-byte array. pack fails with TDR_ERR_STR_LEN_TOO_BIG when
		/// cstrlen reports 32 or more, so at most 31 name bytes plus the terminator go on the wire.
		/// </summary>
		public byte[] szName;

		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;
		/// <summary>
		/// Upper bound on the declared string size that unpack accepts, equal to the array size the
		/// constructor allocates.
		/// </summary>
		public static readonly uint LENGTH_szName = 32U;

		public CSLmBroadcastPromote()
		{
			szName = new byte[32];
		}

		/// <summary>
		/// Does no work and always returns TDR_NO_ERROR; field values come from the constructor or
		/// from unpack.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before anything is
		/// written. Only on success is buffer reassigned from getBeginPtr and usedSize set; after a
		/// failure both keep the values the caller passed in.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == 0) {
				 buffer = destBuf.getBeginPtr();
				 usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, selects the current layout. Since both
			// constants are 1, every call goes on with cutVer 1 and the BASEVERSION test cannot
			// trigger.
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iGrade);
			if (iRet != 0) {
				return iRet;
			}

			// The string's size is not known until its bytes and terminator are written, so the
			// offset of a 4-byte slot is remembered here and the slot is filled in afterwards.
			int szTmepUsedSize = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != 0) {
				return iRet;
			}

			int szOldUsedSize = destBuf.getUsedSize();
			int szMeta_len = TdrTypeUtil.cstrlen( szName);
			// The limit is 32 because the terminator written below brings the field to at most 32
			// bytes, the same bound unpack enforces.
			if ( szMeta_len >= 32) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szName, szMeta_len);
			if (iRet != 0) {
				return iRet;
			}

			// The terminator is written separately so that the size stored on the wire includes
			// it.
			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != 0) {
				return iRet;
			}

			// Measured from just after the reserved slot, so this is the name bytes plus one; a
			// cstrlen of 3 stores 4, written at the remembered offset szTmepUsedSize.
			uint szOff_size = (uint)(destBuf.getUsedSize() - szOldUsedSize);
			iRet = destBuf.writeUInt32(szOff_size, szTmepUsedSize);
			if (iRet != 0) {
				return iRet;
			}

			return iRet;
		}

		/// <summary>
		/// Unlike pack, usedSize is assigned even when decoding fails, reporting how far the read
		/// got.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iGrade);
			if (iRet != 0) {
				return iRet;
			}

			uint szSizeInfo_szName = 0;
			iRet = srcBuf.readUInt32(ref szSizeInfo_szName);
			if (iRet != 0) {
				return iRet;
			}

			// The declared size must fit in the unread part of the buffer before any string bytes
			// are copied.
			if ( szSizeInfo_szName > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			// szName is replaced only when it is shorter than the declared size, and never beyond
			// LENGTH_szName. A declared size above 32 fails here, while a declared 20 keeps the
			// 32-byte array.
			if ( szSizeInfo_szName > szName.GetLength(0)) {
				if ( szSizeInfo_szName <= LENGTH_szName) {
					szName = new byte[szSizeInfo_szName];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			// A size of 0 is rejected because the terminator alone takes one byte. This also keeps
			// the index szSizeInfo_szName-1 below in range.
			if ( 1 > szSizeInfo_szName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szName, (int)szSizeInfo_szName);
			if (iRet != 0) {
				return iRet;
			}
			 // The last declared byte must be zero, and cstrlen plus one must then equal the
			 // declared size. A declared 4 passes only when cstrlen reports 3.
			 if (0 != szName[szSizeInfo_szName-1]) {
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			 }
			int szStrLen_szName = TdrTypeUtil.cstrlen(szName) + 1;
			if ( szSizeInfo_szName != szStrLen_szName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Same layout, limits and checks as CSLmBroadcastPromote: an int32 grade, then a
	/// length-prefixed name of at most 31 bytes plus the terminator. The bytes alone do not tell
	/// the two types apart.
	/// </summary>
	public class CSLmBroadcastPlace : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iGrade;
		public byte[] szName;

		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;
		public static readonly uint LENGTH_szName = 32U;

		public CSLmBroadcastPlace()
		{
			szName = new byte[32];
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Validates the array, and copies back buffer and usedSize only when the buffer overload
		/// succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == 0) {
				 buffer = destBuf.getBeginPtr();
				 usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The grade goes first; unpack reads it first.
			iRet = destBuf.writeInt32(iGrade);
			if (iRet != 0) {
				return iRet;
			}

			// Reserves the 4-byte size slot for the name and remembers its offset so the size can
			// be patched in once the name is written.
			int szTmepUsedSize = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != 0) {
				return iRet;
			}

			int szOldUsedSize = destBuf.getUsedSize();
			int szMeta_len = TdrTypeUtil.cstrlen( szName);
			// Rejects names of 32 or more bytes so that, with the terminator, the field stays
			// within 32 bytes.
			if ( szMeta_len >= 32) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szName, szMeta_len);
			if (iRet != 0) {
				return iRet;
			}

			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != 0) {
				return iRet;
			}

			// Name bytes plus the terminator, counted from just after the slot, are written back
			// into the reserved slot.
			uint szOff_size = (uint)(destBuf.getUsedSize() - szOldUsedSize);
			iRet = destBuf.writeUInt32(szOff_size, szTmepUsedSize);
			if (iRet != 0) {
				return iRet;
			}

			return iRet;
		}

		/// <summary>
		/// usedSize is assigned whether or not unpack succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iGrade);
			if (iRet != 0) {
				return iRet;
			}

			uint szSizeInfo_szName = 0;
			iRet = srcBuf.readUInt32(ref szSizeInfo_szName);
			if (iRet != 0) {
				return iRet;
			}

			// A declared size larger than the unread bytes fails before any copy.
			if ( szSizeInfo_szName > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			// The array grows only if it is too small for the declared size, and only up to 32
			// bytes; larger declared sizes fail with TDR_ERR_STR_LEN_TOO_BIG.
			if ( szSizeInfo_szName > szName.GetLength(0)) {
				if ( szSizeInfo_szName <= LENGTH_szName) {
					szName = new byte[szSizeInfo_szName];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			if ( 1 > szSizeInfo_szName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szName, (int)szSizeInfo_szName);
			if (iRet != 0) {
				return iRet;
			}
			 // Requires a zero in the last declared byte, and then that cstrlen plus one equals
			 // the declared size.
			 if (0 != szName[szSizeInfo_szName-1]) {
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			 }
			int szStrLen_szName = TdrTypeUtil.cstrlen(szName) + 1;
			if ( szSizeInfo_szName != szStrLen_szName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Two length-prefixed names back to back, killer first, with no integer field. Names with
	/// cstrlen 3 and 5 pack to (4 + 4) + (4 + 6) = 18 bytes.
	/// </summary>
	public class CSLmBroadcastKillGod : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Each name is limited on pack to 31 bytes before the terminator.
		/// </summary>
		public byte[] szKillerName;
		public byte[] szBeKillName;

		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;
		public static readonly uint LENGTH_szKillerName = 32U;
		public static readonly uint LENGTH_szBeKillName = 32U;

		public CSLmBroadcastKillGod()
		{
			szKillerName = new byte[32];
			szBeKillName = new byte[32];
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == 0) {
				 buffer = destBuf.getBeginPtr();
				 usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The first name's slot is reserved and patched completely before the second name's
			// slot is reserved.
			int szTmepUsedSize = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != 0) {
				return iRet;
			}

			int szOldUsedSize = destBuf.getUsedSize();
			int szMeta_len = TdrTypeUtil.cstrlen( szKillerName);
			if ( szMeta_len >= 32) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szKillerName, szMeta_len);
			if (iRet != 0) {
				return iRet;
			}

			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != 0) {
				return iRet;
			}

			uint szOff_size = (uint)(destBuf.getUsedSize() - szOldUsedSize);
			iRet = destBuf.writeUInt32(szOff_size, szTmepUsedSize);
			if (iRet != 0) {
				return iRet;
			}

			// The suffixed locals hold the second name's slot and start offsets, kept apart from
			// the first name's.
			int szTmepUsedSize3 = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != 0) {
				return iRet;
			}

			int szOldUsedSize4 = destBuf.getUsedSize();
			int szMeta_len5 = TdrTypeUtil.cstrlen( szBeKillName);
			// Same 32-byte bound as the first name, counting the terminator.
			if ( szMeta_len5 >= 32) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szBeKillName, szMeta_len5);
			if (iRet != 0) {
				return iRet;
			}

			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != 0) {
				return iRet;
			}

			// The second name's size, including its terminator, goes into its own reserved slot.
			uint szOff_size7 = (uint)(destBuf.getUsedSize() - szOldUsedSize4);
			iRet = destBuf.writeUInt32(szOff_size7, szTmepUsedSize3);
			if (iRet != 0) {
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// Decodes the killer name fully, including both length checks, before reading the second
		/// size. A failure on the second name returns with szKillerName already overwritten.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			uint szSizeInfo_szKillerName = 0;
			iRet = srcBuf.readUInt32(ref szSizeInfo_szKillerName);
			if (iRet != 0) {
				return iRet;
			}

			if ( szSizeInfo_szKillerName > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			if ( szSizeInfo_szKillerName > szKillerName.GetLength(0)) {
				if ( szSizeInfo_szKillerName <= LENGTH_szKillerName) {
					szKillerName = new byte[szSizeInfo_szKillerName];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			if ( 1 > szSizeInfo_szKillerName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szKillerName, (int)szSizeInfo_szKillerName);
			if (iRet != 0) {
				return iRet;
			}
			 if (0 != szKillerName[szSizeInfo_szKillerName-1]) {
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			 }
			int szStrLen_szKillerName = TdrTypeUtil.cstrlen(szKillerName) + 1;
			if ( szSizeInfo_szKillerName != szStrLen_szKillerName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The second size prefix is read only after the first string has been consumed, so the
			// order on the wire must match pack.
			uint szSizeInfo_szBeKillName = 0;
			iRet = srcBuf.readUInt32(ref szSizeInfo_szBeKillName);
			if (iRet != 0) {
				return iRet;
			}

			if ( szSizeInfo_szBeKillName > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			// Grows szBeKillName only when it is too small, capped at 32 bytes.
			if ( szSizeInfo_szBeKillName > szBeKillName.GetLength(0)) {
				if ( szSizeInfo_szBeKillName <= LENGTH_szBeKillName) {
					szBeKillName = new byte[szSizeInfo_szBeKillName];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			if ( 1 > szSizeInfo_szBeKillName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szBeKillName, (int)szSizeInfo_szBeKillName);
			if (iRet != 0) {
				return iRet;
			}
			 if (0 != szBeKillName[szSizeInfo_szBeKillName-1]) {
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			 }
			int szStrLen_szBeKillName = TdrTypeUtil.cstrlen(szBeKillName) + 1;
			// The declared size must equal cstrlen plus one, exactly as for the first name.
			if ( szSizeInfo_szBeKillName != szStrLen_szBeKillName) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		}
	}
}

namespace protocol
{
	using tsf4g_tdr_csharp;

	/// <summary>
	/// Envelope of a signed type byte followed by a CSLmBroadcastData body. The body's pack and
	/// unpack both receive that type, widened to long.
	/// </summary>
	public class CSLmBroadcast : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chType;
		/// <summary>
		/// Allocated by the constructor so unpack can decode into it directly.
		/// </summary>
		public CSLmBroadcastData stData;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSLmBroadcast()
		{
			stData = new CSLmBroadcastData();
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Same buffer checks as the other messages. buffer and usedSize are updated only when the
		/// body also packs without error.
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
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The type is written before the body so that unpack can read it first and hand it to
			// stData.unpack.
			tdr_error = destBuf.writeInt8(this.chType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The body's own return code is passed through unchanged to the caller.
			tdr_error = this.stData.pack((long)this.chType, ref destBuf, cutVer);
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
			// Set even on failure, so a short buffer reports where decoding stopped.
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
			// chType must be read before stData, since the value read here is what stData.unpack
			// receives.
			tdr_error = srcBuf.readInt8(ref this.chType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = this.stData.unpack((long)this.chType, ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
