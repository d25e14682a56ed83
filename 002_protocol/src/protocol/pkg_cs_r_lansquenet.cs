/*
 * Defines request and response messages that turn themselves into TDR bytes and back, each class
 * with a pack path and an unpack path. Each byte-array overload checks the buffer, wraps it, and
 * hands off to the buffer-object overload. That overload writes or reads the fields in a fixed
 * order and returns the first error code that is not success. Nested messages are handled by
 * calling their own buffer-object overloads on the same buffer, so the position carries across
 * them. A variable list goes on the wire as a count field followed by that many elements, and pack
 * and unpack must keep the same field order for bytes to round-trip.
 */
using tsf4g_tdr_csharp;

namespace protocol {
	/// <summary>
	/// Wire layout: iTarget, iGrade and iItemCnt as 32-bit integers, then iItemCnt CSItemEntry
	/// elements, each packed by CSItemEntry itself.
	/// </summary>
	public class CSUpgradeGradeReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Both bounds are 1, so every cutVer accepted by pack or unpack in this class is 1 once it
		/// has been clamped.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Six entries are allocated up front to match the cap of 6 checked in pack, so a caller
		/// can set iItemCnt up to 6 and fill entries without allocating any.
		/// </summary>
		public CSUpgradeGradeReq() {
			this.astItemList = new CSItemEntry[6];
			for ( int i0=0; i0<6; ++i0) {
				this.astItemList[i0] = new CSItemEntry();
			}
		}

		/// <summary>
		/// Returns success and changes no field, so the values set by the constructor stay in
		/// place.
		/// </summary>
		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		/// <summary>
		/// A null or empty array, or a size larger than the array, is refused before any
		/// TdrWriteBuf is built. buffer and usedSize are written back only on success, so after a
		/// failed pack usedSize still holds the caller's value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION. For example, 0 gives
			// 1, 7 gives 1, and 1 stays 1.
			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			// A cutVer still below BASEVERSION after the clamp is refused before any field is
			// written.
			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				iRet = destBuf.writeInt32( this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iGrade );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// The count is written before its range checks. If it is out of range, the first
				// three fields are already in the buffer when the error returns, and the
				// byte-array overload then leaves usedSize unchanged.
				iRet = destBuf.writeInt32( this.iItemCnt );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// iItemCnt must lie between 0 and 6, and the array must hold at least that many
				// entries. For example, 7 returns TDR_ERR_REFER_SURPASS_COUNT, and 3 with a
				// two-entry array returns TDR_ERR_VAR_ARRAY_CONFLICT.
				if ( 0>this.iItemCnt ) {
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if ( 6<this.iItemCnt ) {
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				if (  this.astItemList.Length < this.iItemCnt  ) {
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Only the first iItemCnt entries are written and the rest of the array is
				// ignored. A count of 0 writes nothing after the count field.
				for ( int i0=0; i0<this.iItemCnt; ++i0) {
					iRet = this.astItemList[i0].pack(ref destBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
						return iRet;
					}
				}


			return iRet;
		}

		/// <summary>
		/// Unlike pack, usedSize is set whatever the result, so after a failure it shows how far
		/// reading got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				iRet = srcBuf.readInt32( ref this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iGrade );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iItemCnt );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// The received count is range-checked before it is used to size the array, so a
				// negative value or one above 6 never reaches the allocation.
				if ( 0>this.iItemCnt ) {
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if ( 6<this.iItemCnt ) {
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// The array is replaced with exactly iItemCnt entries, and the six from the
				// constructor are dropped. For example, after receiving a count of 2 the array has
				// length 2, and setting iItemCnt to 4 and packing then returns
				// TDR_ERR_VAR_ARRAY_CONFLICT.
				this.astItemList = new CSItemEntry[(int)this.iItemCnt];
				for ( int i0=0; i0<this.iItemCnt; ++i0) {
					this.astItemList[i0] = new CSItemEntry();
				}

				// Entries are filled in order. If one fails, the earlier entries keep their
				// decoded values and the later ones stay freshly constructed.
				for ( int i0=0; i0<this.iItemCnt; ++i0) {
					iRet = this.astItemList[i0].unpack(ref srcBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
						return iRet;
					}
				}

			return iRet;
		}

		public int iTarget;
		public int iGrade;
		/// <summary>
		/// This is the number of astItemList entries on the wire, which can be smaller than the
		/// array's length.
		/// </summary>
		public int iItemCnt;
		public CSItemEntry[] astItemList;

	}

	/// <summary>
	/// Wire layout: iEno, iTarget and iGrade as three 32-bit integers in that order, with no list
	/// or nested message.
	/// </summary>
	public class CSUpgradeGradeRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSUpgradeGradeRsp() {
		}

		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// The order here must match unpack, which reads iEno, then iTarget, then iGrade.
				iRet = destBuf.writeInt32( this.iEno );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iGrade );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}


			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// The read order mirrors pack. A short buffer stops at the first failing read, and
				// any later fields keep their earlier values.
				iRet = srcBuf.readInt32( ref this.iEno );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iGrade );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public int iEno;
		public int iTarget;
		public int iGrade;

	}

	/// <summary>
	/// Wire layout: a single 32-bit iTarget.
	/// </summary>
	public class CSOneclickUpgradeInfoReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSOneclickUpgradeInfoReq() {
		}

		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// The message body is just this one field.
				iRet = destBuf.writeInt32( this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				iRet = srcBuf.readInt32( ref this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public int iTarget;

	}

	/// <summary>
	/// Wire layout: two unsigned bytes, bQuality then bNum, making two bytes per instance.
	/// CSOneclickUpgradeInfoRsp uses it both as a single field and as a list element.
	/// </summary>
	public class OneclickHaveLansquenet : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public OneclickHaveLansquenet() {
		}

		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// Each field is one byte, so no range check is needed beyond what the byte type
				// already holds.
				iRet = destBuf.writeUInt8( this.bQuality );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeUInt8( this.bNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// Reads the two bytes in the same order pack wrote them.
				iRet = srcBuf.readUInt8( ref this.bQuality );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readUInt8( ref this.bNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public byte bQuality;
		public byte bNum;

	}

	/// <summary>
	/// Wire layout: six 32-bit integers, then stConsumLansCount, then a 16-bit wCount and that many
	/// list entries, then stNeedLansquenet, iNeedGold and iNeedGem.
	/// </summary>
	public class CSOneclickUpgradeInfoRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Every nested object and all 50 list slots are created here, because pack and unpack call
		/// into them without checking for null.
		/// </summary>
		public CSOneclickUpgradeInfoRsp() {
			this.stConsumLansCount = new OneclickHaveLansquenet();
			this.astHaveLansquenet = new OneclickHaveLansquenet[50];
			for ( int i0=0; i0<50; ++i0) {
				this.astHaveLansquenet[i0] = new OneclickHaveLansquenet();
			}
			this.stNeedLansquenet = new OneclickHaveLansquenet();
		}

		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				iRet = destBuf.writeInt32( this.iEno );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iNeedConsumExp );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iMaxExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iMiddleExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iSmallExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iNeedSmallExpNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// The nested message is written inline on the same buffer, so its two bytes sit
				// right after iNeedSmallExpNum.
				iRet = this.stConsumLansCount.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}

				// wCount is unsigned, so unlike iItemCnt it needs no negative check, only the
				// upper bound of 50. It is written before that check.
				iRet = destBuf.writeUInt16( this.wCount );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				if ( 50<this.wCount ) {
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// Rejects a count larger than the array, which can happen after unpack has shrunk
				// the array to the received count.
				if (  this.astHaveLansquenet.Length < this.wCount  ) {
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Only the first wCount entries are written. For example, a wCount of 3 puts six
				// bytes of entries between the count and stNeedLansquenet.
				for ( int i0=0; i0<this.wCount; ++i0) {
					iRet = this.astHaveLansquenet[i0].pack(ref destBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
						return iRet;
					}
				}


				// Where this field lands depends on wCount, so any reader must walk the list
				// before it can reach the trailing fields.
				iRet = this.stNeedLansquenet.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iNeedGold );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = destBuf.writeInt32( this.iNeedGem );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				iRet = srcBuf.readInt32( ref this.iEno );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iNeedConsumExp );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iMaxExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iMiddleExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iSmallExpHaveNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iNeedSmallExpNum );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// The existing stConsumLansCount object is decoded in place rather than replaced,
				// so it must not be null when unpack runs.
				iRet = this.stConsumLansCount.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}

				iRet = srcBuf.readUInt16( ref this.wCount );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				// The bound is checked before allocating, so the array never has more than 50
				// entries.
				if ( 50<this.wCount ) {
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// The list is reallocated to exactly wCount entries. A count of 0 leaves an empty
				// array and reading moves straight on to stNeedLansquenet.
				this.astHaveLansquenet = new OneclickHaveLansquenet[(int)this.wCount];
				for ( int i0=0; i0<this.wCount; ++i0) {
					this.astHaveLansquenet[i0] = new OneclickHaveLansquenet();
				}

				for ( int i0=0; i0<this.wCount; ++i0) {
					iRet = this.astHaveLansquenet[i0].unpack(ref srcBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
						return iRet;
					}
				}

				// Like stConsumLansCount, this object comes from the constructor and is decoded in
				// place.
				iRet = this.stNeedLansquenet.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iNeedGold );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

				iRet = srcBuf.readInt32( ref this.iNeedGem );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public int iEno;
		public int iNeedConsumExp;
		public int iMaxExpHaveNum;
		public int iMiddleExpHaveNum;
		public int iSmallExpHaveNum;
		public int iNeedSmallExpNum;
		public OneclickHaveLansquenet stConsumLansCount;
		/// <summary>
		/// This is the number of astHaveLansquenet entries on the wire, capped at 50.
		/// </summary>
		public ushort wCount;
		public OneclickHaveLansquenet[] astHaveLansquenet;
		public OneclickHaveLansquenet stNeedLansquenet;
		public int iNeedGold;
		public int iNeedGem;

	}

	/// <summary>
	/// Wire layout: a single 32-bit iTarget, the same bytes as CSOneclickUpgradeInfoReq.
	/// </summary>
	public class CSOneclickUpgradeGradeReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSOneclickUpgradeGradeReq() {
		}

		public TdrError.ErrorType construct() {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// The message body is just this one field.
				iRet = destBuf.writeInt32( this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = this.unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || ( CURRVERSION < cutVer ) ) {
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer ) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

				// Reads the same single field that pack writes.
				iRet = srcBuf.readInt32( ref this.iTarget );
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
					return iRet;
				}

			return iRet;
		}

		public int iTarget;

	}


}
