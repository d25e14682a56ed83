/*
 * Holds three byte counters and writes or reads them, in declaration order, through the TDR
 * buffers. Its base and current versions are both 6, so every accepted cut version produces the
 * same three-field layout.
 */
using System;
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;

namespace protocol
{
public class PvpBattleEntity : tsf4g_csharp_interface, IPackable, IUnpackable {
	public byte bKillCnt;
	public byte bKilledCnt;
	public byte bWinCnt;
	public PvpBattleEntity() {
	}
	public static readonly UInt32 BASEVERSION = 6;
	public static readonly UInt32 CURRVERSION = 6;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		// size may be smaller than the array but not larger; a null or empty array fails before
		// any buffer is built.
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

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

		// Any cutVer of 0 or above 6 becomes 6; values 1 to 5 then fail the next check with
		// TDR_ERR_CUTVER_TOO_SMALL.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Each counter goes through writeUInt8, and the first failing write returns at once, so
		// the later counters are not written.
		iRet  = destBuf.writeUInt8(this.bKillCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeUInt8(this.bKilledCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeUInt8(this.bWinCnt);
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
		// usedSize is assigned even when unpack fails.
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

		// Reads go straight into the fields, so a failure part-way leaves the earlier counters
		// updated and the later ones at their old values.
		iRet  = srcBuf.readUInt8(ref this.bKillCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readUInt8(ref this.bKilledCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readUInt8(ref this.bWinCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		return iRet;
	}

}
}
