/*
 * Holds a PvpKDUnit summary plus up to thirty PvpBattleEntity entries and serializes them at
 * version 6. The order is the summary first, then the byte count bBattleCnt, then that many
 * entries. Both pack and unpack pass the clamped cutVer to the nested records, which clamp it
 * again to their own version range.
 */
using System;
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;

namespace protocol
{
public class PvpBattleRecord : tsf4g_csharp_interface, IPackable, IUnpackable {
	public PvpKDUnit stPvpKDRecord;
	public byte bBattleCnt;
	public PvpBattleEntity[] astBattleDetail;
	public PvpBattleRecord() {
		stPvpKDRecord = new PvpKDUnit();
		// Thirty preallocated entries let a fresh record pack any count from 0 to 30 without
		// setting up the array first.
		astBattleDetail = new PvpBattleEntity[30];
		for (int i=0; i<30; ++i) {
			astBattleDetail[i] = new PvpBattleEntity();
		}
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

		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet  = this.stPvpKDRecord.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeUInt8(this.bBattleCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		// bBattleCnt is a byte, so only the upper bound needs checking; a value such as 31 is
		// already in the buffer when it is rejected.
		if ( 30 < this.bBattleCnt ) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After an unpack the array holds exactly bBattleCnt entries, so a pack that raises the
		// count without growing the array fails here.
		if (this.astBattleDetail.Length < this.bBattleCnt) {
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i1=0; i1<this.bBattleCnt; ++i1) {
			iRet  = this.astBattleDetail[i1].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet  = this.unpack(ref srcBuf, cutVer);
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

		// A failed summary read stops the walk before the count is read, so bBattleCnt and the
		// entries keep their previous values.
		iRet  = this.stPvpKDRecord.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readUInt8(ref this.bBattleCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		if ( 30 < this.bBattleCnt ) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The old array is replaced by one sized to the count just read; a count of 4, for
		// example, yields four fresh entries that are then read in order.
		this.astBattleDetail = new PvpBattleEntity[this.bBattleCnt];
		for (int i1=0; i1 < this.bBattleCnt; ++i1) {
			this.astBattleDetail[i1] = new PvpBattleEntity();
		}

		for (int i1=0; i1<this.bBattleCnt; ++i1) {
			iRet  = this.astBattleDetail[i1].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		return iRet;
	}

}
}
