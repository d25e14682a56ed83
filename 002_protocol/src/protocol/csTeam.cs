/*
 * Defines team-related request, response and notification messages, each of which writes its
 * public fields into a byte buffer in a fixed order and reads them back in that same order. Every
 * class follows one pattern. A byte-array pack or unpack wrapper checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf and calls the cursor-based overload. That overload clamps the
 * requested cut version, then writes or reads one field at a time and stops at the first error.
 * Fields tied to a VERSION_ constant only travel when the cut version reaches that constant, so a
 * lower cut version gives a shorter layout. Nested TeamNetworkItem and TmpTeamMember values are
 * packed on the same cursor with the same cut version, so their bytes sit inline in the parent's
 * stream.
 */
using System;
namespace protocol {
	/// <summary>
	/// Carries a team ID and a check code, and from version 182 also the network type and delay.
	/// The wire order is ullTeamID, ullCheckCode, chNetworkType, iNetworkDelay, and pack and unpack
	/// must both keep that order.
	/// </summary>
	public class CSTeamBreathReq : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public ulong	ullTeamID;

		public ulong	ullCheckCode;

		/// <summary>
		/// Travels as one signed byte, and only when the cut version is at least
		/// VERSION_chNetworkType.
		/// </summary>
		public sbyte	chNetworkType;

		public int	iNetworkDelay;

		public CSTeamBreathReq() {
		}
		/// <summary>
		/// BASEVERSION and CURRVERSION bound the accepted cut versions. A request of 0, or of
		/// anything above CURRVERSION, is treated as CURRVERSION. Each VERSION_ value is the first
		/// layout that includes that field.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 182;
		public static readonly uint VERSION_chNetworkType = 182;
		public static readonly uint VERSION_iNetworkDelay = 182;

		/// <summary>
		/// Does no setup and always returns TDR_NO_ERROR; initial field values come from the
		/// constructor and default zeroing.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		/// <summary>
		/// Packs into a caller's array and uses only its first size bytes. On success buffer is
		/// reassigned to the writer's begin pointer and usedSize gets the byte count. On any error
		/// both ref arguments stay untouched, so check the result before trusting usedSize.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			// Rejects a null or empty array, or a size larger than the array, before any writer is
			// built.
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		/// <summary>
		/// Writes onto a shared cursor so a parent message can embed this one. Example: a cutVer of
		/// 100 writes only the two 64-bit IDs, while a cutVer of 0 or 182 also appends the network
		/// byte and the delay int.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Zero means the newest layout, and any version newer than this class knows is cut
			// back to CURRVERSION.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			// Enforces the lower end of the accepted version range.
			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Returns at the first failed write. Bytes already written stay in the buffer, and the
			// caller only learns the error code.
			_error = destBuf.writeUInt64((ulong )(ullTeamID));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			_error = destBuf.writeUInt64((ulong )(ullCheckCode));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			// This field is left out for cut versions below 182, which moves every later byte, so
			// the reader must use the same cut version as the writer.
			if (VERSION_chNetworkType <= cutVer) {
				_error = destBuf.writeInt8((sbyte )(chNetworkType));
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			if (VERSION_iNetworkDelay <= cutVer) {
				_error = destBuf.writeInt32((Int32 )(iNetworkDelay));
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			return _error;
		}

		/// <summary>
		/// Reads from the first size bytes of buffer. Unlike pack, it sets usedSize even when
		/// unpacking fails, showing how far the reader got.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		/// <summary>
		/// Reads the fields in exactly the order pack writes them. A mismatch in order or cut
		/// version shifts every field after it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			_error = srcBuf.readUInt64( ref ullTeamID);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			_error = srcBuf.readUInt64( ref ullCheckCode);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			// Below version 182 this byte is not in the stream. The field is set to 0 so that a
			// reused object does not keep a value from an earlier unpack.
			if (VERSION_chNetworkType <= cutVer) {
				_error = srcBuf.readInt8( ref chNetworkType);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			else
			{
				chNetworkType = 0;
			}

			if (VERSION_iNetworkDelay <= cutVer) {
				_error = srcBuf.readInt32( ref iNetworkDelay);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			else
			{
				// Reset for the same reason as the network type, so a reused object never reports
				// an old delay.
				iNetworkDelay = 0;
			}

			return _error;
		}
	}

	/// <summary>
	/// Starts with a reserve int, then a member count and up to 10 TeamNetworkItem entries, both
	/// added in version 182. Only the first iMemberCnt entries of the array travel on the wire.
	/// </summary>
	public class CSTeamBreathRsp : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public int	iReserve;

		/// <summary>
		/// Sets how many array entries are packed or unpacked. It must lie between 0 and 10 and
		/// must not exceed the current array length.
		/// </summary>
		public int	iMemberCnt;

		public TeamNetworkItem[]	astMemberNetworkInfo;	// [10]

		/// <summary>
		/// Fills all 10 slots so pack can index any entry up to the limit. A successful unpack
		/// later replaces this array with one sized to the received count.
		/// </summary>
		public CSTeamBreathRsp() {
			astMemberNetworkInfo = new TeamNetworkItem[10];			for (int i=0; i<10; ++i) {
				astMemberNetworkInfo[i] = new TeamNetworkItem();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 182;
		public static readonly uint VERSION_iMemberCnt = 182;
		public static readonly uint VERSION_astMemberNetworkInfo = 182;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// Same wrapper flow as the other messages: buffer and usedSize change only on success.
			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iReserve is always written first, whatever the cut version.
			_error = destBuf.writeInt32((Int32 )(iReserve));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			if (VERSION_iMemberCnt <= cutVer) {
				_error = destBuf.writeInt32((Int32 )(iMemberCnt));
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			// The count is checked before any item is written. A negative count gives
			// TDR_ERR_MINUS_REFER_VALUE, more than 10 gives TDR_ERR_REFER_SURPASS_COUNT, and more
			// than the array holds gives TDR_ERR_VAR_ARRAY_CONFLICT. Example: after unpacking 3
			// members the array has length 3, so setting iMemberCnt to 5 and packing returns the
			// conflict error rather than indexing past the end.
			if (VERSION_astMemberNetworkInfo <= cutVer) {
				if (0 > iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astMemberNetworkInfo.Length < iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				// Each item gets the same cut version, so its own fields follow the same version
				// rules as this message.
				for (int i=0; i<(int)(iMemberCnt); ++i) {
					_error = astMemberNetworkInfo[i].pack(ref destBuf, cutVer);
					if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
						return _error;
					}
				}

			}

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// Sets usedSize from the reader even on failure, as in the other unpack wrappers.
			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			_error = srcBuf.readInt32( ref iReserve);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			// The count is read only from version 182 on.
			if (VERSION_iMemberCnt <= cutVer) {
				_error = srcBuf.readInt32( ref iMemberCnt);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			else
			{
				// Below 182 no count is in the stream, so it becomes 0. Both gated fields share
				// version 182, so the else branch further down then runs with a count of 0 and
				// touches no items.
				iMemberCnt = 0;
			}

			if (VERSION_astMemberNetworkInfo <= cutVer) {
				// The count comes from the stream, so it is range-checked before it sizes an
				// allocation. A value of 11 or a negative value stops unpacking with an error and
				// leaves the previous array in place.
				if (0 > iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// Replaces the array with exactly iMemberCnt new items. Example: 3 members gives a
				// length-3 array instead of the 10 slots the constructor made, which later limits
				// what pack accepts.
				astMemberNetworkInfo = new TeamNetworkItem[iMemberCnt]; for (int i=0; i<iMemberCnt; ++i) { astMemberNetworkInfo[i] = new TeamNetworkItem(); }
				for (int i=0; i<(int)(iMemberCnt); ++i) {
					// Each item reads its bytes straight after the previous one on the same
					// cursor, so one short item misaligns the rest.
					_error = astMemberNetworkInfo[i].unpack(ref srcBuf, cutVer);
					if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
						return _error;
					}
				}

			}
			else
			{
				// Runs only when the cut version is below the array's version. The items are not
				// on the wire, so after the same range checks construct is called on the first
				// iMemberCnt existing entries instead of reading them.
				if (0 > iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iMemberCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				for (int i=0; i<(int)(iMemberCnt); ++i) {
					_error = astMemberNetworkInfo[i].construct();
					if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
						return _error;
					}
				}
			}

			return _error;
		}
	}

	/// <summary>
	/// Carries an inviter ID, a team ID and a reason code with no version-gated fields. CURRVERSION
	/// is 1, so every requested cut version clamps to 1 and the layout never changes.
	/// </summary>
	public class CSRemoveInviteNotify : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public ulong	ullInviterID;

		public ulong	ullTeamID;

		public int	iReason;

		public CSRemoveInviteNotify() {
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Written as two 64-bit values and then one 32-bit value. Unpack reads them back in
			// the same order.
			_error = destBuf.writeUInt64((ulong )(ullInviterID));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			_error = destBuf.writeUInt64((ulong )(ullTeamID));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			_error = destBuf.writeInt32((Int32 )(iReason));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// Sets usedSize even when reading stops early.
			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Returns at the first short read, leaving fields read before it updated and later
			// ones as they were.
			_error = srcBuf.readUInt64( ref ullInviterID);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			_error = srcBuf.readUInt64( ref ullTeamID);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			_error = srcBuf.readInt32( ref iReason);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			return _error;
		}
	}

	/// <summary>
	/// Holds only a reserve int. BASEVERSION and CURRVERSION are both 1, so every cut version
	/// clamps to 1 and the layout is that single int.
	/// </summary>
	public class CSTeamRefreshReq : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public int	iReserve;

		public CSTeamRefreshReq() {
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		/// <summary>
		/// Writes just the reserve int; the version clamp still runs, so cut versions above 1 are
		/// accepted.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			_error = destBuf.writeInt32((Int32 )(iReserve));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// A single 32-bit read makes up the whole message body.
			_error = srcBuf.readInt32( ref iReserve);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			return _error;
		}
	}

	/// <summary>
	/// Has the same single-int layout as the refresh request, so nothing in the bytes tells the two
	/// apart.
	/// </summary>
	public class CSTeamRefreshRsp : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public int	iReserve;

		public CSTeamRefreshRsp() {
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Writes just the reserve int.
			_error = destBuf.writeInt32((Int32 )(iReserve));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads the single reserve int.
			_error = srcBuf.readInt32( ref iReserve);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			return _error;
		}
	}

	/// <summary>
	/// Wraps one TmpTeamMember, and its bytes are only that member's packed form. CURRVERSION is
	/// 618, so the nested member is handled with a cut version of at most 618 even if the caller
	/// asks for more.
	/// </summary>
	public class CSTeamRefreshNotify : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public TmpTeamMember	stTeamMember;

		public CSTeamRefreshNotify() {
			// Created up front so pack and unpack can call into the member directly.
			stTeamMember = new TmpTeamMember();
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 618;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Passes the clamped cut version down, so the member's own version rules apply within
			// this message's limit.
			_error = stTeamMember.pack(ref destBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Unpacks into the existing member object rather than making a new one, so fields the
			// member does not reset keep their earlier values.
			_error = stTeamMember.unpack(ref srcBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			return _error;
		}
	}

	/// <summary>
	/// Carries room type, map ID and difficulty level, plus a match subtype added in version 606.
	/// </summary>
	public class CSTeamChangeReq : tsf4g_csharp_interface ,
		tsf4g_tdr_csharp.IPackable ,
		tsf4g_tdr_csharp.IUnpackable {

		public int	iRoomType;

		public int	iMapID;

		public int	iHardLevel;

		public int	iMatchSubType;

		public CSTeamChangeReq() {
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Only iMatchSubType is version-gated, so layouts for 1 to 605 hold three ints and layouts
		/// for 606 hold four.
		/// </summary>
		public static readonly uint CURRVERSION = 606;
		public static readonly uint VERSION_iMatchSubType = 606;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf _writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.pack( ref _writeBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _error ) {
				buffer = _writeBuf.getBeginPtr();
				usedSize = _writeBuf.getUsedSize();
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The three ungated ints are always written, in this order.
			_error = destBuf.writeInt32((Int32 )(iRoomType));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			_error = destBuf.writeInt32((Int32 )(iMapID));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			_error = destBuf.writeInt32((Int32 )(iHardLevel));
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}
			// Example: a cut version of 500 yields three ints, and a cut version of 606 or 0
			// yields four.
			if (VERSION_iMatchSubType <= cutVer) {
				_error = destBuf.writeInt32((Int32 )(iMatchSubType));
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf _readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType _error = this.unpack( ref _readBuf, cutVer);
			usedSize = _readBuf.getUsedSize();
			return _error;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads the three ungated ints in the same order pack wrote them.
			_error = srcBuf.readInt32( ref iRoomType);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			_error = srcBuf.readInt32( ref iMapID);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			_error = srcBuf.readInt32( ref iHardLevel);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
				return _error;
			}

			if (VERSION_iMatchSubType <= cutVer) {
				_error = srcBuf.readInt32( ref iMatchSubType);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error ) {
					return _error;
				}
			}
			else
			{
				// The subtype is not in older layouts, so it is set to 0 rather than keeping a
				// value from an earlier unpack.
				iMatchSubType = 0;
			}

			return _error;
		}
	}

}
