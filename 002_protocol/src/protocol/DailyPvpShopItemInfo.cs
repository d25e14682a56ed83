/*
 * Serializes one daily PvP shop item in fixed order: an id, a store type, an optional shop type,
 * two length-prefixed C strings (name and description), then a price type and five more integers.
 * For each string, pack measures the text, reserves a 4-byte length slot, writes the bytes plus a
 * terminating zero, and then back-fills the slot. Unpack reads that length and checks it against
 * the remaining input and the 128-byte cap. It then verifies the terminator sits exactly at the
 * end. chShopType is present only when cutVer is 26, the current version.
 */
namespace protocol {
	public class DailyPvpShopItemInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 26;
		public static readonly uint VERSION_chShopType = 26;
		/// <summary>
		/// Each string buffer is capped at 128 bytes including its terminating zero, which leaves
		/// at most 127 text bytes.
		/// </summary>
		public static readonly uint LENGTH_szName = 128;
		public static readonly uint LENGTH_szDesc = 128;
		public int iID;
		public sbyte chStoreType;
		public sbyte chShopType;
		public byte[] szName;
		public byte[] szDesc;
		public sbyte chPriceType;
		public int iPrice;
		public int iResID1;
		public int iNum1;
		public int iChance;
		public int iBuyCount;
		public int iBuyCountLimit;
		/// <summary>
		/// Unpack replaces a string array only when the incoming length is larger than the array.
		/// Starting at the full 128 bytes means these arrays are normally reused across unpacks.
		/// </summary>
		public DailyPvpShopItemInfo() {
			szName = new byte[(uint)LENGTH_szName];
			szDesc = new byte[(uint)LENGTH_szDesc];
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Buffer and usedSize are written back only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf , cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above 26 becomes 26. Any cutVer from 1 to 25 produces the older
			// layout without chShopType.
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32((int)this.iID);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt8((sbyte)this.chStoreType);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// With cutVer 25, the shop-type byte is skipped and the record is one byte shorter.
			// Unpack needs the same cutVer to stay aligned with the data.
			if (VERSION_chShopType <= cutVer) {
				ret = destBuf.writeInt8((sbyte)this.chShopType);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			// The string length is not known until the string has been written. So its offset is
			// remembered here, 4 bytes are reserved, and the real size is patched in at that
			// offset afterwards.
			int szName_pos = (int)destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			int szName_begin = (int)destBuf.getUsedSize();
			// For example, the name "abc" gives a count of 3. The writer emits those 3 bytes plus
			// a 0, and 4 is then stored in the prefix.
			int szName_count = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName);
			// A count of 128 or more is refused, which keeps the text plus its terminator within
			// the 128-byte limit.
			if(128 > szName_count) {
				ret = destBuf.writeCString(this.szName,szName_count);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
				ret = destBuf.writeUInt8((byte)0);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
int szName_end = (int)destBuf.getUsedSize();
// The size is measured from the point after the prefix, so it covers the text and its terminator
// but not the 4 prefix bytes themselves.
int szName_size = szName_end - szName_begin;
ret = destBuf.writeUInt32((uint)szName_size, szName_pos);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// szDesc uses the same reserve, write and patch scheme as szName.
			int szDesc_pos = (int)destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			int szDesc_begin = (int)destBuf.getUsedSize();
			int szDesc_count = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szDesc);
			if(128 > szDesc_count) {
				ret = destBuf.writeCString(this.szDesc,szDesc_count);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
				ret = destBuf.writeUInt8((byte)0);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
int szDesc_end = (int)destBuf.getUsedSize();
int szDesc_size = szDesc_end - szDesc_begin;
ret = destBuf.writeUInt32((uint)szDesc_size, szDesc_pos);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// The remaining fields are fixed width: one signed byte, then five 32-bit integers, in
			// the same order unpack reads them.
			ret = destBuf.writeInt8((sbyte)this.chPriceType);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iPrice);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iResID1);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iNum1);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iChance);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iBuyCount);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iBuyCountLimit);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			// usedSize is copied from the reader whether or not unpacking succeeded.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref this.iID);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt8(ref this.chStoreType);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			if(VERSION_chShopType <= cutVer) {
				ret = srcBuf.readInt8(ref this.chShopType);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			} else {
				this.chShopType = (sbyte)0;
			}
			uint szName_size = 0;
			ret = srcBuf.readUInt32(ref szName_size);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// The declared length must fit in the unread input. A corrupt prefix therefore fails
			// here, before any allocation happens.
			if((int)szName_size > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array is reallocated only when the incoming length exceeds its current size and
			// is still at most 128. Otherwise the existing array is reused.
			int szName_count = (this.szName.GetLength(0));
			if((int)szName_size > szName_count) {
				if((int)szName_size <= LENGTH_szName) {
					this.szName = new byte[(uint)szName_size];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A zero length is rejected, because a valid string always carries at least its
			// terminator.
			if(1 > szName_size) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref this.szName, (int)szName_size);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// Two checks pin down the string: the last byte read must be zero, and the first zero
			// must be that same byte. For example, size 4 with the bytes "ab", 0, 0 passes the
			// first check. It fails the second, because cstrlen plus 1 is 3, not 4, so
			// STR_LEN_CONFLICT is returned.
			if(0 != this.szName[(int)szName_size - 1]) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szName_real_use = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName) + 1;;
			if(szName_size != szName_real_use) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			uint szDesc_size = 0;
			ret = srcBuf.readUInt32(ref szDesc_size);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// szDesc goes through the same length, cap and terminator checks as szName.
			if((int)szDesc_size > srcBuf.getLeftSize()) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			int szDesc_count = (this.szDesc.GetLength(0));
			if((int)szDesc_size > szDesc_count) {
				if((int)szDesc_size <= LENGTH_szDesc) {
					this.szDesc = new byte[(uint)szDesc_size];
				} else {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if(1 > szDesc_size) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref this.szDesc, (int)szDesc_size);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			if(0 != this.szDesc[(int)szDesc_size - 1]) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szDesc_real_use = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szDesc) + 1;;
			if(szDesc_size != szDesc_real_use) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The fixed-width tail is read back in the exact order pack wrote it.
			ret = srcBuf.readInt8(ref this.chPriceType);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iPrice);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iResID1);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNum1);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iChance);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iBuyCount);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iBuyCountLimit);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			return ret;
		}


	}
}
