/*
 * Holds three StatisticNode records and three int experience values, serialized through the TDR
 * buffers with fields added across versions. The first two nodes are present from base version 5,
 * the next two ints from 80, and the third int and third node from 482. pack writes only the
 * fields whose version is at or below the clamped cutVer. unpack reads the same set and resets or
 * constructs the rest, so both sides agree on the layout when given the same cutVer.
 */
using System;
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;

namespace protocol
{
public class PvpStatisticOneDate : tsf4g_csharp_interface, IPackable, IUnpackable {
	public StatisticNode stPvpWinData;
	public StatisticNode stPvpMatchData;
	public int iTodayLadderRankExp;
	public int iTodayMilitaryRankExp;
	public int iTodayFreeMoveLadderRankExp;
	public StatisticNode stFreeMoveWinData;
	/// <summary>
	/// All three nodes are created here, so pack and unpack can call into them directly.
	/// </summary>
	public PvpStatisticOneDate() {
		stPvpWinData = new StatisticNode();
		stPvpMatchData = new StatisticNode();
		stFreeMoveWinData = new StatisticNode();
	}
	public static readonly UInt32 BASEVERSION = 5;
	public static readonly UInt32 CURRVERSION = 482;
	public static readonly UInt32 VERSION_iTodayLadderRankExp = 80;
	public static readonly UInt32 VERSION_iTodayMilitaryRankExp = 80;
	public static readonly UInt32 VERSION_iTodayFreeMoveLadderRankExp = 482;
	public static readonly UInt32 VERSION_stFreeMoveWinData = 482;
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

		// A cutVer of 0 or above 482 becomes 482. A cutVer of 100, for example, writes both first
		// nodes and the two version-80 ints but not the version-482 pair.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The nodes receive cutVer as clamped here, for example 482, and each clamps it again to
		// its own current version 5.
		iRet  = this.stPvpWinData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = this.stPvpMatchData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		if (VERSION_iTodayLadderRankExp <= cutVer)  {
			iRet  = destBuf.writeInt32(this.iTodayLadderRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		if (VERSION_iTodayMilitaryRankExp <= cutVer)  {
			iRet  = destBuf.writeInt32(this.iTodayMilitaryRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		// Both version-482 fields share one threshold, so they appear or drop out together.
		if (VERSION_iTodayFreeMoveLadderRankExp <= cutVer)  {
			iRet  = destBuf.writeInt32(this.iTodayFreeMoveLadderRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		if (VERSION_stFreeMoveWinData <= cutVer) {
			iRet  = this.stFreeMoveWinData.pack(ref destBuf, cutVer);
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
		// usedSize is set from the read buffer after unpack, on success and on failure alike.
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

		iRet  = this.stPvpWinData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = this.stPvpMatchData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		if (VERSION_iTodayLadderRankExp <= cutVer) {
			iRet  = srcBuf.readInt32(ref this.iTodayLadderRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			// A field absent from an older layout is reset to 0 instead of keeping a value from an
			// earlier unpack.
			this.iTodayLadderRankExp = 0;
		}

		if (VERSION_iTodayMilitaryRankExp <= cutVer) {
			iRet  = srcBuf.readInt32(ref this.iTodayMilitaryRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			this.iTodayMilitaryRankExp = 0;
		}

		if (VERSION_iTodayFreeMoveLadderRankExp <= cutVer) {
			iRet  = srcBuf.readInt32(ref this.iTodayFreeMoveLadderRankExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			this.iTodayFreeMoveLadderRankExp = 0;
		}

		if (VERSION_stFreeMoveWinData <= cutVer) {
			iRet  = this.stFreeMoveWinData.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			// StatisticNode.construct only returns TDR_NO_ERROR, so on a pre-482 layout
			// stFreeMoveWinData keeps whatever values it already held.
			iRet  = this.stFreeMoveWinData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		return iRet;
	}

}
}
