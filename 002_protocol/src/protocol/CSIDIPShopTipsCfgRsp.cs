/*
 * Serializes a response made of an error code iEno, a count iNum and up to 16 ShopTipsCfg entries.
 * The byte-array overloads hand off to the buffer overloads. Those write or read iEno, then iNum,
 * then exactly iNum entries, passing the clamped cutVer down to each entry. Unpacking replaces the
 * entry array with one of length iNum, so after a successful read the array length and iNum agree.
 */
namespace protocol {
	public class CSIDIPShopTipsCfgRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 535;
		public int iEno;
		public int iNum;
		public ShopTipsCfg[] astShopTipsCfgList;
		public CSIDIPShopTipsCfgRsp() {
			// All 16 slots are filled so that pack can index any entry up to the 16 limit without
			// a null check.
			astShopTipsCfgList = new ShopTipsCfg[16];
			for (int i = 0; i < 16; ++i) {
				this.astShopTipsCfgList[i] = new ShopTipsCfg();
			}
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Buffer and usedSize are updated only when packing succeeds.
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
			// A cutVer of 0 or above 535 selects version 535, and a cutVer below 1 is refused. So
			// cutVer 0 and cutVer 900 both produce the 535 layout.
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32((int)this.iEno);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = destBuf.writeInt32((int)this.iNum);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// Both halves of this condition test the same range, so the net rule is 0 <= iNum <=
			// 16. A negative count and an oversized count map to different error codes.
			if((256 != 0xffffff && (0 > this.iNum || 16 < this.iNum)) || (256 == 0xffffff && (0 > this.iNum || 16 < this.iNum))) {
				if (0 > this.iNum) {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (16 < this.iNum) {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			}
			// After an unpack has shrunk the array, raising iNum above its length fails here. For
			// example, unpack 3 entries, set iNum to 5, and pack returns VAR_ARRAY_CONFLICT
			// instead of indexing past the array.
			if (this.astShopTipsCfgList.Length < this.iNum) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int j = 0; j < this.iNum; ++j) {
				ret = this.astShopTipsCfgList[j].pack(ref destBuf ,cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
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

			ret = srcBuf.readInt32(ref this.iEno);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNum);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			if((256 != 0xffffff && (0 > this.iNum || 16 < this.iNum)) || (256 == 0xffffff && (0 > this.iNum || 16 < this.iNum))) {
				if (0 > this.iNum) {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (16 < this.iNum) {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			}
			// Fresh entries are allocated before reading, so values from an earlier unpack are not
			// carried over. If an entry fails midway, the array still has iNum slots, and the
			// slots after the failure keep their freshly constructed state.
			this.astShopTipsCfgList = new ShopTipsCfg[this.iNum];
			for (int j = 0; j < this.iNum; ++j) {
				this.astShopTipsCfgList[j] = new ShopTipsCfg();
			}
			for (int j = 0; j < this.iNum; ++j) {
				ret = this.astShopTipsCfgList[j].unpack(ref srcBuf, cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			return ret;
		}


	}
}
