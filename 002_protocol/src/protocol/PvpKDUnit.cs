/*
 * Holds four signed 16-bit totals and converts them to and from the TDR stream in declaration
 * order. Base and current version are both 6, so the layout never varies with cutVer, and any
 * cutVer from 1 to 5 is refused.
 */
using System;
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;

namespace protocol
{
public class PvpKDUnit : tsf4g_csharp_interface, IPackable, IUnpackable {
	public Int16 nTotalKillCnt;
	public Int16 nTotalKilledCnt;
	public Int16 nTotalWinCnt;
	public Int16 nTotalLoseCnt;
	public PvpKDUnit() {
	}
	public static readonly UInt32 BASEVERSION = 6;
	public static readonly UInt32 CURRVERSION = 6;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// The write buffer is built over the caller's array and bounded by size; buffer and
		// usedSize are updated from it only when pack succeeds.
		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet  = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet) {
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above 6 becomes 6, which is also the value PvpBattleRecord passes down
		// after its own clamping.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The first failed write returns immediately, so the totals after it are not written.
		iRet  = destBuf.writeInt16(this.nTotalKillCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt16(this.nTotalKilledCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt16(this.nTotalWinCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt16(this.nTotalLoseCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet  = this.unpack(ref srcBuf, cutVer);
		// usedSize is taken from the read buffer whether the result is success or an error.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Values are read directly into the fields; an error part-way leaves the earlier totals
		// replaced and the later ones unchanged.
		iRet  = srcBuf.readInt16(ref this.nTotalKillCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt16(ref this.nTotalKilledCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt16(ref this.nTotalWinCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt16(ref this.nTotalLoseCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		return iRet;
	}

}
}
