/*
 * Serializes a PvP data response in a fixed order: an error code iEno, a nested PvpBaseData
 * record, then two FleeStatisticRecord records. Every nested record receives the same clamped
 * cutVer. The two flee records are on the wire only when cutVer is at least 520, so the byte
 * layout depends on the version the caller picks. Pack and unpack must therefore be called with
 * matching cutVer values.
 */
namespace protocol {
	public class CSPvpDataRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public static readonly uint BASEVERSION = 65;
		public static readonly uint CURRVERSION = 606;
		public static readonly uint VERSION_stNormPVPFleeData = 520;
		public static readonly uint VERSION_stFreePVPFleeData = 520;
		public int iEno;
		public PvpBaseData stPvpBaseData;
		public FleeStatisticRecord stNormPVPFleeData;
		public FleeStatisticRecord stFreePVPFleeData;
		/// <summary>
		/// All three nested records are created up front because pack and unpack call into them
		/// without null checks.
		/// </summary>
		public CSPvpDataRes() {
			stPvpBaseData = new PvpBaseData();
			stNormPVPFleeData = new FleeStatisticRecord();
			stFreePVPFleeData = new FleeStatisticRecord();
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Buffer and usedSize change only when packing succeeds.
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
			// Clamping turns 0, or anything above 606, into 606. A cutVer below 65 is refused with
			// CUTVER_TOO_SMALL, so the accepted range is 65 through 606.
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
			ret = this.stPvpBaseData.pack(ref destBuf ,cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// With cutVer 300, both flee blocks are omitted and only iEno and the base data are
			// written. With any cutVer from 520 through 606, both blocks follow the base data,
			// normal record first.
			if (VERSION_stNormPVPFleeData <= cutVer) {
				ret = this.stNormPVPFleeData.pack(ref destBuf ,cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			if (VERSION_stFreePVPFleeData <= cutVer) {
				ret = this.stFreePVPFleeData.pack(ref destBuf ,cutVer);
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
			// usedSize is taken from the reader even if unpacking stopped on an error.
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
			ret = this.stPvpBaseData.unpack(ref srcBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
			// These version tests mirror the ones in pack exactly. If they differed, every later
			// field would be read from the wrong offset.
			if(VERSION_stNormPVPFleeData <= cutVer) {
				ret = this.stNormPVPFleeData.unpack(ref srcBuf, cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			} else {
				ret = this.stNormPVPFleeData.construct();
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			if(VERSION_stFreePVPFleeData <= cutVer) {
				ret = this.stFreePVPFleeData.unpack(ref srcBuf, cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			} else {
				ret = this.stFreePVPFleeData.construct();
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
					return ret;
				}
			}
			return ret;
		}


	}
}
